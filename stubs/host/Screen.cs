// Part of the stand-in for the Android head: what its renderers would draw, as text. The visible
// views of the shown page in tree order, numbered so commands can name them; list views render
// each item through its template, as a phone's list would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;

namespace evvovel.host
{
    sealed class Screen
    {
        static readonly HttpClient http = new HttpClient();
        readonly List<Element> numbered = new List<Element>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>();
        readonly ConditionalWeakTable<object, View> itemViews = new ConditionalWeakTable<object, View>();
        readonly Dictionary<Element, (VisualElement view, object item)> items = new Dictionary<Element, (VisualElement, object)>();
        readonly Dictionary<string, string> fetched = new Dictionary<string, string>();
        StringBuilder text;

        public string Render(Page root, Page shown)
        {
            numbered.Clear();
            names.Clear();
            items.Clear();
            text = new StringBuilder();
            if (shown == null)
            {
                return "(nothing shown)\n";
            }
            text.AppendLine("== " + (shown.Title ?? shown.GetType().Name) + " ==");
            if (shown.Parent is TabbedPage tabs)
            {
                var line = new StringBuilder("tabs:");
                foreach (var tab in tabs.Children)
                {
                    line.Append(" " + Number(tab) + (tab == tabs.CurrentPage ? "*" : "") + tab.Title);
                }
                text.AppendLine(line.ToString());
            }
            for (Element page = shown; page is Page; page = page.Parent)
            {
                CollectNames((Page)page);
            }
            if (shown is ContentPage content && content.Content != null)
            {
                Walk(content.Content, 0);
            }
            return text.ToString();
        }

        /// <summary>An element by its number on the last render, or by its x:Name.</summary>
        public Element Find(string key)
        {
            if (key == null)
            {
                return null;
            }
            if (int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n))
            {
                return n >= 1 && n <= numbered.Count ? numbered[n - 1] : null;
            }
            return numbered.FirstOrDefault(e => names.TryGetValue(e, out var name) && name == key)
                ?? numbered.FirstOrDefault(e => e is Button button && button.Text?.Trim() == key.Trim());
        }

        public bool ItemOf(Element element, out VisualElement itemsView, out object item)
        {
            if (items.TryGetValue(element, out var entry))
            {
                itemsView = entry.view;
                item = entry.item;
                return true;
            }
            itemsView = null;
            item = null;
            return false;
        }

        void CollectNames(Page page)
        {
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(page) is Element element && !names.ContainsKey(element))
                {
                    names[element] = field.Name;
                }
            }
        }

        string Number(Element element)
        {
            numbered.Add(element);
            return "[" + numbered.Count + "] ";
        }

        string Name(Element element) => names.TryGetValue(element, out var name) ? " " + name : "";

        void Line(int depth, string line) => text.Append(new string(' ', depth * 2)).AppendLine(line);

        void Walk(Element element, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            bool tappable = element is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
            switch (element)
            {
                case Label label:
                    var labelText = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrEmpty(labelText) || tappable)
                    {
                        Line(depth, Number(label) + "label" + Name(label) + ": " + labelText);
                    }
                    return;
                case MultiSelectionPicker multi:
                    Line(depth, Number(multi) + "multi-select" + Name(multi) + " (" + multi.Placeholder + "): \"" + multi.Text + "\" items: " + string.Join(" | ", multi.ItemsSource ?? new List<string>()));
                    return;
                case Entry entry:
                    Line(depth, Number(entry) + "entry" + Name(entry) + ": \"" + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text) + "\"" + Placeholder(entry.Placeholder) + Disabled(entry));
                    return;
                case Editor editor:
                    Line(depth, Number(editor) + "editor" + Name(editor) + ": \"" + editor.Text + "\"" + Placeholder(editor.Placeholder) + Disabled(editor));
                    return;
                case Button button:
                    Line(depth, Number(button) + "button" + Name(button) + ": " + button.Text + Disabled(button));
                    return;
                case ImageButton imageButton:
                    Line(depth, Number(imageButton) + "image button" + Name(imageButton) + ": " + Source(imageButton.Source) + Disabled(imageButton));
                    return;
                case Picker picker:
                    Line(depth, Number(picker) + "picker" + Name(picker) + Placeholder(picker.Title) + ": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? "\"" + picker.Items[picker.SelectedIndex] + "\"" : "(none)") + " items: " + string.Join(" | ", picker.Items) + Disabled(picker));
                    return;
                case CheckBox checkBox:
                    Line(depth, Number(checkBox) + "checkbox" + Name(checkBox) + ": " + (checkBox.IsChecked ? "[x]" : "[ ]") + Disabled(checkBox));
                    return;
                case Switch toggle:
                    Line(depth, Number(toggle) + "switch" + Name(toggle) + ": " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle));
                    return;
                case RadioButton radio:
                    Line(depth, Number(radio) + "radio" + Name(radio) + ": " + (radio.IsChecked ? "(o) " : "( ) ") + radio.Content + Disabled(radio));
                    return;
                case DatePicker datePicker:
                    Line(depth, Number(datePicker) + "date" + Name(datePicker) + ": " + datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + Disabled(datePicker));
                    return;
                case TimePicker timePicker:
                    Line(depth, Number(timePicker) + "time" + Name(timePicker) + ": " + timePicker.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + Disabled(timePicker));
                    return;
                case Image image:
                    Line(depth, Number(image) + "image" + Name(image) + ": " + Source(image.Source));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        Line(depth, "(loading)");
                    }
                    return;
                case ItemsView itemsView:
                    WalkItems(itemsView, itemsView.ItemsSource, itemsView.ItemTemplate, depth);
                    return;
                case ListView listView:
                    WalkList(listView, depth);
                    return;
                case RefreshView refreshView:
                    Line(depth, Number(refreshView) + "refresh view" + Name(refreshView) + (refreshView.IsRefreshing ? ": refreshing" : ""));
                    break;
            }
            if (tappable)
            {
                Line(depth, Number(element) + "tappable" + Name(element) + ":");
                depth++;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child, depth);
            }
        }

        void WalkItems(ItemsView itemsView, IEnumerable source, DataTemplate template, int depth)
        {
            var list = source?.Cast<object>().ToList() ?? new List<object>();
            Line(depth, Number(itemsView) + "list" + Name(itemsView) + ": " + list.Count + " item(s)");
            // Every item of the source is built and numbered, whereas a phone's list view only
            // creates views for the rows on screen.
            foreach (var item in list)
            {
                var view = itemViews.GetValue(item, key => CreateItemView(itemsView, template, key));
                if (view == null)
                {
                    var plain = new ItemMarker(item);
                    items[plain] = (itemsView, item);
                    Line(depth + 1, Number(plain) + "item: " + item);
                    continue;
                }
                var marker = new ItemMarker(item);
                Line(depth + 1, Number(marker) + "item:");
                items[marker] = (itemsView, item);
                Walk(view, depth + 2);
            }
        }

        static View CreateItemView(VisualElement container, DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, container);
            }
            if (template == null)
            {
                return null;
            }
            var content = template.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            if (view == null)
            {
                return null;
            }
            view.Parent = container;
            view.BindingContext = item;
            return view;
        }

        void WalkList(ListView listView, int depth)
        {
            var cells = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            Line(depth, Number(listView) + "list" + Name(listView) + ": " + cells.Count + " item(s)");
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                var marker = new ItemMarker(cell.BindingContext);
                items[marker] = (listView, cell.BindingContext);
                switch (cell)
                {
                    case ViewCell viewCell:
                        Line(depth + 1, Number(marker) + "item:");
                        Walk(viewCell.View, depth + 2);
                        break;
                    case TextCell textCell:
                        Line(depth + 1, Number(marker) + "item: " + textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " / " + textCell.Detail));
                        break;
                    default:
                        Line(depth + 1, Number(marker) + "item: " + cell.BindingContext);
                        break;
                }
            }
        }

        static string Placeholder(string placeholder) => string.IsNullOrEmpty(placeholder) ? "" : " (" + placeholder + ")";

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " [disabled]";

        string Source(ImageSource source)
        {
            switch (source)
            {
                case null:
                    return "(none)";
                case FileImageSource file:
                    return "file " + file.File;
                case UriImageSource uri:
                    return "uri " + uri.Uri + " " + Fetch(uri.Uri.ToString());
                case FontImageSource font:
                    return "icon";
                case StreamImageSource _:
                    return "stream";
            }
            return source.ToString();
        }

        /// <summary>Downloads the picture as the image view would, and tells its size.</summary>
        string Fetch(string url)
        {
            // Each URL is downloaded once, synchronously, blocking the render until it ends, and
            // the outcome is kept, a failure included, so a failed picture is never retried.
            // Android's image renderer loads pictures asynchronously.
            if (!fetched.TryGetValue(url, out var result))
            {
                try
                {
                    var bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
                    result = "(" + bytes.Length + " bytes)";
                }
                catch (Exception e)
                {
                    result = "(not loaded: " + e.Message + ")";
                }
                fetched[url] = result;
            }
            return result;
        }

        /// <summary>Stands for one item of a list, to be tapped.</summary>
        sealed class ItemMarker : Element
        {
            public ItemMarker(object item) => BindingContext = item;
        }
    }
}
