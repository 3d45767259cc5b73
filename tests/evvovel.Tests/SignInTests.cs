/*
 * Covers sign-in and session handling through host processes started by the stage: checks of the
 * login form, a forced password change, saving a home coordinate, resuming a saved login and a
 * blocking version check. Some tests dispose a host and start another on the same data folder to
 * show what the app keeps across restarts. SavedToken reads the encrypted session file in a host's
 * data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using appglobal;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>Version check, log in, session, log out, password change, home coordinate.</summary>
    public class SignInTests
    {
        /// <summary>
        /// The session file is UTF-16 text holding the encrypted session JSON; decrypting it with
        /// the same key argument the app uses yields login_data.AccessToken.
        /// </summary>
        static string SavedToken(HostProcess host)
        {
            var file = File.ReadAllText(Path.Combine(host.DataFolder, "session.dat"), Encoding.Unicode);
            var session = JsonDocument.Parse(CoreEncryptionHandler.Decrypt(file, "SESSION_ENCRYPTION_KEY"));
            return session.RootElement.GetProperty("login_data").GetProperty("AccessToken").GetString();
        }

        [Fact]
        public void Log_in_checks_the_form_and_the_password_and_shows_the_users_menu()
        {
            using var stage = new Stage();
            var host = stage.Start();
            Assert.Contains("button LoginButton", host.Screen);

            var screen = host.Do("tap LoginButton");
            Assert.Contains("Input Login Kurang!", screen);
            // An empty form is refused before any request is made, so the log has no request_form
            // entry.
            Assert.DoesNotContain("request_form", host.Log);
            host.Do("answer Ok");

            host.Do("type user_name_text budi");
            host.Do("type user_password_text salah");
            screen = host.Do("tap LoginButton");
            Assert.Contains("Username atau password salah!", screen);
            host.Do("answer Ok");

            // The user name typed earlier is kept, so only the password is retyped.
            host.Do("type user_password_text budi123");
            screen = host.Do("tap LoginButton");
            Assert.Contains("MainWelcomeMessage: RELAWAN TAGANA", screen);
            Assert.Contains("NamaLengkapUser: Budi Santoso", screen);
            // Menu buttons are the lines containing "] button " and "Button:"; the third
            // space-separated word, with its colon trimmed, is the button name, so a line whose
            // words run "[…] button HomeButton: …" gives HomeButton.
            var buttons = screen.Split('\n').Where(l => l.Contains("] button ") && l.Contains("Button:")).Select(l => l.Split(' ')[2].TrimEnd(':')).ToList();
            Assert.Equal(new[] { "HomeButton", "ProfilSdmButton", "LogoutButton", "InsertBencanaButton", "ShowTableBencanaButton", "ShowPerintahPengirimanGudangButton" }, buttons);
        }
    
        [Fact]
        public void A_user_who_must_change_the_password_changes_it_and_logs_in_with_the_new_one()
        {
            using var stage = new Stage();
            var host = stage.LogIn("citra", "citra123");
            // This user is sent to the change form right after login.
            Assert.Contains("user_password_lama_text", host.Screen);

            host.Do("type user_password_lama_text citra123");
            host.Do("type user_password_text baru456");
            // A confirmation one character off from the new password is refused with a mismatch
            // alert.
            host.Do("type user_password_konfirmasi_text baru457");
            Assert.Contains("Password baru dan konfirmasi tidak cocok!", host.Do("tap GantiPasswordButton"));
            host.Do("answer Ok");

            // With matching new passwords, a wrong old password makes the change fail.
            host.Do("type user_password_lama_text salah");
            host.Do("type user_password_konfirmasi_text baru456");
            Assert.Contains("Ganti Password Gagal", host.Do("tap GantiPasswordButton"));
            host.Do("answer Ok");

            host.Do("type user_password_lama_text citra123");
            Assert.Contains("Ganti Password Berhasil", host.Do("tap GantiPasswordButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
            Assert.DoesNotContain("user_password_lama_text", host.Screen);

            // A fresh host process logs in with the new password straight to the main page.
            host.Dispose();
            Assert.Contains("MainWelcomeMessage", stage.LogIn("citra", "baru456").Screen);
        }

        [Fact]
        public void A_user_without_a_home_coordinate_saves_the_gps_fix()
        {
            using var stage = new Stage();
            var host = stage.LogIn("dewi", "dewi123");
            // This user has no home coordinate and the host has no location setting, so the alerts
            // report that the location could not be read.
            host.Do("answer Ok");
            Assert.Contains("Sistem masih gagal mengambil data lokasi", host.Screen);
            host.Do("answer Ok");
            // Saving with no fix is refused.
            Assert.Contains("Koordinat masih kosong!", host.Do("tap UpdateCoordinateButton"));
            host.Do("answer Ok");
            host.Dispose();

            // Restarting on the same data folder resumes the saved login, now with a location that
            // fills the coordinate fields; only the latitude stored on the server is checked.
            host = stage.Start(host.DataFolder, new Dictionary<string, string> { ["EVVOVEL_LOCATION"] = "-6.8712,107.5903" });
            Assert.Contains("latitude_text: \"-6.8712\"", host.Do("answer Ok"));
            Assert.Contains("Update Coordinate Berhasil", host.Do("tap UpdateCoordinateButton"));
            Assert.Contains("MainWelcomeMessage", host.Do("answer Ok"));
            Assert.Equal(-6.8712, stage.State.Users["dewi"].LatitudeRumah);
        }

        [Fact]
        public void A_saved_login_opens_the_main_page_and_logout_ends_the_session()
        {
            using var stage = new Stage();
            var first = stage.LogIn("andi", "andi123");
            Assert.Contains("MainWelcomeMessage", first.Screen);
            // Read before disposing, so the server session can later be looked up by this token.
            var token = SavedToken(first);
            first.Dispose();

            // A new process on the same data folder opens the main page without asking for a
            // login.
            var host = stage.Start(first.DataFolder);
            Assert.Contains("MainWelcomeMessage: PEKERJA SOSIAL", host.Screen);
            Assert.DoesNotContain("LoginButton", host.Screen);

            // Back on the main page asks to log out; answering Ya ends the server session for the
            // saved token and deletes the session file.
            Assert.Contains("Apakah anda yakin akan logout", host.Do("back"));
            Assert.Contains("LoginButton", host.Do("answer Ya"));
            Assert.False(stage.State.Sessions[token].IsAlive(System.DateTime.Now));
            Assert.False(File.Exists(Path.Combine(host.DataFolder, "session.dat")));
        }

        [Fact]
        public void A_newer_server_version_blocks_the_app_and_opens_the_download_page()
        {
            // Raising the version in a copy of the seed makes the stage's server report a version
            // newer than the app's, and the original seed file stays unchanged.
            var seed = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "seed.json")).Replace("\"1.0.0\"", "\"1.0.1\"");
            var path = Path.Combine(Directory.CreateTempSubdirectory("evvovel-seed-").FullName, "seed.json");
            File.WriteAllText(path, seed);
            using var stage = new Stage(path);
            var host = stage.Start();
            Assert.Contains("APK Kadaluarsa", host.Screen);
            // Answering the alert opens the browser at the server's /apk page.
            Assert.Contains("[browser] " + stage.Url + "/apk", host.Do("answer Ok"));
        }
    }
}
