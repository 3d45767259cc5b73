/*
 * Runs the prelist, search and data-entry steps of the TambahTitikPpks page by switching which
 * sections are visible and filling lists and pickers. Each displayPrelist method fetches one
 * category of survey targets from PpksApiHandler into prelist_survey. ResetData, FilterData and
 * SortList then rebuild filtered_prelist_survey from it, and each ends in projectList, which
 * redraws the list and the counts label. The occupation search handlers narrow their picker lists
 * in the same way. The region handlers load each lower administrative level from the item picked
 * one level up, and are skipped while pre_filled is set.
 */
using appglobal;
using FFImageLoading;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using Plugin.BreachDetector;
using Plugin.FirebasePushNotification;
using System;
using System.Linq;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using static appglobal.PpksApiHandler;
using static evvovel.App;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
    {
        /// <summary>
        /// Shows only the loader and hides every step section listed here, so no earlier step stays
        /// on screen while data loads.
        /// </summary>
        void displayLoader()
        {
            loader.IsVisible = true;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = false;
            DataDiri.IsVisible = false;
            prelistSurveyFrame.IsVisible = false;
            DokumentasiLokasiPpks.IsVisible = false;
            DokumentasiMeninggal.IsVisible = false;
            DokumentasiMenolakDisurvey.IsVisible = false;
            DokumentasiTidakDitemukan.IsVisible = false;
        }

        /// <summary>
        /// Leaves the loader and DtksData hidden, so this is the entry point for a manual NIK
        /// lookup after a case is chosen.
        /// </summary>
        void displayNikSearch()
        {
            caseSelection.IsVisible = false;
            nikSearch.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Awaits the fetch before touching any control, so the case selection stays hidden and the
        /// list frame shows only once data exists. As async void, a failed fetch is not returned to
        /// the caller.
        /// </summary>
        async void displayPrelistP3keSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistP3ke();
            // LINQ OrderBy is a stable sort, so the second OrderBy becomes the primary key and the
            // address order survives within each group. For example, A(alamat "B", 1), B("A", 0),
            // C("C", 0) become B, C, A.
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            // Clears any filter text and status choice from a previous category, then rebuilds
            // filtered_prelist_survey from the new data before the list is shown.
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistUsulanDtksSearch()
        {
            // Same flow as the P3KE prelist; only the endpoint differs, and the same holds for the
            // remaining category loaders below.
            prelist_survey = await PpksApiHandler.GetPrelistUsulanDtks();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistYapiSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistYapi();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistYapiLembagaSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistYapiLembaga();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistDifabelSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistDifabel();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistDifabelLembagaSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistDifabelLembaga();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistLansiaSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistLansia();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistLansiaLembagaSearch()
        {
            prelist_survey = await PpksApiHandler.GetPrelistLansiaLembaga();
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        async void displayPrelistSearch(string kode_batch)
        {
            // The batch code chosen by the caller selects which prelist the server returns,
            // instead of a fixed category.
            prelist_survey = await PpksApiHandler.GetPrelist(kode_batch);
            prelist_survey = prelist_survey.OrderBy(e => e.alamat_lengkap).OrderBy(e => e.sudah_disurvey).ToList();
            ResetData(null, null);
            projectList();
            caseSelection.IsVisible = false;
            prelistSurveyFrame.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Redraws the list from filtered_prelist_survey, so every path that changes that list must
        /// call this afterwards or the screen shows stale rows.
        /// </summary>
        void projectList()
        {
            // Counts come from the filtered list, not the full one. With 5 filtered rows of which
            // 3 have sudah_disurvey 0, the label reads "Belum Dinilai: 3, Sudah Dinilai: 2". Any
            // nonzero status counts as done.
            TotalDataLabel.Text = "Belum Dinilai: " + filtered_prelist_survey.Where(e => e.sudah_disurvey == 0).Count().ToString() + ", Sudah Dinilai: " + filtered_prelist_survey.Where(e => e.sudah_disurvey != 0).Count().ToString();
            prelistSurveyCv.ItemsSource = filtered_prelist_survey;
            // An empty result shows the no-data label instead of a blank list.
            if (filtered_prelist_survey.Count > 0)
            {
                TidakAdaDataLabel.IsVisible = false;
            }
            else
            {
                TidakAdaDataLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// Rebuilds filtered_prelist_survey from the full prelist_survey on every call, so an
        /// earlier filter or sort is never stacked on.
        /// </summary>
        void FilterData(object sender, EventArgs e)
        {
            // Upper-casing both sides makes the match case-insensitive. For example, "jalan"
            // matches an address "JL. JALAN RAYA".
            string filter_string = filter_string_text.Text.ToUpper();

            if (filter_string == "")
            {
                filtered_prelist_survey = prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();

            }
            else
            {
                // A row matches when the text appears anywhere in NIK, name, priority name or full
                // address. Only sudah_disurvey is re-sorted here, and the stable sort keeps the
                // address order from loading within each status.
                filtered_prelist_survey = prelist_survey.Where(f => f.nik.ToUpper().Contains(filter_string) || f.nama.ToUpper().Contains(filter_string) || f.nama_prioritas.ToUpper().Contains(filter_string) || f.alamat_lengkap.ToUpper().Contains(filter_string)).OrderBy(f => f.sudah_disurvey).ToList();
            }

            // The selected picker item is copied through JSON into m_sudah_disurvey so that its
            // value_sudah_disurvey can be read whatever its runtime type.
            var sudah_disurvey = JsonConvert.DeserializeObject<m_sudah_disurvey>(JsonConvert.SerializeObject(SudahDisurveyDropdown.SelectedItem));
            int sudah_disurvey_status = Convert.ToInt32(sudah_disurvey.value_sudah_disurvey);
            // A value of -1 means no status filter. Any other value keeps only rows whose
            // sudah_disurvey equals it exactly.
            if (sudah_disurvey_status != -1)
            {
                filtered_prelist_survey = filtered_prelist_survey.Where(f => f.sudah_disurvey == sudah_disurvey_status).ToList();

            }
            projectList();
        }

        /// <summary>
        /// Sorts the current filtered list in place of the default address order, so an active text
        /// or status filter is kept.
        /// </summary>
        async void SortList(object sender, EventArgs e)
        {
            // Choosing "Batal" or dismissing the sheet matches no branch and leaves the list
            // unchanged.
            string action = await DisplayActionSheet("Pilih Urutan Data", "Batal", null, "NIK", "Nama", "Alamat");
            if (action == "NIK")
            {
                // The chosen field becomes the order within each status group, because the later
                // OrderBy on sudah_disurvey is primary and stable.
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.nik).OrderBy(f => f.sudah_disurvey).ToList();
                projectList();
            }
            else if (action == "Nama")
            {
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.nama).OrderBy(f => f.sudah_disurvey).ToList();
                projectList();
            }
            else if (action == "Alamat")
            {
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
                projectList();
            }
        }

        /// <summary>
        /// Called with null arguments after each prelist load as well as from the UI, since it uses
        /// neither argument.
        /// </summary>
        void ResetData(object sender, EventArgs e)
        {
            filter_string_text.Text = "";
            // Index 0 is taken as the "all statuses" entry, matching the unfiltered list built on
            // the next line.
            SudahDisurveyDropdown.SelectedIndex = 0;
            filtered_prelist_survey = prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
            projectList();
        }

        /// <summary>
        /// Replaces the loader and NIK search with the DTKS result section.
        /// </summary>
        void displayDtksData()
        {
            loader.IsVisible = false;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = true;
        }

        void displayDiri()
        {
            DtksData.IsVisible = false;
            DataDiri.IsVisible = true;
        }

        /// <summary>
        /// Hides the earlier sections and the questionnaire so only the poverty statement step is
        /// visible.
        /// </summary>
        void displayPernyataanMiskin()
        {
            DtksData.IsVisible = false;
            DataDiri.IsVisible = false;
            KuesionerFrame.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
        }

        /// <summary>
        /// Moves from the statement step to the PPKS type section.
        /// </summary>
        void displayJenisPpks()
        {
            DtksData.IsVisible = false;
            DataDiri.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataJenisPpks.IsVisible = true;
        }

        /// <summary>
        /// Rebuilds the main occupation picker from the master list on each call, matching the
        /// typed text case-insensitively anywhere in the name.
        /// </summary>
        void SearchPekerjaan(object sender, System.EventArgs e)
        {
            string filter_pekerjaan_string = SearchPekerjaanTextBox.Text;
            if (filter_pekerjaan_string == "")
            {
                // With empty text, the picker shows the whole master list.
                filtered_master_pekerjaan_utama = master_pekerjaan_utama;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama = master_pekerjaan_utama.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }
            // When nothing matches, the entry with id_pekerjaan_utama 89 becomes the only option,
            // so the picker is not left empty.
            if (filtered_master_pekerjaan_utama.Count == 0)
            {
                filtered_master_pekerjaan_utama.Add(master_pekerjaan_utama.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            PekerjaanDropDown.ItemsSource = filtered_master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            // Selects the first match right away, so the picker always holds a value after a
            // search.
            PekerjaanDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Same search as the main occupation picker, applied to the current-occupation list and
        /// picker.
        /// </summary>
        void SearchPekerjaanSekarang(object sender, System.EventArgs e)
        {
            string filter_pekerjaan_string = SearchPekerjaanSekarangTextBox.Text;
            if (filter_pekerjaan_string == "")
            {
                filtered_master_pekerjaan_utama_sekarang = master_pekerjaan_utama_sekarang;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama_sekarang = master_pekerjaan_utama_sekarang.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }
            if (filtered_master_pekerjaan_utama_sekarang.Count == 0)
            {
                filtered_master_pekerjaan_utama_sekarang.Add(master_pekerjaan_utama_sekarang.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            PekerjaanSekarangDropDown.ItemsSource = filtered_master_pekerjaan_utama_sekarang;
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanSekarangDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Same search again, for the guardian's occupation list and picker.
        /// </summary>
        void SearchPekerjaanWali(object sender, System.EventArgs e)
        {
            string filter_pekerjaan_string = SearchPekerjaanWaliTextBox.Text;
            if (filter_pekerjaan_string == "")
            {
                filtered_master_pekerjaan_utama_wali = master_pekerjaan_utama_wali;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama_wali = master_pekerjaan_utama_wali.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }
            if (filtered_master_pekerjaan_utama_wali.Count == 0)
            {
                filtered_master_pekerjaan_utama_wali.Add(master_pekerjaan_utama_wali.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            PekerjaanWaliDropDown.ItemsSource = filtered_master_pekerjaan_utama_wali;
            PekerjaanWaliDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanWaliDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the regencies for the selected province. While pre_filled is set, the existing
        /// picker lists are left as they are.
        /// </summary>
        async void KabCek(object sender, EventArgs e)
        {
            if (PropinsiDropDown.SelectedIndex != -1 && !pre_filled)
            {
                // The selected province is copied through JSON into m_propinsi to read its id for
                // GetKab.
                m_kab = await GeoApiHandler.GetKab(JsonConvert.DeserializeObject<m_propinsi>(JsonConvert.SerializeObject(PropinsiDropDown.SelectedItem)).id);
                KabDropDown.ItemsSource = m_kab;
                KabDropDown.ItemDisplayBinding = new Binding("nama");

                // Set Default Index
                KabDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Loads the districts of the selected regency, using the same JSON copy to read the
        /// regency id.
        /// </summary>
        async void KecCek(object sender, EventArgs e)
        {
            if (KabDropDown.SelectedIndex != -1 && !pre_filled)
            {
                m_kecamatan = await GeoApiHandler.GetKecamatan(JsonConvert.DeserializeObject<m_kab>(JsonConvert.SerializeObject(KabDropDown.SelectedItem)).id);
                KecamatanDropDown.ItemsSource = m_kecamatan;
                KecamatanDropDown.ItemDisplayBinding = new Binding("nama");

                // Set Default Index
                KecamatanDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Loads the villages of the selected district, the last level in this chain.
        /// </summary>
        async void KelCek(object sender, EventArgs e)
        {
            if (KecamatanDropDown.SelectedIndex != -1 && !pre_filled)
            {
                m_kelurahan = await GeoApiHandler.GetKelurahan(JsonConvert.DeserializeObject<m_kecamatan>(JsonConvert.SerializeObject(KecamatanDropDown.SelectedItem)).id);
                KelurahanDropDown.ItemsSource = m_kelurahan;
                KelurahanDropDown.ItemDisplayBinding = new Binding("nama");

                // Set Default Index
                KelurahanDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills the guardian's regency picker from the guardian's province. It writes the same
        /// shared m_kab field as KabCek, so m_kab holds whichever regency list was loaded last.
        /// </summary>
        async void KabCekWali(object sender, EventArgs e)
        {
            if (PropinsiWaliDropDown.SelectedIndex != -1 && !pre_filled)
            {
                m_kab = await GeoApiHandler.GetKab(JsonConvert.DeserializeObject<m_propinsi>(JsonConvert.SerializeObject(PropinsiWaliDropDown.SelectedItem)).id);
                KabWaliDropdown.ItemsSource = m_kab;
                KabWaliDropdown.ItemDisplayBinding = new Binding("nama");

                // Set Default Index
                KabWaliDropdown.SelectedIndex = 0;
            }
        }
    }
}
