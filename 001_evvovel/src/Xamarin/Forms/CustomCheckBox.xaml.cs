/*
 * Plain data holder pairing an item's position and text with its checked state.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public class CheckedItem
    {
        public int Position { set; get; }
        public bool IsChecked { set; get; }
        public string Text { set; get; }
    }
}
