/*
 * Shows a login screen that, each time it appears, gates access before the form is shown. It shows
 * a pending session-expired alert, runs an optional tamper check that ends the process, and
 * fetches the server APK version. Depending on that version it shows an offline panel, opens the
 * download page, or reveals the login form. Three panels (loader, login form, offline) are
 * switched by small helpers. Submitting credentials calls the auth API, saves the session and
 * swaps the app's main page.
 */
using appglobal;
using evvovel.classes.notification;
using System;
using System.Diagnostics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage
	{
		public LoginPage()
		{
			InitializeComponent();
			LoginButton.ImageSource = DisplayDictionary.GetFaIcon("\uf058", "#FFFFFF", 20);
			ReconnectButton.ImageSource = DisplayDictionary.GetFaIcon("\uf3e5", "#FFFFFF", 20);
			imbPass.Source = DisplayDictionary.GetFaIcon("\uf070", "#666666", 20);
			ShowPasswordActualTrigger.ShowIcon = DisplayDictionary.GetFaIcon("\uf06e", "#666666", 20);
			ShowPasswordActualTrigger.HideIcon = DisplayDictionary.GetFaIcon("\uf070", "#666666", 20);
			versionNumber.Text = "v" + AppGlobal.APK_VERSION;
			versionNumberDc.Text = "v" + AppGlobal.APK_VERSION;
		}

		/// <summary>
		/// Set only by the second constructor. Only the exact text "Sesi login habis" triggers an
		/// alert, and it is then cleared so later appearances don't repeat it.
		/// </summary>
		string login_message = "";
		public LoginPage(string login_message)
		{
			InitializeComponent();
			LoginButton.ImageSource = DisplayDictionary.GetFaIcon("\uf058", "#FFFFFF", 20);
			imbPass.Source = DisplayDictionary.GetFaIcon("\uf070", "#666666", 20);
			ShowPasswordActualTrigger.ShowIcon = DisplayDictionary.GetFaIcon("\uf06e", "#666666", 20);
			ShowPasswordActualTrigger.HideIcon = DisplayDictionary.GetFaIcon("\uf070", "#666666", 20);
			this.login_message = login_message;
		}

		/// <summary>
		/// The whole check reruns on every appearance, so returning to this page queries the server
		/// version again.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			checkAppVersion();
		}

		async void checkAppVersion(){
			if (this.login_message == "Sesi login habis")
			{
				await DisplayAlert("Sesi login habis", "Silahkan login ulang", "Ok");
				this.login_message = "";
			}

			// The tamper check runs only when the global setting enables it. If tampering is
			// detected, the process is killed after the alert, so nothing below runs.
			if (AppGlobal.get_check_if_tempered()){
				if (await SessionHandler.isTempered())
				{
					AppGlobal.console_log("Exit", "Abnormal App State");
					await DisplayAlert("Peringatan", "Operating System tidak aman! Aplikasi akan keluar.", "Ok");
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}

			// The loader stays up while awaiting the server version. The update branch below never
			// hides it, so the loader keeps showing after the browser opens.
			displayLoader();
			string apk_version = AppGlobal.get_apk_version();
			string apk_version_server = await AuthApiHandler.getApkVersion();

			AppGlobal.set_server_apk_version(apk_version_server);
			AppGlobal.console_log("get_apk_version", AppGlobal.get_apk_version());
			AppGlobal.console_log("get_server_apk_version", AppGlobal.get_server_apk_version());

			// A null server version is treated as no connection and leads to the offline panel.
			if (apk_version_server == null)
			{
				AppGlobal.console_log("state", "error check session");
				await DisplayAlert("Tidak Ada Koneksi", "Silahkan cek jaringan anda, tutup dan buka lagi aplikasi ini", "Ok");
				displayOffline();
			}
			else if (DataHandling.AppNeedUpdate(apk_version, apk_version_server))
			{
				AppGlobal.console_log("state", "app need upgrade");
				await DisplayAlert("APK Kadaluarsa", "Silahkan download APK Terbaru "+"\nversi "+apk_version_server, "Ok");
				await Browser.OpenAsync(AppGlobal.SIKSGIS_WEB_URL + "/apk");
			}
			else
			{
				AppGlobal.console_log("state", "try display login");
				displayLogin();
				AppGlobal.console_log("state", "display login succeded");
			}
		}

		/// <summary>
		/// Each display helper shows exactly one of the loader, login form and offline panel and
		/// hides the other two.
		/// </summary>
		void displayLoader()
		{
			loader.IsVisible = true;
			login_content.IsVisible = false;
			offline_content.IsVisible = false;
		}

		void displayLogin()
		{
			loader.IsVisible = false;
			login_content.IsVisible = true;
			offline_content.IsVisible = false;
		}

		void displayOffline()
		{
			loader.IsVisible = false;
			login_content.IsVisible = false;
			offline_content.IsVisible = true;
		}

		async void CheckLogin(object sender, EventArgs e)
		{

			displayLoader();

			// The name is trimmed, and a null name becomes empty. The password is used exactly as
			// typed.
			string user_name = (user_name_text.Text ?? "").Trim();
			string user_password = user_password_text.Text;
			string device_id = NotificationHandler.GetDeviceToken();

			// Every failure path alerts and then restores the login form so the user can retry.
			if (user_name == "" || user_password == "")
			{
				await DisplayAlert("Peringatan", "Input Login Kurang!", "Ok");
				displayLogin();
				return;
			}

			login_data checkLoginResult = await AuthApiHandler.check_login(user_name, user_password, device_id);

			// A null result means the request failed. A result without an AccessToken carries the
			// server's message in Issuer, which is shown to the user.
			if (checkLoginResult != null)
			{
				if(checkLoginResult.AccessToken != null)
				{
					bool SaveLoginResult = await SessionHandler.SaveLogin(user_name, checkLoginResult);
					if (SaveLoginResult)
					{
						// Replacing MainPage with a new NavigationPage drops this login page
						// entirely.
						Application.Current.MainPage = new NavigationPage(new MainPage());
					}
					else
					{
						await DisplayAlert("Peringatan", "Login gagal!", "Ok");
						displayLogin();
						return;
					}
				}
				else
				{
					await DisplayAlert("Peringatan", checkLoginResult.Issuer, "Ok");
					displayLogin();
					return;
				}
			}
			else
			{
				await DisplayAlert("Peringatan", "Login gagal! Cek koneksi anda.", "Ok");
				displayLogin();
				return;
			}
		}

		/// <summary>
		/// This event-handler overload lets a control declared in XAML rerun the version check.
		/// </summary>
		void checkAppVersion(object sender, EventArgs e)
		{
			checkAppVersion();
		}
	}
}
