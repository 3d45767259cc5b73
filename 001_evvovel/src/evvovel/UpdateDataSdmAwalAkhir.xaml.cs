/*
 * A tabbed page where the signed-in user views and updates two records: an education entry and a
 * job entry with a start decree and an end decree. The constructor starts both loaders without
 * awaiting them. Each loader and each save handler shows its own spinner and hides its own form
 * while it works. The PDF pickers keep the chosen file's bytes, name and content type in fields,
 * and SimpanDataJabatan sends them. Status label text doubles as the flag for whether the server
 * already holds a decree file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using appglobal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.IO;
using Newtonsoft.Json;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class UpdateDataSdmAwalAkhir : TabbedPage
    {
        /// <summary>
        /// Filled from the server's JSON in GetPendidikanSdmData and read only there to fill the
        /// education form.
        /// </summary>
        private pendidikan_sdm pendidikan_sdm;
        private jabatan_tgs_sdm jabatan_tgs_sdm;

        /// <summary>
        /// The dropdown's item source; it also turns the saved id into a dropdown index.
        /// </summary>
        private List<t_master_jenjang_pendidikan> t_master_jenjang_pendidikan;

        /// <summary>
        /// Stay null until PickFileSKAwal succeeds, so null bytes mean no new start decree file was
        /// chosen in this session.
        /// </summary>
        private byte[] byte_file_sk_awal;
        private string path_sk_awal;
        private string content_type_awal;

        /// <summary>
        /// Same role as the start decree fields above, but for the end decree and set by
        /// PickFileSK.
        /// </summary>
        private byte[] byte_file_sk;
        private string path_sk;
        private string content_type;

        public UpdateDataSdmAwalAkhir()
        {
            try
            {
                // Must run first, because the loaders and icon lines use the named controls it
                // creates.
                InitializeComponent();

                // Both are async void, so the constructor returns before any data arrives; each
                // touches only its own loader and frame, so the two can overlap.
                GetPendidikanSdmData();
                GetJabatanSdmData();

                SimpanDataPendidikanButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);

                PickFileSKAwalButton.ImageSource = DisplayDictionary.GetFaIcon("\uF093", "#FFFFFF", 20);
                PickFileSKButton.ImageSource = DisplayDictionary.GetFaIcon("\uF093", "#FFFFFF", 20);
                SimpanDataJabatanButton.ImageSource = DisplayDictionary.GetFaIcon("\uF0C7", "#FFFFFF", 20);

            }
            catch (Exception ex)
            {
                // Any setup failure is logged, and the app restarts at a new MainPage inside a
                // NavigationPage, dropping this page.
                AppGlobal.console_log("e", ex.Message + ex.StackTrace);

                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                // Runs on every appearance; if it throws, the app is reset to MainPage the same
                // way as in the constructor.
                SessionHandler.TemperedChecking();
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("e", ex.Message + ex.StackTrace);

                Application.Current.MainPage = new NavigationPage(new MainPage());
            }
        }

        //pendidikan
        private async void GetPendidikanSdmData()
        {
            // If the request below throws, the lines that hide the spinner are skipped and the
            // spinner stays visible.
            displayLoader();

            try
            {
                AppResponseMessage armGetPendidikanSdmData = await SdmApiHandler.getDataPendidikanSdm(AppGlobal.get_user_name());

                loaderSdm.IsVisible = false;
                pendidikanSdmFrame.IsVisible = true;

                // Index 0 is preselected as the default; it is overwritten only when a saved
                // record exists.
                t_master_jenjang_pendidikan = await SdmApiHandler.GetListJenjangPendidikan();
                JenjangPendidikanDropdown.ItemsSource = t_master_jenjang_pendidikan;
                JenjangPendidikanDropdown.ItemDisplayBinding = new Binding("jenjang_pendidikan");
                JenjangPendidikanDropdown.SelectedIndex = 0;

                if (armGetPendidikanSdmData.data != null)
                {
                    pendidikan_sdm = JsonConvert.DeserializeObject<pendidikan_sdm>(armGetPendidikanSdmData.data.ToString());

                    // SingleOrDefault throws if two entries share the id; if none match,
                    // IndexOf(null) gives -1 and the picker shows no selection.
                    JenjangPendidikanDropdown.SelectedIndex = t_master_jenjang_pendidikan.IndexOf(t_master_jenjang_pendidikan
                        .SingleOrDefault(e => e.id_jenjang_pendidikan == pendidikan_sdm.id_jenjang_pendidikan));

                    NomorIjazahText.Text = pendidikan_sdm.no_ijazah;
                    NamaLembagaText.Text = pendidikan_sdm.nm_lemb;
                    // Cast from a nullable date; a null value throws and is caught below after the
                    // other fields are already set.
                    TanggalLulusDt.Date = (DateTime)(pendidikan_sdm.tgl_lulus);
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get pendidikan sdm", ex.Message + ex.StackTrace);
            }
        }

        private async void SimpanDataPendidikan(object sender, EventArgs e)
        {
            //validate
            string username = AppGlobal.get_user_name();
            // No selection maps to 0, which the check below treats as missing.
            int IdJenjangPendidikan = ((t_master_jenjang_pendidikan)JenjangPendidikanDropdown.SelectedItem)?.id_jenjang_pendidikan ?? 0;
            string NomorIjazah = NomorIjazahText.Text;
            string NamaLembaga = NamaLembagaText.Text;
            DateTime TanggalLulus = TanggalLulusDt.Date;

            // A level of 0, or an empty certificate number or institution name, blocks saving; the
            // graduation date always holds a value.
            if ((IdJenjangPendidikan != 0)
                && (NomorIjazah != "")
                && (NamaLembaga != ""))
            {
                //submit data
                displayLoader();

                AppResponseMessage armUpdatePendidikanSdm = await SdmApiHandler.updatePendidikanSdm(username, IdJenjangPendidikan,
                    NomorIjazah, NamaLembaga, TanggalLulus);

                if (armUpdatePendidikanSdm.status)
                {
                    await DisplayAlert("Sukses", "Data pendidikan berhasil disimpan!", "Ok");
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data pendidikan gagal disimpan!", "Ok");
                }

                // Restores the form after the alert is dismissed, on both success and failure.
                loaderSdm.IsVisible = false;
                pendidikanSdmFrame.IsVisible = true;
            }
            else
            {
                await DisplayAlert("Peringatan", "Data pendidikan tidak lengkap!", "Ok");
            }
        }

        //jabatan
        private async void GetJabatanSdmData()
        {
            displayLoader2();

            try
            {
                AppResponseMessage armGetJabatanSdmData = await SdmApiHandler.getDataJabatanSdm(AppGlobal.get_user_name());

                loaderSdm2.IsVisible = false;
                jabatanSdmFrame.IsVisible = true;

                if (armGetJabatanSdmData.data != null)
                {
                    jabatan_tgs_sdm = JsonConvert.DeserializeObject<jabatan_tgs_sdm>(armGetJabatanSdmData.data.ToString());

                    //sk awal
                    NomorSkAwalText.Text = jabatan_tgs_sdm.no_sk_awal;
                    TanggalSkAwalDt.Date = jabatan_tgs_sdm.tgl_sk_awal;
                    // Hyphens are stripped before the empty test, so "-" or "" counts as no stored
                    // file; for example, "-" becomes "" and shows "File kosong". SimpanDataJabatan
                    // reads this label text back.
                    statusFileSkAwal.Text = (jabatan_tgs_sdm.path_sk_awal.Replace("-", "") != "") ? "File SK Awal tersimpan" : "File kosong";

                    //sk akhir
                    NomorSkText.Text = jabatan_tgs_sdm.no_sk;
                    TanggalSkDt.Date = jabatan_tgs_sdm.tgl_sk;
                    statusFileSk.Text = (jabatan_tgs_sdm.path_sk.Replace("-", "") != "") ? "File SK Akhir tersimpan" : "File kosong";

                    // Nullable casts; a null work date throws and skips the unit field below.
                    TanggalAwalKerjaDt.Date = (DateTime)(jabatan_tgs_sdm.tgl_awal_kerja);
                    TanggalAkhirKerjaDt.Date = (DateTime)(jabatan_tgs_sdm.tgl_akhir_kerja);
                    UnitKerjaText.Text = jabatan_tgs_sdm.unit_kerja;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get jabatan sdm", ex.Message + ex.StackTrace);
            }
        }

        private async void SimpanDataJabatan(object sender, EventArgs e)
        {
            //validate
            string username = AppGlobal.get_user_name();

            //sk awal
            string NomorSkAwal = NomorSkAwalText.Text;
            DateTime TanggalSkAwal = TanggalSkAwalDt.Date;

            //sk akhir
            string NomorSk = NomorSkText.Text;
            DateTime TanggalSk = TanggalSkDt.Date;

            DateTime TanggalAwalKerja = TanggalAwalKerjaDt.Date;
            DateTime TanggalAkhirKerja = TanggalAkhirKerjaDt.Date;
            string UnitKerja = UnitKerjaText.Text;

            // The checks run in order: end number, end file, start number, start file, then unit.
            // Any failure falls through to the single "tidak lengkap" warning at the end.
            if (NomorSk != "")
            {
                // The exact stored-file text set by GetJabatanSdmData passes; a newly picked file
                // passes through the byte array, because picking replaces that label text.
                if (byte_file_sk != null || statusFileSk.Text == "File SK Akhir tersimpan")
                {
                    //sk awal
                    if (NomorSkAwal != "")
                    {
                        if (byte_file_sk_awal != null || statusFileSkAwal.Text == "File SK Awal tersimpan")
                        {
                            if (UnitKerja != "")
                            {
                                //submit data
                                displayLoader2();

                                // When no new file was picked, the matching bytes, name and
                                // content type are still null.
                                AppResponseMessage armUpdateJabatanSdm = await SdmApiHandler.updateJabatanSdmAwalAkhir(username, NomorSkAwal,
                                    TanggalSkAwal, byte_file_sk_awal, path_sk_awal, content_type_awal, NomorSk, TanggalSk,
                                    byte_file_sk, path_sk, content_type, TanggalAwalKerja, TanggalAkhirKerja, UnitKerja);

                                if (armUpdateJabatanSdm.status)
                                {
                                    await DisplayAlert("Sukses", "Data jabatan berhasil disimpan!", "Ok");
                                    // On success the page pops from the application's main
                                    // navigation stack; the visibility lines below still run
                                    // afterwards.
                                    await Application.Current.MainPage.Navigation.PopAsync();
                                }
                                else
                                {
                                    await DisplayAlert("Peringatan", "Data jabatan gagal disimpan!", "Ok");
                                }

                                loaderSdm2.IsVisible = false;
                                jabatanSdmFrame.IsVisible = true;

                                // Skips the incomplete-data warning, which only failed checks
                                // should reach.
                                return;
                            }
                        }
                    }
                }
            }

            await DisplayAlert("Peringatan", "Data jabatan tidak lengkap!", "Ok");
        }

        /// <summary>
        /// Spinner toggle for the job tab; displayLoader below does the same for the education tab.
        /// </summary>
        private void displayLoader2()
        {
            loaderSdm2.IsVisible = true;
            jabatanSdmFrame.IsVisible = false;
        }
        private void displayLoader()
        {
            loaderSdm.IsVisible = true;
            pendidikanSdmFrame.IsVisible = false;
        }
        private async void PickFileSKAwal(object sender, EventArgs e)
        {
            var options = new PickOptions
            {
                PickerTitle = "Pilih File SK Awal dalam bentuk PDF",
                FileTypes = FilePickerFileType.Pdf
            };

            // Null means the pick was cancelled or failed, and any earlier selection is left as it
            // was.
            var file = await PickAndShow(options);

            if (file != null)
            {
                Stream stream = await file.OpenReadAsync();

                // The whole PDF is copied into memory and kept until the save sends it.
                var ms = new MemoryStream();
                await stream.CopyToAsync(ms);
                byte_file_sk_awal = ms.ToArray();

                // Only the file name is stored, not a device path.
                path_sk_awal = file.FileName;
                content_type_awal = file.ContentType;

                // Changes the label away from the stored-file text; the non-null bytes now let the
                // start decree check in SimpanDataJabatan pass.
                statusFileSkAwal.Text = "File SK Awal dari device berhasil dipilih";
            }
        }
        private async void PickFileSK(object sender, EventArgs e)
        {
            var options = new PickOptions
            {
                PickerTitle = "Pilih File SK Akhir dalam bentuk PDF",
                FileTypes = FilePickerFileType.Pdf
            };

            var file = await PickAndShow(options);

            if (file != null)
            {
                Stream stream = await file.OpenReadAsync();

                var ms = new MemoryStream();
                await stream.CopyToAsync(ms);
                byte_file_sk = ms.ToArray();

                path_sk = file.FileName;
                content_type = file.ContentType;

                // Same as the start decree picker: the label changes, and byte_file_sk now carries
                // the end decree check.
                statusFileSk.Text = "File SK Akhir dari device berhasil dipilih";
            }
        }
        /// <summary>
        /// Wraps FilePicker.PickAsync and returns its result, or null when the user cancels;
        /// exceptions are logged and also yield null, so callers only need a null check.
        /// </summary>
        private async System.Threading.Tasks.Task<FileResult> PickAndShow(PickOptions options)
        {
            try
            {
                var result = await FilePicker.PickAsync(options);

                return result;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err pick file", ex.ToString());
            }

            return null;
        }
    }
}
