namespace appglobal
{
    /// <summary>
    /// One item of a logistics request, sent as JSON.
    /// </summary>
    public class detail_request_logistik
    {
    }
}
