/*
 * Builds in code the card for one item of a list of assessment points: a bordered frame with a
 * header, a separator, detail labels, action buttons and status labels. Every text and visibility
 * value is bound to a property of the card's binding context, so one layout serves any item.
 * LoadDataTemplate assembles the tree, while CreateTitikButton and CreateStatusLabel produce the
 * repeated buttons and warning labels. Each button carries the bound item as its command
 * parameter, so a shared click handler can tell which card was tapped.
 */
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using FFImageLoading.Forms;
using System.Xml.Serialization;
using Xamarin.Essentials;
using appglobal;
namespace evvovel{
	public partial class DataTitikPpks:ContentPage
	{
		/// <summary>
		/// Each call returns a new, independent frame. The name scope attached to it keeps names
		/// registered inside, here only nik, local to this card rather than shared across cards.
		/// </summary>
		object LoadDataTemplate(){
			var frame = new Frame();
			var nameScope = new Xamarin.Forms.Internals.NameScope();
			Xamarin.Forms.Internals.NameScope.SetNameScope(frame, nameScope);
			frame.BorderColor = Color.Gray;
			frame.CornerRadius = 5f;
			frame.Padding = new Thickness(8);
			frame.Margin = new Thickness(10);
			frame.HeightRequest = 350d;

			var content = new StackLayout();
			content.HorizontalOptions = LayoutOptions.FillAndExpand;
			content.Margin = new Thickness(0);
			content.Padding = new Thickness(0);

			var header = new StackLayout();
			var judul = new Label();
			judul.SetBinding(Label.TextProperty, "judul_assessment");
			judul.FontSize = 18d;
			judul.TextColor = Color.Black;
			header.Children.Add(judul);
			var nik = new Label();
			((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("nik", nik);
			if (nik.StyleId == null)
				nik.StyleId = "nik";
			nik.SetBinding(Label.TextProperty, "tanggal_string");
			nik.FontSize = 16d;
			nik.TextColor = Color.DarkGray;
			nik.VerticalTextAlignment = TextAlignment.End;
			header.Children.Add(nik);
			content.Children.Add(header);

			var separator = new BoxView();
			separator.Color = Color.Gray;
			separator.HeightRequest = 1d;
			separator.HorizontalOptions = LayoutOptions.Fill;
			content.Children.Add(separator);

			var body = new StackLayout();

			var individuPanel = new StackLayout();
			var jumlahIndividu = new Label();
			jumlahIndividu.SetBinding(Label.TextProperty, "jumlah_individu");
			jumlahIndividu.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			jumlahIndividu.TextColor = Color.Black;
			individuPanel.Children.Add(jumlahIndividu);
			body.Children.Add(individuPanel);

			var koordinatPanel = new FlexLayout();
			var koordinat = new Label();
			koordinat.SetBinding(Label.TextProperty, "KoordinatSatuLine");
			koordinat.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			koordinat.TextColor = Color.DarkGray;
			koordinatPanel.Children.Add(koordinat);
			body.Children.Add(koordinatPanel);

			var orangPanel = new StackLayout();
			var orangTerdata = new Label();
			orangTerdata.SetBinding(Label.TextProperty, "orang_terdata_pertama");
			orangTerdata.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			orangTerdata.TextColor = Color.DarkGray;
			// Text and visibility come from separate bindings, so this label hides whenever
			// OrangTerdataPertamaVisible is false, even if the item has a name to show.
			orangTerdata.SetBinding(VisualElement.IsVisibleProperty, "OrangTerdataPertamaVisible");
			orangPanel.Children.Add(orangTerdata);
			var deskripsi = new Label();
			deskripsi.SetBinding(Label.TextProperty, "Deskripsi");
			deskripsi.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			deskripsi.TextColor = Color.DarkGray;
			orangPanel.Children.Add(deskripsi);
			body.Children.Add(orangPanel);

			// The colour components are RGBA values in the 0 to 1 range. Blue is used for ordinary
			// actions; red is used for the delete button and the status warnings.
			var biru = new Color(0.23137255012989044, 0.686274528503418, 0.8549019694328308, 1.0);
			var merah = new Color(0.8549019694328308, 0.2666666805744171, 0.32549020648002625, 1.0);

			var tombolTitik = new FlexLayout();
			// Both button groups bind to the same ButtonVisible flag, so they appear or disappear
			// together.
			tombolTitik.SetBinding(VisualElement.IsVisibleProperty, "ButtonVisible");
			tombolTitik.Children.Add(CreateTitikButton("Cek Maps", ViewMaps, biru));
			tombolTitik.Children.Add(CreateTitikButton("Detail", ViewDetail, biru));
			tombolTitik.Children.Add(CreateTitikButton("Hapus", DeleteTitik, merah));
			body.Children.Add(tombolTitik);

			var tombolKeluarga = new StackLayout();
			tombolKeluarga.Margin = new Thickness(0, 0, 0, 0);
			tombolKeluarga.SetBinding(VisualElement.IsVisibleProperty, "ButtonVisible");
			tombolKeluarga.Children.Add(CreateTitikButton("Tambah Anggota Keluarga", TambahAnggotaKeluarga, biru));
			tombolKeluarga.Children.Add(CreateTitikButton("Lihat Daftar Anggota Keluarga", ViewAnggotaKeluarga, biru));
			body.Children.Add(tombolKeluarga);

			// These labels have fixed text and differ only in the flag that shows them. If several
			// flags are true, several warnings appear at once.
			body.Children.Add(CreateStatusLabel("Dinyatakan Tidak Ditemukan", "TidakDitemukanVisible", merah));
			body.Children.Add(CreateStatusLabel("Dinyatakan Meninggal", "MeninggalVisible", merah));
			body.Children.Add(CreateStatusLabel("Menolak Survey", "MenolakSurveyVisible", merah));

			content.Children.Add(body);
			frame.Content = content;
			return frame;
		}

		/// <summary>
		/// Binding the parameter to "." passes the whole binding context, the item itself. Only
		/// Clicked is wired and no Command is set, so the handler must read the item from the
		/// sender's CommandParameter.
		/// </summary>
		Button CreateTitikButton(string text, EventHandler handler, Color backgroundColor){
			var button = new Button();
			button.SetBinding(Button.CommandParameterProperty, ".");
			button.Text = text;
			button.Clicked += handler;
			button.Padding = new Thickness(10);
			button.HeightRequest = 40d;
			button.BackgroundColor = backgroundColor;
			button.TextColor = Color.White;
			button.Margin = new Thickness(5);
			return button;
		}

		/// <summary>
		/// visibleBinding is a property path on the binding context. The label is shown only while
		/// that property is true.
		/// </summary>
		Label CreateStatusLabel(string text, string visibleBinding, Color textColor){
			var label = new Label();
			label.Text = text;
			label.HorizontalTextAlignment = TextAlignment.Center;
			label.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label));
			label.TextColor = textColor;
			label.SetBinding(VisualElement.IsVisibleProperty, visibleBinding);
			return label;
		}
	}
} ;
