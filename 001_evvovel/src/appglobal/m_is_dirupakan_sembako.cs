/*
 * An int id paired with the label string it stands for.
 */
namespace appglobal
{
    public class m_is_dirupakan_sembako
    {
        public int id_m_is_dirupakan_sembako { get; set; }
        public string is_dirupakan_sembako { get; set; }
    }
}
