/*
 * Lookup row pairing a logistics item id with its name.
 */
namespace appglobal
{
    public class m_logistik
    {
        public int m_logistik_id { get; set; }
        public string nama_logistik { get; set; }
    }
}
