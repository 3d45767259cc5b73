/*
 * Checks the disaster report flow end to end: OpenReport signs in an officer with a photo and
 * location set and opens the report form, FillAdministrative fills the shared first page, and each
 * test then follows one branch. A self report and an assigned case answered yes pass through the
 * administrative page, the detail page and the photo page, while a case answered no takes the
 * shorter negation page. The last test seeds reports straight into the stage state and drives only
 * the list, detail, map and delete screens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvvovelServer;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>Disaster reports: the self report, an assigned case answered yes or no, and the list.</summary>
    public class BencanaTests
    {
        /// <summary>
        /// Label of one seeded assigned case as it appears in the case dropdown; the yes test picks
        /// it and later checks that it has left the list.
        /// </summary>
        const string DagoCase = "Banjir - Kel. Dago, Kec. Coblong, Kota Bandung";

        /// <summary>
        /// Each call starts a fresh host process; the location matches the coordinate the list test
        /// gives its seeded reports.
        /// </summary>
        static HostProcess OpenReport(Stage stage)
        {
            var host = stage.LogIn("andi", "andi123", new Dictionary<string, string>
            {
                ["EVVOVEL_PHOTO"] = Screens.Photo(),
                ["EVVOVEL_LOCATION"] = "-6.8853,107.6136",
            });
            host.Do("tap InsertBencanaButton");
            return host;
        }

        /// <summary>
        /// Opens the type picker, ticks each named box, closes it with Selesai, then types the
        /// location, chronology, impact and victim count that the tests fill on every
        /// administrative page.
        /// </summary>
        static void FillAdministrative(HostProcess host, params string[] typeBoxes)
        {
            host.Do("tap JenisBencanaPicker");
            foreach (var box in typeBoxes)
            {
                host.Do("tap " + box);
            }
            host.Do("tap Selesai");
            host.Do("type LokasiText Jl. Ir. H. Juanda 12");
            host.Do("type KronologisText Hujan deras sejak pagi");
            host.Do("type DampakText Rumah warga terendam");
            host.Do("type JumlahKorbanText 12");
        }

        [Fact]
        public void Self_report_with_two_types_a_region_and_two_photos_is_saved()
        {
            using var stage = new Stage();
            var host = OpenReport(stage);
            // A self report needs no case choice: the dropdown already holds the self-report entry
            // when the form opens.
            Assert.Contains("KasusSikspaduDropDown (Pilih Kasus SI-KSPAD): \"Laporan Bencana Mandiri\"", host.Screen);
            host.Do("tap PilihKasusButton");
            // Boxes 1 and 7 give the picker the text Banjir, Kebakaran; the stored list checked
            // further down is the value the report keeps for those two choices, not the box
            // labels.
            FillAdministrative(host, "1", "7");
            Assert.Contains("JenisBencanaPicker (Pilih Jenis Bencana): \"Banjir, Kebakaran\"", host.Screen);
            host.Do("pick SkalaBencanaDropDown KELURAHAN/DESA");
            host.Do("pick PropinsiDropDown JAWA BARAT");
            // Picking the regency loads its districts and preselects the first one, so the
            // district and then the village are picked in that order.
            Assert.Contains("KecamatanDropDown (Pilih Kecamatan): \"SUKASARI\" items: SUKASARI | COBLONG", host.Do("pick KabDropDown KOTA BANDUNG"));
            host.Do("pick KecamatanDropDown COBLONG");
            host.Do("pick KelurahanDropDown DAGO");
            // The date and time pickers are set separately and stored together as the one value
            // waktu_kejadian_bencana.
            host.Do("date TanggalKejadianBencanaDt 2024-05-15");
            host.Do("date WaktuKejadianBencanaTp 14:30");
            host.Do("tap ProsesDataAdministratifButton");
            // Two captures give the report two photos, and the check on distinct names shows each
            // was saved as its own file.
            host.Do("tap TambahFotoButton");
            host.Do("tap TambahFotoButton");
            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));

            var report = Assert.Single(stage.State.PskbReports);
            // sikspadu_transaction_table marks the report as a self report because no assigned
            // case was chosen; id_wilayah is the region id the chosen province, regency, district
            // and village resolve to.
            Assert.Equal(("laporan-bencana-mandiri", "[1,4]", "KELURAHAN/DESA", "3273021004", new DateTime(2024, 5, 15, 14, 30, 0), 12),
                (report.sikspadu_transaction_table, report.list_jenis_bencana, report.skala_bencana, report.id_wilayah, report.waktu_kejadian_bencana, report.jumlah_korban_terdampak));
            Assert.Equal(2, report.pskb_foto_bencana.Select(f => f.lokasi_foto_bencana).Distinct().Count());
        }

        [Fact]
        public void Assigned_case_answered_yes_is_prefilled_and_saved_with_its_figures()
        {
            using var stage = new Stage();
            var host = OpenReport(stage);
            host.Do("pick KasusSikspaduDropDown " + DagoCase);
            // Answering yes before choosing the case takes the full report path, and scale and
            // region are prefilled from the case.
            host.Do("tap jawaban_kuesioner_ya");
            var screen = host.Do("tap PilihKasusButton");
            Assert.Contains("SkalaBencanaDropDown (Pilih Skala): \"KELURAHAN/DESA\"", screen);
            Assert.Contains("KecamatanDropDown (Pilih Kecamatan): \"COBLONG\"", screen);
            Assert.Contains("KelurahanDropDown (Pilih Kelurahan): \"DAGO\"", screen);
            FillAdministrative(host, "1");
            host.Do("tap ProsesDataAdministratifButton");
            host.Do("type JumlahKorbanMeninggalText 2");
            // A comma decimal is accepted while typing and by the detail page; only the save
            // checks that the count is a whole number.
            host.Do("type RumahRusakBeratText 5,5");
            host.Do("type KebutuhanDasarDisalurkanText Beras 100 kg");
            host.Do("type UpayaPenangananText Evakuasi warga");
            host.Do("type LokasiPengungsianText Masjid Dago");
            host.Do("type KebutuhanDasarDiperlukanText Selimut");
            host.Do("tap ProsesDetilBencanaButton");
            host.Do("tap TambahFotoButton");
            Assert.Contains("harus berupa bilangan bulat!", host.Do("tap SimpanDataButton"));
            host.Do("answer Ok");
            // Going back from the photo page lets the count be fixed, and the photo taken earlier
            // is still there for the second save.
            host.Do("tap BackDokumentasiBencanaButton");
            host.Do("type RumahRusakBeratText 5");
            host.Do("tap ProsesDetilBencanaButton");
            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));

            var report = Assert.Single(stage.State.PskbReports);
            var detil = Assert.Single(report.pskb_bencana_detil);
            // The report carries the id of the assigned case and the region taken over from it,
            // with the detail figures held in a single detail record.
            Assert.Equal((103, "3273021004", 2, 5, "Masjid Dago"),
                (report.sikspadu_transaction_id, report.id_wilayah, detil.jumlah_korban_meninggal, detil.jumlah_rumah_rusak_berat, detil.lokasi_pengungsian));
            host.Do("answer Ok");
            // A case that has been answered drops out of the dropdown the next time the form
            // opens.
            Assert.DoesNotContain(DagoCase, host.Do("tap InsertBencanaButton"));
        }

        [Fact]
        public void Assigned_case_answered_no_needs_a_photo_and_saves_the_negation()
        {
            using var stage = new Stage();
            var host = OpenReport(stage);
            host.Do("pick KasusSikspaduDropDown Tanah Longsor - Kabupaten Bandung");
            // Answering no leads to the negation page, which only asks for a chronology before the
            // photo page.
            host.Do("tap jawaban_kuesioner_tidak");
            host.Do("tap PilihKasusButton");
            host.Do("type KronologisNegasiText Dicek bersama BPBD, tidak ada longsor");
            host.Do("tap ProsesDataNegasiButton");
            host.Do("tap TambahFotoButton");
            // Adding a photo and deleting it again leaves the report with none, so the save is
            // refused and nothing is stored.
            host.Do("tap Hapus");
            Assert.Contains("Ambil dokumentasi sebelum menyimpan laporan!", host.Do("tap SimpanDataButton"));
            Assert.Empty(stage.State.PskbReports);

            host.Do("answer Ok");
            host.Do("tap TambahFotoButton");
            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));
            var report = Assert.Single(stage.State.PskbReports);
            // A negation keeps the case's region and the typed chronology but records no disaster
            // types, plus the one photo taken after the refusal.
            Assert.Equal((108, "3204", "Dicek bersama BPBD, tidak ada longsor", 0, 1),
                (report.sikspadu_transaction_id, report.id_wilayah, report.kronologis_kejadian_bencana, report.map_jenis_bencana.Count, report.pskb_foto_bencana.Count));
        }

        [Fact]
        public async Task Report_list_shows_newest_first_with_details_photos_map_and_delete()
        {
            using var stage = new Stage();
            // The older report gets a real photo through the stage's file store, so the detail
            // screen can link it and show its size.
            var photo = Screens.Photo();
            var older = Report("Banjir", new DateTime(2024, 5, 15, 14, 30, 0));
            using (var bytes = File.OpenRead(photo))
            {
                // The form-file name and file name are the upload metadata the save receives; the
                // returned name and path go into the photo record.
                var stored = await stage.State.Files.SaveAsync(new FormFile(bytes, 0, bytes.Length, "foto_bencana_0", "0bencana.jpg"), "pskb", older.tanggal_diproses);
                older.pskb_foto_bencana.Add(new PskbFotoBencana { pskb_foto_bencana_id = Guid.NewGuid(), pskb_bencana_id = older.pskb_bencana_id, lokasi_foto_bencana = stored.Name, Path = stored.Path });
            }
            stage.State.PskbReports.Add(older);
            // The second report happened later, so it must be listed first even though it was
            // added second.
            stage.State.PskbReports.Add(Report("Kebakaran", new DateTime(2024, 6, 1, 9, 0, 0)));

            var host = stage.LogIn("andi", "andi123");
            var screen = host.Do("tap ShowTableBencanaButton");
            Assert.Contains("DATA LAPORAN BENCANA (2)", screen);
            // Comparing the positions of the two labels checks the order, and the screen is passed
            // as the failure message.
            Assert.True(screen.IndexOf("label: Kebakaran") < screen.IndexOf("label: Banjir"), screen);

            screen = host.Do("tap " + Screens.After(screen, "label: Banjir", "Detail"));
            Assert.Contains("editor: \"Hujan deras sejak pagi\"", screen);
            // The photo link holds the stored file name followed by an &k= parameter, and the size
            // shown equals the source file's size, so the file was written whole.
            Assert.Contains(older.pskb_foto_bencana[0].lokasi_foto_bencana + "&k=", screen);
            Assert.Contains("(" + new FileInfo(photo).Length + " bytes)", screen);

            screen = host.Do("tap << Kembali");
            // The map button opens the browser on the report's latitude and longitude.
            Assert.Contains("[browser] https://maps.google.com/?q=-6.8853,107.6136", host.Do("tap " + Screens.After(screen, "label: Banjir", "Cek Maps")));
            // Delete asks for confirmation by report name; answering Ya removes it, and after Ok
            // the count drops from 2 to 1.
            Assert.Contains("Apakah anda yakin akan menghapus data Kebakaran ?", host.Do("tap " + Screens.After(host.Screen, "label: Kebakaran", "Hapus")));
            Assert.Contains("Data berhasil dihapus", host.Do("answer Ya"));
            Assert.Contains("DATA LAPORAN BENCANA (1)", host.Do("answer Ok"));
            Assert.Equal("Banjir", Assert.Single(stage.State.PskbReports).nama_bencana);
        }

        /// <summary>
        /// Builds a stored report directly, bypassing the app; tanggal_diproses is two hours after
        /// the event, and for the older report it is also the value the photo save is given.
        /// </summary>
        static PskbReport Report(string name, DateTime waktu) => new PskbReport
        {
            pskb_bencana_id = Guid.NewGuid(),
            nama_pemroses = "andi",
            nama_bencana = name,
            tanggal_diproses = waktu.AddHours(2),
            kronologis_kejadian_bencana = "Hujan deras sejak pagi",
            waktu_kejadian_bencana = waktu,
            jumlah_korban_terdampak = 12,
            latitude_bencana = -6.8853,
            longitude_bencana = 107.6136,
            skala_bencana = "KELURAHAN/DESA",
            id_wilayah = "3273021004",
        };
    }
}
