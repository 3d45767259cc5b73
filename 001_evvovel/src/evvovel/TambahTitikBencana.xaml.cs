/*
 * Shows the form for adding a disaster report, loading its choices from remote services and the
 * device, then moving the user through sections by toggling visibility. The constructor starts
 * three loads: the assessment-case list, the dropdown sources and the coordinates. Picking a
 * province loads its regencies, a regency its districts, and a district its villages. The scale
 * picker controls how many of these region levels are shown. The administrative section is then
 * checked field by field, and the report type picks whether the map or the detail section comes
 * next.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Net.Http;
using Newtonsoft.Json;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading;
using FFImageLoading.Transformations;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahTitikBencana : ContentPage
    {
        /// <summary>
        /// Read by the region handlers: while true they skip reloading the next level.
        /// </summary>
        bool pre_filled;

        /// <summary>
        /// Each list below holds the last set loaded for its picker, so it changes whenever a
        /// parent choice changes.
        /// </summary>
        List<appglobal.skala_bencana> m_skala_bencana;
        List<appglobal.m_propinsi> m_propinsi;
        List<appglobal.m_kab> m_kab;
        List<appglobal.m_kecamatan> m_kecamatan;
        List<appglobal.m_kelurahan> m_kelurahan;
        /// <summary>
        /// Full records from the service, while pskb_jenis_bencana keeps only their names for the
        /// multi-select picker.
        /// </summary>
        List<appglobal.pskb_jenis_bencana> list_jenis_bencana;
        List<string> pskb_jenis_bencana;
        List<appglobal.m_upaya_penyelesaian_konflik> list_upaya_penyelesaian_konflik;
        List<appglobal.m_kategori_konflik> list_kategori_konflik;
        List<appglobal.m_pihak_konflik> list_pihak_konflik;

        /// <summary>
        /// Compared with the title of the synthetic first case in ProsesDataAdministratif to choose
        /// the next section.
        /// </summary>
        string jenis_laporan_bencana;

        /// <summary>
        /// When true, the four conflict pickers must all be chosen before the administrative data
        /// passes.
        /// </summary>
        bool isJenisBencanaKonflikOrTeror;

        /// <summary>
        /// Starts empty so the field is never null while the fetch is still running.
        /// </summary>
        List<appglobal.sikspadu_ref_data> sikspadu_result = new List<appglobal.sikspadu_ref_data>();

        List<appglobal.foto_bencana_pskb> list_foto_bencana = new List<appglobal.foto_bencana_pskb>();

        public TambahTitikBencana()
        {
            // The async void methods return to this constructor at their first await, so this
            // catch only sees failures raised before then.
            try
            {
                InitializeComponent();
                GetSikspaduData();
                InitDisplayData();
                AmbilKoordinat();
            }
            catch (Exception)
            {
                // Any failure here replaces the whole navigation stack with a fresh one rooted at
                // MainPage.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Runs on every appearance, not only the first, and a failure resets the app to
                // MainPage just as in the constructor.
                appglobal.SessionHandler.TemperedChecking();
            }
            catch (Exception)
            {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        async void GetSikspaduData()
        {
            // The loader stays visible and the map section hidden until the data is confirmed
            // ready below.
            displayLoader();

            try
            {
                appglobal.AppResponseMessage res_message = await appglobal.PskbApiHandler.getSikspaduAssessment(appglobal.AppGlobal.get_user_name());

                // Missing data is handled like an error: warn, then pop the top page off the main
                // page's navigation stack.
                if (res_message.data == null)
                {
                    await DisplayAlert("Peringatan", "Gagal cek Data Sikspadu! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                    return;
                }
                
                // The case list is shown only for this exact message text, and any other message
                // with data leaves the loader on screen.
                if(res_message.message == "SIKSPADU data ready")
                {
                    loader.IsVisible = false;
                    caseSelection.IsVisible = true;
                    sikspadu_result = JsonConvert.DeserializeObject<List<appglobal.sikspadu_ref_data>>(res_message.data.ToString());
                    
                    // A synthetic entry with id -1 and no region ids is placed first so a
                    // self-made report is always on offer, even when the service returns no cases.
                    sikspadu_result.Insert(0, new appglobal.sikspadu_ref_data() 
                        { 
                            question = "Laporan Bencana Mandiri",
                            sikspadu_transaction_id = -1, 
                            sikspadu_transaction_table = "laporan-bencana-mandiri",
                            category = "-",
                            source = "-",
                            title = "Laporan Bencana Mandiri",
                            title_text = "Laporan Bencana Mandiri",
                            id_kabkot = null, 
                            id_provinsi = null, 
                            id_kecamatan = null, 
                            id_kelurahan = null
                        });

                    KasusSikspaduDropDown.ItemsSource = sikspadu_result;
                    KasusSikspaduDropDown.ItemDisplayBinding = new Binding("title_text");
                    // Index 0 is the synthetic entry, so self-made report is the default choice.
                    KasusSikspaduDropDown.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, the user is warned and the page is popped, as with missing data.
                appglobal.AppGlobal.console_log("err get sikspadu data", ex.Message + ex.StackTrace);
                await DisplayAlert("Peringatan", "Gagal cek Data Sikspadu! Silahkan coba lagi", "Ok");
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }


        async void InitDisplayData()
        {
            TambahFotoButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            SimpanDataButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);

            // Loaded before the try, so a failure here is not caught by it.
            m_skala_bencana = appglobal.DataFeeder.get_skala_bencana();
            // Each await below depends on the one before it succeeding, and the first failure logs
            // and stops, leaving every later picker without items.
            try
            {
            m_propinsi = await appglobal.GeoApiHandler.GetPropinsi();
            list_pihak_konflik = await appglobal.PskbApiHandler.GetPihakKonflik();

            SkalaBencanaDropDown.ItemsSource = m_skala_bencana;
            SkalaBencanaDropDown.ItemDisplayBinding = new Binding("nama_skala_bencana");
            // Index 1 picks the second scale as the default, and setting it applies that scale's
            // visibility rules.
            SkalaBencanaDropDown.SelectedIndex = 1;
            PropinsiDropDown.ItemsSource = m_propinsi;
            PropinsiDropDown.ItemDisplayBinding = new Binding("nama");
            // Choosing the first province lets the regency list load at once.
            PropinsiDropDown.SelectedIndex = 0;

            list_jenis_bencana = await appglobal.PskbApiHandler.GetListJenisBencana();
            pskb_jenis_bencana = list_jenis_bencana.Select(e => e.jenis_bencana).ToList();
            JenisBencanaPicker.ItemsSource = pskb_jenis_bencana;
            // An empty list means no type starts selected, so the count check in
            // ProsesDataAdministratif fails until the user picks one.
            JenisBencanaPicker.SelectedIndices = new List<int>();

            list_kategori_konflik = await appglobal.PskbApiHandler.GetKategoriKonflik();
            KategoriKonflikPicker.ItemsSource = list_kategori_konflik;
            KategoriKonflikPicker.ItemDisplayBinding = new Binding("kategori_konflik");
            // -1 leaves the picker empty, so the SelectedItem null checks stop the user until a
            // choice is made.
            KategoriKonflikPicker.SelectedIndex = -1;

            PihakKonflikPertamaPicker.ItemsSource = list_pihak_konflik;
            PihakKonflikPertamaPicker.ItemDisplayBinding = new Binding("pihak_konflik");
            PihakKonflikPertamaPicker.SelectedIndex = -1;

            // Both party pickers share one list, so the same party can be chosen on both sides.
            PihakKonflikKeduaPicker.ItemsSource = list_pihak_konflik;
            PihakKonflikKeduaPicker.ItemDisplayBinding = new Binding("pihak_konflik");
            PihakKonflikKeduaPicker.SelectedIndex = -1;

            list_upaya_penyelesaian_konflik = await appglobal.PskbApiHandler.GetUpayaPenyelesaianKonflik();
            UpayaPenyelesaianKonflikPicker.ItemsSource = list_upaya_penyelesaian_konflik;
            UpayaPenyelesaianKonflikPicker.ItemDisplayBinding = new Binding("upaya_penyelesaian_konflik");
            UpayaPenyelesaianKonflikPicker.SelectedIndex = -1;

            // Date and time come from the same moment but are split between two controls.
            TanggalKejadianBencanaDt.Date = DateTime.Now.Date;
            WaktuKejadianBencanaTp.Time = DateTime.Now.TimeOfDay;
            }
            catch (Exception ex)
            {
                appglobal.AppGlobal.console_log("err init display data", ex.Message + ex.StackTrace);
            }
        }

        void SkalaBencanaCek(object sender, EventArgs e)
        {
            // Nothing is changed while no scale is selected.
            if (SkalaBencanaDropDown.SelectedIndex != -1)
            {
                // The JSON round trip turns the untyped SelectedItem into a typed record, copying
                // only properties whose names match.
                appglobal.skala_bencana skala_bencana = JsonConvert.DeserializeObject<appglobal.skala_bencana>(JsonConvert.SerializeObject(SkalaBencanaDropDown.SelectedItem));

                int id_skala_bencana = skala_bencana.id_skala_bencana;

                appglobal.AppGlobal.console_log("id_skala_bencana", id_skala_bencana.ToString());

                // Higher ids hide more of the finer levels: id 1 shows all four, 2 hides village,
                // 3 also hides district, 4 shows province only, and any other id leaves visibility
                // as it is.
                if (id_skala_bencana == 1)
                {
                    PropinsiDropDown.IsVisible = true;
                    KabDropDown.IsVisible = true;
                    KecamatanDropDown.IsVisible = true;
                    KelurahanDropDown.IsVisible = true;
                }
                else if (id_skala_bencana == 2)
                {
                    PropinsiDropDown.IsVisible = true;
                    KabDropDown.IsVisible = true;
                    KecamatanDropDown.IsVisible = true;
                    KelurahanDropDown.IsVisible = false;
                }
                else if (id_skala_bencana == 3)
                {
                    PropinsiDropDown.IsVisible = true;
                    KabDropDown.IsVisible = true;
                    KecamatanDropDown.IsVisible = false;
                    KelurahanDropDown.IsVisible = false;
                }
                else if (id_skala_bencana == 4)
                {
                    PropinsiDropDown.IsVisible = true;
                    KabDropDown.IsVisible = false;
                    KecamatanDropDown.IsVisible = false;
                    KelurahanDropDown.IsVisible = false;
                }
            }
        }

        async void KabCek(object sender, EventArgs e)
        {
            // Skipped while nothing is selected or pre_filled is set, so existing lower-level
            // lists are kept.
            if (PropinsiDropDown.SelectedIndex != -1 && !pre_filled)
            {
                appglobal.m_propinsi propinsi = JsonConvert.DeserializeObject<appglobal.m_propinsi>(JsonConvert.SerializeObject(PropinsiDropDown.SelectedItem));

                string id_propinsi = propinsi.id;

                appglobal.AppGlobal.console_log("id_propinsi", id_propinsi);

                // Replaces the regency list in full, and the district and village pickers keep
                // their old items until their own handlers run.
                m_kab = await appglobal.GeoApiHandler.GetKab(id_propinsi);
                KabDropDown.ItemsSource = m_kab;
                KabDropDown.ItemDisplayBinding = new Binding("nama");
                // Choosing the first regency means KecCek's index check passes when it runs.
                KabDropDown.SelectedIndex = 0;
            }
        }

        async void KecCek(object sender, EventArgs e)
        {
            if (KabDropDown.SelectedIndex != -1 && !pre_filled)
            {
                // Same round trip as the province, and the regency id is passed straight to the
                // district lookup.
                appglobal.m_kab kab = JsonConvert.DeserializeObject<appglobal.m_kab>(JsonConvert.SerializeObject(KabDropDown.SelectedItem));

                m_kecamatan = await appglobal.GeoApiHandler.GetKecamatan(kab.id);
                KecamatanDropDown.ItemsSource = m_kecamatan;
                KecamatanDropDown.ItemDisplayBinding = new Binding("nama");
                KecamatanDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Last level of the cascade: after the village list loads nothing else depends on it.
        /// </summary>
        async void KelCek(object sender, EventArgs e)
        {
            if (KecamatanDropDown.SelectedIndex != -1 && !pre_filled)
            {
                appglobal.m_kecamatan kecamatan = JsonConvert.DeserializeObject<appglobal.m_kecamatan>(JsonConvert.SerializeObject(KecamatanDropDown.SelectedItem));

                m_kelurahan = await appglobal.GeoApiHandler.GetKelurahan(kecamatan.id);
                KelurahanDropDown.ItemsSource = m_kelurahan;
                KelurahanDropDown.ItemDisplayBinding = new Binding("nama");
                KelurahanDropDown.SelectedIndex = 0;
            }
        }

        async void ProsesDataAdministratif(object sender, EventArgs e)
        {
            // Conflict checks run first, so for conflict or terror reports the user fixes these
            // before the general fields.
            if (isJenisBencanaKonflikOrTeror)
            {
                if (KategoriKonflikPicker.SelectedItem == null)
                {
                    await DisplayAlert("Peringatan", "Kategori konflik belum dipilih! \n" + "Silahkan pilih untuk melanjutkan", "Ok");
                    return;
                }
                else if (PihakKonflikPertamaPicker.SelectedItem == null)
                {
                    await DisplayAlert("Peringatan", "Pihak 1 belum dipilih! \n" + "Silahkan pilih untuk melanjutkan", "Ok");
                    return;
                }
                else if (PihakKonflikKeduaPicker.SelectedItem == null)
                {
                    await DisplayAlert("Peringatan", "Pihak 2 belum dipilih! \n" + "Silahkan pilih untuk melanjutkan", "Ok");
                    return;
                }
                else if (UpayaPenyelesaianKonflikPicker.SelectedItem == null)
                {
                    await DisplayAlert("Peringatan", "Upaya penyelesaian belum dipilih! \n" + "Pilih untuk melanjutkan", "Ok");
                    return;
                }
            }

            // Each check shows one alert and returns, so only the first missing field is reported
            // per tap.
            if (JenisBencanaPicker.SelectedIndices.Count() == 0)
            {
                await DisplayAlert("Peringatan", "Jenis bencana belum dipilih!", "Ok");
                return;
            }
            else if (LokasiText.Text == "")
            {
                await DisplayAlert("Peringatan", "Lokasi bencana belum diisi!", "Ok");
                return;
            }
            else if (KronologisText.Text == "")
            {
                await DisplayAlert("Peringatan", "Kronologis bencana belum diisi!", "Ok");
                return;
            }
            else if (DampakText.Text == "")
            {
                await DisplayAlert("Peringatan", "Dampak bencana belum diisi!", "Ok");
                return;
            }
            else if (JumlahKorbanText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah korban bencana belum diisi!", "Ok");
                return;
            }

            // Only the exact self-made title sends the user to the map, and every other value,
            // null included, goes to the detail section.
            if(jenis_laporan_bencana == "Laporan Bencana Mandiri")
            {
                displayMapData();
            }
            else
            {
                displayDetilBencana();
            }
        }

        /// <summary>
        /// Hides the map section while loading, and GetSikspaduData shows the case picker in its
        /// place once data arrives.
        /// </summary>
        void displayLoader()
        {
            MapData.IsVisible = false;
            loader.IsVisible = true;
        }

        /// <summary>
        /// Both next-step methods hide the administrative section, so the user moves forward and
        /// does not see both at once.
        /// </summary>
        void displayMapData()
        {
            MapData.IsVisible = true;
            loader.IsVisible = false;
            dataAdministratif.IsVisible = false;
        }

        /// <summary>
        /// Unlike displayMapData this does not touch MapData, so its visibility stays as it was.
        /// </summary>
        void displayDetilBencana()
        {
            dataDetilBencana.IsVisible = true;
            loader.IsVisible = false;
            dataAdministratif.IsVisible = false;
        }
    }
}
