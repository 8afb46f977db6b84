/*
 * Looks up a preset notification template by type, optionally splices extra text into its
 * placeholder, and schedules it on a fresh GM_Notifications prefab instance. One persistent
 * instance is kept across scenes. Both lookups log and return null when no template matches.
 */
using System.Linq;
using UnityEngine;

public class NotificationNotifier : MonoBehaviour {
    public static NotificationNotifier instance;
    
    [SerializeField]
    private GameObject notiPrefab;
    [SerializeField]
    private NotificationInfo[] notificationInfos;
    
    private const int SECONDS_IN_DAY = 43200;
    private const int SECONDS_IN_DAY_DEBUG = 43200;
    
    private const int MAX_PUSH_COUNT = 10;
    private const int DEBUG_MAX_PUSH_COUNT = 2;

    private string message;
    
    public bool isSendWholeSaleNotifications;
    
    private void Awake() {
        if (instance == null)
            instance = this;
        // A later copy destroys itself, so only the first stays in instance.
        if (instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    
    public GM_Notifications SendNotificationByType(NotificationType type, int delay) {
        // FirstOrDefault takes the first template of that type; later duplicates are ignored.
        NotificationInfo info = notificationInfos.FirstOrDefault(x => x.type == type);
        if (info != null) {
            return SendPush(info.title, info.message, delay);
        } else {
            Debug.LogFormat("Can't find notification of type = {0}", type);
        }
        return null;
    }
    
    public GM_Notifications SendNotificationByType(NotificationType type, int delay, string extraArg) {
        NotificationInfo info = notificationInfos.FirstOrDefault(x => x.type == type);
        if (info != null) {
            message = info.message;
            int ind = message.IndexOf("[x]");
            
            // Only the first "[x]" is replaced: "Sell [x] now" with "wheat" gives "Sell wheat
            // now", the +3 skipping the placeholder's three characters.
            if (ind >= 0)
                message = message.Substring(0, ind) + extraArg + message.Substring(ind + 3);
            return SendPush(info.title, message, delay);
        } else {
            Debug.LogFormat("Can't find notification of type = {0}", type);
        }
        return null;
    }
    
    GM_Notifications SendPush(string title, string message, int delay) {
        // Each push gets its own prefab instance, which is returned to the caller.
        GM_Notifications notifier = Instantiate(notiPrefab).GetComponent<GM_Notifications>();
        
        notifier.Delay = delay;
        
        notifier.notification.title = title;
        notifier.notification.message = message;
        
        notifier.SendNotification();
        return notifier;
    }
    
    void Start() {
        // Runs once after Awake, cancelling every pending notification.
        ELANManager.CancelAllNotifications();
    }
}
