/*
 * Schedules one notification from title, message and delay, or cancels all.
 */
namespace BriroTia
{
    public interface INotificationManager
    {
        void ScheduleNotification(string title, string message, int delay);

        void CancelAllNotifications();
    }
}
