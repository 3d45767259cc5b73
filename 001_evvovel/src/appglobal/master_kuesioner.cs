namespace appglobal
{
    /// <summary>
    /// miskin_jika holds the answer ("Ya" or "Tidak") that counts as poor, or "".
    /// </summary>
    public class master_kuesioner
    {
        public int master_kuesioner_id { get; set; }
        public string aspek_kuesioner { get; set; }
        public string indikator_kuesioner { get; set; }
        public string pertanyaan_kuesioner { get; set; }
        public string keterangan_kuesioner { get; set; }
        public string miskin_jika { get; set; }
    }
}
