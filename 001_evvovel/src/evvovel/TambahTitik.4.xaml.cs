/*
 * Builds the TambahTitik page's visual tree from its XAML markup and then binds named elements of
 * that tree to fields of this partial class, so that the rest of the class can reach controls
 * directly instead of searching for them by name. Control enters through __InitComponentRuntime,
 * which first loads the markup onto this page and then runs one name lookup per field. The lookups
 * read the name scope that loading fills in, so they must come after the load call. Between them
 * the fields cover a loader overlay, selection and search panels, a list view, and a series of
 * Frames, most of which end in Back and Next or save buttons.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evvovel
{
    public partial class TambahTitik : ContentPage
    {
        /// <summary>
        /// Loads the page's markup and then assigns every named control field in one pass. Callers
        /// should treat the fields as unset until this method returns. Each lookup pairs a string
        /// with a type argument, and both must match the x:Name and the element type declared in
        /// the page's XAML. If a name is renamed in one place but not the other, or a Frame becomes
        /// a StackLayout in the markup while its lookup here still asks for Frame, that field will
        /// not get the intended control.
        /// </summary>
        private void __InitComponentRuntime() {
            // LoadFromXaml parses the markup tied to the TambahTitik type, builds the child
            // elements on this page instance and registers their x:Name values in the page's name
            // scope. Every lookup below depends on that registration. If any lookup is moved above
            // this call it runs against an empty scope and will not find its element. The lookups
            // below only read that scope and do not depend on one another, so their order among
            // themselves does not matter.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::evvovel.TambahTitik));
            // The loader Frame and the styledActivityIndicator inside it are looked up first, but
            // being first gives them no special status, since the lookups are independent.
            loader = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "loader");
            styledActivityIndicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "styledActivityIndicator");
            // The batchSelection Frame groups a Picker, BatchDropDown, with the PilihSurveyButton.
            // Keeping the Picker typed as Picker here gives the class direct access to its items
            // and selected index without a cast.
            batchSelection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "batchSelection");
            BatchDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "BatchDropDown");
            PilihSurveyButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "PilihSurveyButton");
            // The nikSearch Frame holds a prompt Label, the nik_textbox Entry and the
            // SearchNikButton. Entry is looked up as Entry so that its Text can be read and
            // written directly.
            nikSearch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "nikSearch");
            nikSearchLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nikSearchLabel");
            nik_textbox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "nik_textbox");
            SearchNikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SearchNikButton");
            // The prelistSurveyFrame block runs through the end of the prelistSurveyCv lookup. It
            // covers a sorter area with a filter Entry, the SudahDisurveyDropdown Picker, filter,
            // sort and reset buttons, two count or empty-state Labels and a CollectionView. The
            // CollectionView is the only one of its type on the page, so any item source or
            // selection handling for the list goes through prelistSurveyCv.
            prelistSurveyFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "prelistSurveyFrame");
            SorterArea = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "SorterArea");
            prelistSearchLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "prelistSearchLabel");
            filter_string_text = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "filter_string_text");
            SudahDisurveyDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "SudahDisurveyDropdown");
            FilterDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "FilterDataButton");
            SortListButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SortListButton");
            ResetDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ResetDataButton");
            TotalDataLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TotalDataLabel");
            TidakAdaDataLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TidakAdaDataLabel");
            prelistSurveyCv = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CollectionView>(this, "prelistSurveyCv");
            // The DtksData Frame shows three Labels, nama_penerima, nik and alamat, next to the
            // CariUlangNIKButton and ProsesDataButton. The field named nik is a Label and is
            // separate from the nik_textbox Entry above, so writing to one does not change the
            // other.
            DtksData = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DtksData");
            nama_penerima = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nama_penerima");
            nik = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nik");
            alamat = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "alamat");
            CariUlangNIKButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CariUlangNIKButton");
            ProsesDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ProsesDataButton");
            // The KuesionerData Frame pairs the pertanyaan_kuesioner Label with two RadioButtons.
            // These are distinct fields, so reading the chosen answer means checking each button's
            // IsChecked. Two more Labels and a Back and Next button pair follow.
            KuesionerData = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "KuesionerData");
            pertanyaan_kuesioner = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "pertanyaan_kuesioner");
            jawaban_kuesioner_ya = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>(this, "jawaban_kuesioner_ya");
            jawaban_kuesioner_tidak = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>(this, "jawaban_kuesioner_tidak");
            aspek_kuesioner = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "aspek_kuesioner");
            keterangan_kuesioner = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "keterangan_kuesioner");
            BackKuesionerButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackKuesionerButton");
            NextKuesionerButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextKuesionerButton");
            // The PernyataanMiskinPensurvey Frame holds a second RadioButton pair and the
            // CatatanPensurveyText Editor. Editor is used here, unlike the single-line Entry
            // fields elsewhere.
            PernyataanMiskinPensurvey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "PernyataanMiskinPensurvey");
            pensurvey_menyatakan_miskin_ya = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>(this, "pensurvey_menyatakan_miskin_ya");
            pensurvey_menyatakan_miskin_tidak = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.RadioButton>(this, "pensurvey_menyatakan_miskin_tidak");
            CatatanPensurveyText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "CatatanPensurveyText");
            // The DataPekerjaan Frame combines a search Entry, the PekerjaanDropDown Picker and
            // the IsiManualPekerjaanTarget StackLayout containing PekerjaanUtamaTextBox. It also
            // includes the rekapKuesioner StackLayout. Both StackLayouts are looked up as
            // StackLayout, not Frame, so the type arguments must stay in step with the markup if
            // either container changes.
            DataPekerjaan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DataPekerjaan");
            SearchPekerjaanTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "SearchPekerjaanTextBox");
            PekerjaanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PekerjaanDropDown");
            IsiManualPekerjaanTarget = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "IsiManualPekerjaanTarget");
            PekerjaanUtamaTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PekerjaanUtamaTextBox");
            rekapKuesioner = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "rekapKuesioner");
            BackPekerjaanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackPekerjaanButton");
            NextPekerjaanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextPekerjaanButton");
            // The InvestigasiUjiPetik Frame repeats one shape three times: a Picker followed by a
            // nominal Label and Entry. This covers the IsMenerimaBantuan, IsDirupakanSembako and
            // IsAdaPotongan groups. After them come a retake button, the ImgFotoUndangan Image and
            // a Back and Next pair.
            InvestigasiUjiPetik = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "InvestigasiUjiPetik");
            IsMenerimaBantuanDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "IsMenerimaBantuanDropdown");
            NominalDiterimaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "NominalDiterimaLabel");
            NominalDiterimaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NominalDiterimaText");
            IsDirupakanSembakoDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "IsDirupakanSembakoDropdown");
            NominalSembakoLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "NominalSembakoLabel");
            NominalSembakoText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NominalSembakoText");
            IsAdaPotonganDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "IsAdaPotonganDropdown");
            NominalPotonganLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "NominalPotonganLabel");
            NominalPotonganText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NominalPotonganText");
            AmbilUlangFotoUndanganButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "AmbilUlangFotoUndanganButton");
            ImgFotoUndangan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "ImgFotoUndangan");
            BackInvestigasiUjiPetikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackInvestigasiUjiPetikButton");
            NextInvestigasiUjiPetikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextInvestigasiUjiPetikButton");
            // The InvestigasiDapodik Frame holds two Pickers and two Entries, then its Back and
            // Next pair.
            InvestigasiDapodik = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "InvestigasiDapodik");
            PartisipasiSekolahDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PartisipasiSekolahDropdown");
            KelasTertinggiDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KelasTertinggiDropdown");
            NamaSekolahTerakhirText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaSekolahTerakhirText");
            AlasanTidakSekolahText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "AlasanTidakSekolahText");
            BackInvestigasiDapodikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackInvestigasiDapodikButton");
            NextInvestigasiDapodikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextInvestigasiDapodikButton");
            // The InvestigasiDistribusiKartu Frame pairs the IsMendapatkanKartuDropdown Picker
            // with two Labels, a retake button, the ImgFotoDistribusiKartu Image and a Back and
            // Next pair. Here the retake button's field name has no Button suffix,
            // AmbilUlangFotoDistribusiKartu, unlike the other retake buttons.
            InvestigasiDistribusiKartu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "InvestigasiDistribusiKartu");
            IsMendapatkanKartuDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "IsMendapatkanKartuDropdown");
            LblInstruksiUntukPendamping = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LblInstruksiUntukPendamping");
            LblFotoDistribusiKartu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LblFotoDistribusiKartu");
            AmbilUlangFotoDistribusiKartu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "AmbilUlangFotoDistribusiKartu");
            ImgFotoDistribusiKartu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "ImgFotoDistribusiKartu");
            BackInvestigasiDistribusiKartuButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackInvestigasiDistribusiKartuButton");
            NextInvestigasiDistribusiKartuButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextInvestigasiDistribusiKartuButton");
            // The ResertifikasiPkh Frame holds a Picker, a Label and Entry pair for
            // PendapatanPerBulan, the KeteranganLayakTidakText Editor and its Back and Next pair.
            ResertifikasiPkh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "ResertifikasiPkh");
            KepemilikanRumahDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KepemilikanRumahDropdown");
            PendapatanPerBulanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "PendapatanPerBulanLabel");
            PendapatanPerBulanText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PendapatanPerBulanText");
            KeteranganLayakTidakText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "KeteranganLayakTidakText");
            BackResertifikasiPkhButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackResertifikasiPkhButton");
            NextResertifikasiPkhButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextResertifikasiPkhButton");
            // The MapData Frame exposes the keteranganKoordinat, latitude and longitude Labels
            // together with a retake button and the ImgFotoRumah Image. It ends with a Back button
            // and SimpanDataButton rather than a Next button, which sets it apart from the Frames
            // above.
            MapData = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "MapData");
            keteranganKoordinat = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "keteranganKoordinat");
            latitude = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude");
            longitude = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude");
            AmbilUlangFotoRumahButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "AmbilUlangFotoRumahButton");
            ImgFotoRumah = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "ImgFotoRumah");
            BackDokumentasiLokasiPpksButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiLokasiPpksButton");
            SimpanDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SimpanDataButton");
            // The DokumentasiMeninggal Frame and DokumentasiMenolakDisurvey Frame share the same
            // layout. Each has a button, a latitude Label, a longitude Label, an Image, an Editor,
            // a Back button and its own save button, with field names that differ only by their
            // suffix. Code that handles one of these layouts has to target the matching suffix,
            // since every control is a separate field.
            DokumentasiMeninggal = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiMeninggal");
            DokumentasiTempatTinggalMeninggalButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiTempatTinggalMeninggalButton");
            latitude_tempat_tinggal_meninggal = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_tempat_tinggal_meninggal");
            longitude_tempat_tinggal_meninggal = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_tempat_tinggal_meninggal");
            img_tempat_tinggal_meninggal = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_tempat_tinggal_meninggal");
            CatatanPensurveyMeninggalText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "CatatanPensurveyMeninggalText");
            BackDokumentasiMeninggalButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiMeninggalButton");
            SimpanDataMeninggalButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SimpanDataMeninggalButton");
            DokumentasiMenolakDisurvey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiMenolakDisurvey");
            DokumentasiTempatTinggalMenolakDisurveyButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiTempatTinggalMenolakDisurveyButton");
            latitude_tempat_tinggal_menolak_disurvey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_tempat_tinggal_menolak_disurvey");
            longitude_tempat_tinggal_menolak_disurvey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_tempat_tinggal_menolak_disurvey");
            img_tempat_tinggal_menolak_disurvey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_tempat_tinggal_menolak_disurvey");
            CatatanPensurveyMenolakDisurveyText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "CatatanPensurveyMenolakDisurveyText");
            BackDokumentasiMenolakDisurveyButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiMenolakDisurveyButton");
            SimpanDataMenolakDisurveyButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SimpanDataMenolakDisurveyButton");
            // The DokumentasiTidakDitemukan Frame follows the same layout with one extra Label,
            // nama_nik_target_survey, placed before its button. This is the last lookup block, so
            // SimpanDataTidakDitemukanButton is the final field assigned before the method
            // returns.
            DokumentasiTidakDitemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiTidakDitemukan");
            nama_nik_target_survey = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nama_nik_target_survey");
            AmbilGambarBuktiTidakDitemukanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "AmbilGambarBuktiTidakDitemukanButton");
            latitude_tidak_ditemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_tidak_ditemukan");
            longitude_tidak_ditemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_tidak_ditemukan");
            img_tidak_ditemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_tidak_ditemukan");
            CatatanPensurveyTidakDitemukanText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Editor>(this, "CatatanPensurveyTidakDitemukanText");
            BackDokumentasiTidakTemukanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiTidakTemukanButton");
            SimpanDataTidakDitemukanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SimpanDataTidakDitemukanButton");
        }
    }
}
