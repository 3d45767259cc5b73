/*
 * Declares a routing effect that Xamarin.Forms resolves to a platform effect by its name.
 */
using appglobal;
using evvovel.classes.notification;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: ExportEffect(typeof(NoKeyboardEffect), "NoKeyboardEffect")]

public class NoKeyboardEffect : RoutingEffect
{
    public NoKeyboardEffect() : base("ControlSamples.Effects.NoKeyboardEffect")
    {
    }
}
