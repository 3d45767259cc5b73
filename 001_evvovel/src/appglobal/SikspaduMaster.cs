/*
 * Plain data types with public auto-properties, most of them virtual so that a runtime-generated
 * subclass can override them. pskb_bencana_extended sits at the centre and is joined to the others
 * by key. Its Guid pskb_bencana_id is repeated in pskb_bencana_detil, map_jenis_bencana and
 * pskb_foto_bencana, and map_jenis_bencana also carries the int key type of pskb_jenis_bencana. A
 * few read-only properties build display strings from stored fields on every read; they are not
 * virtual and keep no state of their own.
 */
using System;
using System.Collections.Generic;

namespace appglobal
{
	/// <summary>
	/// The audit columns are non-nullable, so an unset created_at or updated_at reads as
	/// DateTime.MinValue rather than null.
	/// </summary>
	public class t_master_jenjang_pendidikan
	{
		public virtual int id_jenjang_pendidikan {get;set;}
		public virtual string jenjang_pendidikan {get;set;}
		public virtual System.DateTime created_at {get;set;}
		public virtual System.Guid created_by {get;set;}
		public virtual System.DateTime updated_at {get;set;}
		public virtual System.Guid updated_by {get;set;}
	}

	/// <summary>
	/// m_propinsi, m_kab, m_kecamatan and m_kelurahan share one shape, a string id and a name, so
	/// their ids are held as text rather than numbers.
	/// </summary>
	public class m_propinsi
	{
		public virtual string id {get;set;}
		public virtual string nama {get;set;}
	}
	public class m_kab
	{
		public virtual string id {get;set;}
		public virtual string nama {get;set;}
	}
	public class m_kecamatan
	{
		public virtual string id {get;set;}
		public virtual string nama {get;set;}
	}
	public class m_kelurahan
	{
		public virtual string id {get;set;}
		public virtual string nama {get;set;}
	}
	public class pskb_jenis_bencana
	{
		public virtual int pskb_jenis_bencana_id {get;set;}
		public virtual string jenis_bencana {get;set;}
		public virtual string kategori_jenis_bencana {get;set;}
	}
	/// <summary>
	/// One record with its child collections; the collections stay null until something assigns
	/// them, and nothing in this type fills them.
	/// </summary>
	public class pskb_bencana_extended
	{
		public virtual System.Guid pskb_bencana_id {get;set;}
		public virtual string nama_pemroses {get;set;}
		public virtual string nama_bencana {get;set;}
		public virtual System.DateTime tanggal_diproses {get;set;}
		public virtual string nama_pengupdate {get;set;}
		/// <summary>
		/// Only tanggal_diupdate and sikspadu_transaction_id are nullable, so a record can exist
		/// with no update time and no linked transaction id.
		/// </summary>
		public virtual System.Nullable<System.DateTime> tanggal_diupdate {get;set;}
		public virtual string sikspadu_transaction_table {get;set;}
		public virtual System.Nullable<int> sikspadu_transaction_id {get;set;}
		public virtual string jenis_laporan_bencana {get;set;}
		public virtual string kronologis_kejadian_bencana {get;set;}
		/// <summary>
		/// A single string kept apart from the map_jenis_bencana collection; nothing here keeps the
		/// two in step.
		/// </summary>
		public virtual string list_jenis_bencana {get;set;}
		public virtual DateTime waktu_kejadian_bencana {get;set;}
		public virtual string dampak_bencana {get;set;}
		public virtual int jumlah_korban_terdampak {get;set;}
		public virtual double latitude_bencana {get;set;}
		public virtual double longitude_bencana {get;set;}
		public virtual double elevasi_bencana {get;set;}
		public virtual string skala_bencana {get;set;}
		public virtual string id_wilayah {get;set;}
		public virtual string lokasi_bencana {get;set;}
		public virtual int validitas_bencana {get;set;}
		public virtual IList<pskb_bencana_detil> pskb_bencana_detil {get;set;}
		public virtual IList<map_jenis_bencana> map_jenis_bencana {get;set;}
		public virtual List<pskb_foto_bencana> pskb_foto_bencana {get;set;}
		public virtual bool StatusRealisasi {get;set;}
		/// <summary>
		/// Formats as day-month-year with two-digit day and month, four-digit year and literal
		/// hyphens, so the culture's date separator is not used.
		/// </summary>
		public string TanggalLaporan {get {return waktu_kejadian_bencana.ToString("dd-MM-yyyy");} }
		/// <summary>
		/// A null skala_bencana formats as empty, which leaves only the prefix and a trailing
		/// space.
		/// </summary>
		public string SkalaBencana {get {return string.Format("Skala {0}", skala_bencana); } }
		/// <summary>
		/// Latitude then longitude, joined by a comma and a space; each double uses the current
		/// culture's number format.
		/// </summary>
		public string KoordinatSatuLine {get {return string.Format("{0}, {1}", latitude_bencana, longitude_bencana); } }
		public string Korban {get {return string.Format("{0} korban terdampak", jumlah_korban_terdampak); } }
	}
	public class pskb_bencana_detil
	{
		public virtual System.Guid pskb_bencana_id {get;set;}
		public virtual int jumlah_korban_meninggal {get;set;}
		public virtual int jumlah_korban_luka_luka {get;set;}
		public virtual int jumlah_korban_anak_anak {get;set;}
		public virtual int jumlah_korban_dewasa {get;set;}
		public virtual int jumlah_korban_lansia {get;set;}
		public virtual int jumlah_korban_disabilitas {get;set;}
		public virtual int jumlah_rumah_rusak_ringan {get;set;}
		public virtual int jumlah_rumah_rusak_sedang {get;set;}
		public virtual int jumlah_rumah_rusak_berat {get;set;}
		public virtual string kebutuhan_dasar_sudah_disalurkan {get;set;}
		public virtual string upaya_penanganan {get;set;}
		public virtual string lokasi_pengungsian {get;set;}
		public virtual string kebutuhan_dasar_diperlukan {get;set;}
		public virtual string data_korban_bnba {get;set;}
	}
	/// <summary>
	/// A link row that pairs one pskb_bencana_extended key with one pskb_jenis_bencana key, so
	/// several rows give one record several types.
	/// </summary>
	public class map_jenis_bencana
	{
		public virtual System.Guid pskb_bencana_id {get;set;}
		public virtual int pskb_jenis_bencana_id {get;set;}
	}
	public class pskb_foto_bencana
	{
		public virtual System.Guid pskb_foto_bencana_id {get;set;}
		public virtual System.Guid pskb_bencana_id {get;set;}
		public virtual string lokasi_foto_bencana {get;set;}
	}
	public class mobile_notification
	{
		public virtual System.Guid mobile_notification_id {get;set;}
		public virtual string user_name {get;set;}
		public virtual string notification_title {get;set;}
		public virtual string notification_content {get;set;}
		public virtual string jenis_tindak_lanjut {get;set;}
		public virtual int id_tindak_lanjut {get;set;}
		public virtual int notification_status {get;set;}
		public virtual System.DateTime created_at {get;set;}
	}
}
