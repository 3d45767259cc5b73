/*
 * Lookup row pairing a disaster scale id with its name.
 */
namespace appglobal
{
    public class skala_bencana
    {
        public int id_skala_bencana { get; set; }
        public string nama_skala_bencana { get; set; }
    }
}
