/*
 * An internal bridge that loads a notification by sid, and the plain callback type that goes with
 * it.
 */
namespace Shell
{
    internal interface INotificationAdBridge
    {
        void LoadNotification(int sid);
    }
    public delegate void NotificationCallback();
}
