/*
 * Builds a page of editable aid rows and fills it, at construction, with one row per loaded
 * BantuanDataItem; the user can then delete, add and reset rows. Each row is a FlexLayout whose
 * BindingContext is its item, and bantuanCv's Children are the only record of which rows exist.
 * The save button is appended after the loaded rows in that same collection, so child counts
 * include it. Deleting matches rows by the clicked button's BindingContext, adding numbers a new
 * row from the child count, and resetting clears every child and reloads.
 */
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Behaviors;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]


    public partial class TambahBantuanPpks : ContentPage
    {
        /// <summary>
        /// Writes the visibility and requested height of the loader, its activity indicator and
        /// caseSelection to the console each time the page appears; these are XAML-named elements,
        /// so this relies on InitializeComponent having run.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Debugging: Log visibility and dimensions of critical components
            Console.WriteLine($"loader Visible: {loader.IsVisible}, HeightRequest: {loader.HeightRequest}");
            Console.WriteLine($"styledActivityIndicator Visible: {styledActivityIndicator.IsVisible}, HeightRequest: {styledActivityIndicator.HeightRequest}");
            Console.WriteLine($"caseSelection Visible: {caseSelection.IsVisible}, HeightRequest: {caseSelection.HeightRequest}");
        }
        public TambahBantuanPpks()
        {
            // Must come first so bantuanCv and the other named elements exist before any rows are
            // added to them.
            InitializeComponent();

            // Panggil metode TampilkanTambahBantuan ketika halaman dimuat
            TampilkanTambahBantuan();
        }
        #region Tambah Bantuan 

        // Variabel untuk menyimpan nomor urutan saat ini
        int currentOrderNumber = 1;

        /// <summary>
        /// A constructor cannot await, so this async void wrapper starts the load and the
        /// constructor returns while rows may still be loading.
        /// </summary>
        private async void TampilkanTambahBantuan()
        {
            await TampilkanTambahBantuanAsync();
        }

        /// <summary>
        /// Appends one row per item in list order, then SimpanDataButton last, so the save button
        /// sits below the loaded rows. With two items, bantuanCv ends with three children: row,
        /// row, button.
        /// </summary>
        private async Task TampilkanTambahBantuanAsync()
        {
            // Baca masalah dari file JSON
            var masalah = await BacaMasalahDariJson();

            // Tampilkan entri dan beberapa tombol aksi
            for (int i = 0; i < masalah.Count; i++)
            {


                // Buat objek entri dengan nomor urutan yang sesuai
                var entry = BuatEntryDenganNomorUrut(masalah[i]);
                bantuanCv.Children.Add(entry);
                Console.WriteLine(entry);

            }

            // Tambahkan tombol simpan
            bantuanCv.Children.Add(SimpanDataButton);
        }
        // Fungsi untuk membuat objek entri dengan nomor urutan yang sesuai
        private FlexLayout BuatEntryDenganNomorUrut(BantuanDataItem item)
        {
            
            // The item set as BindingContext is inherited by every child added below, including
            // the delete button, and DeleteRowBantuan relies on that to find this row. The entries
            // get their Text copied once from the item and have no bindings, so edits in them do
            // not flow back into the item.
            var flexLayout = new FlexLayout
            {
                HeightRequest = 50, // Sesuaikan dengan kebutuhan Anda
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BindingContext = item
            };
            


            // Shows urutan_bantuan as-is; a null value interpolates to an empty label.
            var urutanLabel = new Label
            {
                Text = $"{item.urutan_bantuan}",
                FontSize = 16,
                TextColor = Color.Black,
                Margin = new Thickness(5,10), // Untuk memberi sedikit margin di antara teks
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            var jenis_bantuanText = new Entry { Text = item.jenis_nilai_bantuan, WidthRequest = 200 };

            // The numeric keyboard only changes the on-screen keyboard; the value stays a string
            // and is not checked here.
            var volumeText = new Entry { Text = item.volume_bantuan, WidthRequest = 75, Keyboard = Keyboard.Numeric };

            var satuanText = new Entry { Text = item.satuan_bantuan, WidthRequest = 75 };

            var nilaiSatuanText = new Entry { Text = item.nilai_satuan_bantuan, WidthRequest = 100, Keyboard = Keyboard.Numeric };

            // CommandParameter carries the item, but the click handler reads BindingContext, which
            // is the same item inherited from the row layout.
            var hapusButton = new Button
            {
                CommandParameter = item,
                Text="Hapus",
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            hapusButton.Clicked += DeleteRowBantuan;
            flexLayout.Children.Add(urutanLabel);
            flexLayout.Children.Add(jenis_bantuanText);
            flexLayout.Children.Add(volumeText);
            flexLayout.Children.Add(satuanText);
            flexLayout.Children.Add(nilaiSatuanText);
            // Added in this order, which is their left-to-right order in the FlexLayout.
            flexLayout.Children.Add(hapusButton);

            return flexLayout;
        }

        // Template tampilan satu baris bantuan beserta dokumentasinya
        private DataTemplate BuatTemplateBantuan()
        {
            // The factory runs for each templated item and builds fresh views, so every delete
            // button gets its own Clicked subscription.
            return new DataTemplate(() =>
            {
                var urutanLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.Fill,
                    Margin = new Thickness(5),
                    VerticalOptions = LayoutOptions.Center
                };
                // Binding paths are plain strings that must match BantuanDataItem property names
                // exactly; a misspelt path fails silently and leaves the view empty.
                urutanLabel.SetBinding(Label.TextProperty, "urutan_bantuan");

                var gambarBarang = new Image
                {
                    HeightRequest = 40,
                    Margin = new Thickness(0, 10, 0, 10),
                    HorizontalOptions = LayoutOptions.Start
                };
                gambarBarang.SetBinding(Image.SourceProperty, "image_bantuan");

                var gambarNota = new Image
                {
                    HeightRequest = 40,
                    Margin = new Thickness(0, 10, 0, 10),
                    HorizontalOptions = LayoutOptions.Start
                };
                gambarNota.SetBinding(Image.SourceProperty, "image_nota");

                var jenisBantuanLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                    TextColor = Color.Black,
                    Margin = new Thickness(3),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                jenisBantuanLabel.SetBinding(Label.TextProperty, "jenis_nilai_bantuan");

                var hapusButton = new Button
                {
                    Text = "Hapus",
                    Padding = new Thickness(3),
                    HeightRequest = 30,
                    BackgroundColor = Color.FromHex("#DA4453"),
                    TextColor = Color.White,
                    Margin = new Thickness(10),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button))
                };
                // The "." path binds CommandParameter to the whole item rather than to one of its
                // properties.
                hapusButton.SetBinding(Button.CommandParameterProperty, ".");
                hapusButton.Clicked += DeleteRowBantuan;

                var barisLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start
                };
                barisLayout.Children.Add(urutanLabel);
                barisLayout.Children.Add(gambarBarang);
                barisLayout.Children.Add(gambarNota);
                barisLayout.Children.Add(jenisBantuanLabel);
                barisLayout.Children.Add(hapusButton);

                return new Frame
                {
                    Padding = new Thickness(5),
                    Margin = new Thickness(5),
                    HeightRequest = 60,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Content = barisLayout
                };
            });
        }

        // Event handler yang akan dipanggil saat tombol ini diklik
        private void DeleteRowBantuan(object sender, EventArgs e)
        {
            
            // This is the live Children collection. The index walks backwards so that removing a
            // child never shifts one that has not been visited yet.
            var element = bantuanCv.Children;

            for (var i = element.Count - 1; i >= 0; i--)
            {
                // Children that are not FlexLayout, such as SimpanDataButton, become null and are
                // skipped.
                var item = element[i] as FlexLayout;
                Console.WriteLine(item?.HeightRequest);
                Console.WriteLine(((Button)sender).BindingContext);
                Console.WriteLine(((Button)sender).BindingContext == item?.BindingContext);
                // == on object compares references, so only a row holding the very same
                // BantuanDataItem instance matches. Two items with equal field values are still
                // different rows.
                if (item != null && ((Button)sender).BindingContext == item.BindingContext)
                {

                    bantuanCv.Children.Remove(item);
                }

            }
            // The count includes every child, the save button too. Three rows plus the button
            // gives 4, which is above 3, so reset stays visible; after one more deletion, 3 remain
            // and it is hidden.
            ResetEntryButton.IsVisible = bantuanCv.Children.Count <= 3 ? false : true;
        }


        // Event handler untuk tombol reset masalah
        private async void ResetBantuan(object sender, EventArgs e)
        {
            try
            {
                this.loader.IsVisible = true;
                styledActivityIndicator.IsRunning = true;
                // The short delay yields to the UI thread so the loader and spinner can be drawn
                // before the rebuild starts.
                await Task.Delay(100);
                // Bersihkan entri masalah yang ditambahkan
                bantuanCv.Children.Clear();
                // Hidden because the rebuild starts again from the loaded items alone.
                ResetEntryButton.IsVisible = false;

                // Sembunyikan tombol reset
                currentOrderNumber = 0;
                // Awaited, so the loader is hidden only when the rows are back.
                await TampilkanTambahBantuanAsync();
                this.loader.IsVisible = false;
                styledActivityIndicator.IsRunning = false;
            }
            catch (Exception ex)
            {
                // Both indicators are hidden here as well, so a failed reload does not leave the
                // spinner running; only ex.Message is shown.
                this.loader.IsVisible = false;
                styledActivityIndicator.IsRunning = false;
                await DisplayAlert("Error", $"Error: {ex.Message}", "OK");
            }
        }

        // Variabel untuk pengecekan apakah masih ingin menambahkan masalah
        bool TambahBantuanLagi = true;
        // Event handler untuk tombol tambah masalah
        private async void TambahEntry(object sender, EventArgs e)
        {


            // Simpan data entri masalah yang baru ditambahkan
            await addEntryBantuanToJson();
            // Buat entri baru di bawah yang baru ditambahkan
            BantuanDataItem baru = new BantuanDataItem();
            // Runs only after addEntryBantuanToJson finishes, and an exception there stops the row
            // from being added. The number comes from the child count before the add, which
            // includes the save button and every earlier row: two loaded rows plus the button
            // gives 3, so the new row is labelled "3".
            baru.urutan_bantuan = bantuanCv.Children.Count.ToString();
            // The new item's other fields are null, so its entries start empty. The row is
            // appended after every existing child.
            var entryBaru = BuatEntryDenganNomorUrut(baru);

            // Tambahkan entri baru ke dalam daftar
            bantuanCv.Children.Add(entryBaru);

            // Periksa jika telah mencapai batas masalah maksimal
            if (Convert.ToInt32(baru.urutan_bantuan) >= 3)
            {
                // Reached once the new row's number is 3 or more; it shows reset and clears
                // TambahBantuanLagi.
                ResetEntryButton.IsVisible = true;
                TambahBantuanLagi = false;
            }
            
        }
        #endregion

        private void SimpanDataButton_ClickedAsync(object sender, EventArgs e)
        {

        }
    }

    /// <summary>
    /// Holds one aid row. Every field is a string, the volume and unit-value ones too, so numeric
    /// text is kept exactly as typed or loaded.
    /// </summary>
    public class BantuanDataItem
    {
        /// <summary>
        /// The row number as text; for added rows it comes from bantuanCv's child count.
        /// </summary>
        public string urutan_bantuan { get; set; }
        public string jenis_nilai_bantuan { get; set; }
        public string volume_bantuan { get; set; }
        public string satuan_bantuan { get; set; }

        public string nilai_satuan_bantuan { get; set; }
        /// <summary>
        /// Bound by the name string "image_bantuan" in the row template, so renaming this property
        /// breaks that binding without an error.
        /// </summary>
        public string image_bantuan { get; set; }
        public string image_nota { get; set; }
    }
}
