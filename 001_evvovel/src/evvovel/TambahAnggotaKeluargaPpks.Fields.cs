using System;
using System.Collections.Generic;
using appglobal;
using Xamarin.Forms;

namespace evvovel
{
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {
        /// <summary>
        /// Set by the constructor: the household assessment the new member joins, the page to
        /// refresh after saving, and the household's transaction table.
        /// </summary>
        private Guid ppks_assessment_id;
        private DataTitikPpks parent_page;
        private string sikspadu_transaction_table;
        /// <summary>
        /// InitCategory started by the constructor; InitDisplayData awaits it before filling the
        /// category section.
        /// </summary>
        private System.Threading.Tasks.Task category_task;

        /// <summary>
        /// True after CheckNIK found the NIK in DTKS; sent as flag_dtks on save.
        /// </summary>
        private bool dtks_existing = false;
        /// <summary>
        /// Set by InitDisplayData once the shared pickers are filled; JenisPpksChange and
        /// StatusOrangTuaCek do nothing before that.
        /// </summary>
        private bool init_done = false;
        /// <summary>
        /// Never set on this page, so the region pickers always cascade.
        /// </summary>
        private bool pre_filled = false;

        // Region lists
        private List<m_propinsi> m_propinsi;
        private List<m_kab> m_kab;
        private List<m_kecamatan> m_kecamatan;
        private List<m_kelurahan> m_kelurahan;

        // Jobs: the full list and the search result, for the member, the current job and the guardian
        private List<master_pekerjaan_utama> master_pekerjaan_utama;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama;
        private List<master_pekerjaan_utama> master_pekerjaan_utama_sekarang;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama_sekarang;
        private List<master_pekerjaan_utama> master_pekerjaan_utama_wali;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama_wali;

        // Identity and PPKS types (the multi-select pickers hold plain names)
        private List<m_jenis_kelamin> m_jenis_kelamin;
        private List<m_status_perkawinan> m_status_perkawinan;
        private List<string> m_jenis_ppks;
        private List<string> m_sub_jenis_ppks;
        private List<m_jenis_disabilitas> m_jenis_disabilitas;

        // Anak
        private List<m_jenjang_pendidikan> m_jenjang_pendidikan;
        private List<m_kategori_lokasi_han> m_kategori_lokasi_han;
        private List<m_status_orang_tua> m_status_orang_tua;
        private List<m_kepemilikan_akta> m_kepemilikan_akta;
        private List<m_bantuan_pernah_diterima> m_bantuan_pernah_diterima;
        private List<m_tempat_tinggal_anak> m_tempat_tinggal_anak;
        private List<m_keberadaan_anak> m_keberadaan_anak;
        private List<m_mendapatkan_layanan_lembaga> m_mendapatkan_layanan_lembaga;
        private List<lembaga_simple> m_lks_anak;
        private List<lembaga_simple> filtered_m_lks_anak;
        private List<string> m_kebutuhan_anak;
        private List<m_hubungan_wali> m_hubungan_wali;

        // Difabel
        private List<m_kepemilikan_tempat_tinggal> m_kepemilikan_tempat_tinggal;
        private List<m_tempat_tinggal_difabel> m_tempat_tinggal_difabel;

        // Lansia
        private List<m_struktur_kartu_keluarga> m_struktur_kartu_keluarga;
        private List<m_kondisi_tempat_tinggal> m_kondisi_tempat_tinggal;
        private List<m_tempat_tinggal_lansia> m_tempat_tinggal_lansia;
        private List<m_kemampuan_aktivitas> m_kemampuan_aktivitas;
        private List<m_kemampuan_aktivitas> m_kemampuan_aktivitas_instrumental;
        private List<m_masalah_yg_dialami_lansia> m_masalah_yg_dialami_lansia;
        private List<string> m_kebutuhan_lansia;

        // TPPO-PMIB
        private List<m_negara> m_negara;
        private List<m_hubungan_kepala_keluarga> m_hubungan_kepala_keluarga;
        private List<m_kondisi_rentan_tppo_pmib> m_kondisi_rentan_tppo_pmib;
        private List<m_eksploitasi_ketenagakerjaan_tppo_pmib> m_eksploitasi_ketenagakerjaan_tppo_pmib;
        private List<m_eksploitasi_penyiksaan_tppo_pmib> m_eksploitasi_penyiksaan_tppo_pmib;
        private List<m_eksploitasi_tindak_pidana_tppo_pmib> m_eksploitasi_tindak_pidana_tppo_pmib;
        private List<m_wirausaha> m_wirausaha;
        private List<m_bantuan_tppo_pmib> m_bantuan_tppo_pmib;
        private List<m_status_tppo_pmib> m_status_tppo_pmib;
    }
}
