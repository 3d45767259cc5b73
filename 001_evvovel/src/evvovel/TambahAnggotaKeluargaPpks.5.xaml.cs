/*
 * Builds this page's visual tree from its XAML at run time, then looks up 188 named elements in
 * the page's name scope and stores each one in a field of the page, so other code in the class can
 * reach controls through fields instead of searching by name. The loading call must run first,
 * because every lookup reads the name scope it fills. The elements fall into Frame sections, each
 * holding entries, pickers, labels, images and a pair of navigation buttons; the method only binds
 * them and sets no values or handlers.
 */
using FFImageLoading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Plugin.FirebasePushNotification;
using evvovel.location;
using Plugin.BreachDetector;
using System.Net.Http;
using System.Web.Services;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace evvovel
{
    public partial class TambahAnggotaKeluargaPpks : ContentPage
    {
        /// <summary>
        /// Loads the XAML and binds named elements in one pass; it takes no input and returns
        /// nothing, and its whole effect is the field assignments. Every field set here points at
        /// the same object that sits in the page's visual tree, so changing a property through a
        /// field changes what is on screen. Assigning a different object to one of these fields
        /// later does not place that object in the tree, so the field and the page would then
        /// differ. Lookups run in sequence on the calling thread, so any exception stops the method
        /// and leaves the remaining fields unset.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Reads the XAML tied to the TambahAnggotaKeluargaPpks type and builds its elements
            // into this page, registering each x:Name in the page's name scope. Every FindByName
            // call below depends on this having finished, so moving a lookup above this line would
            // make it fail. The 188 lookups only read the scope, so their order relative to each
            // other does not change the result.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(TambahAnggotaKeluargaPpks));
            // Each lookup casts the element registered under the string to the type in angle
            // brackets. The string must match the x:Name in the XAML exactly, including case. A
            // name with no element leaves the field null, which shows up only later when code
            // reads the field. An element of a different type makes the cast throw here.
            loader = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "loader");
            // The indicator is bound to its own field, separate from the loader Frame, so code can
            // change either one without reaching through the other.
            styledActivityIndicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "styledActivityIndicator");
            // nikSearch and NikSearch differ only in the case of the first letter, and they name
            // two different elements: a Frame here and an Entry on the next line. Swapping the two
            // strings would make each cast meet the wrong type and throw.
            nikSearch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "nikSearch");
            NikSearch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NikSearch");
            NamaSearch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaSearch");
            SearchNikButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SearchNikButton");
            // DtksData is a Frame whose two Labels, nik and nama_penerima, are read-only text. The
            // editable copies of the same kinds of values are the Entries NikText and
            // NamaPenerimaText in the DataDiri Frame.
            DtksData = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DtksData");
            nik = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nik");
            nama_penerima = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "nama_penerima");
            CariUlangNIKButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CariUlangNIKButton");
            ProsesDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ProsesDataButton");
            // DataDiri is the next Frame. Its controls are text Entries, Pickers that offer fixed
            // choices, and a DatePicker. Each is bound on its own, so a control can be renamed in
            // the XAML without affecting its neighbours, as long as the string here changes with
            // it.
            DataDiri = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DataDiri");
            NikText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NikText");
            NamaPenerimaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaPenerimaText");
            NokkText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NokkText");
            // The four region Pickers are separate Picker objects. Binding them in
            // province-to-village order is only reading order; any link between their item lists
            // would have to come from other code in the class.
            PropinsiDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PropinsiDropDown");
            KabDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KabDropDown");
            KecamatanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KecamatanDropDown");
            KelurahanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KelurahanDropDown");
            AlamatText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "AlamatText");
            JenisKelaminDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "JenisKelaminDropDown");
            StatusKawinDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StatusKawinDropDown");
            TempatLahirText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "TempatLahirText");
            // TanggalLahirDt is a DatePicker, not an Entry, so the value it holds is a DateTime
            // through its Date property rather than free text.
            TanggalLahirDt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "TanggalLahirDt");
            NamaIbuKandungText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaIbuKandungText");
            // The pekerjaan controls come as a set: a search Entry, a Picker, a StackLayout
            // holding a manual Entry, and that Entry itself. The StackLayout gets its own field,
            // so the container can be handled apart from the Entry inside it. The same set appears
            // again for the Wali group and for the Sekarang group.
            SearchPekerjaanTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "SearchPekerjaanTextBox");
            PekerjaanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PekerjaanDropDown");
            IsiManualPekerjaanTarget = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "IsiManualPekerjaanTarget");
            PekerjaanUtamaTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PekerjaanUtamaTextBox");
            // Each section Frame has its own Back and Next Button bound to separate fields, so a
            // handler can tell which section's button fired by comparing the sender with these
            // fields.
            BackDiriButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDiriButton");
            NextDiriButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextDiriButton");
            // JenisPpksPicker and several later controls are cast to MultiSelectionPicker, so the
            // XAML must declare that exact type for these names. A plain Picker under one of these
            // names would make the cast throw.
            DataJenisPpks = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DataJenisPpks");
            JenisPpksPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "JenisPpksPicker");
            // Many controls in the later sections have a Label bound next to them, such as
            // SubJenisPpksLabel with SubJenisPpksPicker. Keeping a field for the caption as well
            // as the control lets code set each one separately.
            SubJenisPpksLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "SubJenisPpksLabel");
            SubJenisPpksPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "SubJenisPpksPicker");
            JenisDisabilitasLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "JenisDisabilitasLabel");
            JenisDisabilitasDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "JenisDisabilitasDropDown");
            BackJenisPpksButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackJenisPpksButton");
            NextJenisPpksButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextJenisPpksButton");
            // DokumentasiAnak is the Frame for the next section. Inside it, StackLayouts group
            // sub-blocks so each group can be handled as a unit.
            DokumentasiAnak = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiAnak");
            StatusOrangTuaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StatusOrangTuaDropDown");
            // BuktiOrtuTidakDitemukan, BuktiMeninggalAyah and BuktiMeninggalIbu each follow one
            // shape: a StackLayout, a Button and an Image. The Image field points at the element
            // that shows whatever picture other code assigns to it.
            BuktiOrtuTidakDitemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "BuktiOrtuTidakDitemukan");
            DokumentasiBuktiOrtuTidakDitemukanButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiBuktiOrtuTidakDitemukanButton");
            img_bukti_ortu_tidak_ditemukan = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_bukti_ortu_tidak_ditemukan");
            BuktiMeninggalAyah = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "BuktiMeninggalAyah");
            DokumentasiBuktiMeninggalAyahButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiBuktiMeninggalAyahButton");
            img_bukti_meninggal_ayah = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_bukti_meninggal_ayah");
            // Name and NIK Entries for ayah come after that group's Image. The same pattern
            // repeats for ibu on the lines that follow.
            NamaAyahText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaAyahText");
            NikAyahText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NikAyahText");
            BuktiMeninggalIbu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "BuktiMeninggalIbu");
            DokumentasiBuktiMeninggalIbuButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiBuktiMeninggalIbuButton");
            img_bukti_meninggal_ibu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_bukti_meninggal_ibu");
            NamaIbuText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaIbuText");
            NikIbuText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NikIbuText");
            TingkatPendidikanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "TingkatPendidikanDropDown");
            KepemilikanAktaKelahiranDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KepemilikanAktaKelahiranDropDown");
            BantuanYangPernahDiterimaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "BantuanYangPernahDiterimaDropDown");
            KeteranganBantuanText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "KeteranganBantuanText");
            TempatTinggalAnakDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "TempatTinggalAnakDropDown");
            KeberadaanAnakDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KeberadaanAnakDropDown");
            MendapatkanLayananLembagaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "MendapatkanLayananLembagaDropDown");
            // LksAnak uses a Label, a search Entry and a Picker, like the pekerjaan set but with
            // no StackLayout for manual entry.
            LksAnakLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LksAnakLabel");
            SearchLksAnakTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "SearchLksAnakTextBox");
            LksAnakDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "LksAnakDropDown");
            KeteranganTempatTinggalAnakText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "KeteranganTempatTinggalAnakText");
            KebutuhanAnakLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KebutuhanAnakLabel");
            KebutuhanAnakPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "KebutuhanAnakPicker");
            RekomendasiText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "RekomendasiText");
            LokasiHanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LokasiHanLabel");
            SpotLokasiHANDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "SpotLokasiHANDropDown");
            // DataWali is a StackLayout inside the DokumentasiAnak section, not its own Frame. Its
            // fields mirror those in DataDiri, with a Wali suffix.
            DataWali = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "DataWali");
            NikWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NikWaliText");
            NokkWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NokkWaliText");
            NamaWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaWaliText");
            PropinsiWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PropinsiWaliDropDown");
            // This string is spelled KabWaliDropdown, with a lowercase d, while its counterpart in
            // DataDiri is KabDropDown. The lookup matches case, so the XAML x:Name has to keep
            // this exact spelling for the field to be set.
            KabWaliDropdown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KabWaliDropdown");
            KecamatanWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KecamatanWaliDropDown");
            KelurahanWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KelurahanWaliDropDown");
            AlamatWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "AlamatWaliText");
            JenisKelaminWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "JenisKelaminWaliDropDown");
            StatusKawinWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StatusKawinWaliDropDown");
            TempatLahirWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "TempatLahirWaliText");
            TanggalLahirWaliDt = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DatePicker>(this, "TanggalLahirWaliDt");
            NamaIbuWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaIbuWaliText");
            // This is the second pekerjaan set, with the same four parts as in DataDiri and the
            // Wali suffix added.
            SearchPekerjaanWaliTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "SearchPekerjaanWaliTextBox");
            PekerjaanWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PekerjaanWaliDropDown");
            IsiManualPekerjaanWaliTarget = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "IsiManualPekerjaanWaliTarget");
            PekerjaanUtamaWaliTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PekerjaanUtamaWaliTextBox");
            NomorTeleponWaliText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NomorTeleponWaliText");
            HubunganWaliDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "HubunganWaliDropDown");
            // A documentation Button is followed by three Labels and an Image. The accuracy,
            // latitude and longitude names belong to Labels, so whatever they show is text. The
            // same shape repeats later for individu and ktp.
            DokumentasiKTPWaliButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiKTPWaliButton");
            accuracy_ktp_wali = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "accuracy_ktp_wali");
            latitude_ktp_wali = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_ktp_wali");
            longitude_ktp_wali = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_ktp_wali");
            img_ktp_wali = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_ktp_wali");
            BackDokumentasiAnakButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiAnakButton");
            NextDokumentasiAnakButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextDokumentasiAnakButton");
            // DokumentasiDifabel is the shortest section: two Pickers and its Back and Next pair.
            DokumentasiDifabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiDifabel");
            KepemilikanTempatTinggalDifabelDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KepemilikanTempatTinggalDifabelDropDown");
            TempatTinggalDifabelDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "TempatTinggalDifabelDropDown");
            BackDokumentasiDifabelButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiDifabelButton");
            NextDokumentasiDifabelButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextDokumentasiDifabelButton");
            // DokumentasiLansia pairs most of its questions with Pickers. The free-text answers
            // use Entries whose names end in Text.
            DokumentasiLansia = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiLansia");
            BantuanYangPernahDiterimaLansiaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "BantuanYangPernahDiterimaLansiaDropDown");
            KeteranganBantuanLansiaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "KeteranganBantuanLansiaText");
            StrukturKartuKeluargaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StrukturKartuKeluargaDropDown");
            NamaIbuLansiaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NamaIbuLansiaText");
            KepemilikanTempatTinggalDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KepemilikanTempatTinggalDropDown");
            KondisiTempatTinggalDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiTempatTinggalDropDown");
            TempatTinggalLansiaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "TempatTinggalLansiaDropDown");
            KeteranganTempatTinggalLansiaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "KeteranganTempatTinggalLansiaText");
            KemampuanAktivitasSehariHariDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KemampuanAktivitasSehariHariDropDown");
            KemampuanAktivitasInstrumentalSehariHariDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KemampuanAktivitasInstrumentalSehariHariDropDown");
            MinatBakatKeterampilanLansiaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "MinatBakatKeterampilanLansiaText");
            MasalahYgDialamiLansiaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "MasalahYgDialamiLansiaDropDown");
            // KebutuhanLansiaPicker is a MultiSelectionPicker, like KebutuhanAnakPicker in the
            // anak section, and each one has its own Label field.
            KebutuhanLansiaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KebutuhanLansiaLabel");
            KebutuhanLansiaPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "KebutuhanLansiaPicker");
            BackDokumentasiLansiaButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiLansiaButton");
            NextDokumentasiLansiaButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextDokumentasiLansiaButton");
            // DokumentasiTppoPmib has the most controls of any section. Many of its inputs come
            // with a matching Label field, named by swapping the DropDown, Text or Picker suffix
            // for Label.
            DokumentasiTppoPmib = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiTppoPmib");
            TingkatPendidikanTppoPmibDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "TingkatPendidikanTppoPmibDropDown");
            StatusHubungandalamKeluargaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "StatusHubungandalamKeluargaLabel");
            StatusHubungandalamKeluargaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StatusHubungandalamKeluargaDropDown");
            JumlahTanggunganKeluargaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "JumlahTanggunganKeluargaLabel");
            JumlahTanggunganKeluargaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "JumlahTanggunganKeluargaText");
            BantuanYangPernahDiterimaTppoPmibDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "BantuanYangPernahDiterimaTppoPmibDropDown");
            PenghasilanPerBulanSaatIniLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "PenghasilanPerBulanSaatIniLabel");
            PenghasilanPerBulanSaatIniText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PenghasilanPerBulanSaatIniText");
            KondisiFisikLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KondisiFisikLabel");
            KondisiFisikDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiFisikDropDown");
            KondisiPsikologisLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KondisiPsikologisLabel");
            KondisiPsikologisDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiPsikologisDropDown");
            KondisiPendidikanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KondisiPendidikanLabel");
            KondisiPendidikanDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiPendidikanDropDown");
            KondisiEkonomiLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KondisiEkonomiLabel");
            KondisiEkonomiDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiEkonomiDropDown");
            JumlahHutangLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "JumlahHutangLabel");
            JumlahHutangText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "JumlahHutangText");
            StatusTppoPmibDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "StatusTppoPmibDropDown");
            // KuesionerTppoPmib is a StackLayout inside the TppoPmib Frame. The controls bound
            // after it and before the section's buttons belong to the XAML inside that layout or
            // after it, depending on the markup.
            KuesionerTppoPmib = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "KuesionerTppoPmib");
            NomorPaporAtauSplpText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "NomorPaporAtauSplpText");
            NegaraPenempatanBekerjaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "NegaraPenempatanBekerjaLabel");
            NegaraPenempatanBekerjaDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "NegaraPenempatanBekerjaDropDown");
            LamaBekerjaDalamBulanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "LamaBekerjaDalamBulanLabel");
            LamaBekerjaDalamBulanText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "LamaBekerjaDalamBulanText");
            PenghasilanPerBulandiLuarNegeriLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "PenghasilanPerBulandiLuarNegeriLabel");
            PenghasilanPerBulandiLuarNegeriText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PenghasilanPerBulandiLuarNegeriText");
            AlasanBekerjadiLuarNegeriLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "AlasanBekerjadiLuarNegeriLabel");
            AlasanBekerjadiLuarNegeriDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "AlasanBekerjadiLuarNegeriDropDown");
            KondisiRentanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KondisiRentanLabel");
            // KondisiRentan and the three Eksploitasi controls are MultiSelectionPickers, each
            // with its own Label, so each needs the MultiSelectionPicker type in the XAML.
            KondisiRentanPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "KondisiRentanPicker");
            EksploitasiKetenagakerjaanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "EksploitasiKetenagakerjaanLabel");
            EksploitasiKetenagakerjaanPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "EksploitasiKetenagakerjaanPicker");
            EksploitasiPenyiksaanLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "EksploitasiPenyiksaanLabel");
            EksploitasiPenyiksaanPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "EksploitasiPenyiksaanPicker");
            EksploitasiTindakPidanaLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "EksploitasiTindakPidanaLabel");
            EksploitasiTindakPidanaPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "EksploitasiTindakPidanaPicker");
            KepemilikanTempatTinggalTppoPmibDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KepemilikanTempatTinggalTppoPmibDropDown");
            KondisiTempatTinggalTppoPmibDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "KondisiTempatTinggalTppoPmibDropDown");
            KeterampilanyangDimilikiPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "KeterampilanyangDimilikiPicker");
            // AdaRintisanUsahayangTelahDimilikiDropDown is a single-choice Picker, while
            // RintisanUsahayangTelahDimilikiPicker is a MultiSelectionPicker. The two are bound
            // separately, with no link set here.
            AdaRintisanUsahayangTelahDimilikiDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "AdaRintisanUsahayangTelahDimilikiDropDown");
            RintisanUsahayangTelahDimilikiPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "RintisanUsahayangTelahDimilikiPicker");
            PotensiWirausahaAtauBekerjaPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "PotensiWirausahaAtauBekerjaPicker");
            MinatUsahayangInginDigelutiDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "MinatUsahayangInginDigelutiDropDown");
            PerkiraanRABuntukPotensiWirausahaText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PerkiraanRABuntukPotensiWirausahaText");
            KebutuhanTppoPmibLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "KebutuhanTppoPmibLabel");
            KebutuhanTppoPmibPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.MultiSelectionPicker>(this, "KebutuhanTppoPmibPicker");
            BackDokumentasiTppoPmibButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiTppoPmibButton");
            NextDokumentasiTppoPmibButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "NextDokumentasiTppoPmibButton");
            // DokumentasiPpks is the last section Frame. Its button pair ends with
            // SimpanDataButton rather than a Next button.
            DokumentasiPpks = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "DokumentasiPpks");
            AlamatSekarangText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "AlamatSekarangText");
            // This is the third pekerjaan set, with the Sekarang suffix and the same four control
            // types as before.
            SearchPekerjaanSekarangTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "SearchPekerjaanSekarangTextBox");
            PekerjaanSekarangDropDown = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Picker>(this, "PekerjaanSekarangDropDown");
            IsiManualPekerjaanSekarangTarget = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "IsiManualPekerjaanSekarangTarget");
            PekerjaanUtamaSekarangTextBox = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Entry>(this, "PekerjaanUtamaSekarangTextBox");
            // label_dok_individu is a Label bound apart from the documentation button after it, so
            // its text can be set without touching the button.
            label_dok_individu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "label_dok_individu");
            // This documentation button follows the same shape as the KTP wali one: a Button,
            // accuracy, latitude and longitude Labels, and an Image, all with the individu suffix.
            DokumentasiIndividuButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiIndividuButton");
            accuracy_individu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "accuracy_individu");
            latitude_individu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_individu");
            longitude_individu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_individu");
            img_individu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_individu");
            // Here the same five-part shape uses the ktp suffix. These fields are separate from
            // the _ktp_wali fields, so the two groups do not share elements.
            DokumentasiKtpButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "DokumentasiKtpButton");
            accuracy_ktp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "accuracy_ktp");
            latitude_ktp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "latitude_ktp");
            longitude_ktp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "longitude_ktp");
            img_ktp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "img_ktp");
            BackDokumentasiPpksButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BackDokumentasiPpksButton");
            // This is the last lookup. Once it returns, every field named in this method has been
            // checked against the name scope; any field whose name was missing from the XAML stays
            // null.
            SimpanDataButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "SimpanDataButton");
        }
    }
}
