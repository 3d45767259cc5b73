namespace appglobal
{
    /// <summary>
    /// The API's reply envelope. data keeps what the JSON held: a string, bool or number stays a
    /// plain value, an array or object stays a JToken.
    /// </summary>
    public class AppResponseMessage
    {
        public bool status { get; set; }
        public string message { get; set; }
        public object data { get; set; }

        public void fail()
        {
            status = false;
            message = "Koneksi API Gagal!";
        }
    }
}
