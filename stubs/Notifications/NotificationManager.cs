// Stand-in for Simple Android Notifications' NotificationManager (the device: notifications recorded in a list and logged, nothing shown).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();
        private static int _lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor)
        {
            _lastId++;
            // Title and icon colour are dropped here; the real plugin displays both.
            Scheduled.Add(new ScheduledNotification { message = message, delay = delay });
            Debug.Log("Notification " + _lastId + " in " + delay + ": " + message);
            return _lastId;
        }

        public static void CancelAll()
        {
            if (Scheduled.Count > 0)
            {
                Debug.Log("Notifications cancelled: " + Scheduled.Count);
            }
            Scheduled.Clear();
        }
    }

    public class ScheduledNotification
    {
        public string message;
        public TimeSpan delay;
    }
}
