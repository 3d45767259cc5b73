/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_partisipasi_sekolah
    {
        public int id_partisipasi_sekolah { get; set; }
        public string partisipasi_sekolah { get; set; }
    }
}
