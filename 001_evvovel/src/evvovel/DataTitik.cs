/*
 * Lists records fetched for the logged-in user name and lets the user filter, sort, delete and
 * open them, then save a revised assessment and note for one record. The constructor fills the
 * batch dropdown. OnAppearing reloads map_public_data, and refreshListData derives
 * filtered_map_public_data from it, newest tanggal_diproses first, which projectList binds to the
 * collection view and counts in the title. FilterNik, SortList and ResetNik only rebuild
 * filtered_map_public_data and call projectList again. ViewDetail and BackToList swap the list for
 * a detail panel, and UpdatePenilaian saves from that panel, then reloads, refilters and returns
 * to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;

using appglobal;

namespace evvovel
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataTitik : ContentPage
    {

        /// <summary>
        /// Full result of the last successful getList call. FilterNik and ResetNik always rebuild
        /// from it, so it must be loaded before they run.
        /// </summary>
        List<map_public_data> map_public_data;
        /// <summary>
        /// The rows actually shown. Each filter or sort assigns a new list rather than changing
        /// this one in place, so projectList's ItemsSource assignment binds a fresh instance.
        /// </summary>
        List<map_public_data> filtered_map_public_data;

        public DataTitik()
        {
            // Any exception while building the page replaces the whole navigation stack with a new
            // MainPage instead of showing a half-built page.
            try
            {
                InitializeComponent();
                // GetBatchData is async void and not awaited, so the icon setup below runs before
                // the dropdown is filled. Its own failures are logged inside it and never reach
                // this catch.
                GetBatchData();
                FilterNikButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0B0", "#FFFFFF", 12);
                ResetNikButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0E2", "#FFFFFF", 12);
                SortListButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0DC", "#FFFFFF", 12);
                UpdatePenilaianButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 14);
            }
            catch (Exception) { Application.Current.MainPage = new NavigationPage(new MainPage()); }
        }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                SessionHandler.TemperedChecking();
                // The list is reloaded only while it is showing. With the detail panel open,
                // displayLoader and displayListData would make the list visible next to the panel.
                if (!viewDetailDisplay.IsVisible)
                {
                    displayLoader();
                    await refreshListData();
                }
            }
            catch (Exception) { Application.Current.MainPage = new NavigationPage(new MainPage()); }
        }

        async void GetBatchData()
        {
            List<geotag_batch> geotag_batch = new List<geotag_batch>();
            try
            {
                AppResponseMessage resp = await GeotagApiHandler.getBatchFilter();
                // A null data payload shows an alert and pops this page. A non-null payload with
                // any other message leaves the dropdown with an empty list.
                if (resp.data == null)
                {
                    await this.DisplayAlert("Peringatan", "Gagal cek jenis survey! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    // Only this exact message text is treated as a usable batch list.
                    if (resp.message == "GLOBAL Filter Geotag Batch Data ready") { geotag_batch = JsonConvert.DeserializeObject<List<geotag_batch>>(resp.data.ToString()); }
                }
                JenisSurveyDropdown.ItemsSource = geotag_batch;
                JenisSurveyDropdown.ItemDisplayBinding = new Binding("title");
                // Index 0 is relied on as the "Semua" entry, which FilterNik treats as no
                // survey-type filter.
                JenisSurveyDropdown.SelectedIndex = 0; //Semua
            }
            catch (Exception ex) { AppGlobal.console_log("err get global geotag batch filter data", ex.Message + ex.StackTrace); }
        }

        async System.Threading.Tasks.Task<bool> refreshListData()
        {
            try
            {
                map_public_data = await GeotagApiHandler.getList(AppGlobal.get_user_name());
                // The default order is tanggal_diproses descending, so the newest record is first.
                // Any earlier filter text or sort is discarded here.
                filtered_map_public_data = map_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
                projectList();
                displayListData();
                return true;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err lokasi survey", ex.Message + ex.StackTrace);
                // On failure the loader is hidden and whatever list was bound before stays. The
                // false result is ignored by every caller in this page.
                displayListData();
                return false;
            }
        }

        /// <summary>
        /// Rebinds the view and writes the count into the title. For example, 12 rows give "  DATA
        /// HASIL SURVEY (12)" and hide the empty-data label, while 0 rows show it.
        /// </summary>
        void projectList()
        {
            lokasiSurveyCv.ItemsSource = filtered_map_public_data;
            titleBar.Text = "  DATA HASIL SURVEY (" + filtered_map_public_data.Count.ToString() + ")";
            if (filtered_map_public_data.Count > 0)
            {
                TidakAdaDataLabel.IsVisible = false;
            }
            else
            {
                TidakAdaDataLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// The text filter matches nik as a case-sensitive substring, and NAMA_PENERIMA or ALAMAT
        /// case-insensitively by upper-casing both sides. An empty entry keeps every record in date
        /// order.
        /// </summary>
        void FilterNik(object sender, EventArgs e)
        {
            var filter_string = filter_nik_text.Text;
            if (string.IsNullOrEmpty(filter_string))
            {
                filtered_map_public_data = map_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
            }
            else
            {
                filtered_map_public_data = map_public_data.Where(f => f.nik.Contains(filter_string) || f.NAMA_PENERIMA.ToUpper().Contains(filter_string.ToUpper()) || f.ALAMAT.ToUpper().Contains(filter_string.ToUpper())).OrderByDescending(f => f.tanggal_diproses).ToList();
            }
            // Round-tripping SelectedItem through JSON turns it into a geotag_batch whatever its
            // runtime type. A null selection serializes to "null", comes back null, and falls back
            // to "Semua".
            var selectedSurveyJson = JsonConvert.DeserializeObject<geotag_batch>(JsonConvert.SerializeObject(JenisSurveyDropdown.SelectedItem));
            var title_selected = selectedSurveyJson?.title ?? "Semua";
            if (title_selected != "Semua")
            {
                // The survey-type filter is an exact, case-sensitive match of title_pendataan
                // against the selected title, applied after the text filter.
                filtered_map_public_data = filtered_map_public_data.Where(f => f.title_pendataan == title_selected).ToList();
            }
            projectList();
        }

        /// <summary>
        /// Sorts only the rows currently shown, so any active filter stays in effect.
        /// </summary>
        async void SortList(object sender, EventArgs e)
        {
            string[] sortMethods =
            {
                "Tanggal",
                "Nama Lengkap",
                "NIK"
            };
            var action = await this.DisplayActionSheet(
                "Pilih Urutan Data",
                "Batal",
                null,
                sortMethods);
            // Cancelling returns "Batal" or null, which matches no branch, so the list is left as
            // it is. Date sorts newest first, while name and nik sort ascending as strings.
            if (action == "Tanggal")
            {
                filtered_map_public_data = filtered_map_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
                projectList();
            }
            else if (action == "NIK")
            {
                filtered_map_public_data = filtered_map_public_data.OrderBy(f => f.nik).ToList();
                projectList();
            }
            else if (action == "Nama Lengkap")
            {
                filtered_map_public_data = filtered_map_public_data.OrderBy(f => f.NAMA_PENERIMA).ToList();
                projectList();
            }
        }

        void ResetNik(object sender, EventArgs e)
        {
            filter_nik_text.Text = "";
            JenisSurveyDropdown.SelectedIndex = 0; //Semua
            // After a reset the order is NAMA_PENERIMA ascending, not the date order that
            // refreshListData uses.
            filtered_map_public_data = map_public_data.OrderBy(f => f.NAMA_PENERIMA).ToList();
            projectList();
        }

        /// <summary>
        /// displayLoader and displayListData are used as a pair around each server call, so the
        /// list and sorter are hidden while the call runs.
        /// </summary>
        void displayLoader()
        {
            loader.IsVisible = true;
            listData.IsVisible = false;
            SorterArea.IsVisible = false;
        }

        void displayListData()
        {
            loader.IsVisible = false;
            listData.IsVisible = true;
            SorterArea.IsVisible = true;
        }

        async void ViewMaps(object sender, EventArgs e)
        {
            var element = (Button)sender;
            // The button's BindingContext is the row item, so the coordinates come from the record
            // on that row.
            map_public_data d = (map_public_data)element.BindingContext;
            await Browser.OpenAsync("https://maps.google.com/?q=" + d.latitude.ToString() + "," + d.longitude.ToString());

        }

        void EditTitik(object sender, EventArgs e)
        {
            var element = (Button)sender;
            var titik_id = element.ClassId;
        }

        /// <summary>
        /// Asks for confirmation, naming the record by recipient name and simple date, before
        /// deleting it by geotag_history_id.
        /// </summary>
        async void DeleteTitik(object sender, EventArgs e)
        {
            var element = (Button)sender;
            map_public_data d = (map_public_data)element.BindingContext;
            string title = d.NAMA_PENERIMA;
            string geotag_history_id = d.geotag_history_id.ToString();
            string tanggal_diproses = d.tanggal_diproses_simple;
            var confirmation = await this.DisplayAlert("Peringatan",
                "Apakah anda yakin akan menghapus data " + Environment.NewLine +
                title + " yang diambil tanggal " + tanggal_diproses +
                 " ?", "Ya", "Tidak");
            if (confirmation)
            {
                displayLoader();
                if (await GeotagApiHandler.delete(geotag_history_id))
                {
                    await this.DisplayAlert("Info", "Data berhasil dihapus", "Ok");
                    // A successful delete reloads from the server, which brings back date order
                    // and drops any filter still set in the entry and dropdown.
                    await refreshListData();
                }
                else
                {
                    await this.DisplayAlert("Peringatan", "Data gagal dihapus", "Ok");
                    // A failed delete only restores the list without reloading it, so the record
                    // stays visible.
                    displayListData();
                }
            }
        }

        /// <summary>
        /// Hides the list and fills the detail panel from the row's bound record.
        /// </summary>
        void ViewDetail(object sender, EventArgs e)
        {
            var element = (Button)sender;
            listData.IsVisible = false;
            SorterArea.IsVisible = false;
            viewDetailDisplay.IsVisible = true;
            map_public_data d = (map_public_data)element.BindingContext;
            //Display photo
            if (!string.IsNullOrEmpty(d.lokasi_foto_rumah))
            {
                // The photo URL is built from the server base, the image method, an encoded
                // "/bansos" segment, the encoded /yyyy/MM/dd/HH/ path of tanggal_diproses, the
                // stored file name and the image key. The image is cached for 30 days.
                string lokasiFotoRumah = AppGlobal.get_sagis_url() + AppGlobal.IMAGE_METHOD + DataHandling.urlEncode("/bansos") + DataHandling.urlEncode(d.tanggal_diproses.ToString("/yyyy/MM/dd/HH/")) + d.lokasi_foto_rumah + AppGlobal.get_image_key();
                FotoSurveyImage.IsVisible = true;
                FotoSurveyImage.CacheDuration = TimeSpan.FromDays(30);
                FotoSurveyImage.Source = lokasiFotoRumah;
            }
            else
            {
                FotoSurveyImage.IsVisible = false;
                FotoSurveyImage.Source = null;
            }
            // UpdatePenilaian reads this label back to learn which record to save.
            GeotagHistoryId.Text = d.geotag_history_id.ToString();
            //Persuvey Radio Button
            pensurvey_menyatakan_miskin_ya.IsChecked = false;
            pensurvey_menyatakan_miskin_tidak.IsChecked = false;
            pensurvey_menyatakan_miskin_tidak_ditemukan.IsChecked = false;
            pensurvey_menyatakan_miskin_meninggal.IsChecked = false;
            pensurvey_menyatakan_miskin_menolak_survey.IsChecked = false;
            if (d.pensurvey_menyatakan_miskin == 1)
            {
                pensurvey_menyatakan_miskin_ya.IsChecked = true;
            }
            else if (d.pensurvey_menyatakan_miskin == 0)
            {
                pensurvey_menyatakan_miskin_tidak.IsChecked = true;
            }
            else if (d.pensurvey_menyatakan_miskin == 2)
            {
                pensurvey_menyatakan_miskin_tidak_ditemukan.IsChecked = true;
            }
            else if (d.pensurvey_menyatakan_miskin == 3)
            {
                pensurvey_menyatakan_miskin_meninggal.IsChecked = true;
            }
            else if (d.pensurvey_menyatakan_miskin == 4)
            {
                pensurvey_menyatakan_miskin_menolak_survey.IsChecked = true;
            }
            CatatanPensurveyText.Text = d.catatan_pensurvey;
            //Form check
            if (d.pensurvey_menyatakan_miskin == 0 || d.pensurvey_menyatakan_miskin == 1 || d.pensurvey_menyatakan_miskin == -1)
            {
                slKriteria.IsVisible = true;
                ada_tempat_berteduh_tetap_cb.IsChecked = d.ada_tempat_berteduh_tetap;
                tinggal_bersama_anggota_keluarga_lainnya_cb.IsChecked = d.tinggal_bersama_anggota_keluarga_lainnya;
                status_kepala_rumah_tangga_tidak_bekerja_cb.IsChecked = d.status_kepala_rumah_tangga_tidak_bekerja;
                pernah_khawatir_makan_atau_pernah_tidak_makan_cb.IsChecked = d.pernah_khawatir_makan_atau_pernah_tidak_makan;
                pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran_cb.IsChecked = d.pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran;
                tidak_ada_pengeluaran_pakaian_dalam_setahun_cb.IsChecked = d.tidak_ada_pengeluaran_pakaian_dalam_setahun;
                sebagian_besar_lantai_terbuat_dari_tanah_cb.IsChecked = d.sebagian_besar_lantai_terbuat_dari_tanah;
                sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu_cb.IsChecked = d.sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu;
                rumah_tangga_tidak_memiliki_fasilitas_buang_air_sendiri_cb.IsChecked = d.rumah_tangga_tidak_memiliki_fasilitas_buang_air_sendiri;
                penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik_cb.IsChecked = d.penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik;
                //Pertanyaan Lanjutan
                if (!d.ada_tempat_berteduh_tetap)
                {
                    tempat_tinggal_1.IsVisible = false;
                    tempat_tinggal_2.IsVisible = false;
                    tempat_tinggal_3.IsVisible = false;
                    tempat_tinggal_4.IsVisible = false;
                }
                else
                {
                    tempat_tinggal_1.IsVisible = true;
                    tempat_tinggal_2.IsVisible = true;
                    tempat_tinggal_3.IsVisible = true;
                    tempat_tinggal_4.IsVisible = true;
                }
            }
            else
            {
                slKriteria.IsVisible = false;
            }
            PekerjaanTarget.Text = d.PEKERJAAN_UTAMA;
        }

        /// <summary>
        /// Reverses ViewDetail without reloading and without touching the loader.
        /// </summary>
        void BackToList(object sender, EventArgs e)
        {
            listData.IsVisible = true;
            SorterArea.IsVisible = true;
            viewDetailDisplay.IsVisible = false;
        }

        async void UpdatePenilaian(object sender, EventArgs e)
        {
            var geotag_history_id = GeotagHistoryId.Text;
            // The row's position in the currently shown list is taken before saving, so that row
            // can be scrolled back into view afterwards. It is -1 if the record is not in the
            // filtered list.
            int index = filtered_map_public_data.IndexOf(map_public_data.FirstOrDefault(f => f.geotag_history_id == new Guid(geotag_history_id)));
            int pensurvey_menyatakan_miskin = 0;
            // The checks run in order and the last checked option wins. With none checked, the
            // value stays 0.
            if (pensurvey_menyatakan_miskin_ya.IsChecked) { pensurvey_menyatakan_miskin = 1; }
            if (pensurvey_menyatakan_miskin_tidak.IsChecked) { pensurvey_menyatakan_miskin = 0; }
            if (pensurvey_menyatakan_miskin_tidak_ditemukan.IsChecked) { pensurvey_menyatakan_miskin = 2; }
            if (pensurvey_menyatakan_miskin_meninggal.IsChecked) { pensurvey_menyatakan_miskin = 3; }
            if (pensurvey_menyatakan_miskin_menolak_survey.IsChecked) { pensurvey_menyatakan_miskin = 4; }
            string catatan_pensurvey = CatatanPensurveyText.Text;
            // Only the assessment value and the note are sent. The criteria checkboxes in the
            // panel are not part of this update.
            if (await GeotagApiHandler.updatePenilaianGeotag(geotag_history_id, pensurvey_menyatakan_miskin, catatan_pensurvey))
            {
                // This order matters. The reload resets the list to date order, FilterNik
                // reapplies the entry text and dropdown, and BackToList shows the list before it
                // is scrolled.
                await refreshListData();
                FilterNik(null, null);
                BackToList(null, null);
                lokasiSurveyCv.ScrollTo(index, -1, ScrollToPosition.MakeVisible, true);
            }
            else { await this.DisplayAlert("Warning", "Data deskripsi gagal di-update", "Ok"); }
        }

    }
}
