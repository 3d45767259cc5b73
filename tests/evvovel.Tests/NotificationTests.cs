/*
 * Checks how the host shows task notifications and where opening each one leads, counting
 * notification lines in the host's replies.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace evvovel.Tests
{
    /// <summary>Task notifications and where each one leads.</summary>
    public class NotificationTests
    {
        /// <summary>
        /// Counts lines that begin with [notification n]; the Multiline option makes ^ match at
        /// each line start.
        /// </summary>
        static int Shown(string output) => Regex.Matches(output, @"^\[notification \d+\]", RegexOptions.Multiline).Count;

        [Fact]
        public void Pending_tasks_notify_once_until_logout_clears_them()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123");
            // The seeded user has eight pending tasks, shown once at login, and a refresh does not
            // show them again.
            Assert.Equal(8, Shown(host.Screen));
            Assert.Equal(0, Shown(host.Do("refresh MainBody")));

            // Pushed tasks continue the numbering after the eight from login, as 9 and 10.
            var pushed = host.Do("push title=Tugas baru body=Segera survey keluarga Ujang jenis_tindak_lanjut=Survey bansos id_tindak_lanjut=42");
            Assert.Contains("[notification 9] Tugas baru: Segera survey keluarga Ujang", pushed);
            Assert.Contains("[notification 10]", host.Do("push jenis_tindak_lanjut=Penugasan lain id_tindak_lanjut=7"));

            host.Do("tap LogoutButton");
            var output = host.Do("answer Ya");
            Assert.Contains("[notifications cleared]", output);
            // Logging out clears the notifications, and the screen after it lists none.
            Assert.DoesNotContain("notifications:", output);
        }

        [Fact]
        public void Each_kind_of_task_opens_its_follow_up()
        {
            using var stage = new Stage();
            var host = stage.LogIn("andi", "andi123");
            // Page titles of the eight seeded notifications in order; the null entry is the one
            // that opens a web page instead.
            var expected = new[] { "Assess PPKS", "TambahBantuanPpks", "TambahTitikBencana", "Lakukan Survey Bansos", "DataTitik", null, "TambahPenugasanLainPpks", "Notifikasi" };
            for (int i = 0; i < expected.Length; i++)
            {
                var screen = host.Do("notif " + (i + 1));
                if (expected[i] == null)
                {
                    Assert.Contains("[browser] https://example.org/panduan-evvovel", screen);
                }
                else
                {
                    // The first line starting with == is the page heading.
                    Assert.Equal("== " + expected[i] + " ==", screen.Split('\n').First(l => l.StartsWith("== ")));
                }
            }
            // After the loop the host stays on the page the eighth notification opened, which
            // shows that notification's title and message.
            Assert.Contains("TitleLabel: Pengumuman", host.Screen);
            Assert.Contains("MessageLabel: Rapat koordinasi", host.Screen);
        }
    }
}
