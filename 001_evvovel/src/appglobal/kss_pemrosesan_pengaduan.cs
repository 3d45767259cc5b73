/*
 * Three lookup pairs, each holding a string id and its label text; unlike most lookups in this
 * namespace, the ids are strings rather than ints.
 */
namespace appglobal
{
    public class m_upaya_penyelesaian_konflik
    {
        public string id_upaya_penyelesaian_konflik { get; set; }
        public string upaya_penyelesaian_konflik { get; set; }
    }
    public class m_pihak_konflik
    {
        public string id_pihak_konflik { get; set; }
        public string pihak_konflik { get; set; }
    }
    public class m_kategori_konflik
    {
        public string id_kategori_konflik { get; set; }
        public string kategori_konflik { get; set; }
    }
}
