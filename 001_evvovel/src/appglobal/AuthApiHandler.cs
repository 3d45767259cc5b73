/*
 * Wraps the remote authentication endpoints as static async calls, each building its URL from the
 * base returned by AppGlobal.get_sagis_url plus AUTH_REMOTE_PATH and a short endpoint segment,
 * then sending it through ApiAccessor. Session-bound calls read the access token from
 * SessionHandler.GetSavedLogin, so they depend on a login already saved there. Every method
 * catches all exceptions, logs message and stack trace through AppGlobal.console_log, and returns
 * a fallback instead of throwing: null for strings and login data, false for booleans, and an
 * empty list for lists. As a result, a failed request and an empty or negative server answer look
 * alike to the caller, except in check_login.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;

namespace appglobal
{
    public class AuthApiHandler
    {
        /*** REMOTE CONFIG AUTH ***/
        public static string AUTH_REMOTE_PATH = "/mvv/auth/";

        /// <summary>
        /// Returns the server's data field cast to string; a data value that is not a string makes
        /// the cast throw, which lands in the catch and yields null.
        /// </summary>
        public static async Task<string> getApkVersion()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                // Stays "gav" for any platform other than Android and iOS; on Android, for
                // example, the requested path becomes "/mvv/auth/gavan".
                string device_type = "gav";
                if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                {
                    device_type = "gavan";
                }
                else if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    device_type = "gavap";
                }

                // Uses ApiAccessor.get_api_data with no request body, unlike the other methods
                // here, which all post.
                var json_result = await ApiAccessor.get_api_data(api_scheme, AUTH_REMOTE_PATH + device_type);
                return (string)json_result.data;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// On any failure this returns an empty list rather than null, so callers can iterate the
        /// result after an exception without a null check.
        /// </summary>
        public static async Task<List<device_emu_exclusion>> get_exclusion_list()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                // Posts with null content, so the request carries no form fields and no access
                // token.
                var res = await ApiAccessor.post_api_data(api_scheme, AUTH_REMOTE_PATH + "deel", null);
                // Serializing res.data back to JSON and reading it again converts whatever object
                // the accessor produced into a typed list; a null data serializes to "null" and
                // comes back as a null list, not an empty one.
                var serialized_result = JsonConvert.DeserializeObject<List<device_emu_exclusion>>(JsonConvert.SerializeObject(res.data));
                return serialized_result;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return new List<device_emu_exclusion>();
            }
        }

        /// <summary>
        /// Sends the manufacturer and model as multipart form fields through post_api_data_upload,
        /// rather than the URL-encoded form used by the session calls.
        /// </summary>
        public static async Task<bool> is_emu_excluded(string Manufacturer, string Model)
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                MultipartFormDataContent form = new MultipartFormDataContent();
                // A null Manufacturer or Model makes the StringContent constructor throw, which
                // the catch turns into false.
                form.Add(new StringContent(Manufacturer), "Manufacturer");
                form.Add(new StringContent(Model), "Model");
                var res = await ApiAccessor.post_api_data_upload(api_scheme, AUTH_REMOTE_PATH + "idee", form);
                // Same JSON round trip as in get_exclusion_list, here to a bool; null data becomes
                // "null", which cannot be read as a bool, so the method returns false through the
                // catch.
                var serialized_result = JsonConvert.DeserializeObject<bool>(JsonConvert.SerializeObject(res.data));
                return serialized_result;
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err get rest", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Has three outcomes: parsed login_data when status is true, a placeholder login_data
        /// whose AccessToken is null when status is false, and null when any exception occurs.
        /// </summary>
        public static async Task<login_data> check_login(string user_name, string user_password, string device_token = "")
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var api_path = AUTH_REMOTE_PATH + "rt";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("user_name", user_name));
                json_obj.Add(new KeyValuePair<string, string>("user_password", user_password));
                // device_token defaults to an empty string, so the field is sent even when the
                // caller has no token.
                json_obj.Add(new KeyValuePair<string, string>("device_token", device_token));

                var request_form = new FormUrlEncodedContent(json_obj);
                AppGlobal.console_log("request_form", JsonConvert.SerializeObject(request_form));
                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);
                // Logs only status and message, leaving the data payload out of the log.
                AppGlobal.console_log("arm_result", JsonConvert.SerializeObject(new { json_result.status, json_result.message }));
                if (json_result.status)
                {
                    // Typed deserialization depends on data's ToString producing JSON text; if it
                    // does not, deserialization throws and the method returns null.
                    var string_data = json_result.data.ToString();
                    var obj_data = JsonConvert.DeserializeObject<login_data>(string_data);
                    return obj_data;
                }
                else
                {
                    // The rejection result reuses Issuer to carry the server's message and sets
                    // Expiry to the current time, so callers should test AccessToken for null
                    // rather than look for a separate error field.
                    return new login_data()
                    {
                        AccessToken = null,
                        Expiry = DateTime.Now,
                        Issuer = json_result.message,
                        Role = null,
                        UserFullName = null
                    };
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check login", e.Message + e.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// Sends the saved access token and returns the response data as text, or null when data is
        /// absent or the call throws.
        /// </summary>
        public static async Task<string> check_session()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                // If GetSavedLogin returns null or has no login_data, this access throws inside
                // the try, so the method returns null.
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "ct";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                if (json_result.data != null)
                {
                    var string_data = json_result.data.ToString();
                    return string_data;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check session", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same request shape as check_session against the "dt" segment; it returns the server's
        /// data as text and does not touch the saved login, so any local sign-out is left to the
        /// caller.
        /// </summary>
        public static async Task<string> destroy_session()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "dt";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                if (json_result.data != null)
                {
                    var string_data = json_result.data.ToString();
                    return string_data;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err destroy session", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Checks for a saved login before reading the token, so with no login it returns null
        /// without sending a request; a null result can therefore mean no login, no data or a
        /// failure.
        /// </summary>
        public static async Task<string> check_must_change_password()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                if (SessionHandler.GetSavedLogin() != null)
                {
                    var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                    var api_path = AUTH_REMOTE_PATH + "cmcp";
                    var json_obj = new List<KeyValuePair<string, string>>();
                    json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                    var request_form = new FormUrlEncodedContent(json_obj);

                    var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                    if (json_result.data != null)
                    {
                        var string_data = json_result.data.ToString();
                        return string_data;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check session", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same flow as check_must_change_password, posting to the "cmuc" segment; the caller
        /// receives the data as a string and must interpret it.
        /// </summary>
        public static async Task<string> check_must_update_coordinate()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                if (SessionHandler.GetSavedLogin() != null)
                {
                    var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                    var api_path = AUTH_REMOTE_PATH + "cmuc";
                    var json_obj = new List<KeyValuePair<string, string>>();
                    json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                    var request_form = new FormUrlEncodedContent(json_obj);

                    var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                    if (json_result.data != null)
                    {
                        var string_data = json_result.data.ToString();
                        return string_data;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check session", e.Message + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Both missing data and exceptions give an empty list, so an empty result does not
        /// distinguish having no tasks from a failed call.
        /// </summary>
        public static async Task<List<mobile_notification>> get_pending_task()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "gpt";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                if (json_result.data != null)
                {
                    var string_data = json_result.data.ToString();
                    // The JSON text must be an array; a single object makes deserialization throw,
                    // which yields an empty list through the catch.
                    var obj_data = JsonConvert.DeserializeObject<List<mobile_notification>>(string_data);
                    return obj_data;
                }
                else
                {
                    return new List<mobile_notification>();
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check session", e.Message + e.StackTrace);
                return new List<mobile_notification>();
            }
        }

        /// <summary>
        /// Fetches the menu entries as strings, with the same fallback to an empty list on missing
        /// data or any failure.
        /// </summary>
        public static async Task<List<string>> get_menu()
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "gm";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                if (json_result.data != null)
                {
                    var string_data = json_result.data.ToString();
                    var obj_data = JsonConvert.DeserializeObject<List<string>>(string_data);
                    return obj_data;
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err check session", e.Message + e.StackTrace);
                return new List<string>();
            }
        }

        /// <summary>
        /// Sends the old password, new password and confirmation together with the token; no
        /// comparison between the new password and its confirmation is made here, so that check
        /// rests with the server.
        /// </summary>
        public static async Task<bool> change_password(string user_password_lama, string user_password, string user_password_konfirmasi)
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "cp";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));
                json_obj.Add(new KeyValuePair<string, string>("user_password_lama", user_password_lama));
                json_obj.Add(new KeyValuePair<string, string>("user_password", user_password));
                json_obj.Add(new KeyValuePair<string, string>("user_password_konfirmasi", user_password_konfirmasi));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                // Convert.ToBoolean returns false for null data, and a value that cannot be
                // converted throws and is caught, so false covers rejection, missing data and
                // failure alike.
                return Convert.ToBoolean(json_result.data);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err change password", e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Latitude and longitude go to the server as the strings given, so their formatting, such
        /// as the decimal separator, is set by the caller.
        /// </summary>
        public static async Task<bool> update_coordinate(string latitude_rumah, string longitude_rumah)
        {
            var api_scheme = AppGlobal.get_sagis_url();
            try
            {
                var access_token = SessionHandler.GetSavedLogin().login_data.AccessToken;
                var api_path = AUTH_REMOTE_PATH + "uc";
                var json_obj = new List<KeyValuePair<string, string>>();
                json_obj.Add(new KeyValuePair<string, string>("access_token", access_token));
                json_obj.Add(new KeyValuePair<string, string>("latitude_rumah", latitude_rumah));
                json_obj.Add(new KeyValuePair<string, string>("longitude_rumah", longitude_rumah));

                var request_form = new FormUrlEncodedContent(json_obj);

                var json_result = await ApiAccessor.post_api_data(api_scheme, api_path, request_form);

                // Same boolean conversion as change_password: the result is true only when the
                // server's data converts to true.
                return Convert.ToBoolean(json_result.data);
            }
            catch (Exception e)
            {
                AppGlobal.console_log("err update coordinate", e.Message + e.StackTrace);
                return false;
            }
        }

    }
}
