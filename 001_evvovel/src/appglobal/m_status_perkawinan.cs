/*
 * Lookup row pairing a marital status id with its name.
 */
namespace appglobal
{
    public class m_status_perkawinan
    {
        public int id_status_perkawinan { get; set; }
        public string status_perkawinan { get; set; }
    }
}
