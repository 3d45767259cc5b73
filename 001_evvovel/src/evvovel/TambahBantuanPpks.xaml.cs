/*
 * Lets a user pick an assigned SIKSPADU case, record the aid items given for it with photos of the
 * goods and the receipt plus the device's coordinates, and submit them in one request. The
 * constructor starts the async case load, which fills the dropdown or pops the page when the fetch
 * fails or returns no cases. Opening the documentation form hides the case selection and requests
 * a location, and each camera capture stores its cached file path in a field and shows a preview.
 * TambahEntry validates the form and appends an item to the in-memory list, and ProjectList
 * renumbers and rebinds that list after every add, delete or reset. SimpanData sends the whole
 * list with the selected case's table and id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    /// <summary>
    /// Tambah bantuan_ppks Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahBantuanPpks : ContentPage

    {
        /// <summary>
        /// Cases deserialized from the service response and bound as the dropdown's item source, so
        /// the SelectedItem read in DisplayDetilKasus and SimpanData comes from this list.
        /// </summary>
        private List<appglobal.sikspadu_ref_data> sikspadu_result = new List<appglobal.sikspadu_ref_data>();

        /// <summary>
        /// Aid entries being built on this page; ProjectList numbers them from their order and
        /// SimpanData sends the list as it stands. ResetEntry swaps in a new list instead of
        /// clearing this one.
        /// </summary>
        private List<appglobal.bantuan_ppks> bantuan_ppks = new List<appglobal.bantuan_ppks>();

        /// <summary>
        /// Cache paths of the latest goods and receipt photos, set by GetPicture and copied into
        /// each new entry by TambahEntry. A new capture overwrites the path, while entries added
        /// earlier keep the path they were given.
        /// </summary>
        private string path_foto_barang, path_foto_nota;

        /// <summary>
        /// Set up the controls and load the SIKSPADU cases
        /// </summary>
        public TambahBantuanPpks()

        {

            // Any exception while building the page replaces the app's main page with a fresh
            // NavigationPage around MainPage, dropping the current navigation stack.
            try {
                InitializeComponent();

                // GetSikspaduData is async void, so the constructor does not wait for it; its
                // loader display runs at once and the dropdown is filled only when the request
                // returns.
                GetSikspaduData();

                SimpanDataButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon(icon: "\uF0C7", hexacolor: "#FFFFFF", pixel: 20);
                tambahEntryButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon(icon: "\uF055", hexacolor: "#FFFFFF", pixel: 16);
                ResetEntryButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon(icon: "\uF1F8", hexacolor: "#FFFFFF", pixel: 16);

                // With the list still empty, this shows the no-data label and hides the item view
                // and the save and reset buttons.
                ProjectList();
            }
            catch(Exception)
            {
                App.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected override void OnAppearing()

        {
            try
            {
                base.OnAppearing();

                // Runs after the base handling each time the page appears; an exception from it
                // sends the user back to MainPage, as in the constructor.
                appglobal.SessionHandler.TemperedChecking();
            }
            catch (Exception)
            {
                App.Current.MainPage = new NavigationPage(new MainPage());
            }

        }

        /// <summary>
        /// Request the kasus SIK-SPADU assigned to the user from the SIKSPADU Web service API.
        /// </summary>
        private async void GetSikspaduData()

        {

            // Shows the loader and hides both the selection and documentation sections before the
            // request starts.
            displayLoader();

            try {

                appglobal.AppResponseMessage res = await appglobal.PpksApiHandler.getSikspaduBantuan(appglobal.AppGlobal.get_user_name());

                // Null data counts as a failed request: the user is warned and the current page is
                // popped.
                if (res.data == null)

                {
                    await DisplayAlert("Peringatan", "Gagal cek Data Sikspadu! Silahkan coba lagi", "Ok");

                    await App.Current.MainPage.Navigation.PopAsync();
                }

                else
                {

                    // Only this exact message reveals the case selection; any other message with
                    // non-null data leaves the loader showing.
                    if (res.message == "SIKSPADU data ready")

                    {
                        // finish loading data
                        loader.IsVisible = false;
                        caseSelection.IsVisible = true;

                        // refresh list
                        sikspadu_result = JsonConvert.DeserializeObject<List<appglobal.sikspadu_ref_data>>(res.data.ToString());

                        KasusSikspaduDropDown.ItemsSource = sikspadu_result;
                        KasusSikspaduDropDown.ItemDisplayBinding = new Binding("title_text");
                        // Index 0 preselects the first case so SelectedItem is set before the user
                        // touches the dropdown.
                        KasusSikspaduDropDown.SelectedIndex = 0;

                        // The empty check runs after binding; the user is told there is no
                        // assignment and the page is popped.
                        if (sikspadu_result.Count == 0)
                        {
                            // Display an alert
                            await DisplayAlert("Info", "Tidak ada penugasan pemberian bantuan", "Ok");

                            await App.Current.MainPage.Navigation.PopAsync();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the page stays in its loading state.
                appglobal.AppGlobal.console_log("err get sikspadu data", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// show or hide bantuan jenis table rows
        /// </summary>

        private void ProjectList()

        {
            // Numbering starts at 1: with three entries urutan_bantuan becomes 1, 2 and 3 in list
            // order, so deleting the middle one leaves 1 and 2.
            int urut = 0;

            foreach (var row in bantuan_ppks)
            {
                urut = urut + 1;

                row.urutan_bantuan = urut;
            }

            appglobal.AppGlobal.console_log("bantuan_ppks.Count", appglobal.DataHandling.formatID(bantuan_ppks.Count));

            // The item view and the save and reset buttons show only when at least one entry
            // exists; otherwise the no-data label takes their place.
            if (bantuan_ppks.Count > 0)

            {

                TidakAdaDataLabel.IsVisible = false;
                bantuanCv.IsVisible = true;
                SimpanDataButton.IsVisible = true;
                ResetEntryButton.IsVisible = true;

            }

            else

            {
                TidakAdaDataLabel.IsVisible = true;
                bantuanCv.IsVisible = false;
                SimpanDataButton.IsVisible = false;
                ResetEntryButton.IsVisible = false;
            }
            appglobal.AppGlobal.console_log("bantuanCv.IsVisible", bantuanCv.IsVisible.ToString());

            // Clearing the source before assigning the list makes the layout rebuild its rows; the
            // list is a plain List, which raises no change notifications, and assigning the same
            // instance again would not count as a change.
            BindableLayout.SetItemsSource(bantuanCv, null);
            BindableLayout.SetItemsSource(bantuanCv, bantuan_ppks);
        }

        /// <summary>
        /// Show the loader and hide the other sections
        /// </summary>
        private void displayLoader()
        {
            loader.IsVisible = true;
            caseSelection.IsVisible = false;
            DokumentasiBantuan.IsVisible = false;
        }

        /// <summary>
        /// Display data of the kasus SIK-SPADU selection.
        /// </summary>
        private void DisplayDetilKasus(object sender, EventArgs e)

        {
            // Round-trips the selected item through JSON into a new sikspadu_ref_data and reads
            // the question, category and source from that copy.
            var data = JsonConvert.DeserializeObject<appglobal.sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem));

            DetilKasus.Text = data.question;
            DetilKategori.Text = data.category;
            DetilSumber.Text = data.source;
        }


        /// <summary>
        /// Display the bantuan documentation form and get the coordinates
        /// </summary>
        private void DisplayDokumentasiBantuan(object sender, EventArgs e)

        {
            // Only hides the selection section; the dropdown keeps its choice, which SimpanData
            // reads later.
            caseSelection.IsVisible = false;

            DokumentasiBantuan.IsVisible = true;

            // Starts the location request without waiting for it; the coordinate fields fill in
            // when it completes.
            AmbilKoordinat();
        }

        /// <summary>
        /// Get latitude_bantuan and longitude data
        /// </summary>
        private async void AmbilKoordinat()

        {

            try
            {

                var location = default(Xamarin.Essentials.Location);

                if (location == null)

                {
                    await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");
                    // Runs after the user dismisses the notice; the three Essentials exceptions
                    // below turn an unsupported, disabled or unpermitted GPS into separate alerts.
                    location = await Xamarin.Essentials.Geolocation.GetLocationAsync();

                    if (location == null)
                    {
                        await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");

                    }

                    if (location != null)

                    {
                        // Formatting with en-US culture gives a dot decimal separator, e.g. -6.2
                        // rather than -6,2 under a comma-decimal locale, so the text SimpanData
                        // sends does not depend on the device language.
                        latitude_bantuan.Text = location.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
                        longitude_bantuan.Text = location.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));
                    }

                }

                else if (location != null)

                {

                    latitude_bantuan.Text = location.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
                    longitude_bantuan.Text = location.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));

                }

            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)

            {

                await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");

            }

            catch (Xamarin.Essentials.FeatureNotEnabledException)

            {

                await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");

            }

            catch (Xamarin.Essentials.PermissionException)

            {

                await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");

            }

            catch (Exception)

            {

                await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");

            }
        }

        /// <summary>
        /// Tell AmbilGambarBarang button to take photo
        /// </summary>
        private async void AmbilGambarBarang(object sender, EventArgs e)
        {

            // The "Barang" label appears in the instruction and also makes GetPicture store the
            // path in path_foto_barang.
            await GetPicture("Barang", img_barang);

        }

        /// <summary>
        /// Tell AmbilGambarNota button to take photo
        /// </summary>
        private async void AmbilGambarNota(object sender, EventArgs e)
        {

            // The "Nota" label makes GetPicture store the path in path_foto_nota.
            await GetPicture("Nota", img_nota);
        }

        /// <summary>
        /// Get picture
        /// </summary>
        private async System.Threading.Tasks.Task<bool> GetPicture(string message, Xamarin.Forms.Image image_control)
        {
            bool result = false;

            try

            {

                await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Gambar rumah tidak boleh tertutup teks apapun.", "Ok");

                try
                {

                    // Performs the capture through the main thread and awaits the photo result.
                    var cameraedit = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
                    {
                        return await Xamarin.Essentials.MediaPicker.CapturePhotoAsync();
                    });

                    // A null result means no photo came back, which leads to the warning below.
                    if (cameraedit != null)

                    {

                        // Saves the captured photo into the cache through ImageHandler; the
                        // returned path serves both the path field and the preview.
                        string localyPhotoPath = await appglobal.ImageHandler.SavePhotoToCacheAsync(cameraedit);

                        System.Console.WriteLine($"CapturePhotoAsync COMPLETED: " + localyPhotoPath);

                        // A label other than "Barang" or "Nota" stores no path but still shows the
                        // preview.
                        if (message == "Barang")

                        {
                            path_foto_barang = localyPhotoPath;
                        }

                        else if (message == "Nota")

                        {
                            path_foto_nota = localyPhotoPath;
                        }

                        appglobal.AppGlobal.console_log("path_foto " + message, localyPhotoPath);

                        // Setting the preview gives the image control a non-null Source, which is
                        // what TambahEntry checks to decide a photo exists.
                        Xamarin.Forms.ImageSource photo = Xamarin.Forms.ImageSource.FromFile(localyPhotoPath);

                        image_control.Source = photo;

                    }

                    else

                    {

                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");

                    }

                }

                catch (Xamarin.Essentials.FeatureNotSupportedException)

                {

                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");

                }

                catch (Xamarin.Essentials.PermissionException)

                {

                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");

                }

                catch (Exception)

                {

                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");

                }

                result = true;

            }
            catch (Exception)

            { }

            // Return True/False
            return result;

        }

        /// <summary>
        /// Tell DeleteRowBantuan button to delete the selected entry
        /// </summary>
        private void DeleteRowBantuan(object sender, EventArgs e)
        {

            // The button's BindingContext is cast to the entry of its row, and Remove deletes that
            // object by reference; ProjectList then renumbers the rest.
            appglobal.bantuan_ppks data = (appglobal.bantuan_ppks)((Button)sender).BindingContext;

            bantuan_ppks.Remove(data);

            ProjectList();

        }

        /// <summary>
        /// Tell ResetEntry button to delete all entries
        /// </summary>
        private void ResetEntry(object sender, EventArgs e)
        {

            // Replaces the list with an empty one; the text fields, photo previews and paths stay
            // as they are.
            bantuan_ppks = new List<appglobal.bantuan_ppks>();

            ProjectList();

        }

        /// <summary>
        /// Tell TambahEntry button to add entry
        /// </summary>
        private async void TambahEntry(object sender, EventArgs e)
        {
            // Each failed check adds one line to message and increments miss, so all problems
            // appear in one alert; e.g. an empty volume plus a missing receipt photo gives miss 2
            // and two lines.
            int miss = 0;

            string message = "";

            string jenis_bantuan = JenisBantuanText.Text;

            string volume = VolumeText.Text;

            string satuan = SatuanText.Text;

            string nilai_satuan = NilaiSatuanText.Text;

            var img_source_barang = img_barang.Source;

            var img_source_nota = img_nota.Source;

            if (string.IsNullOrEmpty(jenis_bantuan))

            {

                message = message + "Jenis bantuan belum diisi!\n";

                miss = miss + 1;

            }

            // Empty and non-numeric are separate cases; the numeric check runs only on non-empty
            // text.
            if (string.IsNullOrEmpty(volume))

            {

                message = message + "Volume belum diisi!\n";

                miss = miss + 1;

            }

            else if (appglobal.DataHandling.IsNumeric(volume) == false)

            {

                message = message + "Volume harus diisi angka!\n";

                miss = miss + 1;
            }

            if (string.IsNullOrEmpty(satuan))

            {
                message = message + "Satuan belum diisi!\n";

                miss = miss + 1;

            }

            // Unit value follows the same empty-then-numeric pattern as volume.
            if (string.IsNullOrEmpty(nilai_satuan))

            {

                message = message + "Nilai satuan belum diisi!\n";

                miss = miss + 1;

            }

            else if (appglobal.DataHandling.IsNumeric(nilai_satuan) == false)

            {

                message = message + "Nilai satuan harus diisi angka!\n";

                miss = miss + 1;
            }

            // Photos are checked through the image controls' sources rather than the path fields;
            // in this page only GetPicture sets those sources.
            if (img_source_barang == null)

            {

                message = message + "Foto barang belum diisi!\n";

                miss = miss + 1;
            }

            if (img_source_nota == null)

            {

                message = message + "Foto nota belum diisi!\n";

                miss = miss + 1;
            }

            if (miss != 0)

            {
                await DisplayAlert("Peringatan", message, "Ok");
            }

            else

            {

                // Volume and unit value are stored as Int64 after cleanUpFormatLong, and the
                // current photo paths are copied into the new entry.
                bantuan_ppks.Add(new appglobal.bantuan_ppks
                {
                    jenis_bantuan = jenis_bantuan,
                    volume_bantuan = Convert.ToInt64(appglobal.DataHandling.cleanUpFormatLong(volume)),
                    satuan_bantuan = satuan,
                    nilai_satuan_bantuan = Convert.ToInt64(appglobal.DataHandling.cleanUpFormatLong(nilai_satuan)),
                    path_image_bantuan = path_foto_barang,
                    path_image_nota = path_foto_nota,
                });

                // Clears the text fields for the next item; the photo previews and paths are kept,
                // so a following entry reuses them unless new photos are taken.
                JenisBantuanText.Text = "";
                VolumeText.Text = "";
                SatuanText.Text = "";
                NilaiSatuanText.Text = "";

            }

            // Runs after both outcomes; after a failed validation it only re-renders the unchanged
            // list.
            ProjectList();

        }

        /// <summary>
        /// Tell SimpanDataButton button to send data to server
        /// </summary>
        private async void SimpanData(object sender, EventArgs e)
        {
            // Hides the form while the request runs; it comes back below only on failure.
            loader.IsVisible = true;
            DokumentasiBantuan.IsVisible = false;

            string user_name = appglobal.AppGlobal.get_user_name();
            // The selected case supplies the transaction table and id that the entries are saved
            // against.
            string sikspadu_transaction_table = ((appglobal.sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_table;
            int sikspadu_transaction_id = ((appglobal.sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_id;
            Guid ppks_assessment_id = new Guid();

            // The coordinates go as the text in the latitude and longitude fields, as written by
            // AmbilKoordinat, together with the full entry list.
            var insert_response = await appglobal.PpksApiHandler.insertPpksBantuan(user_name, sikspadu_transaction_table, sikspadu_transaction_id, ppks_assessment_id, latitude_bantuan.Text, longitude_bantuan.Text, bantuan_ppks);

            // Insert sent
            if (insert_response == true)

            {
                await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");

                // On success the page is popped, which discards the entered list.
                await App.Current.MainPage.Navigation.PopAsync();
            }

            else

            {
                await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");

                // On failure the form reappears with the list intact, so the user can retry the
                // save.
                loader.IsVisible = false;
                DokumentasiBantuan.IsVisible = true;
            }
        }

    }

}
