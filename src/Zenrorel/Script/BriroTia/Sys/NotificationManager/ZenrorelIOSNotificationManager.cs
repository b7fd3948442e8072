/*
 * Satisfies INotificationManager on iOS with methods that do nothing, so scheduling, cancelling
 * and registering have no effect there.
 */
using UnityEngine;

namespace BriroTia
{
    public class ZenrorelIOSNotificationManager : INotificationManager
    {
        public ZenrorelIOSNotificationManager()
        {

        }

        public void ScheduleNotification(string title, string message, int delay)
        {
        }

        public void CancelAllNotifications()
        {
        }
        
        public void RegisterForNotifications()
        {

        }
    }
}
