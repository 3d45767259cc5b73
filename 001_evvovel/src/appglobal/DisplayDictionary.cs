/*
 * Builds a FontImageSource that draws the given glyph from the FontAwesome5Regular family, in a
 * hex colour and size that default to white and 20.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace appglobal
{
    class DisplayDictionary
    {
        public static FontImageSource GetFaIcon(string icon, string hexacolor = "#FFFFFF", int pixel = 20)
        {
            var color = Color.FromHex(hexacolor);

            return new FontImageSource
            {
                FontFamily = "FontAwesome5Regular",
                Glyph = icon,
                Size = pixel,
                Color = color,
            };
        }
    }
}
