/*
 * Calls the app's helper classes directly, without a host process: encryption of the session text,
 * the version check, Indonesian number formatting, file storage under the data folder, the saved
 * login and the API envelope. The file and session tests set XDG_DATA_HOME and SAGIS_URL for the
 * whole test process; xUnit runs the tests of one class one at a time, so those settings do not
 * change under each other.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using appglobal;
using Newtonsoft.Json.Linq;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>The rules the jobs rest on, through the app's own classes.</summary>
    public class RulesTests
    {
        [Fact]
        public void A_session_text_decrypts_back_and_a_changed_byte_is_refused()
        {
            const string session = "{\"user_name\":\"budi\",\"login_data\":{\"AccessToken\":\"abc\"}}";
            var cipher = CoreEncryptionHandler.Encrypt(session, "SESSION_ENCRYPTION_KEY");
            Assert.NotEqual(session, cipher);
            Assert.Equal(session, CoreEncryptionHandler.Decrypt(cipher, "SESSION_ENCRYPTION_KEY"));

            var bytes = Convert.FromBase64String(cipher);
            // Flipping one bit of byte 20 of the decoded cipher must make decryption fail rather
            // than return altered text.
            bytes[20] ^= 1;
            Assert.ThrowsAny<Exception>(() => CoreEncryptionHandler.Decrypt(Convert.ToBase64String(bytes), "SESSION_ENCRYPTION_KEY"));
            // Decrypting with a different key also fails.
            Assert.ThrowsAny<Exception>(() => CoreEncryptionHandler.Decrypt(cipher, "ANOTHER_KEY"));
        }

        [Fact]
        public void An_older_app_version_needs_an_update()
        {
            // An update is needed only when the second version is higher than the first; equal or
            // lower gives false.
            Assert.True(DataHandling.AppNeedUpdate("1.0.0", "1.0.1"));
            Assert.False(DataHandling.AppNeedUpdate("1.0.0", "1.0.0"));
            Assert.False(DataHandling.AppNeedUpdate("1.0.1", "1.0.0"));
        }

        [Fact]
        public void Indonesian_grouping_round_trips()
        {
            // formatID groups thousands with dots, cleanUpFormatInt strips them back to 1234567,
            // and coordinates keep a dot as the decimal point.
            Assert.Equal("1.234.567", 1234567.formatID());
            Assert.Equal(1234567, "1.234.567".cleanUpFormatInt());
            Assert.Equal("-6.2", (-6.2).formatUSCoordinate());
        }

        [Fact]
        public void FileHandler_writes_reads_and_removes_a_file()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("evvovel-files-").FullName);
            Assert.True(FileHandler.WriteString("isi berkas", "test.dat").Result);
            Assert.Equal("isi berkas", FileHandler.ReadString("test.dat"));
            // Writing an empty string returns false and leaves the earlier content in place.
            Assert.False(FileHandler.WriteString("", "test.dat").Result);
            Assert.Equal("isi berkas", FileHandler.ReadString("test.dat"));
            Assert.True(FileHandler.Remove("test.dat"));
            // A removed file reads back as an empty string rather than throwing.
            Assert.Equal("", FileHandler.ReadString("test.dat"));
        }

        [Fact]
        public async Task A_saved_login_reads_back_and_a_damaged_one_counts_as_none()
        {
            var folder = Directory.CreateTempSubdirectory("evvovel-session-").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            // A server address nothing listens on; saving the login still succeeds without
            // reaching a server.
            Environment.SetEnvironmentVariable("SAGIS_URL", Stage.ClosedAddress());
            Assert.True(await SessionHandler.SaveLogin("andi", new login_data { AccessToken = "token-1", Role = "Pekerja Sosial", UserFullName = "Andi" }));
            Assert.Equal("token-1", SessionHandler.GetSavedLogin().login_data.AccessToken);
            Assert.Equal("andi", AppGlobal.get_user_name());

            // Plain text written in the same UTF-16 encoding cannot be decrypted, and the saved
            // login then counts as absent instead of throwing.
            File.WriteAllText(Path.Combine(folder, "session.dat"), "bukan sesi", Encoding.Unicode);
            Assert.Null(SessionHandler.GetSavedLogin());
        }

        [Fact]
        public async Task The_api_envelope_keeps_plain_values_plain_and_lists_as_json()
        {
            using var stage = new Stage();
            Assert.Equal("1.0.0", (await ApiAccessor.get_api_data(stage.Url, "/mvv/auth/gavan")).data);
            // The session check with no body answers False, which the envelope keeps as a plain
            // value.
            var alive = await ApiAccessor.post_api_data(stage.Url, "/mvv/auth/ct", null);
            Assert.Equal("False", alive.data.ToString());
            Assert.IsType<JArray>((await ApiAccessor.get_api_data(stage.Url, "/mvv/wiladm/get_propinsi")).data);
            // An unreachable server makes the call throw rather than return an empty envelope.
            await Assert.ThrowsAnyAsync<Exception>(() => ApiAccessor.get_api_data(Stage.ClosedAddress(), "/mvv/auth/gavan"));
        }
    }
}
