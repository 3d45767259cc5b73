/*
 * Lookup row pairing a main occupation id with its name.
 */
namespace appglobal
{
    public class master_pekerjaan_utama
    {
        public int id_pekerjaan_utama { get; set; }
        public string pekerjaan_utama { get; set; }
    }
}
