/*
 * Two single-string types, each holding only a label, with no id.
 */
namespace appglobal
{
    public class m_alasan_bekerja_di_luar_negeri
    {
        public string alasan_bekerja_di_luar_negeri { get; set; }
    }
    public class m_ada_rintisan_usaha_yang_telah_dimiliki
    {
        public string ada_rintisan_usaha_yang_telah_dimiliki { get; set; }
    }
}
