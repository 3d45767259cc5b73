/*
 * prelist_survey holds one listed person and builds display text, colours and button visibility
 * from its fields on each read; m_sudah_disurvey pairs a label with an int status value.
 */
namespace appglobal
{
    public class prelist_survey
    {
        public string nama {get;set;}
        /// <summary>
        /// Appends " (*)" when prioritas is 1, then appends " [AYAH,IBU]" in upper case if either
        /// parent name is non-empty, with null treated as empty. For example, nama X, prioritas 1,
        /// nama_ayah "y" and a null mother name give "X (*) [Y,]".
        /// </summary>
        public string nama_prioritas { get { return nama + (prioritas == 1 ? " (*)" : "") + (((string.IsNullOrEmpty(nama_ayah) ? "" : nama_ayah) + (string.IsNullOrEmpty(nama_gadis_ibu_kandung) ? "" : nama_gadis_ibu_kandung)).Length > 0 ? " [" + (string.IsNullOrEmpty(nama_ayah) ? "" : nama_ayah).ToUpper() + "," + (string.IsNullOrEmpty(nama_gadis_ibu_kandung) ? "" : nama_gadis_ibu_kandung).ToUpper() + "]" : ""); } }
        public string nik {get;set;}
        public string no_kk {get;set;}
        public string kec_name {get;set;}
        public string kel_name {get;set;}
        public string alamat {get;set;}
        public string rw {get;set;}
        public string rt {get;set;}
        public string alamat_lengkap { get { return string.Format("Kec. {0}, Kel./Desa {1}, {2}, RW {3}, RT {4}", kec_name, kel_name, alamat, rw, rt); } }
        public int sudah_disurvey {get;set;}
        public int prioritas {get;set;}
        public bool is_tombol_survey_visible { get { return sudah_disurvey == 0;} }
        /// <summary>
        /// sudah_disurvey values 0 to 4 each get their own colour and their own status_survey text;
        /// any other value falls through to LightGray here and to an empty status below.
        /// </summary>
        public string background_color { get { return sudah_disurvey == 0 ? "Transparent" : sudah_disurvey == 1 ? "LightBlue" : sudah_disurvey == 2 ? "LightYellow" : sudah_disurvey == 3 ? "LightPink" : sudah_disurvey == 4 ? "#FD8E6D" : "LightGray"; } }
        public string status_survey { get { return sudah_disurvey == 0 ? "Belum Disurvey" : sudah_disurvey == 1 ? "Sudah Disurvey" : sudah_disurvey == 2 ? "Dinyatakan Tidak Ditemukan" : sudah_disurvey == 3 ? "Dinyatakan Meninggal" : sudah_disurvey == 4 ? "Menolak Survey" : ""; } }
        public bool is_tombol_update_survey_visible { get { return sudah_disurvey == 2;} }
        public string nama_ayah {get;set;}
        public string nama_gadis_ibu_kandung {get;set;}
    }
    public class m_sudah_disurvey
    {
        public string string_sudah_disurvey { get; set; }
        public int value_sudah_disurvey { get; set; }
    }
}
