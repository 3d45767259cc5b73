// Stand-in for the app's remote API server (the SAGIS_URL base that the app's ApiAccessor calls).
// A small ASP.NET Core minimal API: it answers only the endpoints the app's pages reach, keeps its
// state in memory, loads that state at start from a seed file (JSON, one top-level section per
// area) and stores uploaded photos and PDFs under a data folder.
//
// Command line: --urls <url> (default http://127.0.0.1:5080), --seed <path> (default seed.json
// beside the server assembly), --data <dir> (default the folder "data" beside the server assembly).
// In a test: var app = StandInServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
// await app.StartAsync(); the bound address is then in app.Urls.
EvvovelServer.StandInServer.Create(args).Run();

namespace EvvovelServer
{
    public static class StandInServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>
        /// Builds the server: reads the options, loads the seed into a fresh State, maps every
        /// area's endpoints. Each call gives an independent server with its own state.
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var serverDir = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location)!;
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ApplicationName = typeof(StandInServer).Assembly.GetName().Name,
                ContentRootPath = serverDir,
            });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(DefaultUrl);
            }
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            builder.Services.ConfigureHttpJsonOptions(o => Json.Configure(o.SerializerOptions));

            var seedPath = Path.GetFullPath(builder.Configuration["seed"] ?? Path.Combine(serverDir, "seed.json"));
            var dataDir = Path.GetFullPath(builder.Configuration["data"] ?? Path.Combine(serverDir, "data"));

            var state = State.Load(seedPath, new FileStore(dataDir));
            // One file per area: a static class with Load(State), which reads the area's own seed
            // section into its own part of the partial class State, and Map(WebApplication, State).
            Auth.Load(state);
            Sdm.Load(state);
            Wiladm.Load(state);
            Geotag.Load(state);
            Pskb.Load(state);
            Ppks.Load(state);

            builder.Services.AddSingleton(state);
            var app = builder.Build();

            app.Use(Api.AlwaysAnEnvelope);
            Files.Map(app, state);
            Auth.Map(app, state);
            Sdm.Map(app, state);
            Wiladm.Map(app, state);
            Geotag.Map(app, state);
            Pskb.Map(app, state);
            Ppks.Map(app, state);
            return app;
        }
    }
}
