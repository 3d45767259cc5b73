using System;
using System.Collections.Generic;

namespace appglobal
{
    /// <summary>
    /// A disaster report with the logistics requests made for it.
    /// </summary>
    public class t_laporan_bencana_flat
    {
        public DateTime tanggal_laporan_bencana { get; set; }
        public List<t_request_logistik_flat> t_request_logistik_flat_list { get; set; }
    }
}
