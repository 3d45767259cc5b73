/*
 * A content page that hands a result of type T to its subscribers when it disappears.
 * OnDisappearing raises PageDisappearing with _navigationResut, then removes every handler. Each
 * subscription therefore fires once and must be added again for the next disappearance.
 */
using System;
using Xamarin.Forms;

namespace Xamarin.Forms
{
    public class BasePage<T> : ContentPage
    {
        protected T _navigationResut;

        public event Action<T> PageDisappearing;

        public BasePage() : base()
        {

        }

        protected override void OnDisappearing()
        {
            PageDisappearing?.Invoke(_navigationResut);

            if (PageDisappearing != null)
            {
                var handler = PageDisappearing.GetInvocationList();
                foreach (var item in handler)
                {
                    PageDisappearing -= item as Action<T>;
                }
            }
            
            base.OnDisappearing();
        }
    }
}
