/*
 * Shows the household members of one assessment and lets the user edit a member's current address
 * and job, delete a member, and send description or rating updates to the server.
 * ViewAnggotaKeluarga builds one card per member, and each card's buttons carry that member record
 * in their BindingContext to EditIndividu and DeleteIndividu. EditIndividu fills the edit form.
 * SearchPekerjaanSekarang and CheckPekerjaanSekarang drive the job picker, where the entry with id
 * 89 turns on a free-text box, and SimpanData reads both to build the update. Switching IsVisible
 * on viewAnggotaKeluarga, listData, SorterArea and DokumentasiPppks moves the user between the
 * list, the member panel and the edit form. After each successful update the data is refreshed and
 * the page goes back to the list.
 */
using appglobal;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    public partial class DataTitikPpks : ContentPage
    {
        /// <summary>
        /// Runs when a list row's button is tapped; the button's BindingContext must be a
        /// ppks_assessment_public_data. The list and sorter are hidden and the member panel is
        /// shown. Each member becomes a vertical StackLayout of labels, then an optional photo,
        /// then optional child, difabel and lansia sections, then action buttons and a gray
        /// separator line.
        /// </summary>
        private async void ViewAnggotaKeluarga(object sender, EventArgs e)
        {
            viewAnggotaKeluarga.IsVisible = true;
            listData.IsVisible = false;
            SorterArea.IsVisible = false;
            ppks_assessment_public_data ppks_assessment_public_data = (ppks_assessment_public_data)((Button)sender).BindingContext;
            // Clears the cards of the assessment shown before, so they do not pile up when another
            // assessment is opened.
            AnggotaKeluargaStack.Children.Clear();
            // Gives each card a running 1-based number, so the second member's heading reads "2.
            // NAME (nik)".
            int no_anggota_keluarga = 0;
            foreach (ppks_assessment_individu_public_data individu in ppks_assessment_public_data.ppks_assessment_individu_list)
            {
                StackLayout sl = new StackLayout();
                sl.VerticalOptions = LayoutOptions.Fill;
                sl.Orientation = StackOrientation.Vertical;
                no_anggota_keluarga++;
                Label nama_group_label = new Label()
                {
                    Text = no_anggota_keluarga.ToString() + ". " + individu.nama.ToUpper() + " (" + individu.nik + ")",
                    FontSize = 18,
                    TextColor = Color.Black,
                    Margin = new Thickness(0, 3, 0, 0)
                };
                sl.Children.Add(nama_group_label);
                Label waktu_pengambilan_foto_label = new Label()
                {
                    Text = individu.tanggal_foto_individu.ToString("dd/MM/yyyy"),
                    FontSize = 14,
                    TextColor = Color.Black,
                    Margin = new Thickness(10, 3, 0, 0)
                };
                sl.Children.Add(waktu_pengambilan_foto_label);
                Label jenis_kelamin_pekerjaan_label = new Label()
                {
                    Text = individu.jenis_kelamin + ", " + individu.pekerjaan_utama + " (skrg: " + individu.pekerjaan_sekarang + ")",
                    FontSize = 14,
                    TextColor = Color.Black,
                    Margin = new Thickness(10, 3, 0, 0)
                };
                sl.Children.Add(jenis_kelamin_pekerjaan_label);
                // Builds the address from the KTP address, the current address and four region
                // names. All four are looked up from the same id_wilayah and awaited one after
                // another. Each card is added only after all its lookups finish, so cards appear
                // one at a time in list order.
                Label alamat_label = new Label()
                {
                    Text = individu.alamat_ktp + " (skrg: " + individu.alamat_sekarang +"), " +
                    await DataFeeder.GetNamaKel(individu.id_wilayah) + ", " +
                    await DataFeeder.GetNamaKec(individu.id_wilayah) + ", " +
                    await DataFeeder.GetNamaKab(individu.id_wilayah) + ", " +
                    await DataFeeder.GetNamaProp(individu.id_wilayah),
                    FontSize = 14,
                    TextColor = Color.Black,
                    Margin = new Thickness(10, 3, 0, 0)
                };
                sl.Children.Add(alamat_label);
                // The disability and PPKS line is added for every transaction table except
                // "assessment-keluarga-miskin". It joins the matching disability name from the
                // master list with the PPKS kinds formatted by PpksApiHandler.
                if(ppks_assessment_public_data.sikspadu_transaction_table != "assessment-keluarga-miskin")
                {
                    Label jenis_ppks_label = new Label()
                    {
                        Text = DataFeeder.get_m_jenis_disabilitas().Where(f => f.id_disabilitas == individu.id_disabilitas).FirstOrDefault().jenis_disabilitas + " (" + PpksApiHandler.get_list_ppks_string(individu.list_jenis_ppks) + ")",
                        FontSize = 14,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(jenis_ppks_label);
                }
                // A non-empty photo file name gives a remote image. Any other value, including an
                // empty name, gives a red "Tidak ada foto" label.
                if (individu.lokasi_foto_individu != "")
                {
                    CachedImage image = new CachedImage();
                    // The URL joins the base address, the image method, the encoded "/ppks" prefix
                    // and the photo timestamp encoded as a "/yyyy/MM/dd/HH/" folder path with a
                    // 24-hour hour. The file name and the image key follow, so the folder comes
                    // from the same timestamp shown in the date label.
                    string UrlImage = AppGlobal.get_sagis_url() + AppGlobal.IMAGE_METHOD + DataHandling.urlEncode("/ppks") + DataHandling.urlEncode(individu.tanggal_foto_individu.ToString("/yyyy/MM/dd/HH/")) + individu.lokasi_foto_individu + AppGlobal.get_image_key();
                    // FFImageLoading keeps the downloaded image for 30 days, so opening the same
                    // member again can reuse the cached copy.
                    image.CacheDuration = TimeSpan.FromDays(30);
                    image.Source = UrlImage;
                    image.HeightRequest = 200;
                    sl.Children.Add(image);
                }
                else
                {
                    Label lokasi_foto_individu_label = new Label()
                    {
                        Text = "Tidak ada foto",
                        FontSize = 14,
                        TextColor = Color.Red,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(lokasi_foto_individu_label);
                }
                // The child section is rendered only when the list holds exactly one entry. With
                // zero or several entries nothing is shown.
                if (individu.ppks_assessment_anak_list.Count == 1)
                {
                    var anak = individu.ppks_assessment_anak_list.FirstOrDefault();
                    Label data_anak_label = new Label()
                    {
                        Text = "Data Anak",
                        FontSize = 18,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(data_anak_label);
                    // The needs list arrives as text, and the exact string "[]" means it is empty.
                    // In that case the "Kebutuhan Anak" line is left out.
                    var kebutuhan_anak_exists = individu.ppks_assessment_anak_list.FirstOrDefault().list_kebutuhan_anak != "[]";
                    var lokasi_han_exists = individu.ppks_assessment_anak_list.FirstOrDefault().kategori_lokasi_han != "";
                    // Lines are joined with "\n". The optional needs line carries its own trailing
                    // newline, so "Rekomendasi" starts on a new line whether or not that line is
                    // present. The HAN location is appended last, and only when its category is
                    // not an empty string.
                    Label anak_label = new Label()
                    {
                        Text = "Tingkat pendidikan anak : " + anak.tingkat_pendidikan_anak + 
                        "\nAyah : " + anak.nama_ayah.ToUpper() + " (" + anak.nik_ayah + ")" +
                        "\nIbu : " + anak.nama_ibu.ToUpper() + " (" + anak.nik_ibu + ")" +
                        "\nWali : " + anak.nama_wali.ToUpper() + " (" + anak.nik_wali + ")" +
                        "\nStatus Ortu : " + anak.status_orang_tua +
                        "\nAkta Kelahiran : " + anak.kepemilikan_akta_kelahiran +
                        "\nBantuan pernah Diterima : " + anak.bantuan_yang_pernah_diterima +
                        "\nTempat Tinggal : " + anak.tempat_tinggal_anak +
                        "\n" + (kebutuhan_anak_exists ? "Kebutuhan Anak : " + PpksApiHandler.get_list_string(anak.list_kebutuhan_anak) + "\n" : "") +
                        "Rekomendasi : " + anak.rekomendasi + "\n" +
                        (lokasi_han_exists ? "Lokasi HAN : " + anak.kategori_lokasi_han : ""),
                        FontSize = 14,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(anak_label);
                }
                // As with the child data, the difabel section needs exactly one entry. It shows
                // only the ownership and the household of the respondent's residence.
                if (individu.ppks_assessment_difabel_list.Count == 1)
                {
                    var difabel = individu.ppks_assessment_difabel_list.FirstOrDefault();
                    Label data_difabel_label = new Label()
                    {
                        Text = "Data Difabel",
                        FontSize = 18,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(data_difabel_label);
                    Label difabel_label = new Label()
                    {
                        Text = "Tempat Tinggal Responden : " + difabel.kepemilikan_tempat_tinggal_difabel +
                        "\nResponden Tinggal Bersama : " + difabel.tempat_tinggal_difabel,
                        FontSize = 14,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(difabel_label);
                }
                // The lansia section also needs exactly one entry. Its main-problem and needs
                // lists are text too and are skipped when they equal "[]".
                if (individu.ppks_assessment_lansia_list.Count == 1)
                {
                    var lansia = individu.ppks_assessment_lansia_list.FirstOrDefault();
                    Label data_lansia_label = new Label()
                    {
                        Text = "Data Lansia",
                        FontSize = 18,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(data_lansia_label);
                    var masalah_utama_exists = individu.ppks_assessment_lansia_list.FirstOrDefault().masalah_utama_yang_dialami_lansia != "[]";
                    var kebutuhan_lansia_exists = individu.ppks_assessment_lansia_list.FirstOrDefault().list_kebutuhan_lansia != "[]";
                    Label lansia_label = new Label()
                    {
                        Text =  "Bantuan yang Pernah Diterima : " + lansia.bantuan_yang_pernah_diterima +
                        "\nIbu : " + lansia.nama_ibu.ToUpper() +
                        "\nStruktur KK : " + lansia.struktur_kartu_keluarga +
                        "\nKepemilikan Tempat Tinggal : " + lansia.kepemilikan_tempat_tinggal_lansia +
                        "\nKondisi Tempat Tinggal : " + lansia.kondisi_tempat_tinggal_lansia +
                        "\nLingkungan Tempat Tinggal : " + lansia.tempat_tinggal_lansia +
                        "\nKeterangan Tempat Tinggal : " + lansia.keterangan_tempat_tinggal_lansia +
                        "\nKemampuan Aktivitas : " + lansia.kemampuan_aktifitas_sehari_hari+
                        "\nKemampuan Aktivitas Instrumental : " + lansia.kemampuan_aktifitas_instrumental_sehari_hari +
                        "\n" + (masalah_utama_exists ? "Masalah Utama : " + PpksApiHandler.get_list_string(lansia.masalah_utama_yang_dialami_lansia) + "\n" : "") +
                        (kebutuhan_lansia_exists ? "Kebutuhan Lansia : " + PpksApiHandler.get_list_string(lansia.list_kebutuhan_lansia) + "\n" : ""),
                        FontSize = 14,
                        TextColor = Color.Black,
                        Margin = new Thickness(10, 3, 0, 0)
                    };
                    sl.Children.Add(lansia_label);
                }
                // Horizontal action row. The edit button is added only when allow_edit is set,
                // while the delete button is added for every member.
                StackLayout sl_action = new StackLayout();
                sl_action.HorizontalOptions = LayoutOptions.FillAndExpand;
                sl_action.Orientation = StackOrientation.Horizontal;
                if(individu.allow_edit)
                {
                    Button edit_button = new Button();
                    // Storing the member on the button lets EditIndividu read the record back from
                    // sender without any lookup.
                    edit_button.BindingContext = individu;
                    edit_button.Clicked += new EventHandler(EditIndividu);
                    edit_button.BackgroundColor = Color.FromHex("#3BAFDA");
                    edit_button.TextColor = Color.White;
                    edit_button.Text = "Edit Data";
                    edit_button.HeightRequest = 30;
                    edit_button.Padding = 5;
                    edit_button.Margin = 5;
                    edit_button.HorizontalOptions = LayoutOptions.StartAndExpand;
                    sl_action.Children.Add(edit_button);
                }
                Button button = new Button();
                // Lets DeleteIndividu get the member's name, photo date and id from the tapped
                // button.
                button.BindingContext = individu;
                button.Clicked += new EventHandler(DeleteIndividu);
                button.BackgroundColor = Color.FromHex("#DA4453");
                button.TextColor = Color.White;
                button.Text = "Hapus Data Individu";
                button.HeightRequest = 30;
                button.Padding = 5;
                button.Margin = 5;
                button.HorizontalOptions = LayoutOptions.StartAndExpand;
                sl_action.Children.Add(button);
                sl.Children.Add(sl_action);
                BoxView gn = new BoxView
                {
                    Color = Color.Gray,
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.Fill
                };
                sl.Children.Add(gn);
                AnggotaKeluargaStack.Children.Add(sl);
            }
        }
        /// <summary>
        /// Swaps the member panel for the edit form and clears both job text boxes. It copies the
        /// member id into the ppks_assessment_individu_id view, whose Text is read again by
        /// SimpanData. It then preselects the picker entry whose pekerjaan_utama equals the stored
        /// current job.
        /// </summary>
        private void EditIndividu(object sender, EventArgs e)
        {
            viewAnggotaKeluarga.IsVisible = false;
            SearchPekerjaanSekarangTextBox.Text = "";
            PekerjaanUtamaSekarangTextBox.Text = "";
            DokumentasiPppks.IsVisible = true;
            var individu = ((Button)sender).BindingContext as ppks_assessment_individu_public_data;
            string nama = individu.nama;
            string alamat_sekarang = individu.alamat_sekarang;
            string pekerjaan_sekarang = individu.pekerjaan_sekarang;
            ppks_assessment_individu_id.Text = individu.ppks_assessment_individu_id.ToString();
            NamaText.Text = nama;
            AlamatSekarangText.Text = alamat_sekarang;
            AppGlobal.console_log("pekerjaan_sekarang", pekerjaan_sekarang);
            // With no match, SingleOrDefault gives null and IndexOf(null) gives -1. If two master
            // entries have the same name, SingleOrDefault throws.
            int index = master_pekerjaan_utama_sekarang.IndexOf(master_pekerjaan_utama_sekarang.Where(f => f.pekerjaan_utama == pekerjaan_sekarang).SingleOrDefault());
            AppGlobal.console_log("index", index.ToString());
            PekerjaanSekarangDropDown.SelectedIndex = index;
            // When the stored job is not in the master list, the picker falls back to index 89 and
            // the stored text goes into the manual box, so the value stays editable.
            if (index == -1)
            {
                PekerjaanSekarangDropDown.SelectedIndex = 89;
                PekerjaanUtamaSekarangTextBox.Text = pekerjaan_sekarang;
            }
                
        }
        /// <summary>
        /// Rebuilds the picker from the master job list filtered by the search text. Matching is a
        /// case-insensitive substring test, so "tani" keeps every entry whose upper-cased name
        /// contains "TANI". An empty search restores the whole master list.
        /// </summary>
        private void SearchPekerjaanSekarang(object sender, EventArgs e)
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
            // If nothing matches, the master entry with id 89 is added, so the picker is never
            // empty as long as the master list has that entry.
            if (filtered_master_pekerjaan_utama_sekarang.Count == 0)
            {
                filtered_master_pekerjaan_utama_sekarang.Add(master_pekerjaan_utama_sekarang.Where(f => f.id_pekerjaan_utama == 89).SingleOrDefault());
            }
            PekerjaanSekarangDropDown.ItemsSource = filtered_master_pekerjaan_utama_sekarang;
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            // Selecting the first item after every rebuild makes sure a job is chosen before
            // saving.
            PekerjaanSekarangDropDown.SelectedIndex = 0;
        }
        /// <summary>
        /// Shows the manual job box only while the selected entry has id 89 and hides it for any
        /// other entry. When nothing is selected, the box keeps its current visibility.
        /// </summary>
        private void CheckPekerjaanSekarang(object sender, EventArgs e)
        {
            if(PekerjaanSekarangDropDown.SelectedItem != null)
            {
                // The selected item is turned into a master_pekerjaan_utama by serialising it to
                // JSON and reading it back. This only reads fields with matching names, so no cast
                // is needed.
                var selectedPekerjaanSekarang = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanSekarangDropDown.SelectedItem));
                if (selectedPekerjaanSekarang.id_pekerjaan_utama == 89)
                {
                    IsiManualPekerjaanSekarangTarget.IsVisible = true;
                }
                else
                {
                    IsiManualPekerjaanSekarangTarget.IsVisible = false;
                }
            }
        }
        /// <summary>
        /// Asks for confirmation with the member's name and the photo date as dd-MM-yyyy. Answering
        /// "Tidak" changes nothing. Otherwise the loader is shown and the delete request is sent by
        /// member id.
        /// </summary>
        private async void DeleteIndividu(object sender, EventArgs e)
        {
            var individu = ((Button)sender).BindingContext as ppks_assessment_individu_public_data;
            string nama = individu.nama;
            string tanggal_pengambilan_foto = individu.tanggal_foto_individu.ToString("dd-MM-yyyy");
            Guid ppks_assessment_individu_id = individu.ppks_assessment_individu_id;
            if (await DisplayAlert("Peringatan", "Apakah anda yakin akan menghapus data " + Environment.NewLine + nama + " yang diambil tanggal " + tanggal_pengambilan_foto + " ?", "Ya", "Tidak"))
            {
                displayLoader();
                AppResponseMessage response = await PpksApiHandler.deleteIndividu(ppks_assessment_individu_id);
                // Success needs a non-null response with status true, and then the whole list is
                // reloaded. A null response or a false status shows the server message, or an
                // empty text, and redisplays the existing list.
                if (response != null && response.status)
                {
                    await DisplayAlert("Info", response.message ?? "", "Ok");
                    await refreshListData();
                }
                else
                {
                    await DisplayAlert("Peringatan", response?.message ?? "", "Ok");
                    displayListData();
                }
                // The member panel is hidden after either outcome, because its cards may describe
                // a member that no longer exists.
                viewAnggotaKeluarga.IsVisible = false;
            }
        }
        /// <summary>
        /// Sends the assessment, coordination and intervention texts for the assessment whose id is
        /// held in PpksAssessmentId. On success the data is reloaded and the page returns to the
        /// list. On failure a warning is shown and the form stays open with its input.
        /// </summary>
        private async void UpdateDeskripsi(object sender, EventArgs e)
        {
            string ppks_assessment_id = PpksAssessmentId.Text;
            string assessment_text = AssessmentText.Text;
            string koordinasi_text = KoordinasiText.Text;
            string intervensi_text = IntervensiText.Text;
            if (await PpksApiHandler.updateDeskripsiPpks(ppks_assessment_id, assessment_text, koordinasi_text, intervensi_text))
            {
                await refreshListData();
                BackToList(null, null);
            }
            else
            {
                await DisplayAlert("Warning", "Data deskripsi gagal di-update", "Ok");
            }
        }
        /// <summary>
        /// Returning true tells Xamarin.Forms the hardware back button was handled, so the page is
        /// not popped. Moving between panels happens only through the page's own buttons.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        /// <summary>
        /// Leaves the edit form for the member panel without saving anything.
        /// </summary>
        private void BackDokumentasiPpks(object sender, EventArgs e)
        {
            viewAnggotaKeluarga.IsVisible = true;
            DokumentasiPppks.IsVisible = false;
        }
        /// <summary>
        /// Saves the member's current address and job name under the id stored by EditIndividu. The
        /// job name is the selected picker entry's text, or the manual text box content when the
        /// entry has id 89. Success reloads the data and returns to the list, and failure leaves
        /// the form open with a warning.
        /// </summary>
        private async void SimpanData(object sender, EventArgs e)
        {
            string alamat_sekarang = AlamatSekarangText.Text;
            var selectedPekerjaanSekarang = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanSekarangDropDown.SelectedItem));
            int id_pekerjaan = selectedPekerjaanSekarang.id_pekerjaan_utama;
            string nama_pekerjaan = selectedPekerjaanSekarang.pekerjaan_utama;
            if (id_pekerjaan == 89)
            {
                nama_pekerjaan = PekerjaanUtamaSekarangTextBox.Text;
            }
            if (await PpksApiHandler.updateDataIndividu(ppks_assessment_individu_id.Text, alamat_sekarang, nama_pekerjaan))
            {
                await refreshListData();
                BackToList(null, null);
            }
            else
            {
                await DisplayAlert("Warning", "Data individu gagal di-update", "Ok");
            }
        }
        /// <summary>
        /// Sends the surveyor's poverty verdict as 1 when the "ya" box is checked and 0 otherwise.
        /// It follows the same refresh-and-return or warn-and-stay pattern as UpdateDeskripsi.
        /// </summary>
        private async void UpdatePenilaian(object sender, EventArgs e)
        {
            string ppks_assessment_id = PpksAssessmentId.Text;
            int pensurvey_menyatakan_miskin = pensurvey_menyatakan_miskin_ya.IsChecked ? 1 : 0;
            if (await PpksApiHandler.updatePenilaianPpks(ppks_assessment_id, pensurvey_menyatakan_miskin))
            {
                await refreshListData();
                BackToList(null, null);
            }
            else
            {
                await DisplayAlert("Warning", "Data deskripsi gagal di-update", "Ok");
            }
        }
    }
}
