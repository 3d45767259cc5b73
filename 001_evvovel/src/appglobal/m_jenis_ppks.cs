/*
 * Lookup row pairing a PPKS type id with its name.
 */
namespace appglobal
{
    public class m_jenis_ppks
    {
        public int id_jenis_ppks { get; set; }
        public string nama_jenis_ppks { get; set; }
    }
}
