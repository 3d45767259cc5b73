// Part of the stand-in for the Android head: the platform's local notifications. Each notification
// the app sends is printed and kept, numbered; opening one (the host's `notif N`) raises
// NotificationReceived with its NotificationEventArgs, as tapping it on a phone does.
using System;
using System.Collections.Generic;
using evvovel.classes.notification;

namespace evvovel.host
{
    public sealed class NotificationManager : INotificationManager
    {
        public event EventHandler NotificationReceived;

        public List<NotificationEventArgs> Shown { get; } = new List<NotificationEventArgs>();

        public void Initialize()
        {
        }

        public void SendNotification(string title, string message, DateTime? notifyTime = null, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0)
        {
            var notification = new NotificationEventArgs
            {
                Title = title,
                Message = message,
                JenisTindakLanjut = jenis_tindak_lanjut,
                IdTindakLanjut = id_tindak_lanjut,
            };
            Shown.Add(notification);
            Console.Out.WriteLine("[notification " + Shown.Count + "] " + title + ": " + message);
        }

        public void ReceiveNotification(string title, string message, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0)
        {
            NotificationReceived?.Invoke(null, new NotificationEventArgs
            {
                Title = title,
                Message = message,
                JenisTindakLanjut = jenis_tindak_lanjut,
                IdTindakLanjut = id_tindak_lanjut,
            });
        }

        public void ClearNotifications()
        {
            Shown.Clear();
            Console.Out.WriteLine("[notifications cleared]");
        }

        /// <summary>The user opens notification number (1-based).</summary>
        public void Open(int number)
        {
            var notification = Shown[number - 1];
            ReceiveNotification(notification.Title, notification.Message, notification.JenisTindakLanjut, notification.IdTindakLanjut);
        }
    }
}
