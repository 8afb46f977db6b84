// Stand-in for ELAN local notifications: scheduling and cancelling print a line.
using UnityEngine;

public class ELANNotification : MonoBehaviour
{
    private static int lastID;

    public string title;
    public string message;
    public int delay;
    public bool sendOnStart;
    public int ID;

    [System.NonSerialized] private bool sent;

    private void Start()
    {
        if (sendOnStart && !sent) send();
    }

    public void send()
    {
        sent = true;
        ID = ++lastID;
        Debug.Log("Notification scheduled: " + title + " in " + delay + " s");
    }
}

public static class ELANManager
{
    public static void CancelAllNotifications()
    {
        Debug.Log("Notifications cancelled: all");
    }

    public static void CancelLocalNotification(int id)
    {
        Debug.Log("Notification cancelled: " + id);
    }
}
