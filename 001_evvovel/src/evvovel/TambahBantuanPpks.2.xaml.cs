/*
 * Builds this page's control tree in code and wires button and picker events to handlers.
 */
namespace evvovel {
    
    
    public partial class TambahBantuanPpks : global::Xamarin.Forms.ContentPage {
        

        /// <summary>
        /// Item template content is built on demand by the nested loader, not here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            string glyph = "\uf067";
            global::Xamarin.Forms.FontImageSource icon = new global::Xamarin.Forms.FontImageSource();
            global::Xamarin.Forms.Image imglogoback = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Label _hTitleLogo = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.FlexLayout _cekTopfilter = new global::Xamarin.Forms.FlexLayout();
            global::Xamarin.Forms.Frame _headerView = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.ActivityIndicator styledActivityIndicator = new global::Xamarin.Forms.ActivityIndicator();
            global::Xamarin.Forms.Frame loader = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.Label pilihTugasLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Picker KasusSikspaduDropDown = new global::Xamarin.Forms.Picker();
            global::Xamarin.Forms.Label DetilKasus = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label DetilKategori = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label DetilSumber = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Button PilihKasusButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.StackLayout caseSelectionLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Frame caseSelection = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.Label latitude_bantuan = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label koordinatSeparator = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Label longitude_bantuan = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.StackLayout koordinatLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Button DokumentasiBarangButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.Image img_barang = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Frame barangFrame = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.Label fotoKeteranganLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Button DokumentasiNotaButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.Image img_nota = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Frame notaFrame = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.StackLayout dokumentasiLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label jenisBantuanLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Entry JenisBantuanText = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.StackLayout jenisBantuanLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label volumeLabel = new global::Xamarin.Forms.Label();
            global::appglobal.LongMaskedEntryBehavior volumeMaskBehavior = new global::appglobal.LongMaskedEntryBehavior();
            global::Xamarin.Forms.Entry VolumeText = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.StackLayout volumeLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label satuanLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.Entry SatuanText = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.StackLayout satuanLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout volumeSatuanLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label nilaiSatuanLabel = new global::Xamarin.Forms.Label();
            global::appglobal.LongMaskedEntryBehavior nilaiSatuanMaskBehavior = new global::appglobal.LongMaskedEntryBehavior();
            global::Xamarin.Forms.Entry NilaiSatuanText = new global::Xamarin.Forms.Entry();
            global::Xamarin.Forms.StackLayout nilaiSatuanLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Button tambahEntryButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.StackLayout entryLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Grid inputGrid = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.Grid gridBantuan = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.StackLayout bantuanLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Label TidakAdaDataLabel = new global::Xamarin.Forms.Label();
            global::Xamarin.Forms.DataTemplate krisbapData = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.FlexLayout bantuanCv = new global::Xamarin.Forms.FlexLayout();
            global::Xamarin.Forms.Button ResetEntryButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.Button SimpanDataButton = new global::Xamarin.Forms.Button();
            global::Xamarin.Forms.StackLayout actionLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.StackLayout dataLayout = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.ScrollView formLayoutScrollview = new global::Xamarin.Forms.ScrollView();
            global::Xamarin.Forms.StackLayout formContent = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Frame DokumentasiBantuan = new global::Xamarin.Forms.Frame();
            global::Xamarin.Forms.StackLayout masterWrapper = new global::Xamarin.Forms.StackLayout();
            global::Xamarin.Forms.Internals.INameScope namescope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this);
            if ((namescope == null)) {
                namescope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, namescope);
            namescope.RegisterName("loader", loader);
            if ((loader.StyleId == null)) {
                loader.StyleId = "loader";
            }
            namescope.RegisterName("styledActivityIndicator", styledActivityIndicator);
            if ((styledActivityIndicator.StyleId == null)) {
                styledActivityIndicator.StyleId = "styledActivityIndicator";
            }
            namescope.RegisterName("caseSelection", caseSelection);
            if ((caseSelection.StyleId == null)) {
                caseSelection.StyleId = "caseSelection";
            }
            namescope.RegisterName("KasusSikspaduDropDown", KasusSikspaduDropDown);
            if ((KasusSikspaduDropDown.StyleId == null)) {
                KasusSikspaduDropDown.StyleId = "KasusSikspaduDropDown";
            }
            namescope.RegisterName("DetilKasus", DetilKasus);
            if ((DetilKasus.StyleId == null)) {
                DetilKasus.StyleId = "DetilKasus";
            }
            namescope.RegisterName("DetilKategori", DetilKategori);
            if ((DetilKategori.StyleId == null)) {
                DetilKategori.StyleId = "DetilKategori";
            }
            namescope.RegisterName("DetilSumber", DetilSumber);
            if ((DetilSumber.StyleId == null)) {
                DetilSumber.StyleId = "DetilSumber";
            }
            namescope.RegisterName("PilihKasusButton", PilihKasusButton);
            if ((PilihKasusButton.StyleId == null)) {
                PilihKasusButton.StyleId = "PilihKasusButton";
            }
            namescope.RegisterName("DokumentasiBantuan", DokumentasiBantuan);
            if ((DokumentasiBantuan.StyleId == null)) {
                DokumentasiBantuan.StyleId = "DokumentasiBantuan";
            }
            namescope.RegisterName("latitude_bantuan", latitude_bantuan);
            if ((latitude_bantuan.StyleId == null)) {
                latitude_bantuan.StyleId = "latitude_bantuan";
            }
            namescope.RegisterName("longitude_bantuan", longitude_bantuan);
            if ((longitude_bantuan.StyleId == null)) {
                longitude_bantuan.StyleId = "longitude_bantuan";
            }
            namescope.RegisterName("DokumentasiBarangButton", DokumentasiBarangButton);
            if ((DokumentasiBarangButton.StyleId == null)) {
                DokumentasiBarangButton.StyleId = "DokumentasiBarangButton";
            }
            namescope.RegisterName("img_barang", img_barang);
            if ((img_barang.StyleId == null)) {
                img_barang.StyleId = "img_barang";
            }
            namescope.RegisterName("DokumentasiNotaButton", DokumentasiNotaButton);
            if ((DokumentasiNotaButton.StyleId == null)) {
                DokumentasiNotaButton.StyleId = "DokumentasiNotaButton";
            }
            namescope.RegisterName("img_nota", img_nota);
            if ((img_nota.StyleId == null)) {
                img_nota.StyleId = "img_nota";
            }
            namescope.RegisterName("JenisBantuanText", JenisBantuanText);
            if ((JenisBantuanText.StyleId == null)) {
                JenisBantuanText.StyleId = "JenisBantuanText";
            }
            namescope.RegisterName("VolumeText", VolumeText);
            if ((VolumeText.StyleId == null)) {
                VolumeText.StyleId = "VolumeText";
            }
            namescope.RegisterName("SatuanText", SatuanText);
            if ((SatuanText.StyleId == null)) {
                SatuanText.StyleId = "SatuanText";
            }
            namescope.RegisterName("NilaiSatuanText", NilaiSatuanText);
            if ((NilaiSatuanText.StyleId == null)) {
                NilaiSatuanText.StyleId = "NilaiSatuanText";
            }
            namescope.RegisterName("tambahEntryButton", tambahEntryButton);
            if ((tambahEntryButton.StyleId == null)) {
                tambahEntryButton.StyleId = "tambahEntryButton";
            }
            namescope.RegisterName("TidakAdaDataLabel", TidakAdaDataLabel);
            if ((TidakAdaDataLabel.StyleId == null)) {
                TidakAdaDataLabel.StyleId = "TidakAdaDataLabel";
            }
            namescope.RegisterName("bantuanCv", bantuanCv);
            if ((bantuanCv.StyleId == null)) {
                bantuanCv.StyleId = "bantuanCv";
            }
            namescope.RegisterName("ResetEntryButton", ResetEntryButton);
            if ((ResetEntryButton.StyleId == null)) {
                ResetEntryButton.StyleId = "ResetEntryButton";
            }
            namescope.RegisterName("SimpanDataButton", SimpanDataButton);
            if ((SimpanDataButton.StyleId == null)) {
                SimpanDataButton.StyleId = "SimpanDataButton";
            }
            this.loader = loader;
            this.styledActivityIndicator = styledActivityIndicator;
            this.caseSelection = caseSelection;
            this.KasusSikspaduDropDown = KasusSikspaduDropDown;
            this.DetilKasus = DetilKasus;
            this.DetilKategori = DetilKategori;
            this.DetilSumber = DetilSumber;
            this.PilihKasusButton = PilihKasusButton;
            this.DokumentasiBantuan = DokumentasiBantuan;
            this.latitude_bantuan = latitude_bantuan;
            this.longitude_bantuan = longitude_bantuan;
            this.DokumentasiBarangButton = DokumentasiBarangButton;
            this.img_barang = img_barang;
            this.DokumentasiNotaButton = DokumentasiNotaButton;
            this.img_nota = img_nota;
            this.JenisBantuanText = JenisBantuanText;
            this.VolumeText = VolumeText;
            this.SatuanText = SatuanText;
            this.NilaiSatuanText = NilaiSatuanText;
            this.tambahEntryButton = tambahEntryButton;
            this.TidakAdaDataLabel = TidakAdaDataLabel;
            this.bantuanCv = bantuanCv;
            this.ResetEntryButton = ResetEntryButton;
            this.SimpanDataButton = SimpanDataButton;
            _headerView.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(1, 1, 1, 1));
            _headerView.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
            _headerView.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, ((float)(0)));
            _headerView.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            _cekTopfilter.SetValue(global::Xamarin.Forms.FlexLayout.AlignContentProperty, global::Xamarin.Forms.FlexAlignContent.SpaceAround);
            _cekTopfilter.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(20, 10, 0, 10));
            _cekTopfilter.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            icon.SetValue(global::Xamarin.Forms.FontImageSource.FontFamilyProperty, "FontAwesome5Regular");
            icon.SetValue(global::Xamarin.Forms.FontImageSource.SizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Large, typeof(global::Xamarin.Forms.FontImageSource)));
            icon.SetValue(global::Xamarin.Forms.FontImageSource.GlyphProperty, glyph);
            icon.SetValue(global::Xamarin.Forms.FontImageSource.ColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            imglogoback.SetValue(global::Xamarin.Forms.Image.SourceProperty, icon);
            _cekTopfilter.Children.Add(imglogoback);
            _hTitleLogo.SetValue(global::Xamarin.Forms.Label.TextProperty, "  TAMBAHKAN BANTUAN");
            _hTitleLogo.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
            _hTitleLogo.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            _hTitleLogo.SetValue(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            _cekTopfilter.Children.Add(_hTitleLogo);
            _headerView.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, _cekTopfilter);
            masterWrapper.Children.Add(_headerView);
            loader.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(1, 1, 1, 1));
            loader.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
            loader.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, ((float)(0)));
            loader.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            loader.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            loader.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            styledActivityIndicator.SetValue(global::Xamarin.Forms.ActivityIndicator.ColorProperty, global::Xamarin.Forms.Color.Gray);
            styledActivityIndicator.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            styledActivityIndicator.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            styledActivityIndicator.SetValue(global::Xamarin.Forms.ActivityIndicator.IsRunningProperty, ((bool)(true)));
            loader.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, styledActivityIndicator);
            masterWrapper.Children.Add(loader);
            caseSelection.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, false);
            caseSelection.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            caseSelectionLayout.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
            pilihTugasLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Pilih Tugas Bantuan Untuk Dihandle");
            pilihTugasLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            pilihTugasLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            caseSelectionLayout.Children.Add(pilihTugasLabel);
            KasusSikspaduDropDown.SetValue(global::Xamarin.Forms.Picker.TitleProperty, "Kasus NORROFEN-CC");
            KasusSikspaduDropDown.SelectedIndexChanged += this.DisplayDetilKasus;
            KasusSikspaduDropDown.SetValue(global::Xamarin.Forms.Picker.FontSizeProperty, 16d);
            KasusSikspaduDropDown.SetValue(global::Xamarin.Forms.Picker.TextColorProperty, global::Xamarin.Forms.Color.Black);
            KasusSikspaduDropDown.SetValue(global::Xamarin.Forms.Picker.TitleColorProperty, global::Xamarin.Forms.Color.Black);
            caseSelectionLayout.Children.Add(KasusSikspaduDropDown);
            DetilKasus.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            DetilKasus.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            DetilKasus.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            caseSelectionLayout.Children.Add(DetilKasus);
            DetilKategori.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            DetilKategori.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            DetilKategori.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            caseSelectionLayout.Children.Add(DetilKategori);
            DetilSumber.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            DetilSumber.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            DetilSumber.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            caseSelectionLayout.Children.Add(DetilSumber);
            PilihKasusButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Pilih Tugas Bantuan");
            PilihKasusButton.Clicked += this.DisplayDokumentasiBantuan;
            PilihKasusButton.SetValue(global::Xamarin.Forms.Button.ContentLayoutProperty, new global::Xamarin.Forms.Button.ButtonContentLayout(global::Xamarin.Forms.Button.ButtonContentLayout.ImagePosition.Left, 0));
            PilihKasusButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            PilihKasusButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, new global::Xamarin.Forms.Color(1, 1, 1, 1));
            PilihKasusButton.SetValue(global::Xamarin.Forms.Button.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Button)));
            PilihKasusButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(20, 0, 40, 0));
            caseSelectionLayout.Children.Add(PilihKasusButton);
            caseSelection.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, caseSelectionLayout);
            masterWrapper.Children.Add(caseSelection);
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(1, 1, 1, 1));
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(16, 0, 8, 0));
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, ((float)(0)));
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, true);
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 0));
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            formContent.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            formContent.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
            formContent.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 0));
            bantuanLayout.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 0));
            koordinatLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            koordinatLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            latitude_bantuan.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            latitude_bantuan.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            latitude_bantuan.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            koordinatLayout.Children.Add(latitude_bantuan);
            koordinatSeparator.SetValue(global::Xamarin.Forms.Label.TextProperty, ", ");
            koordinatSeparator.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            koordinatSeparator.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            koordinatLayout.Children.Add(koordinatSeparator);
            longitude_bantuan.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            longitude_bantuan.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            longitude_bantuan.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.FromRgb(169, 169, 169));
            koordinatLayout.Children.Add(longitude_bantuan);
            bantuanLayout.Children.Add(koordinatLayout);
            gridBantuan.SetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty, ((global::Xamarin.Forms.RowDefinitionCollection)(new global::Xamarin.Forms.RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("300, Auto, *"))));
            inputGrid.SetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty, ((global::Xamarin.Forms.ColumnDefinitionCollection)(new global::Xamarin.Forms.ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, *"))));
            inputGrid.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            dokumentasiLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            dokumentasiLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            dokumentasiLayout.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Ambil Foto Barang");
            DokumentasiBarangButton.Clicked += this.AmbilGambarBarang;
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(25)));
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.White);
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, true);
            DokumentasiBarangButton.SetValue(global::Xamarin.Forms.Button.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Button)));
            dokumentasiLayout.Children.Add(DokumentasiBarangButton);
            barangFrame.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
            barangFrame.SetValue(global::Xamarin.Forms.Frame.HasShadowProperty, false);
            barangFrame.SetValue(global::Xamarin.Forms.Frame.BorderColorProperty, global::Xamarin.Forms.Color.Gray);
            barangFrame.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            barangFrame.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, ((float)(2)));
            barangFrame.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(80)));
            barangFrame.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            img_barang.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(80)));
            barangFrame.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, img_barang);
            dokumentasiLayout.Children.Add(barangFrame);
            fotoKeteranganLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "");
            fotoKeteranganLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)));
            fotoKeteranganLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            dokumentasiLayout.Children.Add(fotoKeteranganLabel);
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Ambil Foto Nota");
            DokumentasiNotaButton.Clicked += this.AmbilGambarNota;
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(2));
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(25)));
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.White);
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, true);
            DokumentasiNotaButton.SetValue(global::Xamarin.Forms.Button.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Button)));
            dokumentasiLayout.Children.Add(DokumentasiNotaButton);
            notaFrame.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0));
            notaFrame.SetValue(global::Xamarin.Forms.Frame.HasShadowProperty, false);
            notaFrame.SetValue(global::Xamarin.Forms.Frame.BorderColorProperty, global::Xamarin.Forms.Color.Gray);
            notaFrame.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            notaFrame.SetValue(global::Xamarin.Forms.Frame.CornerRadiusProperty, ((float)(2)));
            notaFrame.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(80)));
            notaFrame.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            img_nota.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(80)));
            img_nota.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0));
            notaFrame.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, img_nota);
            dokumentasiLayout.Children.Add(notaFrame);
            inputGrid.Children.Add(dokumentasiLayout);
            entryLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            entryLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            entryLayout.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            jenisBantuanLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            jenisBantuanLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            jenisBantuanLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Jenis Bantuan");
            jenisBantuanLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            jenisBantuanLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            jenisBantuanLayout.Children.Add(jenisBantuanLabel);
            JenisBantuanText.SetValue(global::Xamarin.Forms.Entry.TextProperty, "");
            JenisBantuanText.SetValue(global::Xamarin.Forms.Entry.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Medium, typeof(global::Xamarin.Forms.Entry)));
            JenisBantuanText.SetValue(global::Xamarin.Forms.Entry.TextColorProperty, global::Xamarin.Forms.Color.Black);
            jenisBantuanLayout.Children.Add(JenisBantuanText);
            entryLayout.Children.Add(jenisBantuanLayout);
            volumeSatuanLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            volumeSatuanLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            volumeLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            volumeLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            volumeLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Volume");
            volumeLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            volumeLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            volumeLayout.Children.Add(volumeLabel);
            VolumeText.SetValue(global::Xamarin.Forms.Entry.TextProperty, "");
            VolumeText.SetValue(global::Xamarin.Forms.Entry.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Medium, typeof(global::Xamarin.Forms.Entry)));
            VolumeText.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, global::Xamarin.Forms.Keyboard.Numeric);
            VolumeText.SetValue(global::Xamarin.Forms.Entry.TextColorProperty, global::Xamarin.Forms.Color.Black);
            VolumeText.Behaviors.Add(volumeMaskBehavior);
            volumeLayout.Children.Add(VolumeText);
            volumeSatuanLayout.Children.Add(volumeLayout);
            satuanLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            satuanLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            satuanLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Satuan");
            satuanLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            satuanLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            satuanLayout.Children.Add(satuanLabel);
            SatuanText.SetValue(global::Xamarin.Forms.Entry.TextProperty, "");
            SatuanText.SetValue(global::Xamarin.Forms.Entry.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Medium, typeof(global::Xamarin.Forms.Entry)));
            SatuanText.SetValue(global::Xamarin.Forms.Entry.TextColorProperty, global::Xamarin.Forms.Color.Black);
            satuanLayout.Children.Add(SatuanText);
            volumeSatuanLayout.Children.Add(satuanLayout);
            entryLayout.Children.Add(volumeSatuanLayout);
            nilaiSatuanLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            nilaiSatuanLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            nilaiSatuanLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "Nilai Satuan");
            nilaiSatuanLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            nilaiSatuanLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Black);
            nilaiSatuanLayout.Children.Add(nilaiSatuanLabel);
            NilaiSatuanText.SetValue(global::Xamarin.Forms.Entry.TextProperty, "");
            NilaiSatuanText.SetValue(global::Xamarin.Forms.Entry.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Medium, typeof(global::Xamarin.Forms.Entry)));
            NilaiSatuanText.SetValue(global::Xamarin.Forms.InputView.KeyboardProperty, global::Xamarin.Forms.Keyboard.Numeric);
            NilaiSatuanText.SetValue(global::Xamarin.Forms.Entry.TextColorProperty, global::Xamarin.Forms.Color.Black);
            NilaiSatuanText.Behaviors.Add(nilaiSatuanMaskBehavior);
            nilaiSatuanLayout.Children.Add(NilaiSatuanText);
            entryLayout.Children.Add(nilaiSatuanLayout);
            tambahEntryButton.Clicked += this.TambahEntry;
            tambahEntryButton.SetValue(global::Xamarin.Forms.VisualElement.IsEnabledProperty, ((bool)(true)));
            tambahEntryButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Tambah Entry");
            tambahEntryButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            tambahEntryButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.White);
            tambahEntryButton.SetValue(global::Xamarin.Forms.Button.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Button)));
            tambahEntryButton.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(40)));
            tambahEntryButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
            tambahEntryButton.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
            entryLayout.Children.Add(tambahEntryButton);
            inputGrid.Children.Add(entryLayout);
            gridBantuan.Children.Add(inputGrid);
            bantuanLayout.Children.Add(gridBantuan);
            formContent.Children.Add(bantuanLayout);
            formLayoutScrollview.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            dataLayout.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            TidakAdaDataLabel.SetValue(global::Xamarin.Forms.Label.TextProperty, "TIDAK ADA DATA");
            TidakAdaDataLabel.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
            TidakAdaDataLabel.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Default, typeof(global::Xamarin.Forms.Label)));
            TidakAdaDataLabel.SetValue(global::Xamarin.Forms.Label.TextColorProperty, new global::Xamarin.Forms.Color(0.854901969432831, 0.266666680574417, 0.325490206480026, 1));
            TidakAdaDataLabel.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, true);
            dataLayout.Children.Add(TidakAdaDataLabel);
            bantuanCv.SetValue(global::Xamarin.Forms.FlexLayout.DirectionProperty, global::Xamarin.Forms.FlexDirection.Column);
            global::evvovel.TambahBantuanPpks.fa templateLoader = new global::evvovel.TambahBantuanPpks.fa();
            templateLoader.parentValues = new object[] {
                    krisbapData,
                    bantuanCv,
                    dataLayout,
                    formLayoutScrollview,
                    formContent,
                    DokumentasiBantuan,
                    masterWrapper,
                    this};
            templateLoader.root = this;
            ((global::Xamarin.Forms.Internals.IDataTemplate)(krisbapData)).LoadTemplate = new global::System.Func<object>(templateLoader.LoadDataTemplate);
            bantuanCv.SetValue(global::Xamarin.Forms.BindableLayout.ItemTemplateProperty, krisbapData);
            dataLayout.Children.Add(bantuanCv);
            actionLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
            actionLayout.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            actionLayout.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            actionLayout.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0, 0, 0, 0));
            ResetEntryButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Reset Entry");
            ResetEntryButton.Clicked += this.ResetEntry;
            ResetEntryButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
            ResetEntryButton.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(40)));
            ResetEntryButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.854901969432831, 0.266666680574417, 0.325490206480026, 1));
            ResetEntryButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.White);
            ResetEntryButton.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
            ResetEntryButton.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            actionLayout.Children.Add(ResetEntryButton);
            SimpanDataButton.SetValue(global::Xamarin.Forms.Button.TextProperty, "Simpan Data");
            SimpanDataButton.Clicked += this.SimpanData;
            SimpanDataButton.SetValue(global::Xamarin.Forms.Button.PaddingProperty, new global::Xamarin.Forms.Thickness(10));
            SimpanDataButton.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, ((double)(40)));
            SimpanDataButton.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.231372550129890, 0.686274528503418, 0.854901969432831, 1));
            SimpanDataButton.SetValue(global::Xamarin.Forms.Button.TextColorProperty, global::Xamarin.Forms.Color.White);
            SimpanDataButton.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5));
            SimpanDataButton.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            actionLayout.Children.Add(SimpanDataButton);
            dataLayout.Children.Add(actionLayout);
            formLayoutScrollview.Content = dataLayout;
            formContent.Children.Add(formLayoutScrollview);
            DokumentasiBantuan.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, formContent);
            masterWrapper.Children.Add(DokumentasiBantuan);
            this.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, masterWrapper);
        }
    }
}
