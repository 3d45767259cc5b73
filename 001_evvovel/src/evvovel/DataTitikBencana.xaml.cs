/*
 * Shows the current user's disaster reports and lets the user delete a report, open its
 * coordinates on a map, or view its chronology and photos. Four panels (loader, list, report
 * detail, logistics requests) share one page, and only their IsVisible flags are toggled; nothing
 * is navigated. Each time the page appears, the session is checked and, unless the detail panel is
 * open, the list is fetched again. The fetched list is kept in a field and bound to the collection
 * view. The row buttons recover their record from the binding context.
 */
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using appglobal;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataTitikBencana : ContentPage
    {
        /// <summary>
        /// Holds the most recent fetch. refreshListData replaces it and projectList reads it, so it
        /// is null until the first fetch succeeds.
        /// </summary>
        private List<pskb_bencana_extended> pskb_bencana_extended;
        public DataTitikBencana()
        {
            try {
                // If the XAML fails to load, the app root is replaced by a fresh navigation stack
                // on MainPage, which drops this page.
                InitializeComponent();
            } catch (Exception Err) {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The session check runs before any data is loaded, on every appearance.
                SessionHandler.TemperedChecking();

                // When a report's detail is open, the page keeps it as it is. Reloading here would
                // end in displayListData showing the list while the detail panel stayed visible
                // too.
                if (!viewDetailDisplay.IsVisible)
                {
                    displayLoader();

                    // refreshListData catches its own errors and returns false, so a failed fetch
                    // never reaches the catch below; it hides the loader and warns the user itself.
                    await refreshListData();

                }
            } catch (Exception Err) {
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        private async Task<bool> refreshListData(){
            try{
                // Fetched by the current user name. The result replaces the whole list rather than
                // merging into it.
                this.pskb_bencana_extended = await PskbApiHandler.getListBencana(AppGlobal.get_user_name());

                projectList();
                
                // The list is bound first and shown second, so it never appears with stale items.
                displayListData();

                return true;
            } catch (Exception err){
                AppGlobal.console_log("err lokasi survey", err.Message + err.StackTrace);
                // On failure the loader is hidden, and the list shows whatever was bound before,
                // or nothing at all.
                displayListData();
                await DisplayAlert("Peringatan", "Data gagal dimuat", "Ok");
                return false;
            }
        }

        private void projectList(){
            this.lokasiSurveyCv.ItemsSource = this.pskb_bencana_extended;
            // The title carries the item count, so three reports read "   DATA LAPORAN BENCANA
            // (3)".
            this.titleBar.Text = "   DATA LAPORAN BENCANA (" + this.pskb_bencana_extended.Count.ToString() + ")";

            if(this.pskb_bencana_extended.Count > 0){
                this.TidakAdaDataLabel.IsVisible = false;
            } else {
                this.TidakAdaDataLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// The loader and the list are kept as an opposite pair. displayListData flips both back.
        /// </summary>
        private void displayLoader(){
            this.loader.IsVisible = true;
            this.listData.IsVisible = false;
        }

        private void displayListData(){
            this.loader.IsVisible = false;
            this.listData.IsVisible = true;
        }

        private async void ViewMaps(object sender, EventArgs e){
            // Each row's button has the row's record as its binding context, so the cast gives
            // back the record that was tapped.
            pskb_bencana_extended bencana = (pskb_bencana_extended)((Button)sender).BindingContext;

            AppGlobal.console_log("t_laporan_bencana", JsonConvert.SerializeObject(bencana));

            // The coordinates become a map search query. A latitude of -6.2 and a longitude of
            // 106.8 give "?q=-6.2,106.8".
            await Browser.OpenAsync("https://maps.google.com/?q=" + bencana.latitude_bencana.ToString() + "," + bencana.longitude_bencana.ToString());
        }

        private void EditTitik(object sender, EventArgs e){
            var pskb_bencana_id = ((Button)sender).ClassId;
        }

        private async void DeleteTitik(object sender, EventArgs e){
            pskb_bencana_extended bencana = (pskb_bencana_extended)((Button)sender).BindingContext;

            var waktu_kejadian_bencana = bencana.waktu_kejadian_bencana;
            var pskb_bencana_id = bencana.pskb_bencana_id;

            // The call returns true only when the user taps "Ya".
            bool setuju = await DisplayAlert("Peringatan", "Apakah anda yakin akan menghapus data " + bencana.nama_bencana + " ?", "Ya", "Tidak");
            
            if(setuju){
                displayLoader();

                // On success, refreshListData hides the loader itself. On failure, displayListData
                // is called directly so the loader does not stay on screen.
                if(await PskbApiHandler.delete(pskb_bencana_id)){
                    await DisplayAlert("Info", "Data berhasil dihapus", "Ok");

                    await refreshListData();
                } else {
                    await DisplayAlert("Peringatan", "Data gagal dihapus", "Ok");

                    displayListData();
                }
            }
        }

        private void ViewDetail(object sender, EventArgs e){
            this.listData.IsVisible = false;
            this.viewDetailDisplay.IsVisible = true;

            pskb_bencana_extended bencana = (pskb_bencana_extended)((Button)sender).BindingContext;

            List<pskb_foto_bencana> foto_foto = bencana.pskb_foto_bencana;

            // Clearing first keeps the controls of a previously opened report from piling up under
            // this one.
            this.SlFotoSurvey.Children.Clear();

            Label lbl_koord = new Label();

            lbl_koord.Text = "Kronologis/Koordinasi Bencana";

            this.SlFotoSurvey.Children.Add(lbl_koord);

            Editor koord_satker = new Editor();

            koord_satker.HeightRequest = 100;
            koord_satker.Text = bencana.kronologis_kejadian_bencana;
            koord_satker.IsReadOnly = true;

            this.SlFotoSurvey.Children.Add(koord_satker);

            Label lbl = new Label();

            lbl.Text = "Dokumentasi Bencana";

            this.SlFotoSurvey.Children.Add(lbl);

            foreach(var foto in foto_foto){
                // The path is built as the base URL, the image method, the encoded "/pskb", the
                // processing time as encoded year/month/day/24-hour folders, the photo's file
                // location and then the image key.
                string ImageUrl = AppGlobal.get_sagis_url() + AppGlobal.IMAGE_METHOD + DataHandling.urlEncode("/pskb") + DataHandling.urlEncode(bencana.tanggal_diproses.ToString("/yyyy/MM/dd/HH/")) + foto.lokasi_foto_bencana + AppGlobal.get_image_key();
    
                // Images are cached for 30 days, so opening the same report again reuses the
                // downloaded files.
                CachedImage foto_preview = new CachedImage{
                    CacheDuration = TimeSpan.FromDays(30),
                    Source = ImageUrl,
                    Margin = new Thickness(5,5,5,5)
                };

                this.SlFotoSurvey.Children.Add(foto_preview);
            }

        }

        private void BackToList(object sender, EventArgs e){
            // Both detail panels are hidden whichever one was open, so this handler serves either
            // back button.
            this.listData.IsVisible = true;
            this.viewDetailDisplay.IsVisible = false;
            this.viewRequestLogistikDisplay.IsVisible = false;
        }

        private void AjukanLogistik(object sender, EventArgs ev){
            var t_laporan_bencana_flat = (t_laporan_bencana_flat)((Button)(sender)).BindingContext;
        }

        private void ViewPengajuanLogistik(object sender, EventArgs ev){
            this.listData.IsVisible = false;
            this.viewRequestLogistikDisplay.IsVisible = true;

            // Earlier request blocks are removed before the selected record's requests are
            // rendered.
            this.SlRequestLogistik.Children.Clear();

            var t_laporan_bencana_flat = (t_laporan_bencana_flat)((Button)sender).BindingContext;

            var t_request_logistik_flat_list = t_laporan_bencana_flat.t_request_logistik_flat_list;

            foreach(var t_request_logistik_flat in t_request_logistik_flat_list){
                StackLayout request_logistik_2line = new StackLayout();

                Label lbl = new Label();

                // For request number 2, this gives "Nomor Pengajuan: 2, Tanggal Pengajuan: "
                // followed by the date as dd/MM/yyyy. The status goes on a second line in
                // parentheses.
                lbl.Text = "Nomor Pengajuan: " + t_request_logistik_flat.urutan_request_logistik.ToString() + ", Tanggal Pengajuan: " + t_request_logistik_flat.tanggal_request_logistik.ToString("dd/MM/yyyy") + "\n(" + t_request_logistik_flat.status_request_logistik + ")";

                request_logistik_2line.Children.Add(lbl);

                List<t_detil_request_logistik_flat> detail_request_logistik_list = t_request_logistik_flat.t_detil_request_logistik_flat_list;

                // Item numbering starts again at 1 for each request, so the first item reads "1. "
                // followed by the quantity, unit and item name.
                int urut = 0;

                foreach(var detail_request_logistik in detail_request_logistik_list){
                    urut++;

                    Label lbl2 = new Label();

                    lbl2.Text = urut.ToString() + ". " + detail_request_logistik.jumlah_request.ToString() + " " + detail_request_logistik.nama_satuan_logistik + " " + detail_request_logistik.nama_logistik;

                    request_logistik_2line.Children.Add(lbl2);
                }

                this.SlRequestLogistik.Children.Add(request_logistik_2line);

                // A gray line one unit high separates each request block from the next.
                BoxView hr2 = new BoxView{
                    Color = Color.Gray, HeightRequest = 1, HorizontalOptions = LayoutOptions.Fill
                };

                this.SlRequestLogistik.Children.Add(hr2);
            }
        }

        private void DokumentasiLogistik(object sender, EventArgs ev){
            var t_laporan_bencana_flat = (t_laporan_bencana_flat)((Button)(sender)).BindingContext;
        }
    }
}
