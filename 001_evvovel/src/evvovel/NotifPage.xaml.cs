/*
 * A Xamarin.Forms page, compiled from its XAML, that shows a title and message in two labels and
 * calls appglobal.SessionHandler.TemperedChecking each time it appears.
 */
#pragma warning disable 1591

namespace evvovel {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class NotifPage : global::Xamarin.Forms.ContentPage {
        
        private string title;
        
        private string message;
        
        public NotifPage() {
            this.InitializeComponent();
        }
        
        public NotifPage(string title, string message) {
            // InitializeComponent must run first, since it creates TitleLabel and MessageLabel
            // before they are assigned below.
            this.InitializeComponent();
            this.title = title;
            this.message = message;
            this.TitleLabel.Text = this.title;
            this.MessageLabel.Text = this.message;
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            appglobal.SessionHandler.TemperedChecking();
        }
    }
}

#pragma warning restore 1591
