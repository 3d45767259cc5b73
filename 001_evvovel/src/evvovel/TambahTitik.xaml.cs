/*
 * Runs a field survey on one page by showing and hiding panels in sequence: pick a batch, find a
 * person (from a prelist or by a 16-digit NIK lookup), answer a branching yes/no questionnaire,
 * give the surveyor's statement and the main job, fill in a batch-type-specific form, then reach
 * the map and photo step. Page-level fields carry state between the steps, mainly the chosen
 * batch's kode_batch and geotag_batch_type_id, the prelist and its filtered copy, the answers in
 * jawaban_kuesioner and the current question in kuesioner_aktif. InitDisplayData fills the form
 * controls; GetBatchData fills the batch dropdown that PilihSurvey reads. Each Next handler checks
 * its panel before it moves on, and each Back handler reopens the previous panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using static appglobal.AppGlobal;
using System.Linq.Expressions;

namespace evvovel
{
    public partial class TambahTitik : ContentPage
    {
        /// <summary>
        /// Sets icons and fills every dropdown on the later panels, selecting index 0 in each one.
        /// Later handlers cast SelectedItem straight to a model type, so that preselection keeps
        /// them from reading null. The method is async void, so the two API-backed dropdowns fill
        /// in after the awaits finish, not before the caller goes on.
        /// </summary>
        private async void InitDisplayData()
        {
            // Each button gets a white glyph from GetFaIcon. The third argument sets the size: 20
            // for the main action buttons and 12 for the list toolbar buttons.
            SearchNikButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF002", "#FFFFFF", 20);
            FilterDataButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0B0", "#FFFFFF", 12);
            ResetDataButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0E2", "#FFFFFF", 12);
            SortListButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0DC", "#FFFFFF", 12);
            AmbilUlangFotoUndanganButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            AmbilUlangFotoRumahButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF030", "#FFFFFF", 20);
            SimpanDataButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            SimpanDataMeninggalButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            SimpanDataMenolakDisurveyButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            SimpanDataTidakDitemukanButton.ImageSource = appglobal.DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
            // Holds the fixed values of the survey-status filter: -1 means all rows, and 0 and 1
            // match the sudah_disurvey values of a prelist row. ResetData falls back to index 0,
            // the "Semua" entry.
            var listSudahDisurvey = new List<appglobal.m_sudah_disurvey>
            {
                new appglobal.m_sudah_disurvey { string_sudah_disurvey = "Semua", value_sudah_disurvey = -1 },
                new appglobal.m_sudah_disurvey { string_sudah_disurvey = "Belum Disurvey", value_sudah_disurvey = 0 },
                new appglobal.m_sudah_disurvey { string_sudah_disurvey = "Sudah Disurvey", value_sudah_disurvey = 1 }
            };

            SudahDisurveyDropdown.ItemsSource = listSudahDisurvey;
            SudahDisurveyDropdown.ItemDisplayBinding = new Binding("string_sudah_disurvey");
            SudahDisurveyDropdown.SelectedIndex = 0;

            IsMenerimaBantuanDropdown.ItemsSource = appglobal.DataFeeder.get_m_is_menerima_bantuan();
            IsMenerimaBantuanDropdown.ItemDisplayBinding = new Binding("is_menerima_bantuan");
            IsMenerimaBantuanDropdown.SelectedIndex = 0;

            IsDirupakanSembakoDropdown.ItemsSource = appglobal.DataFeeder.get_m_is_dirupakan_sembako();
            IsDirupakanSembakoDropdown.ItemDisplayBinding = new Binding("is_dirupakan_sembako");
            IsDirupakanSembakoDropdown.SelectedIndex = 0;

            IsAdaPotonganDropdown.ItemsSource = appglobal.DataFeeder.get_m_is_ada_potongan();
            IsAdaPotonganDropdown.ItemDisplayBinding = new Binding("is_ada_potongan");
            IsAdaPotonganDropdown.SelectedIndex = 0;

            // The three amount fields start at "0", so the uji petik validation finds a value even
            // if the surveyor never touches them.
            NominalDiterimaText.Text = "0";
            NominalSembakoText.Text = "0";
            NominalPotonganText.Text = "0";

            // Of all these dropdowns, only this one and KelasTertinggiDropdown are filled from the
            // server.
            PartisipasiSekolahDropdown.ItemsSource = await appglobal.GeotagApiHandler.getListPartisipasiSekolah();
            PartisipasiSekolahDropdown.ItemDisplayBinding = new Binding("partisipasi_sekolah");
            PartisipasiSekolahDropdown.SelectedIndex = 0;

            KelasTertinggiDropdown.ItemsSource = await appglobal.GeotagApiHandler.getListKelasTertinggi();
            KelasTertinggiDropdown.ItemDisplayBinding = new Binding("kelas_tertinggi");
            KelasTertinggiDropdown.SelectedIndex = 0;

            IsMendapatkanKartuDropdown.ItemsSource = appglobal.DataFeeder.get_m_is_mendapatkan_kartu();
            IsMendapatkanKartuDropdown.ItemDisplayBinding = new Binding("is_mendapatkan_kartu");
            IsMendapatkanKartuDropdown.SelectedIndex = 0;

            KepemilikanRumahDropdown.ItemsSource = appglobal.DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanRumahDropdown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanRumahDropdown.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the survey batches the surveyor can pick from and binds them to BatchDropDown by
        /// title. It shows the loader first, and only the "ready" response path hides the loader
        /// again.
        /// </summary>
        private async void GetBatchData()
        {
            displayLoader();
            try
            {
                appglobal.AppResponseMessage response_msg = await appglobal.GeotagApiHandler.getBatch();
                // With no data, the page warns and pops itself, so the surveyor goes back to the
                // previous page.
                if (response_msg.data == null)
                {
                    await DisplayAlert("Peringatan", "Gagal cek jenis survey! Silahkan coba lagi", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    // The batch panel is shown and geotag_batch is replaced only when the message
                    // matches this exact text. For any other message, geotag_batch keeps whatever
                    // value it already had.
                    if (response_msg.message == "GLOBAL Geotag Batch Data ready")
                    {
                        loader.IsVisible = false;
                        batchSelection.IsVisible = true;
                        geotag_batch = JsonConvert.DeserializeObject<List<appglobal.geotag_batch>>(response_msg.data.ToString());

                    }
                }

                // ToList gives the picker its own list, separate from geotag_batch, and selecting
                // index 0 means PilihSurvey always has a batch to read.
                BatchDropDown.ItemsSource = geotag_batch.ToList();
                BatchDropDown.ItemDisplayBinding = new Binding("title");
                BatchDropDown.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Any failure, including in deserialization or binding, is only logged here, and
                // the page stays on its current panel.
                appglobal.AppGlobal.console_log("err get sikspadu data", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the survey for the chosen batch. It copies the batch's code, questionnaire flag
        /// and type id into page fields, because later steps such as NextPekerjaan and BackMapData
        /// branch on geotag_batch_type_id. Batches with is_prelist 1 go to a list of pre-assigned
        /// households; all other batches go to the manual NIK search.
        /// </summary>
        private async void PilihSurvey(object sender, EventArgs e)
        {
            var selected_batch = (appglobal.geotag_batch)BatchDropDown.SelectedItem;
            kode_batch = selected_batch.kode_batch;
            is_ada_kuesioner = selected_batch.is_ada_kuesioner;
            geotag_batch_type_id = selected_batch.geotag_batch_type_id;
            if (selected_batch.is_prelist == 1)
            {

                prelist_survey = await appglobal.GeotagApiHandler.GetPrelistGeotag(selected_batch.kode_batch);
                appglobal.AppGlobal.console_log("prelist_survey", JsonConvert.SerializeObject(prelist_survey));
                // LINQ OrderBy is stable, so the second OrderBy becomes the primary key. Rows not
                // yet surveyed (0) come first, and within each status the rows stay in
                // alamat_lengkap order.
                prelist_survey = prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
                // ResetData builds filtered_prelist_survey from the freshly loaded list and
                // projects it, so the list shows every row before the prelist frame appears.
                ResetData(null, null);
                projectList();

                prelistSearchLabel.Text = "Cari Data " + selected_batch.title;
                batchSelection.IsVisible = false;
                prelistSurveyFrame.IsVisible = true;
                DtksData.IsVisible = false;
                loader.IsVisible = false;
            }
            else
            {
                nikSearchLabel.Text = "Cari NIK " + selected_batch.title;
                batchSelection.IsVisible = false;
                nikSearch.IsVisible = true;
            }
        }

        /// <summary>
        /// Clears the text filter and the status filter, then rebuilds the filtered list from the
        /// full prelist with the same sort as PilihSurvey. The sender and args are ignored, which
        /// is why PilihSurvey can call it with nulls.
        /// </summary>
        private void ResetData(object sender, EventArgs e)
        {
            filter_string_text.Text = "";
            SudahDisurveyDropdown.SelectedIndex = 0;

            filtered_prelist_survey = prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
            projectList();
        }

        /// <summary>
        /// Binds filtered_prelist_survey to the list view and writes the counts of surveyed and
        /// unsurveyed rows into the header.
        /// </summary>
        private void projectList()
        {

            // Any nonzero sudah_disurvey counts as surveyed. For rows with status 0, 1 and 2 the
            // header reads "Belum Dinilai: 1, Sudah Dinilai: 2".
            string judul_data = "Belum Dinilai: " + filtered_prelist_survey.Where(e => e.sudah_disurvey == 0).Count().ToString() +
                ", Sudah Dinilai: " + filtered_prelist_survey.Where(e => e.sudah_disurvey != 0).Count().ToString();

            TotalDataLabel.Text = judul_data;

            prelistSurveyCv.ItemsSource = filtered_prelist_survey;
            // An empty filtered list shows the no-data label in place of an empty list.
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
        /// Handles the survey button of a prelist row and starts the questionnaire for that
        /// household.
        /// </summary>
        private void SurveyPrelist(object sender, EventArgs e)
        {
            // Each row's button has the prelist_survey row as its BindingContext, and that is how
            // the handler knows which household was tapped.
            var prelist = (appglobal.prelist_survey)((Button)sender).BindingContext;

            nama_penerima.Text = prelist.nama;
            nik.Text = prelist.nik;
            alamat.Text = prelist.alamat_lengkap;

            displayDtksData();

            // Reloads the full job list, which also undoes any narrowing that SearchPekerjaan made
            // in an earlier survey.
            master_pekerjaan_utama = appglobal.DataFeeder.get_master_pekerjaan_utama();
            PekerjaanDropDown.ItemsSource = master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanDropDown.SelectedIndex = 0;

            prelistSurveyFrame.IsVisible = false;

            // Holds 13 slots, and answers are stored at the question number itself (1 to 12), so
            // slot 0 is never written. An empty string means unanswered, and "True"/"False" mean
            // yes/no.
            jawaban_kuesioner = new List<string> { "", "", "", "", "", "", "", "", "", "", "", "", "" };
            kuesioner_aktif = 1;
            displayKuesioner();
            setIsiKuesioner(kuesioner_aktif);
        }

        /// <summary>
        /// Looks up a typed NIK through the API and goes on to the person's data only when the
        /// server answers "NIK ready". Each known failure message shows its own alert and returns
        /// to the NIK search panel.
        /// </summary>
        private async void CheckNIK(object sender, EventArgs e)
        {
            displayLoader();
            try
            {
                string NIK = nik_textbox.Text;

                // Any length other than exactly 16 characters is rejected, longer input included,
                // even though the alert only mentions fewer than 16 digits.
                if (NIK.Length == 16)
                {
                    appglobal.AppResponseMessage response_msg = await appglobal.GeotagApiHandler.getDtks(NIK);
                    // The outcome is chosen by exact comparison with the server's message text. A
                    // message that matches none of these branches leaves the loader showing and
                    // raises no alert.
                    if (response_msg.message == "NIK terdata")
                    {
                        await DisplayAlert("Peringatan", "NIK sudah terdata!", "Ok");
                        displayNikSearch();
                    }
                    else if (response_msg.message == "Koneksi API Gagal!")
                    {
                        await DisplayAlert("Peringatan", "Gagal cek NIK! Silahkan coba lagi", "Ok");
                        displayNikSearch();
                    }
                    else if (response_msg.message == "Cek NIK terlalu sering!")
                    {
                        await DisplayAlert("Peringatan", "Percobaan cek Data terlalu sering! Tunggu beberapa saat.", "Ok");
                        displayNikSearch();
                    }
                    else if (response_msg.message == "NIK tidak ditemukan")
                    {
                        await DisplayAlert("Peringatan", "NIK tidak ditemukan!", "Ok");
                        displayNikSearch();
                    }
                    else if (response_msg.message == "NIK ready")
                    {
                        var dtks_semesta_simple = JsonConvert.DeserializeObject<appglobal.dtks_semesta_simple>(response_msg.data.ToString());

                        nama_penerima.Text = dtks_semesta_simple.NAMA_PENERIMA;
                        nik.Text = dtks_semesta_simple.NIK;
                        // Joins the address with the village, district, regency and province
                        // names, separated by ", ".
                        alamat.Text = dtks_semesta_simple.ALAMAT + ", " + dtks_semesta_simple.KEL_NAME + ", " + dtks_semesta_simple.KEC_NAME + ", " + dtks_semesta_simple.KAB_NAME + ", " + dtks_semesta_simple.PROP_NAME;

                        displayDtksData();
                    }
                }
                else
                {
                    await DisplayAlert("Peringatan", "NIK tidak boleh kurang dr 16 digit!", "Ok");
                    displayNikSearch();
                }
            }
            catch (Exception ex)
            {
                appglobal.AppGlobal.console_log("err lokasi survey", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the questionnaire for a person found by NIK. It does the same reset as
        /// SurveyPrelist, but CheckNIK has already filled the header fields.
        /// </summary>
        private void ProsesDataNik(object sender, EventArgs e)
        {

            master_pekerjaan_utama = appglobal.DataFeeder.get_master_pekerjaan_utama();
            PekerjaanDropDown.ItemsSource = master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanDropDown.SelectedIndex = 0;

            jawaban_kuesioner = new List<string> { "", "", "", "", "", "", "", "", "", "", "", "", "" };
            kuesioner_aktif = 1;
            displayKuesioner();
            setIsiKuesioner(kuesioner_aktif);
        }

        /// <summary>
        /// Shows question kuesioner_aktif and restores its saved answer into the two checkboxes.
        /// Question text is read 0-based and answers 1-based: question 3 uses master_kuesioner[2]
        /// and jawaban_kuesioner[3].
        /// </summary>
        private void setIsiKuesioner(int kuesioner_aktif)
        {
            aspek_kuesioner.Text = "Aspek : " + master_kuesioner[(int)kuesioner_aktif - 1].aspek_kuesioner;
            pertanyaan_kuesioner.Text = master_kuesioner[(int)kuesioner_aktif - 1].pertanyaan_kuesioner;
            keterangan_kuesioner.Text = master_kuesioner[(int)kuesioner_aktif - 1].keterangan_kuesioner;

            // The first question has no Back button.
            if (kuesioner_aktif == 1)
            {
                BackKuesionerButton.IsVisible = false;
            }
            else
            {
                BackKuesionerButton.IsVisible = true;
            }



            // A saved "True" or "False" ticks the matching box, and "" clears both, so returning
            // to a question shows what was answered before.
            if (jawaban_kuesioner[kuesioner_aktif] == "True")
            {
                jawaban_kuesioner_ya.IsChecked = true;
                jawaban_kuesioner_tidak.IsChecked = false;
            }
            else if (jawaban_kuesioner[kuesioner_aktif] == "False")
            {
                jawaban_kuesioner_ya.IsChecked = false;
                jawaban_kuesioner_tidak.IsChecked = true;
            }
            else if (jawaban_kuesioner[kuesioner_aktif] == "")
            {
                jawaban_kuesioner_ya.IsChecked = false;
                jawaban_kuesioner_tidak.IsChecked = false;
            }
        }
        /// <summary>
        /// Goes back one question along the same branch path that NextKuesioner took forward. It
        /// saves the current checkbox state first, even when the question is unanswered.
        /// </summary>
        private void BackKuesioner(object sender, EventArgs e)
        {
            bool result_ya = (bool)jawaban_kuesioner_ya.IsChecked;
            bool result_tidak = (bool)jawaban_kuesioner_tidak.IsChecked;

            // Yes wins if both boxes are ticked, and neither ticked is stored as "".
            jawaban_kuesioner[kuesioner_aktif] = result_ya ? "True" : (result_tidak ? "False" : "");

            // Question 5 can be reached from 3 or from 4. Answer 2 decides which one: "True" leads
            // back to 3, anything else back to 4.
            if (kuesioner_aktif == 5)
            {

                if (jawaban_kuesioner[2] == "True")
                {
                    kuesioner_aktif = 3;
                }
                else
                {
                    kuesioner_aktif = 4;
                }
            }
            else if (kuesioner_aktif == 4)
            {
                // Question 4 is reached only from question 2, so going back skips question 3.
                kuesioner_aktif = 2;
            }
            else
            {
                // For question 3 and every other question, Back goes to the previous number, so 3
                // returns to 2.
                kuesioner_aktif = kuesioner_aktif - 1;
            }

            setIsiKuesioner(kuesioner_aktif);
        }

        /// <summary>
        /// Saves the answer and goes to the next question by branch rules. It refuses to move on
        /// while neither box is ticked.
        /// </summary>
        private async void NextKuesioner(object sender, EventArgs e)
        {
            bool result_ya = (bool)jawaban_kuesioner_ya.IsChecked;
            bool result_tidak = (bool)jawaban_kuesioner_tidak.IsChecked;

            if (result_ya || result_tidak)
            {
                // Yes wins here too if both boxes are ticked.
                jawaban_kuesioner[kuesioner_aktif] = result_ya ? "True" : "False";

                // Answer 2 picks one of two alternative questions: yes goes to 3 and no goes to 4.
                // Both then rejoin at 5.
                if (kuesioner_aktif == 2)
                {
                    if (jawaban_kuesioner[2] == "True")
                    {
                        kuesioner_aktif = 3;
                    }
                    else
                    {
                        kuesioner_aktif = 4;
                    }
                }
                else if (kuesioner_aktif == 3)
                {
                    kuesioner_aktif = 5;
                }
                else if (kuesioner_aktif == 4)
                {
                    kuesioner_aktif = 5;
                }
                else if (kuesioner_aktif == 7)
                {
                    // Question 7 ends the short path. Only a yes to question 1 goes on to
                    // questions 8 to 11; a no jumps straight to the job panel and leaves
                    // kuesioner_aktif at 7.
                    if (jawaban_kuesioner[1] == "True")
                    {
                        kuesioner_aktif = 8;
                    }
                    else
                    {
                        displayPekerjaan();
                    }
                }
                else if (kuesioner_aktif == 11)
                {
                    // tampilkan dialog bahwa individu ini miskin, lanjutkan ke survey pekerjaan
                    KuesionerData.IsVisible = false;
                    // After question 11 the surveyor's own statement panel comes next, so
                    // kuesioner_aktif stays 11.
                    displayPernyataanMiskin();
                }
                else
                {
                    // Questions 1, 5, 6, 8, 9 and 10 simply go to the next number.
                    kuesioner_aktif = kuesioner_aktif + 1;
                }

                // This also runs on the two exit paths and re-renders the current question behind
                // the panel that is now shown.
                setIsiKuesioner(kuesioner_aktif);
            }
            else
            {
                await DisplayAlert("Peringatan", "Jawaban kuesioner belum dipilih!", "Ok");
            }
        }

        /// <summary>
        /// Reopens the questionnaire at kuesioner_aktif, which these handlers leave on the last
        /// question shown.
        /// </summary>
        private void BackPernyataanMiskinPensurvey(object sender, EventArgs e)
        {
            displayKuesioner();
        }

        /// <summary>
        /// Requires the surveyor to tick yes or no before the job panel opens. The choice stays in
        /// the checkboxes and is not written to jawaban_kuesioner here.
        /// </summary>
        private async void NextPernyataanMiskinPensurvey(object sender, EventArgs e)
        {
            bool result_ya = (bool)pensurvey_menyatakan_miskin_ya.IsChecked;
            bool result_tidak = (bool)pensurvey_menyatakan_miskin_tidak.IsChecked;

            if (result_ya || result_tidak)
            {
                displayPekerjaan();
            }
            else
            {
                await DisplayAlert("Peringatan", "Jawaban kuesioner belum dipilih!", "Ok");
            }
        }
        /// <summary>
        /// Lists each question on the path actually taken, with its answer, in rekapKuesioner. The
        /// path follows the same branches as NextKuesioner.
        /// </summary>
        private void DisplayRekapKuesioner()
        {
            List<int> valid_question = new List<int>();

            // Answer 1 sets the length: yes covers questions 1 to 11, anything else stops at 7.
            // Answer 2 then keeps question 3 or question 4. For example, answers 1 = yes and 2 =
            // no give 1, 2, 4, 5 to 11.
            if (jawaban_kuesioner[1] == "True")
            {
                if (jawaban_kuesioner[2] == "True")
                {
                    valid_question = new List<int> { 1, 2, 3, 5, 6, 7, 8, 9, 10, 11 };
                }
                else
                {
                    valid_question = new List<int> { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11 };

                }
            }
            else
            {
                if (jawaban_kuesioner[2] == "True")
                {

                    valid_question = new List<int> { 1, 2, 3, 5, 6, 7 };
                }
                else
                {
                    valid_question = new List<int> { 1, 2, 4, 5, 6, 7 };
                }
            }

            // Clears the old rows first, so showing the summary again does not duplicate them.
            rekapKuesioner.Children.Clear();
            foreach (int index in valid_question)
            {
                Label lb = new Label();
                // Any answer other than "True", an empty one included, shows as "Tidak".
                string ya_tidak = jawaban_kuesioner[index] == "True" ? "Ya" : "Tidak";
                lb.Text = master_kuesioner[index - 1].pertanyaan_kuesioner + " (" + ya_tidak + ")";
                lb.TextColor = Color.DarkGray;
                rekapKuesioner.Children.Add(lb);
            }
        }

        /// <summary>
        /// Narrows the job dropdown to entries whose name contains the search text, ignoring case:
        /// "guru" matches "GURU". Empty or null text restores the full list.
        /// </summary>
        private void SearchPekerjaan(object sender, EventArgs e)
        {
            string filter_pekerjaan_string = SearchPekerjaanTextBox.Text;
            if (string.IsNullOrEmpty(filter_pekerjaan_string))
            {
                filtered_master_pekerjaan_utama = master_pekerjaan_utama;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama = master_pekerjaan_utama.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }

            if (filtered_master_pekerjaan_utama.Count == 0)
            {
                // When nothing matches, the entry with id_pekerjaan_utama 89 is added, so the
                // dropdown still has an item. NextPekerjaan treats that entry as the one that
                // needs a typed job name.
                filtered_master_pekerjaan_utama.Add(master_pekerjaan_utama.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }

            PekerjaanDropDown.ItemsSource = filtered_master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns to the surveyor's statement panel, which always comes before the job panel in
        /// the forward flow.
        /// </summary>
        private void BackPekerjaan(object sender, EventArgs e)
        {
            displayPernyataanMiskin();
        }

        /// <summary>
        /// Checks the chosen job, then opens the next panel according to the batch type chosen in
        /// PilihSurvey.
        /// </summary>
        private async void NextPekerjaan(object sender, EventArgs e)
        {
            if (PekerjaanDropDown.SelectedItem == null)
            {
                await DisplayAlert("Peringatan", "Pekerjaan belum dipilih, cek penyempitan pilihan pekerjaan", "Ok");
            }
            else
            {
                // Serializing the selected item and reading it back as master_pekerjaan_utama
                // gives access to id_pekerjaan_utama.
                var validasi_pekerjaan = JsonConvert.DeserializeObject<appglobal.master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));

                // Job id 89 needs a free-text job name, and the flow stops until
                // PekerjaanUtamaTextBox has one.
                if (validasi_pekerjaan.id_pekerjaan_utama == 89
                    && string.IsNullOrEmpty(PekerjaanUtamaTextBox.Text))
                {
                    await DisplayAlert("Peringatan", "Pekerjaan utama dengan jenis LAINNYA belum diisi", "Ok");
                }
                else
                {
                    // Uji petik, dapodik, kartu and PKH batches each open their own form first.
                    // Every other type goes straight to the map. BackMapData uses the same
                    // branching in reverse.
                    if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.uji_petik)
                    {
                        displayInvestigasiUjiPetik();
                    }
                    else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.dapodik)
                    {
                        displayInvestigasiDapodik();
                    }
                    else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.kartu)
                    {
                        displayInvestigasiDistribusiKartu();
                    }
                    else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.pkh)
                    {
                        displayResertifikasiPkh();
                    }
                    else
                    {
                        displayMapData();
                        // A photo and coordinates are taken only while path_foto_survey is empty,
                        // so leaving the map and coming back does not force a retake.
                        // AmbilUlangFotoRumah is the explicit retake.
                        if (string.IsNullOrEmpty(path_foto_survey))
                        {
                            await GetFotoDanKoordinatRumah();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Back from every investigation form returns to the job panel.
        /// </summary>
        private void BackInvestigasiUjiPetik(object sender, EventArgs e)
        {
            displayPekerjaan();
        }

        /// <summary>
        /// Checks the three amount fields of the uji petik form. All errors are collected into one
        /// alert before the map step opens.
        /// </summary>
        private async void NextInvestigasiUjiPetik(object sender, EventArgs e)
        {
            int jml_error = 0;
            string error_msg = "";

            // Each amount goes through cleanUpFormatInt and is turned back into a string, and both
            // checks below run on that string, not on the raw entry text.
            string nominal_diterima = appglobal.DataHandling.cleanUpFormatInt(NominalDiterimaText.Text).ToString();
            string nominal_sembako = appglobal.DataHandling.cleanUpFormatInt(NominalSembakoText.Text).ToString();
            string nominal_potongan = appglobal.DataHandling.cleanUpFormatInt(NominalPotonganText.Text).ToString();

            if (nominal_diterima == "")
            {
                error_msg += "Nominal diterima belum diisi!\n";
                jml_error++;
            }
            else if (!appglobal.DataHandling.IsNumeric(nominal_diterima))
            {
                error_msg += "Nominal diterima harus diisi angka! (tanpa tanda titik)\n";
                jml_error++;
            }

            if (nominal_sembako == "")
            {
                error_msg += "Nominal sembako belum diisi!\n";
                jml_error++;
            }
            else if (!appglobal.DataHandling.IsNumeric(nominal_sembako))
            {
                error_msg += "Nominal sembako harus diisi angka! (tanpa tanda titik)\n";
                jml_error++;
            }

            if (nominal_potongan == "")
            {
                error_msg += "Nominal potongan belum diisi!\n";
                jml_error++;
            }
            else if (!appglobal.DataHandling.IsNumeric(nominal_potongan))
            {
                error_msg += "Nominal potongan harus diisi angka! (tanpa tanda titik)\n";
                jml_error++;
            }

            // The flow goes on only when no check failed. Otherwise the error lines, joined by
            // "\n", are shown in one alert.
            if (jml_error == 0)
            {
                displayMapData();
                if (string.IsNullOrEmpty(path_foto_survey))
                {
                    await GetFotoDanKoordinatRumah();
                }
            }
            else
            {
                await DisplayAlert("Peringatan", error_msg, "Ok");
            }
        }

        private void BackInvestigasiDapodik(object sender, EventArgs e)
        {
            displayPekerjaan();
        }

        /// <summary>
        /// Checks the school participation form before the map step opens.
        /// </summary>
        private async void NextInvestigasiDapodik(object sender, EventArgs e)
        {
            int jml_error = 0;
            string error_msg = "";

            // A school name is required unless the chosen participation id is 0. The cast relies
            // on InitDisplayData having selected index 0.
            if (NamaSekolahTerakhirText.Text == ""
                && ((appglobal.m_partisipasi_sekolah)PartisipasiSekolahDropdown.SelectedItem).id_partisipasi_sekolah != 0)
            {
                error_msg += "Nama sekolah belum diisi!\n";
                jml_error++;
            }

            if (jml_error == 0)
            {
                displayMapData();
                if (string.IsNullOrEmpty(path_foto_survey))
                {
                    await GetFotoDanKoordinatRumah();
                }
            }
            else
            {
                await DisplayAlert("Peringatan", error_msg, "Ok");
            }
        }

        private void BackInvestigasiDistribusiKartu(object sender, EventArgs e)
        {
            displayPekerjaan();
        }

        /// <summary>
        /// Checks the card distribution form before the map step opens.
        /// </summary>
        private async void NextInvestigasiDistribusiKartu(object sender, EventArgs e)
        {
            int jml_error = 0;
            string error_msg = "";

            // A photo of the ID and aid card is required only when the card-received answer is
            // "ya". Other answers go on without a photo.
            if (((appglobal.m_is_mendapatkan_kartu)IsMendapatkanKartuDropdown.SelectedItem).id_m_is_mendapatkan_kartu == (int)appglobal.is_mendapatkan_kartu.ya
                && string.IsNullOrEmpty(path_foto_ktp_dan_kartu_bansos))
            {
                error_msg += "Foto bukti distribusi kartu belum diambil!\n";
                jml_error++;
            }

            if (jml_error == 0)
            {
                displayMapData();
                if (string.IsNullOrEmpty(path_foto_survey))
                {
                    await GetFotoDanKoordinatRumah();
                }
            }
            else
            {
                await DisplayAlert("Peringatan", error_msg, "Ok");
            }
        }

        private void BackResertifikasiPkh(object sender, EventArgs e)
        {
            displayPekerjaan();
        }

        /// <summary>
        /// Checks the PKH recertification form. Both the monthly income and the eligibility note
        /// must be non-empty before the map step opens.
        /// </summary>
        private async void NextResertifikasiPkh(object sender, EventArgs e)
        {
            int jml_error = 0;
            string error_msg = "";

            if (string.IsNullOrEmpty(PendapatanPerBulanText.Text))
            {
                error_msg += "Pendapatan Per Bulan belum diisi!\n";
                jml_error++;
            }
            if (string.IsNullOrEmpty(KeteranganLayakTidakText.Text))
            {
                error_msg += "Keterangan Layak/Tidak Menerima Bansos belum diisi!\n";
                jml_error++;
            }

            if (jml_error == 0)
            {
                displayMapData();
                if (string.IsNullOrEmpty(path_foto_survey))
                {
                    await GetFotoDanKoordinatRumah();
                }
            }
            else
            {
                await DisplayAlert("Peringatan", error_msg, "Ok");
            }
        }

        /// <summary>
        /// Retakes the house photo and its coordinates even when one already exists.
        /// </summary>
        private async void AmbilUlangFotoRumah(object sender, EventArgs e)
        {
            await GetFotoDanKoordinatRumah();
        }
        /// <summary>
        /// Returns from the map to the panel that NextPekerjaan opened for this batch type, or to
        /// the job panel for batch types with no form of their own.
        /// </summary>
        private void BackMapData(object sender, EventArgs e)
        {
            if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.uji_petik)
            {
                displayInvestigasiUjiPetik();
            }
            else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.dapodik)
            {
                displayInvestigasiDapodik();
            }
            else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.kartu)
            {
                displayInvestigasiDistribusiKartu();
            }
            else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.pkh)
            {
                displayResertifikasiPkh();
            }
            else
            {
                displayPekerjaan();
            }
        }


    }
}
