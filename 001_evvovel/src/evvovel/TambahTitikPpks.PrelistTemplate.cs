/*
 * Builds, in code, the visual card for one prelist item on the TambahTitikPpks page and wires its
 * action buttons to the page's handlers. Every label, the card background and each button's
 * visibility are bound by property name to whatever object becomes the card's binding context, so
 * the item supplies both the text and which actions appear. A shared helper styles each button and
 * gives it the bound item as its command parameter.
 */
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace evvovel;

public partial class TambahTitikPpks : ContentPage
{
    /// <summary>
    /// Returns a new Frame each call, so each item gets its own controls; nothing is set until a
    /// binding context arrives, and a property missing from that item leaves its binding at its
    /// default.
    /// </summary>
    private object LoadDataTemplate()
    {
        var frame = new Frame
        {
            BorderColor = Color.Gray,
            CornerRadius = 5f,
            Padding = new Thickness(8),
            Margin = new Thickness(10),
            HeightRequest = 250
        };
        // The colour comes from the item, so each card can be tinted differently while the border,
        // corners and fixed 250 height stay the same.
        frame.SetBinding(VisualElement.BackgroundColorProperty, "background_color");

        var content = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };

        var header = new StackLayout();
        var priorityLabel = new Label
        {
            FontSize = 16,
            TextColor = Color.Black
        };
        priorityLabel.SetBinding(Label.TextProperty, "nama_prioritas");
        header.Children.Add(priorityLabel);

        var nikLabel = new Label
        {
            FontSize = 14,
            TextColor = Color.DarkGray,
            VerticalTextAlignment = TextAlignment.End
        };
        nikLabel.SetBinding(Label.TextProperty, "nik");
        header.Children.Add(nikLabel);
        content.Children.Add(header);

        content.Children.Add(new BoxView
        {
            Color = Color.Gray,
            HeightRequest = 1,
            HorizontalOptions = LayoutOptions.Fill
        });

        var addressLayout = new StackLayout();
        var addressLabel = new Label
        {
            FontSize = 14,
            TextColor = Color.Black
        };
        addressLabel.SetBinding(Label.TextProperty, "alamat_lengkap");
        addressLayout.Children.Add(addressLabel);
        content.Children.Add(addressLayout);

        var statusLabel = new Label
        {
            FontSize = 14,
            TextColor = Color.Black,
            IsVisible = true,
            FontAttributes = FontAttributes.Bold
        };
        statusLabel.SetBinding(Label.TextProperty, "status_survey");
        content.Children.Add(statusLabel);

        // Survey and Survey Ulang use separate visibility properties, so the item decides which of
        // the two shows.
        var surveyButton = CreateActionButton("Survey >>", Color.FromHex("#3BAFDA"), "is_tombol_survey_visible");
        surveyButton.Clicked += SurveyPrelist;
        content.Children.Add(surveyButton);

        var updateSurveyButton = CreateActionButton("Survey Ulang >>", Color.FromHex("#3BAFDA"), "is_tombol_update_survey_visible");
        updateSurveyButton.Clicked += UpdateSurveyPrelist;
        content.Children.Add(updateSurveyButton);

        // This button and the two in the row below reuse the survey button's visibility property,
        // so all four show or hide together.
        var refusedButton = CreateActionButton("Menolak Survey", Color.FromHex("#FF5722"), "is_tombol_survey_visible");
        refusedButton.Clicked += SurveyPrelistMenolakDisurvey;
        refusedButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        content.Children.Add(refusedButton);

        // Both buttons in this row use FillAndExpand, so they split the row's width between them.
        var actionRow = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Fill,
            IsVisible = true
        };

        var notFoundButton = CreateActionButton("Tidak Ditemukan", Color.FromHex("#F6BB42"), "is_tombol_survey_visible");
        notFoundButton.Clicked += SurveyPrelistTidakDitemukan;
        notFoundButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        actionRow.Children.Add(notFoundButton);

        var deceasedButton = CreateActionButton("Meninggal", Color.FromHex("#DA4453"), "is_tombol_survey_visible");
        deceasedButton.Clicked += SurveyPrelistMeninggal;
        deceasedButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        actionRow.Children.Add(deceasedButton);

        content.Children.Add(actionRow);

        frame.Content = content;
        return frame;
    }

    /// <summary>
    /// Creates a white-text button with fixed size and spacing; only the text, colour and
    /// visibility property differ between callers.
    /// </summary>
    private static Button CreateActionButton(string text, Color backgroundColor, string visibilityPath)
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
        // The path "." binds the whole item, not one of its properties, so the item travels with
        // the button into its Clicked handler.
        button.SetBinding(Button.CommandParameterProperty, ".");
        button.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
        return button;
    }
}
