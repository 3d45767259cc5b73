/*
 * Runs the assignment flow of this page. A case is picked from KasusSikspaduDropDown, and
 * PilihPenugasan copies its transaction table, category and prelist flag into fields. It then
 * opens the matching search panel and fills the category's pickers. CheckNIK checks a NIK and name
 * pair through PpksApiHandler and unlocks or locks the identity form, and NextDiri validates that
 * form before opening the questionnaire. The prelist buttons skip the search and open the
 * questionnaire directly. The shared flag dtks_existing is set by PilihPenugasan and CheckNIK, and
 * BackDiri and NextDiri read it to choose their route, so those two must run first.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using appglobal;
using System.Net.Http;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
    {
        /// <summary>
        /// Fills every TPPO-PMIB dropdown and multi-select picker. It awaits nine lookups one after
        /// another before binding any control. Because it is async void, a caller such as
        /// PilihPenugasan regains control at the first await and carries on before any control here
        /// is populated.
        /// </summary>
        private async void InitDisplayTppoPmib()
        {
            m_negara = await appglobal.DataFeeder.get_m_negara();
            m_hubungan_kepala_keluarga = await appglobal.DataFeeder.get_hubungan_kepala_keluarga();
            m_kondisi_rentan_tppo_pmib = await appglobal.DataFeeder.get_kondisi_rentan_tppo_pmib();
            m_eksploitasi_ketenagakerjaan_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_ketenagakerjaan_tppo_pmib();
            m_eksploitasi_penyiksaan_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_penyiksaan_tppo_pmib();
            m_eksploitasi_tindak_pidana_tppo_pmib = await appglobal.DataFeeder.get_eksploitasi_tindak_pidana_tppo_pmib();
            m_wirausaha = await appglobal.DataFeeder.get_m_wirausaha();
            m_bantuan_tppo_pmib = await appglobal.DataFeeder.get_bantuan_tppo_pmib();
            m_jenjang_pendidikan = await appglobal.DataFeeder.get_m_jenjang_pendidikan();
            // Single-select dropdowns bind the records themselves and show one property through
            // ItemDisplayBinding, so their SelectedItem is a record. Setting SelectedIndex to 0
            // preselects the first entry.
            TingkatPendidikanTppoPmibDropDown.ItemsSource = m_jenjang_pendidikan;
            TingkatPendidikanTppoPmibDropDown.ItemDisplayBinding = new Binding("jenjang_pendidikan");
            TingkatPendidikanTppoPmibDropDown.SelectedIndex = 0;
            StatusHubungandalamKeluargaDropDown.ItemsSource = m_hubungan_kepala_keluarga;
            StatusHubungandalamKeluargaDropDown.ItemDisplayBinding = new Binding("hub_kepala_keluarga");
            StatusHubungandalamKeluargaDropDown.SelectedIndex = 0;
            // These lookups are assigned without await, so they hand back their list directly,
            // unlike the awaited ones above.
            m_bantuan_pernah_diterima = appglobal.DataFeeder.get_m_bantuan_pernah_diterima();
            BantuanYangPernahDiterimaTppoPmibDropDown.ItemsSource = m_bantuan_pernah_diterima;
            BantuanYangPernahDiterimaTppoPmibDropDown.ItemDisplayBinding = new Binding("bantuan_pernah_diterima");
            BantuanYangPernahDiterimaTppoPmibDropDown.SelectedIndex = 0;
            NegaraPenempatanBekerjaDropDown.ItemsSource = m_negara;
            NegaraPenempatanBekerjaDropDown.ItemDisplayBinding = new Binding("nama_negara");
            NegaraPenempatanBekerjaDropDown.SelectedIndex = 0;
            // The four condition dropdowns and the reason dropdown bind whatever the fields
            // m_kondisi_fisik through m_alasan_bekerja_di_luar_negeri hold at this moment, because
            // this method does not assign them.
            KondisiFisikDropDown.ItemsSource = m_kondisi_fisik;
            KondisiFisikDropDown.ItemDisplayBinding = new Binding("kondisi_fisik");
            KondisiFisikDropDown.SelectedIndex = 0;
            KondisiPsikologisDropDown.ItemsSource = m_kondisi_psikologis;
            KondisiPsikologisDropDown.ItemDisplayBinding = new Binding("kondisi_psikologis");
            KondisiPsikologisDropDown.SelectedIndex = 0;
            KondisiPendidikanDropDown.ItemsSource = m_kondisi_pendidikan;
            KondisiPendidikanDropDown.ItemDisplayBinding = new Binding("kondisi_pendidikan");
            KondisiPendidikanDropDown.SelectedIndex = 0;
            KondisiEkonomiDropDown.ItemsSource = m_kondisi_ekonomi;
            KondisiEkonomiDropDown.ItemDisplayBinding = new Binding("kondisi_ekonomi");
            KondisiEkonomiDropDown.SelectedIndex = 0;
            AlasanBekerjadiLuarNegeriDropDown.ItemsSource = m_alasan_bekerja_di_luar_negeri;
            AlasanBekerjadiLuarNegeriDropDown.ItemDisplayBinding = new Binding("alasan_bekerja_di_luar_negeri");
            AlasanBekerjadiLuarNegeriDropDown.SelectedIndex = 0;
            // Multi-select pickers get plain string lists projected with Select, which keeps the
            // source order. A chosen index therefore maps straight back to the record list:
            // picking the third label puts 2 in SelectedIndices, which is
            // m_kondisi_rentan_tppo_pmib[2]. Assigning a new empty list clears any earlier picks.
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
            KepemilikanTempatTinggalTppoPmibDropDown.ItemDisplayBinding = new Binding("kepemilikan_tempat_tinggal");
            KepemilikanTempatTinggalTppoPmibDropDown.SelectedIndex = 0;

            m_kondisi_tempat_tinggal = appglobal.DataFeeder.get_m_kondisi_tempat_tinggal();
            KondisiTempatTinggalTppoPmibDropDown.ItemsSource = m_kondisi_tempat_tinggal;
            KondisiTempatTinggalTppoPmibDropDown.ItemDisplayBinding = new Binding("kondisi_tempat_tinggal");
            KondisiTempatTinggalTppoPmibDropDown.SelectedIndex = 0;

            // The same m_wirausaha list feeds three multi-select pickers, each through its own
            // ToList copy, plus the single-select interest dropdown. Their indices all refer to
            // the same order.
            KeterampilanyangDimilikiPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            KeterampilanyangDimilikiPicker.SelectedIndices = new List<int>();
            AdaRintisanUsahayangTelahDimilikiDropDown.ItemsSource = m_ada_rintisan_usaha_yang_telah_dimiliki;
            AdaRintisanUsahayangTelahDimilikiDropDown.ItemDisplayBinding = new Binding("ada_rintisan_usaha_yang_telah_dimiliki");
            AdaRintisanUsahayangTelahDimilikiDropDown.SelectedIndex = 0;
            RintisanUsahayangTelahDimilikiPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            RintisanUsahayangTelahDimilikiPicker.SelectedIndices = new List<int>();
            PotensiWirausahaAtauBekerjaPicker.ItemsSource = m_wirausaha.Select(e => e.wirausaha).ToList();
            PotensiWirausahaAtauBekerjaPicker.SelectedIndices = new List<int>();
            // Unlike the three pickers above, this dropdown binds the wirausaha records, so its
            // SelectedItem is a record and not a string.
            MinatUsahayangInginDigelutiDropDown.ItemsSource = m_wirausaha;
            MinatUsahayangInginDigelutiDropDown.ItemDisplayBinding = new Binding("wirausaha");
            MinatUsahayangInginDigelutiDropDown.SelectedIndex = 0;
            KebutuhanTppoPmibPicker.ItemsSource = m_bantuan_tppo_pmib.Select(e => e.bantuan_tppo_pmib).ToList();
            KebutuhanTppoPmibPicker.SelectedIndices = new List<int>();

            return;
        }

        /// <summary>
        /// Loads location categories only while SpotLokasiHANDropDown is visible, which
        /// PilihPenugasan turns on for "assessment-anak". When the dropdown is hidden, the field
        /// and the dropdown keep their previous contents.
        /// </summary>
        private async void GetLokasiHan()
        {
            if(SpotLokasiHANDropDown.IsVisible)
            {
                m_kategori_lokasi_han = await appglobal.DataFeeder.get_m_kategori_lokasi_han();
                SpotLokasiHANDropDown.ItemsSource = m_kategori_lokasi_han;
                SpotLokasiHANDropDown.ItemDisplayBinding = new Binding("kategori_lokasi_han");
                SpotLokasiHANDropDown.SelectedIndex = 0;
            }

            return;
        }

        private void GetKebutuhanAnak()
        {
            if (KebutuhanAnakPicker.IsVisible)
            {
                var tmp = appglobal.DataFeeder.get_m_kebutuhan_anak();
                m_kebutuhan_anak = tmp.Select(f => f.kebutuhan_anak).ToList();
                KebutuhanAnakPicker.ItemsSource = m_kebutuhan_anak;
            }
            KebutuhanAnakPicker.SelectedIndices = new List<int>();

            return;
        }

        /// <summary>
        /// Shares the m_jenjang_pendidikan field with InitDisplayTppoPmib, and whichever finishes
        /// last holds it. SelectedIndex -1 leaves this dropdown with no selection, unlike the
        /// TPPO-PMIB one, which preselects index 0.
        /// </summary>
        private async void GetJenjangPendidikan()
        {
            m_jenjang_pendidikan = await appglobal.DataFeeder.get_m_jenjang_pendidikan();
            TingkatPendidikanDropDown.ItemsSource = m_jenjang_pendidikan;
            TingkatPendidikanDropDown.ItemDisplayBinding = new Binding("jenjang_pendidikan");
            TingkatPendidikanDropDown.SelectedIndex = -1;

            return;
        }

        /// <summary>
        /// Copies the selected case's question, category and source into the detail labels. It
        /// assumes a case is selected, since the cast result is read without a null check.
        /// </summary>
        private void DisplayDetilKasus(System.Object sender, System.EventArgs e)
        {
            sikspadu_ref_data sikspadu = (sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem;
            DetilKasus.Text = sikspadu.question;
            DetilKategori.Text = sikspadu.category;
            DetilSumber.Text = sikspadu.source;

            return;
        }

        /// <summary>
        /// Runs two independent chains. The first picks the search panel and sets dtks_existing
        /// from the transaction table. The second picks the category-specific initialisation. Both
        /// compare exact, case-sensitive strings.
        /// </summary>
        private void PilihPenugasan(System.Object sender, System.EventArgs e)
        {
            // Reads SelectedItem three times, so a case must be selected before this handler runs.
            this.sikspadu_transaction_table = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_table;
            this.category = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).category;
            this.is_prelist = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).is_prelist;

            // The named tables are tested before is_prelist, so each of them reaches its dedicated
            // search even when it is flagged as a prelist. For example,
            // "assessment-lansia-prelist" goes to displayPrelistLansiaSearch, while an unnamed
            // table with is_prelist true goes to displayPrelistSearch with its table name. The
            // p3ke, usulan-dtks and plain NIK routes set dtks_existing false, and every prelist
            // route sets it true.
            if (this.sikspadu_transaction_table == "assessment-p3ke")
            {
                displayPrelistP3keSearch();
                this.dtks_existing = false;
            }
            else if (this.sikspadu_transaction_table == "assessment-usulan-dtks")
            {
                displayPrelistUsulanDtksSearch();
                this.dtks_existing = false;
            }
            else if (this.sikspadu_transaction_table == "assessment-anak-yapi-prelist")
            {
                displayPrelistYapiSearch();
                this.dtks_existing = true;
            }
            else if (this.sikspadu_transaction_table == "assessment-anak-yapi-lembaga-prelist")
            {
                displayPrelistYapiLembagaSearch();
                this.dtks_existing = true;
            }
            else if (this.sikspadu_transaction_table == "assessment-difabel-prelist")
            {
                displayPrelistDifabelSearch();
                this.dtks_existing = true;
            }
            else if (this.sikspadu_transaction_table == "assessment-difabel-lembaga-prelist")
            {
                displayPrelistDifabelLembagaSearch();
                this.dtks_existing = true;
            }
            else if (this.sikspadu_transaction_table == "assessment-lansia-prelist")
            {
                displayPrelistLansiaSearch();
                this.dtks_existing = true;
            }
            else if (this.sikspadu_transaction_table == "assessment-lansia-lembaga-prelist")
            {
                displayPrelistLansiaLembagaSearch();
                this.dtks_existing = true;
            }
            else if (is_prelist == true)
            {
                displayPrelistSearch(this.sikspadu_transaction_table);
                this.dtks_existing = true;
            }
            else
            {
                displayNikSearch();
                this.dtks_existing = false;
            }

            // For example, table "assessment-anak" with is_prelist false reaches displayNikSearch
            // with dtks_existing false, and here it makes the HAN location and child-need controls
            // visible before InitDisplayAnak. GetLokasiHan and GetKebutuhanAnak load data only
            // when those controls are visible.
            if (this.category == "Anak")
            { 
                // An "Anak" table outside these two groups leaves the four controls as they were
                // before InitDisplayAnak.
                if (this.sikspadu_transaction_table == "assessment-anak")
                {
                    SpotLokasiHANDropDown.IsVisible = true;
                    KebutuhanAnakPicker.IsVisible = true;
                    LokasiHanLabel.IsVisible = true;
                    KebutuhanAnakLabel.IsVisible = true;
                }
                else if (this.sikspadu_transaction_table == "assessment-anak-yapi" || this.sikspadu_transaction_table == "assessment-anak-yapi-prelist" || this.sikspadu_transaction_table == "assessment-anak-yapi-lembaga-prelist")
                {
                    SpotLokasiHANDropDown.IsVisible = false;
                    KebutuhanAnakPicker.IsVisible = false;
                    LokasiHanLabel.IsVisible = false;
                    KebutuhanAnakLabel.IsVisible = false;
                }
                InitDisplayAnak();
            }
            else if(this.category == "Difabel")
            {
                InitDisplayDifabel();
            }
            else if (this.category == "Lansia")
            {
                InitDisplayLansia();
            }
            else if (this.category == "TPPO-PMIB")
            {
                // Not awaited, so this handler returns while the TPPO-PMIB lookups are still
                // pending.
                InitDisplayTppoPmib();
            }

            return;
        }

        /// <summary>
        /// Checks the NIK and name against the remote service and routes by the integer code it
        /// returns. Any exception, including a null search text hitting ToUpper, lands in the catch
        /// block.
        /// </summary>
        private async void CheckNIK(System.Object sender, System.EventArgs e)
        {
            displayLoader();

            try
            {
                // Reset first, so only a code-0 result leaves dtks_existing true.
                this.dtks_existing = false;
                string nik_search = NikSearch.Text.ToUpper();
                string nama_search = NamaSearch.Text.ToUpper();

                // Length counts characters, not digits. For example, "12345" is 5 long and
                // triggers the 16-digit alert, while any 16 characters with a non-empty name pass.
                if (nik_search.Length == 16 && nama_search.Length > 0)
                {
                    // Clears the 13 answer slots before the remote check, so answers from an
                    // earlier target never carry over.
                    jawaban_kuesioner = new List<string> { "", "", "", "", "", "", "", "", "", "", "", "", "" };

                    // Only -4, -3, -2, -1, 13 and 0 have branches. Any other code takes none of
                    // them and shows no message.
                    int isDtksExist = await appglobal.PpksApiHandler.isDtksExist(nik_search, nama_search);

                    if (isDtksExist == -4)
                    {
                        await DisplayAlert("Peringatan", "Gagal cek Data! Cek koneksi anda", "Ok");
                        displayNikSearch();
                    }
                    else if (isDtksExist == -3)
                    {
                        await DisplayAlert("Peringatan", "Percobaan cek Data terlalu sering! Tunggu beberapa saat.", "Ok");
                        displayNikSearch();
                    }
                    else if (isDtksExist == -2)
                    {
                        await DisplayAlert("Peringatan", "NIK sudah terdata!", "Ok");
                        displayNikSearch();
                    }
                    else if (isDtksExist == -1)
                    {
                        // For a target the service does not find, the NIK and name are pre-filled
                        // and locked. Every other identity field is unlocked and reset, with the
                        // birth date set to today, so the user enters the data by hand. Because
                        // dtks_existing is false, NextDiri will then run the individual data
                        // check.
                        await DisplayAlert("Peringatan", "Data tidak ditemukan! Silahkan isi data KYC Capil", "Ok");
                        this.dtks_existing = false;
                        NikText.Text = nik_search;
                        NamaPenerimaText.Text = nama_search;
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
                    else if (isDtksExist == 13)  //nik sudah meninggal 
                    {
                        await DisplayAlert("Peringatan", "NIK dinyatakan sudah meninggal!", "Ok");
                        displayNikSearch();
                    }
                    else if (isDtksExist == 0) //nik ada
                    {
                        // For a found target, the values go to nama_penerima and nik, which are
                        // different controls from NikText and NamaPenerimaText. Every identity
                        // field is locked, and dtks_existing becomes true, so NextDiri skips the
                        // remote check.
                        nama_penerima.Text = nama_search;
                        nik.Text = nik_search;
                        displayDtksData();
                        this.dtks_existing = true;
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
                    // A NIK that is not 16 characters long or an empty name gets a message here.
                    if (nik_search.Length != 16)
                    {
                        await DisplayAlert("Peringatan", "NIK harus 16 digit!", "Ok");
                        displayNikSearch();
                    }else if (nama_search.Length == 0)
                    {
                        await DisplayAlert("Peringatan", "Nama tidak boleh kosong!", "Ok");
                        displayNikSearch();
                    }
                }
            }
            catch (Exception ex)
            { 
                // Logs the message together with the stack trace, then shows a generic failure
                // alert and returns to the NIK search panel.
                appglobal.AppGlobal.console_log("err check nik", ex.Message + ex.StackTrace);
                await DisplayAlert("Peringatan", "Gagal cek Data!", "Ok");
                displayNikSearch();
            }
            return;
        }

        /// <summary>
        /// Starts the questionnaire at page 1 with no further checks. It relies on kuesioner_aktif
        /// being set before setIsiKuesioner reads it.
        /// </summary>
        private void ProsesDataNikDtks(System.Object sender, System.EventArgs e)
        {
            kuesioner_aktif = 1;
            displayKuesioner();
            setIsiKuesioner(kuesioner_aktif);
            return;
        }

        /// <summary>
        /// Goes back to whichever panel led to the form: the data view when dtks_existing is true,
        /// otherwise the NIK search. It then hides the form and the category panel.
        /// </summary>
        private void BackDiri(System.Object sender, System.EventArgs e)
        {
            if (dtks_existing == true)
            {
                DtksData.IsVisible = true;
            }
            else
            {
                nikSearch.IsVisible = true;
            }
            DataDiri.IsVisible = false;
            DataJenisPpks.IsVisible = false;
            return;
        }

        /// <summary>
        /// Validates the occupation before anything else. Both checks return early and leave the
        /// form open.
        /// </summary>
        private async void NextDiri(System.Object sender, System.EventArgs e)
        {
            if (PekerjaanDropDown.SelectedItem == null)
            {
                await DisplayAlert("Peringatan", "Pekerjaan belum dipilih, cek penyempitan pilihan pekerjaan", "Ok");
                return;
            }
            // When the selected occupation has id_pekerjaan_utama 89, the free-text field
            // PekerjaanUtamaTextBox must be non-empty.
            if (((master_pekerjaan_utama)PekerjaanDropDown.SelectedItem).id_pekerjaan_utama==89 && PekerjaanUtamaTextBox.Text=="")
            {
                await DisplayAlert("Peringatan", "Pekerjaan utama dengan jenis LAINNYA belum diisi", "Ok");
                return;
            }

            loader.IsVisible = false;

            // A target confirmed by CheckNIK goes straight to questionnaire page 1. A target
            // entered by hand must first pass CekKycLengkapCapilIndividu.
            if (dtks_existing == true)
            {
                kuesioner_aktif = 1;
                displayKuesioner();
                setIsiKuesioner(kuesioner_aktif);
            }
            else
            {
                displayLoader();
                
                AppResponseMessage response = await this.CekKycLengkapCapilIndividu();

                loader.IsVisible = false;

                // The form is redisplayed after the loader before any alert, so on every
                // non-success path the user stays on the form to correct it.
                displayDiri();

                // Routes on the exact message text. A null response means the call failed. Only
                // "Data capil sesuai" opens the questionnaire, and an unmatched message shows
                // nothing.
                if (response == null)
                    {
                        await DisplayAlert("Peringatan", "Terjadi kesalahan cek data individu, periksa jaringan anda", "Ok");
                    }
                    else if (response.message == "Data capil sesuai")  //diberi data dari dukcapil 
                    {
                        kuesioner_aktif = 1;
                        displayKuesioner();
                        setIsiKuesioner(kuesioner_aktif);
                    }
                    else if (response.message == "Data capil tidak sesuai") //status gagal memberi data dari dukcapil, silakan isi admin dukcapil
                    {
                        // For this message, data is cast straight to String and shown as the alert
                        // body.
                        await DisplayAlert("Peringatan", (String)response.data, "Ok");
                    }
                    else if (response.message == "Percobaan cek NIK terlalu sering! Tunggu beberapa saat.")
                    {
                        await DisplayAlert("Peringatan", response.message, "Ok");
                    }
                    else if (response.message == "Data input capil tidak sesuai") //status gagal memberi data dari dukcapil, silakan isi admin dukcapil  
                    {
                        // Here data holds a JSON array of strings, one per failed point. For
                        // example, ["A","B"] produces the header line followed by "A\n" and "B\n".
                        var gagal = JsonConvert.DeserializeObject<List<String>>((String)response.data);
                        var txt = "";
                        txt = txt + "Pengecekan data Dukcapil Target Survey mengalami kegagalan di poin-poin berikut :\n";
                        foreach (String item in gagal)
                        {
                            txt = txt + item + "\n";
                        }
                        await DisplayAlert("Peringatan", txt, "Ok");
                    }
            }

            return;
        }

        /// <summary>
        /// The button's BindingContext is the prelist row. Its nik, nama and no_kk go into both the
        /// search boxes and the form fields, and then the list is hidden. It clears the answers and
        /// opens questionnaire page 1, skipping CheckNIK. backend_mode keeps whatever value it
        /// already had.
        /// </summary>
        private void SurveyPrelist(System.Object sender, System.EventArgs e)
        {
            appglobal.prelist_survey prelist_survey = (appglobal.prelist_survey)((Button)sender).BindingContext;
            NikSearch.Text = prelist_survey.nik;
            NikText.Text = prelist_survey.nik;
            NamaSearch.Text = prelist_survey.nama;
            NamaPenerimaText.Text = prelist_survey.nama;
            NokkText.Text = prelist_survey.no_kk;
            prelistSurveyFrame.IsVisible = false;
            jawaban_kuesioner = new List<string> { "", "", "", "", "", "", "", "", "", "", "", "", "" };
            kuesioner_aktif = 1;
            displayKuesioner();
            setIsiKuesioner(kuesioner_aktif);

            return;
        }

        /// <summary>
        /// Same steps as SurveyPrelist, except backend_mode is set to "update" first. The later
        /// save step can tell an update from a new survey only by this field.
        /// </summary>
        private void UpdateSurveyPrelist(System.Object sender, System.EventArgs e)
        {
            appglobal.prelist_survey prelist_survey = (appglobal.prelist_survey)((Button)sender).BindingContext;
            this.backend_mode = "update";
            NikSearch.Text = prelist_survey.nik;
            NikText.Text = prelist_survey.nik;
            NamaSearch.Text = prelist_survey.nama;
            NamaPenerimaText.Text = prelist_survey.nama;
            NokkText.Text = prelist_survey.no_kk;
            prelistSurveyFrame.IsVisible = false;
            jawaban_kuesioner = new List<string> { "", "", "", "", "", "", "", "", "", "", "", "", "" };
            kuesioner_aktif = 1;
            displayKuesioner();
            setIsiKuesioner(kuesioner_aktif);

            return;
        }
    }
}
