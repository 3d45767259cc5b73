/*
 * Defines a Xamarin.Forms page and a card template built in code for the items it lists. The
 * constructor loads the XAML, gives it a fixed binding context and hides the tab header.
 * LoadDataTemplate builds one Frame per item: its labels bind to the item's name, nik, title,
 * address, date and coordinate properties, and its three buttons bind their CommandParameter to
 * the item itself. Two fluent extensions, Bind and Invoke, set bindings and attach Clicked
 * handlers inline while returning the same view, so each control can be built in one expression.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Web.Services;
using System.Windows;
using biz.lorvalor.appglobal;
using Newtonsoft.Json;
using evvovel.scope.penerima;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataTitik : ContentPage
    {
        public DataTitik(flag_input_165 flaginput)
        {
            // InitializeComponent must run first, because it creates the XAML elements such as
            // tabheader that the next lines use.
            InitializeComponent();
            // XAML bindings on the path onlyview resolve against this anonymous object and read
            // false. Anonymous type properties are read-only and raise no change notification, so
            // the value stays fixed for the page's lifetime.
            BindingContext = new
            {
                onlyview= false,
            };
            // The header is hidden before the null check, so it is hidden on every path, including
            // when no flag object is passed.
            tabheader.IsVisible = false;

            if (flaginput == null)
            {
                // With a null flag object the constructor stops here, and the page keeps the
                // defaults set above.
                return;
            }
            
            if (!flaginput.Visible)
            tabheader.IsVisible = false;
        }


        private void backpage(object sender, EventArgs e)
        {
            // The returned Task is not awaited, so the handler returns before the modal dashboard
            // page has finished opening.
            Navigation.PushModalAsync(new NewNavigationPage(new _2_dashboard_norrofen()));
        }

        /// <summary>
        /// Each call returns a new DataTemplate. Its factory lambda runs once per displayed item
        /// and builds a fresh Frame, so every binding path below resolves against that item's
        /// BindingContext. The fixed HeightRequest of 225 sets the card height regardless of how
        /// much text the labels hold.
        /// </summary>
        DataTemplate LoadDataTemplate()
            => new DataTemplate(() => new Frame
            {
                HasShadow = true,
                BorderColor = Color.Gray,
                CornerRadius = 5,
                Margin = 10,
                Padding = 8,
                HeightRequest = 225.0,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = 0,
                    Padding = 0,
                    Children =
                    {
                        //line nama
                        new StackLayout
                        {
                            // The name block uses fixed font sizes: 18 for the name, and 16 for
                            // the nik and title lines below it.
                            Children =
                            {
                                new Label
                                {
                                    FontSize = 18,
                                    TextColor = Color.Black,
                                }
                                .Bind(Label.TextProperty, "NAMA_PENERIMA"),
                                new Label
                                {
                                    StyleId = "nik",
                                    FontSize = 16,
                                    TextColor = Color.DarkGray,
                                    VerticalTextAlignment = TextAlignment.End
                                }
                                .Bind(Label.TextProperty, "nik"),
                                new Label
                                {
                                    StyleId = "title",
                                    FontSize = 16,
                                    TextColor = Color.DarkGray,
                                    VerticalTextAlignment = TextAlignment.End
                                }
                                .Bind(Label.TextProperty, "title_pendataan_lengkap"),
                            }
                        },
                        new BoxView
                        {
                            Color=Color.Gray,
                            HeightRequest=1,
                            HorizontalOptions=LayoutOptions.Fill,
                        },

                        //line alamat
                        new StackLayout
                        {
                            Children =
                            {
                                //label alamat
                                new StackLayout
                                {
                                   
                                    Children=
                                    {
                                        new Label
                                         {
                                            // Device.GetNamedSize returns the platform's small
                                            // text size, so these three lines scale per platform,
                                            // unlike the fixed sizes in the name block.
                                            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                                            TextColor = Color.DarkGray,
                                        }
                                        .Bind(Label.TextProperty, "AlamatSatuLine"),
                                        new Label
                                         {
                                             FontSize=Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                                              TextColor = Color.DarkGray,
                                          }
                                        .Bind(Label.TextProperty, "tanggal_diproses_simple"),
                                        new Label
                                        {
                                            FontSize=Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                                              TextColor = Color.DarkGray,
                                       }
                                        .Bind(Label.TextProperty, "KoordinatSatuLine")
                                    }

                                 },
                                new FlexLayout
                                {
                                   
                                    Children=
                                    {
                                        new Button
                                        {
                                            // Each button binds CommandParameter to "." (the
                                            // card's whole item) and sets no Command. A Clicked
                                            // handler can therefore read the item from the sending
                                            // Button's CommandParameter to know which card was
                                            // tapped.
                                            Text="Cek Maps",
                                            Padding=10,
                                            HeightRequest=40,
                                            BackgroundColor=Color.FromRgb(59, 175, 218),
                                            TextColor=Color.White,
                                            Margin=5
                                        }
                                        .Bind(Button.CommandParameterProperty, ".")
                                        .Invoke(attr=>attr.Clicked+=ViewMaps),
                                        new Button
                                        {
                                             Text="Detail",
                                            Padding=10,
                                            HeightRequest=40,
                                            BackgroundColor=Color.FromRgb(59, 175, 218),
                                             TextColor=Color.White,
                                              Margin=5
                                        }
                                        .Bind(Button.CommandParameterProperty, ".")
                                        .Invoke(attr=>attr.Clicked+=ViewDetail),

                                        new Button
                                        {
                                             Text="Hapus",
                                            Padding=10,
                                            HeightRequest=40,
                                            BackgroundColor=Color.FromRgb(218,68,83),
                                             TextColor=Color.White,
                                              Margin=5
                                        }
                                    .Bind(Button.CommandParameterProperty, ".")
                                    .Invoke(attr=>attr.Clicked+=DeleteTitik)
                                    }
                                }
                            }
                        },

                    }
                },
            });
    }

    internal static class DataTitikTemplateExtensions
    {
        /// <summary>
        /// Invoke runs the action on the view and returns the same view. If the action is null, the
        /// ?. operator skips it and the view comes back unchanged. Because the template factory
        /// builds new buttons for each item, every button gets exactly one Clicked subscription.
        /// </summary>
        public static T Invoke<T>(this T view, Action<T> action)
        {
            action?.Invoke(view);
            return view;
        }

        /// <summary>
        /// The constraint to BindableObject makes SetBinding available. The path string is not
        /// checked here; it is resolved later against whatever BindingContext the view receives.
        /// </summary>
        public static T Bind<T>(this T view, BindableProperty property, string path) where T : BindableObject
        {
            view.SetBinding(property, path);
            // Returning the view typed as T, not as BindableObject, keeps chaining working. For
            // example, new Button{...}.Bind(...) is still a Button, so the following Invoke can
            // reach its Clicked event.
            return view;
        }
    }
}
