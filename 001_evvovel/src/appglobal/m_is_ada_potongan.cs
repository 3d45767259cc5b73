/*
 * An int id paired with the label string it stands for.
 */
namespace appglobal
{
    public class m_is_ada_potongan
    {
        public int id_m_is_ada_potongan { get; set; }
        public string is_ada_potongan { get; set; }
    }
}
