/*
 * Flat record of one household survey point. It holds the surveyed person's identity and address,
 * the surveyor's note and house photo location, the survey title, when it was processed and where
 * it is, the verdict, and ten yes/no indicator answers.
 */
using System;

namespace appglobal
{
    /// <summary>
    /// One household survey point. pensurvey_menyatakan_miskin is the verdict: 1 poor, 0 not poor,
    /// or the status of a prelist row (2 not found, 3 deceased, 4 refused).
    /// </summary>
    public class map_public_data
    {
        public Guid geotag_history_id { get; set; }
        public string nik { get; set; }
        public string NAMA_PENERIMA { get; set; }
        public string ALAMAT { get; set; }
        public string PEKERJAAN_UTAMA { get; set; }
        public string catatan_pensurvey { get; set; }
        public string lokasi_foto_rumah { get; set; }
        public string title_pendataan { get; set; }
        /// <summary>
        /// The processing time is kept both as a DateTime and as a ready-made display string.
        /// </summary>
        public DateTime tanggal_diproses { get; set; }
        public string tanggal_diproses_simple { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int pensurvey_menyatakan_miskin { get; set; }
        /// <summary>
        /// The ten indicators below hold one answer each.
        /// </summary>
        public bool ada_tempat_berteduh_tetap { get; set; }
        public bool tinggal_bersama_anggota_keluarga_lainnya { get; set; }
        public bool status_kepala_rumah_tangga_tidak_bekerja { get; set; }
        public bool pernah_khawatir_makan_atau_pernah_tidak_makan { get; set; }
        public bool pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran { get; set; }
        public bool tidak_ada_pengeluaran_pakaian_dalam_setahun { get; set; }
        public bool sebagian_besar_lantai_terbuat_dari_tanah { get; set; }
        public bool sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu { get; set; }
        public bool rumah_tangga_tidak_memiliki_fasilitas_buang_air_sendiri { get; set; }
        public bool penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik { get; set; }
    }
}
