/*
 * Static helpers read, write and delete files in the local application data folder, and report
 * failure through false, "" or null instead of throwing. The image helpers run photos through
 * FFImageLoading, which downsamples to width 1280 and re-encodes as JPEG at quality 100, and
 * return either bytes or a cache path. A flat class of properties holds one assessment record. A
 * family of Entry behaviors filters typed text by putting back the previous text whenever the new
 * text fails to parse. Each behavior hooks TextChanged when attached and calls an optional
 * subclass check after it accepts a value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Xamarin.Essentials;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using FFImageLoading;
using Xamarin.Forms;

namespace appglobal
{
    /// <summary>
    /// Every method catches all exceptions, so callers learn of a failure only through the return
    /// value, and each method combines the name with the same LocalApplicationData folder.
    /// </summary>
    public static class FileHandler
    {
        /// <summary>
        /// Creates or overwrites the file, because FileMode.Create truncates an existing one, and
        /// returns true once all bytes are written. An empty array returns false and leaves any
        /// existing file as it was. A null array throws inside the try and also returns false. This
        /// method logs the error whatever logged is.
        /// </summary>
        public static async Task<bool> WriteByte(Byte[] encoded_file_content, string file_name, bool logged = false)
        {
            Boolean result = false;
            try
            {

                if (encoded_file_content.Length > 0)
                {
                    AppGlobal.console_log("file_name_to_write", file_name);
                    // Path.Combine returns file_name unchanged when it is already rooted, so an
                    // absolute name writes outside the application data folder.
                    string documentsPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), file_name);
                    // The using block disposes, and so flushes, the stream before result is set,
                    // so true means every byte has been handed to the file.
                    using (var fileStream = new FileStream(documentsPath, FileMode.Create))
                    {
                        await fileStream.WriteAsync(encoded_file_content, 0, encoded_file_content.Length);
                    }
                    result = true;
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("e", e.Message + e.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Encodes the text as UTF-16 little-endian, with no byte-order mark from GetBytes, so "ab"
        /// becomes four bytes, then writes it the same way as WriteByte. An empty string returns
        /// false and leaves any existing content in place. A null string fails in the try and
        /// returns false, and that error is logged only when logged is true.
        /// </summary>
        public static async Task<bool> WriteString(string file_content, string file_name, bool logged = false)
        {
            Boolean result = false;
            try
            {

                if (file_content.Length > 0)
                {
                    Byte[] encoded_file_content =
                        System.Text.Encoding.Unicode.GetBytes(file_content);
                    AppGlobal.console_log("file_name_to_write", file_name);
                    string fileLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), file_name);
                    using (var fileStream = new FileStream(fileLocation, FileMode.Create))
                    {
                        await fileStream.WriteAsync(encoded_file_content, 0, encoded_file_content.Length);
                    }
                    result = true;
                }
            }
            catch (Exception e)
            {
                if (logged) AppGlobal.console_log("e", e.Message + e.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Reads the whole file as UTF-16, which matches what WriteString wrote. A missing file, an
        /// unreadable file and an empty file all give "", so callers cannot tell them apart, and
        /// SessionHandler treats "" as no saved session.
        /// </summary>
        public static String ReadString(string file_name, bool logged = false)
        {
            string result = "";
            try
            {
                string sFileLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), file_name);
                result = File.ReadAllText(sFileLocation,
                    System.Text.Encoding.Unicode);
            }
            catch (Exception e)
            {
                if (logged) AppGlobal.console_log("e", e.Message + e.StackTrace);
            }


            return result;
        }

        /// <summary>
        /// Returns the whole file as bytes, or null on any failure such as a missing file. An empty
        /// file gives an empty array, not null.
        /// </summary>
        public static Byte[] ReadByte(string file_name, bool logged = false)
        {
            Byte[] result = null;
            try
            {
                string sFileLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), file_name);
                result = File.ReadAllBytes(sFileLocation);
            }
            catch (Exception e)
            {
                if (logged) AppGlobal.console_log("e", e.Message + e.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// FileInfo.Delete does not throw for a file that does not exist, so this returns true for
        /// an absent file. It returns false only when deletion throws, for example on an access
        /// error or an invalid name.
        /// </summary>
        public static bool Remove(string file_name, bool logged = false)
        {
            bool result = false;
            try
            {
                AppGlobal.console_log("file_name_to_remove", file_name);
                string fileLocation = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), file_name);
                FileInfo file = new FileInfo(fileLocation);
                file.Delete();
                result = true;
            }
            catch (Exception e)
            {
                if (logged) AppGlobal.console_log("e", e.Message + e.StackTrace);
            }
            return result;
        }
    }

    /// <summary>
    /// Both getResizedByteFF overloads run the same FFImageLoading chain: decode, downsample to
    /// width 1280, rotate by rotation degrees (0 leaves the image unturned), then encode as JPEG at
    /// quality 100. They differ only in where the source image comes from.
    /// </summary>
    public class ImageHandler
    {
        /// <summary>
        /// Loads from a file path. Returns the encoded JPEG bytes, or null if loading, transforming
        /// or encoding throws.
        /// </summary>
        public static async Task<Byte[]> getResizedByteFF(String path_foto_survey, double rotation = 0)
        {
            Byte[] data = null;
            try
            {
                var resizedImageStream = await FFImageLoading.ImageService.Instance
                    .LoadFile(path_foto_survey)
                    .DownSample(width: 1280)
                    .Transform(new RotateTransformation(rotation))
                    .AsJPGStreamAsync(quality: 100);

                // Copying into a MemoryStream turns the loader's stream into a standalone byte
                // array that the caller can keep.
                var ms = new MemoryStream();
                resizedImageStream.CopyTo(ms);
                data = ms.ToArray();
            }
            catch (Exception e)
            {
                AppGlobal.console_log("image handler err", e.Message + e.StackTrace);
            }
            return data;
        }

        /// <summary>
        /// Feeds the bytes in through GetStreamFromImageByte, because LoadStream takes a factory
        /// that returns a Task of Stream rather than a stream itself.
        /// </summary>
        public static async Task<Byte[]> getResizedByteFF(Byte[] image_byte, double rotation = 0)
        {
            Byte[] data = null;
            try
            {
                var resizedImageStream = await FFImageLoading.ImageService.Instance
                    .LoadStream(ct => GetStreamFromImageByte(ct, image_byte))
                    .DownSample(width: 1280)
                    .Transform(new RotateTransformation(rotation))
                    .AsJPGStreamAsync(quality: 100);

                var ms = new MemoryStream();
                resizedImageStream.CopyTo(ms);
                data = ms.ToArray();
            }
            catch (Exception e)
            {
                AppGlobal.console_log("image handler err", e.Message + e.StackTrace);
            }
            return data;
        }

        /// <summary>
        /// Re-encodes a picked or captured photo as a downsampled JPEG in FileSystem.CacheDirectory
        /// and returns that path. A null photo, or any failure while reading or writing, returns
        /// null.
        /// </summary>
        public static async Task<String> SavePhotoToCacheAsync(FileResult photo)
        {
            string path_foto_survey = null;
            if (photo == null)
            {
                path_foto_survey = null;
            }
            else
            {
                // save the file into local storage
                try
                {
                    // The photo stream is already open, so it is wrapped in a completed
                    // TaskCompletionSource and the LoadStream factory can return it as a Task of
                    // Stream.
                    var imageTcs = new TaskCompletionSource<Stream>();
                    var stream = await photo.OpenReadAsync();
                    imageTcs.TrySetResult(stream);
                    var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
                    // Keeps the file name but forces a .jpg extension, because the content is
                    // always JPEG after re-encoding; for example IMG_1.png becomes the cache
                    // folder path ending in IMG_1.jpg.
                    newFile = Path.GetDirectoryName(newFile) + "/" + Path.GetFileNameWithoutExtension(newFile) + ".jpg";
                    // File.Create overwrites an earlier cache file with the same name, so two
                    // photos whose names differ only in extension, such as a.png and a.heic, end
                    // up as a single a.jpg.
                    using (var newStream = await FFImageLoading.ImageService.Instance
                    .LoadStream(sct => imageTcs.Task)
                    .DownSample(width: 1280)
                    .AsJPGStreamAsync(quality: 100))
                        using (var newFileStream = File.Create(newFile))
                            await newStream.CopyToAsync(newFileStream);

                    path_foto_survey = newFile;
                }
                catch (Exception e)
                {
                    AppGlobal.console_log("image handler err", e.Message + e.StackTrace);
                }
            }

            return path_foto_survey;
        }

        /// <summary>
        /// Wraps the array in a MemoryStream that uses the same buffer rather than a copy, and
        /// returns it as an already completed task. The token is not read, since nothing here
        /// waits.
        /// </summary>
        static Task<Stream> GetStreamFromImageByte(CancellationToken ct, Byte[] bytes)
        {
            var semi_bytes = bytes;
            var tcs = new TaskCompletionSource<Stream>();
            tcs.TrySetResult(new MemoryStream(semi_bytes));
            return tcs.Task;

        }
    }


    /// <summary>
    /// Flat record in which every public property is a string, coordinates and flags included, so
    /// this class does no parsing or validation.
    /// </summary>
    public class HasilAssessmentLansia
    {
        public string sikspadu_transaction_table { get; set; }
        public string sikspadu_transaction_id { get; set; }


        public string lokasi_foto_tempat_tinggal { get; set; }
        public string latitude_tempat_tinggal { get; set; }
        public string longitude_tempat_tinggal { get; set; }
        public string ada_tempat_berteduh_tetap { get; set; }
        public string tinggal_bersama_anggota_keluarga_lainnya { get; set; }

        public string status_kepala_rumah_tangga_bekerja { get; set; }

        public string pernah_khawatir_makan_atau_pernah_tidak_makan { get; set; }

        public string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran { get; set; }
        public string ada_pengeluaran_pakaian_dalam_setahun { get; set; }
        public string sebagian_besar_lantai_terbuat_dari_tanah { get; set; }
        public string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu { get; set; }
        public string rumah_tangga_memiliki_fasilitas_buang_air_sendiri { get; set; }
        public string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik { get; set; }
        public string lokasi_foto_kk { get; set; }
        public string latitude_kk { get; set; }
        public string longitude_kk { get; set; }
        public string lokasi_foto_bantuan { get; set; }
        public string latitude_bantuan { get; set; }
        public string longitude_bantuan { get; set; }
        public string deskripsi_assessment { get; set; }
        public string deskripsi_koordinasi { get; set; }
        public string deskripsi_intervensi { get; set; }
        public string deskripsi_bantuan { get; set; }
        public string flag_dtks { get; set; }
        public string nik { get; set; }
        public string no_kk { get; set; }
        public string nama { get; set; }
        public string pekerjaan_utama { get; set; }
        public string alamat_ktp { get; set; }
        public string tmp_lahir { get; set; }
        public string tgl_lahir { get; set; }
        public string jenis_kelamin { get; set; }
        public string status_perkawinan { get; set; }
        public string nama_gadis_ibu_kandung { get; set; }
        public string id_wilayah { get; set; }
        public string list_jenis_ppks { get; set; }
        public string list_sub_jenis_ppks { get; set; }
        public string id_disabilitas { get; set; }
        public string lokasi_foto_individu { get; set; }
        public string latitude_individu { get; set; }
        public string longitude_individu { get; set; }
        public string lokasi_foto_ktp { get; set; }
        public string latitude_ktp { get; set; }
        public string longitude_ktp { get; set; }
        public string pekerjaan_sekarang { get; set; }
        public string alamat_sekarang { get; set; }
        /// <summary>
        /// This property and the next have no access modifier, so they are private and can be
        /// reached only from inside this class, unlike every other property.
        /// </summary>
        int flag_diijinkan_foto { get; set; }
        int pensurvey_menyatakan_miskin { get; set; }
        public string catatan_pensurvey { get; set; }
        public string bantuan_yang_pernah_diterima { get; set; }
        public string struktur_kartu_keluarga { get; set; }
        public string nama_ibu { get; set; }



        public string kepemilikan_tempat_tinggal_lansia { get; set; }
        public string kondisi_tempat_tinggal_lansia { get; set; }

        public string tempat_tinggal_lansia { get; set; }
        public string keterangan_tempat_tinggal_lansia { get; set; }
        public string kemampuan_aktifitas_sehari_hari { get; set; }
        public string kemampuan_aktifitas_instrumental_sehari_hari { get; set; }
        public string minat_bakat_keterampilan_lansia { get; set; }
        public string masalah_utama_yang_dialami_lansia { get; set; }
        public string list_kebutuhan_lansia { get; set; }



        public string mode { get; set; }
    }

    /// <summary>
    /// Accepts any text that double.TryParse accepts under the current culture, so 1e3 passes,
    /// while a lone - is reverted to the previous text.
    /// </summary>
    public class PlainNumericEntryBehavior : Behavior<Entry>
    {
        /// <summary>
        /// Optional hook for subclasses, called with the Entry and its previous text once new text
        /// is accepted. Setting Text re-raises TextChanged, so it also runs for the corrected text
        /// after a revert or after the reset to zero.
        /// </summary>
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        /// <summary>
        /// Setting Text inside this handler re-enters it. Typing x after 12 gives 12x, which
        /// reverts to 12. The re-entered call then parses 12 and calls AdditionalCheck with 12x as
        /// the old text.
        /// </summary>
        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                double num;
                //If text is not a valid number, display the old value
                if (!double.TryParse(e.NewTextValue, out num))
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {
                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display zero
                ((Entry)sender).Text = 0.ToString();
            }

        }
    }

    /// <summary>
    /// Like the plain behavior but restricted to int.TryParse, so 2147483648 is reverted. Accepted
    /// text is rewritten in plain digit form.
    /// </summary>
    public class IntegerNumericEntryBehavior : Behavior<Entry>
    {
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                // For example 007 parses and is rewritten as 7, and +5 becomes 5. When the rewrite
                // changes the text, the assignment re-enters the handler first, so AdditionalCheck
                // runs for the rewritten text before the outer call runs it too.
                int num;
                //Textbox value can be converted to integer
                //If text is not a valid number, display the old value
                if (!int.TryParse(e.NewTextValue, out num))
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {
                    //Zero-initial is trimmed
                    ((Entry)sender).Text = Convert.ToInt32(e.NewTextValue).ToString();
                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display zero
                ((Entry)sender).Text = 0.ToString();
            }

        }
    }

    /// <summary>
    /// The text is cleaned with DataHandling.cleanUpFormatInt, and the string form of the result
    /// must parse as int. The Entry then shows formatID of the cleaned value, so what it displays
    /// is formatID's output rather than the typed text.
    /// </summary>
    public class IntegerMaskedEntryBehavior : Behavior<Entry>
    {
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                // Logs every change, including the changes this handler causes by assigning Text.
                AppGlobal.console_log("NewTextValue", e.NewTextValue);
                int num;
                //Textbox value can be converted to integer
                //If text is not a valid number, display the old value
                if (!int.TryParse(DataHandling.cleanUpFormatInt(e.NewTextValue).ToString(), out num))
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {
                    //Zero-initial is trimmed
                    ((Entry)sender).Text = DataHandling.formatID(DataHandling.cleanUpFormatInt(e.NewTextValue));
                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display zero
                ((Entry)sender).Text = 0.ToString();
            }

        }
    }

    /// <summary>
    /// Same flow as IntegerMaskedEntryBehavior but with cleanUpFormatLong and long.TryParse, so the
    /// accepted range is that of long instead of int.
    /// </summary>
    public class LongMaskedEntryBehavior : Behavior<Entry>
    {
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                AppGlobal.console_log("NewTextValue", e.NewTextValue);
                long num;
                //Textbox value can be converted to long
                //If text is not a valid number, display the old value
                if (!long.TryParse(DataHandling.cleanUpFormatLong(e.NewTextValue).ToString(), out num))
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {
                    //Zero-initial is trimmed
                    ((Entry)sender).Text = DataHandling.formatID(DataHandling.cleanUpFormatLong(e.NewTextValue));
                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display zero
                ((Entry)sender).Text = 0.ToString();
            }

        }
    }

    /// <summary>
    /// Accepts any text that long.TryParse accepts and never rewrites it, so 0012 stays as typed
    /// and a signed value such as -5 also passes. Clearing the field leaves it empty instead of
    /// showing 0.
    /// </summary>
    public class NikEntryBehavior : Behavior<Entry>
    {
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                long num;
                //Textbox value can be converted to long
                //If text is not a valid number, display the old value
                if (!long.TryParse(e.NewTextValue, out num))
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {

                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display empty
                ((Entry)sender).Text = "".ToString();
            }

        }
    }

    /// <summary>
    /// Same as NikEntryBehavior, except that text which is exactly - is also kept. Text such as --
    /// or -a is still reverted, and a dash followed by digits passes long.TryParse as a negative
    /// number.
    /// </summary>
    public class NikOrDashEntryBehavior : Behavior<Entry>
    {
        protected Action<Entry, string> AdditionalCheck;

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            //On textbox text changed event subsribed to handle the textbox value
            bindable.TextChanged += TextChanged_Handler;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);

        }

        protected virtual void TextChanged_Handler(object sender, TextChangedEventArgs e)
        {
            //Textboxvalue is not empty or Null
            if (!string.IsNullOrEmpty(e.NewTextValue))
            {
                long num;
                //Textbox value can be converted to long or is a dash
                //If text is neither, display the old value
                if (!long.TryParse(e.NewTextValue, out num) && e.NewTextValue != "-")
                {
                    // Text is invalid, display the old value
                    ((Entry)sender).Text = e.OldTextValue;
                }
                else
                {

                    //If the function argument is not NULL invoke the function
                    AdditionalCheck?.Invoke((Entry)sender, e.OldTextValue);
                }
            }
            else
            {
                // Text is empty, display empty
                ((Entry)sender).Text = "".ToString();
            }

        }
    }
}
