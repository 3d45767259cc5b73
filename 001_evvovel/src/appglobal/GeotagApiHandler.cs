/*
 * Client-side calls for the remote geotag service. Every method reads the base URL from
 * AppGlobal.get_sagis_url() and appends a path under GEOTAG_REMOTE_PATH, then goes through
 * ApiAccessor. Read methods fetch batches, prelists, school lookup lists and DTKS records, and
 * turn the response's data into typed lists where needed. Write methods build one
 * MultipartFormDataContent, fill it with the shared set_param_* helpers plus any variant fields,
 * and post it. Each method catches its own exceptions, logs them, and returns a failure value
 * (false, null, an empty list or a failed message), so callers check the result instead of
 * catching.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.IO;

namespace appglobal
{
    /// <summary>
    /// Has no instance state. Its one static field is the path prefix, and the set_param_* helpers
    /// are public, so other code can build the same form fields.
    /// </summary>
    public class GeotagApiHandler
    {
        /// <summary>
        /// Prefix for every endpoint below, for example "/mvv/geotag/" + "ggbd" gives
        /// "/mvv/geotag/ggbd". It is a mutable public static, so assigning it changes the path for
        /// every later call in the process.
        /// </summary>
        public static string GEOTAG_REMOTE_PATH = "/mvv/geotag/";

        /// <summary>
        /// Fetches the geotag batch data and returns the whole AppResponseMessage, unparsed, for
        /// the caller to read.
        /// </summary>
        public static async Task<AppResponseMessage> getBatch()
        {
            // The base URL is read again on each call rather than cached, so a change made through
            // AppGlobal applies to the next request.
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // Requests "/mvv/geotag/ggbd" on the base URL. An exception from ApiAccessor goes
                // to the catch below.
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "ggbd");
                // Logs the whole response serialized to JSON on success, so the full payload
                // appears in the console log.
                AppGlobal.console_log("arm get global geotag batch", JsonConvert.SerializeObject(arm));
                return arm;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                // On any exception the caller gets a newly constructed AppResponseMessage, not
                // null, so code that reads its members right away does not have to null-check
                // here.
                return new AppResponseMessage();
            }
        }

        /// <summary>
        /// Same flow as getBatch against "ggbdf". It logs under its own label and falls back to a
        /// fresh AppResponseMessage on error.
        /// </summary>
        public static async Task<AppResponseMessage> getBatchFilter()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "ggbdf");
                AppGlobal.console_log("arm get global geotag batch filter", JsonConvert.SerializeObject(arm));
                return arm;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return new AppResponseMessage();
            }
        }

        /// <summary>
        /// Fetches the prelist rows for one batch. There are three outcomes: a parsed list, null
        /// when the response has no data, or an empty list when anything throws, including a
        /// deserialization failure.
        /// </summary>
        public static async Task<List<prelist_survey>> GetPrelistGeotag(string kode_batch)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                // The batch code is concatenated straight after "gpg?f=". For example, "B01"
                // requests "/mvv/geotag/gpg?f=B01".
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "gpg?f=" + kode_batch);
                if (arm.data != null)
                {
                    // Turns data into its string form and has Json.NET parse that into the typed
                    // list. This relies on data's ToString producing JSON text for an array of
                    // prelist_survey objects.
                    return JsonConvert.DeserializeObject<List<prelist_survey>>(arm.data.ToString());
                }
                // A null here means the request returned without data. That is different from the
                // empty list returned after an exception, so callers that need to tell the cases
                // apart must check for both.
                return null;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get prelist geotag", e.Message + e.StackTrace);
                return new List<prelist_survey>();
            }
        }

        /// <summary>
        /// Looks up a record by NIK through "gdd?nik=". It hands back the response unchanged.
        /// Unlike getBatch, it returns null on exception, so callers must null-check before using
        /// the result.
        /// </summary>
        public static async Task<AppResponseMessage> getDtks(string nik)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                return await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "gdd?nik=" + nik);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same pattern as getDtks against "gaidd". The response is passed through unparsed, and an
        /// exception yields null.
        /// </summary>
        public static async Task<AppResponseMessage> getAsIsDtks(string nik)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                return await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "gaidd?nik=" + nik);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Loads the school-participation lookup list from "glps". It follows the same null /
        /// empty-list conventions as GetPrelistGeotag: null when data is missing, an empty list
        /// when something throws.
        /// </summary>
        public static async Task<List<m_partisipasi_sekolah>> getListPartisipasiSekolah()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "glps");
                if (arm.data != null)
                {
                    return JsonConvert.DeserializeObject<List<m_partisipasi_sekolah>>(arm.data.ToString());
                }
                return null;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return new List<m_partisipasi_sekolah>();
            }
        }

        /// <summary>
        /// Loads the highest-class lookup list from "glkt". It has the same three outcomes as the
        /// other list readers: a parsed list, null for no data, or an empty list on exception.
        /// </summary>
        public static async Task<List<m_kelas_tertinggi>> getListKelasTertinggi()
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "glkt");
                if (arm.data != null)
                {
                    return JsonConvert.DeserializeObject<List<m_kelas_tertinggi>>(arm.data.ToString());
                }
                return null;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return new List<m_kelas_tertinggi>();
            }
        }

        /// <summary>
        /// Fetches the map data list from "gl". The request path does not include user_name. The
        /// result is null when there is no data and an empty list on exception.
        /// </summary>
        public static async Task<List<map_public_data>> getList(string user_name)
        {
            string base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, GEOTAG_REMOTE_PATH + "gl");
                if (arm.data != null)
                {
                    return JsonConvert.DeserializeObject<List<map_public_data>>(arm.data.ToString());
                }
                return null;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return new List<map_public_data>();
            }
        }

        /// <summary>
        /// Submits a general survey: the basic fields and photo, then the ten questionnaire
        /// answers. Returns true only when the response status is true. Any exception, including a
        /// null string argument reaching StringContent or ToString, makes it return false.
        /// </summary>
        public static async Task<bool> insertGeneralGeotag(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,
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
            
            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,
            
            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            string mode = "insert")
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                // One multipart body is built and passed through each helper in turn. Because each
                // helper appends to the same instance, the order of the calls sets the order of
                // the parts in the posted form.
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                // The basic fields go first and must be awaited, because the helper reads the
                // survey photo asynchronously before returning the filled content.
                mfdc = await set_param_basic(
                    mfdc,
                    kode_batch,
                    nik,
                    latitude,
                    longitude,
                    ID_PEKERJAAN_UTAMA,
                    PEKERJAAN_UTAMA,
                    path_foto_survey,
                    pensurvey_menyatakan_miskin,
                    catatan_pensurvey,
                    mode);

                // The questionnaire answers are appended after the basic fields. This helper is
                // synchronous because it adds only text parts.
                mfdc = set_param_questionnaire(
                    mfdc,
                    ada_tempat_berteduh_tetap,
                    tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja,
                    pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
                    ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah,
                    sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik);

                // Posted to the shared "op?f=insert_handler_general" operation. All the survey
                // insert variants in this class use this same operation and differ only in which
                // extra fields they append.
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_general",
                    mfdc);
                // Only the boolean status is returned, so any message or data in the response does
                // not reach the caller.
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Investigation variant of the general insert. It posts the same basic and questionnaire
        /// fields, then the aid-receipt fields and an optional invitation photo, all to the same
        /// operation.
        /// </summary>
        public static async Task<bool> insertInvestigasiGeotag(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,

            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,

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

            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            int is_menerima_bantuan,
            int nominal_diterima,
            int is_dirupakan_sembako,
            int nominal_sembako,
            int is_ada_potongan,
            int nominal_potongan,

            string path_foto_undangan,

            string mode = "insert")
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                // The argument order given to set_param_basic differs from this method's parameter
                // order (occupation fields come before the photo path). The named positions in the
                // helper decide which form field each value fills.
                mfdc = await set_param_basic(
                    mfdc,
                    kode_batch,
                    nik,
                    latitude,
                    longitude,
                    ID_PEKERJAAN_UTAMA,
                    PEKERJAAN_UTAMA,
                    path_foto_survey,
                    pensurvey_menyatakan_miskin,
                    catatan_pensurvey,
                    mode);

                mfdc = set_param_questionnaire(
                    mfdc,
                    ada_tempat_berteduh_tetap,
                    tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja,
                    pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
                    ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah,
                    sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik);

                // Appends the six aid integers, then the invitation photo only when
                // path_foto_undangan is non-empty. It is awaited because the photo bytes are read
                // asynchronously.
                mfdc = await set_param_investigasi(
                    mfdc,
                    is_menerima_bantuan,
                    nominal_diterima,
                    is_dirupakan_sembako,
                    nominal_sembako,
                    is_ada_potongan,
                    nominal_potongan,
                    path_foto_undangan);

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_general",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// School-data investigation variant. After the basic and questionnaire fields it appends
        /// four school-related text fields, then posts to the shared general operation.
        /// </summary>
        public static async Task<bool> insertInvestigasiDapodikGeotag(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,

            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,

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

            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            string partisipasi_sekolah,
            string kelas_tertinggi,
            string nama_sekolah,
            string alasan_tidak_sekolah,

            string mode = "insert")
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc = await set_param_basic(
                    mfdc,
                    kode_batch,
                    nik,
                    latitude,
                    longitude,
                    ID_PEKERJAAN_UTAMA,
                    PEKERJAAN_UTAMA,
                    path_foto_survey,
                    pensurvey_menyatakan_miskin,
                    catatan_pensurvey,
                    mode);

                mfdc = set_param_questionnaire(
                    mfdc,
                    ada_tempat_berteduh_tetap,
                    tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja,
                    pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
                    ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah,
                    sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik);

                // The four school fields are plain text. A null value throws at ToString inside
                // the helper, and the catch here turns that into false.
                mfdc = set_param_investigasi_dapodik(
                    mfdc,
                    partisipasi_sekolah,
                    kelas_tertinggi,
                    nama_sekolah,
                    alasan_tidak_sekolah);

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_general",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Card-distribution investigation variant. After the common fields it appends the card
        /// flag and, when a path is given, a photo of the ID and card.
        /// </summary>
        public static async Task<bool> insertInvestigasiDistribusiKartuGeotag(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,

            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,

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

            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            int is_mendapatkan_kartu,
            string path_foto_ktp_dan_kartu_bansos,

            string mode = "insert")
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc = await set_param_basic(
                    mfdc,
                    kode_batch,
                    nik,
                    latitude,
                    longitude,
                    ID_PEKERJAAN_UTAMA,
                    PEKERJAAN_UTAMA,
                    path_foto_survey,
                    pensurvey_menyatakan_miskin,
                    catatan_pensurvey,
                    mode);

                mfdc = set_param_questionnaire(
                    mfdc,
                    ada_tempat_berteduh_tetap,
                    tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja,
                    pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
                    ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah,
                    sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik);

                // Awaited because the optional photo is read asynchronously. An empty or null path
                // adds only the is_mendapatkan_kartu field.
                mfdc = await set_param_investigasi_distribusi_kartu(
                    mfdc,
                    is_mendapatkan_kartu,
                    path_foto_ktp_dan_kartu_bansos);

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_general",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Recertification variant. After the common fields it appends home ownership, monthly
        /// income and an eligibility note, then posts to the same general operation.
        /// </summary>
        public static async Task<bool> insertResertifikasiPkhGeotag(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,

            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,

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

            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            string status_kepemilikan_rumah,
            int pendapatan_per_bulan,
            string keterangan_layak_atau_tidak,

            string mode = "insert")
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc = await set_param_basic(
                    mfdc,
                    kode_batch,
                    nik,
                    latitude,
                    longitude,
                    ID_PEKERJAAN_UTAMA,
                    PEKERJAAN_UTAMA,
                    path_foto_survey,
                    pensurvey_menyatakan_miskin,
                    catatan_pensurvey,
                    mode);

                mfdc = set_param_questionnaire(
                    mfdc,
                    ada_tempat_berteduh_tetap,
                    tinggal_bersama_anggota_keluarga_lainnya,
                    status_kepala_rumah_tangga_bekerja,
                    pernah_khawatir_makan_atau_pernah_tidak_makan,
                    pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
                    ada_pengeluaran_pakaian_dalam_setahun,
                    sebagian_besar_lantai_terbuat_dari_tanah,
                    sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
                    rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
                    penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik);

                // Income is sent as the integer's decimal text. For example, 1500000 becomes
                // "1500000".
                mfdc = set_param_resertifikasi_pkh(
                    mfdc,
                    status_kepemilikan_rumah,
                    pendapatan_per_bulan,
                    keterangan_layak_atau_tidak);

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_general",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Records that the person was not found. It sends only identity, location, note and a
        /// required photo, with no questionnaire and no mode field, to
        /// "insert_handler_tidak_ditemukan". It returns the full response rather than a bool.
        /// </summary>
        public static async Task<AppResponseMessage> insertGeotagTidakDitemukan(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,
            string catatan_pensurvey)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                // The fields are added directly rather than through set_param_basic, so the
                // occupation, assessment and mode fields are not part of this form.
                mfdc.Add(new StringContent(kode_batch), "kode_batch");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                mfdc.Add(new StringContent(catatan_pensurvey), "catatan_pensurvey");

                // The photo is required here: there is no empty-path check, so a missing or
                // unreadable file throws and the request is never sent.
                ByteArrayContent mfdc_image = new ByteArrayContent(
                                await ImageHandler.getResizedByteFF(path_foto_survey));
                mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                // The part's file name is taken from path + ".jpg" with the last extension
                // removed. For example, "/x/photo.jpg" becomes "/x/photo.jpg.jpg", which yields
                // "photo.jpg", so the original file name is kept with its own extension.
                mfdc.Add(mfdc_image, "foto_survey", Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));
                // The bare file name is also sent as a separate text field, "foto_survey_name".
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");

                return await ApiAccessor.post_api_data_upload(
                            base_url,
                            GEOTAG_REMOTE_PATH + "op?f=insert_handler_tidak_ditemukan",
                            mfdc);
            }
            catch (Exception e)
            {
                // On exception it returns a new response on which fail() has been called, so
                // callers always receive a non-null message to inspect.
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }

        /// <summary>
        /// Same form and error handling as insertGeotagTidakDitemukan, but posted to
        /// "insert_handler_meninggal".
        /// </summary>
        public static async Task<AppResponseMessage> insertGeotagMeninggal(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,
            string catatan_pensurvey)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(kode_batch), "kode_batch");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                mfdc.Add(new StringContent(catatan_pensurvey), "catatan_pensurvey");

                ByteArrayContent mfdc_image = new ByteArrayContent(
                                await ImageHandler.getResizedByteFF(path_foto_survey));
                mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                mfdc.Add(mfdc_image, "foto_survey", Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");

                return await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_meninggal",
                    mfdc);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }

        /// <summary>
        /// Same form and error handling as insertGeotagTidakDitemukan, but posted to
        /// "insert_handler_menolak_survey".
        /// </summary>
        public static async Task<AppResponseMessage> insertGeotagMenolakDisurvey(
            string kode_batch,
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,
            string catatan_pensurvey)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(kode_batch), "kode_batch");
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");
                mfdc.Add(new StringContent(catatan_pensurvey), "catatan_pensurvey");

                ByteArrayContent mfdc_image = new ByteArrayContent(
                                await ImageHandler.getResizedByteFF(path_foto_survey));
                mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                mfdc.Add(mfdc_image, "foto_survey", Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");

                return await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_menolak_survey",
                    mfdc);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                AppResponseMessage arm = new AppResponseMessage();
                arm.fail();
                return arm;
            }
        }

        /// <summary>
        /// Submits a record to "insert_handler_ppks" with its own field set. There is no batch code
        /// or mode, the photo is optional, and a current-address field is added. Returns the
        /// response status, or false on any exception.
        /// </summary>
        public static async Task<bool> insertPpks(
            string nik,
            string latitude,
            string longitude,
            string path_foto_survey,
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
            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,
            string alamat_sekarang,
            bool update_foto = false)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                // Only the exact empty string skips the photo parts. Any other value, including
                // null, is passed to ImageHandler, and a failure there is caught below and returns
                // false.
                if (path_foto_survey != "")
                {
                    ByteArrayContent mfdc_image = new ByteArrayContent(
                                    await ImageHandler.getResizedByteFF(path_foto_survey));
                    mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                    mfdc.Add(mfdc_image, "foto_survey", System.IO.Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));
                    mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");
                }

                // Here the photo parts, when present, come before the identity fields, unlike the
                // helpers, which add the photo after the occupation fields.
                mfdc.Add(new StringContent(nik), "nik");
                mfdc.Add(new StringContent(latitude), "latitude");
                mfdc.Add(new StringContent(longitude), "longitude");

                // The questionnaire fields are added inline with the same names
                // set_param_questionnaire uses, rather than by calling that helper.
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
                // The occupation id is sent as decimal text, and its label follows as-is.
                mfdc.Add(new StringContent(ID_PEKERJAAN_UTAMA.ToString()), "ID_PEKERJAAN_UTAMA");
                mfdc.Add(new StringContent(PEKERJAAN_UTAMA), "PEKERJAAN_UTAMA");
                // Field unique to this form. A null address throws when the StringContent is
                // created, which ends the call with false.
                mfdc.Add(new StringContent(alamat_sekarang), "alamat_sekarang");

                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=insert_handler_ppks",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err insert rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Posts to "op?f=edit_handler" with a null content argument and returns the response
        /// status. Any exception is logged and gives false.
        /// </summary>
        public static async Task<bool> edit(string user_name, string nik, double latitude, double longitude, string foto_survey_name, byte[] foto_survey, bool update_foto = false)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=edit_handler",
                    null);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err edit rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Updates the surveyor's assessment of an existing history entry by id, sending three text
        /// fields to "update_handler_penilaian". No photo is sent.
        /// </summary>
        public static async Task<bool> updatePenilaianGeotag(
            string geotag_history_id, 
            int pensurvey_menyatakan_miskin, 
            string catatan_pensurvey)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent mfdc = new MultipartFormDataContent();

                mfdc.Add(new StringContent(geotag_history_id), "geotag_history_id");
                // The assessment integer is sent as decimal text, for example 1 becomes "1".
                mfdc.Add(new StringContent(pensurvey_menyatakan_miskin.ToString()), "pensurvey_menyatakan_miskin");
                mfdc.Add(new StringContent(catatan_pensurvey.ToString()), "catatan_pensurvey");
                
                AppResponseMessage arm = await ApiAccessor.post_api_data_upload(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=update_handler_penilaian",
                    mfdc);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err edit rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Deletes a history entry. The id travels in the query string, for example
        /// "op?f=delete_handler&amp;id=42", and there is no body. It returns the response status,
        /// or false on exception.
        /// </summary>
        public static async Task<bool> delete(string geotag_history_id)
        {
            String base_url = AppGlobal.get_sagis_url();
            try
            {
                // Uses post_api_data rather than the upload variant, since there is no multipart
                // content to send.
                AppResponseMessage arm = await ApiAccessor.post_api_data(
                    base_url,
                    GEOTAG_REMOTE_PATH + "op?f=delete_handler&id=" + geotag_history_id,
                    null);
                return arm.status;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err delete rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Appends the fields shared by every survey insert to the caller's content and returns the
        /// same instance. These are batch, NIK, coordinates, occupation, a required survey photo,
        /// assessment, note and mode.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_basic(
            MultipartFormDataContent mfdc,
            string kode_batch,
            string nik,
            string latitude,
            string longitude,

            int ID_PEKERJAAN_UTAMA,
            string PEKERJAAN_UTAMA,

            string path_foto_survey,

            int pensurvey_menyatakan_miskin,
            string catatan_pensurvey,

            string mode = "insert")
        {
            // Coordinates arrive as strings and are sent unchanged, so their formatting (decimal
            // separator, precision) is whatever the caller produced.
            mfdc.Add(new StringContent(kode_batch), "kode_batch");
            mfdc.Add(new StringContent(nik), "nik");
            mfdc.Add(new StringContent(latitude), "latitude");
            mfdc.Add(new StringContent(longitude), "longitude");
            mfdc.Add(new StringContent(ID_PEKERJAAN_UTAMA.ToString()), "ID_PEKERJAAN_UTAMA");
            mfdc.Add(new StringContent(PEKERJAAN_UTAMA), "PEKERJAAN_UTAMA");

            // The photo bytes come from ImageHandler.getResizedByteFF, and the part is labelled
            // image/jpeg whatever the file's real format.
            ByteArrayContent mfdc_image = new ByteArrayContent(
                            await ImageHandler.getResizedByteFF(path_foto_survey));
            mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
            // File name derivation works as in the standalone inserts: "/x/a.jpg" yields "a.jpg",
            // and "/x/a" yields "a".
            mfdc.Add(mfdc_image, "foto_survey", Path.GetFileNameWithoutExtension(path_foto_survey + ".jpg"));
            mfdc.Add(new StringContent(Path.GetFileName(path_foto_survey)), "foto_survey_name");
            
            mfdc.Add(new StringContent(pensurvey_menyatakan_miskin.ToString()), "pensurvey_menyatakan_miskin");
            // ToString on a string returns the same text. A null note throws here, and the insert
            // method's catch turns that into false.
            mfdc.Add(new StringContent(catatan_pensurvey.ToString()), "catatan_pensurvey");
            
            // The mode string is sent as given. It defaults to "insert" when callers omit it.
            mfdc.Add(new StringContent(mode), "mode");

            // Returns the same instance it received, so reassigning mfdc in the callers is
            // equivalent to ignoring the return value.
            return mfdc;
        }

        /// <summary>
        /// Appends the ten questionnaire answers as text parts in a fixed order, with field names
        /// matching the parameter names. It does no validation and returns the same instance.
        /// </summary>
        public static MultipartFormDataContent set_param_questionnaire(
            MultipartFormDataContent mfdc,

            string ada_tempat_berteduh_tetap,
            string tinggal_bersama_anggota_keluarga_lainnya,
            string status_kepala_rumah_tangga_bekerja,
            string pernah_khawatir_makan_atau_pernah_tidak_makan,
            string pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran,
            string ada_pengeluaran_pakaian_dalam_setahun,
            string sebagian_besar_lantai_terbuat_dari_tanah,
            string sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu,
            string rumah_tangga_memiliki_fasilitas_buang_air_sendiri,
            string penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik)
        {
            // Each answer is passed through ToString, so a null answer throws
            // NullReferenceException before any request is made.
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
            return mfdc;
        }

        /// <summary>
        /// Appends six integer fields about aid received, then an optional invitation photo. The
        /// integers are always sent, so a zero is posted as "0" rather than left out.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_investigasi(
            MultipartFormDataContent mfdc,

            int is_menerima_bantuan,
            int nominal_diterima,
            int is_dirupakan_sembako,
            int nominal_sembako,
            int is_ada_potongan,
            int nominal_potongan,
            string path_foto_undangan)
        {
            mfdc.Add(new StringContent(is_menerima_bantuan.ToString()), "is_menerima_bantuan");
            mfdc.Add(new StringContent(nominal_diterima.ToString()), "nominal_diterima");
            mfdc.Add(new StringContent(is_dirupakan_sembako.ToString()), "is_dirupakan_sembako");
            mfdc.Add(new StringContent(nominal_sembako.ToString()), "nominal_sembako");
            mfdc.Add(new StringContent(is_ada_potongan.ToString()), "is_ada_potongan");
            mfdc.Add(new StringContent(nominal_potongan.ToString()), "nominal_potongan");

            // A null or empty path adds no photo parts, so the server receives neither
            // foto_undangan nor foto_undangan_name.
            if (!String.IsNullOrEmpty(path_foto_undangan))
            {
                ByteArrayContent mfdc_image = new ByteArrayContent(
                            await ImageHandler.getResizedByteFF(path_foto_undangan));
                mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                // For the part's file name, path + ".jpg" minus its last extension keeps the
                // original file name, for example "inv.png" stays "inv.png".
                mfdc.Add(mfdc_image, "foto_undangan", Path.GetFileNameWithoutExtension(path_foto_undangan + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_undangan)), "foto_undangan_name");
            }

            return mfdc;
        }

        /// <summary>
        /// Appends four school fields as text and returns the same instance. It is synchronous
        /// because no file is read.
        /// </summary>
        public static MultipartFormDataContent set_param_investigasi_dapodik(
            MultipartFormDataContent mfdc,

            string partisipasi_sekolah,
            string kelas_tertinggi,
            string nama_sekolah,
            string alasan_tidak_sekolah)
        {
            mfdc.Add(new StringContent(partisipasi_sekolah.ToString()), "partisipasi_sekolah");
            mfdc.Add(new StringContent(kelas_tertinggi.ToString()), "kelas_tertinggi");
            mfdc.Add(new StringContent(nama_sekolah.ToString()), "nama_sekolah");
            mfdc.Add(new StringContent(alasan_tidak_sekolah.ToString()), "alasan_tidak_sekolah");

            return mfdc;
        }

        /// <summary>
        /// Appends the card-received flag, then the ID-and-card photo and its name only when a path
        /// is provided. It returns the same instance.
        /// </summary>
        public static async Task<MultipartFormDataContent> set_param_investigasi_distribusi_kartu(
            MultipartFormDataContent mfdc,

            int is_mendapatkan_kartu,
            string path_foto_ktp_dan_kartu_bansos)
        {
            mfdc.Add(new StringContent(is_mendapatkan_kartu.ToString()), "is_mendapatkan_kartu");

            // With a null or empty path only is_mendapatkan_kartu is sent, so the server gets the
            // flag without a photo.
            if (!String.IsNullOrEmpty(path_foto_ktp_dan_kartu_bansos))
            {
                ByteArrayContent mfdc_image = new ByteArrayContent(
                            await ImageHandler.getResizedByteFF(path_foto_ktp_dan_kartu_bansos));
                mfdc_image.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("image/jpeg");
                mfdc.Add(mfdc_image, "foto_ktp_dan_kartu_bansos", Path.GetFileNameWithoutExtension(path_foto_ktp_dan_kartu_bansos + ".jpg"));
                mfdc.Add(new StringContent(Path.GetFileName(path_foto_ktp_dan_kartu_bansos)), "foto_ktp_dan_kartu_bansos_name");
            }

            return mfdc;
        }
        /// <summary>
        /// Appends the three recertification fields and returns the same instance. The string
        /// fields go through ToString, so null values throw and the calling insert returns false.
        /// </summary>
        public static MultipartFormDataContent set_param_resertifikasi_pkh(
            MultipartFormDataContent mfdc,

            string status_kepemilikan_rumah,
            int pendapatan_per_bulan,
            string keterangan_layak_atau_tidak)
        {
            mfdc.Add(new StringContent(status_kepemilikan_rumah.ToString()), "status_kepemilikan_rumah");
            // The income integer is sent in its default decimal text form, so 0 is posted as "0"
            // rather than omitted.
            mfdc.Add(new StringContent(pendapatan_per_bulan.ToString()), "pendapatan_per_bulan");
            mfdc.Add(new StringContent(keterangan_layak_atau_tidak.ToString()), "keterangan_layak_atau_tidak");
            return mfdc;
        }
    }
}
