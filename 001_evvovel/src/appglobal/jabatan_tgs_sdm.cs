/*
 * Holds one jabatan_tgs_sdm record as auto-implemented virtual properties: two SK number/date/path
 * groups, a work period and unit, and creation and update audit fields.
 */
using System;

namespace appglobal
{
    public class jabatan_tgs_sdm
    {
        public virtual Guid id_sdm { get; set; }
        public virtual string kode_bkn { get; set; }

        public virtual string no_sk_awal { get; set; }
        public virtual DateTime tgl_sk_awal { get; set; }
        public virtual string path_sk_awal { get; set; }

        public virtual string no_sk { get; set; }
        public virtual DateTime tgl_sk { get; set; }
        public virtual string path_sk { get; set; }
        /// <summary>
        /// These dates are nullable, unlike the SK dates, so either end of the work period may be
        /// absent.
        /// </summary>
        public virtual DateTime? tgl_awal_kerja { get; set; }
        public virtual DateTime? tgl_akhir_kerja { get; set; }
        public virtual string unit_kerja { get; set; }

        public virtual DateTime created_at { get; set; }
        public virtual Guid created_by { get; set; }
        public virtual DateTime updated_at { get; set; }
        public virtual Guid updated_by { get; set; }
    }
}
