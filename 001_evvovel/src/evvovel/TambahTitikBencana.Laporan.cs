/*
 * Runs the step-by-step disaster report form of TambahTitikBencana. Picking a case fills its
 * details and, for assigned cases, presets the location pickers. Button handlers then switch which
 * panel is visible (case selection, administrative data, negation data, disaster detail, map and
 * documentation), and SimpanData checks the input and sends the report. The steps share page
 * state: the selected case, the visibility of ValiditasBencana (which separates self-reported from
 * assigned cases), the jawaban_kuesioner_ya answer, the photo list list_foto_bencana and the
 * isJenisBencanaKonflikOrTeror flag. Saving calls one of three PskbApiHandler inserts and pops the
 * page when it succeeds.
 */
using appglobal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Internals.Profile;
using Plugin.FirebasePushNotification;

namespace evvovel
{
    public partial class TambahTitikBencana : ContentPage
    {
        /// <summary>
        /// Runs when a case is picked in KasusSikspaduDropDown. It shows the case's question,
        /// category and source. It then decides whether the report is self-reported or assigned,
        /// and for assigned cases it presets the scale and region pickers from the case's stored
        /// region ids.
        /// </summary>
        private async void DisplayDetilKasus(object sender, EventArgs e)
        {
            // The selected item is cast directly, so this handler expects a selection to exist
            // whenever it fires.
            var srd = (sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem;

            DetilKasus.Text = srd.question;
            DetilKategori.Text = srd.category;
            DetilSumber.Text = srd.source;

            // A transaction table of "laporan-bencana-mandiri" marks a self-reported case. Hiding
            // ValiditasBencana here is what later routes DisplayDataAdministratif,
            // BackDokumentasiBencana and SimpanData down the self-reported branch.
            if (((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_table == "laporan-bencana-mandiri")
            {
                ValiditasBencana.IsVisible = false;
                jenis_laporan_bencana = "Laporan Bencana Mandiri";
            }
            else
            {
                // pre_filled stays true while the pickers below are set in code, and is set back
                // to false after the last region list has been loaded.
                pre_filled = true;
                ValiditasBencana.IsVisible = true;
                jenis_laporan_bencana = "Laporan Bencana Penugasan";

                // The scale index follows from how deep the case's region ids go. With only a
                // province it is 0, with a regency or city 1, with a subdistrict 2, and with a
                // village 3. For example, a case with id_kabkot set but no kecamatan or kelurahan
                // id takes the second branch and gets index 1.
                if (srd.id_kelurahan == null && srd.id_kecamatan == null && srd.id_kabkot == null)
                {
                    SkalaBencanaDropDown.SelectedIndex = 0;
                    // If no province matches, SingleOrDefault yields null and IndexOf returns -1,
                    // which leaves the picker with nothing selected. If more than one item
                    // matches, SingleOrDefault throws.
                    PropinsiDropDown.SelectedIndex = m_propinsi.IndexOf(m_propinsi.SingleOrDefault(f => f.id == srd.id_provinsi));
                }
                else if (srd.id_kelurahan == null && srd.id_kecamatan == null)
                {
                    SkalaBencanaDropDown.SelectedIndex = 1;
                    PropinsiDropDown.SelectedIndex = m_propinsi.IndexOf(m_propinsi.SingleOrDefault(f => f.id == srd.id_provinsi));

                    // The regency list depends on the province, so it is fetched and set as
                    // ItemsSource before SelectedIndex. The index only has meaning against the
                    // list that was just loaded.
                    m_kab = await GeoApiHandler.GetKab(srd.id_provinsi);
                    KabDropDown.ItemsSource = m_kab;
                    KabDropDown.SelectedIndex = m_kab.IndexOf(m_kab.SingleOrDefault(f => f.id == srd.id_kabkot));
                }
                else if (srd.id_kelurahan == null)
                {
                    // Same as the regency branch, with one more level. Each child list is fetched
                    // with the parent id from the case, not from the picker, so the levels are
                    // loaded strictly top-down.
                    SkalaBencanaDropDown.SelectedIndex = 2;
                    PropinsiDropDown.SelectedIndex = m_propinsi.IndexOf(m_propinsi.SingleOrDefault(f => f.id == srd.id_provinsi));

                    m_kab = await GeoApiHandler.GetKab(srd.id_provinsi);
                    KabDropDown.ItemsSource = m_kab;
                    KabDropDown.SelectedIndex = m_kab.IndexOf(m_kab.SingleOrDefault(f => f.id == srd.id_kabkot));

                    // The subdistrict list is keyed by the case's id_kabkot and must be assigned
                    // before the index is looked up in it.
                    m_kecamatan = await GeoApiHandler.GetKecamatan(srd.id_kabkot);
                    KecamatanDropDown.ItemsSource = m_kecamatan;
                    KecamatanDropDown.SelectedIndex = m_kecamatan.IndexOf(m_kecamatan.SingleOrDefault(f => f.id == srd.id_kecamatan));
                }
                else
                {
                    SkalaBencanaDropDown.SelectedIndex = 3;
                    PropinsiDropDown.SelectedIndex = m_propinsi.IndexOf(m_propinsi.SingleOrDefault(f => f.id == srd.id_provinsi));

                    m_kab = await GeoApiHandler.GetKab(srd.id_provinsi);
                    KabDropDown.ItemsSource = m_kab;
                    KabDropDown.SelectedIndex = m_kab.IndexOf(m_kab.SingleOrDefault(f => f.id == srd.id_kabkot));

                    m_kecamatan = await GeoApiHandler.GetKecamatan(srd.id_kabkot);
                    KecamatanDropDown.ItemsSource = m_kecamatan;
                    KecamatanDropDown.SelectedIndex = m_kecamatan.IndexOf(m_kecamatan.SingleOrDefault(f => f.id == srd.id_kecamatan));

                    // This is the deepest level. The village list comes from id_kecamatan, so all
                    // three awaited fetches run in sequence before pre_filled is cleared.
                    m_kelurahan = await GeoApiHandler.GetKelurahan(srd.id_kecamatan);
                    KelurahanDropDown.ItemsSource = m_kelurahan;
                    KelurahanDropDown.SelectedIndex = m_kelurahan.IndexOf(m_kelurahan.SingleOrDefault(f => f.id == srd.id_kelurahan));
                }

                // Reached only after every await in the chosen branch has finished.
                pre_filled = false;
            }
        }

        /// <summary>
        /// Moves on from case selection. Self-reported cases (ValiditasBencana hidden) and assigned
        /// cases answered yes go to the administrative form. Assigned cases answered no go to the
        /// negation form instead.
        /// </summary>
        private void DisplayDataAdministratif(object sender, EventArgs e)
        {
            if (ValiditasBencana.IsVisible)
            {
                if (jawaban_kuesioner_ya.IsChecked)
                {
                    caseSelection.IsVisible = false;
                    dataAdministratif.IsVisible = true;
                }
                else
                {
                    // A "no" answer on an assigned case skips the administrative and detail steps
                    // entirely.
                    displayDataNegasi();
                }
            }
            else
            {
                caseSelection.IsVisible = false;
                dataAdministratif.IsVisible = true;
            }
        }

        /// <summary>
        /// Shows the negation panel and hides the loader and case selection. It is used both here
        /// and as the way into the negation branch.
        /// </summary>
        void displayDataNegasi()
        {
            dataNegasiBencana.IsVisible = true;
            loader.IsVisible = false;
            caseSelection.IsVisible = false;
        }

        private void BackDataNegasi(object sender, EventArgs e)
        {
            caseSelection.IsVisible = true;
            dataNegasiBencana.IsVisible = false;
        }

        /// <summary>
        /// Continues from the negation panel to the map and documentation panel, but only once a
        /// check chronology has been entered.
        /// </summary>
        private async void ProsesDataNegasi(object sender, EventArgs e)
        {
            // Only an exactly empty string is rejected here. This text later replaces kronologis
            // in the negation insert.
            if (KronologisNegasiText.Text == "")
            {
                await DisplayAlert("Peringatan", "Data koordinasi pengecekan bencana harus diisi!", "Ok");
                return;
            }

            MapData.IsVisible = true;
            loader.IsVisible = false;
            dataNegasiBencana.IsVisible = false;
        }

        private void BackDataAdministratif(object sender, EventArgs e)
        {
            caseSelection.IsVisible = true;
            dataAdministratif.IsVisible = false;
        }

        /// <summary>
        /// Goes back from the map panel to whichever panel leads into it. That is the detail panel
        /// for an assigned case answered yes, the negation panel for one answered no, and the
        /// administrative panel for a self-reported case.
        /// </summary>
        private void BackDokumentasiBencana(object sender, EventArgs e)
        {
            if (ValiditasBencana.IsVisible)
            {
                if (jawaban_kuesioner_ya.IsChecked)
                {
                    dataDetilBencana.IsVisible = true;
                    MapData.IsVisible = false;

                }
                else
                {
                    dataNegasiBencana.IsVisible = true;
                    MapData.IsVisible = false;
                }
            }
            else
            {
                dataAdministratif.IsVisible = true;
                MapData.IsVisible = false;
            }
        }

        /// <summary>
        /// Reads the device position once and writes it into latitude_bencana and
        /// longitude_bencana, which SimpanData requires to be non-empty. Each Xamarin.Essentials
        /// failure type gets its own alert, and any other exception gets a general one.
        /// </summary>
        private async void AmbilKoordinat()
        {
            try
            {
                Location location = null;

                // GetLocationAsync can return null without throwing. That case gets its own alert
                // and leaves both coordinate fields unchanged.
                if (location == null)
                    location = await Geolocation.GetLocationAsync();

                if (location == null)
                {
                    await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
                    return;
                }
                
                if (location != null)
                {
                    // The en-US culture forces a dot as the decimal separator whatever the device
                    // locale is. For example, -6.2 is written as "-6.2", never "-6,2".
                    latitude_bencana.Text = location.Latitude.ToString(new CultureInfo("en-US"));
                    longitude_bencana.Text = location.Longitude.ToString(new CultureInfo("en-US"));
                }

            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Each handler alerts only and leaves the coordinate fields as they were, so a
                // failed read is caught later by the empty check in SimpanData.
                await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
            }
            catch (FeatureNotEnabledException fneEx)
            {
                await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
            }
            catch (PermissionException pEx)
            {
                await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
            }
            catch (Exception ex)
            {
                // Unable to get location
                await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
            }
        }

        /// <summary>
        /// Opens the camera. When a photo is taken, it copies the photo into the cache, adds it to
        /// list_foto_bencana when message is "Bencana", and refreshes the list. The returned value
        /// tells only whether an exception escaped the inner handlers, not whether a photo was
        /// kept.
        /// </summary>
        async Task<bool> GetPicture(string message, Xamarin.Forms.Image image_control = null)
        {
            bool status = false;
            try
            {
                try
                {
                    // The capture call is marshalled onto the main thread, so it can be awaited
                    // from any caller.
                    var result = await Device.InvokeOnMainThreadAsync(async () => await MediaPicker.CapturePhotoAsync());

                    // A null result means no photo came back from the camera, which is reported
                    // with its own alert.
                    if (result != null)
                    {
                        // The stored path is the cache copy returned by ImageHandler, not the
                        // camera result itself.
                        var newFile = await ImageHandler.SavePhotoToCacheAsync(result);

                        System.Console.WriteLine("CapturePhotoAsync COMPLETED: " + newFile);

                        // Only the "Bencana" message adds to the list. Any other message still
                        // saves and logs the file but does not keep it.
                        if (message == "Bencana")
                        {
                            list_foto_bencana.Add(new foto_bencana_pskb
                            {
                                path_image_bencana = newFile
                            });
                        }

                        AppGlobal.console_log("path_foto " + message, newFile);

                        // Called after a successful add so the visible list and the three-photo
                        // limit reflect the new count.
                        ProjectList();
                    }
                    else
                    {
                        await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
                    }
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Feature not supported on device
                    await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
                }
                catch (PermissionException pEx)
                {
                    await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
                    // Permissions not granted
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
                }
                // Set once the inner try and its handlers finish, including after an error alert.
                // status stays false only if an exception escapes those handlers, for example from
                // DisplayAlert itself.
                status = true;
            }
            catch (Exception ex)
            {
            }
            // TambahFoto ignores this value.
            return status;
        }

        /// <summary>
        /// Syncs the photo area with list_foto_bencana. It switches between the empty label and the
        /// list and enables the add button only while fewer than three photos are held.
        /// </summary>
        void ProjectList()
        {
            AppGlobal.console_log("list_foto_bencana.Count", DataHandling.formatID(list_foto_bencana.Count));

            // An empty list shows TidakAdaDataLabel in place of the photo list, for example right
            // after ResetEntry.
            if (list_foto_bencana.Count > 0)
            {
                TidakAdaDataLabel.IsVisible = false;
                bencanaCv.IsVisible = true;
            }
            else
            {
                TidakAdaDataLabel.IsVisible = true;
                bencanaCv.IsVisible = false;
            }

            AppGlobal.console_log("bencanaCv.IsVisible", bencanaCv.IsVisible.ToString());

            // List<T> raises no change notifications, so the source is cleared and then set again.
            // Without this, BindableLayout would keep showing the items it built before the list
            // was changed.
            BindableLayout.SetItemsSource(bencanaCv, null);
            BindableLayout.SetItemsSource(bencanaCv, list_foto_bencana);
            
            // Reaching exactly three photos disables TambahFotoButton. For example, taking a third
            // photo brings the count to 3 and disables it, and deleting one brings it to 2 and
            // enables it again.
            if(list_foto_bencana.Count == 3)
            {
                TambahFotoButton.IsEnabled = false;
            }
            else
            {
                TambahFotoButton.IsEnabled = true;
            }    
        }

        /// <summary>
        /// Swaps in a new empty list rather than clearing the old one, then refreshes the view so
        /// the label and button follow the count of zero.
        /// </summary>
        void ResetEntry(object sender, EventArgs e)
        {
            list_foto_bencana = new List<foto_bencana_pskb>();

            ProjectList();
        }

        /// <summary>
        /// Each photo row's delete button has its row item as BindingContext. That item is taken
        /// out of list_foto_bencana and the list is redrawn.
        /// </summary>
        private void DeleteRowBencana(object sender, EventArgs e)
        {
            var button = (Xamarin.Forms.Button)sender;
            // The cast expects the handler to be wired only to buttons inside the bencanaCv item
            // template.
            var contact = (foto_bencana_pskb)button.BindingContext;

            // List.Remove takes out the first matching item and does nothing when none matches.
            // ProjectList then re-enables the add button if the count drops below three.
            list_foto_bencana.Remove(contact);
            ProjectList();
        }

        /// <summary>
        /// Captures one disaster photo. The success flag is not used because GetPicture already
        /// reports every failure to the user.
        /// </summary>
        private async void TambahFoto(object sender, EventArgs e)
        {
            await GetPicture("Bencana");
        }

        private void BackDetilBencana(object sender, EventArgs e)
        {
            dataAdministratif.IsVisible = true;
            dataDetilBencana.IsVisible = false;
        }

        /// <summary>
        /// Checks the detail form of an assigned case answered yes before moving on to the map and
        /// documentation panel.
        /// </summary>
        private async void ProsesDetilBencana(object sender, EventArgs e)
        {
            // Fields are checked in order and stop at the first empty one, so only one warning
            // shows per tap. Only emptiness is checked here. SimpanData checks that the count
            // fields are whole numbers.
            if (JumlahKorbanMeninggalText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Meninggal belum diisi!", "Ok");
                return;
            }
            if (JumlahKorbanLukaLukaText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Luka-luka belum diisi!", "Ok");
                return;
            }
            if (JumlahKorbanAnakAnakText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Anak-anak belum diisi!", "Ok");
                return;
            }
            if (JumlahKorbanDewasaText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Dewasa belum diisi!", "Ok");
                return;
            }
            if (JumlahKorbanLansiaText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Lansia belum diisi!", "Ok");
                return;
            }
            if (JumlahKorbanDisabilitasText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Korban Disabilitas belum diisi!", "Ok");
                return;
            }
            if (RumahRusakRinganText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Rumah Rusak Ringan belum diisi!", "Ok");
                return;
            }
            if (RumahRusakSedangText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Rumah Rusak Sedang belum diisi!", "Ok");
                return;
            }
            if (RumahRusakBeratText.Text == "")
            {
                await DisplayAlert("Peringatan", "Jumlah Rumah Rusak Berat belum diisi!", "Ok");
                return;
            }
            if (KebutuhanDasarDisalurkanText.Text == "")
            {
                await DisplayAlert("Peringatan", "Kebutuhan Dasar Disalurkan belum diisi!", "Ok");
                return;
            }
            if (UpayaPenangananText.Text == "")
            {
                await DisplayAlert("Peringatan", "Upaya penanganan belum diisi!", "Ok");
                return;
            }
            if (LokasiPengungsianText.Text == "")
            {
                await DisplayAlert("Peringatan", "Lokasi pengungsian belum diisi!", "Ok");
                return;
            }
            if (KebutuhanDasarDiperlukanText.Text == "")
            {
                await DisplayAlert("Peringatan", "Kebutuhan dasar diperlukan belum diisi!", "Ok");
                return;
            }

            // Reached only when all thirteen fields are non-empty.
            dataDetilBencana.IsVisible = false;
            MapData.IsVisible = true;
        }

        /// <summary>
        /// Final save. It checks the coordinates and photos, shows the loader, collects the form
        /// values, checks the conflict fields when needed, and then calls the insert that matches
        /// the report type. Any failure after the loader appears goes back through displayMapData.
        /// </summary>
        private async void SimpanData(object sender, EventArgs e)
        {
            // Coordinates come from AmbilKoordinat as text, and an empty field means no position
            // was read.
            if (latitude_bencana.Text == "" || longitude_bencana.Text == "")
            {
                await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
                return;
            }

            // At least one photo is required, and ProjectList caps the list at three.
            if (list_foto_bencana.Count == 0)
            {
                await DisplayAlert("Peringatan", "Ambil dokumentasi sebelum menyimpan laporan!", "Ok");
                return;
            }

            AppGlobal.console_log("state", "try display loader");
            // The loader is shown only after the cheap checks above pass, so early returns do not
            // leave it visible.
            loader.IsVisible = true;
            displayLoader();
            AppGlobal.console_log("state", "displayed loader");

            var userName = AppGlobal.get_user_name();
            var sikspadu_transaction_table = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_table;
            var sikspadu_transaction_id = ((sikspadu_ref_data)KasusSikspaduDropDown.SelectedItem).sikspadu_transaction_id;

            // The scale's display name decides which region picker supplies the location id
            // further down.
            var skala_bencana = ((skala_bencana)SkalaBencanaDropDown.SelectedItem).nama_skala_bencana;
            var kategori_konflik = "";
            var pihak_pertama = "";
            var pihak_kedua = "";
            var upaya_penyelesaian_konflik = "";
            // The flag is kept current by JenisBencanaPicker_TextChanged. When it is set, all four
            // conflict pickers must have a non-blank id.
            if (isJenisBencanaKonflikOrTeror)
            {
                //Kategori Konfllik
                if (KategoriKonflikPicker.SelectedItem != null)
                {
                    kategori_konflik = ((m_kategori_konflik)KategoriKonflikPicker.SelectedItem).id_kategori_konflik;
                }
                //Pihak Pertama
                if (PihakKonflikPertamaPicker.SelectedItem != null)
                {
                    pihak_pertama = ((m_pihak_konflik)PihakKonflikPertamaPicker.SelectedItem).id_pihak_konflik;
                }
                //Pihak Kedua
                if (PihakKonflikKeduaPicker.SelectedItem != null)
                {
                    pihak_kedua = ((m_pihak_konflik)PihakKonflikKeduaPicker.SelectedItem).id_pihak_konflik;
                }
                //Upaya
                if (UpayaPenyelesaianKonflikPicker.SelectedItem != null)
                {
                    upaya_penyelesaian_konflik = ((m_upaya_penyelesaian_konflik)UpayaPenyelesaianKonflikPicker.SelectedItem).id_upaya_penyelesaian_konflik;
                }

                // A single alert lists the state of each of the four pickers as "Ok" or "Belum
                // dipilih". For example, with only the category chosen, items 2 to 4 read "Belum
                // dipilih".
                if (String.IsNullOrWhiteSpace(kategori_konflik) ||
                    String.IsNullOrWhiteSpace(pihak_pertama) ||
                    String.IsNullOrWhiteSpace(pihak_kedua) ||
                    String.IsNullOrWhiteSpace(upaya_penyelesaian_konflik))
                {
                    await DisplayAlert("Peringatan",
                        "Isian Jenis Bencana Konflik/Teros Harus diisi: \n" +
                        " 1. Kategori Konflik : " + (!String.IsNullOrWhiteSpace(kategori_konflik) ? "Ok" : "Belum dipilih") +
                        " \n2. Pihak Pertama : " + (!String.IsNullOrWhiteSpace(pihak_pertama) ? "Ok" : "Belum dipilih") +
                        " \n 3. Pihak Kedua : " + (!String.IsNullOrWhiteSpace(pihak_kedua) ? "Ok" : "Belum dipilih") +
                        " \n 4. Upaya Penyelesaian : " + (!String.IsNullOrWhiteSpace(upaya_penyelesaian_konflik) ? "Ok" : "Belum dipilih") + " \n ",
                        "Ok");
                    // Leaves the save through displayMapData so the form can be corrected and
                    // saved again.
                    displayMapData();
                    return;
                }
            }


            // Despite its name, this ends up holding the id of the region at the chosen scale. For
            // example, with "KECAMATAN" it takes the subdistrict id. If the scale name matches
            // none of the four strings, it stays empty.
            var id_provinsi = "";


            // Only one of these four comparisons can match, because each compares skala_bencana
            // against a different string.
            if (skala_bencana == "PROPINSI")
            {
                id_provinsi = ((m_propinsi)PropinsiDropDown.SelectedItem).id;
            }

            if (skala_bencana == "KABUPATEN/KOTA")
            {
                id_provinsi = ((m_kab)KabDropDown.SelectedItem).id;
            }

            if (skala_bencana == "KECAMATAN")
            {
                id_provinsi = ((m_kecamatan)KecamatanDropDown.SelectedItem).id;
            }

            if (skala_bencana == "KELURAHAN/DESA")
            {
                id_provinsi = ((m_kelurahan)KelurahanDropDown.SelectedItem).id;
            }

            var lokasi_spesifik = LokasiText.Text;
            var kronologis = KronologisText.Text;
            var dampak = DampakText.Text;
            var jumlah_korban = JumlahKorbanText.Text;

            // Each selected index is turned into a disaster-type id. The name at that position in
            // pskb_jenis_bencana is looked up in list_jenis_bencana and the first match's id is
            // taken.
            var jenis_bencana = new List<int>();

            foreach (int index_jenis_bencana in JenisBencanaPicker.SelectedIndices)
            {
                // FirstOrDefault followed by a member access needs every selected name to exist in
                // list_jenis_bencana.
                jenis_bencana.Add(list_jenis_bencana
                                 .Where(f => f.jenis_bencana == pskb_jenis_bencana[index_jenis_bencana])
                                 .FirstOrDefault()
                                 .pskb_jenis_bencana_id);
            }
            
            var latitude = latitude_bencana.Text;
            var longitude = longitude_bencana.Text;

            // The event date picker gives the day and the time picker gives the time of day, which
            // are combined into one DateTime.
            var date_get = TanggalKejadianBencanaDt.Date.Add(WaktuKejadianBencanaTp.Time);


            // A hidden ValiditasBencana means a self-reported case. It is sent without the
            // casualty and damage figures.
            if (!ValiditasBencana.IsVisible)
            {
                AppGlobal.console_log("state", "try to insert data");
                // The result decides between popping the page and staying on the map panel to
                // retry. The call takes the photo list itself.
                if (await PskbApiHandler.insertBencanaMandiri(
                    userName,
                    sikspadu_transaction_table,
                    sikspadu_transaction_id,
                    skala_bencana,
                    id_provinsi,
                    lokasi_spesifik,
                    kronologis,
                    dampak,
                    jumlah_korban,
                    list_foto_bencana,
                    latitude,
                    longitude,
                    jenis_bencana,
                    date_get,
                    kategori_konflik,
                    pihak_pertama,
                    pihak_kedua,
                    upaya_penyelesaian_konflik
                    ))
                {
                    // On success the page is removed from the main navigation stack, which ends
                    // the form.
                    await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                    displayMapData();
                }
            }
            else if(jawaban_kuesioner_ya.IsChecked)
            {
                // ProsesDetilBencana only checked that these fields are not empty. Text that is
                // not a whole number is reported here before conversion.
                if (!new[] { JumlahKorbanMeninggalText.Text, JumlahKorbanLukaLukaText.Text, JumlahKorbanAnakAnakText.Text,
                             JumlahKorbanDewasaText.Text, JumlahKorbanLansiaText.Text, JumlahKorbanDisabilitasText.Text,
                             RumahRusakRinganText.Text, RumahRusakSedangText.Text, RumahRusakBeratText.Text }
                        .All(t => t == null || int.TryParse(t, out _)))
                {
                    await DisplayAlert("Peringatan", "Jumlah korban dan jumlah rumah rusak harus berupa bilangan bulat!", "Ok");
                    displayMapData();
                    return;
                }
                // After the check above, each field is either null or a whole number.
                // Convert.ToInt32 turns a null string into 0, and text such as "12" into 12.
                int jumlah_korban_meninggal = Convert.ToInt32(JumlahKorbanMeninggalText.Text);
                int jumlah_korban_luka_luka = Convert.ToInt32(JumlahKorbanLukaLukaText.Text);
                int jumlah_korban_anak_anak = Convert.ToInt32(JumlahKorbanAnakAnakText.Text);
                int jumlah_korban_dewasa = Convert.ToInt32(JumlahKorbanDewasaText.Text);
                int jumlah_korban_lansia = Convert.ToInt32(JumlahKorbanLansiaText.Text);
                int jumlah_korban_disabilitas = Convert.ToInt32(JumlahKorbanDisabilitasText.Text);
                int rumah_rusak_ringan = Convert.ToInt32(RumahRusakRinganText.Text);
                int rumah_rusak_sedang = Convert.ToInt32(RumahRusakSedangText.Text);
                int rumah_rusak_berat = Convert.ToInt32(RumahRusakBeratText.Text);
                string kebutuhan_dasar_disalurkan = KebutuhanDasarDisalurkanText.Text;
                string upaya_penanganan = UpayaPenangananText.Text;
                string lokasi_pengungsian = LokasiPengungsianText.Text;
                string kebutuhan_dasar_diperlukan = KebutuhanDasarDiperlukanText.Text;

                AppGlobal.console_log("state", "try to insert data detil");
                // The assigned-yes insert carries everything the self-reported one does, plus the
                // nine counts and four text answers from the detail panel.
                if (await PskbApiHandler.insertBencanaPenugasan(
                    userName,
                    sikspadu_transaction_table,
                    sikspadu_transaction_id,
                    skala_bencana,
                    id_provinsi,
                    lokasi_spesifik,
                    kronologis,
                    dampak,
                    jumlah_korban,
                    list_foto_bencana,
                    latitude,
                    longitude,
                    jenis_bencana,
                    date_get,
                    jumlah_korban_meninggal,
                    jumlah_korban_luka_luka,
                    jumlah_korban_anak_anak,
                    jumlah_korban_dewasa,
                    jumlah_korban_lansia,
                    jumlah_korban_disabilitas,
                    rumah_rusak_ringan,
                    rumah_rusak_sedang,
                    rumah_rusak_berat,
                    kebutuhan_dasar_disalurkan,
                    upaya_penanganan,
                    lokasi_pengungsian,
                    kebutuhan_dasar_diperlukan,
                    kategori_konflik,
                    pihak_pertama,
                    pihak_kedua,
                    upaya_penyelesaian_konflik
                    ))
                {
                    await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                    displayMapData();
                }
            }
            else
            {
                // For an assigned case answered no, the chronology comes from the negation panel,
                // not from KronologisText.
                kronologis = KronologisNegasiText.Text;

                AppGlobal.console_log("state", "try to insert data negasi");
                // The negation insert sends only the case reference, the region id, the
                // chronology, the photos, the coordinates and the conflict fields. It sends no
                // scale, date or disaster types.
                if (await PskbApiHandler.insertBencanaPenugasanNegasi(
                    userName,
                    sikspadu_transaction_table,
                    sikspadu_transaction_id,
                    id_provinsi,
                    kronologis,
                    list_foto_bencana,
                    latitude,
                    longitude,
                    kategori_konflik,
                    pihak_pertama,
                    pihak_kedua,
                    upaya_penyelesaian_konflik))
                {
                    await DisplayAlert("Sukses", "Data berhasil disimpan!", "Ok");
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Peringatan", "Data gagal disimpan!", "Ok");
                    displayMapData();
                }
            }
        } 

        /// <summary>
        /// Recomputes isJenisBencanaKonflikOrTeror each time the disaster-type selection changes.
        /// It shows or hides AreaBencanaSosial and clears all four conflict pickers in either case,
        /// so any earlier conflict answers have to be chosen again.
        /// </summary>
        private void JenisBencanaPicker_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The selected type ids that turn the flag on.
                List<int> jenisBencanaKonflik = new List<int> { 3, 5 };
                List<int> jenis_bencana = new List<int>();

                // Each selected index is mapped through the name at that position in
                // list_jenis_bencana, and the first item with that name supplies the id.
                foreach (int index_jenis_bencana in JenisBencanaPicker.SelectedIndices)
                {
                    jenis_bencana.Add(list_jenis_bencana
                                     .Where(f => f.jenis_bencana == list_jenis_bencana[index_jenis_bencana].jenis_bencana)
                                     .FirstOrDefault()
                                     .pskb_jenis_bencana_id);
                }
                // Reset before scanning, so the flag is true only if at least one selected id is 3
                // or 5. For example, ids {1, 5} set it, while {1, 2} leave it false.
                isJenisBencanaKonflikOrTeror = false;
                foreach (int i in jenis_bencana)
                {
                    if (jenisBencanaKonflik.Contains(i))
                    {
                        isJenisBencanaKonflikOrTeror = true;
                    }
                }

                // Both branches reset the four pickers to -1. Only the visibility of the conflict
                // area differs.
                if (isJenisBencanaKonflikOrTeror)
                {
                    AreaBencanaSosial.IsVisible = true;
                    KategoriKonflikPicker.SelectedIndex = -1;
                    PihakKonflikPertamaPicker.SelectedIndex = -1;
                    PihakKonflikKeduaPicker.SelectedIndex = -1;
                    UpayaPenyelesaianKonflikPicker.SelectedIndex = -1;
                }
                else
                {
                    AreaBencanaSosial.IsVisible = false;
                    KategoriKonflikPicker.SelectedIndex = -1;
                    PihakKonflikPertamaPicker.SelectedIndex = -1;
                    PihakKonflikKeduaPicker.SelectedIndex = -1;
                    UpayaPenyelesaianKonflikPicker.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged. The flag keeps whatever value it had when the
                // exception was thrown.
                AppGlobal.console_log("exception JenisBencanaPicker_TextChanged", ex.Message + ex.StackTrace);
            }
        }
    }
}
