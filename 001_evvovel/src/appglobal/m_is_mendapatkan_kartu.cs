/*
 * An int id paired with the label string it stands for.
 */
namespace appglobal
{
    public class m_is_mendapatkan_kartu
    {
        public int id_m_is_mendapatkan_kartu { get; set; }
        public string is_mendapatkan_kartu { get; set; }
    }
}
