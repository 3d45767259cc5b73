/*
 * Collects a beneficiary survey from the add-point page and saves it: coordinates, questionnaire
 * answers, job data and fields specific to the batch type are read from the page controls and sent
 * through one of five GeotagApiHandler insert calls, chosen by geotag_batch_type_id. The photo
 * helpers take pictures with MediaPicker, cache them and keep their paths in page fields
 * (path_foto_survey, path_foto_undangan, path_foto_ktp_dan_kartu_bansos), which the save sends
 * later. The house-photo helper also fills the latitude and longitude boxes that the save checks
 * first. The display* methods switch which panels are visible, and the dropdown handlers show or
 * hide dependent inputs, resetting hidden amounts to "0". FilterData and SortList rebuild
 * filtered_prelist_survey from prelist_survey and redraw it through projectList.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Plugin.BreachDetector;
using Xamarin.Forms.PlatformConfiguration;
namespace evvovel
{
    public partial class TambahTitik : ContentPage
    {
        /// <summary>
        /// Save handler. It stops early without coordinates, shows the loader, reads the shared and
        /// batch-specific inputs, and awaits the matching insert call. On success it pops the page.
        /// On failure it alerts and brings back the DtksData and MapData panels so the user can
        /// retry.
        /// </summary>
        private async void SimpanData(object sender, EventArgs e)
        {
            // GetFotoDanKoordinatRumah writes these boxes only after a non-null location fix, so
            // empty text means no fix was taken. Nothing is sent in that case, and the user is
            // asked to retake the photo.
            if (latitude.Text == "" || longitude.Text == "")
            {
                await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
            }
            else
            {
                appglobal.AppGlobal.console_log("state", "try display loader");
                // displayLoader sets this again and also hides the data, search, job and
                // documentation panels while the upload runs.
                loader.IsVisible = true;
                displayLoader();
                appglobal.AppGlobal.console_log("state", "displayed loader");
                string nik_final = nik.Text;
                string latitude_final = latitude.Text;
                string longitude_final = longitude.Text;
                // Answer 1 gates answers 8 to 11 below. Every answer is compared as the exact
                // string "True".
                string is_memiliki_rumah_layak_huni = jawaban_kuesioner[1];
                string is_memiliki_listri = jawaban_kuesioner[2];
                // Which index supplies the power value depends on answer 2. For example, if answer
                // 2 is "True", answer 3 is sent; for any other value, answer 4 is sent.
                string memiliki_daya_listrik = jawaban_kuesioner[2] == "True" ? jawaban_kuesioner[3] : jawaban_kuesioner[4];
                string is_memiliki_alat_elektronik = jawaban_kuesioner[5];
                string is_memiliki_sepeda_motor = jawaban_kuesioner[6];
                string is_memiliki_hewan_ternak = jawaban_kuesioner[7];
                // When answer 1 is not exactly "True", these four items are sent as "False"
                // whatever was answered at indexes 8 to 11.
                string is_akses_sumber_air_minum_layak = jawaban_kuesioner[1] == "True" ? jawaban_kuesioner[8] : "False";
                string is_akses_bahan_bakar_memasak_memadai = jawaban_kuesioner[1] == "True" ? jawaban_kuesioner[9] : "False";
                string is_memiliki_pembiayaan_pendidikan_sekolah = jawaban_kuesioner[1] == "True" ? jawaban_kuesioner[10] : "False";
                string is_mampu_akses_layanan_kesehatan = jawaban_kuesioner[1] == "True" ? jawaban_kuesioner[11] : "False";
                // The selected item makes a JSON round trip into master_pekerjaan_utama, so any
                // item whose JSON has matching property names can be read here.
                appglobal.master_pekerjaan_utama TempMasterPekerjaanUtama = JsonConvert.DeserializeObject<appglobal.master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));
                int id_pekerjaan_utama_final = TempMasterPekerjaanUtama.id_pekerjaan_utama;
                string pekerjaan_utama_final = TempMasterPekerjaanUtama.pekerjaan_utama;
                // Job id 89 is the same id for which CheckPekerjaan shows the free-text box. For
                // that id, the typed text replaces the name from the dropdown.
                if (id_pekerjaan_utama_final == 89)
                {
                    pekerjaan_utama_final = PekerjaanUtamaTextBox.Text;
                }
                // Sent as 1 only when the "yes" option is checked; any other state gives 0.
                int is_menyatakan_miskin_final = pensurvey_menyatakan_miskin_ya.IsChecked == true ? 1 : 0;
                string catatan_pensurvey_final = CatatanPensurveyText.Text;
                appglobal.AppGlobal.console_log("state", "try to insert data");
                bool insert_investigasi_final = false;
                // The batch type picks the endpoint: uji petik, dapodik, kartu and pkh each have their
                // own call with extra fields, and every other value uses the general call.
                if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.uji_petik)
                {
                    // These dropdowns are read with direct casts, so their items must be of the
                    // cast types or the cast throws before anything is sent.
                    int id_m_is_menerima_bantuan_final = ((appglobal.m_is_menerima_bantuan)IsMenerimaBantuanDropdown.SelectedItem).id_m_is_menerima_bantuan;
                    // Amount text goes through cleanUpFormatInt and then Convert.ToInt32. When the
                    // amount field is hidden, MenerimaBantuanCek has already set it to "0".
                    int nominal_diterima_final = Convert.ToInt32(appglobal.DataHandling.cleanUpFormatInt(NominalDiterimaText.Text));
                    int id_m_is_dirupakan_sembako_final = ((appglobal.m_is_dirupakan_sembako)IsDirupakanSembakoDropdown.SelectedItem).id_m_is_dirupakan_sembako;
                    int nominal_sembako_final = Convert.ToInt32(appglobal.DataHandling.cleanUpFormatInt(NominalSembakoText.Text));
                    int id_m_is_ada_potongan_final = ((appglobal.m_is_ada_potongan)IsAdaPotonganDropdown.SelectedItem).id_m_is_ada_potongan;
                    int nominal_potongan_final = Convert.ToInt32(appglobal.DataHandling.cleanUpFormatInt(NominalPotonganText.Text));
                    // path_foto_undangan holds whatever GetFotoUndangan last stored; the save does
                    // not check it here. The final "insert" argument is passed to each of the five
                    // calls.
                    insert_investigasi_final = await appglobal.GeotagApiHandler.insertInvestigasiGeotag(kode_batch, nik_final, latitude_final, longitude_final, path_foto_survey, id_pekerjaan_utama_final, pekerjaan_utama_final, is_memiliki_rumah_layak_huni, is_memiliki_listri, memiliki_daya_listrik, is_memiliki_alat_elektronik, is_memiliki_sepeda_motor, is_memiliki_hewan_ternak, is_akses_sumber_air_minum_layak, is_akses_bahan_bakar_memasak_memadai, is_memiliki_pembiayaan_pendidikan_sekolah, is_mampu_akses_layanan_kesehatan, is_menyatakan_miskin_final, catatan_pensurvey_final, id_m_is_menerima_bantuan_final, nominal_diterima_final, id_m_is_dirupakan_sembako_final, nominal_sembako_final, id_m_is_ada_potongan_final, nominal_potongan_final, path_foto_undangan, "insert");
                }
                else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.dapodik)
                {
                    // For this batch type the selected items' text values are sent, not their ids.
                    string partisipasi_sekolah_final = ((appglobal.m_partisipasi_sekolah)PartisipasiSekolahDropdown.SelectedItem).partisipasi_sekolah;
                    string kelas_tertinggi_final = ((appglobal.m_kelas_tertinggi)KelasTertinggiDropdown.SelectedItem).kelas_tertinggi;
                    string nama_sekolah_terakhir_final = NamaSekolahTerakhirText.Text;
                    string alasan_tidak_sekolah_final = AlasanTidakSekolahText.Text;
                    insert_investigasi_final = await appglobal.GeotagApiHandler.insertInvestigasiDapodikGeotag(kode_batch, nik_final, latitude_final, longitude_final, path_foto_survey, id_pekerjaan_utama_final, pekerjaan_utama_final, is_memiliki_rumah_layak_huni, is_memiliki_listri, memiliki_daya_listrik, is_memiliki_alat_elektronik, is_memiliki_sepeda_motor, is_memiliki_hewan_ternak, is_akses_sumber_air_minum_layak, is_akses_bahan_bakar_memasak_memadai, is_memiliki_pembiayaan_pendidikan_sekolah, is_mampu_akses_layanan_kesehatan, is_menyatakan_miskin_final, catatan_pensurvey_final, partisipasi_sekolah_final, kelas_tertinggi_final, nama_sekolah_terakhir_final, alasan_tidak_sekolah_final, "insert");
                }
                else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.kartu)
                {
                    int id_m_is_mendapatkan_kartu_final = ((appglobal.m_is_mendapatkan_kartu)IsMendapatkanKartuDropdown.SelectedItem).id_m_is_mendapatkan_kartu;
                    // path_foto_ktp_dan_kartu_bansos is null if BuktiDistribusiKartuCek last saw
                    // id 0, and it is sent as it stands.
                    insert_investigasi_final = await appglobal.GeotagApiHandler.insertInvestigasiDistribusiKartuGeotag(kode_batch, nik_final, latitude_final, longitude_final, path_foto_survey, id_pekerjaan_utama_final, pekerjaan_utama_final, is_memiliki_rumah_layak_huni, is_memiliki_listri, memiliki_daya_listrik, is_memiliki_alat_elektronik, is_memiliki_sepeda_motor, is_memiliki_hewan_ternak, is_akses_sumber_air_minum_layak, is_akses_bahan_bakar_memasak_memadai, is_memiliki_pembiayaan_pendidikan_sekolah, is_mampu_akses_layanan_kesehatan, is_menyatakan_miskin_final, catatan_pensurvey_final, id_m_is_mendapatkan_kartu_final, path_foto_ktp_dan_kartu_bansos, "insert");
                }
                else if (geotag_batch_type_id == (int)appglobal.geotag_batch_type.pkh)
                {
                    string kepemilikan_tempat_tinggal_final = ((appglobal.m_kepemilikan_tempat_tinggal)KepemilikanRumahDropdown.SelectedItem).kepemilikan_tempat_tinggal;
                    // Same cleanup-and-convert step as the amounts above, applied to monthly
                    // income.
                    int pendapatan_per_bulan_final = Convert.ToInt32(appglobal.DataHandling.cleanUpFormatInt(PendapatanPerBulanText.Text));
                    string keterangan_layak_tidak_final = KeteranganLayakTidakText.Text;
                    insert_investigasi_final = await appglobal.GeotagApiHandler.insertResertifikasiPkhGeotag(kode_batch, nik_final, latitude_final, longitude_final, path_foto_survey, id_pekerjaan_utama_final, pekerjaan_utama_final, is_memiliki_rumah_layak_huni, is_memiliki_listri, memiliki_daya_listrik, is_memiliki_alat_elektronik, is_memiliki_sepeda_motor, is_memiliki_hewan_ternak, is_akses_sumber_air_minum_layak, is_akses_bahan_bakar_memasak_memadai, is_memiliki_pembiayaan_pendidikan_sekolah, is_mampu_akses_layanan_kesehatan, is_menyatakan_miskin_final, catatan_pensurvey_final, kepemilikan_tempat_tinggal_final, pendapatan_per_bulan_final, keterangan_layak_tidak_final, "insert");
                }
                else
                {
                    // In this call the job id and job name come after the questionnaire answers,
                    // unlike the four calls above. Keep that order if you add arguments.
                    insert_investigasi_final = await appglobal.GeotagApiHandler.insertGeneralGeotag(kode_batch, nik_final, latitude_final, longitude_final, path_foto_survey, is_memiliki_rumah_layak_huni, is_memiliki_listri, memiliki_daya_listrik, is_memiliki_alat_elektronik, is_memiliki_sepeda_motor, is_memiliki_hewan_ternak, is_akses_sumber_air_minum_layak, is_akses_bahan_bakar_memasak_memadai, is_memiliki_pembiayaan_pendidikan_sekolah, is_mampu_akses_layanan_kesehatan, id_pekerjaan_utama_final, pekerjaan_utama_final, is_menyatakan_miskin_final, catatan_pensurvey_final, "insert");
                }
                if (insert_investigasi_final)
                {
                    await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                    // The success alert is awaited first, so the page is popped only after the
                    // user closes it.
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                    // displayDtksData hides the loader and shows DtksData; displayMapData then
                    // shows the map. The job and documentation panels that displayLoader hid stay
                    // hidden.
                    displayDtksData();
                    displayMapData();
                }
            }
        }
        /// <summary>
        /// Button handler that only forwards to displayNikSearch.
        /// </summary>
        private void DisplayNikSearch(object sender, EventArgs e)
        {
            this.displayNikSearch();
        }
        /// <summary>
        /// Hides every data, job and documentation panel so that only the loader shows during a
        /// save.
        /// </summary>
        private void displayLoader()
        {
            MapData.IsVisible = false;
            loader.IsVisible = true;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = false;
            DataPekerjaan.IsVisible = false;
            DokumentasiMeninggal.IsVisible = false;
            DokumentasiMenolakDisurvey.IsVisible = false;
            DokumentasiTidakDitemukan.IsVisible = false;
        }
        /// <summary>
        /// Changes only these four panels and leaves the others as they are.
        /// </summary>
        private void displayNikSearch()
        {
            MapData.IsVisible = false;
            loader.IsVisible = false;
            nikSearch.IsVisible = true;
            DtksData.IsVisible = false;
        }
        private void displayDtksData()
        {
            MapData.IsVisible = false;
            loader.IsVisible = false;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = true;
        }
        /// <summary>
        /// Hides the process and search-again buttons while the questionnaire is open, so they
        /// cannot be pressed mid-way.
        /// </summary>
        private void displayKuesioner()
        {
            PernyataanMiskinPensurvey.IsVisible = false;
            KuesionerData.IsVisible = true;
            ProsesDataButton.IsVisible = false;
            CariUlangNIKButton.IsVisible = false;
        }
        /// <summary>
        /// Moves from the questionnaire or job panel to the surveyor's poverty statement.
        /// </summary>
        private void displayPernyataanMiskin()
        {
            DataPekerjaan.IsVisible = false;
            KuesionerData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
        }
        /// <summary>
        /// Closes all four investigation panels and the map before showing the job panel, then
        /// refreshes the questionnaire recap through DisplayRekapKuesioner.
        /// </summary>
        private void displayPekerjaan()
        {
            InvestigasiUjiPetik.IsVisible = false;
            InvestigasiDapodik.IsVisible = false;
            InvestigasiDistribusiKartu.IsVisible = false;
            ResertifikasiPkh.IsVisible = false;
            MapData.IsVisible = false;
            KuesionerData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataPekerjaan.IsVisible = true;
            DisplayRekapKuesioner();
        }
        /// <summary>
        /// This and the next three methods share one pattern: hide the map, statement and job
        /// panels, then show one investigation panel for the batch type.
        /// </summary>
        private void displayInvestigasiUjiPetik()
        {
            MapData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataPekerjaan.IsVisible = false;
            InvestigasiUjiPetik.IsVisible = true;
        }
        private void displayInvestigasiDapodik()
        {
            MapData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataPekerjaan.IsVisible = false;
            InvestigasiDapodik.IsVisible = true;
        }
        private void displayInvestigasiDistribusiKartu()
        {
            MapData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataPekerjaan.IsVisible = false;
            InvestigasiDistribusiKartu.IsVisible = true;
        }
        private void displayResertifikasiPkh()
        {
            MapData.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = false;
            DataPekerjaan.IsVisible = false;
            ResertifikasiPkh.IsVisible = true;
        }
        /// <summary>
        /// Returns to the map and hides the job panel and all four investigation panels. SimpanData
        /// also calls this after a failed save.
        /// </summary>
        private void displayMapData()
        {
            DataPekerjaan.IsVisible = false;
            InvestigasiUjiPetik.IsVisible = false;
            InvestigasiDapodik.IsVisible = false;
            InvestigasiDistribusiKartu.IsVisible = false;
            ResertifikasiPkh.IsVisible = false;
            MapData.IsVisible = true;
        }
        /// <summary>
        /// Rebuilds filtered_prelist_survey from the full prelist_survey on each call, so earlier
        /// filters are never stacked.
        /// </summary>
        private void FilterData(object sender, EventArgs e)
        {
            // The filter and each compared field are uppercased, which makes the match
            // case-insensitive.
            string filter_string = filter_string_text.Text.ToUpper();
            if (filter_string == "")
            {
                // The second OrderBy re-sorts the whole list, but OrderBy is stable, so address
                // order remains within each survey status. For example, rows (A,1), (B,0), (C,0)
                // become B, C, A.
                filtered_prelist_survey = prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
            }
            else
            {
                // A row is kept when any of the four fields contains the filter. The result is
                // ordered only by survey status, so rows keep their prelist order within each
                // status.
                filtered_prelist_survey = prelist_survey.Where(f => f.nik.ToUpper().Contains(filter_string) || f.nama.ToUpper().Contains(filter_string) || f.nama_prioritas.ToUpper().Contains(filter_string) || f.alamat_lengkap.ToUpper().Contains(filter_string)).OrderBy(f => f.sudah_disurvey).ToList();
            }
            // The status dropdown item also makes a JSON round trip; its value -1 skips the status
            // filter, and any other value keeps only rows with that exact sudah_disurvey.
            appglobal.m_sudah_disurvey TempSudahDisurvey = (appglobal.m_sudah_disurvey)JsonConvert.DeserializeObject<appglobal.m_sudah_disurvey>(JsonConvert.SerializeObject(SudahDisurveyDropdown.SelectedItem));
            int sudah_disurvey_status = TempSudahDisurvey.value_sudah_disurvey;
            if (sudah_disurvey_status != -1)
            {
                filtered_prelist_survey = filtered_prelist_survey.Where(f => f.sudah_disurvey == sudah_disurvey_status).ToList();
            }
            // projectList redraws the list from filtered_prelist_survey.
            this.projectList();
        }
        /// <summary>
        /// Re-sorts the current filtered list, so any active text or status filter is kept.
        /// </summary>
        private async void SortList(object sender, EventArgs e)
        {
            // Cancelling returns "Batal" (or null when dismissed), which matches no branch, so the
            // list stays as it is.
            string chosen = await DisplayActionSheet("Pilih Urutan Data", "Batal", null, "NIK", "Nama", "Alamat");
            if (chosen == "NIK")
            {
                // As in FilterData, the stable second OrderBy groups rows by survey status and
                // keeps the chosen key's order within each group.
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.nik).OrderBy(f => f.sudah_disurvey).ToList();
                this.projectList();
            }
            else if (chosen == "Nama")
            {
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.nama).OrderBy(f => f.sudah_disurvey).ToList();
                this.projectList();
            }
            else if (chosen == "Alamat")
            {
                filtered_prelist_survey = filtered_prelist_survey.OrderBy(f => f.alamat_lengkap).OrderBy(f => f.sudah_disurvey).ToList();
                this.projectList();
            }
        }
        /// <summary>
        /// Captures the invitation photo and stores its cache path in path_foto_undangan for the
        /// uji petik save. It returns true once the instruction alert has been shown, whatever the
        /// camera outcome.
        /// </summary>
        private async Task<bool> GetFotoUndangan()
        {
            bool process_status = false;
            try
            {
                await DisplayAlert("Petunjuk", "Ambil foto undangan penyaluran bansos secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto tidak boleh tertutup teks apapun.", "Ok");
                try
                {
                    // MediaPicker capture is started on the main thread. A null result means the
                    // user took no photo, and the path field keeps its earlier value.
                    var photo = await Device.InvokeOnMainThreadAsync(async () => await MediaPicker.CapturePhotoAsync());
                    if (photo != null)
                    {
                        // The cached file path is kept for SimpanData and is also used for the
                        // on-screen preview.
                        path_foto_undangan = await appglobal.ImageHandler.SavePhotoToCacheAsync(photo);
                        Console.WriteLine($"CapturePhotoAsync COMPLETED: " + path_foto_undangan);
                        appglobal.AppGlobal.console_log("path_foto_undangan", path_foto_undangan);
                        ImageSource imgSourceTmp = ImageSource.FromFile(path_foto_undangan);
                        ImgFotoUndangan.Source = imgSourceTmp;
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
                }
                catch (PermissionException pEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                // Reached after any inner outcome, because the inner catches handle capture
                // errors. Only an exception outside that block, such as from the first alert,
                // leaves the result false.
                process_status = true;
            }
            catch (Exception e)
            {

            }
            return process_status;
        }
        /// <summary>
        /// Same capture flow as GetFotoUndangan, but the path goes to
        /// path_foto_ktp_dan_kartu_bansos, which the kartu save sends.
        /// </summary>
        private async Task<bool> GetFotoDistribusiKartu()
        {
            bool process_status = false;
            try
            {
                await DisplayAlert("Petunjuk", "Ambil foto KTP + Kartu Bansos secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto tidak boleh tertutup teks apapun.", "Ok");
                try
                {
                    var photo = await Device.InvokeOnMainThreadAsync(async () => await MediaPicker.CapturePhotoAsync());
                    if (photo != null)
                    {
                        path_foto_ktp_dan_kartu_bansos = await appglobal.ImageHandler.SavePhotoToCacheAsync(photo);
                        Console.WriteLine($"CapturePhotoAsync COMPLETED: " + path_foto_ktp_dan_kartu_bansos);
                        appglobal.AppGlobal.console_log("path_foto_ktp_dan_kartu_bansos", path_foto_ktp_dan_kartu_bansos);
                        ImageSource imgSourceTmp = ImageSource.FromFile(path_foto_ktp_dan_kartu_bansos);
                        ImgFotoDistribusiKartu.Source = imgSourceTmp;
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
                }
                catch (PermissionException pEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                process_status = true;
            }
            catch (Exception e)
            {

            }
            return process_status;
        }
        /// <summary>
        /// Captures the house photo into path_foto_survey and then, whether or not the photo
        /// succeeded, asks for a fresh GPS fix to fill the coordinate boxes that SimpanData
        /// requires.
        /// </summary>
        private async Task<bool> GetFotoDanKoordinatRumah()
        {
            bool process_status = false;
            try
            {
                await DisplayAlert("Petunjuk", "Ambil foto rumah tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Gambar rumah tidak boleh tertutup teks apapun.", "Ok");
                #region PHOTO
                try
                {
                    var photo = await Device.InvokeOnMainThreadAsync(async () => await MediaPicker.CapturePhotoAsync());
                    if (photo != null)
                    {
                        path_foto_survey = await appglobal.ImageHandler.SavePhotoToCacheAsync(photo);
                        Console.WriteLine($"CapturePhotoAsync COMPLETED: " + path_foto_survey);
                        appglobal.AppGlobal.console_log("path_foto_survey", path_foto_survey);
                        ImageSource imgSourceTmp = ImageSource.FromFile(path_foto_survey);
                        ImgFotoRumah.Source = imgSourceTmp;
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
                }
                catch (PermissionException pEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                #endregion

                #region LOCATION
                try
                {
                    // location starts as null, so each call takes the realtime request branch
                    // below.
                    Location location = null;
                    if (location == null)
                    {
                        keteranganKoordinat.Text = "Data GPS Kosong!";
                        await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");
                        // Asks for the best accuracy with a 15-second timeout. The token source is
                        // never cancelled here, so only the timeout bounds the wait.
                        var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(15));
                        var cts = new CancellationTokenSource();
                        location = await Geolocation.GetLocationAsync(request, cts.Token);
                        // A null fix leaves the latitude and longitude boxes unchanged, so any
                        // coordinates from an earlier call remain.
                        if (location == null)
                        {
                            await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
                        }
                        else if (location != null)
                        {
                            keteranganKoordinat.Text = "Data GPS Berhasil Diambil! (Akurasi " + appglobal.DataHandling.pembulatan2Digit(location.Accuracy.Value) + " meter)";
                            // The en-US culture makes the decimal separator a period on any device
                            // locale, for example "-6.2" instead of "-6,2".
                            latitude.Text = location.Latitude.ToString(new CultureInfo("en-US"));
                            longitude.Text = location.Longitude.ToString(new CultureInfo("en-US"));
                        }
                    }
                    else if (location != null)
                    {
                        keteranganKoordinat.Text = "Data GPS Berhasil Diambil!";
                        latitude.Text = location.Latitude.ToString(new CultureInfo("en-US"));
                        longitude.Text = location.Longitude.ToString(new CultureInfo("en-US"));
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
                }
                catch (FeatureNotEnabledException fneEx)
                {
                    await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
                }
                catch (PermissionException pEx)
                {
                    await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                #endregion
                // As in the other photo helpers, this is set even when the photo or the location
                // step failed.
                process_status = true;
            }
            catch (Exception e)
            {

            }
            return process_status;
        }
        /// <summary>
        /// Shows the manual job box only for job id 89, the case in which SimpanData sends the
        /// typed text. With no selection, visibility is left as it is.
        /// </summary>
        private void CheckPekerjaan(object sender, EventArgs e)
        {
            if (PekerjaanDropDown.SelectedItem != null)
            {
                appglobal.master_pekerjaan_utama TempMasterPekerjaanUtama = JsonConvert.DeserializeObject<appglobal.master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));
                int id_pekerjaan_utama_choosen = TempMasterPekerjaanUtama.id_pekerjaan_utama;
                if (id_pekerjaan_utama_choosen == 89)
                {
                    IsiManualPekerjaanTarget.IsVisible = true;
                }
                else
                {
                    IsiManualPekerjaanTarget.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Amount input appears only for answer id 1. Any other id hides it and resets it to "0" so
        /// the save converts a zero, not an old amount.
        /// </summary>
        private void MenerimaBantuanCek(object sender, EventArgs e)
        {
            appglobal.m_is_menerima_bantuan IsMenerimaBantuanChoosen = (appglobal.m_is_menerima_bantuan)IsMenerimaBantuanDropdown.SelectedItem;
            if (IsMenerimaBantuanChoosen.id_m_is_menerima_bantuan == 1)
            {
                NominalDiterimaLabel.IsVisible = true;
                NominalDiterimaText.IsVisible = true;
            }
            else
            {
                NominalDiterimaLabel.IsVisible = false;
                NominalDiterimaText.IsVisible = false;
                NominalDiterimaText.Text = "0";
            }
        }
        private void DirupakanSembakoCek(object sender, EventArgs e)
        {
            appglobal.m_is_dirupakan_sembako IsDirupakanSembakoChoosen = (appglobal.m_is_dirupakan_sembako)IsDirupakanSembakoDropdown.SelectedItem;
            // Ids 1 and 2 both show the groceries amount; any other id hides it and resets it to
            // "0".
            if (IsDirupakanSembakoChoosen.id_m_is_dirupakan_sembako == 1 || IsDirupakanSembakoChoosen.id_m_is_dirupakan_sembako == 2)
            {
                NominalSembakoLabel.IsVisible = true;
                NominalSembakoText.IsVisible = true;
            }
            else
            {
                NominalSembakoLabel.IsVisible = false;
                NominalSembakoText.IsVisible = false;
                NominalSembakoText.Text = "0";
            }
        }
        /// <summary>
        /// Deduction amount is shown only for id 1; any other id hides it and resets it to "0".
        /// </summary>
        private void PotonganCek(object sender, EventArgs e)
        {
            appglobal.m_is_ada_potongan IsAdaPotonganChoosen = (appglobal.m_is_ada_potongan)IsAdaPotonganDropdown.SelectedItem;
            if (IsAdaPotonganChoosen.id_m_is_ada_potongan == 1)
            {
                NominalPotonganLabel.IsVisible = true;
                NominalPotonganText.IsVisible = true;
            }
            else
            {
                NominalPotonganLabel.IsVisible = false;
                NominalPotonganText.IsVisible = false;
                NominalPotonganText.Text = "0";
            }
        }
        /// <summary>
        /// Button handler; the bool result of GetFotoUndangan is not used.
        /// </summary>
        private async void AmbilFotoUndangan(object sender, EventArgs e)
        {
            await GetFotoUndangan();
        }
        /// <summary>
        /// Id 0 shows the instruction label, hides the photo controls and clears both the preview
        /// and path_foto_ktp_dan_kartu_bansos, so the kartu save then sends a null path. Any other
        /// id shows the photo controls again but does not take a photo.
        /// </summary>
        private void BuktiDistribusiKartuCek(object sender, EventArgs e)
        {
            appglobal.m_is_mendapatkan_kartu isMendapatkantBansosChoosen = (appglobal.m_is_mendapatkan_kartu)IsMendapatkanKartuDropdown.SelectedItem;
            if (isMendapatkantBansosChoosen.id_m_is_mendapatkan_kartu == 0)
            {
                LblInstruksiUntukPendamping.IsVisible = true;
                LblFotoDistribusiKartu.IsVisible = false;
                AmbilUlangFotoDistribusiKartu.IsVisible = false;
                ImgFotoDistribusiKartu.IsVisible = false;
                ImgFotoDistribusiKartu.Source = null;
                path_foto_ktp_dan_kartu_bansos = null;
            }
            else
            {
                LblInstruksiUntukPendamping.IsVisible = false;
                LblFotoDistribusiKartu.IsVisible = true;
                AmbilUlangFotoDistribusiKartu.IsVisible = true;
                ImgFotoDistribusiKartu.IsVisible = true;
            }
        }
        /// <summary>
        /// Button handler for retaking the card photo; the bool result is not used.
        /// </summary>
        private async void AmbilFotoDistribusiKartu(object sender, EventArgs e)
        {
            await GetFotoDistribusiKartu();
        }
    }
}
