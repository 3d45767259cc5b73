/*
 * Four single-string types, each holding only a label with no id field, so the text itself is the
 * value.
 */
namespace appglobal
{
    public class m_kondisi_fisik
    {
        public string kondisi_fisik { get; set; }
    }
    public class m_kondisi_psikologis
    {
        public string kondisi_psikologis { get; set; }
    }
    public class m_kondisi_ekonomi
    {
        public string kondisi_ekonomi { get; set; }
    }
    public class m_kondisi_pendidikan
    {
        public string kondisi_pendidikan { get; set; }
    }
}
