// SDM area of the server stand-in: /mvv/sdm/ (the signed-in user's education and position
// records, the education levels). The app's client is 001_evvovel/src/appglobal/SdmApiHandler.cs,
// its page 001_evvovel/src/evvovel/UpdateDataSdmAwalAkhir.xaml.cs.
namespace EvvovelServer;

public sealed partial class State
{
    public List<EducationLevel> EducationLevels { get; } = new();

    /// <summary>Education record per user_name.</summary>
    public Dictionary<string, SdmPendidikan> SdmPendidikan { get; } = new(StringComparer.Ordinal);

    /// <summary>Position record (start and current decree) per user_name.</summary>
    public Dictionary<string, SdmJabatan> SdmJabatan { get; } = new(StringComparer.Ordinal);
}

/// <summary>As the client's appglobal.t_master_jenjang_pendidikan (its two read fields).</summary>
public sealed class EducationLevel
{
    public int id_jenjang_pendidikan { get; set; }
    public string jenjang_pendidikan { get; set; } = "";
}

/// <summary>A stored education record; in the seed, one row of sdm.pendidikan.</summary>
public sealed class SdmPendidikan
{
    public string user_name { get; set; } = "";
    public int id_jenjang_pendidikan { get; set; }
    public string no_ijazah { get; set; } = "";
    public string nm_lemb { get; set; } = "";
    public DateTime tgl_lulus { get; set; }
    public DateTime created_at { get; set; }
    public DateTime updated_at { get; set; }
}

/// <summary>
/// A stored position record; in the seed, one row of sdm.jabatan. path_sk_awal and path_sk are
/// the stored decree PDFs' paths (FileStore paths, fetchable from /mvv/image).
/// </summary>
public sealed class SdmJabatan
{
    public string user_name { get; set; } = "";
    public string no_sk_awal { get; set; } = "";
    public DateTime tgl_sk_awal { get; set; }
    public string path_sk_awal { get; set; } = "";
    public string no_sk { get; set; } = "";
    public DateTime tgl_sk { get; set; }
    public string path_sk { get; set; } = "";
    public DateTime tgl_awal_kerja { get; set; }
    public DateTime tgl_akhir_kerja { get; set; }
    public string unit_kerja { get; set; } = "";
    public DateTime created_at { get; set; }
    public DateTime updated_at { get; set; }
}

public sealed class SdmSeed
{
    public List<EducationLevel>? jenjang_pendidikan { get; set; }
    public List<SdmPendidikan>? pendidikan { get; set; }
    public List<SdmJabatan>? jabatan { get; set; }
}

public static class Sdm
{
    public const string Module = "sdm";

    /// <summary>Seed section "sdm": jenjang_pendidikan, pendidikan, jabatan.</summary>
    public static void Load(State state)
    {
        var seed = state.Section<SdmSeed>("sdm") ?? new SdmSeed();
        var now = DateTime.Now;
        foreach (var level in seed.jenjang_pendidikan ?? new())
        {
            // The page preselects index 0 and takes id 0 as "not chosen".
            if (level.id_jenjang_pendidikan < 1 || state.EducationLevels.Any(l => l.id_jenjang_pendidikan == level.id_jenjang_pendidikan))
            {
                throw new InvalidDataException("seed sdm.jenjang_pendidikan: ids must be unique and at least 1");
            }
            state.EducationLevels.Add(level);
        }
        foreach (var row in seed.pendidikan ?? new())
        {
            if (!state.Users.ContainsKey(row.user_name) || LevelName(state, row.id_jenjang_pendidikan) == null)
            {
                throw new InvalidDataException("seed sdm.pendidikan: unknown user or education level for '" + row.user_name + "'");
            }
            row.created_at = row.created_at == default ? now : row.created_at;
            row.updated_at = row.updated_at == default ? row.created_at : row.updated_at;
            state.SdmPendidikan[row.user_name] = row;
        }
        foreach (var row in seed.jabatan ?? new())
        {
            if (!state.Users.ContainsKey(row.user_name))
            {
                throw new InvalidDataException("seed sdm.jabatan: unknown user '" + row.user_name + "'");
            }
            row.created_at = row.created_at == default ? now : row.created_at;
            row.updated_at = row.updated_at == default ? row.created_at : row.updated_at;
            state.SdmJabatan[row.user_name] = row;
        }
    }

    static string? LevelName(State state, int id) =>
        state.EducationLevels.FirstOrDefault(l => l.id_jenjang_pendidikan == id)?.jenjang_pendidikan;

    /// <summary>A stored decree counts when its path is more than dashes (the page's own rule).</summary>
    static bool HasFile(string? path) => path != null && path.Replace("-", "") != "";

    public static void Map(WebApplication app, State state)
    {
        const string root = "/mvv/sdm/";

        // The signed-in user's education record (client shape pendidikan_sdm), or data null.
        app.MapGet(root + "gdps", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                if (!state.SdmPendidikan.TryGetValue(user.UserName, out var p))
                {
                    return Api.Ok("Data pendidikan belum ada", null);
                }
                return Api.Ok("Data pendidikan SDM", new
                {
                    id_sdm = user.UserId,
                    p.id_jenjang_pendidikan,
                    nm_jenj_didik = LevelName(state, p.id_jenjang_pendidikan) ?? "",
                    p.no_ijazah,
                    p.nm_lemb,
                    p.tgl_lulus,
                    p.created_at,
                    created_by = user.UserId,
                    p.updated_at,
                    updated_by = user.UserId,
                });
            }
        });

        // The signed-in user's position record (client shape jabatan_tgs_sdm), or data null.
        app.MapGet(root + "gdjs", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                if (!state.SdmJabatan.TryGetValue(user.UserName, out var j))
                {
                    return Api.Ok("Data jabatan belum ada", null);
                }
                return Api.Ok("Data jabatan SDM", new
                {
                    id_sdm = user.UserId,
                    j.no_sk_awal,
                    j.tgl_sk_awal,
                    j.path_sk_awal,
                    j.no_sk,
                    j.tgl_sk,
                    j.path_sk,
                    j.tgl_awal_kerja,
                    j.tgl_akhir_kerja,
                    j.unit_kerja,
                    j.created_at,
                    created_by = user.UserId,
                    j.updated_at,
                    updated_by = user.UserId,
                });
            }
        });

        // Education levels (never empty: the page selects index 0).
        app.MapGet(root + "gljp", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok("Daftar jenjang pendidikan", state.EducationLevels.ToList());
            }
        });

        // Writes: op?f=update_pendidikan_sdm, op?f=update_jabatan_sdm_awal_akhir (multipart).
        app.MapPost(root + "op", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var user = state.CurrentUser(request, form);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            return request.Query["f"].ToString() switch
            {
                "update_pendidikan_sdm" => UpdatePendidikan(state, user, form),
                "update_jabatan_sdm_awal_akhir" => await UpdateJabatanAwalAkhir(state, user, form),
                var f => Api.Fail("Fungsi tidak dikenal: " + f),
            };
        });
    }

    /// <summary>
    /// nama_pemroses (the token's user is used), id_jenjang_pendidikan, no_ijazah, nm_lemb,
    /// tgl_lulus ("yyyy/MM/dd" with the device's date separator). Inserts or replaces.
    /// </summary>
    static IResult UpdatePendidikan(State state, User user, IFormCollection form)
    {
        if (!Parse.TryInt(form.Field("id_jenjang_pendidikan"), out var level) || LevelName(state, level) == null)
        {
            return Api.Fail("Jenjang pendidikan tidak dikenal");
        }
        if (!Parse.TryDateYmd(form.Field("tgl_lulus"), out var tglLulus))
        {
            return Api.Fail("Tanggal lulus tidak valid");
        }
        var now = DateTime.Now;
        lock (state.Sync)
        {
            var created = state.SdmPendidikan.TryGetValue(user.UserName, out var old) ? old.created_at : now;
            state.SdmPendidikan[user.UserName] = new SdmPendidikan
            {
                user_name = user.UserName,
                id_jenjang_pendidikan = level,
                no_ijazah = form.Field("no_ijazah") ?? "",
                nm_lemb = form.Field("nm_lemb") ?? "",
                tgl_lulus = tglLulus,
                created_at = created,
                updated_at = now,
            };
        }
        return Api.Ok("Data pendidikan berhasil disimpan", null);
    }

    /// <summary>
    /// nama_pemroses (the token's user is used), no_sk_awal, tgl_sk_awal, [file sk_awal +
    /// sk_awal_name], no_sk, tgl_sk, [file sk + sk_name], tgl_awal_kerja, tgl_akhir_kerja,
    /// unit_kerja. A file part present is stored and its path kept; an absent one keeps the stored
    /// path; a decree with neither is refused.
    /// </summary>
    static async Task<IResult> UpdateJabatanAwalAkhir(State state, User user, IFormCollection form)
    {
        if (!Parse.TryDateYmd(form.Field("tgl_sk_awal"), out var tglSkAwal)
            || !Parse.TryDateYmd(form.Field("tgl_sk"), out var tglSk)
            || !Parse.TryDateYmd(form.Field("tgl_awal_kerja"), out var tglAwalKerja)
            || !Parse.TryDateYmd(form.Field("tgl_akhir_kerja"), out var tglAkhirKerja))
        {
            return Api.Fail("Tanggal tidak valid");
        }
        SdmJabatan? old;
        lock (state.Sync)
        {
            old = state.SdmJabatan.GetValueOrDefault(user.UserName);
        }
        bool Sent(string part) => form.Files.GetFile(part) is { Length: > 0 };
        if (!Sent("sk_awal") && !HasFile(old?.path_sk_awal))
        {
            return Api.Fail("File SK Awal belum diunggah");
        }
        if (!Sent("sk") && !HasFile(old?.path_sk))
        {
            return Api.Fail("File SK Akhir belum diunggah");
        }

        var now = DateTime.Now;
        var skAwal = await state.Files.SavePartAsync(form, "sk_awal", Module, now);
        var sk = await state.Files.SavePartAsync(form, "sk", Module, now);
        lock (state.Sync)
        {
            old = state.SdmJabatan.GetValueOrDefault(user.UserName);
            state.SdmJabatan[user.UserName] = new SdmJabatan
            {
                user_name = user.UserName,
                no_sk_awal = form.Field("no_sk_awal") ?? "",
                tgl_sk_awal = tglSkAwal,
                path_sk_awal = skAwal?.Path ?? old?.path_sk_awal ?? "",
                no_sk = form.Field("no_sk") ?? "",
                tgl_sk = tglSk,
                path_sk = sk?.Path ?? old?.path_sk ?? "",
                tgl_awal_kerja = tglAwalKerja,
                tgl_akhir_kerja = tglAkhirKerja,
                unit_kerja = form.Field("unit_kerja") ?? "",
                created_at = old?.created_at ?? now,
                updated_at = now,
            };
        }
        return Api.Ok("Data jabatan berhasil disimpan", null);
    }
}
