/*
 * Wraps remote calls that share one path prefix. Read methods fetch an AppResponseMessage through
 * ApiAccessor.get_api_data. They either return that response as is, or render its data with
 * ToString and deserialize it as a JSON list. Write methods fill a MultipartFormDataContent with
 * text fields and resized JPEG photos, post it with ApiAccessor.post_api_data_upload, and reduce
 * the result to a bool. Each method takes its host from AppGlobal.get_sagis_url outside its try
 * block, then catches and logs any exception thrown by the request instead of rethrowing it. As a
 * result, list readers have three outcomes a caller must tell apart: a parsed list, null when the
 * response carries no data, and an empty list after an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.Linq;
using Xamarin.Essentials;
using System.IO;
using System.Diagnostics;

namespace appglobal
{
    public class PskbApiHandler
    {
        /// <summary>
        /// All members are static and this public, writable prefix is their only shared state.
        /// Changing it at run time redirects every request built afterwards.
        /// </summary>
        static public string PSKB_REMOTE_PATH = "/mvv/pskb/";

        /// <summary>
        /// user_name is concatenated into the query string exactly as given. On data, the result is
        /// sorted newest first by waktu_kejadian_bencana, so records with times T1 &lt; T2 &lt; T3
        /// come back as T3, T2, T1.
        /// </summary>
        public static async Task<List<pskb_bencana_extended>> getListBencana(string user_name)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // The response data is turned back into text with ToString and parsed again below,
                // so it must render as a JSON array.
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "gl?f=list_bencana&user_name=" + user_name);
                if (arm.data != null)
                {
                    // If the data renders as the JSON literal null, DeserializeObject returns null
                    // and OrderByDescending throws ArgumentNullException. That lands in the catch
                    // and yields an empty list rather than null.
                    return JsonConvert.DeserializeObject<List<pskb_bencana_extended>>(arm.data.ToString()).OrderByDescending(e => e.waktu_kejadian_bencana).ToList();
                }
                else
                {
                    // A missing data field gives null here, while a thrown exception gives an
                    // empty list, so callers need both a null check and an emptiness check.
                    return null;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return new List<pskb_bencana_extended>();
            }
        }

        /// <summary>
        /// Returns the response unchanged after logging its whole serialized form. On exception, a
        /// freshly constructed AppResponseMessage is returned instead, carrying only the defaults
        /// its constructor sets.
        /// </summary>
        public static async Task<AppResponseMessage> getSikspaduAssessment(string user_name)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "gsd?user_name=" + user_name);
                AppGlobal.console_log("arm get sikspadu", JsonConvert.SerializeObject(arm));
                return arm;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return new AppResponseMessage();
            }
        }

        /// <summary>
        /// Follows the same pattern as getListBencana, but keeps the order in which the JSON lists
        /// the items: parsed list, null without data, empty list after an exception.
        /// </summary>
        public static async Task<List<pskb_jenis_bencana>> GetListJenisBencana()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "gljb");
                if (arm.data != null)
                {
                    return JsonConvert.DeserializeObject<List<pskb_jenis_bencana>>(arm.data.ToString());
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get jenis bencana", ex.Message + ex.StackTrace);
                return new List<pskb_jenis_bencana>();
            }
        }

        /// <summary>
        /// Same three-outcome pattern as GetListJenisBencana, for the glmupk list.
        /// </summary>
        public static async Task<List<m_upaya_penyelesaian_konflik>> GetUpayaPenyelesaianKonflik()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "glmupk");
                if (arm.data != null)
                {
                    return JsonConvert.DeserializeObject<List<m_upaya_penyelesaian_konflik>>(arm.data.ToString());
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<m_upaya_penyelesaian_konflik>();
            }
        }

        /// <summary>
        /// Same three-outcome pattern, for the glmpk list; the list is held in a local only to be
        /// returned.
        /// </summary>
        public static async Task<List<m_pihak_konflik>> GetPihakKonflik()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "glmpk");
                if (arm.data != null)
                {
                    List<m_pihak_konflik> list = JsonConvert.DeserializeObject<List<m_pihak_konflik>>(arm.data.ToString());
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<m_pihak_konflik>();
            }
        }

        /// <summary>
        /// Same three-outcome pattern, for the glmkk list.
        /// </summary>
        public static async Task<List<m_kategori_konflik>> GetKategoriKonflik()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PSKB_REMOTE_PATH + "glmkk");
                if (arm.data != null)
                {
                    List<m_kategori_konflik> list = JsonConvert.DeserializeObject<List<m_kategori_konflik>>(arm.data.ToString());
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<m_kategori_konflik>();
            }
        }

        /// <summary>
        /// Each string argument is wrapped in a StringContent, which rejects null. A null required
        /// argument therefore ends in the catch with a false result. The four conflict arguments
        /// default to empty strings, so their fields are sent even when the caller omits them. The
        /// photo list must be non-null for the same reason, since iterating null throws.
        /// </summary>
        public static async Task<bool> insertBencanaMandiri(string user_name,
            string sikspadu_transaction_table,
            int sikspadu_transaction_id,
            string skala_bencana, 
            string id_wilayah, 
            string lokasi_bencana, 
            string kronologis_bencana,
            string dampak_bencana,
            string jumlah_korban,
            List<foto_bencana_pskb> list_foto_bencana,
            string latitude_value,
            string longitude_value,
            List<int> list_jenis_bencana_id,
            DateTime waktu_kejadian_bencana,
            string kategori_konflik = "",
            string pihak_pertama = "",
            string pihak_kedua = "",
            string upaya_penyelesaian = "")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id.ToString()), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(skala_bencana), "skala_bencana");
                mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
                mfdc.Add(new StringContent(lokasi_bencana), "lokasi_bencana");
                mfdc.Add(new StringContent(kronologis_bencana), "kronologis_bencana");
                mfdc.Add(new StringContent(dampak_bencana), "dampak_bencana");
                mfdc.Add(new StringContent(jumlah_korban), "jumlah_korban");
                mfdc.Add(new StringContent(latitude_value), "latitude");
                mfdc.Add(new StringContent(longitude_value), "longitude");
                // The id list travels as a single JSON array string; ids 2 and 5 are sent as
                // [2,5].
                mfdc.Add(new StringContent(JsonConvert.SerializeObject(list_jenis_bencana_id)), "list_jenis_bencana");
                // DateTime.ToString() with no format follows the current culture, so the text
                // layout of this field depends on the device settings.
                mfdc.Add(new StringContent(waktu_kejadian_bencana.ToString()), "waktu_kejadian_bencana");
                mfdc.Add(new StringContent(kategori_konflik), "kategori_konflik");
                mfdc.Add(new StringContent(pihak_pertama), "pihak_pertama");
                mfdc.Add(new StringContent(pihak_kedua), "pihak_kedua");
                mfdc.Add(new StringContent(upaya_penyelesaian), "upaya_penyelesaian_konflik");

                // counter numbers photo parts from zero and, after the loop, equals the photo
                // count sent as transaction_detail_count. That count tells the receiver how many
                // indexed part pairs to read. With three photos the form holds foto_bencana_0 to
                // foto_bencana_2, foto_bencana_name_0 to foto_bencana_name_2, and a count of 3.
                // With none, only a count of 0 is sent.
                int counter = 0;
                foreach (foto_bencana_pskb item in list_foto_bencana)
                {

                    var lokasi_foto_bencana = counter.ToString() + "bencana.jpg";

                    // Each photo is resized from its stored path and awaited one at a time, so
                    // parts are added in list order. A failure on any photo abandons the whole
                    // upload and returns false.
                    var bencanaContent = new ByteArrayContent(await ImageHandler.getResizedByteFF(item.path_image_bencana, 0d));
                    bencanaContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                    // The part's file name is built by appending .jpg and then stripping one
                    // extension. For counter 0, 0bencana.jpg.jpg becomes 0bencana.jpg, which
                    // matches the value sent in foto_bencana_name_0.
                    mfdc.Add(bencanaContent, "foto_bencana_" + counter, Path.GetFileNameWithoutExtension(lokasi_foto_bencana + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_bencana)), "foto_bencana_name_" + counter);
                    counter++;
                }
                mfdc.Add(new StringContent(counter.ToString()), "transaction_detail_count");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, PSKB_REMOTE_PATH + "op?f=insert_bencana_mandiri", mfdc);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));

                // Returns the status flag of the upload response. Exceptions in building the form
                // or posting it give false instead.
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;

            }
        }

        /// <summary>
        /// Posts a smaller form than the other two inserts to the insert_bencana_penugasan_negasi
        /// operation. It omits skala, lokasi, dampak, jumlah_korban, the jenis list and the event
        /// time. Photo parts use the same zero-based indexed scheme and the same
        /// transaction_detail_count.
        /// </summary>
        public static async Task<bool> insertBencanaPenugasanNegasi(string user_name,
            string sikspadu_transaction_table,
            int sikspadu_transaction_id,
            string id_wilayah,
            string kronologis_bencana,
            List<foto_bencana_pskb> list_foto_bencana,
            string latitude_value,
            string longitude_value,
            string kategori_konflik = "",
            string pihak_pertama = "",
            string pihak_kedua = "",
            string upaya_penyelesaian = "")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id.ToString()), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
                mfdc.Add(new StringContent(kronologis_bencana), "kronologis_bencana");
                mfdc.Add(new StringContent(latitude_value), "latitude");
                mfdc.Add(new StringContent(longitude_value), "longitude");
                mfdc.Add(new StringContent(kategori_konflik), "kategori_konflik");
                mfdc.Add(new StringContent(pihak_pertama), "pihak_pertama");
                mfdc.Add(new StringContent(pihak_kedua), "pihak_kedua");
                mfdc.Add(new StringContent(upaya_penyelesaian), "upaya_penyelesaian_konflik");

                int counter = 0;
                foreach (foto_bencana_pskb item in list_foto_bencana)
                {

                    var lokasi_foto_bencana = counter.ToString() + "bencana.jpg";

                    var bencanaContent = new ByteArrayContent(await ImageHandler.getResizedByteFF(item.path_image_bencana, 0d));
                    bencanaContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                    mfdc.Add(bencanaContent, "foto_bencana_" + counter, Path.GetFileNameWithoutExtension(lokasi_foto_bencana + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_bencana)), "foto_bencana_name_" + counter);
                    counter++;
                }
                mfdc.Add(new StringContent(counter.ToString()), "transaction_detail_count");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, PSKB_REMOTE_PATH + "op?f=insert_bencana_penugasan_negasi", mfdc);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));

                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;

            }
        }

        /// <summary>
        /// Sends every field that insertBencanaMandiri sends, plus victim and damaged-house counts
        /// and four free-text fields, to the insert_bencana_penugasan operation. The extra fields
        /// are added after the photo parts and transaction_detail_count, and their order in the
        /// form does not change which names the receiver sees.
        /// </summary>
        public static async Task<bool> insertBencanaPenugasan(string user_name,
            string sikspadu_transaction_table,
            int sikspadu_transaction_id,
            string skala_bencana,
            string id_wilayah,
            string lokasi_bencana,
            string kronologis_bencana,
            string dampak_bencana,
            string jumlah_korban,
            List<foto_bencana_pskb> list_foto_bencana,
            string latitude_value,
            string longitude_value,
            List<int> list_jenis_bencana_id,
            DateTime waktu_kejadian_bencana,
            int jumlah_korban_meninggal,
            int jumlah_korban_luka_luka,
            int jumlah_korban_anak_anak,
            int jumlah_korban_dewasa,
            int jumlah_korban_lansia,
            int jumlah_korban_disabilitas,
            int jumlah_rumah_rusak_ringan,
            int jumlah_rumah_rusak_sedang,
            int jumlah_rumah_rusak_berat,
            string kebutuhan_dasar_sudah_disalurkan,
            string upaya_penanganan,
            string lokasi_pengungsian,
            string kebutuhan_dasar_diperlukan,
            string kategori_konflik = "",
            string pihak_pertama = "",
            string pihak_kedua = "",
            string upaya_penyelesaian = "")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id.ToString()), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(skala_bencana), "skala_bencana");
                mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
                mfdc.Add(new StringContent(lokasi_bencana), "lokasi_bencana");
                mfdc.Add(new StringContent(kronologis_bencana), "kronologis_bencana");
                mfdc.Add(new StringContent(dampak_bencana), "dampak_bencana");
                mfdc.Add(new StringContent(jumlah_korban), "jumlah_korban");
                mfdc.Add(new StringContent(latitude_value), "latitude");
                mfdc.Add(new StringContent(longitude_value), "longitude");
                mfdc.Add(new StringContent(JsonConvert.SerializeObject(list_jenis_bencana_id)), "list_jenis_bencana");
                mfdc.Add(new StringContent(waktu_kejadian_bencana.ToString()), "waktu_kejadian_bencana");
                mfdc.Add(new StringContent(kategori_konflik), "kategori_konflik");
                mfdc.Add(new StringContent(pihak_pertama), "pihak_pertama");
                mfdc.Add(new StringContent(pihak_kedua), "pihak_kedua");
                mfdc.Add(new StringContent(upaya_penyelesaian), "upaya_penyelesaian_konflik");

                int counter = 0;
                foreach (foto_bencana_pskb item in list_foto_bencana)
                {

                    var lokasi_foto_bencana = counter.ToString() + "bencana.jpg";

                    var bencanaContent = new ByteArrayContent(await ImageHandler.getResizedByteFF(item.path_image_bencana, 0d));
                    bencanaContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                    mfdc.Add(bencanaContent, "foto_bencana_" + counter, Path.GetFileNameWithoutExtension(lokasi_foto_bencana + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_bencana)), "foto_bencana_name_" + counter);
                    counter++;
                }
                mfdc.Add(new StringContent(counter.ToString()), "transaction_detail_count");
                // Integer counts are sent as their plain decimal strings, so 12 is sent as "12"
                // and 0 is still sent as "0".
                mfdc.Add(new StringContent(jumlah_korban_meninggal.ToString()), "jumlah_korban_meninggal");
                mfdc.Add(new StringContent(jumlah_korban_luka_luka.ToString()), "jumlah_korban_luka_luka");
                mfdc.Add(new StringContent(jumlah_korban_anak_anak.ToString()), "jumlah_korban_anak_anak");
                mfdc.Add(new StringContent(jumlah_korban_dewasa.ToString()), "jumlah_korban_dewasa");
                mfdc.Add(new StringContent(jumlah_korban_lansia.ToString()), "jumlah_korban_lansia");
                mfdc.Add(new StringContent(jumlah_korban_disabilitas.ToString()), "jumlah_korban_disabilitas");
                mfdc.Add(new StringContent(jumlah_rumah_rusak_ringan.ToString()), "jumlah_rumah_rusak_ringan");
                mfdc.Add(new StringContent(jumlah_rumah_rusak_sedang.ToString()), "jumlah_rumah_rusak_sedang");
                mfdc.Add(new StringContent(jumlah_rumah_rusak_berat.ToString()), "jumlah_rumah_rusak_berat");
                mfdc.Add(new StringContent(kebutuhan_dasar_sudah_disalurkan), "kebutuhan_dasar_sudah_disalurkan");
                mfdc.Add(new StringContent(upaya_penanganan), "upaya_penanganan");
                mfdc.Add(new StringContent(lokasi_pengungsian), "lokasi_pengungsian");
                mfdc.Add(new StringContent(kebutuhan_dasar_diperlukan), "kebutuhan_dasar_diperlukan");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, PSKB_REMOTE_PATH + "op?f=insert_bencana_penugasan", mfdc);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));

                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;

            }
        }

        /// <summary>
        /// Puts the id into the query using the default Guid string form and posts a null body.
        /// Returns the response status, or false when the call throws.
        /// </summary>
        public static async Task<bool> delete(Guid pskb_bencana_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                return (await ApiAccessor.post_api_data(base_url, PSKB_REMOTE_PATH + "op?f=delete_handler&id=" + pskb_bencana_id.ToString(), null)).status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

    }
}
