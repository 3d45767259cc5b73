/*
 * Keeps the login session in an encrypted file named session.dat and copies its user name into
 * AppGlobal. SaveLogin turns the login into JSON, encrypts it and writes it, and GetSavedLogin
 * undoes those steps and returns null when nothing usable is stored. Both logout methods delete
 * the file and clear the notification state; one of them first asks the server to end the session.
 * Two further methods check for a rooted, emulated or debugged device and send the app back to the
 * login page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Xamarin.Forms;
using appglobal;
using evvovel;
using evvovel.classes.notification;
using Plugin.BreachDetector;
using Xamarin.Essentials;

namespace appglobal
{
    class SessionHandler
    {
        /// <summary>
        /// A missing or empty file gives null, since ReadString returns "" for both. Any failure in
        /// decrypting or deserializing is caught and also gives null.
        /// </summary>
        public static saved_login GetSavedLogin() {
            saved_login result = null;
            try
            {
                string file_content = FileHandler.ReadString("session.dat");
                if (file_content != "")
                {
                    result = JsonConvert.DeserializeObject<saved_login>(CoreEncryptionHandler.Decrypt(file_content, "SESSION_ENCRYPTION_KEY"));
                    AppGlobal.set_user_name(result.user_name);
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("auth", "failed get saved session");
            }

            return result; 
        }

        /// <summary>
        /// Returns the write result, but the user name, full name and menu list are set whether or
        /// not the write succeeded. A null login_data throws after the write, and nothing here
        /// catches it.
        /// </summary>
        public static async Task<bool> SaveLogin(string user_name, login_data login_data)
        {
            Boolean result = false;

            result = await FileHandler.WriteString(
                    CoreEncryptionHandler.Encrypt(
                        JsonConvert.SerializeObject(
                            new saved_login()
                            {
                                user_name = user_name,
                                login_data = login_data
                            }
                        )
                        , "SESSION_ENCRYPTION_KEY"
                    )
                    , "session.dat");
            AppGlobal.set_user_name(user_name);
            AppGlobal.set_user_full_name(login_data.UserFullName);

            AppGlobal.MENU_LIST = await AuthApiHandler.get_menu();
            return result;
        }

        /// <summary>
        /// Errors from destroying the server session are ignored, so the local file and
        /// notifications are cleared even when that call fails. The result reflects only the file
        /// removal, which is true even when no file existed.
        /// </summary>
        public static async Task<bool> Logout() { 
            Boolean result = false;
            try
            {
                // destory the session
                await AuthApiHandler.destroy_session();
            }
            catch (Exception e)
            {

            }

            try
            {
                result = FileHandler.Remove("session.dat");
                AppGlobal.set_user_name("");
                AppGlobal.mobile_notification_list = new List<mobile_notification>();
                NotificationHandler.ClearNotifications();
            }
            catch (Exception e)
            {
                AppGlobal.console_log("auth", "failed logout");
            }

            return result;
        }

        public static bool LogoutLocal() {
            Boolean result = false;

            try
            {
                result = FileHandler.Remove("session.dat");
                AppGlobal.set_user_name("");
                AppGlobal.mobile_notification_list = new List<mobile_notification>();
                NotificationHandler.ClearNotifications();
            }
            catch (Exception e)
            {
                AppGlobal.console_log("auth", "failed logout");
            }

            return result;
        }

        /// <summary>
        /// Because it is async void, callers cannot await it or see its exceptions. When checking
        /// is enabled and the device is flagged, the whole navigation stack is replaced with a
        /// login page.
        /// </summary>
        public static async void TemperedChecking()
        {
            if (AppGlobal.get_check_if_tempered())
            {
                if (await isTempered())
                {
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                }
            }
        }

        public static async Task<bool> isTempered()
        {
            // Starts as true, so any exception, including Value throwing on a null detector
            // result, reports the device as tampered.
            bool isTampered = true;
            try {
                bool? isRootOrJailbreak = CrossBreachDetector.Current.IsRooted();
                bool? isVirtualDevice = CrossBreachDetector.Current.IsRunningOnVirtualDevice();
                bool? inDebug = CrossBreachDetector.Current.InDebugMode();
                bool emuExcluded = false;

                if (Device.RuntimePlatform == Device.Android && isVirtualDevice.Value)
                {
                    string Manufacturer = DeviceInfo.Manufacturer;
                    string Model = DeviceInfo.Model;
                    AppGlobal.console_log(Manufacturer, Model);
                    emuExcluded = await AuthApiHandler.is_emu_excluded(Manufacturer, Model);
                }

                // For example, an Android emulator that the server excludes, not rooted and not in
                // debug mode, gives false; the same emulator without the exclusion gives true.
                isTampered = isRootOrJailbreak.Value || (isVirtualDevice.Value && !emuExcluded) || inDebug.Value;
            } catch (Exception e) { }

            await Task.Run(() => { return; });
            return isTampered;
        }
    }

    public class saved_login {
        public string user_name { get; set; }
        public login_data login_data { get; set; }
    }
}
