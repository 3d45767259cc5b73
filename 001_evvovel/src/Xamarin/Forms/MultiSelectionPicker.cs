/*
 * Lets an Entry act as a multi-select. Focusing it pushes a check-box page built from ItemsSource
 * and the current selection. The picker subscribes to the page's PageDisappearing event and
 * assigns the list it receives to SelectedIndices, whose setter rebuilds Text.
 */
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    /// <summary>
    /// An entry that picks several items. Touching it opens a page of check boxes; when that page
    /// closes, the checked positions become SelectedIndices and their items the Text, which raises
    /// TextChanged.
    /// </summary>
    public class MultiSelectionPicker : Entry
    {
        private List<int> selectedIndices = new List<int>();

        public List<string> ItemsSource { get; set; } = new List<string>();

        public List<int> SelectedIndices
        {
            get => selectedIndices;
            set
            {
                // A null becomes an empty list, so the getter never returns null and Contains in
                // OpenSelection is always safe.
                selectedIndices = value ?? new List<int>();
                // Indices outside ItemsSource are left out of Text but stay in the list, and the
                // order follows the indices: with items [A, B, C] and indices [2, 0, 5], Text is
                // "C, A".
                Text = string.Join(", ", selectedIndices.Where(i => ItemsSource != null && i >= 0 && i < ItemsSource.Count).Select(i => ItemsSource[i]));
            }
        }

        public MultiSelectionPicker()
        {
            Focused += OpenSelection;
        }

        private async void OpenSelection(object sender, FocusEventArgs e)
        {
            // Without this the entry would keep focus, and touching it again would not raise
            // Focused.
            Unfocus();
            // The position is the index into ItemsSource, which is the same numbering
            // SelectedIndices uses.
            var items = (ItemsSource ?? new List<string>()).Select((text, position) => new CheckedItem
            {
                Position = position,
                Text = text,
                IsChecked = SelectedIndices.Contains(position)
            }).ToList();
            var page = new MultiSelectionPage(Placeholder, items);
            page.PageDisappearing += chosen => SelectedIndices = chosen;
            await Navigation.PushAsync(page);
        }
    }

    /// <summary>
    /// The check-box list of a MultiSelectionPicker; its result is the checked positions.
    /// </summary>
    public class MultiSelectionPage : BasePage<List<int>>
    {
        public MultiSelectionPage(string title, List<CheckedItem> items)
        {
            Title = title;
            // Starts as the positions that are already checked, so the result matches the boxes
            // before any box changes.
            _navigationResut = items.Where(f => f.IsChecked).Select(f => f.Position).ToList();

            var list = new StackLayout { Padding = new Thickness(20, 10) };
            foreach (var item in items)
            {
                var checkBox = new CheckBox { IsChecked = item.IsChecked };
                checkBox.CheckedChanged += (sender, e) =>
                {
                    item.IsChecked = e.Value;
                    // Rebuilt from all items instead of toggled, so it stays in ascending position
                    // order with no duplicates: checking 2 and then 0 gives [0, 2].
                    _navigationResut = items.Where(f => f.IsChecked).Select(f => f.Position).ToList();
                };
                list.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { checkBox, new Label { Text = item.Text, VerticalOptions = LayoutOptions.Center } }
                });
            }

            var done = new Button { Text = "Selesai" };
            done.Clicked += async (sender, e) => await Navigation.PopAsync();
            list.Children.Add(done);

            Content = new ScrollView { Content = list };
        }
    }
}
