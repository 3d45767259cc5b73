/*
 * Checks the PPKS results page and the family-member pages on assessments that the tests first
 * save through the helpers imported from PpksAssessmentTests. Most tests follow one path: save an
 * assessment, let Listed close the alert and open the results page, then act on a row found by
 * name with Screens.After, and finally compare the screen text with the records in the stage's
 * server state. The seed already holds other assessments, so counts and orders include them. The
 * last two tests cut the server off, by ending sessions or by pointing the app at an address that
 * does not answer, to check the warnings.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static evvovel.Tests.PpksAssessmentTests;

namespace evvovel.Tests
{
    /// <summary>
    /// PPKS results on DataTitikPpks and family members added on TambahAnggotaKeluargaPpks, on
    /// assessments andi saves on the assessment page (seed "ppks": register and civil-registry persons).
    /// </summary>
    public class PpksListTests
    {
        /// <summary>
        /// NIKs of two register persons; each one is used in turn as head and as added member.
        /// </summary>
        const string Supriyadi = "3273020101800011", Rina = "3273025202850012";

        /// <summary>The saved assessment's alert closed, then the results page.</summary>
        static HostProcess Listed(HostProcess host, string saved)
        {
            // Asserts the save first, so a failed save stops the test here instead of on a
            // confusing results page.
            Assert.Contains("Data berhasil disimpan!", saved);
            host.Do("answer Ok");
            host.Do("tap ShowTablePpksButton");
            return host;
        }

        /// <summary>A register person's assessment, saved with the verdict; the kind's form (if any) in between.</summary>
        static HostProcess SaveRegistered(Stage stage, string assignment, string nik, string nama, string verdict, params string[] form)
        {
            // The form commands run after the questionnaire and before Save, matching the page
            // order of the assessment.
            var host = OpenRegistered(stage, assignment, nik, nama);
            Questionnaire(host, verdict);
            foreach (var command in form)
            {
                host.Do(command);
            }
            return Listed(host, Save(host));
        }

        static HostProcess SaveKeluargaMiskin(Stage stage) =>
            SaveRegistered(stage, "Assessment Umum: Keluarga Miskin", Supriyadi, "SUPRIYADI", "tidak");

        /// <summary>Item n of a multi-select is number 2n - 1 on its page (here 8, Penyandang Disabilitas).</summary>
        static HostProcess SaveDifabel(Stage stage) =>
            SaveRegistered(stage, "Assessment Umum: Penyandang Disabilitas", Supriyadi, "SUPRIYADI", "ya", "tap JenisPpksPicker", "tap 15", "tap Selesai",
                "pick JenisDisabilitasDropDown Disabilitas Fisik", "tap Lanjut >>", "tap Lanjut >>");

        /// <summary>
        /// Collects each title line of the form "label: ASSESSMENT-...\n" in screen order, so the
        /// array gives the list's order, for example {"ASSESSMENT-KELUARGA-MISKIN",
        /// "ASSESSMENT-P3KE", "ASSESSMENT-LANSIA"}.
        /// </summary>
        static string[] Titles(string screen) => Regex.Matches(screen, @"label: (ASSESSMENT-[A-Z0-9-]+)\n").Select(m => m.Groups[1].Value).ToArray();

        static string Family(HostProcess host, string head) => host.Do("tap " + Screens.After(host.Screen, head, "Lihat Daftar Anggota Keluarga"));

        /// <summary>"Tambah Anggota Keluarga" on the row of the head, then the member's NIK check.</summary>
        static string AddMember(HostProcess host, string head, string nik, string nama)
        {
            host.Do("tap " + Screens.After(host.Screen, head, "Tambah Anggota Keluarga"));
            // The member page opens with the same NIK search fields as the assessment page, so
            // CheckNik works on both.
            return CheckNik(host, nik, nama);
        }

        /// <summary>A register person past the NIK check, with the PPKS type (its number on the picker).</summary>
        static void AddRegistered(HostProcess host, string head, string nik, string nama, int jenis)
        {
            AddMember(host, head, nik, nama);
            host.Do("tap Proses Data");
            // jenis is the item number; Choose turns it into tap 2n - 1, for example 8 into 15.
            Choose(host, "JenisPpksPicker", jenis);
        }

        /// <summary>The member's photo and Simpan Data; returns the head's family view.</summary>
        static string SaveMember(HostProcess host, string head)
        {
            Photo(host, "DokumentasiIndividuButton");
            // Members are saved with one tap and no Ya/Tidak confirmation, so Confirm is not used
            // here.
            Assert.Contains("Data berhasil disimpan!", host.Do("tap SimpanDataButton"));
            host.Do("answer Ok");
            return Family(host, head);
        }

        /// <summary>
        /// Both Single calls fail the test unless there is exactly one assessment for the head and
        /// one person for the NIK inside it.
        /// </summary>
        static EvvovelServer.PpksIndividu Member(Stage stage, string head, string nik) =>
            stage.State.PpksAssessments.Single(a => a.nik_target == head).individu.Single(i => i.nik == nik);

        [Fact]
        public void Assessments_are_listed_newest_first_filtered_and_sorted()
        {
            using var stage = new Stage();
            var host = SaveKeluargaMiskin(stage);
            // One saved assessment plus two seeded ones make three; the newest is listed first.
            Assert.Contains("DATA LAPORAN PPKS (3)", host.Screen);
            Assert.Equal(new[] { "ASSESSMENT-KELUARGA-MISKIN", "ASSESSMENT-P3KE", "ASSESSMENT-LANSIA" }, Titles(host.Screen));

            // The filter is typed in lower case and still matches the upper-case name, so matching
            // ignores case.
            host.Do("type filter_string_text supriyadi");
            Assert.Equal(new[] { "ASSESSMENT-KELUARGA-MISKIN" }, Titles(host.Do("tap FilterDataButton")));
            host.Do("type filter_string_text ujang");
            Assert.Equal(new[] { "ASSESSMENT-LANSIA" }, Titles(host.Do("tap FilterDataButton")));
            host.Do("tap ResetDataButton");
            host.Do("tap SortListButton");
            // Sorting by "Judul" orders the titles alphabetically: KELUARGA-MISKIN, LANSIA, P3KE.
            Assert.Equal(new[] { "ASSESSMENT-KELUARGA-MISKIN", "ASSESSMENT-LANSIA", "ASSESSMENT-P3KE" }, Titles(host.Do("answer Judul")));
        }

        [Fact]
        public void The_detail_shows_the_home_photo_the_map_opens_and_descriptions_are_saved()
        {
            using var stage = new Stage();
            var host = SaveDifabel(stage);
            // The map link uses the coordinates given to the login in Open.
            Assert.Contains("[browser] https://maps.google.com/?q=-6.87,107.58", host.Do("tap " + Screens.After(host.Screen, "SUPRIYADI", "Cek Maps")));

            var screen = host.Do("tap " + Screens.After(host.Screen, "SUPRIYADI", "Detail"));
            var assessment = stage.State.PpksAssessments.Single(a => a.nik_target == Supriyadi);
            // The image uri must contain the stored home-photo location and the image must have at
            // least one byte.
            Assert.Matches(@"image ImgTempatTinggal: uri http://\S+" + assessment.lokasi_foto_tempat_tinggal + @"\S+ \([1-9]\d* bytes\)", screen);
            Assert.Contains("editor AssessmentText: \"Kondisi rumah tangga diperiksa\"", screen);
            host.Do("type AssessmentText Rumah bocor");
            host.Do("type KoordinasiText Koordinasi dengan RT");
            host.Do("type IntervensiText Bedah rumah");
            Assert.Contains("label: Rumah bocor", host.Do("tap UpdateDeskripsiButton"));
            // The three descriptions are written to the same assessment record read before the
            // update.
            Assert.Equal(("Rumah bocor", "Koordinasi dengan RT", "Bedah rumah"), (assessment.deskripsi_assessment, assessment.deskripsi_koordinasi, assessment.deskripsi_intervensi));
        }

        [Fact]
        public void A_poor_familys_verdict_is_updated_and_other_kinds_keep_the_description_editors()
        {
            using var stage = new Stage();
            var host = SaveKeluargaMiskin(stage);
            var screen = host.Do("tap " + Screens.After(host.Screen, "SUPRIYADI", "Detail"));
            // A poor-family assessment shows the verdict question instead of the description
            // editors.
            Assert.Contains("Menurut anda, apakah target survey miskin?", screen);
            Assert.DoesNotContain("UpdateDeskripsiButton", screen);
            host.Do("tap pensurvey_menyatakan_miskin_ya");
            // After the verdict update the results list is shown again with its three items.
            Assert.Contains("list lokasiSurveyCv: 3 item(s)", host.Do("tap UpdatePenilaianButton"));
            Assert.Equal(1, stage.State.PpksAssessments.Single(a => a.nik_target == Supriyadi).pensurvey_menyatakan_miskin);

            // Another kind in the same list keeps the description editors and has no verdict
            // button.
            screen = host.Do("tap " + Screens.After(host.Screen, "UJANG SUTISNA", "Detail"));
            Assert.Contains("button UpdateDeskripsiButton", screen);
            Assert.DoesNotContain("UpdatePenilaianButton", screen);
        }

        [Fact]
        public void The_family_view_shows_regions_and_photo_and_a_persons_address_and_job_are_edited()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Keluarga Miskin");
            CheckNik(host, "3273011203800003", "AHMAD FAUZI");
            Identity(host, "Laki-Laki", "KAWIN", "1980-03-12", "SITI HAJAR", "BURUH HARIAN LEPAS");
            Questionnaire(host, "tidak");
            Listed(host, Save(host));

            var screen = Family(host, "AHMAD FAUZI");
            // "(skrg: )" is empty until a current address is entered; the region names follow from
            // the Identity picks.
            Assert.Contains("label: JL. SARIJADI BLOK 5 NO. 12 (skrg: ), SARIJADI, SUKASARI, KOTA BANDUNG, JAWA BARAT\n", screen);
            Assert.Matches(@"image: uri http://\S+ \([1-9]\d* bytes\)", screen);
            host.Do("tap Edit Data");
            host.Do("type AlamatSekarangText Jl. Cipaganti 9");
            host.Do("type SearchPekerjaanSekarangTextBox tukang");
            host.Do("pick PekerjaanSekarangDropDown TUKANG KAYU");
            host.Do("tap Simpan Data");
            screen = Family(host, "AHMAD FAUZI");
            // Original and current job are shown side by side after the edit.
            Assert.Contains("label: Laki-Laki, BURUH HARIAN LEPAS (skrg: TUKANG KAYU)", screen);
            Assert.Contains("label: JL. SARIJADI BLOK 5 NO. 12 (skrg: Jl. Cipaganti 9), SARIJADI", screen);
            var person = Member(stage, "3273011203800003", "3273011203800003");
            Assert.Equal(("Jl. Cipaganti 9", "TUKANG KAYU"), (person.alamat_sekarang, person.pekerjaan_sekarang));
        }

        [Fact]
        public void A_general_member_is_added_after_the_civil_registry_check_and_the_NIK_is_then_taken()
        {
            using var stage = new Stage();
            var host = SaveKeluargaMiskin(stage);
            Assert.Contains("Data tidak ditemukan! Silahkan isi data KYC Capil", AddMember(host, "SUPRIYADI", "3273011203800003", "AHMAD FAUZI"));
            // The member page's button is "Lanjut", not "Lanjut >>", so it is passed as Identity's
            // last argument.
            Assert.Contains("Nama ibu kandung tidak sesuai", Identity(host, "Laki-Laki", "KAWIN", "1980-03-12", "SITI AISYAH", "BURUH HARIAN LEPAS", "Lanjut"));
            host.Do("answer Ok");
            host.Do("type NamaIbuKandungText SITI HAJAR");
            host.Do("tap Lanjut");
            Choose(host, "JenisPpksPicker", 1);
            host.Do("tap Lanjut");
            host.Do("type AlamatSekarangText Jl. Sarijadi 12");
            var screen = SaveMember(host, "SUPRIYADI");
            // The added member is numbered 2, after the head.
            Assert.Contains("label: 2. AHMAD FAUZI (3273011203800003)", screen);
            Assert.Contains("(skrg: Jl. Sarijadi 12), SARIJADI, SUKASARI, KOTA BANDUNG, JAWA BARAT", screen);
            var member = Member(stage, Supriyadi, "3273011203800003");
            Assert.Equal(("[24]", 0, "SITI HAJAR"), (member.list_jenis_ppks, member.flag_dtks, member.nama_gadis_ibu_kandung));

            host.Do("tap << Kembali");
            // The same NIK cannot be added a second time.
            Assert.Contains("NIK sudah terdata!", AddMember(host, "SUPRIYADI", "3273011203800003", "AHMAD FAUZI"));
        }

        [Fact]
        public void A_child_member_is_added_with_the_parents_check()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Anak Yatim Piatu (YAPI)");
            CheckNik(host, "3273010909150005", "RIZKY FAUZI");
            Identity(host, "Laki-Laki", "BELUM KAWIN", "2015-09-09", "NENG ROSMIATI", "PELAJAR/MAHASISWA");
            Questionnaire(host, "tidak");
            Child(host, "Orang tua lengkap", "AHMAD FAUZI");
            host.Do("tap Lanjut >>");
            Listed(host, Save(host));

            AddMember(host, "RIZKY FAUZI", "3273014512180010", "SITI AULIA");
            Identity(host, "Perempuan", "BELUM KAWIN", "2018-12-05", "NENG ROSMIATI", "PELAJAR/MAHASISWA", "Lanjut");
            Choose(host, "JenisPpksPicker", 3);
            host.Do("tap Lanjut");
            // "AHMAD" fails the father check, while the guardian's "SITI HAJAR" passes, so only
            // the father's alert comes up.
            Child(host, "Yatim", "AHMAD");
            Guardian(host, "SITI HAJAR");
            Assert.Contains("NIK & Nama Ayah tidak sesuai data Dukcapil.", host.Do("tap Lanjut"));
            host.Do("answer Ok");
            host.Do("type NamaAyahText AHMAD FAUZI");
            host.Do("tap Lanjut");
            var screen = SaveMember(host, "RIZKY FAUZI");
            Assert.Contains("label: 2. SITI AULIA (3273014512180010)", screen);
            // Picker item 3 shows as "Non Disabilitas (Anak Telantar)" in the family view.
            Assert.Contains("label: Non Disabilitas (Anak Telantar)", screen);
            var anak = Member(stage, "3273010909150005", "3273014512180010").anak;
            Assert.Equal(("AHMAD FAUZI", "NENG ROSMIATI", "Pendampingan keluarga", "WIRASWASTA"), (anak["nama_ayah"], anak["nama_ibu"], anak["rekomendasi"], anak["pekerjaan_utama_wali"]));
        }

        [Fact]
        public void A_disabled_member_is_added_with_the_disability_and_housing()
        {
            using var stage = new Stage();
            var host = SaveDifabel(stage);
            AddRegistered(host, "SUPRIYADI", Rina, "RINA MARLINA", 8);
            host.Do("pick JenisDisabilitasDropDown Disabilitas Netra");
            host.Do("tap Lanjut");
            host.Do("pick KepemilikanTempatTinggalDifabelDropDown Sewa");
            host.Do("pick TempatTinggalDifabelDropDown Orang Tua");
            host.Do("tap Lanjut");
            var screen = SaveMember(host, "SUPRIYADI");
            Assert.Contains("label: 2. RINA MARLINA (3273025202850012)", screen);
            Assert.Contains("label: Disabilitas Netra (Penyandang Disabilitas)", screen);
            Assert.Contains("label: Tempat Tinggal Responden : Sewa\nResponden Tinggal Bersama : Orang Tua", screen);
            var member = Member(stage, Supriyadi, Rina);
            // The member keeps flag_dtks 1 from the register; id_disabilitas is 2 here for the
            // value picked.
            Assert.Equal((1, 2, "Sewa"), (member.flag_dtks, member.id_disabilitas, member.difabel["kepemilikan_tempat_tinggal_difabel"]));
        }

        [Fact]
        public void An_elderly_member_is_added_with_the_elderly_form()
        {
            using var stage = new Stage();
            var host = OpenRegistered(stage, "Assessment Umum: Lanjut Usia", "3273024408460036", "IMAS MASITOH");
            Questionnaire(host, "tidak");
            var elderly = new[]
            {
                "pick BantuanYangPernahDiterimaLansiaDropDown PKH", "pick StrukturKartuKeluargaDropDown Kartu Keluarga Tunggal",
                "type NamaIbuLansiaText ENOK", "pick KepemilikanTempatTinggalDropDown Milik Sendiri", "pick KondisiTempatTinggalDropDown Tidak Layak",
                "pick TempatTinggalLansiaDropDown Sendiri", "pick KemampuanAktivitasSehariHariDropDown Sebagian", "pick KemampuanAktivitasInstrumentalSehariHariDropDown Bergantung Penuh",
            };
            foreach (var command in elderly)
            {
                host.Do(command);
            }
            Choose(host, "MasalahYgDialamiLansiaPicker", 2);
            Choose(host, "KebutuhanLansiaPicker", 1);
            host.Do("tap Lanjut >>");
            // This Save is refused for the missing family-card photo; the alert is closed and the
            // photo taken before Confirm.
            Save(host);
            host.Do("answer Ok");
            Photo(host, "DokumentasiKkButton");
            Listed(host, Confirm(host));

            AddRegistered(host, "IMAS MASITOH", Supriyadi, "SUPRIYADI", 7);
            host.Do("tap Lanjut");
            foreach (var command in elderly)
            {
                // Same elderly answers for the member, but with another mother's name, which the
                // family view shows.
                host.Do(command.Replace("ENOK", "SITI"));
            }
            // On the member form the main problem is a single drop-down pick, not a picker.
            host.Do("pick MasalahYgDialamiLansiaDropDown Kesulitan berjalan");
            Choose(host, "KebutuhanLansiaPicker", 4);
            host.Do("tap Lanjut");
            var screen = SaveMember(host, "IMAS MASITOH");
            Assert.Contains("label: 2. SUPRIYADI (3273020101800011)", screen);
            Assert.Contains("Ibu : SITI\n", screen);
            Assert.Contains("Masalah Utama : Kesulitan berjalan\nKebutuhan Lansia : Alat Bantu Aksesibilitas\n", screen);
        }

        [Fact]
        public void A_migrant_worker_member_is_added_with_the_tppo_form()
        {
            using var stage = new Stage();
            var host = SaveRegistered(stage, "Assessment Umum: Korban TPPO dan Pekerja Migran Bermasalah", Rina, "RINA MARLINA", "ya",
                "tap JenisPpksPicker", "tap 37", "tap Selesai", "tap Lanjut >>", "tap KebutuhanTppoPmibPicker", "tap 1", "tap Selesai", "tap Lanjut >>");

            AddRegistered(host, "RINA MARLINA", Supriyadi, "SUPRIYADI", 19);
            host.Do("tap Lanjut");
            host.Do("pick NegaraPenempatanBekerjaDropDown Malaysia");
            host.Do("type LamaBekerjaDalamBulanText 12");
            Choose(host, "KebutuhanTppoPmibPicker", 2);
            host.Do("tap Lanjut");
            var screen = SaveMember(host, "RINA MARLINA");
            Assert.Contains("label: 2. SUPRIYADI (3273020101800011)", screen);
            var tppo = Member(stage, Rina, Supriyadi).tppo;
            Assert.Equal(("MY", "12", "[\"Pendampingan psikososial\"]"), (tppo["negara_penempatan_bekerja"], tppo["lama_bekerja_dalam_bulan"], tppo["list_kebutuhan_tppo_pmib"]));

            // Head and member keep their register identity (seed "ppks.dtks"), not the locked form's defaults.
            Assert.Contains("label: Perempuan, BELUM/TIDAK BEKERJA", screen);
            // Each line of the pair belongs to one person of the family, with an empty current
            // address.
            Assert.Contains("label: JL. LEBAKGEDE NO. 9 (skrg: ), LEBAKGEDE, COBLONG, KOTA BANDUNG, JAWA BARAT\n", screen);
            Assert.Contains("label: JL. CIPAGANTI NO. 56 (skrg: ), CIPAGANTI, COBLONG, KOTA BANDUNG, JAWA BARAT\n", screen);
            // Birth dates come from the register for both head and member.
            Assert.Equal((new System.DateTime(1985, 2, 12), new System.DateTime(1980, 1, 1)), (Member(stage, Rina, Rina).tgl_lahir, Member(stage, Rina, Supriyadi).tgl_lahir));
        }

        [Fact]
        public void An_assessment_with_persons_is_refused_and_deletes_once_its_persons_are_deleted()
        {
            using var stage = new Stage();
            var host = SaveKeluargaMiskin(stage);
            host.Do("tap " + Screens.After(host.Screen, "SUPRIYADI", "Hapus"));
            // The assessment cannot be deleted while it still lists a person.
            Assert.Contains("Data gagal dihapus, cek apakah data anggota keluarga sudah kosong!", host.Do("answer Ya"));
            host.Do("answer Ok");

            Family(host, "SUPRIYADI");
            host.Do("tap Hapus Data Individu");
            Assert.Contains("Data individu SUPRIYADI berhasil dihapus", host.Do("answer Ya"));
            // Deleting the only person leaves zero family members, after which the assessment
            // itself can be deleted.
            Assert.Contains("label: 0 anggota keluarga terdata", host.Do("answer Ok"));

            host.Do("tap " + Screens.After(host.Screen, "SUPRIYADI", "Hapus"));
            Assert.Contains("Data berhasil dihapus", host.Do("answer Ya"));
            Assert.DoesNotContain("SUPRIYADI", host.Do("answer Ok"));
            // The record is gone from the server state as well as from the screen.
            Assert.DoesNotContain(stage.State.PpksAssessments, a => a.nik_target == Supriyadi);
        }

        [Fact]
        public void A_list_load_the_server_refuses_warns_and_filter_sort_and_reset_then_do_nothing()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123");
            foreach (var session in stage.State.Sessions.Values)
            {
                // Ending every session makes the server refuse the list load.
                session.Ended = true;
            }
            Assert.Contains("Data gagal dimuat", host.Do("tap ShowTablePpksButton"));
            host.Do("answer Ok");
            // With no list loaded, filter, reset and sort must do nothing: no "cannot" message and
            // no sort prompt.
            Assert.DoesNotContain("cannot", host.Do("tap FilterDataButton"));
            Assert.DoesNotContain("cannot", host.Do("tap ResetDataButton"));
            Assert.DoesNotContain("Pilih Urutan Data", host.Do("tap SortListButton"));
        }

        [Fact]
        public void A_person_delete_without_a_connection_warns_and_shows_the_list_again()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123");
            host.Do("tap ShowTablePpksButton");
            Family(host, "UJANG SUTISNA");
            // The delete request goes to a local port where nothing answers, so it fails.
            host.Do("set SAGIS_URL http://127.0.0.1:9");
            host.Do("tap Hapus Data Individu");
            Assert.Contains("alert: Peringatan", host.Do("answer Ya"));
            // Closing the warning shows the family view again.
            Assert.Contains("label: UJANG SUTISNA", host.Do("answer Ok"));
            // The server still holds the assessment with its single person.
            Assert.Single(stage.State.PpksAssessments.Single(a => a.nik_target == "3273021505450010").individu);
        }
    }
}
