/*
 * ImageButton trigger action that flips HidePassword on each invoke and swaps the button icon to
 * match. It raises PropertyChanged so bindings can follow the new state.
 */
using Xamarin.Forms;
using System.ComponentModel;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.CommunityToolkit.Helpers;

namespace appglobal
{
    public class ShowPasswordTriggerAction : TriggerAction<ImageButton>, INotifyPropertyChanged
    {
        public ImageSource ShowIcon { get; set; }
        public ImageSource HideIcon { get; set; }

        private bool _hidePassword = true;

        public bool HidePassword
        {
            get => _hidePassword;
            set
            {
                // Raises the event only on a real change.
                if (_hidePassword != value)
                {
                    _hidePassword = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HidePassword)));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;


        protected override void Invoke(ImageButton sender)
        {
            // The icon is chosen from the state before the flip: while hidden, ShowIcon is set,
            // then HidePassword becomes false.
            sender.Source = HidePassword ? ShowIcon : HideIcon;

            HidePassword = !HidePassword;
        }
    }
}
