/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_bantuan_tppo_pmib
    {
        public int id_bantuan_tppo_pmib { get; set; }
        public string bantuan_tppo_pmib { get; set; }
    }
}
