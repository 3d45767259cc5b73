namespace appglobal
{
    /// <summary>
    /// The ids of m_is_mendapatkan_kartu.
    /// </summary>
    public enum is_mendapatkan_kartu
    {
        tidak = 0,
        ya = 1,
    }
}
