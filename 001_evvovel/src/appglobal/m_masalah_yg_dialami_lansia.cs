/*
 * A lookup pair whose id is a string, not an int.
 */
namespace appglobal
{
    public class m_masalah_yg_dialami_lansia
    {
        public string m_masalah_yg_dialami_lansia_id {get;set;}
        public string masalah_yg_dialami_lansia { get; set; }
    }
}
