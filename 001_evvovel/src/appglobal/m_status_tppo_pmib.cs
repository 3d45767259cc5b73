/*
 * A single string value with no separate id field.
 */
namespace appglobal
{
    public class m_status_tppo_pmib
    {
        public string status_tppo_pmib { get; set; }
    }
}
