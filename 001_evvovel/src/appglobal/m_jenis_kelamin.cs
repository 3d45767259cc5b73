/*
 * Lookup row pairing a sex id with its name.
 */
namespace appglobal
{
    public class m_jenis_kelamin
    {
        public int id_jenis_kelamin { get; set; }
        public string jenis_kelamin { get; set; }
    }
}
