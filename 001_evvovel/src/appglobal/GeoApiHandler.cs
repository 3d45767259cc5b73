/*
 * Fetches lists and names of administrative-region records from a remote service through
 * ApiAccessor.get_api_data, using AppGlobal.get_sagis_url as the base URL and WILADM_REMOTE_PATH
 * plus an endpoint name as the path. The list methods form a chain: GetPropinsi needs no argument,
 * while GetKab, GetKecamatan and GetKelurahan each take an id, so a caller feeds ids from one
 * level's results into the next call. Each method logs the raw response, converts its data field,
 * and on any exception logs it and returns an empty list or empty string instead of throwing.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace appglobal
{
    public class GeoApiHandler
    {
        /// <summary>
        /// Public, static and not readonly, so reassigning it changes the path of every later call;
        /// for example "/mvv/wiladm/" + "get_propinsi" gives "/mvv/wiladm/get_propinsi".
        /// </summary>
        public static string WILADM_REMOTE_PATH = "/mvv/wiladm/";

        public static async Task<System.Collections.Generic.List<m_propinsi>> GetPropinsi()
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                // A failure inside get_api_data surfaces here as an exception and is handled by
                // the catch below.
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_propinsi");
                AppGlobal.console_log("arm get propinsi", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                // The data field is serialized back to JSON and then deserialized, which turns
                // whatever shape it arrived in into a typed list. If data is null, the JSON is
                // "null" and the method returns null rather than an empty list.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<m_propinsi>>(Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult.data));
            }
            catch (Exception ex)
            {
                // The catch swallows every exception, so callers cannot tell a failed request from
                // a level with no entries.
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            // Reached only after an exception, since the try block always returns.
            return new System.Collections.Generic.List<m_propinsi>();
        }

        /// <summary>
        /// Expects an id taken from the GetPropinsi results.
        /// </summary>
        public static async Task<System.Collections.Generic.List<m_kab>> GetKab(string id_propinsi)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                // The id is appended to the query string exactly as given; for example,
                // id_propinsi "12" gives "/mvv/wiladm/get_kab?id_propinsi=12".
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_kab?id_propinsi=" + id_propinsi);
                AppGlobal.console_log("arm get kab", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<m_kab>>(Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult.data));
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return new System.Collections.Generic.List<m_kab>();
        }
        /// <summary>
        /// Same pattern as GetKab, one level down, keyed by an id_kab.
        /// </summary>
        public static async Task<System.Collections.Generic.List<m_kecamatan>> GetKecamatan(string id_kab)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_kecamatan?id_kab=" + id_kab);
                AppGlobal.console_log("arm get kecamatan", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<m_kecamatan>>(Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult.data));
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return new System.Collections.Generic.List<m_kecamatan>();
        }
        /// <summary>
        /// Last level of the chain, keyed by an id_kecamatan from GetKecamatan.
        /// </summary>
        public static async Task<System.Collections.Generic.List<m_kelurahan>> GetKelurahan(string id_kecamatan)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_kelurahan?id_kecamatan=" + id_kecamatan);
                AppGlobal.console_log("arm get kelurahan", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<m_kelurahan>>(Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult.data));
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return new System.Collections.Generic.List<m_kelurahan>();
        }


        /// <summary>
        /// Looks up a single display name for one id instead of a list.
        /// </summary>
        public static async Task<string> GetNamaPropinsi(string id_prop)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_nama_prop?id_prop=" + id_prop);
                AppGlobal.console_log("arm get propinsi", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                // A direct cast: if data holds a non-string value, the cast throws and the catch
                // makes the method return "". A null data is returned as null.
                return (string)objArmResult.data;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            // An empty string signals failure, so callers cannot tell it apart from a name that
            // really is empty.
            return "";
        }

        /// <summary>
        /// Same as GetNamaPropinsi, but the endpoint is get_nama_kab.
        /// </summary>
        public static async Task<string> GetNamaKab(string id_kab)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_nama_kab?id_kab=" + id_kab);
                AppGlobal.console_log("arm get kab", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return (string)objArmResult.data;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return "";
        }
        /// <summary>
        /// The parameter is sent under the query key id_kec.
        /// </summary>
        public static async Task<string> GetNamaKecamatan(string id_kec)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_nama_kec?id_kec=" + id_kec);
                AppGlobal.console_log("arm get kecamatan", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return (string)objArmResult.data;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return "";
        }
        /// <summary>
        /// The parameter is sent under the query key id_kel; failures return "".
        /// </summary>
        public static async Task<string> GetNamaKelurahan(string id_kel)
        {
            string url = AppGlobal.get_sagis_url();
            try
            {
                var objArmResult = await ApiAccessor.get_api_data(url, WILADM_REMOTE_PATH + "get_nama_kel?id_kel=" + id_kel);
                AppGlobal.console_log("arm get kelurahan", Newtonsoft.Json.JsonConvert.SerializeObject(objArmResult));
                return (string)objArmResult.data;
            }
            catch (Exception ex)
            {
                AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
            }
            return "";
        }
    }
}
