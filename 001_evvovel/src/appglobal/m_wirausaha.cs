/*
 * A lookup pair of an int id and its label text.
 */
namespace appglobal
{
    public class m_wirausaha
    {
        public int id_wirausaha { get; set; }
        public string wirausaha { get; set; }
    }
}
