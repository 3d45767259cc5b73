/*
 * Collects every field of the add-PPKS form, checks the required photo and coordinate inputs, and
 * submits the record to the backend through one of five PpksApiHandler save calls, chosen by the
 * page's category field. SimpanData reads page state that is set elsewhere in the partial class,
 * such as category, diijinkan_foto, dtks_existing, jawaban_kuesioner, the path_foto_* fields and
 * backend_mode, together with the on-page controls. Missing individual or residence coordinates
 * are filled from the guardian KTP coordinates for "Anak", or from the device's last known
 * location for other categories. After a successful save, a record with dtks_existing set is also
 * sent to GeotagApiHandler.insertPpks, and then the page is popped. On failure the backend message
 * is mapped to an alert and the form is shown again.
 */
using appglobal;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Globalization;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
	{
        /// <summary>
        /// Click handler for saving. It runs the validation chain, then a confirmation dialog, then
        /// gathers values into locals before awaiting one save call. Because it is async void, the
        /// caller cannot await it or catch its exceptions, for example one thrown when a dropdown
        /// below has no selection.
        /// </summary>
        private async void SimpanData(object sender, EventArgs e)
        {
            // The checks run in this order and stop at the first failure, which shows one alert
            // and saves nothing. Every check also requires diijinkan_foto to be true, so when it
            // is false all checks are skipped and the flow goes straight to confirmation.
            if (img_tempat_tinggal.Source == null && diijinkan_foto == true)
            {
                await this.DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
            }
            else if ((this.latitude_tempat_tinggal.Text == "" || this.longitude_tempat_tinggal.Text == "") && diijinkan_foto == true)
            {
                await this.DisplayAlert("Peringatan", "Koordinat Tempat Tinggal belum terisi!", "Ok");
            }
            else if (img_kk.Source == null && diijinkan_foto == true && category == "Lansia")
            {
                // The KK photo and its coordinates are required only for the "Lansia" category;
                // other categories may leave them empty.
                await this.DisplayAlert("Peringatan", "Foto KK belum terisi!, Silahkan lengkapi foto KK untuk menyimpan", "Ok");
            }
            else if ((this.latitude_kk.Text == "" || this.longitude_kk.Text == "") && diijinkan_foto == true && category == "Lansia")
            {
                await this.DisplayAlert("Peringatan", "Koordinat Foto KK belum terisi!", "Ok");
            }
            else
            {
                // The two-button DisplayAlert returns true for "Ya" and false for "Tidak".
                // Choosing "Tidak" leaves the form as it is and sends nothing.
                var answer = await this.DisplayAlert("Peringatan", "Apakah Anda yakin bahwa data yang telah Anda masukkan sudah benar ?", "Ya", "Tidak");

                if (answer == true)
                {
                    // The loader replaces the DokumentasiLokasiPpks section while the save runs.
                    // Each failure path below turns both back so the user can correct and retry;
                    // success leaves them as they are because the page is popped.
                    loader.IsVisible = true;
                    DokumentasiLokasiPpks.IsVisible = false;
                    AppGlobal.console_log("state", "try to insert data");
                    // SelectedItem is serialized to JSON and deserialized as sikspadu_ref_data, so
                    // whatever object the picker holds is converted by matching property names.
                    // The shared dropdowns below use the same pattern. The category branches
                    // instead cast SelectedItem directly, which requires the item to be exactly
                    // that type.
                    int sikspadu_transaction_id = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
                    string lokasi_foto_tempat_tinggal = path_foto_tempat_tinggal;
                    string latitude_tempat_tinggal = this.latitude_tempat_tinggal.Text;
                    string longitude_tempat_tinggal = this.longitude_tempat_tinggal.Text;
                    // jawaban_kuesioner is read from index 1 upward and holds strings. The
                    // branches below treat the text "True" as a yes answer.
                    string ada_tempat_berteduh_tetap = jawaban_kuesioner[1];
                    string tinggal_bersama_anggota_keluarga_lainnya = jawaban_kuesioner[2];
                    // The answer at index 2 selects which answer is sent. If jawaban_kuesioner[2]
                    // is "True", the status comes from [3]; for "False" or any other text it comes
                    // from [4]. Only one of the two is ever sent.
                    string status_kepala_rumah_tangga_bekerja = (jawaban_kuesioner[2] == "True") ? jawaban_kuesioner[3] : jawaban_kuesioner[4];
                    string pernah_khawatir_makan_atau_pernah_tidak_makan = jawaban_kuesioner[5];
                    string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran = jawaban_kuesioner[6];
                    string ada_pengeluaran_pakaian_dalam_setahun = jawaban_kuesioner[7];
                    // The four housing-condition answers at indexes 8 to 11 are sent only when
                    // answer 1 is "True". Otherwise each one is forced to "False", whatever is
                    // stored at that index.
                    string sebagian_besar_lantai_terbuat_dari_tanah = (jawaban_kuesioner[1] == "True") ? jawaban_kuesioner[8] : "False";
                    string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu = (jawaban_kuesioner[1] == "True") ? jawaban_kuesioner[9] : "False";
                    string rumah_tangga_memiliki_fasilitas_buang_air_sendiri = (jawaban_kuesioner[1] == "True") ? jawaban_kuesioner[10] : "False";
                    string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik = (jawaban_kuesioner[1] == "True") ? jawaban_kuesioner[11] : "False";
                    // The KK and assistance photo paths are page fields set elsewhere. The
                    // assistance photo and its coordinates are not validated above and are sent as
                    // found, possibly empty.
                    string lokasi_foto_kk = path_foto_kk;
                    string latitude_kk = this.latitude_kk.Text;
                    string longitude_kk = this.longitude_kk.Text;
                    string lokasi_foto_bantuan = path_foto_bantuan;
                    string latitude_bantuan = this.latitude_bantuan.Text;
                    string longitude_bantuan = this.longitude_bantuan.Text;
                    // The four free-text descriptions are sent as typed, with no length or
                    // emptiness check.
                    string deskripsi_assessment = AssessmentText.Text;
                    string deskripsi_koordinasi = KoordinasiText.Text;
                    string deskripsi_intervensi = IntervensiText.Text;
                    string deskripsi_bantuan = BantuanText.Text;
                    // dtks_existing becomes 1 or 0 and is later passed as text through ToString,
                    // for example "1".
                    int flag_dtks = (dtks_existing == true) ? 1 : 0;
                    string nik = NikSearch.Text;
                    string no_kk = NokkText.Text;
                    string nama = NamaSearch.Text;
                    // ID_PEKERJAAN_UTAMA is used only for the free-text check below; the label in
                    // PEKERJAAN_UTAMA is what gets sent.
                    master_pekerjaan_utama PekerjaanJson = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));
                    int ID_PEKERJAAN_UTAMA = PekerjaanJson.id_pekerjaan_utama;
                    string PEKERJAAN_UTAMA = PekerjaanJson.pekerjaan_utama;
                    // When the selected job id equals 89, the dropdown label is replaced by
                    // whatever the user typed in PekerjaanUtamaTextBox. For any other id the
                    // dropdown label is sent.
                    if (ID_PEKERJAAN_UTAMA == 89)
                    {
                        PEKERJAAN_UTAMA = PekerjaanUtamaTextBox.Text;
                    }

                    // The current job uses the same lookup and id-89 override. Unlike the main job
                    // id, ID_PEKERJAAN_SEKARANG is also passed to GeotagApiHandler.insertPpks
                    // after a successful save.
                    master_pekerjaan_utama PekerjaanJsonSekarang = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanSekarangDropDown.SelectedItem));
                    int ID_PEKERJAAN_SEKARANG = PekerjaanJsonSekarang.id_pekerjaan_utama;
                    string PEKERJAAN_SEKARANG = PekerjaanJsonSekarang.pekerjaan_utama;
                    if (ID_PEKERJAAN_SEKARANG == 89)
                    {
                        PEKERJAAN_SEKARANG = PekerjaanUtamaSekarangTextBox.Text;
                    }

                    // alamat_sekarang goes to the category save call and, after success, to the
                    // geotag call as well.
                    string alamat_ktp = AlamatText.Text;
                    string alamat_sekarang = AlamatSekarangText.Text;
                    string tmp_lahir = TempatLahirText.Text;
                    // The birth date is formatted as day-month-year with a two-digit day and
                    // month, so 5 March 1990 becomes "05-03-1990".
                    string tgl_lahir = TanggalLahirDt.Date.ToString("dd-MM-yyyy");
                    string jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminDropDown.SelectedItem)).jenis_kelamin;
                    string status_perkawinan = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinDropDown.SelectedItem)).status_perkawinan;
                    string nama_gadis_ibu_kandung = NamaIbuKandungText.Text;
                    string id_wilayah = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanDropDown.SelectedItem)).id;

                    // SelectedIndices point into the page's m_jenis_ppks list of names. Each name
                    // is looked up in DataFeeder.m_jenis_ppks to get its numeric id, so every name
                    // shown in the picker must also exist there; otherwise FirstOrDefault yields
                    // null and reading id_jenis_ppks throws.
                    var selectedCategory = new List<int>();
                    foreach (var index_jenis_ppks in JenisPpksPicker.SelectedIndices)
                    {
                        selectedCategory.Add(DataFeeder.m_jenis_ppks.Where(f => f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks]).FirstOrDefault().id_jenis_ppks);
                    }

                    // The types are sent as a JSON array of ids. Picking two types with ids 3 and
                    // 7 gives "[3,7]", and no selection gives "[]".
                    string list_jenis_ppks = JsonConvert.SerializeObject(selectedCategory);

                    // Sub-types use the same name-to-id lookup, against
                    // DataFeeder.m_sub_jenis_ppks.
                    var selectedSubCategory = new List<int>();
                    foreach (var index_sub_jenis_ppks in SubJenisPpksPicker.SelectedIndices)
                    {
                        selectedSubCategory.Add(DataFeeder.m_sub_jenis_ppks.Where(f => f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks]).FirstOrDefault().id_sub_jenis_ppks);
                    }
                    string list_sub_jenis_ppks = JsonConvert.SerializeObject(selectedSubCategory);
                    // id_disabilitas is later sent as text through ToString.
                    int id_disabilitas = JsonConvert.DeserializeObject<m_jenis_disabilitas>(JsonConvert.SerializeObject(JenisDisabilitasDropDown.SelectedItem)).id_disabilitas;
                    // The individual and KTP photo paths and coordinates are read here. Only the
                    // individual coordinates get a fallback below; the KTP coordinates are sent as
                    // typed.
                    string lokasi_foto_individu = path_foto_individu;
                    string latitude_individu = this.latitude_individu.Text;
                    string longitude_individu = this.longitude_individu.Text;
                    string lokasi_foto_ktp = path_foto_ktp;
                    string latitude_ktp = this.latitude_ktp.Text;
                    string longitude_ktp = this.longitude_ktp.Text;

                    // The individual coordinates fall back when either text is empty. The "Anak"
                    // category copies the guardian KTP coordinates; any other category uses the
                    // device's last known location.
                    if (latitude_individu == "" || longitude_individu == "")
                    {
                        if (category == "Anak")
                        {
                            latitude_individu = this.latitude_ktp_wali.Text;
                            longitude_individu = this.longitude_ktp_wali.Text;
                        }
                        else
                        {
                            // GetLastKnownLocationAsync returns a cached fix without requesting a
                            // new one and can return null. In that case the user is warned, the
                            // form is restored, and the method returns before anything is sent.
                            var location = await Geolocation.GetLastKnownLocationAsync();
                            if (location == null)
                            {
                                await this.DisplayAlert("Peringatan", "Lokasi perangkat belum tersedia!", "Ok");
                                loader.IsVisible = false;
                                DokumentasiLokasiPpks.IsVisible = true;
                                return;
                            }
                            // Formatting with en-US keeps a dot as the decimal separator whatever
                            // the device locale, so -6.2 becomes "-6.2" rather than "-6,2".
                            latitude_individu = location.Latitude.ToString(new CultureInfo("en-US"));
                            longitude_individu = location.Longitude.ToString(new CultureInfo("en-US"));
                        }
                    }
                    // The residence coordinates use the same fallback. This can only happen when
                    // diijinkan_foto is false, because otherwise the validation above already
                    // required both values.
                    if (latitude_tempat_tinggal == "" || longitude_tempat_tinggal == "")
                    {
                        if (category == "Anak")
                        {
                            latitude_tempat_tinggal = this.latitude_ktp_wali.Text;
                            longitude_tempat_tinggal = this.longitude_ktp_wali.Text;
                        }
                        else
                        {
                            var location = await Geolocation.GetLastKnownLocationAsync();
                            latitude_tempat_tinggal = location.Latitude.ToString(new CultureInfo("en-US"));
                            longitude_tempat_tinggal = location.Longitude.ToString(new CultureInfo("en-US"));
                        }
                    }

                    // Booleans are sent as 1 or 0. pensurvey_menyatakan_miskin_int is 1 only when
                    // the "ya" option is checked.
                    int diijinkan_foto_int = (diijinkan_foto == true) ? 1 : 0;
                    int pensurvey_menyatakan_miskin_int = (pensurvey_menyatakan_miskin_ya.IsChecked == true) ? 1 : 0;
                    string catatan_pensurvey = CatatanPensurveyText.Text;

                    // Starts as an empty response and is replaced by whichever category call runs.
                    // Its status and message decide the outcome below.
                    AppResponseMessage insertPpks = new AppResponseMessage();

                    // Each named category calls its own PpksApiHandler method. All of these calls
                    // receive the same shared fields in the same order, then the category-specific
                    // values, and finally backend_mode.
                    if (category == "Anak")
                    {
                        // This branch casts dropdowns directly, so each must hold a selection of
                        // the expected model type before saving.
                        string jenjang_pendidikan = ((m_jenjang_pendidikan)TingkatPendidikanDropDown.SelectedItem).jenjang_pendidikan;
                        string nama_ayah = NamaAyahText.Text;
                        string nik_ayah = NikAyahText.Text;
                        string nama_ibu = NamaIbuText.Text;
                        string nik_ibu = NikIbuText.Text;
                        string status_orang_tua = ((m_status_orang_tua)StatusOrangTuaDropDown.SelectedItem).status_orang_tua;
                        string kepemilikan_akta = ((m_kepemilikan_akta)KepemilikanAktaKelahiranDropDown.SelectedItem).kepemilikan_akta;
                        string bantuan_pernah_diterima = ((m_bantuan_pernah_diterima)BantuanYangPernahDiterimaDropDown.SelectedItem).bantuan_pernah_diterima;
                        string keterangan_bantuan = KeteranganBantuanText.Text;
                        string keberadaan_anak = ((m_keberadaan_anak)KeberadaanAnakDropDown.SelectedItem).keberadaan_anak;
                        string mendapatkan_layanan_lembaga = ((m_mendapatkan_layanan_lembaga)MendapatkanLayananLembagaDropDown.SelectedItem).mendapatkan_layanan_lembaga;
                        // id_lks stays Guid.Empty unless the answer to receiving institutional
                        // service is "Ya". In that case the chosen LKS id is sent.
                        Guid id_lks = Guid.Empty;
                        if (mendapatkan_layanan_lembaga == "Ya")
                        {
                            id_lks = ((lembaga_simple)LksAnakDropDown.SelectedItem).id_lembaga;
                        }
                        string keterangan_tempat_tinggal = KeteranganTempatTinggalAnakText.Text;

                        var selectedKebutuhanAnak = new List<string>();
                        // A hidden picker contributes "[]". When the picker is visible, each
                        // selected name is matched in DataFeeder.m_kebutuhan_anak and the matching
                        // names, not ids, are sent as a JSON string array.
                        string kebutuhan_anak = "[]";
                        if (KebutuhanAnakPicker.IsVisible)
                        {
                            foreach (var index_kebutuhan_anak in KebutuhanAnakPicker.SelectedIndices)
                            {
                                selectedKebutuhanAnak.Add(DataFeeder.m_kebutuhan_anak.Where(f => f.kebutuhan_anak == m_kebutuhan_anak[index_kebutuhan_anak]).FirstOrDefault().kebutuhan_anak);
                            }
                            kebutuhan_anak = JsonConvert.SerializeObject(selectedKebutuhanAnak);
                        }

                        string rekomendasi = RekomendasiText.Text;
                        // kategori_lokasi_han stays an empty string unless its dropdown is
                        // visible.
                        string kategori_lokasi_han = "";
                        if (SpotLokasiHANDropDown.IsVisible)
                        {
                            kategori_lokasi_han = ((m_kategori_lokasi_han)SpotLokasiHANDropDown.SelectedItem).kategori_lokasi_han;
                        }
                        string nik_wali = NikWaliText.Text;
                        string nokk_wali = NokkWaliText.Text;
                        string nama_wali = NamaWaliText.Text;
                        // The guardian values below come from a separate set of controls and are
                        // all passed to the Anak save call.
                        string id_wilayah_wali = ((m_kelurahan)KelurahanWaliDropDown.SelectedItem).id;
                        string alamat_ktp_wali = AlamatWaliText.Text;
                        string jenis_kelamin_wali = ((m_jenis_kelamin)JenisKelaminWaliDropDown.SelectedItem).jenis_kelamin;
                        string status_perkawinan_wali = ((m_status_perkawinan)StatusKawinWaliDropDown.SelectedItem).status_perkawinan;
                        string tmp_lahir_wali = TempatLahirWaliText.Text;
                        string tgl_lahir_wali = TanggalLahirWaliDt.Date.ToString("dd-MM-yyyy");
                        string nama_gadis_ibu_kandung_wali = NamaIbuWaliText.Text;
                        // The guardian job dropdown is cast directly, not converted through JSON
                        // like the individual's job dropdowns.
                        master_pekerjaan_utama PekerjaanSekarang = (master_pekerjaan_utama)PekerjaanWaliDropDown.SelectedItem;
                        int id_pekerjaan_utama_wali = PekerjaanSekarang.id_pekerjaan_utama;
                        string pekerjaan_utama_wali = PekerjaanSekarang.pekerjaan_utama;
                        // The guardian's job uses the same id-89 free-text override as the
                        // individual's job.
                        if (id_pekerjaan_utama_wali == 89)
                        {
                            pekerjaan_utama_wali = PekerjaanUtamaWaliTextBox.Text;
                        }
                        string nomor_telepon_wali = NomorTeleponWaliText.Text;

                        // path_foto_ktp_wali and the three evidence photo paths at the end of the
                        // call are page fields set elsewhere and are passed through unchanged.
                        string lokasi_foto_ktp_wali = path_foto_ktp_wali;
                        string latitude_ktp_wali = this.latitude_ktp_wali.Text;
                        string longitude_ktp_wali = this.longitude_ktp_wali.Text;
                        string hubungan_wali = ((m_hubungan_wali)HubunganWaliDropDown.SelectedItem).hubungan_wali;

                        insertPpks = await PpksApiHandler.savePpksAssessmentAnakUtama(sikspadu_transaction_table, sikspadu_transaction_id.ToString(),
                        lokasi_foto_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal,
                        ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                        status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                        pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                        sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                        rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                        penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                        lokasi_foto_kk, latitude_kk, longitude_kk, lokasi_foto_bantuan, latitude_bantuan, longitude_bantuan,
                        deskripsi_assessment, deskripsi_koordinasi, deskripsi_intervensi, deskripsi_bantuan, flag_dtks.ToString(),
                        nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung,
                        id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(),
                        lokasi_foto_individu, latitude_individu, longitude_individu,
                        lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, diijinkan_foto_int, pensurvey_menyatakan_miskin_int, catatan_pensurvey,
                       jenjang_pendidikan, nama_ayah, nik_ayah, nama_ibu, nik_ibu, status_orang_tua, kepemilikan_akta, bantuan_pernah_diterima, keterangan_bantuan,
                         keberadaan_anak, mendapatkan_layanan_lembaga, id_lks, keterangan_tempat_tinggal, kebutuhan_anak, rekomendasi, kategori_lokasi_han,
                         nik_wali, nokk_wali, nama_wali, id_wilayah_wali, alamat_ktp_wali, jenis_kelamin_wali, status_perkawinan_wali, tmp_lahir_wali,
                         tgl_lahir_wali, nama_gadis_ibu_kandung_wali, id_pekerjaan_utama_wali, pekerjaan_utama_wali, nomor_telepon_wali,
                         lokasi_foto_ktp_wali, latitude_ktp_wali, longitude_ktp_wali, hubungan_wali,
                         path_foto_bukti_meninggal_ayah, path_foto_bukti_meninggal_ibu, path_foto_bukti_ortu_tidak_ditemukan,
                        backend_mode);
                    }
                    else if (category == "Difabel")
                    {
                        // The Difabel category adds only home ownership and residence type to the
                        // shared fields.
                        string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalDifabelDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                        string tempat_tinggal_difabel = ((m_tempat_tinggal_difabel)TempatTinggalDifabelDropDown.SelectedItem).tempat_tinggal_difabel;

                        insertPpks = await PpksApiHandler.savePpksAssessmentDifabelUtama(sikspadu_transaction_table, sikspadu_transaction_id.ToString(),
                        lokasi_foto_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal,
                        ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                        status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                        pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                        sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                        rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                        penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                        lokasi_foto_kk, latitude_kk, longitude_kk, lokasi_foto_bantuan, latitude_bantuan, longitude_bantuan,
                        deskripsi_assessment, deskripsi_koordinasi, deskripsi_intervensi, deskripsi_bantuan, flag_dtks.ToString(),
                        nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung,
                        id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(),
                        lokasi_foto_individu, latitude_individu, longitude_individu,
                        lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, diijinkan_foto_int, pensurvey_menyatakan_miskin_int, catatan_pensurvey,
                        kepemilikan_tempat_tinggal, tempat_tinggal_difabel,
                        backend_mode);
                    }
                    else if (category == "Lansia")
                    {
                        // The Lansia category reads its own dropdowns, separate from other
                        // categories' controls even where the model type is shared, such as
                        // m_bantuan_pernah_diterima.
                        string bantuan_pernah_diterima = ((m_bantuan_pernah_diterima)BantuanYangPernahDiterimaLansiaDropDown.SelectedItem).bantuan_pernah_diterima;
                        string struktur_kartu_keluarga = ((m_struktur_kartu_keluarga)StrukturKartuKeluargaDropDown.SelectedItem).struktur_kartu_keluarga;
                        string ibu_kandung = NamaIbuLansiaText.Text;
                        string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                        string kondisi_tempat_tinggal = ((m_kondisi_tempat_tinggal)KondisiTempatTinggalDropDown.SelectedItem).kondisi_tempat_tinggal;
                        string tempat_tinggal_lansia = ((m_tempat_tinggal_lansia)TempatTinggalLansiaDropDown.SelectedItem).tempat_tinggal_lansia;
                        string keterangan_tempat_tinggal = KeteranganTempatTinggalLansiaText.Text;
                        string kemampuan_aktivitas_sehari_hari = ((m_kemampuan_aktivitas)KemampuanAktivitasSehariHariDropDown.SelectedItem).kemampuan_aktivitas;
                        string kemampuan_aktivitas_instrumental_sehari_hari = ((m_kemampuan_aktivitas)KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedItem).kemampuan_aktivitas;
                        // nama_ibu_kandung reads the same entry as the shared
                        // nama_gadis_ibu_kandung, so that value reaches the Lansia call twice.
                        // ibu_kandung comes from the separate Lansia field.
                        string nama_ibu_kandung = NamaIbuKandungText.Text;

                        var selectedPenyakitAtauMasalahLansia = new List<string>();
                        string penyakit_atau_masalah_lansia = "[]";
                        if (MasalahYgDialamiLansiaPicker.IsVisible)
                        {
                            foreach (var index_penyakit_atau_masalah_lansia in MasalahYgDialamiLansiaPicker.SelectedIndices)
                            {
                                // Problems are matched against the page's
                                // list_masalah_yg_dialami_lansia, not a DataFeeder list. Names are
                                // sent, and a hidden picker sends "[]".
                                selectedPenyakitAtauMasalahLansia.Add(list_masalah_yg_dialami_lansia.Where(f => f.masalah_yg_dialami_lansia == m_masalah_yg_dialami_lansia[index_penyakit_atau_masalah_lansia]).FirstOrDefault().masalah_yg_dialami_lansia);
                            }
                            penyakit_atau_masalah_lansia = JsonConvert.SerializeObject(selectedPenyakitAtauMasalahLansia);
                        }

                        var selectedKebutuhan = new List<string>();
                        string kebutuhan = "[]";
                        if (KebutuhanLansiaPicker.IsVisible)
                        {
                            foreach (var index_kebutuhan_lansia in KebutuhanLansiaPicker.SelectedIndices)
                            {
                                // Needs are matched through DataFeeder.m_kebutuhan_lansia in the
                                // same way and sent as names.
                                selectedKebutuhan.Add(DataFeeder.m_kebutuhan_lansia.Where(f => f.kebutuhan_lansia == m_kebutuhan_lansia[index_kebutuhan_lansia]).FirstOrDefault().kebutuhan_lansia);
                            }

                            kebutuhan = JsonConvert.SerializeObject(selectedKebutuhan);
                        }

                        insertPpks = await PpksApiHandler.savePpksAssessmentLansiaUtama(sikspadu_transaction_table, sikspadu_transaction_id.ToString(),
                        lokasi_foto_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal,
                        ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                        status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                        pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                        sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                        rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                        penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                        lokasi_foto_kk, latitude_kk, longitude_kk, lokasi_foto_bantuan, latitude_bantuan, longitude_bantuan,
                        deskripsi_assessment, deskripsi_koordinasi, deskripsi_intervensi, deskripsi_bantuan, flag_dtks.ToString(),
                        nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung,
                        id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(),
                        lokasi_foto_individu, latitude_individu, longitude_individu,
                        lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, diijinkan_foto_int, pensurvey_menyatakan_miskin_int, catatan_pensurvey,
                        bantuan_pernah_diterima, struktur_kartu_keluarga, ibu_kandung, kepemilikan_tempat_tinggal, kondisi_tempat_tinggal,
                        tempat_tinggal_lansia, keterangan_tempat_tinggal, kemampuan_aktivitas_sehari_hari, kemampuan_aktivitas_instrumental_sehari_hari,
                        nama_ibu_kandung, penyakit_atau_masalah_lansia, kebutuhan,
                        backend_mode);
                    }
                    else if (category == "TPPO-PMIB")
                    {
                        // TPPO-PMIB numbers typed as text are converted with the DataHandling
                        // helpers: counts become int and money amounts become long.
                        string paspor_atau_splp = NomorPaporAtauSplpText.Text;
                        string jenjang_pendidikan = ((m_jenjang_pendidikan)TingkatPendidikanTppoPmibDropDown.SelectedItem).jenjang_pendidikan;
                        int jumlah_tanggungan_keluarga = DataHandling.cleanUpFormatInt(JumlahTanggunganKeluargaText.Text);
                        // The placement country is sent by its m_negara_id, not its name.
                        string negara_penempatan = ((m_negara)NegaraPenempatanBekerjaDropDown.SelectedItem).m_negara_id;
                        int lama_bekerja_bulan = DataHandling.cleanUpFormatInt(LamaBekerjaDalamBulanText.Text);
                        long penghasilan_perbulan = DataHandling.cleanUpFormatLong(PenghasilanPerBulandiLuarNegeriText.Text);
                        long penghasilan_sekarang = DataHandling.cleanUpFormatLong(PenghasilanPerBulanSaatIniText.Text);
                        // id_hub_kepala_keluarga is sent as the numeric id of the selected
                        // relationship.
                        int id_hub_kepala_keluarga = ((m_hubungan_kepala_keluarga)StatusHubungandalamKeluargaDropDown.SelectedItem).id_hub_kepala_keluarga;
                        string bantuan_pernah_diterima = ((m_bantuan_pernah_diterima)BantuanYangPernahDiterimaTppoPmibDropDown.SelectedItem).bantuan_pernah_diterima;

                        string kondisi_fisik = ((m_kondisi_fisik)KondisiFisikDropDown.SelectedItem).kondisi_fisik;
                        string kondisi_psikologis = ((m_kondisi_psikologis)KondisiPsikologisDropDown.SelectedItem).kondisi_psikologis;
                        string kondisi_ekonomi = ((m_kondisi_ekonomi)KondisiEkonomiDropDown.SelectedItem).kondisi_ekonomi;
                        long jumlah_hutang = DataHandling.cleanUpFormatLong(JumlahHutangText.Text);
                        string kondisi_pendidikan = ((m_kondisi_pendidikan)KondisiPendidikanDropDown.SelectedItem).kondisi_pendidikan;
                        string alasan_bekerja_di_luar_negeri = ((m_alasan_bekerja_di_luar_negeri)AlasanBekerjadiLuarNegeriDropDown.SelectedItem).alasan_bekerja_di_luar_negeri;

                        // These multi-select pickers index straight into the page's model lists
                        // without a name lookup, so each picker's items must be in the same order
                        // as its backing list. Every picker here is read whether visible or not,
                        // and an empty selection gives "[]".
                        var selectedKondisiRentan = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in KondisiRentanPicker.SelectedIndices)
                        {
                            selectedKondisiRentan.Add(m_kondisi_rentan_tppo_pmib[index_penyakit_atau_masalah_lansia].kondisi_rentan_tppo_pmib);
                        }
                        string kondisi_rentan = JsonConvert.SerializeObject(selectedKondisiRentan);

                        var selectedEksploitasiKetenagakerjaan = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in EksploitasiKetenagakerjaanPicker.SelectedIndices)
                        {
                            selectedEksploitasiKetenagakerjaan.Add(m_eksploitasi_ketenagakerjaan_tppo_pmib[index_penyakit_atau_masalah_lansia].eksploitasi_ketenagakerjaan_tppo_pmib);
                        }
                        string eksploitasi_ketenagakerjaan = JsonConvert.SerializeObject(selectedEksploitasiKetenagakerjaan);

                        var selectedEksploitasiPenyiksaan = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in EksploitasiPenyiksaanPicker.SelectedIndices)
                        {
                            selectedEksploitasiPenyiksaan.Add(m_eksploitasi_penyiksaan_tppo_pmib[index_penyakit_atau_masalah_lansia].eksploitasi_penyiksaan_tppo_pmib);
                        }
                        string eksploitasi_penyiksaan = JsonConvert.SerializeObject(selectedEksploitasiPenyiksaan);

                        var selectedEksploitasiTindakPidana = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in EksploitasiTindakPidanaPicker.SelectedIndices)
                        {
                            selectedEksploitasiTindakPidana.Add(m_eksploitasi_tindak_pidana_tppo_pmib[index_penyakit_atau_masalah_lansia].eksploitasi_tindak_pidana_tppo_pmib);
                        }
                        string eksploitasi_tindak_pidana = JsonConvert.SerializeObject(selectedEksploitasiTindakPidana);

                        string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalTppoPmibDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                        string kondisi_tempat_tinggal = ((m_kondisi_tempat_tinggal)KondisiTempatTinggalTppoPmibDropDown.SelectedItem).kondisi_tempat_tinggal;

                        // Skills, existing ventures and potential ventures all index into the same
                        // m_wirausaha list, so all three pickers must follow that list's order.
                        var selectedKeterampilanyangDimiliki = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in KeterampilanyangDimilikiPicker.SelectedIndices)
                        {
                            selectedKeterampilanyangDimiliki.Add(m_wirausaha[index_penyakit_atau_masalah_lansia].wirausaha);
                        }
                        string keterampilanyangdimiliki = JsonConvert.SerializeObject(selectedKeterampilanyangDimiliki);

                        // The yes/no dropdown becomes a bool that is true only for the exact text
                        // "Ya".
                        bool ada_rintisan_usaha_yang_telah_dimiliki = (((m_ada_rintisan_usaha_yang_telah_dimiliki)AdaRintisanUsahayangTelahDimilikiDropDown.SelectedItem).ada_rintisan_usaha_yang_telah_dimiliki == "Ya") ? true : false;

                        var selectedRintisanUsahayangTelahDimiliki = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in RintisanUsahayangTelahDimilikiPicker.SelectedIndices)
                        {
                            selectedRintisanUsahayangTelahDimiliki.Add(m_wirausaha[index_penyakit_atau_masalah_lansia].wirausaha);
                        }
                        string rintisan_usaha_yang_telah_dimiliki = JsonConvert.SerializeObject(selectedRintisanUsahayangTelahDimiliki);

                        var selectedPotensiWirausahaAtauBekerja = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in PotensiWirausahaAtauBekerjaPicker.SelectedIndices)
                        {
                            selectedPotensiWirausahaAtauBekerja.Add(m_wirausaha[index_penyakit_atau_masalah_lansia].wirausaha);
                        }
                        string potensi_wirausaha_atau_bekerja = JsonConvert.SerializeObject(selectedPotensiWirausahaAtauBekerja);

                        string minat_usaha_yang_ingin_di_geluti = ((m_wirausaha)MinatUsahayangInginDigelutiDropDown.SelectedItem).wirausaha;
                        // The estimated budget for the business potential is parsed as a long,
                        // like the other money fields.
                        long potensi_wirausaha_atau_bekerja_rab = DataHandling.cleanUpFormatLong(PerkiraanRABuntukPotensiWirausahaText.Text);

                        var selectedKebutuhanTppoPmib = new List<string>();
                        foreach (var index_penyakit_atau_masalah_lansia in KebutuhanTppoPmibPicker.SelectedIndices)
                        {
                            selectedKebutuhanTppoPmib.Add(m_bantuan_tppo_pmib[index_penyakit_atau_masalah_lansia].bantuan_tppo_pmib);
                        }
                        // Needs are sent as names taken from m_bantuan_tppo_pmib.
                        string kebutuhan_tppo_pmib = JsonConvert.SerializeObject(selectedKebutuhanTppoPmib);

                        insertPpks = await PpksApiHandler.savePpksAssessmentTppoPmibUtama(sikspadu_transaction_table, sikspadu_transaction_id.ToString(),
                        lokasi_foto_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal,
                        ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                        status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                        pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                        sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                        rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                        penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                        lokasi_foto_kk, latitude_kk, longitude_kk, lokasi_foto_bantuan, latitude_bantuan, longitude_bantuan,
                        deskripsi_assessment, deskripsi_koordinasi, deskripsi_intervensi, deskripsi_bantuan, flag_dtks.ToString(),
                        nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung,
                        id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(),
                        lokasi_foto_individu, latitude_individu, longitude_individu,
                        lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, diijinkan_foto_int, pensurvey_menyatakan_miskin_int, catatan_pensurvey,
                        paspor_atau_splp, jenjang_pendidikan, jumlah_tanggungan_keluarga, negara_penempatan, lama_bekerja_bulan,
                        penghasilan_perbulan, penghasilan_sekarang, id_hub_kepala_keluarga, bantuan_pernah_diterima,
                        kondisi_fisik, kondisi_psikologis, kondisi_ekonomi, jumlah_hutang, kondisi_pendidikan, alasan_bekerja_di_luar_negeri,
                        kondisi_rentan, eksploitasi_ketenagakerjaan, eksploitasi_penyiksaan, eksploitasi_tindak_pidana,
                        kepemilikan_tempat_tinggal, kondisi_tempat_tinggal,
                        keterampilanyangdimiliki, ada_rintisan_usaha_yang_telah_dimiliki, rintisan_usaha_yang_telah_dimiliki,
                        potensi_wirausaha_atau_bekerja, minat_usaha_yang_ingin_di_geluti, potensi_wirausaha_atau_bekerja_rab,
                        kebutuhan_tppo_pmib,
                        backend_mode);
                    }
                    else
                    {
                        // Used for any category value not matched above, including an empty one.
                        // It sends only the shared fields and backend_mode.
                        insertPpks = await PpksApiHandler.savePpksAssessment(sikspadu_transaction_table, sikspadu_transaction_id.ToString(),
                        lokasi_foto_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal,
                        ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                        status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                        pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                        sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                        rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                        penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                        lokasi_foto_kk, latitude_kk, longitude_kk, lokasi_foto_bantuan, latitude_bantuan, longitude_bantuan,
                        deskripsi_assessment, deskripsi_koordinasi, deskripsi_intervensi, deskripsi_bantuan, flag_dtks.ToString(),
                        nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung,
                        id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(),
                        lokasi_foto_individu, latitude_individu, longitude_individu,
                        lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, diijinkan_foto_int, pensurvey_menyatakan_miskin_int, catatan_pensurvey,
                        backend_mode);
                    }


                    // On success, and when dtks_existing is true, the record gets a second
                    // submission to the geotag API before the user is told the save worked.
                    if (insertPpks.status == true)
                    {
                        if (dtks_existing == true)
                        {
                            AppGlobal.console_log("state", "try display loader");
                            loader.IsVisible = true;

                            // Shows the loader again through displayLoader before the geotag
                            // submission.
                            displayLoader();

                            AppGlobal.console_log("state", "displayed loader");

                            string nama_surveyor = AppGlobal.get_user_name();

                            // This test reads the page entries, not the locals filled earlier.
                            // When the residence entries are blank, the fallback runs again and
                            // its result replaces the earlier local values; for non-"Anak"
                            // categories that is a second last-known-location read.
                            if (this.latitude_tempat_tinggal.Text == "" || this.longitude_tempat_tinggal.Text == "")
                            {
                                if (category == "Anak")
                                {
                                    latitude_tempat_tinggal = this.latitude_ktp_wali.Text;
                                    longitude_tempat_tinggal = this.longitude_ktp_wali.Text;
                                }
                                else
                                {
                                    var location = await Geolocation.GetLastKnownLocationAsync();
                                    latitude_tempat_tinggal = location.Latitude.ToString(new CultureInfo("en-US"));
                                    longitude_tempat_tinggal = location.Longitude.ToString(new CultureInfo("en-US"));
                                }
                            }
                            // Clears the shared path_foto_tempat_tinggal field when no residence
                            // photo is shown, so the geotag call receives an empty path. The field
                            // stays cleared afterwards.
                            if (img_tempat_tinggal.Source == null)
                            {
                                path_foto_tempat_tinggal = "";
                            }

                            AppGlobal.console_log("state", "try to insert data");

                            // Sends the NIK, residence coordinates and photo path, the processed
                            // questionnaire answers, and the current job id, label and address.
                            // Its return value is not inspected, and the success alert follows
                            // once it completes.
                            await GeotagApiHandler.insertPpks(nik, latitude_tempat_tinggal, longitude_tempat_tinggal, path_foto_tempat_tinggal,
                    ada_tempat_berteduh_tetap, tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja, pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran, ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah, sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
                    ID_PEKERJAAN_SEKARANG, PEKERJAAN_SEKARANG, alamat_sekarang, false);
                        }

                        // After the success alert, the page is popped from the navigation stack of
                        // Application.Current.MainPage.
                        await this.DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                        await Application.Current.MainPage.Navigation.PopAsync();
                    }
                    else
                    {
                        // Known backend messages map to specific alerts. Rate limiting and
                        // connection failure get their own texts, "Bukan anak lagi!" is shown as
                        // received, and any other message gets a generic failure alert.
                        if (insertPpks.message == "Excessive user access")
                        {
                            await this.DisplayAlert("Peringatan", "Akses terlalu sering, tunggu beberapa saat lagi.", "Ok");
                        }
                        else if (insertPpks.message == "Koneksi API Gagal!")
                        {
                            await this.DisplayAlert("Peringatan", "Koneksi gagal, periksa jaringan anda.", "Ok");
                        }
                        else if (insertPpks.message == "Bukan anak lagi!")
                        {
                            await this.DisplayAlert("Peringatan", insertPpks.message, "Ok");
                        }
                        else
                        {
                            await this.DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                        }
                        // Restores the form so the user can retry; the entered values and page
                        // state stay as they were.
                        loader.IsVisible = false;
                        DokumentasiLokasiPpks.IsVisible = true;
                    }

                }
            }
        }
    }
}
