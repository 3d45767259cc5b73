/*
 * A display row for one aid item: it loads images from stored file paths and computes the item's
 * total value for display.
 */
using Xamarin.Forms;
using System.Globalization;

namespace appglobal
{
    public class bantuan_ppks
    {
        public int urutan_bantuan {get;set;}
        public string path_image_bantuan { get; set; }
        /// <summary>
        /// FromFile runs on every read, so each access returns a new ImageSource.
        /// </summary>
        public ImageSource image_bantuan { get { return ImageSource.FromFile(path_image_bantuan); } }
        public string path_image_nota { get; set; }
        public ImageSource image_nota { get { return ImageSource.FromFile(path_image_nota); } }
        public string jenis_bantuan { get; set; }
        public long volume_bantuan {get;set;}
        public string satuan_bantuan {get;set;}
        public long nilai_satuan_bantuan {get;set;}
        /// <summary>
        /// Multiplies volume by unit value as longs and groups digits with id-ID separators, so
        /// volume 3 at 25000 gives 75000, shown as "75.000".
        /// </summary>
        public string nilai_bantuan_formatted { get { return (volume_bantuan * nilai_satuan_bantuan).ToString("n0", CultureInfo.GetCultureInfo("id-ID")); } }
        public string jenis_nilai_bantuan { get {return jenis_bantuan + "\n" + nilai_bantuan_formatted;} }
    }
}
