/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_hubungan_kepala_keluarga
    {
        public int id_hub_kepala_keluarga { get; set; }
        public string hub_kepala_keluarga { get; set; }
    }
}
