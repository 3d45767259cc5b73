using System.Net;
using System.Net.Sockets;
using Xunit;

namespace evvovel.Tests
{
    public class StartTests
    {
        static string UnusedAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        [Fact]
        public void Without_a_server_the_login_page_goes_offline_and_reconnect_checks_again()
        {
            using var host = new HostProcess(UnusedAddress());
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
