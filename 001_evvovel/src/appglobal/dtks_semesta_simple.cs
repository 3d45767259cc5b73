namespace appglobal
{
    /// <summary>
    /// A person of the welfare register, as the NIK lookup returns it.
    /// </summary>
    public class dtks_semesta_simple
    {
        public string NIK { get; set; }
        public string NAMA_PENERIMA { get; set; }
        public string ALAMAT { get; set; }
        public string KEL_NAME { get; set; }
        public string KEC_NAME { get; set; }
        public string KAB_NAME { get; set; }
        public string PROP_NAME { get; set; }
    }
}
