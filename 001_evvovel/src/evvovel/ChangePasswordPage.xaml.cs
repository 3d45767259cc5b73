/*
 * Lets the user change their password. Submitting shows a loader in place of the form and checks
 * locally that the new password matches its confirmation. If they match, the old, new and
 * confirmation values go to the auth API. On success the app restarts at a fresh main page; on a
 * mismatch or a failed change, an alert is shown and the form returns.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        public ChangePasswordPage()
        {
            InitializeComponent();
            GantiPasswordButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The session check runs on every appearance, not just when the page is first built.
            appglobal.SessionHandler.TemperedChecking();
        }

        /// <summary>
        /// This and displayChangePassword set the two views to opposite states, so only one is
        /// visible.
        /// </summary>
        private void displayLoader()
        {
            loader.IsVisible = true;

            change_password_content.IsVisible = false;
        }

        private void displayChangePassword()
        {
            loader.IsVisible = false;

            change_password_content.IsVisible = true;
        }

        async void GantiPassword(object sender, EventArgs e)
        {
            displayLoader();

            string password_lama = user_password_lama_text.Text;

            string password_baru = user_password_text.Text;

            string password_konfirmasi = user_password_konfirmasi_text.Text;

            // Stops before any network call. The form must be shown again here, or it stays hidden
            // behind the loader.
            if (password_baru != password_konfirmasi)
            {
                await DisplayAlert("Peringatan", "Password baru dan konfirmasi tidak cocok!", "Ok");
                displayChangePassword();
                return;
            }

            var result_password = await appglobal.AuthApiHandler.change_password(password_lama, password_baru, password_konfirmasi);

            if (result_password == true)
            {
                await DisplayAlert("Info", "Ganti Password Berhasil", "Ok");

                // Replacing MainPage drops the whole navigation stack, so the user cannot go back
                // to this page.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
            else
            {
                await DisplayAlert("Peringatan", "Ganti Password Gagal", "Ok");
                displayChangePassword();
            }
        }
    }
}
