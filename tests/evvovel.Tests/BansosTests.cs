using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EvvovelServer;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>Household (bansos) surveys of every batch type, prelist statuses, and the results list.</summary>
    public class BansosTests
    {
        /// <summary>
        /// Photo and location reach the host through these entries. Without them the capture and
        /// GPS steps fail, as the test that logs in without them shows. The coordinate is the one
        /// later checked on the stored point and in the maps link.
        /// </summary>
        static Dictionary<string, string> Device() => new Dictionary<string, string> { ["EVVOVEL_PHOTO"] = Screens.Photo(), ["EVVOVEL_LOCATION"] = "-6.8712,107.5921" };

        /// <summary>
        /// The order is fixed: open the insert page, choose the batch by its shown title, then
        /// confirm. The same call also reloads a batch page, which refreshes its row statuses.
        /// </summary>
        static void OpenBatch(HostProcess host, string title)
        {
            host.Do("tap InsertTitikButton");
            host.Do("pick BatchDropDown " + title);
            host.Do("tap PilihSurveyButton");
        }

        /// <summary>From the first question through the occupation: every answer and the verdict "Ya".</summary>
        static void Answer(HostProcess host, string note)
        {
            // Ten rounds of "Ya" then "Next" reach the verdict screen. The plain-batch test then
            // expects "True" for every key in Geotag.AnswerKeys, so the count has to cover each of
            // those questions.
            for (int i = 0; i < 10; i++)
            {
                host.Do("tap jawaban_kuesioner_ya");
                host.Do("tap NextKuesionerButton");
            }
            // A "Ya" verdict is stored as pensurvey_menyatakan_miskin 1.
            host.Do("tap pensurvey_menyatakan_miskin_ya");
            host.Do("type CatatanPensurveyText " + note);
            host.Do("tap Lanjut >>");
            host.Do("pick PekerjaanDropDown PEDAGANG");
            host.Do("tap NextPekerjaanButton");
        }

        /// <summary>Takes the house photo and the GPS fix, then saves.</summary>
        static string Save(HostProcess host)
        {
            // The first Ok closes the photo dialog and the second closes the location dialog. With
            // no device photo or GPS, each failure adds its own dialog, so this helper only fits a
            // host started with Device().
            host.Do("answer Ok");
            host.Do("answer Ok");
            return host.Do("tap SimpanDataButton");
        }

        /// <summary>
        /// Single throws on zero or several records, so each NIK used here must have exactly one
        /// stored point.
        /// </summary>
        static GeotagRecord Point(Stage stage, string nik) => stage.State.GeotagRecords.Single(g => g.nik == nik);

        [Fact]
        public void A_plain_batch_survey_finds_the_nik_and_is_saved_with_answers_occupation_photo_and_coordinate()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            OpenBatch(host, "Survey Bansos Reguler Juni 2024");
            // The first NIK is absent from the batch and the second already has a point; each
            // gives its own dialog and saves nothing.
            host.Do("type nik_textbox 3273011501750099");
            Assert.Contains("NIK tidak ditemukan!", host.Do("tap SearchNikButton"));
            host.Do("answer Ok");
            host.Do("type nik_textbox 3273011906820025");
            Assert.Contains("NIK sudah terdata!", host.Do("tap SearchNikButton"));
            host.Do("answer Ok");
            host.Do("type nik_textbox 3273011501750020");
            var screen = host.Do("tap SearchNikButton");
            Assert.Contains("nama_penerima: BUDI HARTONO", screen);
            Assert.Contains("alamat: Jl. Sarijadi Blok 5 No. 20 RT 02 RW 05, SARIJADI, SUKASARI, KOTA BANDUNG, JAWA BARAT", screen);

            host.Do("tap ProsesDataButton");
            Answer(host, "Rumah semi permanen");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            var point = Point(stage, "3273011501750020");
            Assert.Equal(("BANSOS-2406", 42, "PEDAGANG", 1, "Rumah semi permanen", -6.8712, 107.5921), (point.kode_batch, point.ID_PEKERJAAN_UTAMA, point.PEKERJAAN_UTAMA, point.pensurvey_menyatakan_miskin, point.catatan_pensurvey, point.latitude, point.longitude));
            Assert.All(Geotag.AnswerKeys, key => Assert.Equal("True", point.jawaban[key]));
            // The stored file path is "/bansos", then the processing time down to the hour, then
            // the photo name. A point processed on 2024-06-03 at 14:05 with photo "x.jpg" gives
            // "/bansos/2024/06/03/14/x.jpg".
            Assert.Equal("/bansos" + point.tanggal_diproses.ToString("/yyyy/MM/dd/HH/") + point.lokasi_foto_rumah, point.files.Single());
            Assert.NotNull(stage.State.Files.Find(point.files.Single()));
        }

        /// <summary>
        /// The status value sits three lines below the line that ends with the row's full label.
        /// The label has to match exactly, for example "ASEP SUNANDAR (*)" once surveyed. Only the
        /// text after the first ": " is returned.
        /// </summary>
        static string Status(string screen, string name)
        {
            var lines = screen.Split('\n');
            return lines[Array.FindIndex(lines, l => l.EndsWith(": " + name)) + 3].Split(": ")[1];
        }

        [Fact]
        public void Prelist_households_are_surveyed_or_marked_not_found_deceased_or_refused()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            OpenBatch(host, "Verifikasi Prelist Bansos Juni 2024");
            // Each tuple holds the row's name, the button on that row, and the save button of that
            // outcome. Every outcome asks for confirmation and then for photo and location before
            // it saves.
            foreach (var (name, button, save) in new[] { ("DEDI MULYADI", "Tidak Ditemukan", "SimpanDataTidakDitemukanButton"), ("RINA MARLINA (*) [,IYAH]", "Meninggal", "SimpanDataMeninggalButton"), ("ENDANG SUHENDAR", "Menolak Survey", "SimpanDataMenolakDisurveyButton") })
            {
                host.Do("tap " + Screens.After(host.Screen, name, button));
                host.Do("answer Ya");
                host.Do("answer Ok");
                host.Do("answer Ok");
                Assert.Contains("Data berhasil diupdate", host.Do("tap " + save));
                host.Do("answer Ok");
            }
            host.Do("tap " + Screens.After(host.Screen, "ASEP SUNANDAR", "Survey >>"));
            Answer(host, "Tinggal sendiri");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            host.Do("answer Ok");

            // The batch is reopened so the list shows the statuses just saved.
            OpenBatch(host, "Verifikasi Prelist Bansos Juni 2024");
            Assert.Equal(new[] { "Dinyatakan Tidak Ditemukan", "Dinyatakan Meninggal", "Menolak Survey", "Sudah Disurvey", "Belum Disurvey" },
                new[] { "DEDI MULYADI", "RINA MARLINA (*) [,IYAH]", "ENDANG SUHENDAR", "ASEP SUNANDAR (*)", "SITI NURHALIZA" }.Select(n => Status(host.Screen, n)));
            Assert.Contains("Belum Dinilai: 3, Sudah Dinilai: 5", host.Screen);
            // These NIKs follow the rows above. The codes read 2 for not found, 3 for deceased, 4
            // for refused and 1 for surveyed with a "Ya" verdict.
            Assert.Equal(new[] { 2, 3, 4, 1 }, new[] { "3273021506880005", "3273024302950006", "3273021910600007", "3273011204850001" }.Select(n => Point(stage, n).pensurvey_menyatakan_miskin));
        }

        [Fact]
        public void Each_batch_type_sends_its_own_extra_fields()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            OpenBatch(host, "Uji Petik Penyaluran Bansos Mei 2024");
            host.Do("tap " + Screens.After(host.Screen, "JAJANG NURJAMAN", "Survey >>"));
            Answer(host, "Uji petik");
            host.Do("pick IsMenerimaBantuanDropdown Menerima");
            host.Do("type NominalDiterimaText 200000");
            host.Do("pick IsDirupakanSembakoDropdown Sebagian berupa Sembako/Bentuk lain");
            host.Do("type NominalSembakoText 100000");
            host.Do("pick IsAdaPotonganDropdown Ada potongan");
            host.Do("type NominalPotonganText 20000");
            host.Do("tap AmbilUlangFotoUndanganButton");
            host.Do("answer Ok");
            host.Do("tap NextInvestigasiUjiPetikButton");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            host.Do("answer Ok");

            OpenBatch(host, "Distribusi Kartu Bansos Mei 2024");
            host.Do("tap " + Screens.After(host.Screen, "IWAN KURNIAWAN", "Survey >>"));
            Answer(host, "Kartu");
            host.Do("pick IsMendapatkanKartuDropdown Ya, sudah mendapatkan kartu");
            host.Do("tap AmbilUlangFotoDistribusiKartu");
            host.Do("answer Ok");
            host.Do("tap NextInvestigasiDistribusiKartuButton");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            host.Do("answer Ok");

            OpenBatch(host, "Investigasi Anak Tidak Sekolah (Dapodik) 2024");
            // This batch type is reached by NIK search, like the plain batch, rather than by a
            // list row.
            host.Do("type nik_textbox 3273014304800021");
            host.Do("tap SearchNikButton");
            host.Do("tap ProsesDataButton");
            Answer(host, "Dapodik");
            host.Do("pick PartisipasiSekolahDropdown Tidak bersekolah lagi");
            host.Do("pick KelasTertinggiDropdown Kelas 9");
            host.Do("type NamaSekolahTerakhirText SMPN 12 Bandung");
            host.Do("type AlasanTidakSekolahText Biaya");
            host.Do("tap NextInvestigasiDapodikButton");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            host.Do("answer Ok");

            OpenBatch(host, "Resertifikasi PKH 2024");
            host.Do("tap " + Screens.After(host.Screen, "IIS AISYAH", "Survey >>"));
            Answer(host, "PKH");
            host.Do("pick KepemilikanRumahDropdown Sewa");
            host.Do("type PendapatanPerBulanText 1500000");
            host.Do("type KeteranganLayakTidakText Layak menerima");
            host.Do("tap NextResertifikasiPkhButton");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            // Keys are sorted so the string does not depend on dictionary order. Photo names under
            // "lokasi_" keys vary, so they are compared as "foto".
            string Extras(string nik) => string.Join(";", Point(stage, nik).extras.OrderBy(e => e.Key).Select(e => e.Key + "=" + (e.Key.StartsWith("lokasi_") ? "foto" : e.Value)));
            // Each "yes" choice in the three dropdowns is stored as 1. The amounts are stored as
            // typed.
            Assert.Equal("is_ada_potongan=1;is_dirupakan_sembako=1;is_menerima_bantuan=1;lokasi_foto_undangan=foto;nominal_diterima=200000;nominal_potongan=20000;nominal_sembako=100000", Extras("3273010705760011"));
            Assert.Equal("is_mendapatkan_kartu=1;lokasi_foto_ktp_dan_kartu_bansos=foto", Extras("3273022803910014"));
            Assert.Equal("alasan_tidak_sekolah=Biaya;kelas_tertinggi=Kelas 9;nama_sekolah=SMPN 12 Bandung;partisipasi_sekolah=Tidak bersekolah lagi", Extras("3273014304800021"));
            Assert.Equal("keterangan_layak_atau_tidak=Layak menerima;pendapatan_per_bulan=1500000;status_kepemilikan_rumah=Sewa", Extras("3273015002870017"));
        }

        [Fact]
        public void Without_a_photo_or_a_gps_fix_the_page_warns_and_sends_nothing()
        {
            using var stage = new Stage();
            // No device entries here, so neither the photo nor the location can be captured.
            var host = stage.LogIn("andi", "andi123");
            OpenBatch(host, "Survey Bansos Reguler Juni 2024");
            host.Do("type nik_textbox 3273011501750020");
            host.Do("tap SearchNikButton");
            host.Do("tap ProsesDataButton");
            Answer(host, "Tanpa foto");
            Assert.Contains("Gagal mengambil gambar!", host.Do("answer Ok"));
            host.Do("answer Ok");
            Assert.Contains("Sistem masih gagal mengambil data lokasi", host.Do("answer Ok"));
            host.Do("answer Ok");
            // The GPS check runs when saving; the assertion below shows that no point is stored.
            Assert.Contains("Gagal mengambil data koordinat GPS!", host.Do("tap SimpanDataButton"));
            Assert.DoesNotContain(stage.State.GeotagRecords, g => g.nik == "3273011501750020");
        }

        [Fact]
        public void The_results_list_filters_shows_a_point_opens_its_map_updates_and_deletes()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123", Device());
            OpenBatch(host, "Verifikasi Prelist Bansos Juni 2024");
            host.Do("tap " + Screens.After(host.Screen, "DEDI MULYADI", "Tidak Ditemukan"));
            host.Do("answer Ya");
            host.Do("answer Ok");
            host.Do("answer Ok");
            host.Do("tap SimpanDataTidakDitemukanButton");
            host.Do("answer Ok");
            // The batch page is left before the results list is opened.
            host.Do("back");

            var screen = host.Do("tap ShowTableTitikButton");
            var names = new[] { "DEDI MULYADI", "YANTI SUGIARTI", "WATI SUMARNI", "AHMAD FAUZI", "ROHMAT HIDAYAT" };
            // Each name is placed by where ": name" plus a newline appears, which avoids matching
            // inside a longer label. The row saved just above comes first.
            Assert.Equal(names, names.OrderBy(n => screen.IndexOf(": " + n + "\n")));
            // Lowercase "ahmad" still finds AHMAD FAUZI, so this filter matches names without
            // regard to case.
            host.Do("type filter_nik_text ahmad");
            Assert.Contains("1 item(s)", host.Do("tap FilterNikButton"));
            // Typing with no text clears the name filter, so only the batch filter applies below.
            host.Do("type filter_nik_text");
            host.Do("pick JenisSurveyDropdown Survey Bansos Desember 2023");
            screen = host.Do("tap FilterNikButton");
            Assert.Contains("2 item(s)", screen);
            Assert.Contains("ROHMAT HIDAYAT", screen);
            // The reset brings every row back before individual rows are tapped.
            host.Do("tap ResetNikButton");

            Assert.Contains("[browser] https://maps.google.com/?q=-6.8712,107.5921", host.Do("tap " + Screens.After(host.Screen, "DEDI MULYADI", "Cek Maps")));
            screen = host.Do("tap " + Screens.After(host.Screen, "DEDI MULYADI", "Detail"));
            Assert.Matches(@"FotoSurveyImage: uri http\S+/mvv/image\S+ \(\d+ bytes\)", screen);
            // The detail page preselects the outcome saved earlier, not found.
            Assert.Contains("pensurvey_menyatakan_miskin_tidak_ditemukan: (o)", screen);
            host.Do("tap pensurvey_menyatakan_miskin_meninggal");
            host.Do("type CatatanPensurveyText Meninggal bulan lalu");
            host.Do("tap UpdatePenilaianButton");
            // Changing the outcome to deceased stores code 3 together with the new note.
            Assert.Equal((3, "Meninggal bulan lalu"), (Point(stage, "3273021506880005").pensurvey_menyatakan_miskin, Point(stage, "3273021506880005").catatan_pensurvey));

            // This is the NIK that the plain-batch test reports as already recorded. The
            // confirmation names the person and the capture time.
            Assert.Contains("ROHMAT HIDAYAT yang diambil tanggal 12-12-2023 10:15", host.Do("tap " + Screens.After(host.Screen, "ROHMAT HIDAYAT", "Hapus")));
            Assert.Contains("Data berhasil dihapus", host.Do("answer Ya"));
            Assert.DoesNotContain("ROHMAT HIDAYAT", host.Do("answer Ok"));
            Assert.DoesNotContain(stage.State.GeotagRecords, g => g.nik == "3273011906820025");
        }
    }
}
