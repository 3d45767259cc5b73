using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace appglobal
{
    class DisplayDictionary
    {
        public static FontImageSource GetFaIcon(string icon, string color_hex = "#FFFFFF", int size = 20)
        {
            var color = Color.FromHex(color_hex);

            // FontFamily must name a registered font. Color.FromHex accepts #RGB, #RRGGBB or
            // #AARRGGBB.
            return new FontImageSource
            {
                FontFamily = "FontAwesome5Regular",
                Glyph = icon,
                Size = size,
                Color = color,
            };
        }
    }
}
