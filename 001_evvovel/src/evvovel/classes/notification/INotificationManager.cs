/*
 * Declares a notification service contract covering initialization, sending with an optional time,
 * receiving, clearing all notifications, and an event that subscribers can attach handlers to.
 */
using System;

namespace evvovel.classes.notification;

public interface INotificationManager
{
    event EventHandler NotificationReceived;
    void Initialize();
    void SendNotification(string title, string message, DateTime? notifyTime = null, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0);
    void ReceiveNotification(string title, string message, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0);   
    void ClearNotifications();
}
