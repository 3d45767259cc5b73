/*
 * Read models for an assessment and the records under it. ppks_assessment_public_data owns a list
 * of individuals and a list of aid items, and each individual owns lists of anak, difabel and
 * lansia detail rows; each child type repeats its parent's Guid key. Stored fields are virtual
 * auto-properties, and the parent adds read-only properties that build titles, dates, short text,
 * counts and visibility flags on each read. Those derived properties need their source fields set
 * first: the strings and both lists must be non-null, or the getter throws a
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace appglobal
{
    public class ppks_assessment_public_data
    {
        public virtual System.Guid ppks_assessment_id { get;set; }
	    public virtual string nama_pemroses { get;set; }
	    public virtual System.DateTime tanggal_diproses { get;set; }
        public virtual string sikspadu_transaction_table { get; set; }
        public virtual System.Nullable<int> sikspadu_transaction_id { get; set; }
        public virtual string lokasi_foto_tempat_tinggal { get; set; }
        public virtual System.DateTime tanggal_foto_tempat_tinggal { get; set; }
        public virtual double latitude_tempat_tinggal { get; set; }
        public virtual double longitude_tempat_tinggal { get; set; }
        public virtual string orang_terdata_pertama { get; set; }
        public virtual string deskripsi_assessment { get; set; }
        public virtual string deskripsi_koordinasi { get; set; }
        public virtual string deskripsi_intervensi { get; set; }
        public virtual string deskripsi_bantuan { get; set; }
        public virtual string lokasi_foto_bantuan { get; set; }
        public virtual int pensurvey_menyatakan_miskin { get; set; }

        /// <summary>
        /// Upper-cases the table name before checking for "ASSESSMENT", so the match ignores case:
        /// "x" gives "ASSESSMENT X", while "assessment x" comes back as "ASSESSMENT X" without a
        /// second prefix.
        /// </summary>
        public virtual string judul_assessment { 
	        get {
                if (sikspadu_transaction_table.ToUpper().Contains("ASSESSMENT"))
		            return sikspadu_transaction_table.ToUpper();
	            else
		            return "ASSESSMENT " + sikspadu_transaction_table.ToUpper();
	        }
        }
        public virtual string tanggal_string { get {return tanggal_diproses.ToString("dd-MM-yyyy");} }
        public string KoordinatSatuLine { get {return string.Format("{0}, {1}", latitude_tempat_tinggal, longitude_tempat_tinggal);} }
        /// <summary>
        /// Math.Min caps the cut at the string's own length, so a 40-character description comes
        /// back whole and a 200-character one is cut to its first 150 characters.
        /// </summary>
        public string Deskripsi { get {return deskripsi_assessment.Substring(0, Math.Min(deskripsi_assessment.Length, 150)); } }
        public List<ppks_assessment_individu_public_data> ppks_assessment_individu_list {get;set;}
        /// <summary>
        /// Reads the list's Count directly, so ppks_assessment_individu_list must be assigned
        /// before this is read; jumlah_individu builds on it, so a count of 3 gives "3 anggota
        /// keluarga terdata".
        /// </summary>
        public int individu_count { get { return ppks_assessment_individu_list.Count; } }
        public string jumlah_individu { get { return individu_count.ToString()+" anggota keluarga terdata"; } }
        public List<ppks_bantuan_public_data> ppks_bantuan_list {get;set;}
        /// <summary>
        /// TambahBantuan and ViewBantuan are exact opposites on the list count: an empty list makes
        /// only TambahBantuan true, and one or more items make only ViewBantuan true.
        /// </summary>
        public bool TambahBantuan { get { return ppks_bantuan_list.Count == 0; } }
        public bool ViewBantuan { get { return ppks_bantuan_list.Count > 0; } }
        /// <summary>
        /// pensurvey_menyatakan_miskin sets at most one of the four flags: 0 or 1 give
        /// ButtonVisible, 2, 3 and 4 give the next three flags in order, and any other value leaves
        /// all four false.
        /// </summary>
        public bool ButtonVisible { get {return pensurvey_menyatakan_miskin == 1 || pensurvey_menyatakan_miskin == 0 ? true : false;} }
        public bool TidakDitemukanVisible { get {return pensurvey_menyatakan_miskin == 2 ? true : false;} }
        public bool MeninggalVisible { get {return pensurvey_menyatakan_miskin == 3 ? true : false;} }
        public bool MenolakSurveyVisible { get {return pensurvey_menyatakan_miskin == 4 ? true : false;} }
        /// <summary>
        /// Compares only against the empty string, so a null orang_terdata_pertama also makes this
        /// true.
        /// </summary>
        public bool OrangTerdataPertamaVisible { get {return orang_terdata_pertama != "" ? true : false;} }
    }
    /// <summary>
    /// One person in an assessment, linked back by ppks_assessment_id; the three child lists hold
    /// detail rows keyed by this record's ppks_assessment_individu_id and stay null until assigned.
    /// </summary>
    public class ppks_assessment_individu_public_data
    {
        public virtual System.Guid ppks_assessment_individu_id { get; set; }
	    public virtual System.Guid ppks_assessment_id { get; set; }
	    /// <summary>
	    /// Nullable, so an individual can be stored without an idsemesta value.
	    /// </summary>
	    public virtual System.Nullable<System.Guid> idsemesta { get; set; }
	    public virtual string nik { get; set; }
	    public virtual string no_kk { get; set; }
	    public virtual string nama { get; set; }
	    public virtual string pekerjaan_utama { get; set; }
	    public virtual string alamat_ktp { get; set; }
	    public virtual string tmp_lahir { get; set; }
        public virtual System.DateTime tgl_lahir { get; set; }
	    public virtual string jenis_kelamin { get; set; }
	    public virtual string status_perkawinan { get; set; }
	    public virtual string nama_gadis_ibu_kandung { get; set; }
	    public virtual string id_wilayah { get; set; }
	    public virtual string lokasi_foto_individu { get; set; }
        public virtual System.DateTime tanggal_foto_individu { get; set; }
        public virtual double latitude_foto_individu { get; set; }
        public virtual double longitude_foto_individu { get; set; }
	    public virtual string list_jenis_ppks { get; set; }
	    public virtual int id_disabilitas { get; set; }
	    public virtual int flag_dtks { get; set; }
	    public virtual string pekerjaan_sekarang { get; set; }
	    public virtual string alamat_sekarang { get; set; }
        public virtual bool allow_edit { get; set; }
        public string KoordinatSatuLine { get { return string.Format("{0}, {1}", latitude_foto_individu, longitude_foto_individu); } }
        public List<ppks_assessment_anak_public_data> ppks_assessment_anak_list {get;set;}
        public List<ppks_assessment_difabel_public_data> ppks_assessment_difabel_list {get;set;}
        public List<ppks_assessment_lansia_public_data> ppks_assessment_lansia_list {get;set;}
    }
    /// <summary>
    /// A detail row joined to its individual by ppks_assessment_individu_id; fields named list_ are
    /// single strings here, not collections.
    /// </summary>
    public class ppks_assessment_anak_public_data
    {
        public virtual System.Guid ppks_assessment_individu_id { get; set; }
	    public virtual string tingkat_pendidikan_anak { get; set; }
	    public virtual string nama_ayah { get; set; }
	    public virtual string nik_ayah { get; set; }
	    public virtual string nama_ibu { get; set; }
	    public virtual string nik_ibu { get; set; }
	    public virtual string status_orang_tua { get; set; }
	    public virtual string kepemilikan_akta_kelahiran { get; set; }
	    public virtual string bantuan_yang_pernah_diterima { get; set; }
	    public virtual string tempat_tinggal_anak { get; set; }
	    public virtual string list_kebutuhan_anak { get; set; }
	    public virtual string rekomendasi { get; set; }
	    public virtual string kategori_lokasi_han { get; set; }
	    public virtual string nik_wali { get; set; }
	    public virtual string nama_wali { get; set; }
    }
    /// <summary>
    /// Keyed by the individual's Guid, like the anak and lansia rows.
    /// </summary>
    public class ppks_assessment_difabel_public_data
    {
        public virtual System.Guid ppks_assessment_individu_id { get; set; }
	    public virtual string kepemilikan_tempat_tinggal_difabel { get; set; }
	    public virtual string tempat_tinggal_difabel { get; set; }
    }
    public class ppks_assessment_lansia_public_data
    {
        public virtual System.Guid ppks_assessment_individu_id { get; set; }
	    public virtual string bantuan_yang_pernah_diterima { get; set; }
	    public virtual string struktur_kartu_keluarga { get; set; }
	    public virtual string nama_ibu { get; set; }
	    public virtual string kepemilikan_tempat_tinggal_lansia { get; set; }
	    public virtual string kondisi_tempat_tinggal_lansia { get; set; }
	    public virtual string tempat_tinggal_lansia { get; set; }
	    public virtual string keterangan_tempat_tinggal_lansia { get; set; }
	    public virtual string kemampuan_aktifitas_sehari_hari { get; set; }
	    public virtual string kemampuan_aktifitas_instrumental_sehari_hari { get; set; }
	    public virtual string minat_bakat_keterampilan_lansia { get; set; }
	    public virtual string masalah_utama_yang_dialami_lansia { get; set; }
	    public virtual string list_kebutuhan_lansia { get; set; }
    }
    /// <summary>
    /// One aid item linked by ppks_assessment_id. Its photo date and coordinates are nullable, so
    /// an item can be stored without a photo position, while nilai_bantuan always holds a value.
    /// </summary>
    public class ppks_bantuan_public_data
    {
        public virtual System.Guid ppks_bantuan_id { get; set; }
	    public virtual System.Guid ppks_assessment_id { get; set; }
	    public virtual string jenis_bantuan { get; set; }
	    public virtual long nilai_bantuan { get; set; }
	    public virtual string lokasi_foto_bantuan { get; set; }
	    public virtual System.Nullable<System.DateTime> tanggal_foto_bantuan { get; set; }
	    public virtual System.Nullable<double> latitude_foto_bantuan { get; set; }
	    public virtual System.Nullable<double> longitude_foto_bantuan { get; set; }
    }
}
