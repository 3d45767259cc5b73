/*
 * Drives the app's PPKS assessment page through a host process by text commands ("tap", "type",
 * "pick", "date", "answer") and checks both the returned screen text and the records the stage's
 * server state holds afterwards. The static helpers are steps of one flow, used in this order:
 * Open logs in and picks an assignment, CheckNik or a prelist row starts the person, Identity
 * fills the civil-registry form when the person is unknown, Questionnaire answers the questions,
 * the kind's form follows (Child, Guardian, Choose, drop-downs), and Save or Confirm stores it.
 * Each test builds its own Stage, so no state is shared between tests; PpksListTests reuses these
 * helpers by static import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>PPKS assessments on TambahTitikPpks: by NIK, by category and from prelists.</summary>
    public class PpksAssessmentTests
    {
        /// <summary>andi with camera and GPS, on the assessment page, past the chosen assignment.</summary>
        internal static HostProcess Open(Stage stage, string assignment, HostProcess host = null)
        {
            // Logs in only when no host is passed, so a test can reopen the page on its existing
            // session; the photo and location variables give every later camera and GPS step a
            // value, and the same coordinates reappear in the map link the list tests check.
            host ??= stage.LogIn("andi", "andi123", new Dictionary<string, string> { ["EVVOVEL_PHOTO"] = Screens.Photo(), ["EVVOVEL_LOCATION"] = "-6.87,107.58" });
            // These three taps must come in this order: the page opens, the assignment is picked
            // from the drop-down, and only then does "Pilih Penugasan" load that assignment's form
            // or prelist.
            host.Do("tap InsertPpksButton");
            host.Do("pick KasusSikspaduDropDown " + assignment);
            host.Do("tap Pilih Penugasan");
            return host;
        }

        internal static string CheckNik(HostProcess host, string nik, string nama)
        {
            // Both fields are typed before the search; the returned screen is the search result,
            // such as the not-found alert, the register person's read-only name, or the
            // dead-person refusal.
            host.Do("type NikSearch " + nik);
            host.Do("type NamaSearch " + nama);
            return host.Do("tap SearchNikButton");
        }

        /// <summary>The civil-registry identity of a member of the Sarijadi family (seed "ppks.capil").</summary>
        internal static string Identity(HostProcess host, string sex, string status, string birth, string mother, string job, string next = "Lanjut >>")
        {
            // Closes the alert the NIK search left open; without it the commands below would be
            // typed under a dialog.
            host.Do("answer Ok");
            foreach (var command in new[]
            {
                "type NokkText 3273011504100001", "pick PropinsiDropDown JAWA BARAT", "pick KabDropDown KOTA BANDUNG",
                "pick KecamatanDropDown SUKASARI", "pick KelurahanDropDown SARIJADI", "type AlamatText JL. SARIJADI BLOK 5 NO. 12",
                "pick JenisKelaminDropDown " + sex, "pick StatusKawinDropDown " + status, "type TempatLahirText BANDUNG",
                "date TanggalLahirDt " + birth, "type NamaIbuKandungText " + mother, "pick PekerjaanDropDown " + job,
            })
            {
                // The commands run in the array's order, so the region drop-downs go from province
                // down to kelurahan, each pick coming after its parent's; the tests later expect
                // the saved region id "3273011001" from these picks.
                host.Do(command);
            }
            // The assessment page uses "Lanjut >>" and the family-member page "Lanjut"; the
            // returned screen carries any civil-registry mismatch, for example "Nama ibu kandung
            // tidak sesuai" when the mother's name passed is wrong.
            return host.Do("tap " + next);
        }

        /// <summary>"Tidak" to every question asked (1, 2, 4, 5, 6, 7), then the surveyor's verdict.</summary>
        internal static void Questionnaire(HostProcess host, string verdict)
        {
            // Six rounds of "Tidak" then "Lanjut >>"; the count has to match the questions the
            // page asks, or the verdict tap below lands on the wrong page.
            for (int i = 0; i < 6; i++)
            {
                host.Do("tap jawaban_kuesioner_tidak");
                host.Do("tap Lanjut >>");
            }
            // The verdict becomes part of the button name, so "ya" taps
            // pensurvey_menyatakan_miskin_ya; the tests expect a stored value of 1 after "ya" and
            // 0 after "tidak".
            host.Do("tap pensurvey_menyatakan_miskin_" + verdict);
            host.Do("tap Lanjut >>");
        }

        /// <summary>Checks the items of a multi-select by their numbers on its page.</summary>
        internal static void Choose(HostProcess host, string picker, params int[] items)
        {
            host.Do("tap " + picker);
            foreach (var item in items)
            {
                // Item n is tapped as 2n - 1: items 1 and 2 give taps 1 and 3, item 9 gives 17,
                // item 19 gives 37.
                host.Do("tap " + (2 * item - 1));
            }
            // "Selesai" closes the picker; a rule broken by the choice shows up on the screen
            // after this tap, which the elderly test reads from host.Screen.
            host.Do("tap Selesai");
        }

        internal static void Photo(HostProcess host, string button)
        {
            // After the button, two "Ok" answers close the two dialogs the camera step brings up;
            // a test that needs the photo missing skips this helper.
            host.Do("tap " + button);
            host.Do("answer Ok");
            host.Do("answer Ok");
        }

        /// <summary>Person's photo, descriptions, home photo, Simpan Data and "Ya" to the confirmation.</summary>
        internal static string Save(HostProcess host)
        {
            Photo(host, "DokumentasiIndividuButton");
            // Person's photo, description text and home photo each sit on their own page, so each
            // is followed by a page change; the description typed here is what the list tests
            // later find in the detail editor.
            host.Do("tap Lanjut >>");
            host.Do("type AssessmentText Kondisi rumah tangga diperiksa");
            host.Do("tap Lanjut >>");
            Photo(host, "DokumentasiTempatTinggalButton");
            return Confirm(host);
        }

        internal static string Confirm(HostProcess host)
        {
            // Returns the alert itself when the tap yields no Ya/Tidak confirmation, so a caller
            // can assert on a refusal such as "Foto KK belum terisi!" or "Bukan anak lagi!" and
            // then retry with Confirm alone.
            var screen = host.Do("tap SimpanDataButton");
            return screen.Contains("buttons: Ya | Tidak") ? host.Do("answer Ya") : screen;
        }

        /// <summary>The child form's choices, with the parents of the Sarijadi family (father's name as given).</summary>
        internal static void Child(HostProcess host, string status, string father)
        {
            // The father's and mother's NIKs are fixed, so a father name passed here that does not
            // belong to that NIK is what makes the parents check fail in the tests.
            foreach (var command in new[]
            {
                "pick StatusOrangTuaDropDown " + status, "type NamaAyahText " + father, "type NikAyahText 3273011203800003",
                "type NamaIbuText NENG ROSMIATI", "type NikIbuText 3273015506850004", "pick TingkatPendidikanDropDown SD/Sederajat",
                "pick KepemilikanAktaKelahiranDropDown Memiliki Akta Kelahiran", "pick BantuanYangPernahDiterimaDropDown PKH",
                "pick KeberadaanAnakDropDown Dalam keluarga besar", "pick MendapatkanLayananLembagaDropDown Tidak",
                "type RekomendasiText Pendampingan keluarga",
            })
            {
                host.Do(command);
            }
        }

        /// <summary>The guardian of the Sarijadi family (mother's name as given), a self-employed brother, with the KTP photo.</summary>
        internal static void Guardian(HostProcess host, string mother)
        {
            // The guardian's mother's name is the only varying field: "SITI" fails the guardian
            // check and "SITI HAJAR" passes it.
            foreach (var command in new[]
            {
                "type NikWaliText 3273012001750006", "type NokkWaliText 3273011504100002", "type NamaWaliText DEDI KURNIAWAN",
                "pick PropinsiWaliDropDown JAWA BARAT", "pick KabWaliDropdown KOTA BANDUNG", "pick KecamatanWaliDropDown SUKASARI",
                "pick KelurahanWaliDropDown SARIJADI", "type AlamatWaliText JL. SARIJADI BLOK 7 NO. 4", "pick StatusKawinWaliDropDown KAWIN",
                "type TempatLahirWaliText BANDUNG", "date TanggalLahirWaliDt 1975-01-20", "type NamaIbuWaliText " + mother,
                "pick PekerjaanWaliDropDown WIRASWASTA", "pick HubunganWaliDropDown Saudara",
            })
            {
                host.Do(command);
            }
            // The guardian's KTP photo is taken last, after every guardian field is filled.
            Photo(host, "DokumentasiKTPWaliButton");
        }

        /// <summary>A person of the register (seed "ppks.dtks"), past the NIK check to the questionnaire.</summary>
        internal static HostProcess OpenRegistered(Stage stage, string assignment, string nik, string nama)
        {
            // Registered persons skip Identity: the NIK check finds them, and "Proses Data" goes
            // straight on to the questionnaire.
            var host = Open(stage, assignment);
            CheckNik(host, nik, nama);
            host.Do("tap Proses Data");
            return host;
        }

        /// <summary>The screen lines of one prelist row, from its name to the next row.</summary>
        static string Row(string screen, string nama)
        {
            // The name must be on the screen: a missing name gives a start of -1, and IndexOf then
            // throws; with no later "item:", the row runs to the end of the screen.
            int start = screen.IndexOf(nama), end = screen.IndexOf("item:", start);
            return screen.Substring(start, (end < 0 ? screen.Length : end) - start);
        }

        /// <summary>Declares a prelist row not found, dead or refusing, with photo and GPS; returns the reloaded list.</summary>
        static string Declare(HostProcess host, string nama, string button, string save)
        {
            // Screens.After finds the button that follows the name on the screen, so the tap hits
            // that row's button and not another row's.
            host.Do("tap " + Screens.After(host.Screen, nama, button));
            foreach (var answer in new[] { "Ya", "Ok", "Ok" })
            {
                // "Ya" confirms the declaration, and the two "Ok" answers close the dialogs of the
                // photo step.
                host.Do("answer " + answer);
            }
            host.Do("tap " + save);
            // Closing the saved alert reloads the prelist, and that screen is returned for Row to
            // search.
            return host.Do("answer Ok");
        }

        /// <summary>
        /// Single fails the test unless exactly one assessment has the NIK, so a repeat save that
        /// added a second record would fail here too.
        /// </summary>
        static EvvovelServer.PpksAssessment Saved(Stage stage, string nik) => stage.State.PpksAssessments.Single(a => a.nik_target == nik);

        [Fact]
        public void An_unknown_person_passes_the_civil_registry_check_and_is_saved()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Keluarga Miskin");
            // An unknown NIK leads to the civil-registry form, and a wrong mother's name is given
            // first so the mismatch alert is seen.
            Assert.Contains("Data tidak ditemukan! Silahkan isi data KYC Capil", CheckNik(host, "3273011203800003", "Ahmad Fauzi"));
            var screen = Identity(host, "Laki-Laki", "KAWIN", "1980-03-12", "SITI AISYAH", "BURUH HARIAN LEPAS");
            Assert.Contains("berikut :\nNama ibu kandung tidak sesuai\n", screen);
            host.Do("answer Ok");
            host.Do("type NamaIbuKandungText SITI HAJAR");
            // After fixing the mother's name, one more "Lanjut >>" passes the check and shows the
            // first questionnaire aspect.
            Assert.Contains("Aspek : Papan / Tempat Tinggal", host.Do("tap Lanjut >>"));
            Questionnaire(host, "ya");
            // Picker item 1 is stored as "[24]" in list_jenis_ppks, as the assertion below
            // expects.
            Choose(host, "JenisPpksPicker", 1);
            host.Do("tap Lanjut >>");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            var assessment = Saved(stage, "3273011203800003");
            var head = assessment.individu.Single();
            Assert.Equal((1, "assessment-keluarga-miskin"), (assessment.pensurvey_menyatakan_miskin, assessment.sikspadu_transaction_table));
            // flag_dtks 0 marks a person entered through the civil-registry form; the register
            // person of the next test gets 1.
            Assert.Equal(("Ahmad Fauzi", 0, "[24]", "3273011001", "SITI HAJAR"), (head.nama, head.flag_dtks, head.list_jenis_ppks, head.id_wilayah, head.nama_gadis_ibu_kandung));
        }

        [Fact]
        public void A_person_found_in_the_register_is_saved_as_found()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Keluarga Miskin");
            var screen = CheckNik(host, "3273020101800011", "Supriyadi");
            // A register hit shows the name as a label with no editable name entry.
            Assert.Contains("label nama_penerima: SUPRIYADI", screen);
            Assert.DoesNotContain("entry NamaPenerimaText", screen);
            host.Do("tap Proses Data");
            Questionnaire(host, "tidak");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            var head = Saved(stage, "3273020101800011").individu.Single();
            Assert.Equal(("Supriyadi", 1, "[]"), (head.nama, head.flag_dtks, head.list_jenis_ppks));
            // Saving also writes exactly one geotag record for the NIK with batch "PPKS".
            Assert.Single(stage.State.GeotagRecords, r => r.nik == "3273020101800011" && r.kode_batch == "PPKS");
        }

        [Fact]
        public void A_child_is_saved_after_the_father_mother_and_guardian_checks()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Anak (HAN)");
            CheckNik(host, "3273010909150005", "RIZKY FAUZI");
            Identity(host, "Laki-Laki", "BELUM KAWIN", "2015-09-09", "NENG ROSMIATI", "PELAJAR/MAHASISWA");
            Questionnaire(host, "tidak");
            Child(host, "Yatim", "AHMAD FAUZAN");
            // Overwrites the mother's name typed by Child with a shortened one, so all three
            // checks (father, mother, guardian) fail together at the next tap.
            host.Do("type NamaIbuText NENG");
            Choose(host, "KebutuhanAnakPicker", 9);
            Guardian(host, "SITI");
            var screen = host.Do("tap Lanjut >>");
            Assert.Contains("- NIK & Nama Ayah tidak sesuai data Dukcapil.", screen);
            Assert.Contains("- NIK & Nama Ibu tidak sesuai data Dukcapil.", screen);
            Assert.Contains("Dukcapil Wali mengalami kegagalan di poin-poin berikut :\n- Nama ibu kandung tidak sesuai\n", screen);
            host.Do("answer Ok");
            // Each wrong name is corrected in place and one "Lanjut >>" repeats the checks.
            host.Do("type NamaAyahText AHMAD FAUZI");
            host.Do("type NamaIbuText NENG ROSMIATI");
            host.Do("type NamaIbuWaliText SITI HAJAR");
            host.Do("tap Lanjut >>");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            var anak = Saved(stage, "3273010909150005").individu.Single().anak;
            // The saved child record keeps the corrected father's name, the guardian's data and
            // the chosen need; kategori_lokasi_han is asserted without being set by the test.
            Assert.Equal(("Yatim", "AHMAD FAUZI", "DEDI KURNIAWAN", "WIRASWASTA", "Saudara", "Rumah/Keluarga", "[\"Susu\"]"),
                (anak["status_orang_tua"], anak["nama_ayah"], anak["nama_wali"], anak["pekerjaan_utama_wali"], anak["hub_wali_dengan_anak"], anak["kategori_lokasi_han"], anak["list_kebutuhan_anak"]));
        }

        [Fact]
        public void A_person_of_18_is_refused_as_a_child()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Anak Yatim Piatu (YAPI)");
            CheckNik(host, "3273014101070009", "NADIA PUTRI");
            // The birth date is exactly 18 years before today, so the person turns 18 on the test
            // day and is refused only at Save.
            Identity(host, "Perempuan", "BELUM KAWIN", DateTime.Today.AddYears(-18).ToString("yyyy-MM-dd"), "NENG ROSMIATI", "PELAJAR/MAHASISWA");
            Questionnaire(host, "tidak");
            Child(host, "Orang tua lengkap", "AHMAD FAUZI");
            host.Do("tap Lanjut >>");
            Assert.Contains("Bukan anak lagi!", Save(host));
            // The refusal leaves no assessment behind for the NIK.
            Assert.DoesNotContain(stage.State.PpksAssessments, a => a.nik_target == "3273014101070009");
        }

        [Fact]
        public void A_disabled_person_is_saved_with_the_disability_and_housing()
        {
            using var stage = new Stage();
            var host = OpenRegistered(stage, "Assessment Umum: Penyandang Disabilitas", "3273020101800011", "SUPRIYADI");
            Questionnaire(host, "ya");
            // Item 8 gives tap 15 and is stored as "[9]".
            Choose(host, "JenisPpksPicker", 8);
            host.Do("pick JenisDisabilitasDropDown Disabilitas Fisik");
            host.Do("tap Lanjut >>");
            host.Do("pick KepemilikanTempatTinggalDifabelDropDown Menumpang");
            host.Do("pick TempatTinggalDifabelDropDown Adik/Kakak");
            host.Do("tap Lanjut >>");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            var head = Saved(stage, "3273020101800011").individu.Single();
            Assert.Equal(("[9]", 1, "Menumpang", "Adik/Kakak"), (head.list_jenis_ppks, head.id_disabilitas, head.difabel["kepemilikan_tempat_tinggal_difabel"], head.difabel["tempat_tinggal_difabel"]));
        }

        [Fact]
        public void An_elderly_person_is_saved_with_the_elderly_form_and_the_family_card()
        {
            using var stage = new Stage();
            var host = OpenRegistered(stage, "Assessment Umum: Lanjut Usia", "3273024408460036", "IMAS MASITOH");
            Questionnaire(host, "tidak");
            foreach (var command in new[]
            {
                "pick BantuanYangPernahDiterimaLansiaDropDown PKH", "pick StrukturKartuKeluargaDropDown Kartu Keluarga Tunggal",
                "type NamaIbuLansiaText ENOK", "pick KepemilikanTempatTinggalDropDown Milik Sendiri", "pick KondisiTempatTinggalDropDown Tidak Layak",
                "pick TempatTinggalLansiaDropDown Sendiri", "pick KemampuanAktivitasSehariHariDropDown Sebagian",
                "pick KemampuanAktivitasInstrumentalSehariHariDropDown Bergantung Penuh",
            })
            {
                host.Do(command);
            }
            // Choosing items 1 and 2 together is refused; item 1 is the "Tidak Ada" answer that
            // may not be combined.
            Choose(host, "MasalahYgDialamiLansiaPicker", 1, 2);
            Assert.Contains("Jawaban *Tidak Ada* tidak boleh dikombinasi", host.Screen);
            host.Do("answer Ok");
            Choose(host, "MasalahYgDialamiLansiaPicker", 2);
            Choose(host, "KebutuhanLansiaPicker", 1, 6);
            host.Do("tap Lanjut >>");
            // Without the family-card photo the Save is refused; after the photo only Confirm is
            // needed, since the other pages were already passed.
            Assert.Contains("Foto KK belum terisi!", Save(host));
            host.Do("answer Ok");
            Photo(host, "DokumentasiKkButton");
            Assert.Contains("Data berhasil disimpan!", Confirm(host));

            var assessment = Saved(stage, "3273024408460036");
            var lansia = assessment.individu.Single().lansia;
            Assert.Equal(("ENOK", "Tidak Layak", "[\"Penyakit kronis\"]", "[\"Permakanan\",\"Layanan Kesehatan\"]"),
                (lansia["nama_ibu"], lansia["kondisi_tempat_tinggal_lansia"], lansia["masalah_utama_yang_dialami_lansia"], lansia["list_kebutuhan_lansia"]));
            // Only a non-empty photo location is checked, not its value.
            Assert.NotEqual("", assessment.isian["lokasi_foto_kk"]);
        }

        [Fact]
        public void A_migrant_worker_is_saved_with_the_tppo_form()
        {
            using var stage = new Stage();
            var host = OpenRegistered(stage, "Assessment Umum: Korban TPPO dan Pekerja Migran Bermasalah", "3273025202850012", "RINA MARLINA");
            Questionnaire(host, "ya");
            // Item 19 gives tap 37.
            Choose(host, "JenisPpksPicker", 19);
            host.Do("tap Lanjut >>");
            host.Do("pick NegaraPenempatanBekerjaDropDown Malaysia");
            host.Do("type LamaBekerjaDalamBulanText 24");
            host.Do("pick KondisiEkonomiDropDown Memiliki Hutang");
            host.Do("type JumlahHutangText 5000000");
            Choose(host, "EksploitasiKetenagakerjaanPicker", 1, 3);
            Choose(host, "KebutuhanTppoPmibPicker", 1);
            host.Do("tap Lanjut >>");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            var tppo = Saved(stage, "3273025202850012").individu.Single().tppo;
            // The country picked as "Malaysia" is stored as "MY"; amounts and months are stored as
            // strings.
            Assert.Equal(("MY", "24", "5000000", "[\"Gaji tidak dibayar\",\"Dokumen ditahan majikan\"]", "[\"Pemulangan ke daerah asal\"]"),
                (tppo["negara_penempatan_bekerja"], tppo["lama_bekerja_dalam_bulan"], tppo["jumlah_hutang"], tppo["eksploitasi_ketenagakerjaan"], tppo["list_kebutuhan_tppo_pmib"]));
        }

        [Fact]
        public void A_prelist_person_is_surveyed_and_listed_as_done()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Prelist P3KE");
            // A prelist row starts the survey from its own "Survey >>" button instead of the NIK
            // check.
            host.Do("tap " + Screens.After(host.Screen, "WAWAN SETIAWAN", "Survey >>"));
            Questionnaire(host, "tidak");
            Photo(host, "DokumentasiIndividuButton");
            var next = host.Do("tap Lanjut >>");
            // The prelist flow asks for an optional family-card photo and has no description
            // field, which is why this test calls Photo and Confirm rather than Save.
            Assert.Contains("LabelDokumentasiKK: Dokumentasi KK (Jika Ada)", next);
            Assert.DoesNotContain("AssessmentText", next);
            Photo(host, "DokumentasiTempatTinggalButton");
            Assert.Contains("Data berhasil disimpan!", Confirm(host));
            host.Do("answer Ok");

            // Reopening with the same host reloads the prelist on the existing session; a surveyed
            // row shows its label and no buttons.
            var row = Row(Open(stage, "Assessment Umum: Prelist P3KE", host).Screen, "WAWAN SETIAWAN");
            Assert.Contains("label: Sudah Disurvey", row);
            Assert.DoesNotContain("button", row);
            var head = Saved(stage, "3273010506720021").individu.Single();
            Assert.Equal(("WAWAN SETIAWAN", 0), (head.nama, head.flag_dtks));
            // The head's sex, region, address and birth date come from the prelist row, since no
            // identity form was filled.
            Assert.Equal(("Laki-Laki", "3273011001", "JL. SARIMANAH NO. 3", new DateTime(1972, 6, 5)),
                (head.jenis_kelamin, head.id_wilayah, head.alamat_ktp, head.tgl_lahir));
        }

        [Fact]
        public void A_prelist_person_is_stored_with_the_identity_of_the_prelist_row()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Prelist Gelandangan dan Pengemis");
            host.Do("tap " + Screens.After(host.Screen, "KOSASIH", "Survey >>"));
            Questionnaire(host, "tidak");
            Assert.Contains("Data berhasil disimpan!", Save(host));

            // flag_dtks 1 and the identity fields here all come from the prelist row of this
            // assignment.
            var head = Saved(stage, "3273011111790033").individu.Single();
            Assert.Equal((1, "3273011001", "JL. SARIMANIS NO. 2", "Laki-Laki", "KAWIN", new DateTime(1979, 11, 11)),
                (head.flag_dtks, head.id_wilayah, head.alamat_ktp, head.jenis_kelamin, head.status_perkawinan, head.tgl_lahir));
        }

        [Fact]
        public void A_prelist_person_not_found_is_surveyed_again()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Prelist P3KE");
            var row = Row(Declare(host, "JAJANG NURJAMAN", "Tidak Ditemukan", "SimpanDataTidakDitemukanButton"), "JAJANG NURJAMAN");
            Assert.Contains("label: Dinyatakan Tidak Ditemukan", row);
            // A row declared not found is stored with verdict 2.
            Assert.Equal(2, Saved(stage, "3273012208690022").pensurvey_menyatakan_miskin);

            // The declared row now offers "Survey Ulang >>"; Saved's Single below shows the new
            // survey replaced the stored record rather than adding one.
            host.Do("tap " + Screens.After(host.Screen, "JAJANG NURJAMAN", "Survey Ulang >>"));
            Questionnaire(host, "tidak");
            Assert.Contains("Data berhasil disimpan!", Save(host));
            var saved = Saved(stage, "3273012208690022");
            Assert.Equal((0, "JAJANG NURJAMAN"), (saved.pensurvey_menyatakan_miskin, saved.individu.Single().nama));
            // The re-survey also sets the prelist row's sudah_disurvey to 1.
            Assert.Equal(1, stage.State.PpksPrelists.Single(r => r.nik == "3273012208690022").sudah_disurvey);
        }

        [Fact]
        public void Prelist_persons_declared_dead_or_refusing_are_listed_so_and_the_dead_stay_dead()
        {
            using var stage = new Stage();
            var host = Open(stage, "Assessment Umum: Prelist Gelandangan dan Pengemis");
            Declare(host, "ROHMAT", "Meninggal", "SimpanDataMeninggalButton");
            var screen = Declare(host, "KOSASIH", "Menolak Survey", "SimpanDataMenolakDisurveyButton");
            Assert.Contains("label: Dinyatakan Meninggal", Row(screen, "ROHMAT"));
            Assert.Contains("label: Menolak Survey", Row(screen, "KOSASIH"));
            Assert.DoesNotContain("button", Row(screen, "KOSASIH"));
            // Both declared rows count as assessed, leaving none unassessed.
            Assert.Contains("Belum Dinilai: 0, Sudah Dinilai: 2", screen);

            // A second login on a fresh host shows that a NIK declared dead is refused on any
            // later NIK check.
            var other = Open(stage, "Assessment Umum: Keluarga Miskin");
            Assert.Contains("NIK dinyatakan sudah meninggal!", CheckNik(other, "3273020303810034", "ROHMAT"));
        }
    }
}
