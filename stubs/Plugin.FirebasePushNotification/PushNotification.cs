// Push-service stand-in for Plugin.FirebasePushNotification: the device's registration token and
// the handler the platform head registers; Deliver hands a payload to that handler, as the push
// service does when a message arrives.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public interface IPushNotificationHandler
    {
        void OnReceived(IDictionary<string, object> parameters);
        void OnOpened(NotificationResponse response);
        void OnError(string error);
    }

    public class NotificationResponse
    {
    }

    public interface IFirebasePushNotification
    {
        string Token { get; }
        IPushNotificationHandler Handler { get; set; }
        void Deliver(IDictionary<string, object> payload);
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new PushService();

        class PushService : IFirebasePushNotification
        {
            public string Token { get; } = Guid.NewGuid().ToString("N");

            public IPushNotificationHandler Handler { get; set; }

            public void Deliver(IDictionary<string, object> payload)
            {
                Handler?.OnReceived(payload);
            }
        }
    }
}
