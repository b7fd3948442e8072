// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): notifications are scheduled and cancelled in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        static int lastId;
        static readonly List<(int id, DateTime fireTime, string title, string message)> scheduled = new List<(int, DateTime, string, string)>();

        public static int Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            scheduled.Add((++lastId, DateTime.Now + delay, title, message));
            return lastId;
        }

        public static void CancelAll() { scheduled.Clear(); }
    }
}
