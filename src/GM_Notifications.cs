/*
 * Wraps one ELANNotification component: optionally overrides its title, message and delay, then
 * calls its send method to schedule it.
 */
using UnityEngine;

public class GM_Notifications : MonoBehaviour {
    public ELANNotification notification;
    
    private void Awake() {
        
    }
    
    public int Delay {
        set => notification.delay = value;
    }
    
    public void SendNotification(string title, string message, int delay) {
        notification.sendOnStart = true;
        
        if (!string.IsNullOrEmpty(title)) notification.title = title;
        if (!string.IsNullOrEmpty(message)) notification.message = message;
        // A zero delay keeps the component's existing delay rather than overriding it.
        if (delay != 0) notification.delay = delay;
        
        SendNotification();
    }
    
    public void SendNotification() {
        notification.send();
    }
}
