// Auth area of the server stand-in: /mvv/auth/ (app version, device exclusion, log in, session,
// menu, password, home coordinate, pending notifications). The app's client is
// 001_evvovel/src/appglobal/AuthApiHandler.cs.
namespace EvvovelServer;

public sealed partial class State
{
    /// <summary>Server app version per platform key: gav, gavan (Android), gavap (iOS).</summary>
    public Dictionary<string, string> Versions { get; } = new(StringComparer.Ordinal);

    /// <summary>Menu keys of each role.</summary>
    public Dictionary<string, List<string>> Roles { get; } = new(StringComparer.Ordinal);

    /// <summary>Emulators exempt from the device check.</summary>
    public List<EmuExclusion> EmuExclusions { get; } = new();

    public List<mobile_notification> Notifications { get; } = new();
}

public sealed class EmuExclusion
{
    public string Manufacturer { get; set; } = "";
    public string Model { get; set; } = "";
}

/// <summary>As the client's appglobal.mobile_notification (SikspaduMaster.cs).</summary>
public sealed class mobile_notification
{
    public Guid mobile_notification_id { get; set; }
    public string user_name { get; set; } = "";
    public string notification_title { get; set; } = "";
    public string notification_content { get; set; } = "";
    public string jenis_tindak_lanjut { get; set; } = "";
    public int id_tindak_lanjut { get; set; }
    public int notification_status { get; set; }
    public DateTime created_at { get; set; }
}

/// <summary>As the client's appglobal.login_data.</summary>
public sealed record login_data(string AccessToken, DateTime Expiry, string Issuer, string Role, string UserFullName);

public static class Auth
{
    public const string Issuer = "evvovel-server";
    public const string LoginFailed = "Username atau password salah!";

    /// <summary>Seed sections: versions, roles, emu_exclusions, notifications.</summary>
    public static void Load(State state)
    {
        foreach (var (platform, version) in state.Section<Dictionary<string, string>>("versions") ?? new())
        {
            // The app compares it with System.Version (DataHandling.AppNeedUpdate).
            state.Versions[platform] = Version.Parse(version).ToString();
        }
        foreach (var (role, keys) in state.Section<Dictionary<string, List<string>>>("roles") ?? new())
        {
            state.Roles[role] = keys ?? new();
        }
        var roleless = state.Users.Values.FirstOrDefault(u => !state.Roles.ContainsKey(u.Role));
        if (roleless != null)
        {
            throw new InvalidDataException("seed users: " + roleless.UserName + " has role '" + roleless.Role + "', which is not in roles");
        }
        state.EmuExclusions.AddRange(state.Section<List<EmuExclusion>>("emu_exclusions") ?? new());
        foreach (var n in state.Section<List<mobile_notification>>("notifications") ?? new())
        {
            if (n.mobile_notification_id == Guid.Empty)
            {
                n.mobile_notification_id = Guid.NewGuid();
            }
            state.Notifications.Add(n);
        }
    }

    public static void Map(WebApplication app, State state)
    {
        const string root = "/mvv/auth/";

        // App version: gavan on Android, gavap on iOS, gav elsewhere. data is a JSON string.
        foreach (var platform in new[] { "gav", "gavan", "gavap" })
        {
            app.MapGet(root + platform, () => state.Versions.TryGetValue(platform, out var version)
                ? Api.Ok("Versi aplikasi", version)
                : Api.Fail("Versi aplikasi tidak tersedia"));
        }

        // Multipart Manufacturer, Model: is this emulator exempt from the device check?
        app.MapPost(root + "idee", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var manufacturer = form.Field("Manufacturer")?.Trim() ?? "";
            var model = form.Field("Model")?.Trim() ?? "";
            var excluded = state.EmuExclusions.Any(e =>
                string.Equals(e.Manufacturer, manufacturer, StringComparison.OrdinalIgnoreCase)
                && string.Equals(e.Model, model, StringComparison.OrdinalIgnoreCase));
            return Api.Ok("Cek perangkat", excluded);
        });

        // Log in: user_name, user_password, device_token. A refusal's message is shown to the user.
        app.MapPost(root + "rt", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var userName = form.Field("user_name")?.Trim() ?? "";
            var password = form.Field("user_password") ?? "";
            User? user;
            lock (state.Sync)
            {
                user = state.Users.GetValueOrDefault(userName);
            }
            if (user == null || !Password.Verify(password, user.PasswordHash))
            {
                return Api.Fail(LoginFailed);
            }
            var deviceToken = form.Field("device_token") ?? "";
            if (deviceToken != "")
            {
                lock (state.Sync)
                {
                    user.DeviceToken = deviceToken;
                }
            }
            var session = state.StartSession(user);
            return Api.Ok("Login berhasil", new login_data(session.Token, session.Expiry, Issuer, user.Role, user.FullName));
        });

        // Is the token's session alive? data is a JSON boolean, false for any unknown token.
        app.MapPost(root + "ct", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var alive = state.CurrentUser(request, form) != null;
            return Api.Ok(alive ? "Sesi aktif" : "Sesi tidak aktif", alive);
        });

        // Ends the token's session; a later ct with it answers false.
        app.MapPost(root + "dt", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var token = State.TokenOf(request, form);
            lock (state.Sync)
            {
                if (token == null || !state.Sessions.TryGetValue(token, out var session))
                {
                    return Api.Fail("Sesi tidak ditemukan", false);
                }
                session.Ended = true;
            }
            return Api.Ok("Logout berhasil", true);
        });

        // Must the user change the password? false for an invalid token.
        app.MapPost(root + "cmcp", async (HttpRequest request) =>
        {
            var user = state.CurrentUser(request, await Api.ReadForm(request));
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, false);
            }
            lock (state.Sync)
            {
                return Api.Ok("Cek wajib ganti password", user.MustChangePassword);
            }
        });

        // Must the user set a home coordinate (none stored yet)? false for an invalid token.
        app.MapPost(root + "cmuc", async (HttpRequest request) =>
        {
            var user = state.CurrentUser(request, await Api.ReadForm(request));
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, false);
            }
            lock (state.Sync)
            {
                return Api.Ok("Cek wajib update koordinat", user.MustUpdateCoordinate);
            }
        });

        // The user's menu keys, from the user's role.
        app.MapPost(root + "gm", async (HttpRequest request) =>
        {
            var user = state.CurrentUser(request, await Api.ReadForm(request));
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, new List<string>());
            }
            return Api.Ok("Daftar menu", state.Roles.GetValueOrDefault(user.Role) ?? new List<string>());
        });

        // Change password: user_password_lama, user_password, user_password_konfirmasi. data bool.
        app.MapPost(root + "cp", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var user = state.CurrentUser(request, form);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, false);
            }
            var oldPassword = form.Field("user_password_lama") ?? "";
            var newPassword = form.Field("user_password") ?? "";
            var confirmation = form.Field("user_password_konfirmasi") ?? "";
            if (!Password.Verify(oldPassword, user.PasswordHash))
            {
                return Api.Fail("Password lama salah", false);
            }
            if (newPassword != confirmation)
            {
                return Api.Fail("Password baru dan konfirmasi tidak cocok", false);
            }
            if (newPassword == "")
            {
                return Api.Fail("Password baru tidak boleh kosong", false);
            }
            var hash = Password.Hash(newPassword);
            lock (state.Sync)
            {
                user.PasswordHash = hash;
                user.MustChangePassword = false;
            }
            return Api.Ok("Password berhasil diganti", true);
        });

        // Home coordinate: latitude_rumah, longitude_rumah (dot decimals). data bool.
        app.MapPost(root + "uc", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var user = state.CurrentUser(request, form);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, false);
            }
            if (!Parse.TryDouble(form.Field("latitude_rumah"), out var latitude) || latitude < -90 || latitude > 90
                || !Parse.TryDouble(form.Field("longitude_rumah"), out var longitude) || longitude < -180 || longitude > 180)
            {
                return Api.Fail("Koordinat tidak valid", false);
            }
            lock (state.Sync)
            {
                user.LatitudeRumah = latitude;
                user.LongitudeRumah = longitude;
            }
            return Api.Ok("Koordinat rumah berhasil disimpan", true);
        });

        // The user's pending notifications (status 0), oldest first. Reading them changes nothing.
        app.MapPost(root + "gpt", async (HttpRequest request) =>
        {
            var user = state.CurrentUser(request, await Api.ReadForm(request));
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, new List<mobile_notification>());
            }
            lock (state.Sync)
            {
                var pending = state.Notifications
                    .Where(n => n.user_name == user.UserName && n.notification_status == 0)
                    .OrderBy(n => n.created_at)
                    .ToList();
                return Api.Ok("Daftar notifikasi", pending);
            }
        });
    }
}
