/*
 * A page for recording a follow-up assignment: it loads the user's SIKSPADU cases from the server,
 * lets the user pick one and view its details, then collects a photo, GPS coordinates and a
 * written result and submits them. Three views take turns on screen: the loader, the
 * case-selection panel and the assignment-data panel. The constructor starts the case load,
 * `DisplayDokumentasiPenugasan` moves to the data panel and starts the location lookup, and
 * `SimpanData` sends everything. Between these steps, state is held in the selected dropdown item,
 * `path_foto_penugasan` and the latitude and longitude labels.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using appglobal;
using Xamarin.Essentials;
using System.Threading.Tasks;
using System.Globalization;
using Newtonsoft.Json;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahPenugasanLainPpks : ContentPage
    {
        /// <summary>
        /// Holds the cached photo path written by `GetPicture` for the "penugasan" prompt. It stays
        /// null until a photo is captured, and that null is what `SimpanData` sends.
        /// </summary>
        public string path_foto_penugasan { get; private set; }
        /// <summary>
        /// Replaced as a whole by the deserialized server list and used as the dropdown's item
        /// source.
        /// </summary>
        private List<sikspadu_ref_data> sikspadu_result = new List<sikspadu_ref_data>();

        public TambahPenugasanLainPpks()
        {
            try
            {
                InitializeComponent();
                // The async void load runs without being awaited, so the constructor returns while
                // the request is still in flight and the page shows only the loader until it
                // finishes.
                this.GetSikspaduData();
                this.SimpanDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            }
            catch (Exception)
            {
                // Any failure during setup replaces the whole navigation stack with a fresh
                // `MainPage`.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Runs on every appearance, including a return to this page; if the check throws,
                // the app resets to `MainPage`.
                SessionHandler.TemperedChecking();
            }
            catch (Exception)
            {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
        private async void GetSikspaduData()
        {
            // All panels stay hidden until a result arrives. A non-null response whose message is
            // not exactly "SIKSPADU data ready" leaves only the loader showing.
            this.displayLoader();
            try
            {
                AppResponseMessage res = await PpksApiHandler.getSikspaduAllTl(AppGlobal.get_user_name());

                if (res.data == null)
                {
                    await DisplayAlert("Peringatan", "Gagal cek Data Sikspadu! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    if (res.message == "SIKSPADU data ready")
                    {
                        this.loader.IsVisible = false;
                        this.caseSelection.IsVisible = true;
                        sikspadu_result = JsonConvert.DeserializeObject<List<sikspadu_ref_data>>(res.data.ToString());
                        KasusSikspaduDropDown.ItemsSource = sikspadu_result;
                        KasusSikspaduDropDown.ItemDisplayBinding = new Binding("kasus_tl");
                        // Selecting index 0 happens before the emptiness check; with an empty list
                        // the user is alerted and the page is popped.
                        KasusSikspaduDropDown.SelectedIndex = 0;
                        if (sikspadu_result.Count == 0)
                        {
                            await DisplayAlert("Info", "Tidak ada penugasan", "Ok");
                            await Application.Current.MainPage.Navigation.PopAsync();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get sikspadu data", e.Message + e.StackTrace);
                await DisplayAlert("Peringatan", "Gagal cek Data Sikspadu! Silahkan coba lagi", "Ok");
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }
        private async void SimpanData(object sender, EventArgs e)
        {
            this.loader.IsVisible = true;
            this.DataPenugasan.IsVisible = false;

            String user_id = AppGlobal.get_user_name();
            // Casts the selected dropdown item, so a case must be selected before saving.
            String sikspadu_tbl = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_table;
            int sikspadu_transaction_id = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_id;
            // Always sent as an empty GUID from this page.
            Guid sikspadu_tl_id = Guid.Empty;
            string tindak_lanjut = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).tindak_lanjut;
            string hasil_penugasan = this.PenugasanText.Text;
            // Null when no photo was taken, because nothing requires a photo before submission.
            String path_dokumentasi_penugasan = path_foto_penugasan;

            // Only a null or empty description is rejected here.
            if (!string.IsNullOrEmpty(hasil_penugasan))
            {
                // The coordinates go out as label text, which keeps whatever `AmbilKoordinat` last
                // wrote there and may be empty if the location lookup failed.
                if (await PpksApiHandler.insertPpksPenugasan(
                    user_id,
                    sikspadu_tbl,
                    sikspadu_transaction_id,
                    sikspadu_tl_id,
                    latitude_penugasan.Text,
                    longitude_penugasan.Text,
                    tindak_lanjut,
                    hasil_penugasan,
                    path_dokumentasi_penugasan
                ))
                {
                    await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                    // On success the page is popped. On failure the data panel comes back with its
                    // inputs intact, so the user can retry.
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                    this.loader.IsVisible = false;
                    this.DataPenugasan.IsVisible = true;
                }
            }
            else
            {
                await DisplayAlert("Peringatan", "Deskripsi hasil penugasan wajib diisi!", "Ok");
                this.loader.IsVisible = false;
                this.DataPenugasan.IsVisible = true;
            }
        }
        private void displayLoader()
        {
            this.loader.IsVisible = true;
            this.caseSelection.IsVisible = false;
            this.DataPenugasan.IsVisible = false;
        }
        /// <summary>
        /// Serializing the selected item and deserializing it again produces a typed
        /// `sikspadu_ref_data` copy, whose fields then fill the detail labels.
        /// </summary>
        private void DisplayDetilKasus(System.Object sender, System.EventArgs e)
        {
            sikspadu_ref_data data = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)); ;
            DetilKasus.Text = data.question;
            DetilKategori.Text = data.category;
            DetilSumber.Text = data.source;
            DetilTindakLanjut.Text = data.tindak_lanjut;
        }
        private void DisplayDokumentasiPenugasan(System.Object sender, System.EventArgs e)
        {
            this.caseSelection.IsVisible = false;
            this.DataPenugasan.IsVisible = true;
            // Not awaited, so the data panel appears at once while the location prompt and lookup
            // run.
            AmbilKoordinat();
        }
      
        private async void AmbilGambarPenugasan(System.Object sender, System.EventArgs e)
        {
            await GetPicture("penugasan", img_penugasan);
        }
        private async Task<bool> GetPicture(String message, Image image_control)
        {
            // Becomes true once the inner block finishes, whether or not a photo was captured,
            // because the inner catches handle every exception there. It stays false only if the
            // instruction alert itself throws.
            bool res = false;
            try
            {
                await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Gambar rumah tidak boleh tertutup teks apapun.", "Ok");
                try
                {
                    // The camera call is marshalled onto the main thread.
                    var photo = await Device.InvokeOnMainThreadAsync(async () => await MediaPicker.CapturePhotoAsync());
                    if (photo != null)
                    {
                        // Copies the captured photo into the cache. The returned path is both
                        // stored for submission and used to preview the image.
                        string image_path = await ImageHandler.SavePhotoToCacheAsync(photo);
                        Console.WriteLine("CapturePhotoAsync COMPLETED: " + image_path);
                        // Only the "penugasan" prompt records the path; any other message just
                        // updates the given image control.
                        if (message == "penugasan")
                        {
                            this.path_foto_penugasan = image_path;
                        }
                        AppGlobal.console_log("path_foto "+ message, image_path);
                        ImageSource imageSource = ImageSource.FromFile(image_path);
                        image_control.Source = imageSource;
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
                    }
                }
                catch (FeatureNotSupportedException)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
                }
                catch (PermissionException)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
                }
                catch (Exception)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                res = true;
            }
            catch (Exception)
            {

            }
            return res;
        }

        private async void AmbilKoordinat()
        {
            try
            {
                // Starts as null, so the prompt and a fresh `GetLocationAsync` call always run.
                var location = default(Location);
                if (location == null)
                {
                    await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");
                    location = await Geolocation.GetLocationAsync();
                    if (location == null)
                    {
                        await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
                    }
                    else
                    {
                        if (location != null)
                        {
                            // Formatting with en-US puts a period in the decimal, so a latitude of
                            // minus six point two is written "-6.2" and not "-6,2" under a
                            // comma-decimal device culture.
                            latitude_penugasan.Text = location.Latitude.ToString(CultureInfo.GetCultureInfo("en-US"));
                            longitude_penugasan.Text = location.Longitude.ToString(CultureInfo.GetCultureInfo("en-US"));
                        }
                    }
                }
                else
                {
                    if (location != null)
                    {
                        latitude_penugasan.Text = location.Latitude.ToString(CultureInfo.GetCultureInfo("en-US"));
                        longitude_penugasan.Text = location.Longitude.ToString(CultureInfo.GetCultureInfo("en-US"));
                    }
                }
            }
            catch (FeatureNotSupportedException)
            {
                // Each Essentials geolocation failure gets its own alert, and the coordinate
                // labels keep their previous values.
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
        /// <summary>
        /// Switches back to case selection without clearing the description, photo path or
        /// coordinates, so they carry over if another case is picked and the user moves forward
        /// again.
        /// </summary>
        private void BackPenugasan(System.Object sender, System.EventArgs e)
        {
            this.caseSelection.IsVisible = true;
            this.DataPenugasan.IsVisible = false;
        }
    }
}
