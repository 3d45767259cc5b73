/*
 * Shows the current user's assessment records in a list that can be filtered by text, sorted,
 * reset, deleted, opened on a map or expanded into an in-page detail view. The full fetched list
 * and a filtered copy are shared state. Filter, sort, reset and refresh each rebuild the filtered
 * copy and then call projectList, which binds it and updates the title count and the empty-state
 * label. Panels are swapped by toggling visibility rather than by navigating, with the loader
 * shown during loads and deletes.
 */
using appglobal;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataTitikPpks : ContentPage
    {
        /// <summary>
        /// The list as fetched from PpksApiHandler.getList, and the source every filter or reset
        /// starts from. It stays null until a load succeeds, which the handlers and OnAppearing
        /// test for.
        /// </summary>
        List<ppks_assessment_public_data> ppks_assessment_public_data;
        /// <summary>
        /// The list actually bound to the view. It is always rebuilt from the full list or from
        /// itself, newest tanggal_diproses first unless re-sorted by title.
        /// </summary>
        List<ppks_assessment_public_data> filtered_ppks_assessment_public_data;
        List<master_pekerjaan_utama> master_pekerjaan_utama_sekarang;
        List<master_pekerjaan_utama> filtered_master_pekerjaan_utama_sekarang;
        public DataTitikPpks()
        {
            try
            {
                InitializeComponent();
                lokasiSurveyCv.ItemTemplate = new DataTemplate(LoadDataTemplate);
                FilterDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0B0", "#FFFFFF", 12);
                ResetDataButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0E2", "#FFFFFF", 12);
                SortListButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0DC", "#FFFFFF", 12);
                UpdateDeskripsiButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF",20);
                UpdatePenilaianButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);
                InitDisplayData();
            }
            catch (Exception)
            {
                // Any exception during construction, including template or icon setup, replaces
                // the app root with a fresh navigation stack over MainPage, so this page is
                // dropped.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                SessionHandler.TemperedChecking();
                // While the detail panel is open, no reload happens, so returning from a pushed
                // page keeps the detail view in place. A failed first load leaves the list null,
                // so the next appearance tries again.
                if (!viewDetailDisplay.IsVisible)
                {
                    if (ppks_assessment_public_data == null)
                    {
                        displayLoader();
                        await refreshListData();
                    }
                }
            }
            catch (Exception)
            {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
        private void InitDisplayData()
        {
            // The picker is bound to these records by their pekerjaan_utama text, and the first
            // entry is selected initially.
            master_pekerjaan_utama_sekarang = DataFeeder.get_master_pekerjaan_utama();
            PekerjaanSekarangDropDown.ItemsSource = master_pekerjaan_utama_sekarang;
            PekerjaanSekarangDropDown.ItemDisplayBinding = new Binding("pekerjaan_utama");
            PekerjaanSekarangDropDown.SelectedIndex = 0;
        }
        /// <summary>
        /// Public and awaitable so callers can trigger a reload; on any failure it logs, shows the
        /// list again, warns the user and returns false instead of throwing.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> refreshListData()
        {
            try
            {
                // The field is assigned only if the await completes. If getList throws, the
                // previous list stays (null on a first load).
                ppks_assessment_public_data = await PpksApiHandler.getList(AppGlobal.get_user_name());
                // Records are ordered by tanggal_diproses descending. For example, records from
                // Monday, Wednesday and Tuesday come out as Wednesday, Tuesday, Monday.
                filtered_ppks_assessment_public_data = ppks_assessment_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
                projectList();
                displayListData();
                return true;

            }
            catch (Exception e)
            {
                // projectList is skipped, so the previous items and title stay bound.
                // displayListData still hides the loader so the page does not stay stuck on it.
                AppGlobal.console_log("err lokasi survey", e.Message+e.StackTrace);
                displayListData();
                await DisplayAlert("Peringatan", "Data gagal dimuat", "Ok");
                return false;
            }
        }
        void projectList()
        {
            lokasiSurveyCv.ItemsSource = filtered_ppks_assessment_public_data;
			// The count reflects the filtered list, so 3 matches of 10 records gives "  DATA
			// LAPORAN PPKS (3)".
			titleBar.Text = "  DATA LAPORAN PPKS ("+filtered_ppks_assessment_public_data.Count.ToString()+")";

			if (filtered_ppks_assessment_public_data.Count > 0)
			{
				TidakAdaDataLabel.IsVisible = false;
			}
			else
			{
				TidakAdaDataLabel.IsVisible = true;
			}
		}
		
		void FilterData(object sender, EventArgs e)
        {
            // A failed load leaves no list to filter, sort or reset.
            if (ppks_assessment_public_data == null)
            {
                return;
            }
            // Matching is case-insensitive because both the search text and each field are
            // uppercased. Empty text restores every record.
            string filter_string = filter_string_text.Text.ToUpper();
            if (filter_string  == "")
            {
                filtered_ppks_assessment_public_data = ppks_assessment_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
            }
            else
            {
                // A record matches if the text appears in any of six text fields, or in its
                // individuals' names or KTP addresses. Names and addresses are each serialized
                // into one JSON array string, so ["Ani","Budi"] is searched as the text
                // ["ANI","BUDI"]. The result is re-sorted newest first, discarding any title sort.
                filtered_ppks_assessment_public_data = ppks_assessment_public_data.Where(f =>

                            (f.orang_terdata_pertama.ToUpper().Contains(filter_string) || 
                            f.judul_assessment.ToUpper().Contains(filter_string) || 
                            f.deskripsi_assessment.ToUpper().Contains(filter_string) || 
                            f.deskripsi_koordinasi.ToUpper().Contains(filter_string) || 
                            f.deskripsi_intervensi.ToUpper().Contains(filter_string) || 
                            f.deskripsi_bantuan.ToUpper().Contains(filter_string) ||
                            ((JsonConvert.SerializeObject(f.ppks_assessment_individu_list.Select(g=>g.nama).ToList()).ToUpper().Contains(filter_string))) ||
                                      ((JsonConvert.SerializeObject(f.ppks_assessment_individu_list.Select(g => g.alamat_ktp).ToList()).ToUpper()
                                      .Contains(filter_string)))
                            )
                             ).OrderByDescending(f => f.tanggal_diproses).ToList();
            }
            projectList();
        }
        async void SortList(object sender, EventArgs e)
        {
            // Sorting works on the filtered list, so it reorders only the current matches and
            // keeps the filter.
            if (filtered_ppks_assessment_public_data == null)
            {
                return;
            }
            string[] sortOptions = { "Tanggal Terakhir", "Judul" };
            string res = await DisplayActionSheet("Pilih Urutan Data", "Batal", null, sortOptions);

            // Choosing Batal or dismissing the sheet matches neither branch, so the order is left
            // unchanged. Title sorting uses the default string comparer.
            if (res == "Judul")
            {
                filtered_ppks_assessment_public_data = filtered_ppks_assessment_public_data.OrderBy(f => f.judul_assessment).ToList();
                projectList();
            }
            else if (res == "Tanggal Terakhir")
            {
                filtered_ppks_assessment_public_data = filtered_ppks_assessment_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
                projectList();
            }
        }
        void ResetData(object sender, EventArgs e)
        {
            if (ppks_assessment_public_data == null)
            {
                return;
            }
            // Clearing the text does not trigger FilterData here, so the list is rebuilt directly
            // from the full data.
            filter_string_text.Text = "";
            filtered_ppks_assessment_public_data = ppks_assessment_public_data.OrderByDescending(f => f.tanggal_diproses).ToList();
            projectList();
        }

        void displayLoader()
        {
            // The detail panel is not hidden here. OnAppearing only calls this when that panel is
            // already hidden.
            loader.IsVisible = true;
            listData.IsVisible = false;
            SorterArea.IsVisible = false;
            viewAnggotaKeluarga.IsVisible = false;
        }
        void displayListData()
        {
            loader.IsVisible = false;
            listData.IsVisible = true;
            SorterArea.IsVisible = true;
            // viewDetailDisplay is left as is, so after a delete from the list, the detail panel's
            // state is not changed.
            DokumentasiPppks.IsVisible = false;
        }
        
        async void ViewMaps(object sender, EventArgs e)
        {
            // The button's BindingContext is the record supplied by the item template. Any other
            // context would make this cast throw.
            ppks_assessment_public_data attch = (ppks_assessment_public_data)((Button)sender).BindingContext;

            // The coordinates are joined as "latitude,longitude" in a map query and opened in the
            // system-preferred browser.
            await Xamarin.Essentials.Browser.OpenAsync(
                "https://maps.google.com/?q=" + attch.latitude_tempat_tinggal + "," + attch.longitude_tempat_tinggal
                , BrowserLaunchMode.SystemPreferred);
        }

        void EditTitik(object sender, EventArgs e)
        {
            var id_ = ((Button)sender).ClassId;
        }

        async void DeleteTitik(object sender, EventArgs e)
        {
            ppks_assessment_public_data attch = (ppks_assessment_public_data)((Button)sender).BindingContext;
            var judul = attch.judul_assessment;
            // The date is formatted as dd-MM-yyyy only for the confirmation message. Deletion uses
            // ppks_assessment_id.
            var tgl = attch.tanggal_diproses.ToString("dd-MM-yyyy");
            var ppks_ass_id = attch.ppks_assessment_id;
            if (await DisplayAlert("Peringatan", "Apakah anda yakin akan menghapus data " + System.Environment.NewLine + judul + " yang diambil tanggal " + tgl + " ?", "Ya", "Tidak"))
            {
                displayLoader();
                // On success the list is reloaded from the server. On failure the existing list is
                // shown again without a reload, and the warning asks the user to check that the
                // family-member data is already empty.
                if (await PpksApiHandler.delete(ppks_ass_id))
                {
                    await DisplayAlert("Info", "Data berhasil dihapus", "Ok");
                    await refreshListData();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal dihapus, cek apakah data anggota keluarga sudah kosong!", "Ok");
                    displayListData();
                }
            }
        }

        void ViewDetail(object sender, EventArgs e)
        {
            listData.IsVisible = false;
            SorterArea.IsVisible = false;
            viewDetailDisplay.IsVisible = true;
            ppks_assessment_public_data attch = (ppks_assessment_public_data)((Button)sender).BindingContext;
            // The image URL is built from the base URL, the image method, an encoded "/ppks", the
            // record's processing time encoded as "/yyyy/MM/dd/HH/", then the file name and
            // finally the image key. The image is therefore located by hour.
            string url2 = AppGlobal.get_sagis_url() + AppGlobal.IMAGE_METHOD + DataHandling.urlEncode("/ppks")
                + DataHandling.urlEncode(attch.tanggal_diproses.ToString("/yyyy/MM/dd/HH/"))
                + attch.lokasi_foto_tempat_tinggal
                + AppGlobal.get_image_key();
			// FFImageLoading keeps the downloaded image for 30 days, so reopening the same record
			// reuses it.
			ImgTempatTinggal.CacheDuration = TimeSpan.FromDays(30);
			ImgTempatTinggal.Source = url2;
			
			
			AssessmentText.Text = attch.deskripsi_assessment;
			KoordinasiText.Text = attch.deskripsi_koordinasi;
			IntervensiText.Text = attch.deskripsi_intervensi;
			// The source is set even when the file name is empty. In that case only the
			// explanatory label is shown instead of the image.
			if(attch.lokasi_foto_tempat_tinggal != "")
			{
				ImgTempatTinggal.IsVisible = true;
				KeteranganImgTempatTinggal.IsVisible = false;
			}
			else
			{
				ImgTempatTinggal.IsVisible = false;
				KeteranganImgTempatTinggal.IsVisible = true;
			}
			AssessmentText.IsReadOnly = false;
			KoordinasiText.IsReadOnly = false;
			IntervensiText.IsReadOnly = false;

			// Records from the "assessment-keluarga-miskin" table show the condition-update
			// section. All other records show the description-update section.
			if(attch.sikspadu_transaction_table == "assessment-keluarga-miskin")
			{
                updateDeskripsi.IsVisible = false;
                updateKondisi.IsVisible = true;
			}
            else
            {
                updateDeskripsi.IsVisible = true;
                updateKondisi.IsVisible = false;
            }
			// The record id is kept in this label so the detail panel carries which record it
			// displays.
			PpksAssessmentId.Text = attch.ppks_assessment_id.ToString();

		}

		void BackToList(object sender, EventArgs e)
		{
			// The list is shown again without reloading, so any filter and sort remain as they
			// were.
			listData.IsVisible=true;
            SorterArea.IsVisible = true;
            viewDetailDisplay.IsVisible = false;
            viewAnggotaKeluarga.IsVisible = false;
            DokumentasiPppks.IsVisible = false;
		}
		
		async void TambahAnggotaKeluarga(object sender, EventArgs e)
		{
			ppks_assessment_public_data attch = (ppks_assessment_public_data)((Button)sender).BindingContext;
						
			// The page is pushed onto the current MainPage's navigation stack with the record id,
			// this page and the table name. OnAppearing sees the detail panel still open and skips
			// reloading when the user comes back.
			await Application.Current.MainPage.Navigation.PushAsync(new TambahAnggotaKeluargaPpks(attch.ppks_assessment_id,this, attch.sikspadu_transaction_table));
		}

    }
}
