// Stand-in for the Android head (002_evvovelDroid's MainActivity and its renderers): it sets up the
// platform, creates and starts the App, keeps the shown page's appearing/disappearing in step,
// shows alerts and action sheets, renders the current page as text and carries out the user's
// touches given as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using evvovel.classes.notification;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace evvovel.host
{
    public sealed class Host
    {
        static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        static readonly BindablePropertyKey isFocusedKey = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        static readonly MethodInfo sendStart = typeof(Application).GetMethod("SendStart", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        readonly MainLoop loop;
        readonly Screen screen = new Screen();
        readonly List<Dialog> dialogs = new List<Dialog>();
        Page shownPage;

        public static Host Current { get; private set; }

        public NotificationManager Notifications { get; } = new NotificationManager();

        public bool Quitting { get; private set; }

        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        Host()
        {
            loop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(loop);
        }

        /// <summary>
        /// What MainActivity.OnCreate does: platform services, the dependency services the app
        /// gets from its head, the push handler, then new App(), started and shown.
        /// </summary>
        public static Host Start()
        {
            var host = new Host();
            Current = host;
            Device.PlatformServices = new PlatformServices(host.loop);
            Device.Info = new StandInDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.RegisterSingleton<INotificationManager>(host.Notifications);
            MessagingCenter.Subscribe<Page, AlertArguments>(host, Page.AlertSignalName, (page, args) => host.dialogs.Add(new Dialog(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(host, Page.ActionSheetSignalName, (page, args) => host.dialogs.Add(new Dialog(args)));
            CrossFirebasePushNotification.Current.Handler = new CustomPushHandler();

            host.loop.Post(_ =>
            {
                var app = new App();
                sendStart?.Invoke(app, null);
            }, null);
            host.Settle();
            return host;
        }

        public void Quit() => Quitting = true;

        Application App => Application.Current;

        /// <summary>Runs the app until it is idle, keeping the shown page and dialogs in step.</summary>
        public void Settle()
        {
            bool idle = loop.RunUntilIdle(Timeout, Follow);
            if (!idle)
            {
                Console.Error.WriteLine("host: the app is still busy after " + Timeout.TotalSeconds + " s");
            }
        }

        /// <summary>Keeps pages platform-enabled and sends appearing/disappearing when the shown page changes.</summary>
        void Follow()
        {
            loop.OpenDialogs = dialogs.Count;
            if (App?.MainPage == null)
            {
                return;
            }
            foreach (var page in AllPages())
            {
                if (!(bool)isPlatformEnabled.GetValue(page))
                {
                    isPlatformEnabled.SetValue(page, true);
                }
            }
            var leaf = ShownPage();
            if (leaf != shownPage)
            {
                var old = shownPage;
                shownPage = leaf;
                old?.SendDisappearing();
                leaf?.SendAppearing();
            }
        }

        IEnumerable<Page> AllPages()
        {
            var roots = new List<Page> { App.MainPage };
            roots.AddRange(App.MainPage.Navigation.ModalStack);
            foreach (var root in roots)
            {
                foreach (var page in Descendants(root))
                {
                    yield return page;
                }
            }
        }

        static IEnumerable<Page> Descendants(Page page)
        {
            yield return page;
            IEnumerable<Page> children = Enumerable.Empty<Page>();
            if (page is NavigationPage nav)
            {
                children = nav.Navigation.NavigationStack;
            }
            else if (page is MultiPage<Page> multi)
            {
                children = multi.Children;
            }
            foreach (var child in children)
            {
                foreach (var p in Descendants(child))
                {
                    yield return p;
                }
            }
        }

        /// <summary>The page the user sees: the top modal page or the main page, down to its current page.</summary>
        Page ShownPage()
        {
            Page page = App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
            {
                page = container.CurrentPage;
            }
            return page;
        }

        /// <summary>The page as text, with any open dialog and the notifications shown.</summary>
        public string Render()
        {
            var root = App?.MainPage == null ? null : App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
            var text = screen.Render(root, ShownPage());
            var extra = new System.Text.StringBuilder();
            if (Notifications.Shown.Count > 0)
            {
                extra.AppendLine("notifications:");
                for (int i = 0; i < Notifications.Shown.Count; i++)
                {
                    var n = Notifications.Shown[i];
                    extra.AppendLine("  (" + (i + 1) + ") " + n.Title + ": " + n.Message);
                }
            }
            if (dialogs.Count > 0)
            {
                extra.Append(dialogs[0].Render());
            }
            return text + extra;
        }

        /// <summary>Carries out one command, runs the app until idle and returns what it printed about the command.</summary>
        public string Execute(string line)
        {
            string result = null;
            loop.Post(_ => result = Dispatch(line.Trim()), null);
            Settle();
            return result;
        }

        string Dispatch(string line)
        {
            if (line.Length == 0)
            {
                return null;
            }
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = parts[0].ToLowerInvariant();
            string arg = parts.Length > 1 ? parts[1] : null;
            string rest = parts.Length > 2 ? parts[2] : "";
            try
            {
                switch (verb)
                {
                    case "show":
                        return null;
                    case "quit":
                        Quit();
                        return null;
                    case "answer":
                        return Answer(line.Substring(verb.Length).Trim());
                    case "back":
                        return Back();
                    case "notif":
                        Notifications.Open(int.Parse(arg, CultureInfo.InvariantCulture));
                        return null;
                    case "set":
                        Environment.SetEnvironmentVariable(arg, rest.Length == 0 ? null : rest);
                        return arg + (rest.Length == 0 ? " unset" : " = " + rest);
                    case "push":
                        return Push(line.Substring(verb.Length).Trim());
                }
                if (dialogs.Count > 0)
                {
                    return "a dialog is open: answer it first";
                }
                if (verb == "tap" || verb == "refresh")
                {
                    // A button may also be named by its text, which can hold spaces.
                    arg = line.Substring(verb.Length).Trim();
                }
                var target = screen.Find(arg);
                if (target == null)
                {
                    return "no such item: " + arg;
                }
                switch (verb)
                {
                    case "tap":
                        return Tap(target);
                    case "type":
                        return Type(target, parts.Length > 2 ? rest : "");
                    case "pick":
                        return Pick(target, rest);
                    case "date":
                        return SetDate(target, rest);
                    case "refresh":
                        return Refresh(target);
                    default:
                        return "unknown command: " + verb;
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                return "cannot " + line + ": " + e.Message;
            }
        }

        string Answer(string button)
        {
            if (dialogs.Count == 0)
            {
                return "no dialog is open";
            }
            var dialog = dialogs[0];
            if (!dialog.Answer(button))
            {
                return "the dialog has no button " + button;
            }
            dialogs.RemoveAt(0);
            return null;
        }

        /// <summary>The hardware back button: modal pages first, then the main page's own handling; an unhandled back leaves the app.</summary>
        string Back()
        {
            if (dialogs.Count > 0)
            {
                var dialog = dialogs[0];
                dialogs.RemoveAt(0);
                dialog.Dismiss();
                return null;
            }
            var modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    _ = App.MainPage.Navigation.PopModalAsync();
                }
                return null;
            }
            if (!App.MainPage.SendBackButtonPressed())
            {
                Quit();
                return "the app was closed";
            }
            return null;
        }

        string Push(string payload)
        {
            var data = new Dictionary<string, object>();
            foreach (var pair in SplitPairs(payload))
            {
                data[pair.Key] = pair.Value;
            }
            CrossFirebasePushNotification.Current.Deliver(data);
            return null;
        }

        /// <summary>key=value pairs; a value runs up to the next " key=" so it may hold spaces.</summary>
        static IEnumerable<KeyValuePair<string, string>> SplitPairs(string text)
        {
            var matches = System.Text.RegularExpressions.Regex.Matches(text, @"(?:^|\s)(\w+)=");
            for (int i = 0; i < matches.Count; i++)
            {
                int start = matches[i].Index + matches[i].Length;
                int end = i + 1 < matches.Count ? matches[i + 1].Index : text.Length;
                yield return new KeyValuePair<string, string>(matches[i].Groups[1].Value, text.Substring(start, end - start).Trim());
            }
        }

        string Tap(Element target)
        {
            if (target is VisualElement visual && !visual.IsEnabled)
            {
                return "it is disabled";
            }
            switch (target)
            {
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return null;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    return null;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    return null;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case RadioButton radio:
                    radio.IsChecked = true;
                    return null;
                case InputView input:
                    // A touch focuses the field.
                    input.SetValue(isFocusedKey, false);
                    input.SetValue(isFocusedKey, true);
                    return null;
                case Page tab when tab.Parent is TabbedPage tabs:
                    tabs.CurrentPage = tab;
                    return null;
            }
            if (screen.ItemOf(target, out var itemsView, out var item))
            {
                return SelectItem(itemsView, item);
            }
            if (target is View view)
            {
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    sendTapped.Invoke(tap, new object[] { view });
                    return null;
                }
            }
            return "nothing happens when it is tapped";
        }

        static string SelectItem(VisualElement itemsView, object item)
        {
            switch (itemsView)
            {
                case SelectableItemsView selectable when selectable.SelectionMode != SelectionMode.None:
                    selectable.SelectedItem = item;
                    return null;
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    int index = cells.GetGlobalIndexOfItem(item);
                    list.NotifyRowTapped(index, cells[index]);
                    return null;
            }
            return "nothing happens when it is tapped";
        }

        static string Type(Element target, string text)
        {
            if (!(target is InputView input))
            {
                return "it takes no text";
            }
            if (input.IsReadOnly)
            {
                return "it is read-only";
            }
            input.SetValue(isFocusedKey, true);
            switch (input)
            {
                case Entry entry:
                    entry.Text = text;
                    break;
                case Editor editor:
                    editor.Text = text;
                    break;
                case SearchBar search:
                    search.Text = text;
                    break;
            }
            input.SetValue(isFocusedKey, false);
            return null;
        }

        static string Pick(Element target, string choice)
        {
            if (!(target is Picker picker))
            {
                return "it is not a picker";
            }
            int index = picker.Items.IndexOf(choice);
            if (index < 0)
            {
                index = picker.Items.ToList().FindIndex(i => string.Equals(i?.Trim(), choice.Trim(), StringComparison.OrdinalIgnoreCase));
            }
            if (index < 0)
            {
                return "the picker has no item " + choice;
            }
            picker.SelectedIndex = index;
            return null;
        }

        static string SetDate(Element target, string value)
        {
            switch (target)
            {
                case DatePicker datePicker:
                    datePicker.Date = DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return null;
                case TimePicker timePicker:
                    timePicker.Time = TimeSpan.ParseExact(value, @"hh\:mm", CultureInfo.InvariantCulture);
                    return null;
            }
            return "it is not a date or time picker";
        }

        static string Refresh(Element target)
        {
            for (var element = target; element != null; element = element.Parent)
            {
                if (element is RefreshView refreshView)
                {
                    refreshView.IsRefreshing = true;
                    return null;
                }
            }
            return "it cannot be pulled to refresh";
        }

        /// <summary>An open alert or action sheet and its buttons.</summary>
        sealed class Dialog
        {
            readonly AlertArguments alert;
            readonly ActionSheetArguments sheet;

            public Dialog(AlertArguments alert) => this.alert = alert;

            public Dialog(ActionSheetArguments sheet) => this.sheet = sheet;

            public string Render()
            {
                var text = new System.Text.StringBuilder();
                if (alert != null)
                {
                    text.AppendLine("alert: " + alert.Title);
                    if (!string.IsNullOrEmpty(alert.Message))
                    {
                        text.AppendLine("  " + alert.Message);
                    }
                    var buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null);
                    text.AppendLine("  buttons: " + string.Join(" | ", buttons));
                }
                else
                {
                    text.AppendLine("action sheet: " + sheet.Title);
                    var buttons = new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel }).Where(b => b != null);
                    text.AppendLine("  buttons: " + string.Join(" | ", buttons));
                }
                return text.ToString();
            }

            public bool Answer(string button)
            {
                if (alert != null)
                {
                    if (button == alert.Accept)
                    {
                        alert.SetResult(true);
                        return true;
                    }
                    if (button == alert.Cancel)
                    {
                        alert.SetResult(false);
                        return true;
                    }
                    return false;
                }
                if (button == sheet.Cancel || button == sheet.Destruction || (sheet.Buttons?.Contains(button) ?? false))
                {
                    sheet.SetResult(button);
                    return true;
                }
                return false;
            }

            /// <summary>Back closes a dialog as its cancel button does.</summary>
            public void Dismiss()
            {
                if (alert != null)
                {
                    alert.SetResult(false);
                }
                else
                {
                    sheet.SetResult(sheet.Cancel);
                }
            }
        }

        /// <summary>
        /// The pixel size, scaled size and scaling factor are fixed in this stub, unlike
        /// Xamarin.Forms on Android, which reads them from the device's display.
        /// </summary>
        sealed class StandInDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }
    }
}
