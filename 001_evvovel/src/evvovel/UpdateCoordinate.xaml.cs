/*
 * Reads the device's current GPS position into two text fields and, when the button is pressed,
 * sends them through appglobal.AuthApiHandler.update_coordinate. The constructor starts the
 * location read, and any failure there shows an alert without changing the fields. While the
 * upload runs, displayLoader and displayUpdateCoordinate switch the view between the loader and
 * the content. On success, the app's main page is replaced by a fresh MainPage.
 */
namespace evvovel
{
    using System;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateCoordinatePage : ContentPage
    {
        public UpdateCoordinatePage()
        {
            InitializeComponent();
            UpdateCoordinateButton.ImageSource =
                appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            // Not awaited because AmbilKoordinat is async void, so the constructor returns before
            // the location arrives; its exceptions are caught inside it.
            AmbilKoordinat();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs the session check each time the page comes into view, not just once at
            // construction.
            appglobal.SessionHandler.TemperedChecking();
        }

        private void displayLoader()
        {
            loader.IsVisible = true;
            update_coordinate_content.IsVisible = false;
        }

        private void displayUpdateCoordinate()
        {
            loader.IsVisible = false;
            update_coordinate_content.IsVisible = true;
        }

        private async void AmbilKoordinat()
        {
            try
            {
                await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");
                Location location = await Geolocation.GetLocationAsync();
                // A null location only shows the warning, and the text fields keep whatever they
                // held before.
                if (location == null)
                {
                    await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
                    return;
                }
                else
                {
                    // The en-US culture forces a dot as the decimal separator, so a latitude
                    // prints as -6.2 rather than -6,2 on devices set to a comma locale.
                    latitude_text.Text = location.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
                    longitude_text.Text = location.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));
                }
            }
            catch (FeatureNotSupportedException)
            {
                await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
            }
            catch (FeatureNotEnabledException)
            {
                await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
            }
            catch (PermissionException)
            {
                await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
            }
            catch (Exception)
            {
                await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
            }
        }

        private async void UpdateCoordinate(object sender, EventArgs e)
        {
            displayLoader();
            string latitude = latitude_text.Text;
            string longitude = longitude_text.Text;
            // Only the exact text "0" in both fields counts as empty, so one zero and one real
            // value still go to the API.
            if (latitude == "0" && longitude == "0")
            {
                await DisplayAlert("Peringatan", "Koordinat masih kosong!", "Ok");
                // Brings the content back so the user can try again.
                displayUpdateCoordinate();             
            }
            else if (await appglobal.AuthApiHandler.update_coordinate(latitude, longitude)) {
                await DisplayAlert("Info", "Update Coordinate Berhasil", "Ok");
                // Replacing MainPage drops this page and its navigation stack instead of popping
                // back to a previous page.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
            else
            {
                await DisplayAlert("Peringatan", "Update Coordinate Gagal", "Ok");
                displayUpdateCoordinate();
            }
        }
    }
}
