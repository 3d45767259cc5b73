using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace appglobal
{
    /// <summary>
    /// HTTP access to the API. The URL is the base followed by the path as given (paths carry their
    /// own query). The saved login's token goes along as a Bearer token. Network and parse errors
    /// throw; every handler catches them.
    /// </summary>
    static class ApiAccessor
    {
        private static readonly HttpClient client = new HttpClient();

        public static Task<AppResponseMessage> get_api_data(string base_url, string path)
        {
            return send(new HttpRequestMessage(HttpMethod.Get, base_url + path));
        }

        public static Task<AppResponseMessage> post_api_data(string base_url, string path, HttpContent content)
        {
            return send(new HttpRequestMessage(HttpMethod.Post, base_url + path) { Content = content });
        }

        public static Task<AppResponseMessage> post_api_data_upload(string base_url, string path, MultipartFormDataContent content)
        {
            return post_api_data(base_url, path, content);
        }

        private static async Task<AppResponseMessage> send(HttpRequestMessage request)
        {
            var saved_login = SessionHandler.GetSavedLogin();
            if (saved_login?.login_data?.AccessToken != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", saved_login.login_data.AccessToken);
            }

            using (request)
            using (var response = await client.SendAsync(request))
            {
                var body = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<AppResponseMessage>(body);
            }
        }
    }
}
