using System;
using System.Collections.Generic;

namespace appglobal
{
    /// <summary>
    /// App-wide settings and state: the API address (setting SAGIS_URL), the app version, the
    /// signed-in user, the menu keys and the notifications already shown.
    /// </summary>
    public static class AppGlobal
    {
        public const string APK_VERSION = "1.0.0";
        public const string IMAGE_METHOD = "/mvv/image?p=";

        public static List<string> MENU_LIST = new List<string>();
        public static List<mobile_notification> mobile_notification_list = new List<mobile_notification>();
        public static int notificationNumber = 0;
        public static bool TASK_CHECKED = false;

        private static string user_name = "";
        private static string user_full_name = "";
        private static string server_apk_version;

        public static string SIKSGIS_WEB_URL => get_sagis_url();

        public static string get_sagis_url()
        {
            return Environment.GetEnvironmentVariable("SAGIS_URL") ?? "http://127.0.0.1:5080";
        }

        public static string get_apk_version()
        {
            return APK_VERSION;
        }

        public static void set_server_apk_version(string version)
        {
            server_apk_version = version;
        }

        public static string get_server_apk_version()
        {
            return server_apk_version;
        }

        /// <summary>
        /// The root, emulator and debug check stays on.
        /// </summary>
        public static bool get_check_if_tempered()
        {
            return true;
        }

        public static string get_image_key()
        {
            return "&k=" + SessionHandler.GetSavedLogin()?.login_data?.AccessToken;
        }

        public static string get_user_name()
        {
            return user_name;
        }

        public static void set_user_name(string name)
        {
            user_name = name;
        }

        public static void set_user_full_name(string full_name)
        {
            user_full_name = full_name;
        }

        /// <summary>
        /// Writes "tag: message" to standard error.
        /// </summary>
        public static void console_log(string tag, string message)
        {
            Console.Error.WriteLine(tag + ": " + message);
        }
    }
}
