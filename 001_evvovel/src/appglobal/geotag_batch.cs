/*
 * Describes one batch by code, type and title, with int flags for survey, display and prelist and
 * a string flag for the questionnaire.
 */
namespace appglobal
{
    public class geotag_batch
    {
        public virtual string kode_batch { get; set; }
        public int geotag_batch_type_id { get; set; }
        public virtual string title { get; set; }
        public virtual string jenis_layer { get; set; }
        public virtual string is_ada_kuesioner { get; set; }
        public virtual int is_survey_active { get; set; }
        public virtual int is_display_active { get; set; }
        public virtual int is_prelist { get; set; }
    }
}
