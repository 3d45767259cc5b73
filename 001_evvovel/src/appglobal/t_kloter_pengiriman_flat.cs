using System;

namespace appglobal
{
    /// <summary>
    /// One shipment batch of logistics.
    /// </summary>
    public class t_kloter_pengiriman_flat
    {
        public DateTime tanggal_approval_perencanaan_logistik { get; set; }
    }
}
