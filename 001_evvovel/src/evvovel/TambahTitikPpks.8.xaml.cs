using AppBdmV2.Mobile.Helper;
using evvovel.Model;
using evvovel.Service;
using evvovel.ViewModel.ppks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahTitikPpks : ContentPage
    {
    }
}
