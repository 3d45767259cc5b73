/*
 * One requested logistics item: its quantity, its unit name and its item name.
 */
namespace appglobal
{
    public class t_detil_request_logistik_flat
    {
        public int jumlah_request { get; set; }
        public string nama_satuan_logistik { get; set; }
        public string nama_logistik { get; set; }
    }
}
