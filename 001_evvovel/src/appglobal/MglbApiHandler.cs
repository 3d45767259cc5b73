/*
 * Sends disaster-report and logistics requests to the server whose base address comes from
 * AppGlobal.get_sagis_url(), through stateless static async methods. The three list readers build
 * GET query strings, pass them to ApiAccessor.get_api_data, parse the returned data as JSON into
 * flat record lists and sort them in descending order. The writers build multipart form bodies
 * from text fields, plus JPEG photos resized by ImageHandler.getResizedByteFF where needed, and
 * send them through ApiAccessor.post_api_data or post_api_data_upload, returning arm.status. Each
 * method reads the base URL before its try block, then catches any later exception, logs it and
 * returns null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.IO;

namespace appglobal
{
    /// <summary>
    /// No fields and no shared state; each call reads the base URL again, and the operations differ
    /// mainly by the f query value on the shared /api/databencana/getlist and
    /// /api/databencana/onpost paths.
    /// </summary>
    public class MglbApiHandler
    {

        public static async Task<List<t_laporan_bencana_flat>> getListBencana(string user_name)
        {
            // Read outside the try block, so an exception thrown here reaches the caller instead
            // of being logged.
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // The user name is appended as given; for "ani" the path ends in "&user_name=ani".
                string path_url = "/api/databencana/getlist?f=list_bencana&user_name=" + user_name + "";

                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, path_url);
                // arm.data is turned back into text so Newtonsoft can parse it; if data is null,
                // ToString throws and the catch returns null.
                string _d = arm.data.ToString();

                // JSON "null" deserializes to a null list, and the sort below then throws, which
                // also ends in a null return.
                List<t_laporan_bencana_flat> result_get = JsonConvert.DeserializeObject<List<t_laporan_bencana_flat>>(_d);
                // The server's order is replaced; LINQ OrderByDescending is stable, so reports
                // with equal values keep their received order.
                result_get = result_get.OrderByDescending(e => e.tanggal_laporan_bencana).ToList();
                return result_get;

            }
            catch (Exception ex)
            {
                // Network, parse and sort failures all end here, so a null result is the caller's
                // only sign that something failed.
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return null;
            }

        }

        public static async Task<List<t_kloter_pengiriman_flat>> getListKloterPengiriman(string user_name)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                string path_url = "/api/databencana/getlist?f=list_kloter_pengiriman&user_name=" + user_name + "";

                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, path_url);
                string _d = arm.data.ToString();

                List<t_kloter_pengiriman_flat> result_get = JsonConvert.DeserializeObject<List<t_kloter_pengiriman_flat>>(_d);
                // Same flow as the report list, but sorted on
                // tanggal_approval_perencanaan_logistik.
                result_get = result_get.OrderByDescending(e => e.tanggal_approval_perencanaan_logistik).ToList();
                return result_get;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return null;
            }

        }

        public static async Task<List<t_kloter_pengiriman_flat>> getListKloterPengirimanTagana(string user_name, string t_laporan_bencana_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // Both values are appended as given; user "ani" and report id "7" give
                // "...&user_name=ani&t_laporan_bencana_id=7".
                string path_url = "/api/databencana/getlist?f=list_kloter_pengiriman_tagana&user_name=" + user_name + "&t_laporan_bencana_id=" + t_laporan_bencana_id + "";

                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, path_url);
                string _d = arm.data.ToString();

                List<t_kloter_pengiriman_flat> result_get = JsonConvert.DeserializeObject<List<t_kloter_pengiriman_flat>>(_d);
                // Sorted on the same approval date as the unfiltered shipment list, so both lists
                // order alike.
                result_get = result_get.OrderByDescending(e => e.tanggal_approval_perencanaan_logistik).ToList();
                return result_get;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// Each string parameter becomes one form field of the same name, except user_name, which
        /// is sent as nama_pemroses.
        /// </summary>
        public static async Task<bool> insertBencana(string user_name, string skala_bencana, string NO_PROP, string NO_KAB, string NO_KEC, string NO_KEL, string PROP_NAME, string KAB_NAME, string KEC_NAME, string KEL_NAME, string ALAMAT, string jumlah_korban_terdampak, bool banjir, bool tanah_longsor, bool gempa_bumi, bool gunung_meletus, bool tsunami, bool kebakaran_hutan, string latitude, string longitude, string path_foto_survey)
        {

            string base_url = AppGlobal.get_sagis_url();
            try
            {
                var mfdc = new MultipartFormDataContent();

                // The photo is read and resized before anything is sent; a missing or unreadable
                // file throws, and the method returns false without posting.
                var image_as_bmp = await ImageHandler.getResizedByteFF(path_foto_survey);
                var content = new ByteArrayContent(image_as_bmp);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");
                // Appending ".jpg" and then removing one extension leaves the original file name,
                // so "/data/IMG_1.png" uploads as "IMG_1.png".
                mfdc.Add(content, "foto_survey", System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));


                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(skala_bencana), "skala_bencana");
                mfdc.Add(new StringContent(NO_PROP), "NO_PROP");
                mfdc.Add(new StringContent(NO_KAB), "NO_KAB");
                mfdc.Add(new StringContent(NO_KEC), "NO_KEC");
                mfdc.Add(new StringContent(NO_KEL), "NO_KEL");
                mfdc.Add(new StringContent(PROP_NAME), "PROP_NAME");
                mfdc.Add(new StringContent(KAB_NAME), "KAB_NAME");
                mfdc.Add(new StringContent(KEC_NAME), "KEC_NAME");
                mfdc.Add(new StringContent(KEL_NAME), "KEL_NAME");
                mfdc.Add(new StringContent(ALAMAT), "ALAMAT");
                mfdc.Add(new StringContent(jumlah_korban_terdampak), "jumlah_korban_terdampak");
                // bool.ToString yields "True" or "False" with a capital first letter, and that
                // text is what the server receives.
                mfdc.Add(new StringContent(banjir.ToString()), "banjir");
                mfdc.Add(new StringContent(tanah_longsor.ToString()), "tanah_longsor");
                mfdc.Add(new StringContent(gempa_bumi.ToString()), "gempa_bumi");
                mfdc.Add(new StringContent(gunung_meletus.ToString()), "gunung_meletus");
                mfdc.Add(new StringContent(tsunami.ToString()), "tsunami");
                mfdc.Add(new StringContent(kebakaran_hutan.ToString()), "kebakaran_hutan");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                // The original file name, such as "IMG_1.jpg" for "/data/IMG_1.jpg", is also sent
                // as plain text.
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=insert_handler", mfdc);
                // Only this writer logs the whole response, on success as well as failure.
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

        public static async Task<bool> delete(string t_laporan_bencana_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // The report id goes in the query string; no body content is passed.
                string path_url = "/api/databencana/onpost?f=delete_handler&id=" + t_laporan_bencana_id;

                AppResponseMessage arm = await ApiAccessor.post_api_data(base_url, path_url, null);
                // The caller learns only the status flag; the response data is discarded.
                return arm.status;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return false;
            }

        }

        public static async Task<bool> insertPengajuanLogistik(string user_name, string t_laporan_bencana_id, List<detail_request_logistik> detail_request_logistik)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {

                // The whole list becomes one JSON array text in a single form field; a null list
                // serializes to "null".
                string detail_request_logistik_string = JsonConvert.SerializeObject(detail_request_logistik);
                AppGlobal.console_log("detail_request_logistik_string",detail_request_logistik_string);
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(t_laporan_bencana_id), "t_laporan_bencana_id");
                mfdc.Add(new StringContent(detail_request_logistik_string), "detail_request_logistik");


                // No photo is attached here, but the multipart upload call is still used so the
                // fields arrive as form data.
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=pengajuan_logistik_handler", mfdc);
                return arm.status;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

        public static async Task<bool> insertTandaTerima(string user_name, string t_kloter_pengiriman_id, string path_foto_survey)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                var mfdc = new MultipartFormDataContent();

                // Same photo handling as the report upload, but under the field foto_tanda_terima
                // with its name in foto_tanda_terima_name.
                var image_as_bmp = await ImageHandler.getResizedByteFF(path_foto_survey);
                var content = new ByteArrayContent(image_as_bmp);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");
                mfdc.Add(content, "foto_tanda_terima", System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));


                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                // The shipment id ties the receipt photo to one shipment batch.
                mfdc.Add(new StringContent(t_kloter_pengiriman_id), "t_kloter_pengiriman_id");
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_tanda_terima_name");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=insert_tanda_terima", mfdc);
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

        public static async Task<bool> insertPengeluaranLogistik(string user_name, List<string> path_foto_survey_list,string latitude, string longitude)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                var mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                // Each entry is "id|path"; "15|/data/a.jpg" gives the fields
                // foto_pengeluaran_logistik--15 and foto_pengeluaran_logistik--15_name. An empty
                // list sends only the three text fields.
                foreach (string f in path_foto_survey_list)
                {
                    // An entry without '|' makes index 1 throw IndexOutOfRangeException; since
                    // sending happens after the loop, nothing is posted and false is returned.
                    string t_detil_realisasi_logistik_id = f.Split('|')[0];
                    // Text after a second '|' in an entry is dropped.
                    string path_foto_survey = f.Split('|')[1];

                    var image_as_bmp = await ImageHandler.getResizedByteFF(path_foto_survey);
                    var content = new ByteArrayContent(image_as_bmp);
                    content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");
                    // The detail id is built into the field name, so each photo carries its own
                    // id.
                    mfdc.Add(content, "foto_pengeluaran_logistik--"+ t_detil_realisasi_logistik_id, System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));


                    mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_pengeluaran_logistik--" + t_detil_realisasi_logistik_id + "_name");
                }

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=insert_pengeluaran_logistik", mfdc);
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

        public static async Task<bool> insertPenerimaanLogistik(string user_name, List<string> path_foto_survey_list,string latitude, string longitude)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                var mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                // Mirrors the disbursement upload with the foto_penerimaan_logistik-- prefix;
                // entry format and failure cases are the same.
                foreach (string f in path_foto_survey_list)
                {
                    string t_detil_realisasi_logistik_id = f.Split('|')[0];
                    string path_foto_survey = f.Split('|')[1];

                    var image_as_bmp = await ImageHandler.getResizedByteFF(path_foto_survey);
                    var content = new ByteArrayContent(image_as_bmp);
                    content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");
                    mfdc.Add(content, "foto_penerimaan_logistik--"+ t_detil_realisasi_logistik_id, System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));


                    mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_penerimaan_logistik--" + t_detil_realisasi_logistik_id + "_name");
                }

                // The form content object is logged just before sending.
                AppGlobal.console_log("mfdc", JsonConvert.SerializeObject(mfdc));
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=insert_penerimaan_logistik", mfdc);
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }


        public static async Task<bool> insertRealisasiLogistik(string user_name, string t_laporan_bencana_id,string latitude, string longitude, string path_foto_survey)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                var mfdc = new MultipartFormDataContent();

                var image_as_bmp = await ImageHandler.getResizedByteFF(path_foto_survey);
                var content = new ByteArrayContent(image_as_bmp);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse("image/jpeg");
                // Uses the same foto_survey field name as the report upload, but a different f
                // value, so the two are told apart only by the endpoint.
                mfdc.Add(content, "foto_survey", System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));


                mfdc.Add(new StringContent(user_name), "nama_pemroses");
                // Links the documentation photo to one disaster report by its id.
                mfdc.Add(new StringContent(t_laporan_bencana_id), "t_laporan_bencana_id");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=dokumentasi_realisasi_logistik_handler", mfdc);
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

   

        /// <summary>
        /// The photo to remove is identified by its stored location string, not by a numeric id.
        /// </summary>
        public static async Task<bool> deleteRealisasiLogistik(string lokasi_foto_realisasi_logistik)
        {
            //delete_dokumentasi_realisasi_logistik_handler
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                // The location is the only field; no photo or user name is sent.
                mfdc.Add(new StringContent(lokasi_foto_realisasi_logistik), "lokasi_foto_realisasi_logistik");
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, "/api/databencana/onpost?f=delete_dokumentasi_realisasi_logistik_handler", mfdc);
                return arm.status;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return false;
            }

        }


    }
}
