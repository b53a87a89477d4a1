// Stand-in for the Simple Android Notifications asset: the device's pending notifications are a
// list, and each one sent is printed with its title and delay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title, Message, Ticker, LargeIcon;
        public bool Sound, Vibrate, Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
    }

    public static class NotificationManager
    {
        public static readonly List<NotificationParams> Pending = new List<NotificationParams>();

        public static void SendCustom(NotificationParams notificationParams)
        {
            Pending.Add(notificationParams);
            Console.WriteLine("notification: " + notificationParams.Title + " in " + notificationParams.Delay.TotalDays + " days");
        }

        public static void CancelAll() { Pending.Clear(); }
    }
}
