/*
 * Holds one pendidikan_sdm record as virtual properties. Only the jenjang id and tgl_lulus are
 * nullable, so those two may be missing while the audit fields always hold values.
 */
using System;

namespace appglobal
{
    public class pendidikan_sdm
    {
        public virtual Guid id_sdm { get; set; }
        public virtual int? id_jenjang_pendidikan { get; set; }
        public virtual string kode_bkn { get; set; }
        public virtual string nm_jenj_didik { get; set; }
        public virtual string no_ijazah { get; set; }
        public virtual string nm_lemb { get; set; }
        public virtual DateTime? tgl_lulus { get; set; }
        public virtual DateTime created_at { get; set; }
        public virtual Guid created_by { get; set; }
        public virtual DateTime updated_at { get; set; }
        public virtual Guid updated_by { get; set; }

    }
}
