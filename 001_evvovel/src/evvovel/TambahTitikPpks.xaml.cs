/*
 * Code-behind for a Xamarin.Forms page that loads assignment cases and the option lists for the
 * page's pickers, so a survey entry can be filled in. The constructor starts two async void
 * loaders without awaiting them. GetSikspaduData fetches a general and a user-specific case list,
 * merges them into the case dropdown, and leaves the page if either request returns no data or the
 * merged list is empty. InitDisplayData sets the button icons and fills the common pickers, then
 * sets init_done. InitDisplayAnak, InitDisplayDifabel and InitDisplayLansia fill the extra pickers
 * for each form and reuse several lists that InitDisplayData loaded.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

using appglobal;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
    {
        /// <summary>
        /// Photo paths, one per document kind. Other classes can read them, but only this page can
        /// assign them.
        /// </summary>
        public string path_foto_survey { get; private set; }
        public string path_foto_individu { get; private set; }
        public string path_foto_ktp { get; private set; }
        public string path_foto_tempat_tinggal { get; private set; }
        public string path_foto_kk { get; private set; }
        public string path_foto_bantuan { get; private set; }
        public string path_foto_ktp_wali { get; private set; }
        public string path_foto_surat_keterangan_meninggal { get; private set; }
        public string path_foto_tempat_tinggal_menolak_disurvey { get; private set; }
        public string path_foto_tidak_ditemukan { get; private set; }
        public string path_foto_bukti_meninggal_ayah { get; private set; }
        public string path_foto_bukti_meninggal_ibu { get; private set; }
        public string path_foto_bukti_ortu_tidak_ditemukan { get; private set; }
        /// <summary>
        /// Questionnaire answers and the active questionnaire index. Other classes can read them,
        /// but only this page can set them.
        /// </summary>
        public List<string> jawaban_kuesioner { get; private set; }
        public int kuesioner_aktif { get; private set; }
        /// <summary>
        /// Cases from the user-specific request. They are appended after global_assessment_result
        /// when the case dropdown is built, and the list stays empty unless the server reply
        /// carries the exact expected message.
        /// </summary>
        private List<sikspadu_ref_data> sikspadu_result = new List<sikspadu_ref_data>();
        /// <summary>
        /// Cases from the general request. They come first in the merged dropdown list, so index 0
        /// picks a general case whenever one exists.
        /// </summary>
        private List<sikspadu_ref_data> global_assessment_result = new List<sikspadu_ref_data>();
        private List<prelist_survey> prelist_survey = new List<prelist_survey>();
        private List<prelist_survey> filtered_prelist_survey = new List<prelist_survey>();
        /// <summary>
        /// Starts as an empty instance rather than null, so reading its members before a real
        /// selection does not throw.
        /// </summary>
        private prelist_survey selected_prelist_survey = new prelist_survey();
        /// <summary>
        /// These reference lists are filled by field initializers, which run before the constructor
        /// body. They are therefore ready before InitializeComponent is called.
        /// </summary>
        private List<m_kondisi_fisik> m_kondisi_fisik = DataFeeder.get_m_kondisi_fisik();
        private List<m_kondisi_psikologis> m_kondisi_psikologis = DataFeeder.get_m_kondisi_psikologis();
        private List<m_kondisi_ekonomi> m_kondisi_ekonomi = DataFeeder.get_m_kondisi_ekonomi();
        private List<m_kondisi_pendidikan> m_kondisi_pendidikan = DataFeeder.get_m_kondisi_pendidikan();
        private List<m_alasan_bekerja_di_luar_negeri> m_alasan_bekerja_di_luar_negeri = DataFeeder.get_m_alasan_bekerja_di_luar_negeri();
        private List<m_ada_rintisan_usaha_yang_telah_dimiliki> m_ada_rintisan_usaha_yang_telah_dimiliki = DataFeeder.get_m_ada_rintisan_usaha_yang_telah_dimiliki();
        private bool diijinkan_foto = true;
        public List<master_kuesioner> master_kuesioner = DataFeeder.get_master_kuesioner();
        /// <summary>
        /// These start as empty strings, true and "insert", and are only read or changed by other
        /// members of the class.
        /// </summary>
        private string sikspadu_transaction_table = "";
        private string category = "";
        private bool is_prelist = true;
        private string backend_mode = "insert";
        public TambahTitikPpks()
        {
            try
            {
                InitializeComponent();
                // LoadDataTemplate is passed as a factory, so it is called to build the view for
                // each item in the prelist collection.
                prelistSurveyCv.ItemTemplate = new DataTemplate(LoadDataTemplate);
                // Both helpers are async void and are not awaited. Each runs synchronously only
                // until its first await, then the constructor continues. This catch sees only
                // exceptions raised before that first await.
                GetSikspaduData();
                InitDisplayData();
            }
            catch (Exception err)
            {
                // Any failure while building the page is logged, and the whole navigation stack is
                // replaced with a fresh MainPage instead of leaving a half-built page on screen.
                AppGlobal.console_log("e", err.Message + err.StackTrace);
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // This runs every time the page becomes visible, not just once. As in the
                // constructor, a throw here resets the app to a new MainPage.
                SessionHandler.TemperedChecking();
            }
            catch (Exception err)
            {
                AppGlobal.console_log("e", err.Message + err.StackTrace);
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        /// <summary>
        /// Sets every button icon synchronously, then awaits the province fetch. The pickers below,
        /// and init_done, are only set after that fetch completes.
        /// </summary>
        private async void InitDisplayData()
        {
            SearchNikButton.ImageSource = DisplayDictionary.GetFaIcon("\uf002", "#FFFFFF", 20);
            FilterDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0b0", "#FFFFFF", 12);
            ResetDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0e2", "#FFFFFF", 12);
            SortListButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0dc", "#FFFFFF", 12);
            DokumentasiIndividuButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiKtpButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiKTPWaliButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiBantuanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiTempatTinggalButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiSuratKeteranganMeninggalButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiTempatTinggalMenolakDisurveyButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiBuktiTidakDitemukanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiKkButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            SimpanDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
            SimpanDataMeninggalButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
            SimpanDataMenolakDisurveyButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
            SimpanDataTidakDitemukanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
            DokumentasiBuktiMeninggalAyahButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiBuktiMeninggalIbuButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);
            DokumentasiBuktiOrtuTidakDitemukanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf030", "#FFFFFF", 20);

            // m_propinsi is also reused by the guardian province picker in InitDisplayAnak. That
            // picker gets a usable source only if this await has already finished.
            m_propinsi = await GeoApiHandler.GetPropinsi();
            PropinsiDropDown.ItemsSource = m_propinsi;
            PropinsiDropDown.ItemDisplayBinding = new Binding("nama");
            // SelectedIndex 0 preselects the first entry, so these pickers never start blank,
            // unlike the -1 pickers in the per-form initialisers.
            PropinsiDropDown.SelectedIndex = 0;

            m_jenis_kelamin = DataFeeder.get_m_jenis_kelamin();
            JenisKelaminDropDown.ItemsSource = m_jenis_kelamin;
            JenisKelaminDropDown.ItemDisplayBinding = new Binding("jenis_kelamin");
            JenisKelaminDropDown.SelectedIndex = 0;

            m_status_perkawinan = DataFeeder.get_m_status_perkawinan();
            StatusKawinDropDown.ItemsSource = m_status_perkawinan;
            StatusKawinDropDown.ItemDisplayBinding = new Binding("status_perkawinan");
            StatusKawinDropDown.SelectedIndex = 0;

            master_pekerjaan_utama = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanDropDown.ItemsSource = master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanDropDown.SelectedIndex = 0;

            m_sudah_disurvey = DataFeeder.get_m_sudah_disurvey();
            SudahDisurveyDropdown.ItemsSource = m_sudah_disurvey;
            SudahDisurveyDropdown.ItemDisplayBinding = new Binding("string_sudah_disurvey");
            SudahDisurveyDropdown.SelectedIndex = 0;

            master_pekerjaan_utama_sekarang = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanSekarangDropDown.ItemsSource = master_pekerjaan_utama_sekarang;
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanSekarangDropDown.SelectedIndex = 0;

            // Only the names are kept, so a selected index maps to a position in this string list,
            // not to a record or its id.
            m_jenis_ppks = DataFeeder.get_m_jenis_ppks().Select(e => e.nama_jenis_ppks).ToList();
            JenisPpksPicker.ItemsSource = m_jenis_ppks;
            // The multi-select pickers start with an empty selection list rather than null.
            JenisPpksPicker.SelectedIndices = new List<int>();

            // Only sub types whose id_jenis_ppks equals 7 are offered. This filter is fixed here
            // and does not change with what is picked in JenisPpksPicker.
            m_sub_jenis_ppks = DataFeeder.get_m_sub_jenis_ppks().Where(e => e.id_jenis_ppks == 7).Select(e => e.nama_sub_jenis_ppks).ToList();
            SubJenisPpksPicker.ItemsSource = m_sub_jenis_ppks;
            SubJenisPpksPicker.SelectedIndices = new List<int>();

            m_jenis_disabilitas = DataFeeder.get_m_jenis_disabilitas().ToList();
            JenisDisabilitasDropDown.ItemsSource = m_jenis_disabilitas;
            JenisDisabilitasDropDown.ItemDisplayBinding = new Binding("jenis_disabilitas");
            JenisDisabilitasDropDown.SelectedIndex = 0;


            // This is set last, after the awaited province fetch. It is false while any picker
            // above is still unpopulated, and stays false if that fetch throws.
            init_done = true;
        }

        /// <summary>
        /// The loader is shown first. It is hidden only when a reply carries the exact expected
        /// message, so a reply with data but a different message leaves the loader visible and that
        /// list empty.
        /// </summary>
        private async void GetSikspaduData()
        {
            displayLoader();

            try
            {
                var gel = await PpksApiHandler.getGlobalAssessment();
                // A null data field counts as a failed request. The user is warned, the top page
                // of the main navigation stack is popped, and the second request is never made.
                if(gel.data == null)
                {
                    await DisplayAlert("Peringatan", "Gagal cek penugasan umum! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                    return;
                }
                else
                {
                    // The message must match this string exactly, including case. Otherwise
                    // global_assessment_result keeps its empty initial value.
                    if(gel.message == "GLOBAL ASSESSMENT data ready")
                    {
                        loader.IsVisible = false;
                        caseSelection.IsVisible = true;

                        // data is turned back into its string form and parsed as a JSON array of
                        // sikspadu_ref_data.
                        global_assessment_result = JsonConvert.DeserializeObject<List<sikspadu_ref_data>>(gel.data.ToString());
                    }
                }

                // This request runs only after the general one has finished, and it passes the
                // current user name.
                var res = await PpksApiHandler.getSikspaduAssessment(AppGlobal.get_user_name());
                if(res.data == null)
                {
                    await DisplayAlert("Peringatan", "Gagal cek penugasan khusus! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                    return;
                }
                else
                {
                    if(res.message == "SIKSPADU data ready")
                    {
                        loader.IsVisible = false;
                        caseSelection.IsVisible = true;

                        sikspadu_result = JsonConvert.DeserializeObject<List<sikspadu_ref_data>>(res.data.ToString());
                    }
                }

                // The merged list keeps general cases first. For example, 2 general and 3 specific
                // cases give 5 entries: indices 0–1 are general and 2–4 are specific.
                KasusSikspaduDropDown.ItemsSource = global_assessment_result.Concat(sikspadu_result).ToList();
                KasusSikspaduDropDown.ItemDisplayBinding = new Binding("title_text");
                KasusSikspaduDropDown.SelectedIndex = 0;

                // With no cases at all there is nothing to work on, so the user is told and the
                // page is popped.
                if(KasusSikspaduDropDown.ItemsSource.Count == 0)
                {
                    await DisplayAlert("Info", "Tidak ada penugasan", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
            }
            catch(Exception err)
            {
                // Errors are only logged here. The loader is not hidden and no navigation happens,
                // so the page stays on whatever state it had reached.
                AppGlobal.console_log("err get sikspadu data", err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// This needs InitDisplayData to have loaded m_jenis_kelamin, m_status_perkawinan and
        /// m_propinsi first, because the guardian pickers reuse those lists. Pickers set to -1
        /// start with no selection, while those set to 0 preselect the first entry.
        /// </summary>
        private async void InitDisplayAnak() // menampilkan data dropdown pada form anak
        {
            // Jenjang Pendidikan
            GetJenjangPendidikan();

            // Lokasi HAN
            GetLokasiHan();

            // Status orang tua
            m_status_orang_tua = DataFeeder.get_m_status_orang_tua();
            StatusOrangTuaDropDown.ItemsSource = m_status_orang_tua;
            StatusOrangTuaDropDown.ItemDisplayBinding = new Binding("status_orang_tua");
            StatusOrangTuaDropDown.SelectedIndex = -1;

            // Kepemilikan akta kelahiran
            m_kepemilikan_akta = DataFeeder.get_m_kepemilikan_akta();
            KepemilikanAktaKelahiranDropDown.ItemsSource = m_kepemilikan_akta;
            KepemilikanAktaKelahiranDropDown.ItemDisplayBinding = new Binding("kepemilikan_akta");
            KepemilikanAktaKelahiranDropDown.SelectedIndex = -1;

            // Bantuan yang pernah diterima
            m_bantuan_pernah_diterima = DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaDropDown.ItemDisplayBinding = new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaDropDown.SelectedIndex = -1;

            // Tempat tinggal anak
            m_tempat_tinggal_anak = DataFeeder.get_m_tempat_tinggal_anak();
            TempatTinggalAnakDropDown.ItemsSource = m_tempat_tinggal_anak;
            TempatTinggalAnakDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_anak");
            TempatTinggalAnakDropDown.SelectedIndex = 0;

            // Keberadaan anak
            m_keberadaan_anak = DataFeeder.get_m_keberadaan_anak();
            KeberadaanAnakDropDown.ItemsSource = m_keberadaan_anak;
            KeberadaanAnakDropDown.ItemDisplayBinding = new Binding("keberadaan_anak");
            KeberadaanAnakDropDown.SelectedIndex = -1;

            // Mendapat layanan dari lembaga
            m_mendapatkan_layanan_lembaga = DataFeeder.get_m_mendapatkan_layanan_lembaga();
            MendapatkanLayananLembagaDropDown.ItemsSource = m_mendapatkan_layanan_lembaga;
            MendapatkanLayananLembagaDropDown.ItemDisplayBinding = new Binding("mendapatkan_layanan_lembaga");
            MendapatkanLayananLembagaDropDown.SelectedIndex = 0;

            // LKS-A
            m_lks_anak = await DataFeeder.get_list_lksa();
            LksAnakDropDown.ItemsSource = m_lks_anak;
            LksAnakDropDown.ItemDisplayBinding = new Binding("nama_lembaga");
            LksAnakDropDown.SelectedIndex = -1;
            // The filtered list starts as the same list object as the full one, not a copy.
            filtered_m_lks_anak = m_lks_anak;

            // Jenis kelamin wali
            JenisKelaminWaliDropDown.ItemsSource = m_jenis_kelamin;
            JenisKelaminWaliDropDown.ItemDisplayBinding = new Binding("jenis_kelamin");
            JenisKelaminWaliDropDown.SelectedIndex = 0;

            // Status kawin wali
            StatusKawinWaliDropDown.ItemsSource = m_status_perkawinan;
            StatusKawinWaliDropDown.ItemDisplayBinding = new Binding("status_perkawinan");
            StatusKawinWaliDropDown.SelectedIndex = 0;

            // Propinsi wali
            PropinsiWaliDropDown.ItemsSource = m_propinsi;
            PropinsiWaliDropDown.ItemDisplayBinding = new Binding("nama");
            PropinsiWaliDropDown.SelectedIndex = 0;

            // Pekerjaan wali
            master_pekerjaan_utama_wali = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanWaliDropDown.ItemsSource = master_pekerjaan_utama_wali;
            PekerjaanWaliDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanWaliDropDown.SelectedIndex = 0;

            // Kebutuhan anak
            GetKebutuhanAnak();

            // Hubungan wali
            m_hubungan_wali = DataFeeder.get_m_hubungan_wali();
            HubunganWaliDropDown.ItemsSource = m_hubungan_wali;
            HubunganWaliDropDown.ItemDisplayBinding = new Binding("hubungan_wali");
            HubunganWaliDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike the lansia form, both pickers here preselect the first item. Both forms assign
        /// m_kepemilikan_tempat_tinggal, so that field holds the list from whichever initialiser
        /// ran last.
        /// </summary>
        private void InitDisplayDifabel() // menampilkan data dropdown pada form difabel
        {
            // Kepemilikan tempat tinggal
            m_kepemilikan_tempat_tinggal = DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanTempatTinggalDifabelDropDown.ItemsSource = m_kepemilikan_tempat_tinggal;
            KepemilikanTempatTinggalDifabelDropDown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalDifabelDropDown.SelectedIndex = 0;

            // Tempat tinggal difabel
            m_tempat_tinggal_difabel = DataFeeder.get_m_tempat_tinggal_difabel();
            TempatTinggalDifabelDropDown.ItemsSource = m_tempat_tinggal_difabel;
            TempatTinggalDifabelDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_difabel");
            TempatTinggalDifabelDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// m_bantuan_pernah_diterima is the same field the anak form fills, so it is overwritten
        /// here. The anak picker keeps the list it was already bound to.
        /// </summary>
        private async void InitDisplayLansia() // menampilkan data dropdown pada form lansia
        {
            // Bantuan yang pernah diterima lansia
            m_bantuan_pernah_diterima = DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaLansiaDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaLansiaDropDown.ItemDisplayBinding = new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaLansiaDropDown.SelectedIndex = -1;

            // Struktur kartu keluarga
            m_struktur_kartu_keluarga = DataFeeder.get_m_struktur_kartu_keluarga();
            StrukturKartuKeluargaDropDown.ItemsSource = m_struktur_kartu_keluarga;
            StrukturKartuKeluargaDropDown.ItemDisplayBinding = new Binding("struktur_kartu_keluarga");
            StrukturKartuKeluargaDropDown.SelectedIndex = -1;

            // Kepemilikan tempat tinggal
            m_kepemilikan_tempat_tinggal = DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanTempatTinggalDropDown.ItemsSource = m_kepemilikan_tempat_tinggal;
            KepemilikanTempatTinggalDropDown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalDropDown.SelectedIndex = -1;

            // Kondisi tempat tinggal
            m_kondisi_tempat_tinggal = DataFeeder.get_m_kondisi_tempat_tinggal();
            KondisiTempatTinggalDropDown.ItemsSource = m_kondisi_tempat_tinggal;
            KondisiTempatTinggalDropDown.ItemDisplayBinding = new Binding("kondisi_tempat_tinggal");
            KondisiTempatTinggalDropDown.SelectedIndex = -1;

            // Tempat tinggal lansia
            m_tempat_tinggal_lansia = DataFeeder.get_m_tempat_tinggal_lansia();
            TempatTinggalLansiaDropDown.ItemsSource = m_tempat_tinggal_lansia;
            TempatTinggalLansiaDropDown.ItemDisplayBinding = new Binding("tempat_tinggal_lansia");
            TempatTinggalLansiaDropDown.SelectedIndex = -1;

            // Kemampuan Aktivitas Sehari-hari
            m_kemampuan_aktivitas = DataFeeder.get_m_kemampuan_aktivitas();
            KemampuanAktivitasSehariHariDropDown.ItemsSource = m_kemampuan_aktivitas;
            KemampuanAktivitasSehariHariDropDown.ItemDisplayBinding = new Binding("kemampuan_aktivitas");
            KemampuanAktivitasSehariHariDropDown.SelectedIndex = -1;

            // Kemampuan Aktivitas Instrumental Sehari-hari
            m_kemampuan_aktivitas_instrumental = DataFeeder.get_m_kemampuan_aktivitas();
            KemampuanAktivitasInstrumentalSehariHariDropDown.ItemsSource = m_kemampuan_aktivitas_instrumental;
            KemampuanAktivitasInstrumentalSehariHariDropDown.ItemDisplayBinding = new Binding("kemampuan_aktivitas");
            KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedIndex = -1;

            // Masalah yg dialami lansia
            if(MasalahYgDialamiLansiaPicker.IsVisible) {
                list_masalah_yg_dialami_lansia = await DataFeeder.get_list_masalah_yang_dialami_lansia();
                m_masalah_yg_dialami_lansia = list_masalah_yg_dialami_lansia.Select(f => f.masalah_yg_dialami_lansia).ToList();
                MasalahYgDialamiLansiaPicker.ItemsSource = m_masalah_yg_dialami_lansia;
            }
            // The selection is cleared whether or not the list was reloaded, so a hidden picker
            // ends up with no selected items.
            MasalahYgDialamiLansiaPicker.SelectedIndices = new List<int>();

            // Like the picker above, the needs list is loaded only when visible, and its selection
            // is reset in every case.
            if(KebutuhanLansiaPicker.IsVisible) {
                m_kebutuhan_lansia = DataFeeder.get_m_kebutuhan_lansia().Select(f => f.kebutuhan_lansia).ToList();
                KebutuhanLansiaPicker.ItemsSource = m_kebutuhan_lansia;
            }
            KebutuhanLansiaPicker.SelectedIndices = new List<int>();
        }
    }
}
