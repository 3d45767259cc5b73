/*
 * An int id paired with the label string it stands for.
 */
namespace appglobal
{
    public class m_is_menerima_bantuan
    {
        public int id_m_is_menerima_bantuan { get; set; }
        public string is_menerima_bantuan { get; set; }
    }
}
