/*
 * Drives the host through the aid form and the other-assignment form as logged-in officers, then
 * checks both the screens and what the stage's server state holds. Device supplies the photo file
 * and the fixed location the host reads from its environment. TakePhotos and AddLine are the steps
 * each aid line repeats, and photos are taken again before every line because the form refuses a
 * line whose item and receipt photos are empty.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>Aid given on "Beri bantuan" cases and the results of other assignments.</summary>
    public class BantuanTests
    {
        /// <summary>
        /// Settings handed to the host process: a photo file to return for each capture and a
        /// location written as latitude,longitude, which the saved records hold as -6.9 and 107.6.
        /// </summary>
        static Dictionary<string, string> Device() => new Dictionary<string, string>
        {
            ["EVVOVEL_PHOTO"] = Screens.Photo(),
            ["EVVOVEL_LOCATION"] = "-6.9,107.6",
        };

        /// <summary>
        /// Captures the item photo, then the receipt photo, answering the dialog after each capture
        /// with Ok before the next tap.
        /// </summary>
        static void TakePhotos(HostProcess host)
        {
            host.Do("tap DokumentasiBarangButton");
            host.Do("answer Ok");
            host.Do("tap DokumentasiNotaButton");
            host.Do("answer Ok");
        }

        /// <summary>
        /// Fills the four fields of one aid line and taps add, returning the screen so callers can
        /// read either the refusal or the updated list.
        /// </summary>
        static string AddLine(HostProcess host, string kind, string volume, string unit, string unitValue)
        {
            host.Do("type JenisBantuanText " + kind);
            host.Do("type VolumeText " + volume);
            host.Do("type SatuanText " + unit);
            host.Do("type NilaiSatuanText " + unitValue);
            return host.Do("tap tambahEntryButton");
        }

        [Fact]
        public void Aid_lines_each_need_their_photos_and_are_saved_with_them()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            host.Do("tap InsertBantuanPpksButton");
            host.Do("pick KasusSikspaduDropDown Kasus 111: Bantuan lansia telantar di Kelurahan Dago");
            host.Do("tap PilihKasusButton");
            Assert.Contains("latitude_bantuan: -6.9", host.Do("answer Ok"));

            // Without photos the line is refused with both missing-photo messages, and closing the
            // alert shows the list still empty.
            var refused = AddLine(host, "Beras", "3", "kg", "15000");
            Assert.Contains("Foto barang belum diisi!\nFoto nota belum diisi!", refused);
            Assert.Contains("TidakAdaDataLabel", host.Do("answer Ok"));

            // The typed fields survive the refusal, so tapping add again after the photos adds the
            // line; its value is volume times unit value, 3 × 15000 = 45000, shown grouped as
            // 45.000.
            TakePhotos(host);
            Assert.Contains("label: Beras\n45.000", host.Do("tap tambahEntryButton"));
            TakePhotos(host);
            var two = AddLine(host, "Minyak", "2", "liter", "20000");
            // Screens.After finds the Hapus button that follows the Beras label, so only that line
            // is removed.
            host.Do("tap " + Screens.After(two, "label: Beras", "Hapus"));
            TakePhotos(host);
            var lines = AddLine(host, "Kursi roda", "1", "unit", "750000");
            Assert.DoesNotContain("Beras", lines);
            Assert.Contains("label: 2", lines);

            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
            // Only the two remaining lines are stored, in the order added, each with value volume
            // × unit value: 2 × 20000 = 40000 and 1 × 750000 = 750000.
            var stored = stage.State.PpksBantuan.Where(b => b.sikspadu_transaction_id == 111).ToList();
            Assert.Equal(new[] { ("Minyak", 2L, "liter", 20000L, 40000L), ("Kursi roda", 1L, "unit", 750000L, 750000L) },
                stored.Select(b => (b.jenis_bantuan, b.volume_bantuan, b.satuan_bantuan, b.nilai_satuan_bantuan, b.nilai_bantuan)));
            // Two photos per stored line give four paths; requiring four distinct non-empty ones
            // shows each capture was kept as its own file.
            var photos = stored.SelectMany(b => new[] { b.lokasi_foto_nota, b.lokasi_foto_bantuan }).ToList();
            Assert.Equal(4, photos.Where(p => p != "").Distinct().Count());
        }

        [Fact]
        public void Officer_without_aid_cases_is_told_and_sent_back()
        {
            using var stage = new Stage();
            var host = stage.LogIn("eka", "eka123");
            // This officer has no aid assignment, so opening the form only shows the notice and
            // then returns to the main page.
            Assert.Contains("Tidak ada penugasan pemberian bantuan", host.Do("tap InsertBantuanPpksButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
        }

        [Fact]
        public void Other_assignment_needs_a_description_and_is_saved_with_photo_and_coordinate()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            host.Do("tap InsertPenugasanLainPpksButton");
            Assert.Contains("DetilTindakLanjut: Penugasan lain", host.Do("pick KasusSikspaduDropDown Pendampingan keluarga penerima manfaat - Isola"));
            host.Do("tap PilihKasusButton");
            host.Do("answer Ok");
            // Saving with an empty description is refused, and the empty store confirms nothing
            // was saved.
            Assert.Contains("Deskripsi hasil penugasan wajib diisi!", host.Do("tap SimpanDataButton"));
            host.Do("answer Ok");
            Assert.Empty(stage.State.PpksPenugasan);

            host.Do("type PenugasanText Dokumen KK keluarga sudah diurus di kelurahan.");
            host.Do("tap DokumentasiPenugasanButton");
            host.Do("answer Ok");
            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
            var saved = Assert.Single(stage.State.PpksPenugasan);
            // The stored coordinate comes from the device location setting, split at the comma
            // into latitude and longitude.
            Assert.Equal((107, "Penugasan lain", "Dokumen KK keluarga sudah diurus di kelurahan.", (double?)-6.9, (double?)107.6),
                (saved.sikspadu_transaction_id, saved.tindak_lanjut, saved.deskripsi_hasil_penugasan, saved.latitude_penugasan, saved.longitude_penugasan));
            Assert.NotEqual("", saved.lokasi_foto_hasil_penugasan);
        }
    }
}
