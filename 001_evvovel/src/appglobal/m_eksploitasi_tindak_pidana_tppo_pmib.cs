/*
 * A lookup pair: an int id with its label string.
 */
namespace appglobal
{
    public class m_eksploitasi_tindak_pidana_tppo_pmib
    {
        public int id_eksploitasi_tindak_pidana_tppo_pmib { get; set; }
        public string eksploitasi_tindak_pidana_tppo_pmib { get; set; }
    }
}
