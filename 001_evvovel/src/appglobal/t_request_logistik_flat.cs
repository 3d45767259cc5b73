/*
 * One logistics request of a disaster report: its order number, date, status text and the items it
 * requests.
 */
using System;
using System.Collections.Generic;

namespace appglobal
{
    public class t_request_logistik_flat
    {
        public int urutan_request_logistik { get; set; }
        public DateTime tanggal_request_logistik { get; set; }
        public string status_request_logistik { get; set; }
        public List<t_detil_request_logistik_flat> t_detil_request_logistik_flat_list { get; set; }
    }
}
