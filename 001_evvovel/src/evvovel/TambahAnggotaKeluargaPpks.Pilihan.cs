/*
 * Runs the choice and lookup controls of the page for adding a family member. Text filters narrow
 * the occupation and children's-institution pickers. Cascading region pickers (province, regency,
 * district, village), one set for the person and one for the guardian, load each level from
 * GeoApiHandler. Parent status, institution service and photo permission show or hide parts of the
 * form. The KYC helpers read the filled-in fields, turn the selected picker items into typed
 * models and pass them to PpksApiHandler.CekKycLengkapCapil. Both region chains write the same
 * m_kab, m_kecamatan and m_kelurahan fields, so the chain that ran last owns them.
 */
using Plugin.FirebasePushNotification;

using System;
using System.Linq;

using Xamarin.Forms;
using appglobal;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http;

namespace evvovel
{
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {
        /// <summary>
        /// Filters the current-occupation picker by the search box text. Matching is
        /// case-insensitive because both sides are upper-cased; for example, "tani" matches
        /// "PETANI".
        /// </summary>
        private void SearchPekerjaanSekarang(System.Object sender, System.EventArgs e)
        {
            var filter_pekerjaan_string = SearchPekerjaanSekarangTextBox.Text;

            if (string.IsNullOrEmpty(filter_pekerjaan_string))
            {
                // An empty filter makes the filtered variable the same list instance as the master
                // list, not a copy. A null Text is handled the same way as an empty one.
                filtered_master_pekerjaan_utama_sekarang = master_pekerjaan_utama_sekarang;
            }
            else if (filter_pekerjaan_string != "")
            {
                // ToList builds a new list, so the fallback entry added below goes into this copy
                // and not into the master list.
                filtered_master_pekerjaan_utama_sekarang = master_pekerjaan_utama_sekarang.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }
            // When nothing matches, the picker still gets one entry: the master item whose
            // id_pekerjaan_utama is 89. SingleOrDefault throws if more than one item has that id.
            if(filtered_master_pekerjaan_utama_sekarang.Count == 0)
            {
                filtered_master_pekerjaan_utama_sekarang.Add(master_pekerjaan_utama_sekarang.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            // Assigning ItemsSource and then SelectedIndex 0 makes the first remaining entry the
            // chosen one after every search.
            PekerjaanSekarangDropDown.ItemsSource = filtered_master_pekerjaan_utama_sekarang;
            
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanSekarangDropDown.SelectedIndex = 0;
        }
        /// <summary>
        /// Does the same as SearchPekerjaanSekarang for the guardian's occupation picker, using its
        /// own master and filtered lists.
        /// </summary>
        private void SearchPekerjaanWali(System.Object sender, System.EventArgs e)
        {
            var filter_pekerjaan_string = SearchPekerjaanWaliTextBox.Text;

            // An empty or null filter shares the master list instance, as in the
            // current-occupation search.
            if (string.IsNullOrEmpty(filter_pekerjaan_string))
            {
                filtered_master_pekerjaan_utama_wali = master_pekerjaan_utama_wali;
            }
            else if (filter_pekerjaan_string != "")
            {
                filtered_master_pekerjaan_utama_wali = master_pekerjaan_utama_wali.Where(f => f.pekerjaan_utama.ToUpper().Contains(filter_pekerjaan_string.ToUpper())).ToList();
            }

            // The same fallback to the id 89 entry applies when the guardian search matches
            // nothing.
            if (filtered_master_pekerjaan_utama_wali.Count == 0)
            {
                filtered_master_pekerjaan_utama_wali.Add(master_pekerjaan_utama_wali.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            PekerjaanWaliDropDown.ItemsSource = filtered_master_pekerjaan_utama_wali;
            
            PekerjaanWaliDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanWaliDropDown.SelectedIndex = 0;
        }

        /// <summary>
        /// First step of the person's region cascade: once a province is picked, this loads its
        /// regencies. While pre_filled is true the handler does nothing, so region lists set
        /// elsewhere are not replaced.
        /// </summary>
        private async void KabCek(System.Object sender, System.EventArgs e)
        {
            if (PropinsiDropDown.SelectedIndex != -1 && pre_filled == false)
            {
                // The JSON round trip turns the untyped SelectedItem into an m_propinsi by copying
                // matching property names, so only its id is needed from the item.
                m_kab = await GeoApiHandler.GetKab(JsonConvert.DeserializeObject<m_propinsi>(JsonConvert.SerializeObject(PropinsiDropDown.SelectedItem)).id);
                KabDropDown.ItemsSource = m_kab;
                KabDropDown.ItemDisplayBinding = new Binding("nama");
                // Selecting index 0 gives KabDropDown a current item, which KecCek then reads to
                // load the next level.
                KabDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Second step: loads the districts of the selected regency into KecamatanDropDown, under
        /// the same pre_filled guard.
        /// </summary>
        private async void KecCek(System.Object sender, System.EventArgs e)
        {
            if (KabDropDown.SelectedIndex != -1 && pre_filled == false)
            {
                m_kecamatan = await GeoApiHandler.GetKecamatan(JsonConvert.DeserializeObject<m_kab>(JsonConvert.SerializeObject(KabDropDown.SelectedItem)).id);
                KecamatanDropDown.ItemsSource = m_kecamatan;
                KecamatanDropDown.ItemDisplayBinding = new Binding("nama");
                KecamatanDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Last step: loads the villages of the selected district. The chosen village id is what
        /// CekKycLengkapCapilIndividu later sends.
        /// </summary>
        private async void KelCek(System.Object sender, System.EventArgs e)
        {
            if (KecamatanDropDown.SelectedIndex != -1 && pre_filled == false)
            {
                m_kelurahan = await GeoApiHandler.GetKelurahan(JsonConvert.DeserializeObject<m_kecamatan>(JsonConvert.SerializeObject(KecamatanDropDown.SelectedItem)).id);
                KelurahanDropDown.ItemsSource = m_kelurahan;
                KelurahanDropDown.ItemDisplayBinding = new Binding("nama");
                KelurahanDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Guardian version of KabCek. It writes the same m_kab field as the person's chain,
        /// replacing whatever that chain stored.
        /// </summary>
        private async void KabCekWali(System.Object sender, System.EventArgs e)
        {
            if (PropinsiWaliDropDown.SelectedIndex != -1 && pre_filled == false)
            {
                m_kab = await GeoApiHandler.GetKab(JsonConvert.DeserializeObject<m_propinsi>(JsonConvert.SerializeObject(PropinsiWaliDropDown.SelectedItem)).id);
                KabWaliDropdown.ItemsSource = m_kab;
                KabWaliDropdown.ItemDisplayBinding = new Binding("nama");
                KabWaliDropdown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Guardian version of KecCek, filling KecamatanWaliDropDown from the regency chosen in
        /// KabWaliDropdown.
        /// </summary>
        private async void KecCekWali(System.Object sender, System.EventArgs e)
        {
            if (KabWaliDropdown.SelectedIndex != -1 && pre_filled == false)
            {
                m_kecamatan = await GeoApiHandler.GetKecamatan(JsonConvert.DeserializeObject<m_kab>(JsonConvert.SerializeObject(KabWaliDropdown.SelectedItem)).id);
                KecamatanWaliDropDown.ItemsSource = m_kecamatan;
                KecamatanWaliDropDown.ItemDisplayBinding = new Binding("nama");
                KecamatanWaliDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Guardian version of KelCek. Its village choice feeds CekKycLengkapCapilWali.
        /// </summary>
        private async void KelCekWali(System.Object sender, System.EventArgs e)
        {
            if (KecamatanWaliDropDown.SelectedIndex != -1 && pre_filled == false)
            {
                m_kelurahan = await GeoApiHandler.GetKelurahan(JsonConvert.DeserializeObject<m_kecamatan>(JsonConvert.SerializeObject(KecamatanWaliDropDown.SelectedItem)).id);
                KelurahanWaliDropDown.ItemsSource = m_kelurahan;
                KelurahanWaliDropDown.ItemDisplayBinding = new Binding("nama");
                KelurahanWaliDropDown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Collects the person's identity fields from the form and returns the result of the
        /// civil-registry KYC check. Every picker it reads needs a selected item, because the
        /// deserialized model's property is read at once.
        /// </summary>
        private async Task<AppResponseMessage> CekKycLengkapCapilIndividu()
        {
            // get data dari capil
            var nik = NikText.Text;
            var nama_penerima = NamaPenerimaText.Text;
            var id_kelurahan = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanDropDown.SelectedItem)).id;
            var nkk = NokkText.Text;
            var jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminDropDown.SelectedItem)).jenis_kelamin;
            // The birth date is sent as day-month-year with dashes; for example, 5 March 2010
            // becomes "05-03-2010".
            var tanggal_lahir = TanggalLahirDt.Date.ToString("dd-MM-yyyy");
            var status_kawin = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinDropDown.SelectedItem)).status_perkawinan;
            // The occupation is sent as its text (pekerjaan_utama), not its id.
            var pekerjaan = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem)).pekerjaan_utama;
            var nama_ibu = NamaIbuKandungText.Text;
            var alamat = AlamatText.Text;
            var tempat_lahir = TempatLahirText.Text;


            // The fields are passed positionally, so their order must match the parameter order of
            // CekKycLengkapCapil.
            return await PpksApiHandler.CekKycLengkapCapil(nik, nama_penerima, id_kelurahan, nkk, jenis_kelamin, tanggal_lahir, status_kawin, pekerjaan, nama_ibu, alamat, tempat_lahir);
        }
        /// <summary>
        /// Same check as CekKycLengkapCapilIndividu, but it reads the guardian's fields and
        /// pickers.
        /// </summary>
        private async Task<AppResponseMessage> CekKycLengkapCapilWali()
        {
            // get data dari capil
            var nik = NikWaliText.Text;
            var nama_penerima = NamaWaliText.Text;
            var id_kelurahan = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanWaliDropDown.SelectedItem)).id;
            var nkk = NokkWaliText.Text;
            var jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminWaliDropDown.SelectedItem)).jenis_kelamin;
            var tanggal_lahir = TanggalLahirWaliDt.Date.ToString("dd-MM-yyyy");
            var status_kawin = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinWaliDropDown.SelectedItem)).status_perkawinan;
            var pekerjaan = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanWaliDropDown.SelectedItem)).pekerjaan_utama;
            var nama_ibu = NamaIbuWaliText.Text;
            var alamat = AlamatWaliText.Text;
            var tempat_lahir = TempatLahirWaliText.Text;


            return await PpksApiHandler.CekKycLengkapCapil(nik, nama_penerima, id_kelurahan, nkk, jenis_kelamin, tanggal_lahir, status_kawin, pekerjaan, nama_ibu, alamat, tempat_lahir);
        }

        /// <summary>
        /// Stores whether the chosen location category allows photos and changes the
        /// individual-documentation label to optional or required.
        /// </summary>
        private void SetDiijinkanFoto(System.Object sender, System.EventArgs e)
        {
            // A direct cast, unlike the JSON round trip used elsewhere, so the selected item must
            // really be an m_kategori_lokasi_han.
            diijinkan_foto = ((m_kategori_lokasi_han)SpotLokasiHANDropDown.SelectedItem).diijinkan_foto;
            if (!diijinkan_foto)
            {
                label_dok_individu.Text = "Dokumentasi Individu (Jika Diijinkan)";
            } else
            {
                label_dok_individu.Text = "Dokumentasi Individu (Wajib)";
            }
        }


        /// <summary>
        /// Returning true tells Xamarin.Forms the back press is handled, so the hardware back
        /// button does not leave this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        /// <summary>
        /// Resets the guardian section and all proof-of-death or missing-parent inputs, then shows
        /// only the ones that fit the chosen parent status. The init_done check keeps it from
        /// running before the page has finished setting up.
        /// </summary>
        private void StatusOrangTuaCek(System.Object sender, System.EventArgs e)
        {
            if (init_done)
            {
                var id_status_orang_tua_p = JsonConvert.DeserializeObject<m_status_orang_tua>(JsonConvert.SerializeObject(StatusOrangTuaDropDown.SelectedItem)).status_orang_tua;

                DataWali.IsVisible = false;
                BuktiMeninggalAyah.IsVisible = false;
                BuktiMeninggalIbu.IsVisible = false;
                BuktiOrtuTidakDitemukan.IsVisible = false;

                // Clearing the images and stored photo paths means a proof taken for an earlier
                // status is not kept after the status changes.
                img_bukti_meninggal_ayah.Source = null;
                img_bukti_meninggal_ibu.Source = null;
                img_bukti_ortu_tidak_ditemukan.Source = null;

                path_foto_bukti_meninggal_ayah = null;
                path_foto_bukti_meninggal_ibu = null;
                path_foto_bukti_ortu_tidak_ditemukan = null;

                // "Orang tua lengkap", and any status not listed below, leaves everything hidden
                // after the reset.
                if (id_status_orang_tua_p == "Orang tua lengkap")
                {

                }
                else if (id_status_orang_tua_p == "Yatim")
                {
                    DataWali.IsVisible = true;
                    BuktiMeninggalAyah.IsVisible = true;
                }
                else if (id_status_orang_tua_p == "Piatu")
                {
                    DataWali.IsVisible = true;
                    BuktiMeninggalIbu.IsVisible = true;
                }
                else if (id_status_orang_tua_p == "Yatim Piatu")
                {
                    DataWali.IsVisible = true;
                    BuktiMeninggalAyah.IsVisible = true;
                    BuktiMeninggalIbu.IsVisible = true;
                }
                else if (id_status_orang_tua_p == "Tidak diketahui keberadaannya")
                {
                    DataWali.IsVisible = true;
                    BuktiOrtuTidakDitemukan.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Shows the institution search box, label and picker only when the answer is "Ya"; any
        /// other answer hides all three.
        /// </summary>
        private void MendapatkanLayananLembagaCek(System.Object sender, System.EventArgs e)
        {
            // The null check skips the moments when the picker has no selection, such as right
            // after its items are replaced.
            if(((Picker)sender).SelectedItem != null)
            {
                var mendapatkan = ((m_mendapatkan_layanan_lembaga)MendapatkanLayananLembagaDropDown.SelectedItem).mendapatkan_layanan_lembaga;

                if (mendapatkan == "Ya")
                {
                    SearchLksAnakTextBox.IsVisible = true;
                    LksAnakLabel.IsVisible = true;
                    LksAnakDropDown.IsVisible = true;
                }
                else
                {
                    SearchLksAnakTextBox.IsVisible = false;
                    LksAnakLabel.IsVisible = false;
                    LksAnakDropDown.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Filters the children's-institution picker by case-insensitive substring on nama_lembaga.
        /// Unlike the occupation search there is no fallback, so a search with no match leaves the
        /// picker empty.
        /// </summary>
        private void SearchLksAnak(System.Object sender, TextChangedEventArgs e)
        {
            var filter_lks_anak_string = SearchLksAnakTextBox.Text;
            if (filter_lks_anak_string == "")
            {
                // An empty search shows the full institution list as the same list instance.
                filtered_m_lks_anak = m_lks_anak;
            }
            else if (filter_lks_anak_string != "")
            {
                filtered_m_lks_anak = m_lks_anak.Where(f => f.nama_lembaga.ToUpper().Contains(filter_lks_anak_string.ToUpper())).ToList();
            }
            LksAnakDropDown.ItemsSource = filtered_m_lks_anak;
            LksAnakDropDown.ItemDisplayBinding = new Binding("nama_lembaga");
            LksAnakDropDown.SelectedIndex = 0;
        }
        /// <summary>
        /// Each photo handler passes a caption and its target Image to GetPicture.
        /// StatusOrangTuaCek clears these images when the parent status changes.
        /// </summary>
        private async void AmbilGambarBuktiOrtuTidakDitemukan(Object sender, System.EventArgs e)
        {
            await GetPicture("Bukti Orang Tua Tidak Ditemukan", img_bukti_ortu_tidak_ditemukan);
        }
        private async void AmbilGambarBuktiMeninggalAyah(Object sender, System.EventArgs e)
        {
            await GetPicture("Bukti Ayah Meninggal", img_bukti_meninggal_ayah);
        }
        private async void AmbilGambarBuktiMeninggalIbu(Object sender, System.EventArgs e)
        {
            await GetPicture("Bukti Ibu Meninggal", img_bukti_meninggal_ibu);
        }
    }
}
