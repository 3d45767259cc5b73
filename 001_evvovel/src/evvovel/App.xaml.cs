/*
 * Push payloads arriving through CustomPushHandler are logged and passed to NotificationHandler,
 * which shows them as local notifications; opened and error events are only logged. At startup,
 * App sets up notifications first, then picks the start page from the saved login. For a logged-in
 * user it also fetches the menu in the background.
 */
using appglobal;
using FFImageLoading;
using Plugin.FirebasePushNotification;
using evvovel.classes.notification;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    public class CustomPushHandler : IPushNotificationHandler
    {
        public void OnReceived(IDictionary<string, object> p)
        {
            AppGlobal.console_log("p",Newtonsoft.Json.JsonConvert.SerializeObject(p));
            // A missing title, body or type becomes an empty string.
            string title = p.Where(e => e.Key == "title").FirstOrDefault().Value?.ToString() ?? "",  
                body = p.Where(e => e.Key == "body").FirstOrDefault().Value?.ToString() ?? "",
                jenis_tindak_lanjut = p.Where(e => e.Key == "jenis_tindak_lanjut").Count() == 0 ? "" : p.Where(e => e.Key == "jenis_tindak_lanjut").FirstOrDefault().Value.ToString();
            // A payload without id_tindak_lanjut gives an id of 0. For example, a payload with
            // only a title and a body yields an empty follow-up type and id 0.
            int id_spt = p.Where(e => e.Key == "id_tindak_lanjut").Count() == 0 ? 0: Convert.ToInt32(p.Where(e => e.Key == "id_tindak_lanjut").FirstOrDefault().Value); 
            NotificationHandler.SendNotificationStatic(title, body, null, jenis_tindak_lanjut, id_spt);
        }

        public void OnOpened(NotificationResponse response)
        {
            AppGlobal.console_log("notif opened", Newtonsoft.Json.JsonConvert.SerializeObject(response));
        }

        public void OnError(string error)
        {
            AppGlobal.console_log("notif error",  error);
        }
    }
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            // Runs before the login check so notifications are set up whichever page is shown.
            NotificationHandler.SetupNotification( false);
            try
            {


                if (SessionHandler.GetSavedLogin() != null)
                {
                    // Not awaited, so MainPage is set at once and the menu list arrives later.
                    SetupDisplay(); //call APi get Setting App Dashboard 
                    MainPage = new NavigationPage(new MainPage());
                }
                else
                    MainPage = new NavigationPage(new LoginPage());
            }
            catch (Exception y)
            {
                // Startup errors are only logged, not rethrown.
                AppGlobal.console_log("err app", y.Message + y.StackTrace);
            };
        }
        protected override void OnStart()
        {
           
        }

        protected override void OnSleep()
        {
           
        }

        protected override void OnResume()
        {
           
        }
        /// <summary>
        /// Stores the fetched menu in the static AppGlobal.MENU_LIST.
        /// </summary>
        async void SetupDisplay() {
            AppGlobal.MENU_LIST = await AuthApiHandler.get_menu();
        }

    }
}
