/*
 * PPKS sub-type row, linked to its parent type through id_jenis_ppks.
 */
namespace appglobal
{
    public class m_sub_jenis_ppks
    {
        public int id_jenis_ppks { get; set; }
        public int id_sub_jenis_ppks { get; set; }
        public string nama_sub_jenis_ppks { get; set; }
    }
}
