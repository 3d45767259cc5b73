/*
 * Wraps the PPKS REST endpoints of the server whose base URL comes from AppGlobal.get_sagis_url,
 * each static method building one request under PPKS_REMOTE_PATH and sending it through
 * ApiAccessor. Reads either return the raw AppResponseMessage or turn its data into typed lists
 * with Newtonsoft.Json. Writes build multipart forms and attach JPEG bytes from
 * ImageHandler.getResizedByteFF for each photo path that is not null. The category save methods
 * fill one form by calling set_param_ppks, then set_param_individu_ppks, then a category builder,
 * and finally add mode. Each method that calls ApiAccessor logs exceptions through
 * AppGlobal.console_log and returns a fallback value instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace appglobal
{
    /// <summary>
    /// All members are static and none keeps data between calls, so the class is used without
    /// instances. Callers must handle several failure shapes: a sentinel int, an AppResponseMessage
    /// that is new, sometimes marked with fail() and sometimes not, a null AppResponseMessage,
    /// false from the bool writers, and, for lists, either null or an empty list depending on where
    /// the failure happened.
    /// </summary>
    public class PpksApiHandler
    {
        /// <summary>
        /// Prefix joined to every endpoint name in this class, e.g. "/mvv/ppks/" + "gln" gives
        /// "/mvv/ppks/gln". It is public, static and not readonly, so an assignment from anywhere
        /// changes the path of every later request made here, including the query-string operations
        /// such as "op?f=delete_handler".
        /// </summary>
        public static string PPKS_REMOTE_PATH = "/mvv/ppks/";
        /// <summary>
        /// Posts nik and nama as multipart text parts to the "ide" endpoint and converts the
        /// response data to an int. The result starts at -4 and keeps that value when data is null
        /// or when anything in the try throws, including a data value that Convert.ToInt32 cannot
        /// convert. For example, data "1" yields 1. Every other value comes from the server
        /// unchanged, so this method gives no meaning to any of them beyond the -4 default.
        /// </summary>
        public static async Task< int> isDtksExist(string nik, string nama)
        {
            string url = AppGlobal.get_sagis_url();
            int result = -4;
            try
            {
                // A null nik or nama makes the StringContent constructor throw
                // ArgumentNullException. The catch below absorbs it, so the caller receives -4
                // rather than an error and cannot tell bad input from a network failure.
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(nama), "nama");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(url, PPKS_REMOTE_PATH + "ide", mfdc);
                // The whole response is serialized into the log before data is tested, so a lookup
                // whose data is null still leaves its status and message in the log.
                AppGlobal.console_log("arm get dtks kyc", JsonConvert.SerializeObject(arm));
                if (arm.data != null)
                {
                     result = Convert.ToInt32(arm.data);
                }
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// GET on "ggad" that returns the AppResponseMessage unchanged, so decoding data is the
        /// caller's job. On an exception the caller receives a freshly constructed
        /// AppResponseMessage on which fail() is not called, unlike the save methods further down.
        /// Its status and data are whatever that type's constructor sets, so a caller testing
        /// status should not assume the value means failure.
        /// </summary>
        public static async Task< AppResponseMessage> getGlobalAssessment()
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(url, PPKS_REMOTE_PATH + "ggad");

                AppGlobal.console_log("arm get global assessment", JsonConvert.SerializeObject(arm));

                return arm;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return new AppResponseMessage();
            }
        }
        /// <summary>
        /// GET on "gsd" with no query string. getSikspaduBantuan calls the same endpoint with a
        /// tindak_lanjut query added, so changing the endpoint name here means changing it there
        /// too. The result and the failure fallback follow getGlobalAssessment: the response as
        /// received, or a new unmarked AppResponseMessage after an exception.
        /// </summary>
        public static async Task<AppResponseMessage> getSikspaduAssessment(string user_name)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(url, PPKS_REMOTE_PATH + "gsd");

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
        /// Calls "gsd" with the query tindak_lanjut set to "Beri bantuan". The space is written
        /// pre-encoded as %20 because the path string goes to ApiAccessor as it is and nothing here
        /// escapes it. Any new filter value written into this string must also be URL-encoded by
        /// hand.
        /// </summary>
        public static async Task<AppResponseMessage> getSikspaduBantuan(string user_name)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(url, PPKS_REMOTE_PATH + "gsd?tindak_lanjut=Beri%20bantuan");
                // The log label is the same "arm get sikspadu" that getSikspaduAssessment and
                // getSikspaduAllTl write, so the label alone does not show which of the three
                // reads produced an entry.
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
        /// GET on "gsatld", built and handled exactly like getSikspaduAssessment. It returns the
        /// raw response, or a new unmarked AppResponseMessage after an exception, and logs the
        /// serialized response before returning.
        /// </summary>
        public static async Task<AppResponseMessage> getSikspaduAllTl(string user_name)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(url, PPKS_REMOTE_PATH + "gsatld");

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
        /// Sends eleven identity values URL-encoded (FormUrlEncodedContent) through
        /// ApiAccessor.post_api_data to "cklc", along with a fixed userfield value. Unlike the
        /// multipart writers, arm starts as null and stays null if building the content or the post
        /// throws. Callers must therefore check for null before reading status or data.
        /// </summary>
        public static async Task<AppResponseMessage> CekKycLengkapCapil(
            string nik_input,
            string nama_input,
            string wilayah,
            string no_kk,
            string jenkel,
            string tgl_lahir,
            string sts_kawin,
            string jns_pekerjaan,
            string nama_ibu,
            string alamat,
            string tmp_lahir)
        {

            AppResponseMessage arm = null;
            string url = AppGlobal.get_sagis_url();
            try
            {
                string rest_url = PPKS_REMOTE_PATH + "cklc";

                // These keys are the server's names for this check and differ from the multipart
                // names used by the save methods (jenkel against jenis_kelamin, sts_kawin against
                // status_perkawinan, alamat against alamat_ktp). Fields therefore cannot be copied
                // between the two kinds of request without renaming.
                FormUrlEncodedContent param_kyc = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                    {
                        new KeyValuePair<string, string>("userfield", "kesos"),
                        new KeyValuePair<string, string>("nik_input", nik_input),
                        new KeyValuePair<string, string>("nama_input", nama_input),
                        new KeyValuePair<string, string>("wilayah", wilayah),
                        new KeyValuePair<string, string>("no_kk", no_kk),
                        new KeyValuePair<string, string>("jenkel", jenkel),
                        new KeyValuePair<string, string>("tgl_lahir", tgl_lahir),
                        new KeyValuePair<string, string>("sts_kawin", sts_kawin),
                        new KeyValuePair<string, string>("jns_pekerjaan", jns_pekerjaan),
                        new KeyValuePair<string, string>("nama_ibu", nama_ibu),
                        new KeyValuePair<string, string>("alamat", alamat),
                        new KeyValuePair<string, string>("tmp_lahir", tmp_lahir)
                    });

                arm = await ApiAccessor.post_api_data(url, rest_url, param_kyc);
            }
            catch (Exception ex)
            {
                // nik_input is appended to the label with no separator, so every failed check is
                // logged against the number that was being checked.
                AppGlobal.console_log("err check Capil Kyc" + nik_input, ex.Message + ex.StackTrace);
            }
            return arm;
        }
        /// <summary>
        /// Sends the same field list as CekKycLengkapCapil but to "cnnc". Every parameter after
        /// nama_input is optional and defaults to "", so a call may pass only nik_input and
        /// nama_input; the unused keys are still sent, each with an empty value. The fallback
        /// differs too: hasil starts as a new AppResponseMessage, so an exception yields a non-null
        /// response without fail() rather than null.
        /// </summary>
        public static async Task<AppResponseMessage> CekNikNamaCapil(
            string nik_input,
            string nama_input,
            string wilayah = "",
            string no_kk = "",
            string jenkel = "",
            string tgl_lahir = "",
            string sts_kawin = "",
            string jns_pekerjaan = "",
            string nama_ibu = "",
            string alamat = "",
            string tmp_lahir = "")
        {

            AppResponseMessage hasil = new AppResponseMessage();
            string url = AppGlobal.get_sagis_url();
            try
            {
                string rest_url = PPKS_REMOTE_PATH + "cnnc";

                FormUrlEncodedContent param_kyc = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                {
                        new KeyValuePair<string, string>("userfield", "kesos"),
                        new KeyValuePair<string, string>("nik_input", nik_input),
                        new KeyValuePair<string, string>("nama_input", nama_input),
                        new KeyValuePair<string, string>("wilayah", wilayah),
                        new KeyValuePair<string, string>("no_kk", no_kk),
                        new KeyValuePair<string, string>("jenkel", jenkel),
                        new KeyValuePair<string, string>("tgl_lahir", tgl_lahir),
                        new KeyValuePair<string, string>("sts_kawin", sts_kawin),
                        new KeyValuePair<string, string>("jns_pekerjaan", jns_pekerjaan),
                        new KeyValuePair<string, string>("nama_ibu", nama_ibu),
                        new KeyValuePair<string, string>("alamat", alamat),
                        new KeyValuePair<string, string>("tmp_lahir", tmp_lahir)
                });

                // On success hasil is replaced by whatever post_api_data returns. The initial
                // instance therefore survives only when an exception stops the assignment.
                hasil = await ApiAccessor.post_api_data(url, rest_url, param_kyc);
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err check Capil Kyc" + nik_input, ex.Message + ex.StackTrace);
            }

            return hasil;
        }
        /// <summary>
        /// GET on "gllh", decoded into m_kategori_lokasi_han. This reader calls arm.data.ToString
        /// without first testing data, so a null data raises inside the try and the catch returns
        /// an empty list. It never returns null, unlike the readers below that return null when
        /// data is null.
        /// </summary>
        public static async Task<List<m_kategori_lokasi_han>> GetListLokasiHan()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gllh");
                // data is turned back into text with ToString and parsed again. Whatever object
                // ApiAccessor stores in data must therefore render as a JSON array for the
                // deserialization to succeed; anything else throws into the catch.
                return JsonConvert.DeserializeObject<List<m_kategori_lokasi_han>>(arm.data.ToString());
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get lokasi han", ex.Message + ex.StackTrace);
                return new List<m_kategori_lokasi_han>();
            }
        }
        /// <summary>
        /// Reads "gljp" into m_jenjang_pendidikan. There are three outcomes to handle: a list when
        /// data is present, null when data is null, and an empty list when the request or the
        /// parsing throws. A JSON array with no items also gives an empty list, so an empty result
        /// alone does not mean failure.
        /// </summary>
        public static async Task<List<m_jenjang_pendidikan>> GetListJenjangPendidikan()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gljp");
                if(arm.data!=null)
                return JsonConvert.DeserializeObject<List<m_jenjang_pendidikan>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                // The label here is the same text GetListLokasiHan writes, so a failure of this
                // reader is logged under that name.
                AppGlobal.console_log("err get lokasi han", ex.Message + ex.StackTrace);
                return new List<m_jenjang_pendidikan>();
            }
        }
        /// <summary>
        /// Reads "gln" into m_negara with the same null, empty or filled contract as
        /// GetListJenjangPendidikan. Its catch label "err get m negara" is also written by GetMLksa
        /// and GetMasalahYgDialamiLansia, so that label alone does not identify which call failed.
        /// </summary>
        public static async Task<List<m_negara>> GetMNegara()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gln");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_negara>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<m_negara>();
            }
        }
        /// <summary>
        /// Reads "gllksa" and decodes into lembaga_simple. If the text of data is not a valid JSON
        /// array of objects, DeserializeObject throws and the catch returns an empty list. A null
        /// data returns null.
        /// </summary>
        public static async Task<List<lembaga_simple>> GetMLksa()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gllksa");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<lembaga_simple>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<lembaga_simple>();
            }
        }
        /// <summary>
        /// Reads "glhkk" into m_hubungan_kepala_keluarga. Nothing here caches results, so every
        /// call to this or the other master-list readers costs one full request; callers that need
        /// a list repeatedly must keep it themselves.
        /// </summary>
        public static async Task<List<m_hubungan_kepala_keluarga>> GetHubunganKepalaKeluarga()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glhkk");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_hubungan_kepala_keluarga>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m hubungan kepala keluarga", ex.Message + ex.StackTrace);
                return new List<m_hubungan_kepala_keluarga>();
            }
        }
        /// <summary>
        /// Reads "glkrtp" into m_kondisi_rentan_tppo_pmib. A null data gives null and an exception
        /// gives an empty list, logged under its own label.
        /// </summary>
        public static async Task<List<m_kondisi_rentan_tppo_pmib>> GetKondisiRentanTPPOPMIB()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glkrtp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_kondisi_rentan_tppo_pmib>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get kondisi rentan TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_kondisi_rentan_tppo_pmib>();
            }
        }
        /// <summary>
        /// Reads "glektp" into m_eksploitasi_ketenagakerjaan_tppo_pmib. The catch writes the label
        /// of GetKondisiRentanTPPOPMIB, so in the log the two failures look alike.
        /// </summary>
        public static async Task<List<m_eksploitasi_ketenagakerjaan_tppo_pmib>> GetEksploitasiKetenagakerjaanTPPOPMIB()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glektp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_eksploitasi_ketenagakerjaan_tppo_pmib>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get kondisi rentan TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_eksploitasi_ketenagakerjaan_tppo_pmib>();
            }
        }
        /// <summary>
        /// Reads "gleptp" into m_eksploitasi_penyiksaan_tppo_pmib with the same null and empty-list
        /// rules as the other master-list readers.
        /// </summary>
        public static async Task<List<m_eksploitasi_penyiksaan_tppo_pmib>> GetEksploitasiPenyiksaanTPPOPMIB()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gleptp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_eksploitasi_penyiksaan_tppo_pmib>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get eksploitasi penyiksaan TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_eksploitasi_penyiksaan_tppo_pmib>();
            }
        }
        /// <summary>
        /// Reads "glettp" into m_eksploitasi_tindak_pidana_tppo_pmib. Its catch label is also used
        /// by GetMwirausaha and GetBantuanTPPOPMIB.
        /// </summary>
        public static async Task<List<m_eksploitasi_tindak_pidana_tppo_pmib>> GetEksploitasiTindakPidanaTPPOPMIB()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glettp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_eksploitasi_tindak_pidana_tppo_pmib>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get eksploitasi tindak pidana TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_eksploitasi_tindak_pidana_tppo_pmib>();
            }
        }
        /// <summary>
        /// Reads "glmw" into m_wirausaha. The result is null for a null data and an empty list
        /// after an exception; the log entry carries the tindak pidana label.
        /// </summary>
        public static async Task<List<m_wirausaha>> GetMwirausaha()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glmw");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_wirausaha>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get eksploitasi tindak pidana TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_wirausaha>();
            }
        }
        /// <summary>
        /// Reads "glbtp" into m_bantuan_tppo_pmib, following the same null and empty-list contract
        /// and the same shared log label as GetMwirausaha.
        /// </summary>
        public static async Task<List<m_bantuan_tppo_pmib>> GetBantuanTPPOPMIB()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glbtp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_bantuan_tppo_pmib>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get eksploitasi tindak pidana TPPO PMIB", ex.Message + ex.StackTrace);
                return new List<m_bantuan_tppo_pmib>();
            }
        }
        /// <summary>
        /// Reads "gplp" into prelist_survey. All the prelist readers decode into this one type and
        /// differ only in endpoint and log label, so one consumer can handle the result of any of
        /// them. The result is null when data is null and empty after an exception.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistP3ke()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gplp");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist p3ke", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }
        /// <summary>
        /// Reads "gplud" into prelist_survey. Unlike the yapi and difabel readers, it writes
        /// nothing to the log on success.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistUsulanDtks()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gplud");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist usulan dtks", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }
        /// <summary>
        /// Reads "gplyapi". The whole serialized response is logged before data is tested, so both
        /// successful and empty answers leave a trace under "arm yapi".
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistYapi()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gplyapi");

                AppGlobal.console_log("arm yapi", JsonConvert.SerializeObject(arm));

                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist yapi", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Reads "gplyapil". Its success log shares the "arm yapi" label with GetPrelistYapi,
        /// although its catch has a label of its own.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistYapiLembaga()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gplyapil");

                AppGlobal.console_log("arm yapi", JsonConvert.SerializeObject(arm));

                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist yapi lembaga", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Reads "gpldifabel" and logs the full response before decoding it into prelist_survey.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistDifabel()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gpldifabel");
                AppGlobal.console_log("arm difabel", JsonConvert.SerializeObject(arm));

                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist difabel", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Reads "gpldifabell". The endpoint differs from GetPrelistDifabel only by the final
        /// letter, and the success log label is the same "arm difabel", so the log must be read in
        /// context.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistDifabelLembaga()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gpldifabell");
                AppGlobal.console_log("arm difabel", JsonConvert.SerializeObject(arm));

                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist difabel lembaga", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Reads "gpllansia" into prelist_survey, with no success log.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistLansia()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gpllansia");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist lansia", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }
        /// <summary>
        /// Reads "gpllansial". Its contract is the same as GetPrelistLansia; the two differ only in
        /// endpoint and catch label.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistLansiaLembaga()
        {

            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gpllansial");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist lansia lembaga", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }
        /// <summary>
        /// The one prelist reader that posts: it sends kode_batch as a multipart text part to "gpl"
        /// through post_api_data_upload. A null kode_batch makes StringContent throw, and the catch
        /// returns an empty list. A null data in the answer returns null.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelist(string kode_batch)
        {

            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(kode_batch), "kode_batch");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(base_url, PPKS_REMOTE_PATH + "gpl", mfdc);
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get prelist umum", ex.Message + ex.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Builds one multipart form inline with the same field names that set_param_ppks followed
        /// by set_param_individu_ppks would produce; only flag_diijinkan_foto,
        /// pensurvey_menyatakan_miskin and catatan_pensurvey move to the end. mode then picks the
        /// insert or update operation. Every text parameter must be non-null because StringContent
        /// throws on null. Such an exception, or a failed photo read, returns a new
        /// AppResponseMessage marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessment(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            int flag_diijinkan_foto = 1,
            int pensurvey_menyatakan_miskin = -1,
            string catatan_pensurvey = "",
            string mode = "insert"
            )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(deskripsi_assessment), "deskripsi_assessment");
                mfdc.Add(new StringContent(deskripsi_koordinasi), "deskripsi_koordinasi");
                mfdc.Add(new StringContent(deskripsi_intervensi), "deskripsi_intervensi");
                mfdc.Add(new StringContent(deskripsi_bantuan), "deskripsi_bantuan");
                // A null photo path means no image: the file part and its _name part are left out.
                // The residence latitude and longitude are still sent from the else branch, so
                // those two keys appear on every request from this method.
                if (lokasi_foto_tempat_tinggal != null)
                {
                    // The photo bytes come from ImageHandler.getResizedByteFF for the stored path.
                    // They are labelled image/jpeg whatever the source file's extension is.
                    byte[] bytes_foto_tempat_tinggal = await ImageHandler.getResizedByteFF(
                        lokasi_foto_tempat_tinggal
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_tempat_tinggal); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    // Appending ".jpg" and then stripping the extension gives back the file name
                    // with its original extension: "a/b/rumah.jpg" becomes "rumah.jpg.jpg" and
                    // then "rumah.jpg", and "a/b/c.png" gives "c.png". The same text is used as
                    // the part's file name and as the separate foto_tempat_tinggal_name value.
                    mfdc.Add(baContent, "foto_tempat_tinggal", Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg")), "foto_tempat_tinggal_name");
                    mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                    mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");


                }
                else
                {
                    mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                    mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");
                }
                // The ten answers are already strings, so ToString returns the same text. It does
                // not turn a null into anything: calling ToString on a null string throws
                // NullReferenceException, which lands in this method's catch.
                mfdc.Add(new StringContent(ada_tempat_berteduh_tetap.ToString()), "ada_tempat_berteduh_tetap");
                mfdc.Add(new StringContent(tinggal_bersama_anggota_keluarga_lainnya.ToString()), "tinggal_bersama_anggota_keluarga_lainnya");
                mfdc.Add(new StringContent(status_kepala_rumah_tangga_bekerja.ToString()), "status_kepala_rumah_tangga_bekerja");
                mfdc.Add(new StringContent(pernah_khawatir_makan_atau_pernah_tidak_makan.ToString()), "pernah_khawatir_makan_atau_pernah_tidak_makan");
                mfdc.Add(new StringContent(pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran.ToString()), "pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran");
                mfdc.Add(new StringContent(ada_pengeluaran_pakaian_dalam_setahun.ToString()), "ada_pengeluaran_pakaian_dalam_setahun");
                mfdc.Add(new StringContent(sebagian_besar_lantai_terbuat_dari_tanah.ToString()), "sebagian_besar_lantai_terbuat_dari_tanah");
                mfdc.Add(new StringContent(sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu.ToString()), "sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu");
                mfdc.Add(new StringContent(rumah_tangga_memiliki_fasilitas_buang_air_sendiri.ToString()), "rumah_tangga_memiliki_fasilitas_buang_air_sendiri");
                mfdc.Add(new StringContent(penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik.ToString()), "penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik");
                // Unlike the residence photo, the kk and bantuan coordinates are sent only inside
                // their photo branches. Without a photo the server receives no latitude_kk,
                // longitude_kk, latitude_bantuan or longitude_bantuan keys at all.
                if (lokasi_foto_kk != null)
                {
                    byte[] bytes_foto_kk = await ImageHandler.getResizedByteFF(
                        lokasi_foto_kk
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_kk); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_kk", Path.GetFileNameWithoutExtension(lokasi_foto_kk + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_kk + ".jpg")), "foto_kk_name");
                    mfdc.Add(new StringContent(latitude_kk), "latitude_kk");
                    mfdc.Add(new StringContent(longitude_kk), "longitude_kk");

                }
                if (lokasi_foto_bantuan != null)
                {
                    byte[] bytes_foto_bantuan = await ImageHandler.getResizedByteFF(
                        lokasi_foto_bantuan
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_bantuan); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_bantuan", Path.GetFileNameWithoutExtension(lokasi_foto_bantuan + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_bantuan + ".jpg")), "foto_bantuan_name");
                    mfdc.Add(new StringContent(latitude_bantuan), "latitude_bantuan");
                    mfdc.Add(new StringContent(longitude_bantuan), "longitude_bantuan");

                }
                // From here on come the person's fields, under the same names and in the same
                // order that set_param_individu_ppks uses. A change to one must be repeated in the
                // other to keep the two paths sending the same form.
                mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(no_kk), "no_kk");
                mfdc.Add(new StringContent(nama), "nama");
                mfdc.Add(new StringContent(pekerjaan_utama), "pekerjaan_utama");
                mfdc.Add(new StringContent(alamat_ktp), "alamat_ktp");
                mfdc.Add(new StringContent(tmp_lahir), "tmp_lahir");
                mfdc.Add(new StringContent(tgl_lahir), "tgl_lahir");
                mfdc.Add(new StringContent(jenis_kelamin), "jenis_kelamin");
                mfdc.Add(new StringContent(status_perkawinan), "status_perkawinan");
                mfdc.Add(new StringContent(nama_gadis_ibu_kandung), "nama_gadis_ibu_kandung");
                mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
                mfdc.Add(new StringContent(list_jenis_ppks), "list_jenis_ppks");
                mfdc.Add(new StringContent(list_sub_jenis_ppks), "list_sub_jenis_ppks");
                mfdc.Add(new StringContent(id_disabilitas), "id_disabilitas");
                // The individu photo follows the residence rule: its coordinates are sent whether
                // or not a photo exists, and only the image and its name depend on the path.
                if (lokasi_foto_individu != null)
                {
                    byte[] bytes_foto_individu = await ImageHandler.getResizedByteFF(
                        lokasi_foto_individu
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_individu); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_individu", Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg")), "foto_individu_name");
                    mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                    mfdc.Add(new StringContent(longitude_individu), "longitude_individu");

                }
                else
                {
                    mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                    mfdc.Add(new StringContent(longitude_individu), "longitude_individu");
                }
                // For the ktp photo, the name part uses Path.GetFileName on the bare path. That
                // yields the same text as the GetFileNameWithoutExtension(path + ".jpg") file
                // name, e.g. "d/ktp1.png" gives "ktp1.png" both ways. The ktp coordinates, like
                // the kk ones, are sent only with a photo.
                if (lokasi_foto_ktp != null)
                {
                    byte[] bytes_foto_ktp = await ImageHandler.getResizedByteFF(
                        lokasi_foto_ktp
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_ktp); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_ktp", Path.GetFileNameWithoutExtension(lokasi_foto_ktp + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_ktp)), "foto_ktp_name");
                    mfdc.Add(new StringContent(latitude_ktp), "latitude_ktp");
                    mfdc.Add(new StringContent(longitude_ktp), "longitude_ktp");
                }
                mfdc.Add(new StringContent(pekerjaan_sekarang), "pekerjaan_sekarang");
                mfdc.Add(new StringContent(alamat_sekarang), "alamat_sekarang");
                // Integers go out as decimal text. When the caller leaves them out,
                // flag_diijinkan_foto is "1" and pensurvey_menyatakan_miskin is "-1".
                mfdc.Add(new StringContent(flag_diijinkan_foto.ToString()), "flag_diijinkan_foto");
                mfdc.Add(new StringContent(pensurvey_menyatakan_miskin.ToString()), "pensurvey_menyatakan_miskin");
                // catatan_pensurvey defaults to "", so an omitted note is sent as an empty value;
                // an explicit null would throw at the ToString call.
                mfdc.Add(new StringContent(catatan_pensurvey.ToString()), "catatan_pensurvey");

                string rest_url = "";

                // Only "insert" and "update" are recognised, by an exact, case-sensitive
                // comparison. Any other mode leaves rest_url as "" and it is passed to ApiAccessor
                // unchanged.
                if (mode == "insert")
                {
                    rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_assessment";
                }
                else if (mode == "update")
                {
                    rest_url = PPKS_REMOTE_PATH + "op?f=update_handler_assessment";
                }

                // The server's response is returned unchanged. Only exceptions are converted, into
                // a new AppResponseMessage on which fail() has been called.
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Posts a minimal record to the insert_handler_assessment_tidak_ditemukan operation: the
        /// transaction table and id, nik, nama, flag_dtks and optionally the residence photo.
        /// insertPpksAssessmentMeninggal and insertPpksAssessmentMenolakDisurvey build an identical
        /// form and differ only in the operation name, so a field change here must be repeated in
        /// both.
        /// </summary>
        public static async Task<AppResponseMessage> insertPpksAssessmentTidakDitemukan(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string nik,
            string nama,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string flag_dtks
            )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(nama), "nama");
                mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
                AppGlobal.console_log("lokasi_foto_tempat_tinggal", lokasi_foto_tempat_tinggal);
                // In these short forms the residence coordinates travel only with a photo. With a
                // null path the request holds just the five text fields, unlike
                // savePpksAssessment, which always sends the coordinates.
                if (lokasi_foto_tempat_tinggal != null)
                {
                    byte[] bytes_foto_tempat_tinggal = await ImageHandler.getResizedByteFF(
                        lokasi_foto_tempat_tinggal);

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_tempat_tinggal); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_tempat_tinggal", Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg")), "foto_tempat_tinggal_name");
                    mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                    mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");


                }

                // The operation name in this query string is the only thing that tells this
                // outcome apart on the server; no form field carries an outcome marker.
                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_assessment_tidak_ditemukan";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Builds the same five-field form and optional residence photo as
        /// insertPpksAssessmentTidakDitemukan and posts it to insert_handler_assessment_meninggal.
        /// Exceptions return a new AppResponseMessage marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> insertPpksAssessmentMeninggal(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string nik,
            string nama,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string flag_dtks
            )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(nama), "nama");
                mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
                AppGlobal.console_log("lokasi_foto_tempat_tinggal", lokasi_foto_tempat_tinggal);
                if (lokasi_foto_tempat_tinggal != null)
                {
                    byte[] bytes_foto_tempat_tinggal = await ImageHandler.getResizedByteFF(
                        lokasi_foto_tempat_tinggal);

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_tempat_tinggal); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_tempat_tinggal", Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg")), "foto_tempat_tinggal_name");
                    mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                    mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");


                }

                // Only this operation name differs from the other two short-outcome methods; the
                // form built above is field for field the same.
                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_assessment_meninggal";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// The third short-outcome writer, posting the same form to
        /// insert_handler_assessment_menolak_disurvey. Its nik, nama and flag_dtks must be
        /// non-null, like the others, or StringContent throws and the caller gets the failed
        /// fallback.
        /// </summary>
        public static async Task<AppResponseMessage> insertPpksAssessmentMenolakDisurvey(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string nik,
            string nama,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string flag_dtks
            )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(nama), "nama");
                mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
                AppGlobal.console_log("lokasi_foto_tempat_tinggal", lokasi_foto_tempat_tinggal);
                if (lokasi_foto_tempat_tinggal != null)
                {
                    byte[] bytes_foto_tempat_tinggal = await ImageHandler.getResizedByteFF(
                        lokasi_foto_tempat_tinggal);

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_tempat_tinggal); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_tempat_tinggal", Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg")), "foto_tempat_tinggal_name");
                    mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                    mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");


                }

                // The operation is chosen here and not by a mode parameter, so this method can
                // only insert.
                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_assessment_menolak_disurvey";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Adds one person to an assessment already identified by ppks_assessment_id by posting to
        /// insert_handler_assessment_individu. The fields after the id are the same, and in the
        /// same order, as set_param_individu_ppks produces, but they are built inline here. An
        /// exception returns a new AppResponseMessage marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentIndividu(
            Guid ppks_assessment_id,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            string backend_mode
        )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                // Guid.ToString gives the hyphenated 36-character form, and that text is what the
                // server receives as ppks_assessment_id.
                mfdc.Add(new StringContent(ppks_assessment_id.ToString()), "ppks_assessment_id");
                mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(no_kk), "no_kk");
                mfdc.Add(new StringContent(nama), "nama");
                mfdc.Add(new StringContent(pekerjaan_utama), "pekerjaan_utama");
                mfdc.Add(new StringContent(alamat_ktp), "alamat_ktp");
                mfdc.Add(new StringContent(tmp_lahir), "tmp_lahir");
                mfdc.Add(new StringContent(tgl_lahir), "tgl_lahir");
                mfdc.Add(new StringContent(jenis_kelamin), "jenis_kelamin");
                mfdc.Add(new StringContent(status_perkawinan), "status_perkawinan");
                mfdc.Add(new StringContent(nama_gadis_ibu_kandung), "nama_gadis_ibu_kandung");
                mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
                mfdc.Add(new StringContent(list_jenis_ppks), "list_jenis_ppks");
                mfdc.Add(new StringContent(list_sub_jenis_ppks), "list_sub_jenis_ppks");
                mfdc.Add(new StringContent(id_disabilitas), "id_disabilitas");
                if (lokasi_foto_individu != null)
                {
                    byte[] bytes_foto_individu = await ImageHandler.getResizedByteFF(
                        lokasi_foto_individu);

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_individu); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_individu", Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg")), "foto_individu_name");
                    mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                    mfdc.Add(new StringContent(longitude_individu), "longitude_individu");

                }
                else
                {
                    mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                    mfdc.Add(new StringContent(longitude_individu), "longitude_individu");
                }
                // As in savePpksAssessment, ktp coordinates are sent only with a ktp photo,
                // whereas individu coordinates are sent in both branches above.
                if (lokasi_foto_ktp != null)
                {
                    byte[] bytes_foto_ktp = await ImageHandler.getResizedByteFF(
                        lokasi_foto_ktp
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_ktp); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent, "foto_ktp", Path.GetFileNameWithoutExtension(lokasi_foto_ktp + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_ktp)), "foto_ktp_name");
                    mfdc.Add(new StringContent(latitude_ktp), "latitude_ktp");
                    mfdc.Add(new StringContent(longitude_ktp), "longitude_ktp");
                }
                mfdc.Add(new StringContent(pekerjaan_sekarang), "pekerjaan_sekarang");
                mfdc.Add(new StringContent(alamat_sekarang), "alamat_sekarang");

                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_assessment_individu";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Posts a batch of aid items for one assessment to insert_handler_bantuan and reduces the
        /// server's answer to its status flag. Each item's values are flattened into keys ending in
        /// the item's zero-based index, and transaction_detail_count tells the receiver how many
        /// indexes to read. Any exception, including a null list or a null text value, returns
        /// false, as does a false status, so false alone does not show which happened.
        /// </summary>
        public static async Task<bool> insertPpksBantuan(
            string nama_pemroses,
            string sikspadu_transaction_table,
            int sikspadu_transaction_id,
            Guid ppks_assessment_id,
            string latitude_bantuan,
            string longitude_bantuan,
            List<bantuan_ppks> list_bantuan_ppks
            )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(nama_pemroses), "nama_pemroses");
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                // The integer transaction id and the Guid are converted here. The other writers
                // receive the ids already as strings.
                mfdc.Add(new StringContent(sikspadu_transaction_id.ToString()), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(ppks_assessment_id.ToString()), "ppks_assessment_id");

                // The count is written before the loop from the same list the loop walks, so it
                // always matches the number of indexed groups. With an empty list the count is "0"
                // and no item keys follow.
                mfdc.Add(new StringContent(list_bantuan_ppks.Count.ToString()), "transaction_detail_count");

                mfdc.Add(new StringContent(latitude_bantuan), "latitude_bantuan");
                mfdc.Add(new StringContent(longitude_bantuan), "longitude_bantuan");

                int counter = 0;
                foreach (bantuan_ppks bp in list_bantuan_ppks)
                {
                    // These upload file names are built from the index alone, e.g. item 0 gets
                    // "0nota.jpg" and "0bantuan.jpg". The device file names of aid pictures are
                    // therefore never sent.
                    string lokasi_foto_bantuan = counter.ToString() +"bantuan.jpg";
                    string lokasi_foto_nota = counter.ToString() + "nota.jpg";
                    mfdc.Add(new StringContent(bp.jenis_bantuan), "jenis_bantuan_" + counter.ToString());
                    mfdc.Add(new StringContent(bp.volume_bantuan.ToString()), "volume_bantuan_" + counter.ToString());
                    mfdc.Add(new StringContent(bp.satuan_bantuan.ToString()), "satuan_bantuan_" + counter.ToString());

                    mfdc.Add(new StringContent(bp.nilai_satuan_bantuan.ToString()), "nilai_satuan_bantuan_" + counter.ToString());
                    // The total is computed here as volume times unit value rather than taken from
                    // the item, e.g. volume 3 and nilai_satuan_bantuan 25000 send "75000". Its
                    // text form and overflow behaviour follow the numeric types of those two
                    // bantuan_ppks members.
                    mfdc.Add(new StringContent((bp.volume_bantuan * bp.nilai_satuan_bantuan).ToString()), "nilai_total_bantuan_" + counter.ToString());
                    // Both photos are read for every item without a null test. Each bantuan_ppks
                    // must therefore carry path_image_nota and path_image_bantuan, and a failure
                    // reading either one ends in the catch, so the whole batch is not sent.
                    byte[] bytes_foto_nota = await ImageHandler.getResizedByteFF(
                        bp.path_image_nota
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_nota); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    // The part file name strips the added ".jpg" again: "0nota.jpg" + ".jpg"
                    // becomes "0nota.jpg", the same text as the Path.GetFileName value sent in
                    // foto_nota_name_0.
                    mfdc.Add(baContent, "foto_nota_" + counter.ToString(), Path.GetFileNameWithoutExtension(lokasi_foto_nota + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_nota)), "foto_nota_name_" + counter.ToString());

                    byte[] bytes_foto_bantuan = await ImageHandler.getResizedByteFF(
                        bp.path_image_bantuan
                        );

                    ByteArrayContent baContent2 = new ByteArrayContent(bytes_foto_bantuan); baContent2.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    mfdc.Add(baContent2, "foto_bantuan_" + counter.ToString(), Path.GetFileNameWithoutExtension(lokasi_foto_bantuan + ".jpg"));
                    mfdc.Add(new StringContent( Path.GetFileName(lokasi_foto_bantuan)), "foto_bantuan_name_" + counter.ToString());
                    counter++;
                }

                AppGlobal.console_log("mfdc", JsonConvert.SerializeObject(mfdc));
                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_bantuan";
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);
                // Only status survives, so any message or data returned by the server is dropped
                // here.
                if (arm.status) return true;
                else return false;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return false;
            }
        }
        /// <summary>
        /// Posts tindak_lanjut, the processor's name, the transaction table and id, the assessment
        /// Guid, coordinates, a description and an optional photo to insert_handler_penugasan_lain.
        /// The coordinates are sent whether or not there is a photo. The method returns the
        /// response status, or false after any exception.
        /// </summary>
        public static async Task<bool> insertPpksPenugasan(
            string nama_pemroses,
            string sikspadu_transaction_table,
            int sikspadu_transaction_id,
            Guid ppks_assessment_id,
            string latitude_penugasan,
            string longitude_penugasan,
            string tindak_lanjut,
            string deskripsi_hasil_penugasan,
            string lokasi_foto_hasil_penugasan)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(tindak_lanjut), "tindak_lanjut");
                mfdc.Add(new StringContent(nama_pemroses), "nama_pemroses");
                mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
                mfdc.Add(new StringContent(sikspadu_transaction_id.ToString()), "sikspadu_transaction_id");
                mfdc.Add(new StringContent(ppks_assessment_id.ToString()), "ppks_assessment_id");

                mfdc.Add(new StringContent(latitude_penugasan), "latitude_penugasan");
                mfdc.Add(new StringContent(longitude_penugasan), "longitude_penugasan");
                mfdc.Add(new StringContent(deskripsi_hasil_penugasan), "deskripsi_hasil_penugasan");

                if (lokasi_foto_hasil_penugasan != null)
                {
                    byte[] bytes_foto_nota = await ImageHandler.getResizedByteFF(
                        lokasi_foto_hasil_penugasan
                        );

                    ByteArrayContent baContent = new ByteArrayContent(bytes_foto_nota); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                    // Unlike the aid items, this photo keeps its own file name: "h/hasil7.jpg" is
                    // sent as "hasil7.jpg" in both the file name and foto_hasil_penugasan_name.
                    mfdc.Add(baContent, "foto_hasil_penugasan", Path.GetFileNameWithoutExtension(lokasi_foto_hasil_penugasan + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_hasil_penugasan + ".jpg")), "foto_hasil_penugasan_name");
                }
                

                AppGlobal.console_log("mfdc", JsonConvert.SerializeObject(mfdc));
                string rest_url = PPKS_REMOTE_PATH + "op?f=insert_handler_penugasan_lain";
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);
                if (arm.status) return true;
                else return false;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return false;
            }
        }

        /// <summary>
        /// Updates the three description texts of an existing assessment through
        /// update_handler_deskripsi. The id string is sent as given, without Guid parsing.
        /// nama_pengupdate is not a parameter; it is read from AppGlobal.get_user_name at call
        /// time, and a null from it makes StringContent throw, so the method returns false.
        /// </summary>
        public static async Task<bool> updateDeskripsiPpks(
            string ppks_assessment_id,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");
                mfdc.Add(new StringContent(deskripsi_assessment), "deskripsi_assessment");
                mfdc.Add(new StringContent(deskripsi_koordinasi), "deskripsi_koordinasi");
                mfdc.Add(new StringContent(deskripsi_intervensi), "deskripsi_intervensi");
                mfdc.Add(new StringContent(AppGlobal.get_user_name()), "nama_pengupdate");
                string rest_url = PPKS_REMOTE_PATH + "op?f=update_handler_deskripsi";
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);
                if (arm.status) return true;
                else return false;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err update rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return false;
            }
        }
        /// <summary>
        /// Sends only the id and pensurvey_menyatakan_miskin to update_handler_penilaian. The
        /// integer is written as decimal text, e.g. -1 goes out as "-1", which is the same key and
        /// encoding the save methods use for this value.
        /// </summary>
        public static async Task<bool> updatePenilaianPpks(
            string ppks_assessment_id,
            int pensurvey_menyatakan_miskin)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");
                mfdc.Add(new StringContent(pensurvey_menyatakan_miskin.ToString()), "pensurvey_menyatakan_miskin");
                string rest_url = PPKS_REMOTE_PATH + "op?f=update_handler_penilaian";
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);
                if (arm.status) return true;
                else return false;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err update rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return false;
            }
        }
        /// <summary>
        /// Deletes an assessment by placing its Guid in the query parameter i of delete_handler and
        /// posting with null content through post_api_data, so the request has no form body. It
        /// returns the response status, or false after an exception; to the caller a false status
        /// and a transport failure look the same.
        /// </summary>
        public static async Task<bool> delete(
            Guid ppks_assessment_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // A Guid's text holds only hex digits and hyphens, so it can be joined into the
                // query string without escaping.
                string rest_url = PPKS_REMOTE_PATH + "op?f=delete_handler&i=" + ppks_assessment_id.ToString();
                AppResponseMessage arm = await ApiAccessor.post_api_data(
                        base_url,
                        rest_url,
                        null);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Updates only alamat_sekarang and pekerjaan_sekarang of one person. The person's id
        /// travels in a multipart field named "i", the same name the delete methods put in their
        /// query strings, but here it is in the body.
        /// </summary>
        public static async Task<bool> updateDataIndividu(
            string ppks_assessment_individu_id,
            string alamat_sekarang,
            string pekerjaan_sekarang)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_individu_id), "i");
                mfdc.Add(new StringContent(alamat_sekarang), "alamat_sekarang");
                mfdc.Add(new StringContent(pekerjaan_sekarang), "pekerjaan_sekarang");
                string rest_url = PPKS_REMOTE_PATH + "op?f=update_handler_individu";
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);
                if (arm.status) return true;
                else return false;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err update rest", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return false;
            }
        }
        /// <summary>
        /// Works like delete but against delete_handler_individu, and returns the whole
        /// AppResponseMessage instead of a bool. After an exception the result is null, so callers
        /// must check for null before reading status.
        /// </summary>
        public static async Task<AppResponseMessage> deleteIndividu(
            Guid ppks_assessment_individu_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.post_api_data(
                        base_url,
                        PPKS_REMOTE_PATH + "op?f=delete_handler_individu&i=" + ppks_assessment_individu_id.ToString(),
                        null);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));
                return arm;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Sends the aid record's Guid as i to delete_handler_bantuan with no body, and returns
        /// status, or false after an exception.
        /// </summary>
        public static async Task<bool> deleteBantuan(
            Guid ppks_bantuan_id)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.post_api_data(
                        base_url,
                        PPKS_REMOTE_PATH + "op?f=delete_handler_bantuan&i=" + ppks_bantuan_id.ToString(),
                        null);
                AppGlobal.console_log("arm", JsonConvert.SerializeObject(arm));
                return arm.status;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err delete rest", ex.Message + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Creates or edits a main child assessment. One form is filled in three steps,
        /// set_param_ppks, set_param_individu_ppks and set_param_ppks_anak, then mode is added and
        /// the form is posted to "dau". An exception from any helper, such as one caused by a null
        /// text value or a failed photo read, reaches this catch and gives a new AppResponseMessage
        /// marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentAnakUtama(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            int flag_diijinkan_foto,
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,
            string tingkat_pendidikan_anak,
            string nama_ayah,
            string nik_ayah,
            string nama_ibu,
            string nik_ibu,
            string status_orang_tua,
            string kepemilikan_akta_kelahiran,
            string bantuan_yang_pernah_diterima,
            string keterangan_bantuan,
            string keberadaan_anak,
            string mendapatkan_layanan_lembaga,
            Guid id_lembaga,
            string keterangan_tempat_tinggal_anak,
            string list_kebutuhan_anak,
            string rekomendasi,
            string kategori_lokasi_han,
            string nik_wali,
            string nokk_wali,
            string nama_wali,
            string id_wilayah_wali,
            string alamat_ktp_wali,
            string jenis_kelamin_wali,
            string status_kawin_wali,
            string tmp_lahir_wali,
            string tgl_lahir_wali,
            string nama_ibu_wali,
            int ID_PEKERJAAN_UTAMA_WALI,
            string PEKERJAAN_UTAMA_WALI,
            string nomor_telepon_wali,
            string lokasi_foto_ktp_wali,
            string latitude_ktp_wali,
            string longitude_ktp_wali,
            string hub_wali_dengan_anak,

            string bukti_meninggal_ayah,
            string bukti_meninggal_ibu,
            string bukti_ortu_tidak_ditemukan,
            string mode = "insert"
        )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                // The arguments are positional and almost all are strings, so swapping two
                // neighbours compiles cleanly and sends each value under the other's key. Keep
                // this list aligned with set_param_ppks's parameter order.
                mfdc = await set_param_ppks(
                        mfdc,
                    sikspadu_transaction_table,
            sikspadu_transaction_id,
            lokasi_foto_tempat_tinggal,
            latitude_tempat_tinggal,
            longitude_tempat_tinggal,
            ada_tempat_berteduh_tetap,
            tinggal_bersama_anggota_keluarga_lainnya,
            status_kepala_rumah_tangga_bekerja,
            pernah_khawatir_makan_atau_pernah_tidak_makan,
            pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            ada_pengeluaran_pakaian_dalam_setahun,
            sebagian_besar_lantai_terbuat_dari_tanah,
            sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            lokasi_foto_kk,
            latitude_kk,
            longitude_kk,
            lokasi_foto_bantuan,
            latitude_bantuan,
            longitude_bantuan,
            deskripsi_assessment,
            deskripsi_koordinasi,
            deskripsi_intervensi,
            deskripsi_bantuan,
            flag_diijinkan_foto,
            pensurvey_menyatakan_miskin,
            catatan_pensurvey
                    );

                // Each helper adds to the content it receives and returns that same object, so
                // these reassignments keep one form and the part order follows the call order.
                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                // set_param_ppks_anak is the only category builder that reads photos, which is why
                // it is awaited while the difabel, lansia and TPPO builders are called directly.
                mfdc = await set_param_ppks_anak(mfdc,
            tingkat_pendidikan_anak,
            nama_ayah,
            nik_ayah,
            nama_ibu,
            nik_ibu,
            status_orang_tua,
            kepemilikan_akta_kelahiran,
            bantuan_yang_pernah_diterima,
            keterangan_bantuan,
            keberadaan_anak,
            mendapatkan_layanan_lembaga,
            id_lembaga,
            keterangan_tempat_tinggal_anak,
            list_kebutuhan_anak,
            rekomendasi,
            kategori_lokasi_han,
            //wali
            nik_wali,
            nokk_wali,
            nama_wali,
            id_wilayah_wali,
            alamat_ktp_wali,
            jenis_kelamin_wali,
            status_kawin_wali,
            tmp_lahir_wali,
            tgl_lahir_wali,
            nama_ibu_wali,
            ID_PEKERJAAN_UTAMA_WALI,
            PEKERJAAN_UTAMA_WALI,
            nomor_telepon_wali,
            lokasi_foto_ktp_wali,
            latitude_ktp_wali,
            longitude_ktp_wali,
            hub_wali_dengan_anak,
            bukti_meninggal_ayah,
            bukti_meninggal_ibu,
            bukti_ortu_tidak_ditemukan
                    );
                // mode travels as a form field here instead of selecting an operation name as in
                // savePpksAssessment. The value is passed on unchecked, so the "dau" handler
                // receives whatever string the caller gave, "insert" by default.
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dau";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Adds another child to an existing assessment. ppks_assessment_id is the first part,
        /// followed by the person and child fields and then mode, all posted to "dat".
        /// set_param_ppks is not called, so the assessment-level answers and the residence, kk and
        /// bantuan photos are absent from this form.
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentAnakTambahan(
            //ppks_new
            string ppks_assessment_id,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            //anak
            string tingkat_pendidikan_anak,
            string nama_ayah,
            string nik_ayah,
            string nama_ibu,
            string nik_ibu,
            string status_orang_tua,
            string kepemilikan_akta_kelahiran,
            string bantuan_yang_pernah_diterima,
            string keterangan_bantuan,
            string keberadaan_anak,
            string mendapatkan_layanan_lembaga,
            Guid id_lembaga,
            string keterangan_tempat_tinggal_anak,
            string list_kebutuhan_anak,
            string rekomendasi,
            string kategori_lokasi_han,
            //wali
            string nik_wali,
            string nokk_wali,
            string nama_wali,
            string id_wilayah_wali,
            string alamat_ktp_wali,
            string jenis_kelamin_wali,
            string status_kawin_wali,
            string tmp_lahir_wali,
            string tgl_lahir_wali,
            string nama_ibu_wali,
            int ID_PEKERJAAN_UTAMA_WALI,
            string PEKERJAAN_UTAMA_WALI,
            string nomor_telepon_wali,
            string lokasi_foto_ktp_wali,
            string latitude_ktp_wali,
            string longitude_ktp_wali,
            string hub_wali_dengan_anak,

            string bukti_meninggal_ayah,
            string bukti_meninggal_ibu,
            string bukti_ortu_tidak_ditemukan,
            string mode = "insert")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                // The guardian block and the three proof photos are sent for each additional child
                // exactly as for the main child, because both paths call the same builder.
                mfdc = await set_param_ppks_anak(mfdc,
            tingkat_pendidikan_anak,
            nama_ayah,
            nik_ayah,
            nama_ibu,
            nik_ibu,
            status_orang_tua,
            kepemilikan_akta_kelahiran,
            bantuan_yang_pernah_diterima,
            keterangan_bantuan,
            keberadaan_anak,
            mendapatkan_layanan_lembaga,
            id_lembaga,
            keterangan_tempat_tinggal_anak,
            list_kebutuhan_anak,
            rekomendasi,
            kategori_lokasi_han,
            //wali
            nik_wali,
            nokk_wali,
            nama_wali,
            id_wilayah_wali,
            alamat_ktp_wali,
            jenis_kelamin_wali,
            status_kawin_wali,
            tmp_lahir_wali,
            tgl_lahir_wali,
            nama_ibu_wali,
            ID_PEKERJAAN_UTAMA_WALI,
            PEKERJAAN_UTAMA_WALI,
            nomor_telepon_wali,
            lokasi_foto_ktp_wali,
            latitude_ktp_wali,
            longitude_ktp_wali,
            hub_wali_dengan_anak,
            bukti_meninggal_ayah,
            bukti_meninggal_ibu,
            bukti_ortu_tidak_ditemukan
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dat";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }

        /// <summary>
        /// Creates or edits a main difabel assessment: set_param_ppks, then
        /// set_param_individu_ppks, then the two difabel fields from set_param_ppks_difabel, then
        /// mode, all posted to "ddu". An exception returns a new AppResponseMessage marked with
        /// fail() and is logged under a difabel label.
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentDifabelUtama(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            int flag_diijinkan_foto,
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,
            string kepemilikan_tempat_tinggal_difabel,
            string tempat_tinggal_difabel,

            string mode = "insert"
        )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc = await set_param_ppks(
                        mfdc,
                    sikspadu_transaction_table,
            sikspadu_transaction_id,
            lokasi_foto_tempat_tinggal,
            latitude_tempat_tinggal,
            longitude_tempat_tinggal,
            ada_tempat_berteduh_tetap,
            tinggal_bersama_anggota_keluarga_lainnya,
            status_kepala_rumah_tangga_bekerja,
            pernah_khawatir_makan_atau_pernah_tidak_makan,
            pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            ada_pengeluaran_pakaian_dalam_setahun,
            sebagian_besar_lantai_terbuat_dari_tanah,
            sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            lokasi_foto_kk,
            latitude_kk,
            longitude_kk,
            lokasi_foto_bantuan,
            latitude_bantuan,
            longitude_bantuan,
            deskripsi_assessment,
            deskripsi_koordinasi,
            deskripsi_intervensi,
            deskripsi_bantuan,
            flag_diijinkan_foto,
            pensurvey_menyatakan_miskin,
            catatan_pensurvey
                    );

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                // set_param_ppks_difabel does no I/O and returns synchronously, so it is called
                // without await and cannot fail except on a null text value.
                mfdc = set_param_ppks_difabel(mfdc,
            kepemilikan_tempat_tinggal_difabel,
            tempat_tinggal_difabel
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "ddu";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest difabel", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Adds a further difabel person to the assessment given by ppks_assessment_id, posting the
        /// person fields, the two difabel fields and mode to "ddt". Its catch writes the "err
        /// insert rest anak" label used by the child methods, so failures of the two appear under
        /// one name in the log.
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentDifabelTambahan(
            //ppks_new
            string ppks_assessment_id,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            //difabel
            string kepemilikan_tempat_tinggal_difabel,
            string tempat_tinggal_difabel,

            string mode = "insert")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");                

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                mfdc = set_param_ppks_difabel(mfdc,
            kepemilikan_tempat_tinggal_difabel,
            tempat_tinggal_difabel
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "ddt";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }


        /// <summary>
        /// Creates or edits a main lansia assessment: set_param_ppks, set_param_individu_ppks,
        /// set_param_ppks_lansia and mode, posted to "dlu". nama_ibu here belongs to the lansia
        /// block; it is a different parameter from nama_gadis_ibu_kandung in the person fields, and
        /// both are sent.
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentLansiaUtama(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            int flag_diijinkan_foto,
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,
            string bantuan_yang_pernah_diterima,
            string struktur_kartu_keluarga,
            string nama_ibu,
            string kepemilikan_tempat_tinggal_lansia,
            string kondisi_tempat_tinggal_lansia,
            string tempat_tinggal_lansia,
            string keterangan_tempat_tinggal_lansia,
            string kemampuan_aktifitas_sehari_hari,
            string kemampuan_aktifitas_instrumental_sehari_hari,
            string minat_bakat_keterampilan_lansia,
            string masalah_utama_yang_dialami_lansia,
            string list_kebutuhan_lansia,

            string mode = "insert"
        )
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc = await set_param_ppks(
                        mfdc,
                    sikspadu_transaction_table,
            sikspadu_transaction_id,
            lokasi_foto_tempat_tinggal,
            latitude_tempat_tinggal,
            longitude_tempat_tinggal,
            ada_tempat_berteduh_tetap,
            tinggal_bersama_anggota_keluarga_lainnya,
            status_kepala_rumah_tangga_bekerja,
            pernah_khawatir_makan_atau_pernah_tidak_makan,
            pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            ada_pengeluaran_pakaian_dalam_setahun,
            sebagian_besar_lantai_terbuat_dari_tanah,
            sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            lokasi_foto_kk,
            latitude_kk,
            longitude_kk,
            lokasi_foto_bantuan,
            latitude_bantuan,
            longitude_bantuan,
            deskripsi_assessment,
            deskripsi_koordinasi,
            deskripsi_intervensi,
            deskripsi_bantuan,
            flag_diijinkan_foto,
            pensurvey_menyatakan_miskin,
            catatan_pensurvey
                    );

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                // The lansia, child and TPPO builders share keys such as
                // bantuan_yang_pernah_diterima, and the lansia and child builders both send
                // nama_ibu. Calling two of them on one form would add those keys twice.
                mfdc = set_param_ppks_lansia(mfdc,
            bantuan_yang_pernah_diterima,
            struktur_kartu_keluarga,
            nama_ibu,
            kepemilikan_tempat_tinggal_lansia,
            kondisi_tempat_tinggal_lansia,
            tempat_tinggal_lansia,
            keterangan_tempat_tinggal_lansia,
            kemampuan_aktifitas_sehari_hari,
            kemampuan_aktifitas_instrumental_sehari_hari,
            minat_bakat_keterampilan_lansia,
            masalah_utama_yang_dialami_lansia,
            list_kebutuhan_lansia
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dlu";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest lansia", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Adds a further lansia person to the assessment given by ppks_assessment_id, posting the
        /// person fields, the twelve lansia fields and mode to "dlt". The catch label is the child
        /// one.
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentLansiaTambahan(
            //ppks_new
            string ppks_assessment_id,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            //lansia
            string bantuan_yang_pernah_diterima,
            string struktur_kartu_keluarga,
            string nama_ibu,
            string kepemilikan_tempat_tinggal_lansia,
            string kondisi_tempat_tinggal_lansia,
            string tempat_tinggal_lansia,
            string keterangan_tempat_tinggal_lansia,
            string kemampuan_aktifitas_sehari_hari,
            string kemampuan_aktifitas_instrumental_sehari_hari,
            string minat_bakat_keterampilan_lansia,
            string masalah_utama_yang_dialami_lansia,
            string list_kebutuhan_lansia,

            string mode = "insert")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                mfdc = set_param_ppks_lansia(mfdc,
            bantuan_yang_pernah_diterima,
            struktur_kartu_keluarga,
            nama_ibu,
            kepemilikan_tempat_tinggal_lansia,
            kondisi_tempat_tinggal_lansia,
            tempat_tinggal_lansia,
            keterangan_tempat_tinggal_lansia,
            kemampuan_aktifitas_sehari_hari,
            kemampuan_aktifitas_instrumental_sehari_hari,
            minat_bakat_keterampilan_lansia,
            masalah_utama_yang_dialami_lansia,
            list_kebutuhan_lansia
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dlt";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }


        /// <summary>
        /// Creates or edits a main TPPO PMIB assessment: set_param_ppks, set_param_individu_ppks,
        /// set_param_ppks_tppo_pmib and mode, posted to "dtu". Unlike the other categories, some
        /// inputs are typed as int, Int64 and bool, and the builder turns them into text. An
        /// exception gives a new AppResponseMessage marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmentTppoPmibUtama(
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            int flag_diijinkan_foto,
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,
            string no_paspor_atau_splp,
            string tingkat_pendidikan,
            int jumlah_tanggungan_keluarga,
            string negara_penempatan_bekerja,
            int lama_bekerja_dalam_bulan,
            Int64 penghasilan_per_bulan_di_luar_negeri,
            Int64 penghasilan_per_bulan_saat_ini,
            int id_hubungan_kepala_keluarga,
            string bantuan_yang_pernah_diterima,
            string kondisi_fisik,
            string kondisi_psikologis,
            string kondisi_ekonomi,
            Int64 jumlah_hutang,
            string kondisi_pendidikan,
            string alasan_bekerja_di_luar_negeri,
            string kondisi_rentan,
            string eksploitasi_ketenagakerjaan,
            string eksploitasi_penyiksaan,
            string eksploitasi_tindak_pidana_atau_paksaan,
            string kepemilikan_tempat_tinggal,
            string kondisi_tempat_tinggal,
            string keterampilan_yang_dimiliki,
            bool ada_rintisan_usaha_yang_telah_dimiliki,
            string rintisan_usaha_yang_telah_dimiliki,
            string potensi_wirausaha_atau_bekerja,
            string minat_usaha_yang_ingin_digeluti,
            Int64 perkiraan_rab_untuk_potensi_wirausaha,
            string list_kebutuhan_tppo_pmib,

            string mode = "insert")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc = await set_param_ppks(
                        mfdc,
                    sikspadu_transaction_table,
            sikspadu_transaction_id,
            lokasi_foto_tempat_tinggal,
            latitude_tempat_tinggal,
            longitude_tempat_tinggal,
            ada_tempat_berteduh_tetap,
            tinggal_bersama_anggota_keluarga_lainnya,
            status_kepala_rumah_tangga_bekerja,
            pernah_khawatir_makan_atau_pernah_tidak_makan,
            pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            ada_pengeluaran_pakaian_dalam_setahun,
            sebagian_besar_lantai_terbuat_dari_tanah,
            sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            lokasi_foto_kk,
            latitude_kk,
            longitude_kk,
            lokasi_foto_bantuan,
            latitude_bantuan,
            longitude_bantuan,
            deskripsi_assessment,
            deskripsi_koordinasi,
            deskripsi_intervensi,
            deskripsi_bantuan,
            flag_diijinkan_foto,
            pensurvey_menyatakan_miskin,
            catatan_pensurvey
                    );

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                // Because these arguments mix string, int, Int64 and bool, some swaps fail to
                // compile, but neighbours of the same type, such as kondisi_fisik and
                // kondisi_psikologis, can still be exchanged silently.
                mfdc = set_param_ppks_tppo_pmib(mfdc,
            no_paspor_atau_splp,
            tingkat_pendidikan,
            jumlah_tanggungan_keluarga,
            negara_penempatan_bekerja,
            lama_bekerja_dalam_bulan,
            penghasilan_per_bulan_di_luar_negeri,
            penghasilan_per_bulan_saat_ini,
            id_hubungan_kepala_keluarga,
            bantuan_yang_pernah_diterima,
            kondisi_fisik,
            kondisi_psikologis,
            kondisi_ekonomi,
            jumlah_hutang,
            kondisi_pendidikan,
            alasan_bekerja_di_luar_negeri,
            kondisi_rentan,
            eksploitasi_ketenagakerjaan,
            eksploitasi_penyiksaan,
            eksploitasi_tindak_pidana_atau_paksaan,
            kepemilikan_tempat_tinggal,
            kondisi_tempat_tinggal,
            keterampilan_yang_dimiliki,
            ada_rintisan_usaha_yang_telah_dimiliki,
            rintisan_usaha_yang_telah_dimiliki,
            potensi_wirausaha_atau_bekerja,
            minat_usaha_yang_ingin_digeluti,
            perkiraan_rab_untuk_potensi_wirausaha,
            list_kebutuhan_tppo_pmib
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dtu";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Adds a further TPPO PMIB person to the assessment given by ppks_assessment_id, posting
        /// the person fields, the TPPO fields and mode to "dtt". Exceptions return a new
        /// AppResponseMessage marked with fail().
        /// </summary>
        public static async Task<AppResponseMessage> savePpksAssessmenttTppoPmibTambahan(
            //ppks_new
            string ppks_assessment_id,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang,
            //tppo
            string no_paspor_atau_splp,
            string tingkat_pendidikan,
            int jumlah_tanggungan_keluarga,
            string negara_penempatan_bekerja,
            int lama_bekerja_dalam_bulan,
            Int64 penghasilan_per_bulan_di_luar_negeri,
            Int64 penghasilan_per_bulan_saat_ini,
            int id_hubungan_kepala_keluarga,
            string bantuan_yang_pernah_diterima,
            string kondisi_fisik,
            string kondisi_psikologis,
            string kondisi_ekonomi,
            Int64 jumlah_hutang,
            string kondisi_pendidikan,
            string alasan_bekerja_di_luar_negeri,
            string kondisi_rentan,
            string eksploitasi_ketenagakerjaan,
            string eksploitasi_penyiksaan,
            string eksploitasi_tindak_pidana_atau_paksaan,
            string kepemilikan_tempat_tinggal,
            string kondisi_tempat_tinggal,
            string keterampilan_yang_dimiliki,
            bool ada_rintisan_usaha_yang_telah_dimiliki,
            string rintisan_usaha_yang_telah_dimiliki,
            string potensi_wirausaha_atau_bekerja,
            string minat_usaha_yang_ingin_digeluti,
            Int64 perkiraan_rab_untuk_potensi_wirausaha,
            string list_kebutuhan_tppo_pmib,

            string mode = "insert")
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();
                mfdc.Add(new StringContent(ppks_assessment_id), "ppks_assessment_id");

                mfdc = await set_param_individu_ppks(mfdc,
                    flag_dtks,
            nik,
            no_kk,
            nama,
            pekerjaan_utama,
            alamat_ktp,
            tmp_lahir,
            tgl_lahir,
            jenis_kelamin,
            status_perkawinan,
            nama_gadis_ibu_kandung,
            id_wilayah,
            list_jenis_ppks,
            list_sub_jenis_ppks,
            id_disabilitas,
            lokasi_foto_individu,
            latitude_individu,
            longitude_individu,
            lokasi_foto_ktp,
            latitude_ktp,
            longitude_ktp,
            pekerjaan_sekarang,
            alamat_sekarang
                    );

                mfdc = set_param_ppks_tppo_pmib(mfdc,
            no_paspor_atau_splp,
            tingkat_pendidikan,
            jumlah_tanggungan_keluarga,
            negara_penempatan_bekerja,
            lama_bekerja_dalam_bulan,
            penghasilan_per_bulan_di_luar_negeri,
            penghasilan_per_bulan_saat_ini,
            id_hubungan_kepala_keluarga,
            bantuan_yang_pernah_diterima,
            kondisi_fisik,
            kondisi_psikologis,
            kondisi_ekonomi,
            jumlah_hutang,
            kondisi_pendidikan,
            alasan_bekerja_di_luar_negeri,
            kondisi_rentan,
            eksploitasi_ketenagakerjaan,
            eksploitasi_penyiksaan,
            eksploitasi_tindak_pidana_atau_paksaan,
            kepemilikan_tempat_tinggal,
            kondisi_tempat_tinggal,
            keterampilan_yang_dimiliki,
            ada_rintisan_usaha_yang_telah_dimiliki,
            rintisan_usaha_yang_telah_dimiliki,
            potensi_wirausaha_atau_bekerja,
            minat_usaha_yang_ingin_digeluti,
            perkiraan_rab_untuk_potensi_wirausaha,
            list_kebutuhan_tppo_pmib
                    );
                mfdc.Add(new StringContent(mode), "mode");


                string rest_url = PPKS_REMOTE_PATH + "dtt";

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                        base_url,
                        rest_url,
                        mfdc);

                return arm;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err insert rest anak", ex.Message + ex.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }
        /// <summary>
        /// Reads "gl" into ppks_assessment_public_data. The raw data text is logged before it is
        /// decoded. The result is null when data is null and an empty list after an exception.
        /// </summary>
        public static async Task<List<ppks_assessment_public_data>> getList(string user_name)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "gl");
                if (arm.data != null)
                {
                    AppGlobal.console_log("arm", arm.data.ToString());
                    return JsonConvert.DeserializeObject<List<ppks_assessment_public_data>>(arm.data.ToString());
                }
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
                return new List<ppks_assessment_public_data>();
            }
        }
        /// <summary>
        /// Turns a JSON array of type ids into a comma-separated list of names looked up in
        /// DataFeeder.get_m_jenis_ppks. For example, "[2,5]" gives the name for 2, then ", ", then
        /// the name for 5, and "[]" gives "". Every id must exist in that list, because Find
        /// returns null for a missing id and reading nama_jenis_ppks from null throws; nothing here
        /// catches it.
        /// </summary>
        public static string get_list_ppks_string(string list_jenis_ppks)
        {
            string hasil = "";
            List<int> liste = JsonConvert.DeserializeObject<List<int>>(list_jenis_ppks);

            int counter = 0;
            foreach (int jenis_ppks_id in liste)
            {
                // The separator is left off only for the first item, so the result never starts or
                // ends with ", ".
                string comma = counter == 0 ? "" : ", ";

                // get_m_jenis_ppks is called again for every id, so the cost of building the
                // string grows with that call's cost as well as with the number of ids.
                hasil = hasil + comma + DataFeeder.get_m_jenis_ppks().Find(e => e.id_jenis_ppks == jenis_ppks_id).nama_jenis_ppks;
                counter++;
            }
            return hasil;
        }
        /// <summary>
        /// Joins a JSON array of strings with ", ", e.g. ["a","b","c"] gives "a, b, c" and [] gives
        /// "". Items are copied as they are, without trimming or escaping, and a malformed JSON
        /// text throws to the caller because this method has no catch.
        /// </summary>
        public static string get_list_string(string list)
        {
            string hasil = "";
            List<string> liste = JsonConvert.DeserializeObject<List<string>>(list);

            int counter = 0;
            foreach (string item in liste)
            {
                string comma = counter == 0 ? "" : ", ";

                hasil = hasil + comma + item ;
                counter++;
            }
            return hasil;
        }
        /// <summary>
        /// Adds the assessment-level fields to the given form: transaction table and id, the four
        /// descriptions, the ten answers, the residence, kk and bantuan photos with their
        /// coordinates, and the photo permission, poverty judgement and note. It returns the same
        /// object it received. It has no catch, so a null text value or a failed photo read throws
        /// back into the calling save method.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_ppks(
            MultipartFormDataContent mfdc,
            string sikspadu_transaction_table,
            string sikspadu_transaction_id,
            string lokasi_foto_tempat_tinggal,
            string latitude_tempat_tinggal,
            string longitude_tempat_tinggal,
            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik,
            string lokasi_foto_kk,
            string latitude_kk,
            string longitude_kk,
            string lokasi_foto_bantuan,
            string latitude_bantuan,
            string longitude_bantuan,
            string deskripsi_assessment,
            string deskripsi_koordinasi,
            string deskripsi_intervensi,
            string deskripsi_bantuan,
            int flag_diijinkan_foto,
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey
            )
        {
            mfdc.Add(new StringContent(sikspadu_transaction_table), "sikspadu_transaction_table");
            mfdc.Add(new StringContent(sikspadu_transaction_id), "sikspadu_transaction_id");
            mfdc.Add(new StringContent(deskripsi_assessment), "deskripsi_assessment");
            mfdc.Add(new StringContent(deskripsi_koordinasi), "deskripsi_koordinasi");
            mfdc.Add(new StringContent(deskripsi_intervensi), "deskripsi_intervensi");
            mfdc.Add(new StringContent(deskripsi_bantuan), "deskripsi_bantuan");
            // The residence coordinates are sent in both branches, so they are always present.
            // Only the image and its name part depend on the path.
            if (lokasi_foto_tempat_tinggal != null)
            {
                byte[] bytes_foto_tempat_tinggal = await ImageHandler.getResizedByteFF(
                        lokasi_foto_tempat_tinggal
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_tempat_tinggal); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_tempat_tinggal", Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_tempat_tinggal + ".jpg")), "foto_tempat_tinggal_name");
                mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");


            }
            else
            {
                mfdc.Add(new StringContent(latitude_tempat_tinggal), "latitude_tempat_tinggal");
                mfdc.Add(new StringContent(longitude_tempat_tinggal), "longitude_tempat_tinggal");
            }
            // These answers are strings, so ToString returns the same text. A null answer throws
            // NullReferenceException at the ToString call, before StringContent is even reached.
            mfdc.Add(new StringContent(ada_tempat_berteduh_tetap.ToString()), "ada_tempat_berteduh_tetap");
            mfdc.Add(new StringContent(tinggal_bersama_anggota_keluarga_lainnya.ToString()), "tinggal_bersama_anggota_keluarga_lainnya");
            mfdc.Add(new StringContent(status_kepala_rumah_tangga_bekerja.ToString()), "status_kepala_rumah_tangga_bekerja");
            mfdc.Add(new StringContent(pernah_khawatir_makan_atau_pernah_tidak_makan.ToString()), "pernah_khawatir_makan_atau_pernah_tidak_makan");
            mfdc.Add(new StringContent(pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran.ToString()), "pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran");
            mfdc.Add(new StringContent(ada_pengeluaran_pakaian_dalam_setahun.ToString()), "ada_pengeluaran_pakaian_dalam_setahun");
            mfdc.Add(new StringContent(sebagian_besar_lantai_terbuat_dari_tanah.ToString()), "sebagian_besar_lantai_terbuat_dari_tanah");
            mfdc.Add(new StringContent(sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu.ToString()), "sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu");
            mfdc.Add(new StringContent(rumah_tangga_memiliki_fasilitas_buang_air_sendiri.ToString()), "rumah_tangga_memiliki_fasilitas_buang_air_sendiri");
            mfdc.Add(new StringContent(penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik.ToString()), "penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik");
            // The kk and bantuan coordinates are added only inside their photo branches, so
            // without a photo those keys are absent from the form.
            if (lokasi_foto_kk != null)
            {
                byte[] bytes_foto_kk = await ImageHandler.getResizedByteFF(
                        lokasi_foto_kk
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_kk); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_kk", Path.GetFileNameWithoutExtension(lokasi_foto_kk + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_kk + ".jpg")), "foto_kk_name");
                mfdc.Add(new StringContent(latitude_kk), "latitude_kk");
                mfdc.Add(new StringContent(longitude_kk), "longitude_kk");

            }
            if (lokasi_foto_bantuan != null)
            {
                byte[] bytes_foto_bantuan = await ImageHandler.getResizedByteFF(
                        lokasi_foto_bantuan
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_bantuan); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_bantuan", Path.GetFileNameWithoutExtension(lokasi_foto_bantuan + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_bantuan + ".jpg")), "foto_bantuan_name");
                mfdc.Add(new StringContent(latitude_bantuan), "latitude_bantuan");
                mfdc.Add(new StringContent(longitude_bantuan), "longitude_bantuan");

            }
            // These three go last in this builder, whereas savePpksAssessment sends them after the
            // person fields. The values and keys are the same either way.
            mfdc.Add(new StringContent(flag_diijinkan_foto.ToString()), "flag_diijinkan_foto");
            mfdc.Add(new StringContent(pensurvey_menyatakan_miskin.ToString()), "pensurvey_menyatakan_miskin");
            mfdc.Add(new StringContent(catatan_pensurvey), "catatan_pensurvey");
            return mfdc;
        }
        /// <summary>
        /// Adds one person's identity fields, their type, sub-type and disability lists, the
        /// individu and ktp photos, and the current job and address. It returns the same form. All
        /// text parameters must be non-null; the two photo paths may be null, which skips the
        /// image.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_individu_ppks(
            MultipartFormDataContent mfdc,
            string flag_dtks,
            string nik,
            string no_kk,
            string nama,
            string pekerjaan_utama,
            string alamat_ktp,
            string tmp_lahir,
            string tgl_lahir,
            string jenis_kelamin,
            string status_perkawinan,
            string nama_gadis_ibu_kandung,
            string id_wilayah,
            string list_jenis_ppks,
            string list_sub_jenis_ppks,
            string id_disabilitas,
            string lokasi_foto_individu,
            string latitude_individu,
            string longitude_individu,
            string lokasi_foto_ktp,
            string latitude_ktp,
            string longitude_ktp,
            string pekerjaan_sekarang,
            string alamat_sekarang
            )
        {

            mfdc.Add(new StringContent(flag_dtks), "flag_dtks");
            mfdc.Add(new StringContent(nik), "nik");
            mfdc.Add(new StringContent(no_kk), "no_kk");
            mfdc.Add(new StringContent(nama), "nama");
            mfdc.Add(new StringContent(pekerjaan_utama), "pekerjaan_utama");
            mfdc.Add(new StringContent(alamat_ktp), "alamat_ktp");
            mfdc.Add(new StringContent(tmp_lahir), "tmp_lahir");
            mfdc.Add(new StringContent(tgl_lahir), "tgl_lahir");
            mfdc.Add(new StringContent(jenis_kelamin), "jenis_kelamin");
            mfdc.Add(new StringContent(status_perkawinan), "status_perkawinan");
            mfdc.Add(new StringContent(nama_gadis_ibu_kandung), "nama_gadis_ibu_kandung");
            mfdc.Add(new StringContent(id_wilayah), "id_wilayah");
            mfdc.Add(new StringContent(list_jenis_ppks), "list_jenis_ppks");
            mfdc.Add(new StringContent(list_sub_jenis_ppks), "list_sub_jenis_ppks");
            mfdc.Add(new StringContent(id_disabilitas), "id_disabilitas");
            // The individu coordinates are written in both branches, so they are always sent; only
            // the image and foto_individu_name depend on the path.
            if (lokasi_foto_individu != null)
            {
                byte[] bytes_foto_individu = await ImageHandler.getResizedByteFF(
                        lokasi_foto_individu
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_individu); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_individu", Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileNameWithoutExtension(lokasi_foto_individu + ".jpg")), "foto_individu_name");
                mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                mfdc.Add(new StringContent(longitude_individu), "longitude_individu");

            }
            else
            {
                mfdc.Add(new StringContent(latitude_individu), "latitude_individu");
                mfdc.Add(new StringContent(longitude_individu), "longitude_individu");
            }
            // The ktp coordinates travel only with a ktp photo. foto_ktp_name uses
            // Path.GetFileName, which gives the same text as the file name built from path +
            // ".jpg".
            if (lokasi_foto_ktp != null)
            {
                byte[] bytes_foto_ktp = await ImageHandler.getResizedByteFF(
                        lokasi_foto_ktp
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_ktp); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_ktp", Path.GetFileNameWithoutExtension(lokasi_foto_ktp + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_ktp)), "foto_ktp_name");
                mfdc.Add(new StringContent(latitude_ktp), "latitude_ktp");
                mfdc.Add(new StringContent(longitude_ktp), "longitude_ktp");
            }
            mfdc.Add(new StringContent(pekerjaan_sekarang), "pekerjaan_sekarang");
            mfdc.Add(new StringContent(alamat_sekarang), "alamat_sekarang");

            return mfdc;
        }
        /// <summary>
        /// Adds the child block, the guardian block and up to four optional photos: the guardian's
        /// ktp and three proof images. It returns the same form and is async only because of those
        /// photo reads. Every text parameter must be non-null, including nama_ayah and nik_ayah,
        /// whose ToString call throws on null.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_ppks_anak(
            MultipartFormDataContent mfdc,
            //anak
            string tingkat_pendidikan_anak,
            string nama_ayah,
            string nik_ayah,
            string nama_ibu,
            string nik_ibu,
            string status_orang_tua,
            string kepemilikan_akta_kelahiran,
            string bantuan_yang_pernah_diterima,
            string keterangan_bantuan,
            string keberadaan_anak,
            string mendapatkan_layanan_lembaga,
            Guid id_lembaga,
            string keterangan_tempat_tinggal_anak,
            string list_kebutuhan_anak,
            string rekomendasi,
            string kategori_lokasi_han,
            //wali
            string nik_wali,
            string nokk_wali,
            string nama_wali,
            string id_wilayah_wali,
            string alamat_ktp_wali,
            string jenis_kelamin_wali,
            string status_kawin_wali,
            string tmp_lahir_wali,
            string tgl_lahir_wali,
            string nama_ibu_wali,
            int ID_PEKERJAAN_UTAMA_WALI,
            string PEKERJAAN_UTAMA_WALI,
            string nomor_telepon_wali,
            string lokasi_foto_ktp_wali,
            string latitude_ktp_wali,
            string longitude_ktp_wali,
            string hub_wali_dengan_anak,
            string bukti_meninggal_ayah,
            string bukti_meninggal_ibu,
            string bukti_ortu_tidak_ditemukan
            )
        {
            mfdc.Add(new StringContent(tingkat_pendidikan_anak), "tingkat_pendidikan_anak");
            mfdc.Add(new StringContent(nama_ayah.ToString()), "nama_ayah");
            mfdc.Add(new StringContent(nik_ayah.ToString()), "nik_ayah");
            mfdc.Add(new StringContent(nama_ibu), "nama_ibu");
            mfdc.Add(new StringContent(nik_ibu), "nik_ibu");
            mfdc.Add(new StringContent(status_orang_tua), "status_orang_tua");
            mfdc.Add(new StringContent(kepemilikan_akta_kelahiran), "kepemilikan_akta_kelahiran");
            mfdc.Add(new StringContent(bantuan_yang_pernah_diterima), "bantuan_yang_pernah_diterima");
            mfdc.Add(new StringContent(keterangan_bantuan), "keterangan_bantuan");
            mfdc.Add(new StringContent(keberadaan_anak), "keberadaan_anak");
            mfdc.Add(new StringContent(mendapatkan_layanan_lembaga), "mendapatkan_layanan_lembaga");
            // id_lembaga is a Guid, so it is always sent, even when mendapatkan_layanan_lembaga
            // says no service was received, in the standard hyphenated text form.
            mfdc.Add(new StringContent((id_lembaga).ToString()), "id_lembaga");
            mfdc.Add(new StringContent(keterangan_tempat_tinggal_anak), "keterangan_tempat_tinggal_anak");
            mfdc.Add(new StringContent(list_kebutuhan_anak), "list_kebutuhan_anak");
            mfdc.Add(new StringContent(rekomendasi), "rekomendasi");
            mfdc.Add(new StringContent(kategori_lokasi_han), "kategori_lokasi_han");

            mfdc.Add(new StringContent(nik_wali), "nik_wali");
            mfdc.Add(new StringContent(nokk_wali), "nokk_wali");
            mfdc.Add(new StringContent(nama_wali), "nama_wali");
            mfdc.Add(new StringContent(id_wilayah_wali), "id_wilayah_wali");
            mfdc.Add(new StringContent(alamat_ktp_wali), "alamat_ktp_wali");
            mfdc.Add(new StringContent(jenis_kelamin_wali), "jenis_kelamin_wali");
            mfdc.Add(new StringContent(status_kawin_wali), "status_kawin_wali");
            mfdc.Add(new StringContent(tmp_lahir_wali), "tmp_lahir_wali");
            mfdc.Add(new StringContent(tgl_lahir_wali), "tgl_lahir_wali");
            mfdc.Add(new StringContent(nama_ibu_wali), "nama_ibu_wali");
            // The key case is not uniform: ID_PEKERJAAN_UTAMA_WALI goes out under its uppercase
            // name, while the PEKERJAAN_UTAMA_WALI parameter goes out as lowercase
            // pekerjaan_utama_wali. Keys are matched by exact text, so this spelling must stay as
            // it is.
            mfdc.Add(new StringContent(ID_PEKERJAAN_UTAMA_WALI.ToString()), "ID_PEKERJAAN_UTAMA_WALI");
            mfdc.Add(new StringContent(PEKERJAAN_UTAMA_WALI), "pekerjaan_utama_wali");
            mfdc.Add(new StringContent(nomor_telepon_wali), "nomor_telepon_wali");
            mfdc.Add(new StringContent(hub_wali_dengan_anak), "hub_wali_dengan_anak");
            // The guardian's coordinates are tied to the photo, as with the person's ktp: no path
            // means no latitude_ktp_wali or longitude_ktp_wali keys.
            if (lokasi_foto_ktp_wali != null)
            {
                byte[] bytes_foto_ktp_wali = await ImageHandler.getResizedByteFF(
                        lokasi_foto_ktp_wali
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_foto_ktp_wali); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "foto_ktp_wali", Path.GetFileNameWithoutExtension(lokasi_foto_ktp_wali + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(lokasi_foto_ktp_wali)), "foto_ktp_wali_name");
                mfdc.Add(new StringContent(latitude_ktp_wali), "latitude_ktp_wali");
                mfdc.Add(new StringContent(longitude_ktp_wali), "longitude_ktp_wali");
            }
            // The three proof images carry no coordinates, only the image part and a _name part.
            // Each one is independent, so any combination of them may be present.
            if (bukti_meninggal_ayah != null)
            {
                byte[] bytes_photo = await ImageHandler.getResizedByteFF(
                        bukti_meninggal_ayah
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_photo); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "bukti_meninggal_ayah", Path.GetFileNameWithoutExtension(bukti_meninggal_ayah + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(bukti_meninggal_ayah)), "bukti_meninggal_ayah_name");
            }
            if (bukti_meninggal_ibu != null)
            {
                byte[] bytes_photo = await ImageHandler.getResizedByteFF(
                        bukti_meninggal_ibu
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_photo); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "bukti_meninggal_ibu", Path.GetFileNameWithoutExtension(bukti_meninggal_ibu + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(bukti_meninggal_ibu)), "bukti_meninggal_ibu_name");
            }
            if (bukti_ortu_tidak_ditemukan != null)
            {
                byte[] bytes_photo = await ImageHandler.getResizedByteFF(
                        bukti_ortu_tidak_ditemukan
                        );

                ByteArrayContent baContent = new ByteArrayContent(bytes_photo); baContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");

                mfdc.Add(baContent, "bukti_ortu_tidak_ditemukan", Path.GetFileNameWithoutExtension(bukti_ortu_tidak_ditemukan + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(bukti_ortu_tidak_ditemukan)), "bukti_ortu_tidak_ditemukan_name");
            }

            return mfdc;
        }

        /// <summary>
        /// Adds the two difabel-only text fields to the form and returns it. There is no I/O, so it
        /// is synchronous, and a null value makes StringContent throw to the calling save method.
        /// </summary>
        public static MultipartFormDataContent set_param_ppks_difabel(
            MultipartFormDataContent mfdc,

            string kepemilikan_tempat_tinggal_difabel,
            string tempat_tinggal_difabel
            )
        {
            mfdc.Add(new StringContent(kepemilikan_tempat_tinggal_difabel), "kepemilikan_tempat_tinggal_difabel");
            mfdc.Add(new StringContent(tempat_tinggal_difabel), "tempat_tinggal_difabel");

            return mfdc;
        }
        /// <summary>
        /// Adds the twelve lansia text fields in a fixed order and returns the same form. All
        /// twelve must be non-null. list_kebutuhan_lansia is sent as given, so any JSON or list
        /// format is up to the caller.
        /// </summary>
        public static MultipartFormDataContent set_param_ppks_lansia(
            MultipartFormDataContent mfdc,
            //lansia
            string bantuan_yang_pernah_diterima,
            string struktur_kartu_keluarga,
            string nama_ibu,
            string kepemilikan_tempat_tinggal_lansia,
            string kondisi_tempat_tinggal_lansia,
            string tempat_tinggal_lansia,
            string keterangan_tempat_tinggal_lansia,
            string kemampuan_aktifitas_sehari_hari,
            string kemampuan_aktifitas_instrumental_sehari_hari,
            string minat_bakat_keterampilan_lansia,
            string masalah_utama_yang_dialami_lansia,
            string list_kebutuhan_lansia
            )
        {
            mfdc.Add(new StringContent(bantuan_yang_pernah_diterima), "bantuan_yang_pernah_diterima");
            mfdc.Add(new StringContent(struktur_kartu_keluarga), "struktur_kartu_keluarga");
            mfdc.Add(new StringContent(nama_ibu), "nama_ibu");
            mfdc.Add(new StringContent(kepemilikan_tempat_tinggal_lansia), "kepemilikan_tempat_tinggal_lansia");
            mfdc.Add(new StringContent(kondisi_tempat_tinggal_lansia), "kondisi_tempat_tinggal_lansia");
            mfdc.Add(new StringContent(tempat_tinggal_lansia), "tempat_tinggal_lansia");
            mfdc.Add(new StringContent(keterangan_tempat_tinggal_lansia), "keterangan_tempat_tinggal_lansia");
            mfdc.Add(new StringContent(kemampuan_aktifitas_sehari_hari), "kemampuan_aktifitas_sehari_hari");
            mfdc.Add(new StringContent(kemampuan_aktifitas_instrumental_sehari_hari), "kemampuan_aktifitas_instrumental_sehari_hari");
            mfdc.Add(new StringContent(minat_bakat_keterampilan_lansia), "minat_bakat_keterampilan_lansia");
            mfdc.Add(new StringContent(masalah_utama_yang_dialami_lansia), "masalah_utama_yang_dialami_lansia");
            mfdc.Add(new StringContent(list_kebutuhan_lansia), "list_kebutuhan_lansia");
            return mfdc;
        }

        /// <summary>
        /// Adds the TPPO PMIB block and returns the same form. Integers, Int64 amounts and the bool
        /// are turned into text here, while the string fields are sent as given and must be
        /// non-null.
        /// </summary>
        public static MultipartFormDataContent set_param_ppks_tppo_pmib(
            MultipartFormDataContent mfdc,
            //tppo
            string no_paspor_atau_splp,
            string tingkat_pendidikan,
            int jumlah_tanggungan_keluarga,
            string negara_penempatan_bekerja,
            int lama_bekerja_dalam_bulan,
            Int64 penghasilan_per_bulan_di_luar_negeri,
            Int64 penghasilan_per_bulan_saat_ini,
            int id_hubungan_kepala_keluarga,
            string bantuan_yang_pernah_diterima,
            string kondisi_fisik,
            string kondisi_psikologis,
            string kondisi_ekonomi,
            Int64 jumlah_hutang,
            string kondisi_pendidikan,
            string alasan_bekerja_di_luar_negeri,
            string kondisi_rentan,
            string eksploitasi_ketenagakerjaan,
            string eksploitasi_penyiksaan,
            string eksploitasi_tindak_pidana_atau_paksaan,
            string kepemilikan_tempat_tinggal,
            string kondisi_tempat_tinggal,
            string keterampilan_yang_dimiliki,
            bool ada_rintisan_usaha_yang_telah_dimiliki,
            string rintisan_usaha_yang_telah_dimiliki,
            string potensi_wirausaha_atau_bekerja,
            string minat_usaha_yang_ingin_digeluti,
            Int64 perkiraan_rab_untuk_potensi_wirausaha,
            string list_kebutuhan_tppo_pmib
            )
        {

            mfdc.Add(new StringContent(no_paspor_atau_splp), "no_paspor_atau_splp");
            mfdc.Add(new StringContent(tingkat_pendidikan), "tingkat_pendidikan");
            mfdc.Add(new StringContent(jumlah_tanggungan_keluarga.ToString()), "jumlah_tanggungan_keluarga");
            mfdc.Add(new StringContent(negara_penempatan_bekerja), "negara_penempatan_bekerja");
            mfdc.Add(new StringContent(lama_bekerja_dalam_bulan.ToString()), "lama_bekerja_dalam_bulan");
            // Int64 amounts are written with plain ToString, e.g. 1500000 becomes "1500000" with
            // no grouping separators. A negative value keeps its minus sign.
            mfdc.Add(new StringContent(penghasilan_per_bulan_di_luar_negeri.ToString()), "penghasilan_per_bulan_di_luar_negeri");
            mfdc.Add(new StringContent(penghasilan_per_bulan_saat_ini.ToString()), "penghasilan_per_bulan_saat_ini");
            mfdc.Add(new StringContent(id_hubungan_kepala_keluarga.ToString()), "id_hubungan_kepala_keluarga");
            mfdc.Add(new StringContent(bantuan_yang_pernah_diterima), "bantuan_yang_pernah_diterima");
            mfdc.Add(new StringContent(kondisi_fisik), "kondisi_fisik");
            mfdc.Add(new StringContent(kondisi_psikologis), "kondisi_psikologis");
            mfdc.Add(new StringContent(kondisi_ekonomi), "kondisi_ekonomi");
            mfdc.Add(new StringContent(jumlah_hutang.ToString()), "jumlah_hutang");
            mfdc.Add(new StringContent(kondisi_pendidikan), "kondisi_pendidikan");
            mfdc.Add(new StringContent(alasan_bekerja_di_luar_negeri), "alasan_bekerja_di_luar_negeri");
            mfdc.Add(new StringContent(kondisi_rentan), "kondisi_rentan");
            mfdc.Add(new StringContent(eksploitasi_ketenagakerjaan), "eksploitasi_ketenagakerjaan");
            mfdc.Add(new StringContent(eksploitasi_penyiksaan), "eksploitasi_penyiksaan");
            mfdc.Add(new StringContent(eksploitasi_tindak_pidana_atau_paksaan), "eksploitasi_tindak_pidana_atau_paksaan");
            mfdc.Add(new StringContent(kepemilikan_tempat_tinggal), "kepemilikan_tempat_tinggal");
            mfdc.Add(new StringContent(kondisi_tempat_tinggal), "kondisi_tempat_tinggal");
            mfdc.Add(new StringContent(keterampilan_yang_dimiliki), "keterampilan_yang_dimiliki");
            // bool.ToString yields "True" or "False" with a capital first letter, so the server
            // has to accept that spelling rather than "true" or "1".
            mfdc.Add(new StringContent(ada_rintisan_usaha_yang_telah_dimiliki.ToString()), "ada_rintisan_usaha_yang_telah_dimiliki");
            mfdc.Add(new StringContent(rintisan_usaha_yang_telah_dimiliki), "rintisan_usaha_yang_telah_dimiliki");
            mfdc.Add(new StringContent(potensi_wirausaha_atau_bekerja), "potensi_wirausaha_atau_bekerja");
            mfdc.Add(new StringContent(minat_usaha_yang_ingin_digeluti), "minat_usaha_yang_ingin_digeluti");
            mfdc.Add(new StringContent(perkiraan_rab_untuk_potensi_wirausaha.ToString()), "perkiraan_rab_untuk_potensi_wirausaha");
            mfdc.Add(new StringContent(list_kebutuhan_tppo_pmib), "list_kebutuhan_tppo_pmib");


            return mfdc;
        }
        /// <summary>
        /// Reads "glmyal" into m_masalah_yg_dialami_lansia. The result is null for a null data and
        /// an empty list after an exception, which is logged under the shared "err get m negara"
        /// label.
        /// </summary>
        public static async Task<List<m_masalah_yg_dialami_lansia>> GetMasalahYgDialamiLansia()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, PPKS_REMOTE_PATH + "glmyal");
                if (arm.data != null)
                    return JsonConvert.DeserializeObject<List<m_masalah_yg_dialami_lansia>>(arm.data.ToString());
                else return null;

            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get m negara", ex.Message + ex.StackTrace);
                return new List<m_masalah_yg_dialami_lansia>();
            }
        }
    }
}
