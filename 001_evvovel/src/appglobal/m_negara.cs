/*
 * A lookup pair whose id is a string, not an int.
 */
namespace appglobal
{
    public class m_negara
    {
        public string m_negara_id {get;set;}
        public string nama_negara { get; set; }
    }
}
