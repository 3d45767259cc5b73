/*
 * Builds a page for adding a family member and walks the user through panels by switching their
 * visibility: a NIK/name search, a panel showing an existing record, a personal-data form, and a
 * type-selection panel. The NIK check calls the PPKS API and turns its status code into one of
 * these paths. The result is kept in the shared flag dtks_existing, which every later Next/Back
 * handler reads to choose its target panel. Reference lists are loaded from appglobal.DataFeeder
 * into fields and bound to dropdowns and multi-select pickers. JenisPpksChange then shows or hides
 * dependent pickers based on the ids of the selected types.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {

        /// <summary>
        /// Loads each lookup list in turn and then binds it to the TPPO/PMIB controls. Some feeder
        /// calls are awaited and others return at once. Single-choice dropdowns receive the record
        /// objects plus an ItemDisplayBinding naming the property to show. Multi-select pickers
        /// receive projected string lists and start with an empty selection.
        /// </summary>
        private async void InitDisplayTppoPmib()
        {
            // Every awaited list is fetched before any binding, so m_wirausaha is ready for the
            // four controls that share it further down.
            m_negara = await appglobal.DataFeeder.get_m_negara();
            m_hubungan_kepala_keluarga = await appglobal.DataFeeder.get_hubungan_kepala_keluarga();
            m_kondisi_rentan_tppo_pmib = await appglobal.DataFeeder.get_kondisi_rentan_tppo_pmib();
            m_eksploitasi_ketenagakerjaan_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_ketenagakerjaan_tppo_pmib();
            m_eksploitasi_penyiksaan_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_penyiksaan_tppo_pmib();
            m_eksploitasi_tindak_pidana_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_tindak_pidana_tppo_pmib();
            m_wirausaha = await appglobal.DataFeeder.get_m_wirausaha();
            m_bantuan_tppo_pmib = await appglobal.DataFeeder.get_bantuan_tppo_pmib();
            m_jenjang_pendidikan = await appglobal.DataFeeder.get_m_jenjang_pendidikan();
            TingkatPendidikanTppoPmibDropDown.ItemsSource = m_jenjang_pendidikan;
            TingkatPendidikanTppoPmibDropDown.ItemDisplayBinding =
                new Binding("jenjang_pendidikan");
            // Preselecting index 0 means the dropdown opens with the first entry chosen rather
            // than blank, whenever its list has items.
            TingkatPendidikanTppoPmibDropDown.SelectedIndex = 0;

            //init status hub kel tppo pmib
            StatusHubungandalamKeluargaDropDown.ItemsSource = m_hubungan_kepala_keluarga;
            StatusHubungandalamKeluargaDropDown.ItemDisplayBinding =
                new Binding("hub_kepala_keluarga");
            StatusHubungandalamKeluargaDropDown.SelectedIndex = 0;

            m_bantuan_pernah_diterima = appglobal.DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaTppoPmibDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaTppoPmibDropDown.ItemDisplayBinding =
                new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaTppoPmibDropDown.SelectedIndex = 0;

            m_status_tppo_pmib = appglobal.DataFeeder.get_m_status_tppo_pmib();
            StatusTppoPmibDropDown.ItemsSource = m_status_tppo_pmib;
            StatusTppoPmibDropDown.ItemDisplayBinding =
                new Binding("status_tppo_pmib");
            StatusTppoPmibDropDown.SelectedIndex = 0;

            NegaraPenempatanBekerjaDropDown.ItemsSource = m_negara;
            NegaraPenempatanBekerjaDropDown.ItemDisplayBinding =
                new Binding("nama_negara");
            NegaraPenempatanBekerjaDropDown.SelectedIndex = 0;

            KondisiFisikDropDown.ItemsSource = m_kondisi_fisik;
            KondisiFisikDropDown.ItemDisplayBinding =
                new Binding("kondisi_fisik");
            KondisiFisikDropDown.SelectedIndex = 0;

            KondisiPsikologisDropDown.ItemsSource = m_kondisi_psikologis;
            KondisiPsikologisDropDown.ItemDisplayBinding =
                new Binding("kondisi_psikologis");
            KondisiPsikologisDropDown.SelectedIndex = 0;

            KondisiPendidikanDropDown.ItemsSource = m_kondisi_pendidikan;
            KondisiPendidikanDropDown.ItemDisplayBinding =
                new Binding("kondisi_pendidikan");
            KondisiPendidikanDropDown.SelectedIndex = 0;

            KondisiEkonomiDropDown.ItemsSource = m_kondisi_ekonomi;
            KondisiEkonomiDropDown.ItemDisplayBinding =
                new Binding("kondisi_ekonomi");
            KondisiEkonomiDropDown.SelectedIndex = 0;

            AlasanBekerjadiLuarNegeriDropDown.ItemsSource = m_alasan_bekerja_di_luar_negeri;
            AlasanBekerjadiLuarNegeriDropDown.ItemDisplayBinding =
                new Binding("alasan_bekerja_di_luar_negeri");
            AlasanBekerjadiLuarNegeriDropDown.SelectedIndex = 0;

            // The picker gets a new list of display strings in the same order as the source
            // records, so a selected index n refers to record n of m_kondisi_rentan_tppo_pmib.
            KondisiRentanPicker.ItemsSource = m_kondisi_rentan_tppo_pmib.Select(e => e.kondisi_rentan_tppo_pmib).ToList();
            KondisiRentanPicker.SelectedIndices = new List<int>();

            EksploitasiKetenagakerjaanPicker.ItemsSource = m_eksploitasi_ketenagakerjaan_tppo_pmib.Select(e => e.eksploitasi_ketenagakerjaan_tppo_pmib).ToList();
            EksploitasiKetenagakerjaanPicker.SelectedIndices = new List<int>();

            EksploitasiPenyiksaanPicker.ItemsSource = m_eksploitasi_penyiksaan_tppo_pmib.Select(e => e.eksploitasi_penyiksaan_tppo_pmib).ToList();
            EksploitasiPenyiksaanPicker.SelectedIndices = new List<int>();

            EksploitasiTindakPidanaPicker.ItemsSource = m_eksploitasi_tindak_pidana_tppo_pmib.Select(e => e.eksploitasi_tindak_pidana_tppo_pmib).ToList();
            EksploitasiTindakPidanaPicker.SelectedIndices = new List<int>();

            m_kepemilikan_tempat_tinggal = appglobal.DataFeeder.get_m_kepemilikan_tempat_tinggal();
            KepemilikanTempatTinggalTppoPmibDropDown.ItemsSource = m_kepemilikan_tempat_tinggal;
            KepemilikanTempatTinggalTppoPmibDropDown.ItemDisplayBinding =
                new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalTppoPmibDropDown.SelectedIndex = 0;

            m_kondisi_tempat_tinggal = appglobal.DataFeeder.get_m_kondisi_tempat_tinggal();
            KondisiTempatTinggalTppoPmibDropDown.ItemsSource = m_kondisi_tempat_tinggal;
            KondisiTempatTinggalTppoPmibDropDown.ItemDisplayBinding =
                new Binding("kondisi_tempat_tinggal");
            KondisiTempatTinggalTppoPmibDropDown.SelectedIndex = 0;

            // The same m_wirausaha records feed three multi-select pickers, and each ToList call
            // builds its own list for that picker.
            KeterampilanyangDimilikiPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            KeterampilanyangDimilikiPicker.SelectedIndices = new List<int>();

            AdaRintisanUsahayangTelahDimilikiDropDown.ItemsSource = m_ada_rintisan_usaha_yang_telah_dimiliki;
            AdaRintisanUsahayangTelahDimilikiDropDown.ItemDisplayBinding =
                new Binding("ada_rintisan_usaha_yang_telah_dimiliki");
            AdaRintisanUsahayangTelahDimilikiDropDown.SelectedIndex = 0;

            RintisanUsahayangTelahDimilikiPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            RintisanUsahayangTelahDimilikiPicker.SelectedIndices = new List<int>();

            PotensiWirausahaAtauBekerjaPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            PotensiWirausahaAtauBekerjaPicker.SelectedIndices = new List<int>();

            // Unlike the three pickers above, this dropdown is bound to the m_wirausaha records
            // themselves and shows their wirausaha property.
            MinatUsahayangInginDigelutiDropDown.ItemsSource = m_wirausaha;
            MinatUsahayangInginDigelutiDropDown.ItemDisplayBinding =
                new Binding("wirausaha");
            MinatUsahayangInginDigelutiDropDown.SelectedIndex = 0;

            KebutuhanTppoPmibPicker.ItemsSource = m_bantuan_tppo_pmib.Select(e => e.bantuan_tppo_pmib).ToList();
            KebutuhanTppoPmibPicker.SelectedIndices = new List<int>();
        }

        /// <summary>
        /// The location categories are fetched and bound only while the dropdown is visible; a
        /// hidden dropdown keeps whatever source it had before.
        /// </summary>
        private async void GetLokasiHan()
        {
            if (SpotLokasiHANDropDown.IsVisible)
            {
                m_kategori_lokasi_han = await appglobal.DataFeeder.get_m_kategori_lokasi_han();
                SpotLokasiHANDropDown.ItemsSource = m_kategori_lokasi_han;
                SpotLokasiHANDropDown.ItemDisplayBinding =
                    new Binding("kategori_lokasi_han");
                SpotLokasiHANDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The needs list is loaded only while the picker is visible, but its selection is cleared
        /// in both cases.
        /// </summary>
        private void GetKebutuhanAnak()
        {
            if (KebutuhanAnakPicker.IsVisible)
            {
                m_kebutuhan_anak = appglobal.DataFeeder.get_m_kebutuhan_anak().Select(f => f.kebutuhan_anak).ToList();
                KebutuhanAnakPicker.ItemsSource = m_kebutuhan_anak;
            }
            KebutuhanAnakPicker.SelectedIndices = new List<int>();
        }

        /// <summary>
        /// This method writes to the same m_jenjang_pendidikan field as InitDisplayTppoPmib, but
        /// binds it to the personal-form dropdown. If both run, the field ends up with whichever
        /// fetch finished last.
        /// </summary>
        private async void GetJenjangPendidikan()
        {
            m_jenjang_pendidikan = await appglobal.DataFeeder.get_m_jenjang_pendidikan();
            TingkatPendidikanDropDown.ItemsSource = m_jenjang_pendidikan;
            TingkatPendidikanDropDown.ItemDisplayBinding =
                new Binding("jenjang_pendidikan");
            TingkatPendidikanDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// Validates the search inputs and asks isDtksExist about the NIK. It then either returns
        /// to the search panel with an alert, opens an editable personal form, or shows the found
        /// record with the form locked.
        /// </summary>
        private async void CheckNIK(object sender, EventArgs e)
        {
            displayLoader();
            try
            {
                // The flag is reset first so that a success from an earlier check cannot carry
                // over into a failed or rejected one.
                dtks_existing = false;
                string nik_search = NikSearch.Text.ToUpper();
                string nama_search = NamaSearch.Text.ToUpper();
                // Both inputs are upper-cased before the length checks. For example, a
                // 16-character NIK with the name "budi" is sent as "BUDI". A 15-character NIK
                // falls through to the else branch.
                if (nik_search.Length == 16 && nama_search.Length > 0)
                {
                    // The returned status code picks the branch below. A value outside -4, -3, -2,
                    // -1, 0 and 13 matches no branch, so nothing further is changed here.
                    int n = await appglobal.PpksApiHandler.isDtksExist(nik_search, nama_search);
                    // Codes -4, -3, -2 and 13 all show their alert, go back to the search panel
                    // through displayNikSearch, and return without touching the form.
                    if (n == -4)
                    {
                        await DisplayAlert("Peringatan", "Gagal cek Data! Cek koneksi anda", "Ok");
                        displayNikSearch();
                        return;
                    }
                    else if (n == -3)
                    {
                        await DisplayAlert("Peringatan", "Percobaan cek Data terlalu sering! Tunggu beberapa saat.", "Ok");
                        displayNikSearch();
                        return;
                    }
                    else if (n == -2)
                    {
                        await DisplayAlert("Peringatan", "NIK sudah terdata!", "Ok");
                        displayNikSearch();
                        return;
                    }
                    else if (n == -1)
                    {
                        // For code -1 the searched NIK and name are copied into read-only form
                        // fields. The remaining identity fields are unlocked and reset so the user
                        // can type them in.
                        await DisplayAlert("Peringatan", "Data tidak ditemukan! Silahkan isi data KYC Capil", "Ok");
                        dtks_existing = false;

                        NikText.Text = nik_search;
                        NamaPenerimaText.Text = nama_search;

                        // The loader is hidden before the form panel is shown, so the form is not
                        // left behind the loading overlay.
                        loader.IsVisible = false;
                        displayDiri();

                        NikText.IsReadOnly = true;
                        NokkText.IsReadOnly = false;
                        NamaPenerimaText.IsReadOnly = true;
                        PropinsiDropDown.IsEnabled = true;
                        KabDropDown.IsEnabled = true;
                        KecamatanDropDown.IsEnabled = true;
                        KelurahanDropDown.IsEnabled = true;
                        AlamatText.IsReadOnly = false;
                        JenisKelaminDropDown.IsEnabled = true;
                        StatusKawinDropDown.IsEnabled = true;
                        TempatLahirText.IsReadOnly = false;
                        TanggalLahirDt.IsEnabled = true;
                        NamaIbuKandungText.IsReadOnly = false;
                        SearchPekerjaanTextBox.IsReadOnly = false;
                        PekerjaanDropDown.IsEnabled = true;

                        // These fields are cleared so that values from an earlier successful
                        // lookup do not remain in the now-editable form. The birth date is reset
                        // to today.
                        NokkText.Text = "";
                        PropinsiDropDown.SelectedIndex = 0;
                        KabDropDown.SelectedIndex = 0;
                        KecamatanDropDown.SelectedIndex = 0;
                        KelurahanDropDown.SelectedIndex = 0;
                        AlamatText.Text = "";
                        JenisKelaminDropDown.SelectedIndex = 0;
                        StatusKawinDropDown.SelectedIndex = 0;
                        TempatLahirText.Text = "";
                        TanggalLahirDt.Date = DateTime.Now;
                        NamaIbuKandungText.Text = "";
                        SearchPekerjaanTextBox.Text = "";
                        PekerjaanDropDown.SelectedIndex = 0;
                    }
                    else if (n == 13)
                    {
                        await DisplayAlert("Peringatan", "NIK dinyatakan sudah meninggal!", "Ok");
                        displayNikSearch();
                        return;
                    }
                    else if (n == 0)
                    {
                        // For code 0 the search values fill both the record panel labels and the
                        // form fields. Every identity field is then made read-only or disabled.
                        nik.Text = nik_search;
                        nama_penerima.Text = nama_search;

                        NikText.Text = nik_search;
                        NamaPenerimaText.Text = nama_search;

                        displayDtksData();
                        // ProsesDataNik, BackDiri, NextDiri and BackJenisPpks read this flag to
                        // pick which panel to show.
                        dtks_existing = true;

                        NikText.IsReadOnly = true;
                        NokkText.IsReadOnly = true;
                        NamaPenerimaText.IsReadOnly = true;
                        PropinsiDropDown.IsEnabled = false;
                        KabDropDown.IsEnabled = false;
                        KecamatanDropDown.IsEnabled = false;
                        KelurahanDropDown.IsEnabled = false;
                        AlamatText.IsReadOnly = true;
                        JenisKelaminDropDown.IsEnabled = false;
                        StatusKawinDropDown.IsEnabled = false;
                        TempatLahirText.IsReadOnly = true;
                        TanggalLahirDt.IsEnabled = false;
                        NamaIbuKandungText.IsReadOnly = true;
                        SearchPekerjaanTextBox.IsReadOnly = true;
                        PekerjaanDropDown.IsEnabled = false;
                    }
                }
                else
                {
                    // Only one message is shown, and the NIK length is checked first. A
                    // wrong-length NIK together with an empty name reports just the NIK.
                    if (nik_search.Length != 16)
                    {
                        await DisplayAlert("Peringatan", "NIK harus 16 digit!", "Ok");
                        displayNikSearch();
                    }
                    else if (nama_search.Length == 0)
                    {
                        await DisplayAlert("Peringatan", "Nama tidak boleh kosong!", "Ok");
                        displayNikSearch();
                    }
                }

            }
            catch (Exception erre)
            {
                // This also covers a null text in either search box, since ToUpper is called on it
                // directly. The error is logged and the user is sent back to the search panel.
                appglobal.AppGlobal.console_log("err check nik", erre.Message + erre.StackTrace);
                await DisplayAlert("Peringatan", "Gagal cek Data!", "Ok");
                displayNikSearch();
            }
        }



        /// <summary>
        /// From the found-record panel, an unmatched search goes to the personal form and a matched
        /// one skips straight to type selection.
        /// </summary>
        private void ProsesDataNik(object sender, EventArgs e)
        {
            if (!dtks_existing)
            {
                displayDiri();
                return;
            }
            displayJenisPpks();
        }

        /// <summary>
        /// Goes back to whichever panel came before the form: the found-record panel when a record
        /// matched, otherwise the NIK search.
        /// </summary>
        private void BackDiri(object sender, EventArgs e)
        {
            if (dtks_existing) DtksData.IsVisible = true;
            else nikSearch.IsVisible = true;

            DataDiri.IsVisible = false;
            DataJenisPpks.IsVisible = false;
        }


        /// <summary>
        /// Checks the occupation choice, then moves to type selection either directly or after the
        /// civil-registry check, depending on dtks_existing and sikspadu_transaction_table.
        /// </summary>
        private async void NextDiri(object sender, EventArgs e)
        {

            // SelectedItem is null when nothing is chosen. Otherwise the item is turned into
            // master_pekerjaan_utama by a JSON round trip. Id 89 also requires
            // PekerjaanUtamaTextBox to be non-empty before the user can go on.
            if(PekerjaanDropDown.SelectedItem == null){
                await DisplayAlert("Peringatan", "Pekerjaan belum dipilih, cek penyempitan pilihan pekerjaan", "Ok");
            }else if (JsonConvert.DeserializeObject<appglobal.master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem)).id_pekerjaan_utama == 89 && PekerjaanUtamaTextBox.Text == "")
            {
                await DisplayAlert("Peringatan", "Pekerjaan utama dengan jenis LAINNYA belum diisi", "Ok");
            }
            else
            {
                loader.IsVisible = false;

                // A matched record, or either of the two named transaction tables, skips the
                // registry check and goes straight on.
                if (dtks_existing == true || sikspadu_transaction_table == "assessment-p3ke" || sikspadu_transaction_table == "assessment-usulan-dtks")
                {
                    displayJenisPpks();
                }
                else
                {
                    displayLoader();
                    // A null response is treated as a network failure. Otherwise its message text
                    // decides the outcome below.
                    appglobal.AppResponseMessage response = await CekKycLengkapCapilIndividu();
                    loader.IsVisible = false;
                    // The form is shown again before any alert, so after a rejection the user
                    // stays on it to correct the fields.
                    displayDiri();

                    if (response == null)
                    {
                        await DisplayAlert("Peringatan", "Terjadi kesalahan cek data individu, periksa jaringan anda", "Ok");
                    }
                    else
                    {
                        // Messages are compared exactly. Any other text shows no alert and leaves
                        // the user on the form.
                        if (response.message == "Data capil sesuai") displayJenisPpks();
                        else if (response.message == "Data capil tidak sesuai")
                        {
                            await DisplayAlert("Peringatan", (string)response.data, "Ok");
                        }
                        else if (response.message == "Percobaan cek NIK terlalu sering! Tunggu beberapa saat.")
                        {
                            await DisplayAlert("Peringatan", response.message, "Ok");
                        }
                        else if (response.message == "Data input capil tidak sesuai")
                        {
                            // Here data holds a JSON array of strings. For example, ["a","b"]
                            // becomes "a\nb\n" and is shown as one alert.
                            List<string> parseError = JsonConvert.DeserializeObject<List<string>>((string)response.data);
                            string errorMessage = "";
                            foreach (string item in parseError)
                            {
                                errorMessage += item + "\n";
                            }
                            await DisplayAlert("Peringatan", errorMessage, "Ok");
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Goes back from type selection to the personal form when no record matched. Otherwise it
        /// goes back to the found-record panel.
        /// </summary>
        private void BackJenisPpks(object sender, EventArgs e)
        {
            if (dtks_existing == false)
            {
                DtksData.IsVisible = false;
                DataDiri.IsVisible = true;
                DataJenisPpks.IsVisible = false;
                return;
            }
            DtksData.IsVisible = true;
            DataJenisPpks.IsVisible = false;
        }

        /// <summary>
        /// Works out the ids of the selected types and sub-types, then toggles the sub-type and
        /// disability controls. Any exception raised on the way is swallowed, which leaves
        /// visibility as it was.
        /// </summary>
        private void JenisPpksChange(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Skipped until init_done is set, so changes made while the page is still being
                // set up do not toggle anything.
                if (init_done)
                {

                    List<int> selectedJenisPpks = new List<int>();
                    foreach (int index_jenis_ppks in JenisPpksPicker.SelectedIndices)
                    {
                        // Each selected index is turned into a display name through m_jenis_ppks.
                        // That name is then looked up in the full master list to get its id. For
                        // example, indices [0,2] give the ids of the first and third names.
                        selectedJenisPpks.Add((appglobal.DataFeeder.get_m_jenis_ppks().Where(f => (f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks])).FirstOrDefault()).id_jenis_ppks);
                    }

                    List<int> selectedSubJenisPpks = new List<int>();
                    foreach (int index_sub_jenis_ppks in SubJenisPpksPicker.SelectedIndices)
                    {
                        selectedSubJenisPpks.Add((appglobal.DataFeeder.get_m_sub_jenis_ppks().Where(f => (f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks])).FirstOrDefault()).id_sub_jenis_ppks);
                    }

                    // The sub-type picker appears only while type id 7 is selected. When it is
                    // hidden, its selection is cleared so that hidden choices do not stay
                    // selected.
                    if (selectedJenisPpks.Contains(7))
                    {
                        SubJenisPpksLabel.IsVisible = true;
                        SubJenisPpksPicker.IsVisible = true;
                    }
                    else
                    {
                        SubJenisPpksLabel.IsVisible = false;
                        SubJenisPpksPicker.IsVisible = false;
                        SubJenisPpksPicker.SelectedIndices = new List<int>();
                    }

                    // The disability dropdown shows for type 7 together with sub-type 13, or for
                    // type 9 alone. For example, selecting types {7} with sub-types {13} shows it,
                    // while {7} with {12} hides it and resets it to index 0.
                    if ((selectedJenisPpks.Contains(7) && selectedSubJenisPpks.Contains(13)) || selectedJenisPpks.Contains(9))
                    {
                        JenisDisabilitasLabel.IsVisible = true;
                        JenisDisabilitasDropDown.IsVisible = true;
                    }
                    else
                    {
                        JenisDisabilitasLabel.IsVisible = false;
                        JenisDisabilitasDropDown.IsVisible = false;
                        JenisDisabilitasDropDown.SelectedIndex = 0;

                    }
                }

            }
            catch (Exception)
            {}
        }
    }
}
