using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahTitik : ContentPage
    {
        /// <summary>
        /// The batch chosen in PilihSurvey: its code goes with every save, its type picks the
        /// follow-up screen and the insert call.
        /// </summary>
        List<appglobal.geotag_batch> geotag_batch;
        string kode_batch;
        string is_ada_kuesioner;
        int geotag_batch_type_id;

        /// <summary>
        /// The prelist of the chosen batch, the filtered and sorted copy the list shows, and the
        /// row a status button was tapped on.
        /// </summary>
        List<appglobal.prelist_survey> prelist_survey;
        List<appglobal.prelist_survey> filtered_prelist_survey;
        appglobal.prelist_survey selected_prelist_survey;

        List<appglobal.master_pekerjaan_utama> master_pekerjaan_utama;
        List<appglobal.master_pekerjaan_utama> filtered_master_pekerjaan_utama;

        /// <summary>
        /// Only read by the page, so it is filled here; question n is master_kuesioner[n - 1].
        /// </summary>
        List<appglobal.master_kuesioner> master_kuesioner = appglobal.DataFeeder.get_master_kuesioner();
        List<string> jawaban_kuesioner;
        int kuesioner_aktif;

        /// <summary>
        /// Cached photo paths; each stays null until its photo is taken.
        /// </summary>
        string path_foto_survey;
        string path_foto_undangan;
        string path_foto_ktp_dan_kartu_bansos;
        string path_foto_tempat_tinggal_meninggal;
        string path_foto_tempat_tinggal_menolak_disurvey;
        string path_foto_tidak_ditemukan;

        /// <summary>
        /// Builds the page, then starts the batch load and the pick-list setup. Both are async
        /// void and not awaited, so this catch only sees failures before their first await; on
        /// such a failure the navigation stack is replaced by a fresh MainPage.
        /// </summary>
        public TambahTitik()
        {
            try
            {
                InitializeComponent();
                GetBatchData();
                InitDisplayData();
            }
            catch (Exception err)
            {
                appglobal.AppGlobal.console_log("e", err.Message + err.StackTrace);
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        /// <summary>
        /// The session is checked every time the page appears. A throw sends the user back to
        /// MainPage.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                appglobal.SessionHandler.TemperedChecking();
            }
            catch (Exception err)
            {
                appglobal.AppGlobal.console_log("e", err.Message + err.StackTrace);
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
    }
}
