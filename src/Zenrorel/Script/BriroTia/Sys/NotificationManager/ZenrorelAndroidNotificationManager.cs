/*
 * Schedules and cancels local notifications on Android through the notification plugin's static
 * NotificationManager; registration needs no work here.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

namespace BriroTia
{
    public class ZenrorelAndroidNotificationManager : INotificationManager
    {
        public ZenrorelAndroidNotificationManager()
        {

        }

        public void ScheduleNotification(string title, string message, int delay)
        {
            // The delay is in seconds from now, and every notification uses a gray color and the
            // event icon.
            NotificationManager.Send(TimeSpan.FromSeconds(delay), title, message, Color.gray,NotificationIcon.Event);
        }

        public void CancelAllNotifications()
        {
            NotificationManager.CancelAll();
        }

        public void RegisterForNotifications()
        {

        }
    }
}
