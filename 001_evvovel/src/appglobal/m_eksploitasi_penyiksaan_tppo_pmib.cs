/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_eksploitasi_penyiksaan_tppo_pmib
    {
        public int id_eksploitasi_penyiksaan_tppo_pmib { get; set; }
        public string eksploitasi_penyiksaan_tppo_pmib { get; set; }
    }
}
