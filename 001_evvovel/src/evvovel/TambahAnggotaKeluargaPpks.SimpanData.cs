/*
 * Saves a new family member for a social-welfare assessment. SimpanData checks the photo and
 * coordinates, reads the shared identity fields from the form, and fills in missing home
 * coordinates. It then calls the PpksApiHandler save method that matches the page's category field
 * and reports the result. While a save runs, the loader is shown and the DokumentasiPpks section
 * is hidden. The other methods switch which page sections are visible, and SearchPekerjaan narrows
 * the options in the main job dropdown.
 */
using appglobal;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {
        /// <summary>
        /// Runs the whole save in a fixed order: validate, show the loader, collect the shared
        /// fields, resolve coordinates, build the category-specific fields, send one request, then
        /// react to the response. It is async void, so any exception thrown after the loader
        /// appears is not returned to a caller and leaves the loader showing.
        /// </summary>
        private async void SimpanData(System.Object sender, System.EventArgs e)
        {
            //insert data
            if (img_individu.Source == null && diijinkan_foto == true)
            {
                await DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
                return;
            }

            // Empty coordinates block the save only when diijinkan_foto is true. Otherwise they
            // fall through to the fallback below, so that fallback only ever runs when
            // diijinkan_foto is false.
            if (latitude_individu.Text == "" || longitude_individu.Text == "")
            {
                if (diijinkan_foto == true)
                {
                    await DisplayAlert("Peringatan", "Koordinat Tempat Tinggal belum terisi!", "Ok");
                    return;
                }
            }

            // From here on, every path that ends the save without leaving the page (no location
            // found, or a failed response) sets these two flags back. On success they are left
            // alone because the page is popped.
            loader.IsVisible = true;
            DokumentasiPpks.IsVisible = false;

            AppGlobal.console_log("state", "try to insert data");
            AppGlobal.get_user_name();

            // The DTKS flag is sent as the string "1" or "0", built from dtks_existing.
            int flag_dtks;
            if (dtks_existing == true)
            {
                flag_dtks = 1;
            }
            else
            {
                flag_dtks = 0;
            }

            //individu
            string nik = NikText.Text;
            string no_kk = NokkText.Text;
            string nama = NamaPenerimaText.Text;

            // Serialising SelectedItem and deserialising it again turns whatever object the picker
            // holds into a master_pekerjaan_utama by matching JSON property names. The category
            // branches below cast SelectedItem directly, so their pickers must hold exactly the
            // cast type.
            master_pekerjaan_utama datapekerjaan = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));

            int id_pekerjaan_utama = datapekerjaan.id_pekerjaan_utama;
            string PEKERJAAN_UTAMA = datapekerjaan.pekerjaan_utama;
            // Id 89 takes its label from PekerjaanUtamaTextBox. For example, picking the id-89
            // entry and typing "X" sends "X" as PEKERJAAN_UTAMA. The id itself is not sent for
            // this person; only the guardian's job id is passed later.
            if (id_pekerjaan_utama == 89)
            {
                PEKERJAAN_UTAMA = PekerjaanUtamaTextBox.Text;
            }

            // Same id-89 rule as above, but the free text comes from
            // PekerjaanUtamaSekarangTextBox.
            master_pekerjaan_utama data_pekerjaan_sekarang = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanSekarangDropDown.SelectedItem));
            int id_pekerjaan_sekarang = data_pekerjaan_sekarang.id_pekerjaan_utama;
            string PEKERJAAN_SEKARANG = data_pekerjaan_sekarang.pekerjaan_utama;
            if (id_pekerjaan_sekarang == 89)
            {
                PEKERJAAN_SEKARANG = PekerjaanUtamaSekarangTextBox.Text;
            }


            string alamat_ktp = AlamatText.Text;
            string alamat_sekarang = AlamatSekarangText.Text;
            string tmp_lahir = TempatLahirText.Text;
            // The custom format fixes the order and the dash separators. A date of 5 March 2010
            // becomes "05-03-2010".
            string tgl_lahir = TanggalLahirDt.Date.ToString("dd-MM-yyyy");
            string jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminDropDown.SelectedItem)).jenis_kelamin;
            string status_perkawinan = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinDropDown.SelectedItem)).status_perkawinan;
            string nama_gadis_ibu_kandung = NamaIbuKandungText.Text;
            // The region sent is the id string of the selected kelurahan, not its name.
            string id_wilayah = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanDropDown.SelectedItem)).id;

            List<int> list_jenis_ppks_int = new List<int>();

            // SelectedIndices are positions in the page's m_jenis_ppks name list. Each name is
            // looked up in DataFeeder.get_m_jenis_ppks() to find its numeric id, and DataFeeder is
            // called once per selected index. For example, if indices [0, 2] name types whose ids
            // are 3 and 7, the result is "[3,7]".
            foreach (int index_jenis_ppks in JenisPpksPicker.SelectedIndices)
            {
                list_jenis_ppks_int.Add(DataFeeder.get_m_jenis_ppks().Where(f => f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks]).FirstOrDefault().id_jenis_ppks);
            }

            // With no selection, this serialises to "[]".
            string list_jenis_ppks = JsonConvert.SerializeObject(list_jenis_ppks_int);

            List<int> list_sub_jenis_ppks_int = new List<int>();

            // Same name-to-id lookup as for the main types, against m_sub_jenis_ppks and
            // DataFeeder.get_m_sub_jenis_ppks().
            foreach (int index_sub_jenis_ppks in SubJenisPpksPicker.SelectedIndices)
            {
                list_sub_jenis_ppks_int.Add(DataFeeder.get_m_sub_jenis_ppks().Where(f => f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks]).FirstOrDefault().id_sub_jenis_ppks);
            }

            string list_sub_jenis_ppks = JsonConvert.SerializeObject(list_sub_jenis_ppks_int);

            // The disability id is read as an int and passed to the API as a string.
            int id_disabilitas = JsonConvert.DeserializeObject<m_jenis_disabilitas>(JsonConvert.SerializeObject(JenisDisabilitasDropDown.SelectedItem)).id_disabilitas;
            string lokasi_foto_individu = path_foto_individu;
            string latitude = latitude_individu.Text;
            string longitude = longitude_individu.Text;

            // KTP photo path and KTP coordinates are sent exactly as entered. Unlike the home
            // coordinates, they have no check and no fallback.
            string lokasi_foto_ktp = path_foto_ktp;
            string latitude_ktp = this.latitude_ktp.Text;
            string longitude_ktp = this.longitude_ktp.Text;


            //Lat Long fix
            if (latitude_individu.Text == "" || longitude_individu.Text == "")
            {
                // For these four transaction tables, the guardian's KTP coordinates are used. Here
                // latitude_ktp_wali is the page's entry, not the local of the same name declared
                // in the Anak branch. Those coordinates are copied without being checked, so they
                // may also be empty.
                if (sikspadu_transaction_table == "assessment-anak" || sikspadu_transaction_table == "assessment-anak-yapi" || sikspadu_transaction_table == "assessment-anak-yapi-prelist" || sikspadu_transaction_table == "assessment-anak-yapi-lembaga-prelist")
                {
                    latitude = latitude_ktp_wali.Text;
                    longitude = longitude_ktp_wali.Text;
                }
                else
                {

                    // Xamarin.Essentials returns null here when the device has no cached fix, in
                    // which case the user is warned and nothing is saved.
                    var location = await Geolocation.GetLastKnownLocationAsync();
                    if (location == null)
                    {
                        await DisplayAlert("Peringatan", "Koordinat Tempat Tinggal belum terisi!", "Ok");
                        loader.IsVisible = false;
                        DokumentasiPpks.IsVisible = true;
                        return;
                    }
                    // Formatting with en-US always gives a '.' decimal separator. For example,
                    // -6.2 stays "-6.2" and does not become "-6,2" on a device whose culture uses
                    // a comma.
                    latitude = location.Latitude.ToString(new CultureInfo("en-US"));
                    longitude = location.Longitude.ToString(new CultureInfo("en-US"));
                }
            }

            AppResponseMessage rs = new AppResponseMessage();

            // The category string picks the endpoint. Any value other than the four named ones
            // goes to savePpksAssessmentIndividu with the shared fields only. Every branch assigns
            // rs, so the empty instance above is always replaced.
            if (category == "Anak")
            {
                // These casts expect the pickers to hold the exact model types. Unlike the main
                // job picker, no JSON conversion is done here.
                string tingkat_pendidikan = ((m_jenjang_pendidikan)TingkatPendidikanDropDown.SelectedItem).jenjang_pendidikan;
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
                // Guid.Empty is sent unless the institution-service answer is "Ya". Only in that
                // case is an institution read from LksAnakDropDown.
                Guid id_lembaga = Guid.Empty;
                if (mendapatkan_layanan_lembaga == "Ya")
                {
                    id_lembaga = ((lembaga_simple)LksAnakDropDown.SelectedItem).id_lembaga;
                }
                string keterangan_tempat_tinggal = KeteranganTempatTinggalAnakText.Text;

                List<string> list_kebutuhan_anak = new List<string>();
                string kebutuhan_anak = "[]";

                // A hidden needs picker sends "[]" even if items were selected before it was
                // hidden. When visible, each selected index is checked against the DataFeeder list
                // and the label is stored, not an id.
                if (KebutuhanAnakPicker.IsVisible)
                {
                    foreach (int index_kebutuhan_anak in KebutuhanAnakPicker.SelectedIndices)
                    {
                        list_kebutuhan_anak.Add(DataFeeder.get_m_kebutuhan_anak().Where(f => f.kebutuhan_anak == m_kebutuhan_anak[index_kebutuhan_anak]).FirstOrDefault().kebutuhan_anak);
                    }
                    kebutuhan_anak = JsonConvert.SerializeObject(list_kebutuhan_anak);
                }

                string rekomendasi = RekomendasiText.Text;


                string kategori_lokasi_han = "";
                // A hidden location dropdown sends an empty string instead of a category.
                if (SpotLokasiHANDropDown.IsVisible)
                {
                    kategori_lokasi_han = ((m_kategori_lokasi_han)SpotLokasiHANDropDown.SelectedItem).kategori_lokasi_han;
                }


                string nik_wali = NikWaliText.Text;
                string nokk_wali = NokkWaliText.Text;
                string nama_wali = NamaWaliText.Text;
                // The guardian fields mirror the member's own fields but use direct casts. Their
                // local names hide the page fields they read.
                string id_wilayah_wali = ((m_kelurahan)KelurahanWaliDropDown.SelectedItem).id;
                string alamat_wali = AlamatWaliText.Text;
                string jenis_kelamin_wali = ((m_jenis_kelamin)JenisKelaminWaliDropDown.SelectedItem).jenis_kelamin;
                string status_perkawinan_wali = ((m_status_perkawinan)StatusKawinWaliDropDown.SelectedItem).status_perkawinan;
                string tmp_lahir_wali = TempatLahirWaliText.Text;
                string tgl_lahir_wali = TanggalLahirWaliDt.Date.ToString("dd-MM-yyyy");
                string nama_gadis_ibu_kandung_wali = NamaIbuWaliText.Text;

                // Guardian job follows the same id-89 rule, using PekerjaanUtamaWaliTextBox.
                // Unlike the member's job, the id is also sent.
                master_pekerjaan_utama datapekerjaanWali = (master_pekerjaan_utama)PekerjaanWaliDropDown.SelectedItem;

                int id_pekerjaan_utama_wali = datapekerjaanWali.id_pekerjaan_utama;
                string PEKERJAAN_UTAMA_WALI = datapekerjaanWali.pekerjaan_utama;
                if (id_pekerjaan_utama_wali == 89)
                {
                    PEKERJAAN_UTAMA_WALI = PekerjaanUtamaWaliTextBox.Text;
                }

                string no_telp_wali = NomorTeleponWaliText.Text;
                string lokasi_foto_ktp_wali = path_foto_ktp_wali;
                string latitude_ktp_wali = this.latitude_ktp_wali.Text;
                string longitude_ktp_wali = this.longitude_ktp_wali.Text;
                string wali_sebagai = ((m_hubungan_wali)HubunganWaliDropDown.SelectedItem).hubungan_wali;


                // Arguments are positional and must stay in the exact order of
                // savePpksAssessmentAnakTambahan. The last three photo paths are page fields
                // filled elsewhere, and they are sent even when empty.
                rs = await PpksApiHandler.savePpksAssessmentAnakTambahan(ppks_assessment_id.ToString(), flag_dtks.ToString(), nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung, id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(), lokasi_foto_individu, latitude, longitude, lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, tingkat_pendidikan, nama_ayah, nik_ayah, nama_ibu, nik_ibu, status_orang_tua, kepemilikan_akta, bantuan_pernah_diterima, keterangan_bantuan, keberadaan_anak, mendapatkan_layanan_lembaga, id_lembaga, keterangan_tempat_tinggal, kebutuhan_anak, rekomendasi, kategori_lokasi_han, nik_wali, nokk_wali, nama_wali, id_wilayah_wali, alamat_wali, jenis_kelamin_wali, status_perkawinan_wali, tmp_lahir_wali, tgl_lahir_wali, nama_gadis_ibu_kandung_wali, id_pekerjaan_utama_wali, PEKERJAAN_UTAMA_WALI, no_telp_wali, lokasi_foto_ktp_wali, latitude_ktp_wali, longitude_ktp_wali, wali_sebagai, path_foto_bukti_meninggal_ayah, path_foto_bukti_meninggal_ibu, path_foto_bukti_ortu_tidak_ditemukan, backend_mode);
            }
            else if (category == "Difabel")
            {
                // Difabel adds only two housing fields to the shared set.
                string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalDifabelDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                string tempat_tinggal = ((m_tempat_tinggal_difabel)TempatTinggalDifabelDropDown.SelectedItem).tempat_tinggal_difabel;

                rs = await PpksApiHandler.savePpksAssessmentDifabelTambahan(ppks_assessment_id.ToString(), flag_dtks.ToString(), nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung, id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(), lokasi_foto_individu, latitude, longitude, lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, kepemilikan_tempat_tinggal, tempat_tinggal, backend_mode);
            }
            else if (category == "Lansia")
            {
                string bantuan_pernah_diterima = ((m_bantuan_pernah_diterima)BantuanYangPernahDiterimaLansiaDropDown.SelectedItem).bantuan_pernah_diterima;
                string struktur_kartu_keluarga = ((m_struktur_kartu_keluarga)StrukturKartuKeluargaDropDown.SelectedItem).struktur_kartu_keluarga;
                string nama_ibu_kandung = NamaIbuLansiaText.Text;
                string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                string keterangan_tempat_tinggal = KeteranganTempatTinggalAnakText.Text;
                string kondisi_tempat_tinggal = ((m_kondisi_tempat_tinggal)KondisiTempatTinggalDropDown.SelectedItem).kondisi_tempat_tinggal;
                string tempat_tinggal_lansia = ((m_tempat_tinggal_lansia)TempatTinggalLansiaDropDown.SelectedItem).tempat_tinggal_lansia;
                string keterangan_tempat_tinggal_lansia = KeteranganTempatTinggalLansiaText.Text;
                string kemampuan_aktivitas = ((m_kemampuan_aktivitas)KemampuanAktivitasSehariHariDropDown.SelectedItem).kemampuan_aktivitas;
                string kemampuan_aktivitas_instrumental = ((m_kemampuan_aktivitas)KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedItem).kemampuan_aktivitas;
                // This reads the same NamaIbuKandungText entry as nama_gadis_ibu_kandung, so both
                // arguments carry the same text.
                string nama_ibu_kandung_tpng_lansia = NamaIbuKandungText.Text;
                string masalah_yg_dialami_lansia = ((m_masalah_yg_dialami_lansia)MasalahYgDialamiLansiaDropDown.SelectedItem).masalah_yg_dialami_lansia;

                List<string> list_kebutuhan_lansia = new List<string>();
                string kebutuhan_lansia = "[]";

                // Same visibility rule as the child needs: a hidden picker sends "[]".
                if (KebutuhanLansiaPicker.IsVisible)
                {
                    foreach (int index_kebutuhan_lansia in KebutuhanLansiaPicker.SelectedIndices)
                    {
                        list_kebutuhan_lansia.Add(DataFeeder.get_m_kebutuhan_lansia().Where(f => f.kebutuhan_lansia == m_kebutuhan_lansia[index_kebutuhan_lansia]).FirstOrDefault().kebutuhan_lansia);
                    }
                    kebutuhan_lansia = JsonConvert.SerializeObject(list_kebutuhan_lansia);
                }

                rs = await PpksApiHandler.savePpksAssessmentLansiaTambahan(ppks_assessment_id.ToString(), flag_dtks.ToString(), nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung, id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(), lokasi_foto_individu, latitude, longitude, lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, bantuan_pernah_diterima, struktur_kartu_keluarga, nama_ibu_kandung, kepemilikan_tempat_tinggal, kondisi_tempat_tinggal, tempat_tinggal_lansia, keterangan_tempat_tinggal_lansia, kemampuan_aktivitas, kemampuan_aktivitas_instrumental, nama_ibu_kandung_tpng_lansia, masalah_yg_dialami_lansia, kebutuhan_lansia, backend_mode);
            }
            else if (category == "TPPO-PMIB")
            {
                string nomor_papor_atau_splp = NomorPaporAtauSplpText.Text;
                string jenjang_pendidikan = ((m_jenjang_pendidikan)TingkatPendidikanTppoPmibDropDown.SelectedItem).jenjang_pendidikan;
                // Numeric text entries go through DataHandling helpers to get int or long values
                // before sending.
                int jumlah_tanggungan_keluarga = DataHandling.cleanUpFormatInt(JumlahTanggunganKeluargaText.Text);
                string negara_bekerja = ((m_negara)NegaraPenempatanBekerjaDropDown.SelectedItem).m_negara_id;
                int lama_kerja = DataHandling.cleanUpFormatInt(LamaBekerjaDalamBulanText.Text);
                long penghasilan_perbulan = DataHandling.cleanUpFormatLong(PenghasilanPerBulandiLuarNegeriText.Text);
                long penghasilan_perbulan_sekarang = DataHandling.cleanUpFormatLong(PenghasilanPerBulanSaatIniText.Text);
                // Family relationship is sent as its numeric id, not its label.
                int status_hubungan_dalam_keluarga = ((m_hubungan_kepala_keluarga)StatusHubungandalamKeluargaDropDown.SelectedItem).id_hub_kepala_keluarga;
                string bantuan_pernah_diterima = ((m_bantuan_pernah_diterima)BantuanYangPernahDiterimaTppoPmibDropDown.SelectedItem).bantuan_pernah_diterima;
                string kondisi_fisik = ((m_kondisi_fisik)KondisiFisikDropDown.SelectedItem).kondisi_fisik;
                string kondisi_psikologis = ((m_kondisi_psikologis)KondisiPsikologisDropDown.SelectedItem).kondisi_psikologis;
                string kondisi_ekonomi = ((m_kondisi_ekonomi)KondisiEkonomiDropDown.SelectedItem).kondisi_ekonomi;
                long jumlah_hutang = DataHandling.cleanUpFormatLong(JumlahHutangText.Text);
                string kondisi_pendidikan = ((m_kondisi_pendidikan)KondisiPendidikanDropDown.SelectedItem).kondisi_pendidikan;
                string alasan_bekerja_di_luar_negeri = ((m_alasan_bekerja_di_luar_negeri)AlasanBekerjadiLuarNegeriDropDown.SelectedItem).alasan_bekerja_di_luar_negeri;

                List<string> list_kondisi_rentan = new List<string>();

                // The TPPO-PMIB pickers index straight into the page's model lists and take the
                // label. Each picker's item order must therefore match its list's order exactly,
                // or the wrong labels are sent.
                foreach (int index_kondisi_rentan_tppo_pmib in KondisiRentanPicker.SelectedIndices)
                {
                    list_kondisi_rentan.Add(m_kondisi_rentan_tppo_pmib[index_kondisi_rentan_tppo_pmib].kondisi_rentan_tppo_pmib);
                }

                string kondisi_rentan = JsonConvert.SerializeObject(list_kondisi_rentan);

                List<string> list_eksploitasi_ketenagakerjaan = new List<string>();

                foreach (int index_eksploitasi_ketenagakerjaan_tppo_pmib in EksploitasiKetenagakerjaanPicker.SelectedIndices)
                {
                    list_eksploitasi_ketenagakerjaan.Add(m_eksploitasi_ketenagakerjaan_tppo_pmib[index_eksploitasi_ketenagakerjaan_tppo_pmib].eksploitasi_ketenagakerjaan_tppo_pmib);
                }

                string eksploitasi_ketenagakerjaan = JsonConvert.SerializeObject(list_eksploitasi_ketenagakerjaan);

                List<string> list_eksploitasi_penyiksaan = new List<string>();

                foreach (int index_eksploitasi_penyiksaan_tppo_pmib in EksploitasiPenyiksaanPicker.SelectedIndices)
                {
                    list_eksploitasi_penyiksaan.Add(m_eksploitasi_penyiksaan_tppo_pmib[index_eksploitasi_penyiksaan_tppo_pmib].eksploitasi_penyiksaan_tppo_pmib);
                }

                string eksploitasi_penyiksaan = JsonConvert.SerializeObject(list_eksploitasi_penyiksaan);

                List<string> list_eksploitasi_tindak_pidana = new List<string>();

                foreach (int index_eksploitasi_tindak_pidana_tppo_pmib in EksploitasiTindakPidanaPicker.SelectedIndices)
                {
                    list_eksploitasi_tindak_pidana.Add(m_eksploitasi_tindak_pidana_tppo_pmib[index_eksploitasi_tindak_pidana_tppo_pmib].eksploitasi_tindak_pidana_tppo_pmib);
                }

                string eksploitasi_tindak_pidana = JsonConvert.SerializeObject(list_eksploitasi_tindak_pidana);


                string kepemilikan_tempat_tinggal = ((m_kepemilikan_tempat_tinggal)KepemilikanTempatTinggalTppoPmibDropDown.SelectedItem).kepemilikan_tempat_tinggal;
                string kondisi_tempat_tinggal = ((m_kondisi_tempat_tinggal)KondisiTempatTinggalTppoPmibDropDown.SelectedItem).kondisi_tempat_tinggal;


                //ketrampilan yg dimiliki
                List<string> list_wirausaha = new List<string>();

                // Skills, existing businesses and business potential all index into the same
                // m_wirausaha list. All three pickers must be filled from that list in the same
                // order.
                foreach (int index_wirausaha in KeterampilanyangDimilikiPicker.SelectedIndices)
                {
                    list_wirausaha.Add(m_wirausaha[index_wirausaha].wirausaha);
                }

                string wirausaha = JsonConvert.SerializeObject(list_wirausaha);


                // Only the answer "Ya" gives true; any other answer gives false.
                bool ada_rintisan_usaha = ((m_ada_rintisan_usaha_yang_telah_dimiliki)AdaRintisanUsahayangTelahDimilikiDropDown.SelectedItem).ada_rintisan_usaha_yang_telah_dimiliki == "Ya" ? true : false;


                //rintisan usaha
                List<string> list_rintisan_usaha = new List<string>();

                // The rintisan usaha picker items are collected whatever the boolean above says.
                // Both values are sent.
                foreach (int index_rintisan_usaha in RintisanUsahayangTelahDimilikiPicker.SelectedIndices)
                {
                    list_rintisan_usaha.Add(m_wirausaha[index_rintisan_usaha].wirausaha);
                }

                string wirausaha_tambahan = JsonConvert.SerializeObject(list_rintisan_usaha);


                //yg potensi usaha
                List<string> list_potensi_usaha = new List<string>();

                foreach (int index_potensi_usaha in PotensiWirausahaAtauBekerjaPicker.SelectedIndices)
                {
                    list_potensi_usaha.Add(m_wirausaha[index_potensi_usaha].wirausaha);
                }

                string potensi_wirausaha = JsonConvert.SerializeObject(list_potensi_usaha);

                // Business interest is a single choice, sent as its label.
                string minat_wirausaha = ((m_wirausaha)MinatUsahayangInginDigelutiDropDown.SelectedItem).wirausaha;

                long perkiraan_rp = DataHandling.cleanUpFormatLong(PerkiraanRABuntukPotensiWirausahaText.Text);

                List<string> list_kebutuhan_pmib = new List<string>();

                foreach (int index_kebutuhan_pmib in KebutuhanTppoPmibPicker.SelectedIndices)
                {
                    list_kebutuhan_pmib.Add(m_bantuan_tppo_pmib[index_kebutuhan_pmib].bantuan_tppo_pmib);
                }

                string kebutuhan_pmib = JsonConvert.SerializeObject(list_kebutuhan_pmib);


                //clear kalo STATUS bukan PMI
                if (((m_status_tppo_pmib)StatusTppoPmibDropDown.SelectedItem).status_tppo_pmib == "Tidak")
                {
                    nomor_papor_atau_splp = "-";
                    negara_bekerja = "-";
                    lama_kerja = 0;
                    penghasilan_perbulan = 0;
                    alasan_bekerja_di_luar_negeri = "-";
                    kondisi_rentan = "[]";
                    eksploitasi_ketenagakerjaan = "[]";
                    eksploitasi_penyiksaan = "[]";
                    eksploitasi_tindak_pidana = "[]";

                }

                // This call takes about sixty positional arguments in a fixed order. Any field
                // added to the form must be placed to match the handler's parameter order.
                rs = await PpksApiHandler.savePpksAssessmenttTppoPmibTambahan(ppks_assessment_id.ToString(), flag_dtks.ToString(), nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung, id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(), lokasi_foto_individu, latitude, longitude, lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang
                            , nomor_papor_atau_splp, jenjang_pendidikan, jumlah_tanggungan_keluarga, negara_bekerja, lama_kerja, penghasilan_perbulan, penghasilan_perbulan_sekarang, status_hubungan_dalam_keluarga, bantuan_pernah_diterima, kondisi_fisik
                            , kondisi_psikologis, kondisi_ekonomi, jumlah_hutang, kondisi_pendidikan, alasan_bekerja_di_luar_negeri, kondisi_rentan, eksploitasi_ketenagakerjaan, eksploitasi_penyiksaan, eksploitasi_tindak_pidana
                            , kepemilikan_tempat_tinggal, kondisi_tempat_tinggal, wirausaha, ada_rintisan_usaha, wirausaha_tambahan, potensi_wirausaha, minat_wirausaha, perkiraan_rp, kebutuhan_pmib, backend_mode);
            }
            else
            {
                // This fallback passes ppks_assessment_id without ToString, unlike the four
                // category calls. It sends no category-specific fields.
                rs = await PpksApiHandler.savePpksAssessmentIndividu(ppks_assessment_id, flag_dtks.ToString(), nik, no_kk, nama, PEKERJAAN_UTAMA, alamat_ktp, tmp_lahir, tgl_lahir, jenis_kelamin, status_perkawinan, nama_gadis_ibu_kandung, id_wilayah, list_jenis_ppks, list_sub_jenis_ppks, id_disabilitas.ToString(), lokasi_foto_individu, latitude, longitude, lokasi_foto_ktp, latitude_ktp, longitude_ktp, PEKERJAAN_SEKARANG, alamat_sekarang, backend_mode);
            }

            // On success, the parent list refresh is awaited before the pop, so the list is
            // already updated when the user returns. The pop goes through
            // Application.Current.MainPage's navigation stack.
            if (rs.status)
            {
                await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                await parent_page.refreshListData();
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            else
            {
                // Error messages are matched as exact strings. Only "Bukan anak lagi!" is shown to
                // the user as received; any other message gets a generic alert.
                if (rs.message == "Excessive user access")
                {
                    await DisplayAlert("Peringatan", "Akses terlalu sering, tunggu beberapa saat lagi.", "Ok");
                }
                else if (rs.message == "Koneksi API Gagal!")
                {
                    await DisplayAlert("Peringatan", "Koneksi gagal, periksa jaringan anda.", "Ok");
                }
                else if (rs.message == "Bukan anak lagi!")
                {
                    await DisplayAlert("Peringatan", rs.message, "Ok");
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");

                }
                // Restores the form so the user can correct it and save again. The entered values
                // are kept.
                loader.IsVisible = false;
                DokumentasiPpks.IsVisible = true;
            }
        }


        /// <summary>
        /// UI event handler that only forwards to displayNikSearch.
        /// </summary>
        private void DisplayNikSearch(System.Object sender, System.EventArgs e)
        {
            displayNikSearch();
        }

        /// <summary>
        /// Shows the loader and hides the search, DTKS and personal-data sections. It leaves
        /// DataJenisPpks and DokumentasiPpks as they are.
        /// </summary>
        private void displayLoader()
        {
            loader.IsVisible = true;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = false;
            DataDiri.IsVisible = false;
        }

        /// <summary>
        /// Shows NIK search and hides DTKS and the loader, but leaves DataDiri as it is. Call
        /// displayLoader first if the personal section may be open.
        /// </summary>
        private void displayNikSearch()
        {
            nikSearch.IsVisible = true;
            DtksData.IsVisible = false;
            loader.IsVisible = false;
        }

        /// <summary>
        /// Shows DTKS data and hides the loader and NIK search. The personal-data section is not
        /// touched.
        /// </summary>
        private void displayDtksData()
        {
            loader.IsVisible = false;
            nikSearch.IsVisible = false;
            DtksData.IsVisible = true;
        }

        /// <summary>
        /// Swaps DTKS for the personal-data section. It does not hide the loader or the NIK search.
        /// </summary>
        private void displayDiri()
        {

            DtksData.IsVisible = false;
            DataDiri.IsVisible = true;

        }

        /// <summary>
        /// Opens the PPKS-type section after hiding DTKS and personal data. Other sections keep
        /// their visibility.
        /// </summary>
        private void displayJenisPpks()
        {
            DtksData.IsVisible = false;
            DataDiri.IsVisible = false;
            DataJenisPpks.IsVisible = true;
        }

        /// <summary>
        /// Filters the main job list by case-insensitive substring, done by upper-casing both
        /// sides. For example, the text "tan" matches any label containing "TAN" in any case. An
        /// empty box restores the full list.
        /// </summary>
        private void SearchPekerjaan(System.Object sender, System.EventArgs e)
        {

            String filter_pekerjaan_string = SearchPekerjaanTextBox.Text;

            if (filter_pekerjaan_string == "")
            {
                filtered_master_pekerjaan_utama = master_pekerjaan_utama;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama = master_pekerjaan_utama.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }

            // When nothing matches, the list holds only the id-89 entry, whose label SimpanData
            // replaces with the text typed in PekerjaanUtamaTextBox.
            if (filtered_master_pekerjaan_utama.Count == 0)
            {
                filtered_master_pekerjaan_utama.Add(master_pekerjaan_utama.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }

            // Rebinding ItemsSource clears the old selection, so the display binding is set again
            // and index 0 is selected. The first match then replaces any earlier choice.
            PekerjaanDropDown.ItemsSource = filtered_master_pekerjaan_utama;
            PekerjaanDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");

            PekerjaanDropDown.SelectedIndex = 0;

        }
    }
}
