namespace appglobal
{
    /// <summary>
    /// A case or assignment from SIKS-PADU. The region ids are null when the case names no region.
    /// </summary>
    public class sikspadu_ref_data
    {
        public int sikspadu_transaction_id { get; set; }
        public string sikspadu_transaction_table { get; set; }
        public string title { get; set; }
        public string title_text { get; set; }
        public string kasus_tl { get; set; }
        public string question { get; set; }
        public string category { get; set; }
        public string source { get; set; }
        public string tindak_lanjut { get; set; }
        public bool is_prelist { get; set; }
        public string id_provinsi { get; set; }
        public string id_kabkot { get; set; }
        public string id_kecamatan { get; set; }
        public string id_kelurahan { get; set; }
    }
}
