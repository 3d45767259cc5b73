using System;

namespace appglobal
{
    /// <summary>
    /// The API's answer to a log in, kept in the saved session.
    /// </summary>
    public class login_data
    {
        public string AccessToken { get; set; }
        public DateTime Expiry { get; set; }
        public string Issuer { get; set; }
        public string Role { get; set; }
        public string UserFullName { get; set; }
    }
}
