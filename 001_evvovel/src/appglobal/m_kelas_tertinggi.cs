/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_kelas_tertinggi
    {
        public int id_kelas_tertinggi { get; set; }
        public string kelas_tertinggi { get; set; }
    }
}
