/*
 * Loads and saves two staff records for the logged-in user name, education and job assignment, on
 * a Xamarin.Forms tabbed page. The constructor starts both async loads without awaiting them, so
 * each runs on its own: it shows its loader, fetches through SdmApiHandler, then fills the
 * controls from the deserialized JSON. The two save handlers read the controls back, check the
 * required fields, call the matching update and report the result in an alert. The job save can
 * include a PDF chosen through PickFileSK, whose bytes, file name and content type are held in
 * fields until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using appglobal;
using Newtonsoft.Json;
using System.IO;
using Xamarin.Essentials;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateDataSdm : TabbedPage
    {
        public UpdateDataSdm()
        {
            // Only synchronous failures reach this catch, for example from InitializeComponent or
            // the icon setup; the async void load methods handle their own errors after their
            // first await.
            try
            {
                InitializeComponent();
                GetPendidikanSdmData();
                GetJabatanSdmData();
                this.SimpanDataPendidikanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
                this.PickFileSKButton.ImageSource = DisplayDictionary.GetFaIcon("\uf093", "#FFFFFF", 20);
                this.SimpanDataJabatanButton.ImageSource = DisplayDictionary.GetFaIcon("\uf0c7", "#FFFFFF", 20);
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("e", ex.Message + ex.StackTrace);
                // On any failure the whole app root is replaced by a fresh MainPage wrapped in a
                // NavigationPage, leaving this page.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }

        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                SessionHandler.TemperedChecking();
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("e", ex.Message + ex.StackTrace);
                // Same recovery as the constructor: any exception here resets the app root to
                // MainPage.
                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        private pendidikan_sdm pendidikan_sdm;
        private jabatan_tgs_sdm jabatan_tgs_sdm;
        private List<t_master_jenjang_pendidikan> t_master_jenjang_pendidikan;

        private async void GetPendidikanSdmData()
        {
            //tampilkan loader
            this.displayLoader();

            //proccess
            try
            {
                // The loader is hidden only after this call returns, so the form frame stays
                // hidden while the request is pending or if it throws.
                AppResponseMessage arm = await SdmApiHandler.getDataPendidikanSdm(AppGlobal.get_user_name());
                //sembunyikan loader
                this.loaderSdm.IsVisible = false;
                this.pendidikanSdmFrame.IsVisible = true;
                //render jenjang pendidikan
                this.t_master_jenjang_pendidikan = await SdmApiHandler.GetListJenjangPendidikan();
                JenjangPendidikanDropdown.ItemsSource = t_master_jenjang_pendidikan;
                JenjangPendidikanDropdown.ItemDisplayBinding = new Binding("jenjang_pendidikan");
                // Index 0 is the default so the dropdown has a selection when the user has no
                // saved education record.
                JenjangPendidikanDropdown.SelectedIndex = 0;
                if (arm.data != null)
                {
                    this.pendidikan_sdm = JsonConvert.DeserializeObject<pendidikan_sdm>(arm.data.ToString());
                    // If no level matches, SingleOrDefault gives null and IndexOf(null) gives -1,
                    // which clears the selection. If two levels share the id, SingleOrDefault
                    // throws, and the catch below leaves the remaining fields empty.
                    JenjangPendidikanDropdown.SelectedIndex = t_master_jenjang_pendidikan.IndexOf(t_master_jenjang_pendidikan.SingleOrDefault(e => e.id_jenjang_pendidikan == pendidikan_sdm.id_jenjang_pendidikan));
                    this.NomorIjazahText.Text = pendidikan_sdm.no_ijazah;
                    this.NamaLembagaText.Text = pendidikan_sdm.nm_lemb;
                    // Calling .Value throws when the stored graduation date is empty; the catch
                    // then logs it and the date picker keeps its current date.
                    this.TanggalLulusDt.Date = pendidikan_sdm.tgl_lulus.Value;
                }

                


            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get pendidikan sdm", ex.Message + ex.StackTrace);
            }
        }

        private async void SimpanDataPendidikan(object sender, EventArgs e)
        {
            var nip = AppGlobal.get_user_name();
            // A missing selection becomes 0, which the check below treats as incomplete.
            var id_jenjang_pendidikan = (JenjangPendidikanDropdown.SelectedItem as t_master_jenjang_pendidikan)?.id_jenjang_pendidikan ?? 0;
            var no_ijazah = this.NomorIjazahText.Text;
            var nm_lemb = this.NamaLembagaText.Text;
            var tgl_lulus = this.TanggalLulusDt.Date;
            // The graduation date is not checked because a DatePicker always holds a date.
            if (id_jenjang_pendidikan != 0 && no_ijazah != "" && nm_lemb != "")
            {
                this.displayLoader();
                var is_save = await SdmApiHandler.updatePendidikanSdm(nip, id_jenjang_pendidikan, no_ijazah, nm_lemb, tgl_lulus);
                if (is_save.status)
                {
                    await DisplayAlert("Sukses", "Data pendidikan berhasil disimpan!", "Ok");
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data pendidikan gagal disimpan!", "Ok");
                }
                // The frame comes back only after the alert is dismissed, because DisplayAlert is
                // awaited first.
                this.loaderSdm.IsVisible = false;
                this.pendidikanSdmFrame.IsVisible = true;
            }
            else
            {
                await DisplayAlert("Peringatan", "Data pendidikan tidak lengkap!", "Ok");
            }
        }

        private byte[] byte_file_sk;
        private string path_sk;
        private string content_type;

        private async void GetJabatanSdmData()
        {
            //tampilkan loader
            this.displayLoader();

            //proccess
            try
            {
                AppResponseMessage arm = await SdmApiHandler.getDataJabatanSdm(AppGlobal.get_user_name());
                //sembunyikan loader
                this.loaderSdm2.IsVisible = false;
                this.jabatanSdmFrame.IsVisible = true;
                if (arm.data != null)
                {
                    this.jabatan_tgs_sdm = JsonConvert.DeserializeObject<jabatan_tgs_sdm>(arm.data.ToString());
                    this.NomorSkText.Text = jabatan_tgs_sdm.no_sk;
                    this.TanggalSkDt.Date = jabatan_tgs_sdm.tgl_sk;
                    // When the stored start or end date is null, the picker keeps the date it
                    // already shows.
                    this.TanggalAwalKerjaDt.Date = jabatan_tgs_sdm.tgl_awal_kerja ?? this.TanggalAwalKerjaDt.Date;
                    this.TanggalAkhirKerjaDt.Date = jabatan_tgs_sdm.tgl_akhir_kerja ?? this.TanggalAkhirKerjaDt.Date;
                    this.UnitKerjaText.Text = jabatan_tgs_sdm.unit_kerja;
                    // This label text also acts as a flag: SimpanDataJabatan accepts a save
                    // without a newly picked file only when the label reads exactly "File
                    // tersimpan".
                    if (jabatan_tgs_sdm.path_sk != "")
                    {
                        this.statusFileSk.Text = "File tersimpan";
                    }
                    else
                    {
                        this.statusFileSk.Text = "File kosong";

                    }
                }


            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get jabatan sdm", ex.Message + ex.StackTrace);
            }
        }

        private async void SimpanDataJabatan(object sender, EventArgs e)
        {
            //proc
            var nip = AppGlobal.get_user_name();
            var no_sk = this.NomorSkText.Text;
            var tgl_sk = this.TanggalSkDt.Date;
            var tgl_awal_kerja = this.TanggalAwalKerjaDt.Date;
            var tgl_akhir_kerja = this.TanggalAkhirKerjaDt.Date;
            var unit_kerja = this.UnitKerjaText.Text;
            // Both dates and the work-period range are sent as entered; only the SK number and
            // unit text are checked.
            if (no_sk != "" && unit_kerja != "")
            {
                // A save needs either freshly picked bytes or a file already stored on the server.
                // In the second case, byte_file_sk, path_sk and content_type are still null when
                // passed to updateJabatanSdm.
                if (this.byte_file_sk != null || this.statusFileSk.Text == "File tersimpan")
                {
                    this.displayLoader2();
                    var is_save = await SdmApiHandler.updateJabatanSdm(nip, no_sk, tgl_sk, tgl_awal_kerja, tgl_akhir_kerja, unit_kerja, this.byte_file_sk, this.path_sk, this.content_type);
                    if (is_save.status)
                    {
                        await DisplayAlert("Sukses", "Data jabatan berhasil disimpan!", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Data jabatan gagal disimpan!", "Ok");
                    }
                    //reset loader
                    this.loaderSdm2.IsVisible = false;
                    this.jabatanSdmFrame.IsVisible = true;
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data jabatan tidak lengkap!", "Ok");
                }
            }
            else
            {
                await DisplayAlert("Peringatan", "Data jabatan tidak lengkap!", "Ok");
            }
        }

        /// <summary>
        /// Swaps the job tab's form frame for its loader; the form stays hidden until a caller sets
        /// it visible again.
        /// </summary>
        private void displayLoader2()
        {
            this.loaderSdm2.IsVisible = true;
            this.jabatanSdmFrame.IsVisible = false;
        }

        /// <summary>
        /// Same as displayLoader2, but for the education tab's loader and frame.
        /// </summary>
        private void displayLoader()
        {
            this.loaderSdm.IsVisible = true;
            this.pendidikanSdmFrame.IsVisible = false;
        }

        private async void PickFileSK(object sender, EventArgs e)
        {
            var options = new PickOptions
            {
                PickerTitle = "Pilih File SK dalam bentuk PDF",
                FileTypes = FilePickerFileType.Pdf
            };
            // A null result covers both a cancelled pick and a picker error, and in either case
            // the previous file fields are left unchanged.
            var result = await PickAndShow(options);
            if (result != null)
            {
                var stream = await result.OpenReadAsync();

                // The whole file is copied and kept until the next pick, so the same file is sent
                // with every later save.
                var ms = new MemoryStream();
                await stream.CopyToAsync(ms);
                this.byte_file_sk = ms.ToArray();
                this.path_sk = result.FileName;
                this.content_type = result.ContentType;

                // This text differs from "File tersimpan", so after a pick the save check relies
                // on byte_file_sk being set, not on the label.
                this.statusFileSk.Text = "File SK dari device berhasil dipilih";
            }
        }

        /// <summary>
        /// Returns null on any exception, so callers cannot tell a failure from a cancelled pick.
        /// </summary>
        async Task<FileResult> PickAndShow(PickOptions options)
        {
            try
            {
                var result = await FilePicker.PickAsync(options);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
