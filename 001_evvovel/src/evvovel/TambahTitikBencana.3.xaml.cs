using Xamarin.Forms;

namespace evvovel
{
    public partial class TambahTitikBencana : ContentPage
    {
    }
}
