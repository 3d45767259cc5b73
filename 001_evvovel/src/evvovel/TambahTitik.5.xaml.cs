/*
 * Lets a surveyor set a geotag status on a prelist entry, either on the server or, when offline,
 * in the local database. CreatePrelistItemTemplate builds each list card with four buttons, wired
 * through CreatePrelistButton to SurveyPrelist, SurveyPrelistMenolakDisurvey,
 * SurveyPrelistTidakDitemukan and SurveyPrelistMeninggal. Each of those only opens a YesNoDialog
 * that carries the tapped landmark and, in Setting, the name of its matching Triggered method.
 * Each Triggered method reads credentials from the JSON config file and posts them with the
 * landmark id and a fixed status2 code (2, 3, 4 or 5). When it decides there is no connection, it
 * stores the same code through ILocalDB instead.
 */
using appglobal;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FontAwesome;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.CommunityToolkit.UI.Views;
using evvovel;
using Rg.Plugins.Popup.Popups;
using Plugin.FirebasePushNotification.Abstractions;
using Rg.Plugins.Popup.Services;
using Plugin.BreachDetector;
namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TambahTitik : ContentPage
    {

        /// <summary>
        /// Confirmation step for the "Tidak Ditemukan" button. Nothing is sent or stored here; only
        /// the dialog is shown, with the tapped landmark attached to it.
        /// </summary>
        private void SurveyPrelistTidakDitemukan(object sender,EventArgs arg)
        {
            // The sender is a Button built by CreatePrelistButton, whose CommandParameter is bound
            // to the whole list item. The as-cast gives null if that item is not a landmark, and
            // the later read of its id would then throw.
            var button = sender as Button;
            var todo = button.CommandParameter as landmark;
            var standardAlert = new appglobal.YesNoDialog();
            standardAlert.Message = "Apakah Anda yakin?";
            // Setting holds the exact name of SurveyPrelistTidakDitemukanTriggered, so keep the
            // string and the method name in step when renaming either.
            standardAlert.Setting = "SurveyPrelistTidakDitemukanTriggered";
            standardAlert.landmark = todo;
            // The push is not awaited, so this handler returns as soon as the popup is queued.
            PopupNavigation.Instance.PushAsync(standardAlert);

        }
        /// <summary>
        /// Sends status2 "3" for the landmark. It reads the config, decides whether to go online,
        /// and then either posts to the server or writes the status locally. The other three
        /// Triggered methods repeat these steps with a different code.
        /// </summary>
        private async void SurveyPrelistTidakDitemukanTriggered(object sender, landmark landmark)
        {

            // Starts false, so when is_local is true no connectivity check runs and the local
            // store is used. Example: is_local is "True", bool.Parse gives true, the check is
            // skipped, the flag stays false, and AddGeotagStatus(landmark.id, "3", ...) runs.
            bool isThereAnyInternet = false;
            // The config file is read synchronously on every confirmation and parsed again for
            // each key. If a key is missing, the indexer returns null and ToString throws before
            // any request is built.
            string readText = File.ReadAllText(configurasi.fileConfig);
            string deviceid = JObject.Parse(readText)["deviceid"].ToString();
            string pin_login = JObject.Parse(readText)["pin_login"].ToString();
            string username = JObject.Parse(readText)["username"].ToString();
            string imei = JObject.Parse(readText)["imei"].ToString();
            string api = JObject.Parse(readText)["api"].ToString();

            // bool.Parse accepts "True" or "False" without regard to case, and that is exactly
            // what a JSON boolean token's ToString produces.
            if (bool.Parse(JObject.Parse(readText)["is_local"].ToString()) == false)
            {
                isThereAnyInternet = Online.IsThereAnyWorkingInterNetLink();
            }

            // No separator is inserted, so the api value is used exactly as stored, with the
            // endpoint path appended directly to it.
            string completeUrl = api + "mobile/set-status-geotag";
            int progress = ((App.MasterPage)(Application.Current.MainPage)).pages.progresspb;

            if (isThereAnyInternet == true)
            {

                // Sent as form-urlencoded fields: the four credential values from the config,
                // status1 from App.ceksaja, the fixed status2 code, the landmark id and
                // App.namaProject.
                var data = new[]
                 {
                    new KeyValuePair<string, string>("pin_login",pin_login),
                    new KeyValuePair<string, string>("deviceid",deviceid),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("imei", imei),
                    new KeyValuePair<string, string>("status1",App.ceksaja),
                    new KeyValuePair<string, string>("status2","3"),
                    new KeyValuePair<string, string>("id",landmark.id),
                    new KeyValuePair<string, string>("project",App.namaProject)


                };

                var httpContent = new FormUrlEncodedContent(data);
                // A new CookieHttpClient is created for every status change.
                var client = new CookieHttpClient();
                // The post is awaited, so the calling thread is not blocked. A network failure is
                // caught here and reported to the user.
                HttpResponseMessage response;
                try
                {
                    response = await client.PostAsync(completeUrl, httpContent);
                    var message = await response.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    await DisplayAlert("Info", "Gagal terhubung ke server", "OK");
                    return;
                }

                // Success is judged only by a 2xx status code; the body read into message plays no
                // part. On success the current Shell content is cast to MasterPageDetail and
                // ToggleMenuZoom is called, and that cast throws if the displayed page is of
                // another type.
                if (response.IsSuccessStatusCode == true)
                {
                    ((MasterPageDetail)(((AppShell)Shell.Current).opsiTukBarompah.CurrentItem.CurrentItem.CurrentItem)).ToggleMenuZoom();
                }
                else
                {
                    // A rejected request shows a message and records nothing locally, unlike the
                    // offline path.
                    DisplayAlert("Info", "akses ditolak", "OK");
                }
            }
            else if (!File.Exists(appglobal.config.fileDb) || isThereAnyInternet == false)
            {

                // Reached only when isThereAnyInternet is false, which also makes the else-if
                // condition true whatever the fileDb check returns.
                DependencyService.Get<ILocalDB>().AddGeotagStatus(landmark.id, "3", "", false);



                // Tells the user that the status was kept on the device rather than sent.
                DisplayAlert("Info", "Penambahan Status di perangkat", "OK");


            }
        }

        /// <summary>
        /// Same confirmation pattern as SurveyPrelistTidakDitemukan, for the "Menolak Survey"
        /// button. Its Setting names SurveyPrelistMenolakDisurveyTriggered.
        /// </summary>
        public void SurveyPrelistMenolakDisurvey(object sender, EventArgs arg)
        {
            var button = sender as Button;
            var todo = button.CommandParameter as landmark;
            var standardAlert = new appglobal.YesNoDialog();
            standardAlert.Message = "Apakah Anda yakin?";
            standardAlert.Setting = "SurveyPrelistMenolakDisurveyTriggered";
            standardAlert.landmark = todo;
            PopupNavigation.Instance.PushAsync(standardAlert);

        }
        /// <summary>
        /// Same flow as SurveyPrelistTidakDitemukanTriggered but with status2 "4". The server post
        /// and the local record both use that code.
        /// </summary>
        private async void SurveyPrelistMenolakDisurveyTriggered(object sender,landmark todo)
        {

            bool isThereAnyInternet = false;
            string readText = File.ReadAllText(configurasi.fileConfig);
            string deviceid = JObject.Parse(readText)["deviceid"].ToString();
            string pin_login = JObject.Parse(readText)["pin_login"].ToString();
            string username = JObject.Parse(readText)["username"].ToString();
            string imei = JObject.Parse(readText)["imei"].ToString();
            string api = JObject.Parse(readText)["api"].ToString();

            if (bool.Parse(JObject.Parse(readText)["is_local"].ToString()) == false)
            {
                isThereAnyInternet = Online.IsThereAnyWorkingInterNetLink();
            }
            string completeUrl = api + "mobile/set-status-geotag";
            int progress = ((App.MasterPage)(Application.Current.MainPage)).pages.progresspb;

            if (isThereAnyInternet == true)
            {

                var data = new[]
                 {
                    new KeyValuePair<string, string>("pin_login",pin_login),
                    new KeyValuePair<string, string>("deviceid",deviceid),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("imei", imei),
                    new KeyValuePair<string, string>("status1",App.ceksaja),
                    new KeyValuePair<string, string>("status2","4"),
                    new KeyValuePair<string, string>("id",todo.id),
                    new KeyValuePair<string, string>("project",App.namaProject)


                };

                var httpContent = new FormUrlEncodedContent(data);
                var client = new CookieHttpClient();
                // The post is awaited, so the calling thread is not blocked. A network failure is
                // caught here and reported to the user.
                HttpResponseMessage response;
                try
                {
                    response = await client.PostAsync(completeUrl, httpContent);
                    var message = await response.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    await DisplayAlert("Info", "Gagal terhubung ke server", "OK");
                    return;
                }

                if (response.IsSuccessStatusCode == true)
                {
                    ((MasterPageDetail)(((AppShell)Shell.Current).opsiTukBarompah.CurrentItem.CurrentItem.CurrentItem)).ToggleMenuZoom();
                }
                else
                {
                    DisplayAlert("Info", "akses ditolak", "OK");
                }
            }
            else if (!File.Exists(appglobal.config.fileDb) || isThereAnyInternet == false)
            {

                // The offline record stores the same "4" as the post would, so either path leaves
                // one code for this button.
                DependencyService.Get<ILocalDB>().AddGeotagStatus(todo.id, "4", "", false);



                DisplayAlert("Info", "Penambahan Status di perangkat ", "OK");


            }
        }

        /// <summary>
        /// Confirmation for the "Meninggal" button. Its Setting points to
        /// SurveyPrelistMeninggalTriggered and the dialog carries the tapped landmark.
        /// </summary>
        public void SurveyPrelistMeninggal(object sender,EventArgs arg)
        {


            var button = sender as Button;
            var todo = button.CommandParameter as landmark;
            var standardAlert = new appglobal.YesNoDialog();
            standardAlert.Message = "Apakah Anda yakin?";
            standardAlert.Setting = "SurveyPrelistMeninggalTriggered";
            standardAlert.landmark = todo;
            PopupNavigation.Instance.PushAsync(standardAlert);

        }

        /// <summary>
        /// Same steps as the other Triggered methods, with status2 "5" for both the post and the
        /// local record.
        /// </summary>
        private async void SurveyPrelistMeninggalTriggered(object sender,landmark todo)
        {
            bool isThereAnyInternet = false;
            string readText = File.ReadAllText(configurasi.fileConfig);
            string deviceid = JObject.Parse(readText)["deviceid"].ToString();
            string pin_login = JObject.Parse(readText)["pin_login"].ToString();
            string username = JObject.Parse(readText)["username"].ToString();
            string imei = JObject.Parse(readText)["imei"].ToString();
            string api = JObject.Parse(readText)["api"].ToString();

            // The connectivity probe runs only when is_local is false; otherwise the device is
            // treated as offline without checking.
            if (bool.Parse(JObject.Parse(readText)["is_local"].ToString()) == false)
            {
                isThereAnyInternet = Online.IsThereAnyWorkingInterNetLink();
            }
            string completeUrl = api + "mobile/set-status-geotag";
            int progress = ((App.MasterPage)(Application.Current.MainPage)).pages.progresspb;

            if (isThereAnyInternet == true)
            {

                var data = new[]
                 {
                    new KeyValuePair<string, string>("pin_login",pin_login),
                    new KeyValuePair<string, string>("deviceid",deviceid),
                    new KeyValuePair<string, string>("username", username),
                    new KeyValuePair<string, string>("imei", imei),
                    new KeyValuePair<string, string>("status1",App.ceksaja),
                    new KeyValuePair<string, string>("status2","5"),
                    new KeyValuePair<string, string>("id",todo.id),
                    new KeyValuePair<string, string>("project",App.namaProject)


                };

                var httpContent = new FormUrlEncodedContent(data);
                var client = new CookieHttpClient();
                // The post is awaited, so the calling thread is not blocked. A network failure is
                // caught here and reported to the user.
                HttpResponseMessage response;
                try
                {
                    response = await client.PostAsync(completeUrl, httpContent);
                    var message = await response.Content.ReadAsStringAsync();
                }
                catch (Exception)
                {
                    await DisplayAlert("Info", "Gagal terhubung ke server", "OK");
                    return;
                }

                if (response.IsSuccessStatusCode == true)
                {
                    ((MasterPageDetail)(((AppShell)Shell.Current).opsiTukBarompah.CurrentItem.CurrentItem.CurrentItem)).ToggleMenuZoom();
                }
                else
                {
                    DisplayAlert("Info", "akses ditolak", "OK");
                }
            }
            else if (!File.Exists(appglobal.config.fileDb) || isThereAnyInternet == false)
            {

                // The offline code "5" matches the posted value, so the status is the same
                // whichever path runs.
                DependencyService.Get<ILocalDB>().AddGeotagStatus(todo.id, "5", "", false);



                DisplayAlert("Info", "Penambahan Status di perangkat", "OK");


            }
        }

        /// <summary>
        /// Confirmation for the "Survey &gt;&gt;" button. Its Setting names SurveyPrelistTriggered,
        /// the one handler here that returns a Task.
        /// </summary>
        public void SurveyPrelist(object sender,EventArgs arg)
        {
            
            
            var button = sender as Button;
            var todo = button.CommandParameter as landmark;
            var standardAlert = new appglobal.YesNoDialog();
            standardAlert.Message = "Apakah Anda yakin?";
            standardAlert.Setting = "SurveyPrelistTriggered";
            standardAlert.landmark = todo;
            PopupNavigation.Instance.PushAsync(standardAlert);
        }

        /// <summary>
        /// Unlike the other handlers, this one returns a Task and awaits its alerts.
        /// </summary>
        private async Task SurveyPrelistTriggered(object sender,landmark todo) { 

            // Posts status2 "2" for the landmark. Because every alert in this method is awaited,
            // the returned Task completes only after the user dismisses the message.
            bool isThereAnyInternet = false;
            string readText = File.ReadAllText(configurasi.fileConfig);
            string deviceid = JObject.Parse(readText)["deviceid"].ToString();
            string pin_login = JObject.Parse(readText)["pin_login"].ToString();
            string username = JObject.Parse(readText)["username"].ToString();
            string imei = JObject.Parse(readText)["imei"].ToString();
            string api = JObject.Parse(readText)["api"].ToString();

            if (bool.Parse(JObject.Parse(readText)["is_local"].ToString()) == false)
            {
                isThereAnyInternet = Online.IsThereAnyWorkingInterNetLink();
            }
            string completeUrl = api + "mobile/set-status-geotag";
            int progress = ((App.MasterPage)(Application.Current.MainPage)).pages.progresspb;

            if (isThereAnyInternet == true)
            {
                                   
                    var data = new[]
                     {
                        new KeyValuePair<string, string>("pin_login",pin_login),
                        new KeyValuePair<string, string>("deviceid",deviceid),
                        new KeyValuePair<string, string>("username", username),
                        new KeyValuePair<string, string>("imei", imei),
                        new KeyValuePair<string, string>("status1",App.ceksaja),
                        new KeyValuePair<string, string>("status2","2"),
                        new KeyValuePair<string, string>("id",todo.id),
                        new KeyValuePair<string, string>("project",App.namaProject)


                    };

                    var httpContent = new FormUrlEncodedContent(data);
                    var client = new CookieHttpClient();
                    // The post is awaited, so the calling thread is not blocked. A network failure is
                    // caught here and reported to the user.
                    HttpResponseMessage response;
                    try
                    {
                        response = await client.PostAsync(completeUrl, httpContent);
                        var message = await response.Content.ReadAsStringAsync();
                    }
                    catch (Exception)
                    {
                        await DisplayAlert("Info", "Gagal terhubung ke server", "OK");
                        return;
                    }

                    if (response.IsSuccessStatusCode == true)
                    {
                        ((MasterPageDetail)(((AppShell)Shell.Current).opsiTukBarompah.CurrentItem.CurrentItem.CurrentItem)).ToggleMenuZoom();
                    }
                    else
                    {
                       await DisplayAlert("Info", "akses ditolak", "OK");
                    }
                }
                else if (!File.Exists(appglobal.config.fileDb) || isThereAnyInternet == false)
                {

                    // Local fallback with code "2", the same value the server post would carry.
                    DependencyService.Get<ILocalDB>().AddGeotagStatus(todo.id, "2", "", false);



                await DisplayAlert("Info", "Penambahan Status di perangkat", "OK");


                }
            }

        /// <summary>
        /// Builds the card for one prelist item. The lambda runs each time the template creates
        /// content, so every card gets its own controls and its own Clicked subscriptions.
        /// </summary>
        private DataTemplate CreatePrelistItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var frame = new Frame
                {
                    BorderColor = Color.Gray,
                    CornerRadius = 5,
                    Padding = new Thickness(8),
                    Margin = new Thickness(10),
                    HeightRequest = 260
                };
                // The bindings name the item's properties as strings, so these names must match
                // properties on the bound item. A mismatch raises no error and leaves the control
                // at its default value.
                frame.SetBinding(VisualElement.BackgroundColorProperty, "background_color");

                var content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0)
                };

                // The header stacks nama_prioritas above nik, with nik in a smaller gray font.
                var header = new StackLayout();
                var namaLabel = new Label { FontSize = 16, TextColor = Color.Black };
                namaLabel.SetBinding(Label.TextProperty, "nama_prioritas");
                header.Children.Add(namaLabel);
                var nikLabel = new Label { FontSize = 14, TextColor = Color.DarkGray, VerticalTextAlignment = TextAlignment.End };
                nikLabel.SetBinding(Label.TextProperty, "nik");
                header.Children.Add(nikLabel);
                content.Children.Add(header);

                // A one-unit-high gray BoxView acts as the divider between the header and the
                // address.
                content.Children.Add(new BoxView { Color = Color.Gray, HeightRequest = 1, HorizontalOptions = LayoutOptions.Fill });

                var alamatLayout = new StackLayout();
                var alamatLabel = new Label { FontSize = 14, TextColor = Color.Black };
                alamatLabel.SetBinding(Label.TextProperty, "alamat_lengkap");
                alamatLayout.Children.Add(alamatLabel);
                content.Children.Add(alamatLayout);

                // status_survey is shown in bold under the address, so the card displays the
                // item's current status next to the buttons that change it.
                var statusLabel = new Label { FontSize = 14, TextColor = Color.Black, IsVisible = true, FontAttributes = FontAttributes.Bold };
                statusLabel.SetBinding(Label.TextProperty, "status_survey");
                content.Children.Add(statusLabel);

                // All four buttons come from one factory and so share one visibility binding.
                // "Survey >>" and "Menolak Survey" are stacked full width, while the other two sit
                // side by side in statusRow.
                var surveyButton = CreatePrelistButton("Survey >>", Color.FromHex("#3BAFDA"), SurveyPrelist);
                content.Children.Add(surveyButton);

                var menolakButton = CreatePrelistButton("Menolak Survey", Color.FromHex("#FF5722"), SurveyPrelistMenolakDisurvey);
                menolakButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                content.Children.Add(menolakButton);

                // Horizontal row, so FillAndExpand on its two buttons makes them share the width
                // equally.
                var statusRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    IsVisible = true
                };
                var tidakDitemukanButton = CreatePrelistButton("Tidak Ditemukan", Color.FromHex("#F6BB42"), SurveyPrelistTidakDitemukan);
                tidakDitemukanButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                statusRow.Children.Add(tidakDitemukanButton);
                var meninggalButton = CreatePrelistButton("Meninggal", Color.FromHex("#DA4453"), SurveyPrelistMeninggal);
                meninggalButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                statusRow.Children.Add(meninggalButton);
                content.Children.Add(statusRow);

                frame.Content = content;
                return frame;
            });
        }

        /// <summary>
        /// Creates one action button for a card. Binding CommandParameter to "." passes the whole
        /// bound item to the click handler. Binding IsVisible to is_tombol_survey_visible shows or
        /// hides all four buttons of a card together.
        /// </summary>
        private Button CreatePrelistButton(string text, Color backgroundColor, EventHandler clicked)
        {
            var button = new Button
            {
                Text = text,
                Padding = new Thickness(5),
                HeightRequest = 36,
                BackgroundColor = backgroundColor,
                TextColor = Color.White,
                Margin = new Thickness(3),
                FontSize = 14
            };
            button.SetBinding(Button.CommandParameterProperty, ".");
            button.SetBinding(VisualElement.IsVisibleProperty, "is_tombol_survey_visible");
            // The handler is attached to Clicked rather than through a Command, so each handler
            // reads CommandParameter from the sender itself.
            button.Clicked += clicked;
            return button;
        }

        }
}
