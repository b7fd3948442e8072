// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): what is scheduled and cancelled is logged, as the device would show it.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        static int lastId;

        public static int Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            Debug.Log("[notification] at " + (DateTime.Now + delay).ToString("yyyy-MM-dd HH:mm") + ": " + title + " - " + message);
            return ++lastId;
        }

        public static void CancelAll() { Debug.Log("[notification] all cancelled"); }
    }
}
