/*
 * Drives the home screen shown after login: the constructor sets button glyphs and the version
 * label, hooks pull-to-refresh and starts a server check of the session, password and coordinate
 * flags. Each time the page appears, SetupDisplayParameter compares the local and server APK
 * versions, checks the saved login and server session, and reveals menu buttons from the shared
 * appglobal.AppGlobal.MENU_LIST. The server replies are strings, and the code reads null as no
 * connection. Menu buttons push pages onto the root navigation stack, while logout and the
 * hardware back button both go through a confirmation dialog.
 */
using Plugin.FirebasePushNotification;
using evvovel.classes.notification;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // InitializeComponent must run first, because the named controls used below are only
            // created from the XAML here.
            InitializeComponent();
            // Each icon is a glyph from GetFaIcon, drawn in white at size 20 for menu buttons, 12
            // for the header buttons and 24 in blue for the menu and profile images. Buttons of
            // one kind share a glyph, so add and list buttons look alike across sections.
            InsertTitikButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            ShowTableTitikButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            InsertTitikButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            ShowTableTitikButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            InsertBencanaButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            ShowTableBencanaButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            ShowPerintahPengirimanGudangButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            InsertPpksButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            ShowTablePpksButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            InsertBantuanPpksButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            ShowTableBantuanPpksButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF03A", "#FFFFFF", 20);
            InsertPenugasanLainPpksButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF067", "#FFFFFF", 20);
            UpdateCoordinateButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF041", "#FFFFFF", 20);
            UpdateDataSdmButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF007", "#FFFFFF", 20);
            GantiPasswordButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF084", "#FFFFFF", 20);
            HomeButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF015", "#FFFFFF", 12);
            ProfilSdmButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF007", "#FFFFFF", 12);
            LogoutButton.ImageSource = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF2F5", "#FFFFFF", 12);
            MenuImage.Source = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF015", "#0A58A6", 24);
            ProfilImage.Source = (ImageSource)appglobal.DisplayDictionary.GetFaIcon("\uF007", "#0A58A6", 24);

            // Both labels show the same text, built as "v" plus APK_VERSION, so a version of "1.2"
            // is shown as "v1.2".
            this.versionNumber.Text = "v" + appglobal.AppGlobal.APK_VERSION;
            this.versionNumberDc.Text = "v" + appglobal.AppGlobal.APK_VERSION;
            this.MainBody.Refreshing += this.MainBody_Refreshing;

            // check_user_parameter is async void and is not awaited, so the constructor returns
            // before the server answers. It may later replace Application.Current.MainPage while
            // this page is already showing.
            this.check_user_parameter();
        }

        /// <summary>
        /// Handles the pull-to-refresh gesture on MainBody by reloading the notification list.
        /// </summary>
        private void MainBody_Refreshing(object sender, EventArgs e)
        {
            appglobal.AppGlobal.console_log("ExecuteRefreshCommand", nameof(MainBody_Refreshing));
            NotificationHandler.refreshNotificationList();
            // Clearing IsRefreshing right after the call stops the spinner. Without this line the
            // refresh indicator would stay visible.
            MainBody.IsRefreshing = false;
        }

        protected override void OnAppearing()
        {
            // The setup runs on every appearance, including when the user comes back from a pushed
            // page, so version, session and menu state are checked again each time.
            base.OnAppearing();
            this.SetupDisplayParameter();
        }


        /// <summary>
        /// The whole flow is inside one try block, so any exception from the version, session or
        /// menu steps ends in the generic alert in the catch. It does not escape this async void
        /// method.
        /// </summary>
        private async void SetupDisplayParameter()
        {
            try
            {
                // This runs first inside the try, so anything it throws is reported through the
                // same catch alert.
                appglobal.SessionHandler.TemperedChecking();
                string local_apk_version = appglobal.AppGlobal.get_apk_version();
                string server_apk_version = await appglobal.AuthApiHandler.getApkVersion();
                // The server version is stored before the null test, so a failed request also
                // stores null.
                appglobal.AppGlobal.set_server_apk_version(server_apk_version);
                appglobal.AppGlobal.console_log("local " + local_apk_version, "server " + server_apk_version);

                // A null server version means the request failed. The user is alerted, and the
                // offline body replaces the main body until setup runs again.
                if (server_apk_version == null)
                {
                    appglobal.AppGlobal.console_log("state", "error check session");
                    await this.DisplayAlert("Tidak Ada Koneksi", "Silahkan cek jaringan anda, tutup dan buka lagi aplikasi ini", "Ok");
                    this.displayOffline();
                }
                else
                {
                    this.displayMain();
                    // AppNeedUpdate compares the two version strings. When it returns true, the
                    // user is logged out on the server and sent to a fresh LoginPage.
                    if (appglobal.DataHandling.AppNeedUpdate(local_apk_version, server_apk_version))
                    {
                        await appglobal.SessionHandler.Logout();
                        Application.Current.MainPage = new NavigationPage(new LoginPage());
                    }

                    appglobal.saved_login saved_login = appglobal.SessionHandler.GetSavedLogin();
                    // With no saved login there is no role or name to show, so the user goes
                    // straight to login.
                    if (saved_login == null)
                    {
                        appglobal.AppGlobal.console_log("state", "local session not exist");
                        Application.Current.MainPage = new NavigationPage(new LoginPage());
                    }
                    else
                    {
                        string check_session = await appglobal.AuthApiHandler.check_session();
                        // The session check returns a string: "False" means the server rejected
                        // the session, so only local session data is cleared before showing
                        // LoginPage with the expiry message. Null means no connection. Any other
                        // value counts as a valid session.
                        if (check_session == "False")
                        {
                            appglobal.AppGlobal.console_log("state", "logout local");
                            appglobal.SessionHandler.LogoutLocal();
                            Application.Current.MainPage = new NavigationPage(new LoginPage("Sesi login habis"));
                        }
                        else if (check_session == null)
                        {
                            appglobal.AppGlobal.console_log("state", "error check session");
                            await this.DisplayAlert("Tidak Ada Koneksi", "Silahkan cek jaringan anda, tutup dan buka lagi aplikasi ini", "Ok");
                        }
                        else
                        {
                            NotificationHandler.refreshNotificationList();
                            // The role is lowered and then raised again, so the welcome label
                            // always shows it in upper case. For example, "Admin" is shown as
                            // "ADMIN".
                            string roleValue = saved_login.login_data.Role.ToLower();
                            this.MainWelcomeMessage.Text = roleValue.ToUpper() ?? "";
                            this.NamaLengkapUser.Text = saved_login.login_data.UserFullName;

                            // MENU_LIST is shared state that is filled elsewhere, for example by
                            // the event overload of SetupDisplayParameter further down. Its
                            // entries are matched by exact, case-sensitive List.Contains below.
                            List<string> menu_list = appglobal.AppGlobal.MENU_LIST;

                            appglobal.AppGlobal.console_log("menu_list", Newtonsoft.Json.JsonConvert.SerializeObject(menu_list));
                            // Any non-empty menu reveals the password and coordinate buttons. For
                            // ["InsertPpks","ShowTablePpks"], those two buttons plus
                            // InsertPpksButton and ShowTablePpksButton become visible.
                            if (menu_list.Count > 0)
                            {
                                GantiPasswordButton.IsVisible = true;
                                UpdateCoordinateButton.IsVisible = true;
                            }

                            // The checks here only ever set IsVisible to true. A button shown on
                            // an earlier appearance stays visible even if a later MENU_LIST drops
                            // its key.
                            if (menu_list.Contains("InsertTitik"))
                            {
                                InsertTitikButton.IsVisible = true;
                            }

                            if (menu_list.Contains("ShowTableTitik"))
                            {
                                ShowTableTitikButton.IsVisible = true;
                            }

                            if (menu_list.Contains("InsertTitikBencana"))
                            {
                                InsertBencanaButton.IsVisible = true;
                            }

                            if (menu_list.Contains("ShowTableBencana"))
                            {
                                ShowTableBencanaButton.IsVisible = true;
                            }


                            if (menu_list.Contains("ShowPerintahPengirimanGudang"))
                            {
                                ShowPerintahPengirimanGudangButton.IsVisible = true;
                            }

                            if (menu_list.Contains("InsertPpks"))
                            {
                                InsertPpksButton.IsVisible = true;
                            }

                            if (menu_list.Contains("ShowTablePpks"))
                            {
                                ShowTablePpksButton.IsVisible = true;
                            }

                            if (menu_list.Contains("InsertBantuanPpks"))
                            {
                                InsertBantuanPpksButton.IsVisible = true;
                            }

                            if (menu_list.Contains("InsertPenugasanLainPpks"))
                            {
                                InsertPenugasanLainPpksButton.IsVisible = true;
                            }

                            if (menu_list.Contains("UpdateDataSdm"))
                            {
                                UpdateDataSdmButton.IsVisible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the setup flow ends here with a generic restart prompt, and the
                // page's visibility state stays as it was.
                await this.DisplayAlert("Terjadi Kendala", "Tutup dan buka lagi aplikasi ini", "Ok");
            }
        }

        /// <summary>
        /// Runs once from the constructor and uses the same string convention as the setup flow:
        /// "False" ends the session, "True" forces a page, and null means no connection. A null
        /// session reply falls into the else branch, so the password and coordinate checks still
        /// run.
        /// </summary>
        private async void check_user_parameter()
        {
            string check_session = await appglobal.AuthApiHandler.check_session();
            if (check_session == "False")
            {
                appglobal.AppGlobal.console_log("state", "logout local");
                appglobal.SessionHandler.LogoutLocal();
                await DisplayAlert("Sesi login habis", "Silahkan login ulang", "Ok");
                Application.Current.MainPage = new NavigationPage(new LoginPage());
            }
            else
            {
                string must_change_password = await appglobal.AuthApiHandler.check_must_change_password();
                appglobal.AppGlobal.console_log("must_change_password", must_change_password);
                // "True" replaces the root page with ChangePasswordPage. Any other non-null value
                // lets the user stay on this page.
                if (must_change_password == "True")
                {
                    appglobal.AppGlobal.console_log("state", "must change password");
                    Application.Current.MainPage = new NavigationPage(new ChangePasswordPage());
                }
                else if (must_change_password == null)
                {
                    appglobal.AppGlobal.console_log("state", "error check change password");
                    await DisplayAlert("Tidak Ada Koneksi", "Silahkan cek jaringan anda, tutup dan buka lagi aplikasi ini", "Ok");
                }
                // The coordinate check runs whatever the password result was. A "True" here also
                // replaces the root page with UpdateCoordinatePage.
                string must_update_coordinate = await appglobal.AuthApiHandler.check_must_update_coordinate();
                appglobal.AppGlobal.console_log("must_update_coordinate", must_update_coordinate);
                if (must_update_coordinate == "True")
                {
                    appglobal.AppGlobal.console_log("state", "must update coordinate");
                    Application.Current.MainPage = new NavigationPage(new UpdateCoordinatePage());
                }
                else if (must_update_coordinate == null)
                {
                    appglobal.AppGlobal.console_log("state", "error check update coordinate");
                    await DisplayAlert("Tidak Ada Koneksi", "Silahkan cek jaringan anda, tutup dan buka lagi aplikasi ini", "Ok");
                }
            }
        }

        /// <summary>
        /// The navigation handlers push onto Application.Current.MainPage's navigation stack rather
        /// than this page's own Navigation. This depends on the root being the NavigationPage set
        /// up elsewhere in this flow.
        /// </summary>
        private async void InsertTitik(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahTitik());
        }
        private async void ShowTableTitik(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new DataTitik());
        }

        private async void InsertBencana(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahTitikBencana());
        }

        private async void ShowTableBencana(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new DataTitikBencana());
        }

        private void ShowPerintahPengirimanGudang(object sender, EventArgs e)
        {
        }

        private async void InsertPpks(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahTitikPpks());
        }

        private async void ShowTablePpks(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new DataTitikPpks());
        }

        private async void InsertBantuanPpks(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahBantuanPpks());
        }

        private async void ShowTableBantuanPpks(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahBantuanPpks());
        }

        private async void InsertPenugasanLainPpks(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new TambahPenugasanLainPpks());
        }

        private async void GantiPassword(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new ChangePasswordPage());
        }

        private async void UpdateCoordinate(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new UpdateCoordinatePage());
        }

        private async void UpdateDataSdm(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new UpdateDataSdmAwalAkhir());
        }

        /// <summary>
        /// Asks for confirmation first. SessionHandler.Logout reports success as a bool, and only
        /// on true is the root replaced with LoginPage. On false the user stays on this page with
        /// no message.
        /// </summary>
        private async void Logout(object sender, EventArgs e)
        {
            bool answer = await this.DisplayAlert("Peringatan", "Apakah anda yakin akan logout & keluar dari aplikasi?", "Ya", "Tidak");
            if (answer)
            {
                bool logout_successful = await appglobal.SessionHandler.Logout();
                if (logout_successful)
                {
                    Application.Current.MainPage = new NavigationPage(new LoginPage());
                }
            }
        }

        /// <summary>
        /// Returning true consumes the back press, so the page is never simply popped. Logout is
        /// started without being awaited and shows its own confirmation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            this.Logout(null, null);
            return true;
        }

        private void DisplayProfil(object sender, EventArgs e)
        {
            // The menu and profile stacks are shown one at a time, and each of these two handlers
            // sets both flags so they never overlap.
            this.MenuStack.IsVisible = false;
            this.ProfilStack.IsVisible = true;
        }

        private void DisplayMenu(object sender, EventArgs e)
        {
            this.MenuStack.IsVisible = true;
            this.ProfilStack.IsVisible = false;
        }

        private void displayMain()
        {
            // MainBody and OfflineBody are also kept exclusive. displayOffline is the other half
            // and is used only when the server version cannot be fetched.
            this.MainBody.IsVisible = true;
            this.OfflineBody.IsVisible = false;
        }

        private void displayOffline()
        {
            this.MainBody.IsVisible = false;
            this.OfflineBody.IsVisible = true;
        }

        /// <summary>
        /// This event-handler overload reloads MENU_LIST from the server before running the
        /// parameterless setup. That order is needed because the setup reads MENU_LIST to decide
        /// which buttons to reveal.
        /// </summary>
        private async void SetupDisplayParameter(object sender, EventArgs e)
        {
            appglobal.AppGlobal.MENU_LIST = await appglobal.AuthApiHandler.get_menu();
            this.SetupDisplayParameter();
        }
    }
}
