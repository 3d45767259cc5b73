/*
 * An int id paired with the label string it stands for.
 */
namespace appglobal
{
    public class m_kondisi_rentan_tppo_pmib
    {
        public int id_kondisi_rentan_tppo_pmib { get; set; }
        public string kondisi_rentan_tppo_pmib { get; set; }
    }
}
