/*
 * Lookup row pairing a disability type id with its name.
 */
namespace appglobal
{
    public class m_jenis_disabilitas
    {
        public int id_disabilitas { get; set; }
        public string jenis_disabilitas { get; set; }
    }
}
