using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EvvovelServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace evvovel.Tests
{
    /// <summary>
    /// The server stand-in, started in the test on a free loopback port with its own data folder,
    /// and the program's host started against it.
    /// </summary>
    sealed class Stage : IDisposable
    {
        readonly WebApplication server;
        readonly List<HostProcess> hosts = new List<HostProcess>();

        public string Url { get; }

        public State State => server.Services.GetRequiredService<State>();

        public Stage(string seed = null)
        {
            var args = new List<string> { "--urls", "http://127.0.0.1:0", "--data", Directory.CreateTempSubdirectory("evvovel-server-").FullName };
            if (seed != null)
            {
                args.AddRange(new[] { "--seed", seed });
            }
            server = StandInServer.Create(args.ToArray());
            server.StartAsync().GetAwaiter().GetResult();
            Url = server.Urls.First();
        }

        /// <summary>An address on this machine where nothing listens.</summary>
        public static string ClosedAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>Starts the program; a data folder of an earlier run is a restart of the same install.</summary>
        public HostProcess Start(string dataFolder = null, IDictionary<string, string> settings = null)
        {
            var host = new HostProcess(Url, dataFolder, settings);
            hosts.Add(host);
            return host;
        }

        /// <summary>Starts the program and logs in.</summary>
        public HostProcess LogIn(string user, string password, IDictionary<string, string> settings = null)
        {
            var host = Start(null, settings);
            host.Do("type user_name_text " + user);
            host.Do("type user_password_text " + password);
            host.Do("tap LoginButton");
            return host;
        }

        public void Dispose()
        {
            foreach (var host in hosts)
            {
                host.Dispose();
            }
            server.StopAsync().GetAwaiter().GetResult();
            server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
