/*
 * Exposes a stored photo path as an ImageSource, and defines a Button whose corner radius starts
 * at 6.
 */
using Xamarin.Forms;

namespace appglobal
{
    public class foto_bencana_pskb
    {
        public string path_image_bencana { get; set; }
        public ImageSource image_bencana { get { return ImageSource.FromFile(path_image_bencana); } }
    }

	public class RoundedButton : Button
	{
		public RoundedButton()
		{
			this.CornerRadius = 6;
		}
	}

}
