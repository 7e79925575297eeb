// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications: NotificationManager, NotificationIcon): a local
// notification is recorded in NotificationManager.Scheduled and printed, not posted; CancelAll empties the list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Ids count up from 1 for the life of the process and are not reset by CancelAll; each fire
    /// time is the local clock plus the delay and is only kept in the list.
    /// </summary>
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        public class Notification
        {
            public int id;
            public DateTime fireTime;
            public string title;
            public string message;
            public NotificationIcon icon;
        }

        public static readonly List<Notification> Scheduled = new List<Notification>();
        static int nextId = 1;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            var n = new Notification { id = nextId++, fireTime = DateTime.Now + delay, title = title, message = message, icon = smallIcon };
            Scheduled.Add(n);
            Debug.Log("[notifications stand-in] #" + n.id + " at " + n.fireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + title + " - " + message);
            return n.id;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("[notifications stand-in] all cancelled");
        }
    }
}
