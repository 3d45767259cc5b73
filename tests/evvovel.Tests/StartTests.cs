/*
 * Checks the program's start when no server answers: the login page shows the no-connection alert,
 * accepting it enters offline mode, and tapping reconnect raises the alert again.
 */
using Xunit;

namespace evvovel.Tests
{
    public class StartTests
    {
        [Fact]
        public void Without_a_server_the_login_page_goes_offline_and_reconnect_checks_again()
        {
            // The port was just bound and released, so nothing listens there.
            using var host = new HostProcess(Stage.ClosedAddress());
            Assert.Contains("== Login NORROFEN Mobile ==", host.Screen);
            Assert.Contains("alert: Tidak Ada Koneksi", host.Screen);

            var screen = host.Do("answer Ok");
            Assert.Contains("Aplikasi dalam mode offline", screen);
            Assert.Contains("v1.0.0", screen);

            screen = host.Do("tap ReconnectButton");
            Assert.Contains("alert: Tidak Ada Koneksi", screen);
        }
    }
}
