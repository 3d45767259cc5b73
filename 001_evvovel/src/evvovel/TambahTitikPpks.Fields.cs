/*
 * Holds the page's shared state: three flags that steer navigation and gate handlers, and the
 * option lists behind the pickers and dropdowns. The lists are grouped by form: identity, PPKS
 * type, child, disability and elderly, and TPPO-PMIB. Handlers such as JenisPpksChange and
 * NextJenisPpks read these lists to turn a picker's selected positions back into names, and then
 * into ids from DataFeeder.
 */
using System.Collections.Generic;
using Xamarin.Forms;

using appglobal;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
    {
        // Set by PilihPenugasan and CheckNIK; decides where BackDiri/BackKuesioner return and
        // whether NextDiri skips the Capil check. Sent as flag_dtks on save.
        private bool dtks_existing;
        // Set true at the end of InitDisplayData; JenisPpksChange and StatusOrangTuaCek act only
        // while it is true.
        private bool init_done;
        // Only read: while true the address pickers do not reload their lists.
        private bool pre_filled;

        // Identity form
        private List<m_propinsi> m_propinsi;
        private List<m_kab> m_kab;
        private List<m_kecamatan> m_kecamatan;
        private List<m_kelurahan> m_kelurahan;
        private List<m_jenis_kelamin> m_jenis_kelamin;
        private List<m_status_perkawinan> m_status_perkawinan;
        private List<master_pekerjaan_utama> master_pekerjaan_utama;
        private List<master_pekerjaan_utama> master_pekerjaan_utama_sekarang;
        private List<master_pekerjaan_utama> master_pekerjaan_utama_wali;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama_sekarang;
        private List<master_pekerjaan_utama> filtered_master_pekerjaan_utama_wali;
        private List<m_sudah_disurvey> m_sudah_disurvey;

        // PPKS type selection (names only; the index maps back to DataFeeder's list)
        private List<string> m_jenis_ppks;
        /// <summary>
        /// The order of m_jenis_ppks and m_sub_jenis_ppks must match the picker items, because each
        /// SelectedIndices value is used directly as a position in these lists before the name
        /// lookup in DataFeeder. If the two orders differ, the wrong ids are collected, and the
        /// type 7, 9 and sub-type 13 rules then show the wrong fields.
        /// </summary>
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
        /// <summary>
        /// NextDokumentasiAnak rejects the form when SearchLksAnakTextBox has text and this list is
        /// empty. With an empty search box, its contents are not checked.
        /// </summary>
        private List<lembaga_simple> filtered_m_lks_anak;
        private List<string> m_kebutuhan_anak;
        private List<m_hubungan_wali> m_hubungan_wali;

        // Difabel and Lansia
        private List<m_kepemilikan_tempat_tinggal> m_kepemilikan_tempat_tinggal;
        private List<m_tempat_tinggal_difabel> m_tempat_tinggal_difabel;
        private List<m_struktur_kartu_keluarga> m_struktur_kartu_keluarga;
        private List<m_kondisi_tempat_tinggal> m_kondisi_tempat_tinggal;
        private List<m_tempat_tinggal_lansia> m_tempat_tinggal_lansia;
        private List<m_kemampuan_aktivitas> m_kemampuan_aktivitas;
        private List<m_kemampuan_aktivitas> m_kemampuan_aktivitas_instrumental;
        private List<m_masalah_yg_dialami_lansia> list_masalah_yg_dialami_lansia;
        private List<string> m_masalah_yg_dialami_lansia;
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
    }
}
