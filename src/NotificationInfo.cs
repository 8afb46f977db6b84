/*
 * A serializable record of a notification's type, title and message.
 */
using System;

[Serializable]
public class NotificationInfo
{
    public NotificationType type;
    public string title;
    public string message;
}
