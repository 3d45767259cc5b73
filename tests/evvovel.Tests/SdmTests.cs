/*
 * Drives the officer's SDM update page through the host: OpenSdm logs in and opens the page, whose
 * first tab holds education and whose tab 2 holds the job data with its two decree letter files.
 * Each tab is refused while incomplete and, once complete, saved into the stage's per-user SDM
 * records.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>The officer's SDM data: education and decree letters.</summary>
    public class SdmTests
    {
        /// <summary>
        /// Logs in with optional device settings, then goes from the profile page to the update
        /// page.
        /// </summary>
        static HostProcess OpenSdm(Stage stage, string user, string password, IDictionary<string, string> settings = null)
        {
            var host = stage.LogIn(user, password, settings);
            host.Do("tap ProfilSdmButton");
            host.Do("tap UpdateDataSdmButton");
            return host;
        }

        [Fact]
        public void Stored_education_loads_and_a_complete_change_is_saved()
        {
            using var stage = new Stage();
            var host = OpenSdm(stage, "andi", "andi123");
            // This user's stored education is loaded into the form before anything is typed.
            Assert.Contains("JenjangPendidikanDropdown (Jenjang Pendidikan): \"S1\"", host.Screen);
            Assert.Contains("TanggalLulusDt: 2012-08-25", host.Screen);

            // Typing with no text clears the certificate number, which is enough to make the form
            // incomplete.
            host.Do("type NomorIjazahText");
            Assert.Contains("Data pendidikan tidak lengkap!", host.Do("tap SimpanDataPendidikanButton"));
            host.Do("answer Ok");

            host.Do("pick JenjangPendidikanDropdown S2");
            host.Do("type NomorIjazahText 77/S2/2020");
            host.Do("date TanggalLulusDt 2020-10-01");
            Assert.Contains("alert: Sukses", host.Do("tap SimpanDataPendidikanButton"));
            var stored = stage.State.SdmPendidikan["andi"];
            // The stored level id is the one kept for S2, and the graduation year comes from the
            // picked date.
            Assert.Equal((9, "77/S2/2020", 2020), (stored.id_jenjang_pendidikan, stored.no_ijazah, stored.tgl_lulus.Year));

            host.Do("answer Ok");
            // This user already has an initial decree letter on the server, which tab 2 reports as
            // stored.
            Assert.Contains("File SK Awal tersimpan", host.Do("tap 2"));
        }

        [Fact]
        public void Job_data_needs_both_decree_letters()
        {
            // A minimal PDF file for the file picker to return.
            var pdf = Path.Combine(Directory.CreateTempSubdirectory("evvovel-pdf-").FullName, "sk.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj <<>> endobj\ntrailer <<>>\n%%EOF\n");
            using var stage = new Stage();
            var host = OpenSdm(stage, "eka", "eka123");
            host.Do("tap 2");
            host.Do("type NomorSkAwalText 800/1/2024");
            host.Do("type NomorSkText 800/2/2025");
            host.Do("type UnitKerjaText Dinas Sosial Kota Bandung");
            // Numbers and unit alone are refused while neither decree letter file has been picked.
            Assert.Contains("Data jabatan tidak lengkap!", host.Do("tap SimpanDataJabatanButton"));
            host.Do("answer Ok");

            // set changes the picker's file while the host runs, so the same file serves both pick
            // buttons.
            host.Do("set EVVOVEL_PDF " + pdf);
            host.Do("tap PickFileSKAwalButton");
            Assert.Contains("File SK Akhir dari device berhasil dipilih", host.Do("tap PickFileSKButton"));
            Assert.Contains("Data jabatan berhasil disimpan!", host.Do("tap SimpanDataJabatanButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
            Assert.Equal("Dinas Sosial Kota Bandung", stage.State.SdmJabatan["eka"].unit_kerja);

            // Reopening the page loads both letters back from the server as stored files.
            host.Do("tap ProfilSdmButton");
            host.Do("tap UpdateDataSdmButton");
            var screen = host.Do("tap 2");
            Assert.Contains("File SK Awal tersimpan", screen);
            Assert.Contains("File SK Akhir tersimpan", screen);
        }
    }
}
