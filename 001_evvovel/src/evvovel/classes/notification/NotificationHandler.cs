/*
 * Connects push notifications to app navigation. SetupNotification subscribes
 * OnNotificationReceived to the INotificationManager from DependencyService. That handler casts
 * the event data and passes it to NotificationFollowUp, which pops to the root page and opens a
 * page chosen by the jenis_tindak_lanjut string. refreshNotificationList fetches pending tasks and
 * adds unseen ones to AppGlobal.mobile_notification_list. For each one it also raises
 * AppGlobal.notificationNumber and posts a local notification. The remaining helpers send or clear
 * notifications and read the Firebase device token.
 */
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using evvovel;
using appglobal;
using System.Linq;
using Xamarin.Forms.Internals;

namespace evvovel.classes.notification
{
    public class NotificationHandler
    {
        public static void SetupNotification(bool reset = false)
        {
            // With reset, the shared list and counter start empty again, so every pending task
            // fetched afterwards counts as new.
            if (reset)
            {
                AppGlobal.mobile_notification_list = new List<appglobal.mobile_notification>();
                AppGlobal.notificationNumber = 0;
            }

            // Removing the handler before adding it means repeated calls cannot subscribe it
            // twice, which would run the follow-up navigation twice per notification.
            DependencyService.Get<INotificationManager>().NotificationReceived -= OnNotificationReceived;
            DependencyService.Get<INotificationManager>().NotificationReceived += OnNotificationReceived;
            AppGlobal.TASK_CHECKED = !AppGlobal.TASK_CHECKED;
        }

        private static void OnNotificationReceived(object sender, EventArgs eventArgs)
        {
            // This is a direct cast, so any other EventArgs type throws InvalidCastException here.
            var evtData = (NotificationEventArgs)eventArgs;
            NotificationFollowUp(evtData.Title, evtData.Message, evtData.JenisTindakLanjut, evtData.IdTindakLanjut);
        }

        /// <summary>
        /// The method is async void, so callers cannot await it or catch its exceptions. It relies
        /// on AppGlobal.mobile_notification_list being non-null.
        /// </summary>
        public async static void refreshNotificationList()
        {
            var notificationManager = DependencyService.Get<INotificationManager>();
            var list_pending_task = await AuthApiHandler.get_pending_task();
            foreach(var pending_task in list_pending_task)
            {
                // A task counts as already seen when its id text joined to its content matches an
                // existing entry. For example, id 7 with content "Cek" gives the key "7Cek". The
                // same id with changed content is treated as new.
                if (!AppGlobal.mobile_notification_list.Select(e => e.mobile_notification_id.ToString() + e.notification_content).Contains(pending_task.mobile_notification_id.ToString() + pending_task.notification_content))
                {
                    AppGlobal.mobile_notification_list.Add(pending_task);
                    AppGlobal.notificationNumber++;

                    string title = pending_task.notification_title;
                    string message = pending_task.notification_content;
                    string jenis_tindak_lanjut = pending_task.jenis_tindak_lanjut;
                    int id_tindak_lanjut = pending_task.id_tindak_lanjut;

                    AppGlobal.console_log("notif " + title, message);
                    notificationManager.SendNotification(title, message, null, jenis_tindak_lanjut, id_tindak_lanjut);
                }
            }
        }

        public static void SendNotificationStatic(string title, string message, DateTime? notifyTime = null, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0)
        {
            var notificationManager = DependencyService.Get<INotificationManager>();
            notificationManager.SendNotification(title, message, notifyTime, jenis_tindak_lanjut, id_tindak_lanjut);
        }

        public async static void NotificationFollowUp(string title, string message, string jenis_tindak_lanjut = "", int id_tindak_lanjut = 0)
        {
            AppGlobal.console_log("follow up notif", jenis_tindak_lanjut);
            // Popping to root first means each follow-up page is pushed directly above the root,
            // replacing whatever stack the user had.
            await Application.Current.MainPage.Navigation.PopToRootAsync();
            // Matching is exact and case-sensitive. Any value that matches nothing, including the
            // default empty string, falls through to NotifPage with the title and message.
            if (jenis_tindak_lanjut == "Assessment ke lapangan")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TambahTitikPpks());
            }

            else if (jenis_tindak_lanjut == "Beri bantuan")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TambahBantuanPpks());
            }

            else if (jenis_tindak_lanjut == "Assessment bencana")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TambahTitikBencana());
            }

            else if (jenis_tindak_lanjut == "Survey bansos")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TambahTitik());
            }

            else if (jenis_tindak_lanjut == "Update survey bansos")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new DataTitik());
            }
            else if (jenis_tindak_lanjut == "Link")
            {
                // For "Link", the message itself is opened in the browser as the URL, after the
                // stack has already been popped to root.
                await Browser.OpenAsync(message);
            }
            else if (jenis_tindak_lanjut == "Penugasan lain")
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TambahPenugasanLainPpks());
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(new NotifPage(title, message));
            }
        }

        public static void ClearNotifications()
        {
            var notificationManager = DependencyService.Get<INotificationManager>();
            notificationManager.ClearNotifications();
        }

        public static string GetDeviceToken()
        {
            // The token starts empty, so a failure to read it returns an empty string rather than
            // throwing. The value is logged either way.
            string device_pushtoken = "";
            try{
                device_pushtoken = Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token;
            }
            catch{
                AppGlobal.console_log("error", "Failed to get device_token.");
            }

            AppGlobal.console_log("current_token", device_pushtoken);
            
            return device_pushtoken;
        }
    }
}
