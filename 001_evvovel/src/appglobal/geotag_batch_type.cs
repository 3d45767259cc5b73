namespace appglobal
{
    /// <summary>
    /// Batch types with a form of their own; geotag_batch.geotag_batch_type_id holds these values.
    /// </summary>
    public enum geotag_batch_type
    {
        uji_petik = 3,
        kartu = 4,
        dapodik = 5,
        pkh = 6,
    }
}
