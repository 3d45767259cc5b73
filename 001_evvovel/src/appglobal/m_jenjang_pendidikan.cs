/*
 * Lookup types, most of them an int id paired with a label string, held as plain get/set
 * properties with no logic. A few break the pattern: m_kategori_lokasi_han adds a bool to each
 * entry, lembaga_simple is keyed by a Guid, m_mendapatkan_layanan_lembaga has only a label, and
 * m_kebutuhan_anak pairs each label with an umur_kebutuhan_anak string.
 */
namespace appglobal
{
    /// <summary>
    /// Same id-and-label shape as t_master_jenjang_pendidikan, but without its audit fields.
    /// </summary>
    public class m_jenjang_pendidikan
    {
        public int id_jenjang_pendidikan { get; set; }
        public string jenjang_pendidikan { get; set; }
    }
    public class m_kategori_lokasi_han
    {
        public int id_kategori_lokasi_han { get; set; }
        public string kategori_lokasi_han { get; set; }
        /// <summary>
        /// A bool carried with each category entry, so callers can check diijinkan_foto on the
        /// selected item itself.
        /// </summary>
        public bool diijinkan_foto { get; set; }
    }
    public class m_status_orang_tua
    {
        public int id_status_orang_tua { get; set; }
        public string status_orang_tua { get; set; }
    }
    public class m_kepemilikan_akta
    {
        public int id_kepemilikan_akta { get; set; }
        public string kepemilikan_akta { get; set; }
    }
    public class m_bantuan_pernah_diterima
    {
        public int id_bantuan_pernah_diterima { get; set; }
        public string bantuan_pernah_diterima { get; set; }
    }
    public class m_tempat_tinggal_anak 
    {
        public int id_tempat_tinggal_anak { get; set; }
        public string tempat_tinggal_anak { get; set; }
    }
    public class m_keberadaan_anak
    {
        public int id_keberadaan_anak { get; set; }
        public string keberadaan_anak { get; set; }
    }
    /// <summary>
    /// Only the id and name of a lembaga, keyed by Guid rather than int.
    /// </summary>
    public class lembaga_simple
    {
        public System.Guid id_lembaga { get;set; }
        public string nama_lembaga { get;set; }
    }
    /// <summary>
    /// Holds the label alone, so the text itself serves as the value.
    /// </summary>
    public class m_mendapatkan_layanan_lembaga
    {
        public string mendapatkan_layanan_lembaga { get; set; }
    }
    public class m_kebutuhan_anak
    {
        public int id_kebutuhan_anak { get; set; }
        /// <summary>
        /// Kept as a string next to the label, so one entry carries both values.
        /// </summary>
        public string umur_kebutuhan_anak { get; set; }
        public string kebutuhan_anak { get; set; }
    }
    public class m_hubungan_wali
    {
        public int id_hubungan_wali { get; set; }
        public string hubungan_wali { get; set; }
    }
    public class m_struktur_kartu_keluarga
    {
        public int id_struktur_kartu_keluarga { get; set; }
        public string struktur_kartu_keluarga { get; set; }
    }
    public class m_tempat_tinggal_difabel 
    {
        public int id_tempat_tinggal_difabel { get; set; }
        public string tempat_tinggal_difabel { get; set; }
    }
    public class m_kepemilikan_tempat_tinggal
    {
        public int id_kepemilikan_tempat_tinggal { get; set; }
        public string kepemilikan_tempat_tinggal { get; set; }
    }
    public class m_kondisi_tempat_tinggal
    {
        public int id_kondisi_tempat_tinggal { get; set; }
        public string kondisi_tempat_tinggal { get; set; }
    }
    public class m_tempat_tinggal_lansia 
    {
        public int id_tempat_tinggal_lansia { get; set; }
        public string tempat_tinggal_lansia { get; set; }
    }
    public class m_kemampuan_aktivitas
    {
        public int id_kemampuan_aktivitas { get; set; }
        public string kemampuan_aktivitas { get; set; }
    }
    public class m_kebutuhan_lansia
    {
        public int id_kebutuhan_lansia { get; set; }
        public string kebutuhan_lansia { get; set; }
    }
}
