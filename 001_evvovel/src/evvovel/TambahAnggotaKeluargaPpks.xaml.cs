/*
 * A Xamarin.Forms page that fills a form's pickers and decides which category-specific section to
 * set up. The constructor stores the assessment id, parent page and transaction table name, starts
 * InitCategory to look up the category for that table, and then runs InitDisplayData.
 * InitDisplayData loads the province list from GeoApiHandler and the local master lists from
 * DataFeeder into the common pickers, and sets init_done. It then waits for the category and calls
 * the matching initializer for Anak, Difabel, Lansia or TPPO-PMIB, which fills that section's
 * extra pickers. The master lists loaded here stay in fields, and the child section reuses them
 * for its guardian pickers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using appglobal;
using static appglobal.AppGlobal;
using System.Net.Http;
using Newtonsoft.Json;
using static appglobal.GeoApiHandler;
using static appglobal.PpksApiHandler;
using static appglobal.DisplayDictionary;
using System.Data;

namespace evvovel
{
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {
        /// <summary>
        /// The photo paths can be read from outside the class but set only from inside it, and each
        /// starts as null.
        /// </summary>
        public string path_foto_survey { get; private set; }
        public string path_foto_individu { get; private set; }
        public string path_foto_ktp { get; private set; }
        public string path_foto_tempat_tinggal { get; private set; }
        public string path_foto_kk { get; private set; }
        public string path_foto_bantuan { get; private set; }
        public string path_foto_ktp_wali { get; private set; }

        public string path_foto_bukti_meninggal_ayah { get; private set; }
        public string path_foto_bukti_meninggal_ibu { get; private set; }
        public string path_foto_bukti_ortu_tidak_ditemukan { get; private set; }

        /// <summary>
        /// Field initializers run before the constructor body, so these six lists are loaded from
        /// DataFeeder when the page is created, before InitializeComponent builds the controls.
        /// </summary>
        private List<m_kondisi_fisik> m_kondisi_fisik = DataFeeder.get_m_kondisi_fisik();
        private List<m_kondisi_psikologis> m_kondisi_psikologis = DataFeeder.get_m_kondisi_psikologis();
        private List<m_kondisi_ekonomi> m_kondisi_ekonomi = DataFeeder.get_m_kondisi_ekonomi();
        private List<m_kondisi_pendidikan> m_kondisi_pendidikan = DataFeeder.get_m_kondisi_pendidikan();
        private List<m_alasan_bekerja_di_luar_negeri> m_alasan_bekerja_di_luar_negeri = DataFeeder.get_m_alasan_bekerja_di_luar_negeri();
        private List<m_ada_rintisan_usaha_yang_telah_dimiliki> m_ada_rintisan_usaha_yang_telah_dimiliki = DataFeeder.get_m_ada_rintisan_usaha_yang_telah_dimiliki();

        /// <summary>
        /// These are the starting values at construction. category changes only when InitCategory
        /// receives the exact ready message and finds a matching entry.
        /// </summary>
        private bool diijinkan_foto = true;
        private string category = "";
        private string backend_mode = "insert";

        public TambahAnggotaKeluargaPpks(Guid ppks_assessment_id, DataTitikPpks parent_page, string sikspadu_transaction_table)
        {
            try
            {
                // This must run before the controls are used, because InitDisplayData sets
                // properties on the named XAML controls as soon as it starts.
                InitializeComponent();
                this.ppks_assessment_id = ppks_assessment_id;
                this.parent_page = parent_page;
                this.sikspadu_transaction_table = sikspadu_transaction_table;

                // category stays "" until the global-assessment response arrives. InitDisplayData
                // awaits this task before it picks the category section, so the section is filled
                // whichever of the two responses arrives first.
                category_task = InitCategory(sikspadu_transaction_table);

                // InitDisplayData is async void, so it returns to this constructor at its first
                // await; the fields above are assigned before it starts. Only its synchronous start
                // is covered by this catch. Exceptions thrown after an await in it or in
                // InitCategory do not reach the catch.
                InitDisplayData();
            }
            catch (Exception)
            {
                // On failure the whole navigation stack is replaced by a new NavigationPage rooted
                // at MainPage, which discards this page.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // This runs on every appearance, not just the first. If it or base.OnAppearing
                // throws, the app goes back to MainPage in the same way as the constructor does.
                SessionHandler.TemperedChecking();

            }
            catch (Exception)
            {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        private async void InitDisplayData()
        {
            // The icons are white and size 20. They are set before the first await, so the buttons
            // have their icons while the province list is still loading.
            SearchNikButton.ImageSource = DisplayDictionary.GetFaIcon("\uF002", "#FFFFFF", 20);
            DokumentasiIndividuButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            DokumentasiKtpButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            DokumentasiKTPWaliButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            SimpanDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);

            DokumentasiBuktiMeninggalAyahButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            DokumentasiBuktiMeninggalIbuButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            DokumentasiBuktiOrtuTidakDitemukanButton.ImageSource = DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);

            // This is the first await, and here control goes back to the constructor. The result
            // is also kept in m_propinsi so that InitDisplayAnak can bind the guardian's province
            // picker to the same list.
            PropinsiDropDown.ItemsSource = m_propinsi = await GeoApiHandler.GetPropinsi();
            PropinsiDropDown.ItemDisplayBinding = new Binding("nama");
            PropinsiDropDown.SelectedIndex = 0;

            m_jenis_kelamin = DataFeeder.get_m_jenis_kelamin();
            JenisKelaminDropDown.ItemsSource = m_jenis_kelamin;
            JenisKelaminDropDown.ItemDisplayBinding = new Binding("jenis_kelamin");
            JenisKelaminDropDown.SelectedIndex = 0;

            m_status_perkawinan = DataFeeder.get_m_status_perkawinan();
            StatusKawinDropDown.ItemsSource = m_status_perkawinan;
            StatusKawinDropDown.ItemDisplayBinding = new Binding("status_perkawinan");
            StatusKawinDropDown.SelectedIndex = 0;

            // The count is logged so you can check the local master list is not empty before index
            // 0 is selected.
            master_pekerjaan_utama = DataFeeder.get_master_pekerjaan_utama();
            AppGlobal.console_log("master_pekerjaan_utama", master_pekerjaan_utama.Count.ToString());
            PekerjaanDropDown.ItemsSource = master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanDropDown.SelectedIndex = 0;

            // The current-job picker gets its list from a separate DataFeeder call instead of
            // reusing master_pekerjaan_utama.
            master_pekerjaan_utama_sekarang = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanSekarangDropDown.ItemsSource = master_pekerjaan_utama_sekarang;
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanSekarangDropDown.SelectedIndex = 0;


            // The multi-select pickers take plain name strings, so they need no
            // ItemDisplayBinding. An empty SelectedIndices list means nothing starts selected.
            m_jenis_ppks = DataFeeder.get_m_jenis_ppks().Select(e => e.nama_jenis_ppks).ToList();
            JenisPpksPicker.ItemsSource = m_jenis_ppks;
            JenisPpksPicker.SelectedIndices = new List<int>();

            // Only the sub-types whose id_jenis_ppks equals 7 are offered. The rest of the list is
            // dropped before the names are taken.
            m_sub_jenis_ppks = DataFeeder.get_m_sub_jenis_ppks().Where(e => e.id_jenis_ppks == 7).Select(e => e.nama_sub_jenis_ppks).ToList();
            SubJenisPpksPicker.ItemsSource = m_sub_jenis_ppks;
            SubJenisPpksPicker.SelectedIndices = new List<int>();


            m_jenis_disabilitas = DataFeeder.get_m_jenis_disabilitas().ToList();
            JenisDisabilitasDropDown.ItemsSource = m_jenis_disabilitas;
            JenisDisabilitasDropDown.ItemDisplayBinding = new Binding("jenis_disabilitas");
            JenisDisabilitasDropDown.SelectedIndex = 0;

            // This is set once the common pickers are filled but before the category section is
            // set up. A true value does not mean the category-specific pickers are ready.
            init_done = true;
            // Reads category and sikspadu_transaction_table: the table is assigned by the
            // constructor before this method starts; category once InitCategory has finished.
            await category_task;
            // If category is still "" (null data, a different message, or a failed lookup), none
            // of these branches match and no category section is set up.
            if (category == "Anak")
            {
                // For "assessment-anak" the HAN location and child-needs controls are shown, and
                // for the three yapi tables they are hidden. For any other Anak table they keep
                // the visibility they have at that point.
                if (sikspadu_transaction_table == "assessment-anak")
                {
                    SpotLokasiHANDropDown.IsVisible = true;
                    KebutuhanAnakPicker.IsVisible = true;

                    LokasiHanLabel.IsVisible = true;
                    KebutuhanAnakLabel.IsVisible = true;
                }
                else if (sikspadu_transaction_table == "assessment-anak-yapi" || 
                    sikspadu_transaction_table == "assessment-anak-yapi-prelist" ||
                    sikspadu_transaction_table == "assessment-anak-yapi-lembaga-prelist")
                {
                    SpotLokasiHANDropDown.IsVisible = false;
                    KebutuhanAnakPicker.IsVisible = false;

                    LokasiHanLabel.IsVisible = false;
                    KebutuhanAnakLabel.IsVisible = false;
                }

                // This runs for every Anak table whatever the visibility above. InitDisplayAnak is
                // async void, so InitDisplayData finishes without waiting for the child pickers.
                InitDisplayAnak();
            }
            else if (category == "Difabel")
            {
                InitDisplayDifabel();
            }
            else if (category == "Lansia")
            {
                InitDisplayLansia();
            }
            else if (category == "TPPO-PMIB")
            {
                InitDisplayTppoPmib();
            }
        }

        /// <summary>
        /// This fetches the global assessment list and maps the given transaction table to its
        /// category. InitDisplayData awaits the returned task, so anything thrown here comes out at
        /// that await.
        /// </summary>
        private async System.Threading.Tasks.Task InitCategory(string sikspadu_transaction_table)
        {
            AppResponseMessage response = await PpksApiHandler.getGlobalAssessment();
            // When there is no data, the user is warned and the current page is popped off
            // MainPage's navigation stack. The method then returns with category still "".
            if (response.data == null)
            {
                await DisplayAlert("Peringatan", "Gagal cek penugasan umum! Silahkan coba lagi", "Ok");
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            else
            {
                // Only this exact message string leads to parsing. Any other message with non-null
                // data leaves category as "" without an alert.
                if (response.message == "GLOBAL ASSESSMENT data ready")
                {
                    // The data is turned back into JSON text with ToString and then deserialized
                    // into the list of reference entries.
                    List<sikspadu_ref_data> news_var_data = JsonConvert.DeserializeObject<List<sikspadu_ref_data>>(response.data.ToString());

                    // First throws InvalidOperationException when no entry has a matching
                    // sikspadu_transaction_table. For example, an entry pairing "assessment-anak"
                    // with "Anak" gives category "Anak" for that table, and a table with no entry
                    // throws.
                    category = news_var_data
                        .Where(e => e.sikspadu_transaction_table == sikspadu_transaction_table)
                        .First().category;
                }
            }
        }
        /// <summary>
        /// Sets up the child section, the guardian pickers and the LKSA list. The pickers before
        /// the await are filled at once, and everything after it waits for the LKSA list to arrive.
        /// </summary>
        private async void InitDisplayAnak()
        {
            GetJenjangPendidikan();
            GetLokasiHan();

            m_status_orang_tua = DataFeeder.get_m_status_orang_tua();
            StatusOrangTuaDropDown.ItemsSource = m_status_orang_tua;
            StatusOrangTuaDropDown.ItemDisplayBinding = new Binding("status_orang_tua");
            StatusOrangTuaDropDown.SelectedIndex = 0;

            m_kepemilikan_akta = DataFeeder.get_m_kepemilikan_akta();
            KepemilikanAktaKelahiranDropDown.ItemsSource = m_kepemilikan_akta;
            KepemilikanAktaKelahiranDropDown.ItemDisplayBinding = new Binding("kepemilikan_akta");
            KepemilikanAktaKelahiranDropDown.SelectedIndex = 0;

            m_bantuan_pernah_diterima = DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaDropDown.ItemDisplayBinding = new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaDropDown.SelectedIndex = 0;

            m_tempat_tinggal_anak = DataFeeder.get_m_tempat_tinggal_anak();
            TempatTinggalAnakDropDown.ItemsSource = m_tempat_tinggal_anak;
            TempatTinggalAnakDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_anak");
            TempatTinggalAnakDropDown.SelectedIndex = 0;

            m_keberadaan_anak = DataFeeder.get_m_keberadaan_anak();
            KeberadaanAnakDropDown.ItemsSource = m_keberadaan_anak;
            KeberadaanAnakDropDown.ItemDisplayBinding = new Binding("keberadaan_anak");
            KeberadaanAnakDropDown.SelectedIndex = 0;

            m_mendapatkan_layanan_lembaga = DataFeeder.get_m_mendapatkan_layanan_lembaga();
            MendapatkanLayananLembagaDropDown.ItemsSource = m_mendapatkan_layanan_lembaga;
            MendapatkanLayananLembagaDropDown.ItemDisplayBinding = new Binding("mendapatkan_layanan_lembaga");
            MendapatkanLayananLembagaDropDown.SelectedIndex = 0;

            // This is the only await in this method, so the guardian pickers below are filled only
            // after the LKSA list has loaded.
            m_lks_anak = await DataFeeder.get_list_lksa();
            LksAnakDropDown.ItemsSource = m_lks_anak;
            LksAnakDropDown.ItemDisplayBinding = new Binding("nama_lembaga");
            LksAnakDropDown.SelectedIndex = 0;
            // The filtered list starts as the same reference as the full LKSA list, so at first it
            // holds every institution.
            filtered_m_lks_anak = m_lks_anak;

            // The guardian pickers reuse m_jenis_kelamin, m_status_perkawinan and m_propinsi.
            // InitDisplayData assigns all three before it calls this method.
            JenisKelaminWaliDropDown.ItemsSource = m_jenis_kelamin;
            JenisKelaminWaliDropDown.ItemDisplayBinding = new Binding("jenis_kelamin");
            JenisKelaminWaliDropDown.SelectedIndex = 0;

            StatusKawinWaliDropDown.ItemsSource = m_status_perkawinan;
            StatusKawinWaliDropDown.ItemDisplayBinding = new Binding("status_perkawinan");
            StatusKawinWaliDropDown.SelectedIndex = 0;

            PropinsiWaliDropDown.ItemsSource = m_propinsi;
            PropinsiWaliDropDown.ItemDisplayBinding = new Binding("nama");
            PropinsiWaliDropDown.SelectedIndex = 0;

            // The guardian's job picker gets its own list from a separate DataFeeder call, as the
            // current-job picker does.
            master_pekerjaan_utama_wali = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanWaliDropDown.ItemsSource = master_pekerjaan_utama_wali;
            PekerjaanWaliDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanWaliDropDown.SelectedIndex = 0;

            GetKebutuhanAnak();

            m_hubungan_wali = DataFeeder.get_m_hubungan_wali();
            HubunganWaliDropDown.ItemsSource = m_hubungan_wali;
            HubunganWaliDropDown.ItemDisplayBinding = new Binding("hubungan_wali");
            HubunganWaliDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets up the Difabel section synchronously with two local lists, and the first entry of
        /// each picker starts selected.
        /// </summary>
        private void InitDisplayDifabel()
        {
            m_kepemilikan_tempat_tinggal = DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanTempatTinggalDifabelDropDown.ItemsSource = m_kepemilikan_tempat_tinggal;
            KepemilikanTempatTinggalDifabelDropDown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalDifabelDropDown.SelectedIndex = 0;

            m_tempat_tinggal_difabel = DataFeeder.get_m_tempat_tinggal_difabel();
            TempatTinggalDifabelDropDown.ItemsSource = m_tempat_tinggal_difabel;
            TempatTinggalDifabelDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_difabel");
            TempatTinggalDifabelDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets up the Lansia section. Unlike the other sections, most of its pickers start with
        /// SelectedIndex -1, which means nothing is selected.
        /// </summary>
        private async void InitDisplayLansia()
        {
            m_bantuan_pernah_diterima = DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaLansiaDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaLansiaDropDown.ItemDisplayBinding = new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaLansiaDropDown.SelectedIndex = -1;

            m_struktur_kartu_keluarga = DataFeeder.get_m_struktur_kartu_keluarga();
            StrukturKartuKeluargaDropDown.ItemsSource = m_struktur_kartu_keluarga;
            StrukturKartuKeluargaDropDown.ItemDisplayBinding = new Binding("struktur_kartu_keluarga");
            StrukturKartuKeluargaDropDown.SelectedIndex = -1;

            m_kepemilikan_tempat_tinggal = DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanTempatTinggalDropDown.ItemsSource = m_kepemilikan_tempat_tinggal;
            KepemilikanTempatTinggalDropDown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalDropDown.SelectedIndex = -1;

            m_kondisi_tempat_tinggal = DataFeeder.get_m_kondisi_tempat_tinggal();
            KondisiTempatTinggalDropDown.ItemsSource = m_kondisi_tempat_tinggal;
            KondisiTempatTinggalDropDown.ItemDisplayBinding = new Binding("kondisi_tempat_tinggal");
            KondisiTempatTinggalDropDown.SelectedIndex = -1;

            m_tempat_tinggal_lansia = DataFeeder.get_m_tempat_tinggal_lansia();
            TempatTinggalLansiaDropDown.ItemsSource = m_tempat_tinggal_lansia;
            TempatTinggalLansiaDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_lansia");
            TempatTinggalLansiaDropDown.SelectedIndex = -1;

            m_kemampuan_aktivitas = DataFeeder.get_m_kemampuan_aktivitas();
            KemampuanAktivitasSehariHariDropDown.ItemsSource = m_kemampuan_aktivitas;
            KemampuanAktivitasSehariHariDropDown.ItemDisplayBinding = new Binding("kemampuan_aktivitas");
            KemampuanAktivitasSehariHariDropDown.SelectedIndex = -1;

            // This uses the same DataFeeder call and display property as the daily-activity
            // picker. Unlike its neighbours, it starts with the first entry selected.
            m_kemampuan_aktivitas_instrumental = DataFeeder.get_m_kemampuan_aktivitas();
            KemampuanAktivitasInstrumentalSehariHariDropDown.ItemsSource = m_kemampuan_aktivitas_instrumental;
            KemampuanAktivitasInstrumentalSehariHariDropDown.ItemDisplayBinding = new Binding("kemampuan_aktivitas");
            KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedIndex = 0;

            // This await holds back only the problem picker and the needs picker below. The
            // pickers above are already filled by the time it runs.
            m_masalah_yg_dialami_lansia = await DataFeeder.get_list_masalah_yang_dialami_lansia();
            MasalahYgDialamiLansiaDropDown.ItemsSource = m_masalah_yg_dialami_lansia;
            MasalahYgDialamiLansiaDropDown.ItemDisplayBinding = new Binding("masalah_yg_dialami_lansia");
            MasalahYgDialamiLansiaDropDown.SelectedIndex = -1;

            // The needs list is loaded only while the picker is visible at this moment.
            // SelectedIndices is cleared either way, so the picker always starts with nothing
            // selected.
            if (KebutuhanLansiaPicker.IsVisible)
            {
                m_kebutuhan_lansia = DataFeeder.get_m_kebutuhan_lansia().Select(f => f.kebutuhan_lansia).ToList();
                KebutuhanLansiaPicker.ItemsSource = m_kebutuhan_lansia;
            }
            KebutuhanLansiaPicker.SelectedIndices = new List<int>();
        }
    }
}
