// Disaster reports area of the server stand-in: /mvv/pskb/ (the user's open disaster cases, the
// disaster types and conflict lists, the three report inserts, the user's reports, delete). The
// app's client is 001_evvovel/src/appglobal/PskbApiHandler.cs, its pages
// 001_evvovel/src/evvovel/TambahTitikBencana.xaml.cs (+ .2) and DataTitikBencana.xaml.cs.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace EvvovelServer;

public sealed partial class State
{
    public List<PskbJenisBencana> PskbDisasterTypes { get; } = new();
    public List<PskbKategoriKonflik> PskbConflictCategories { get; } = new();
    public List<PskbPihakKonflik> PskbConflictParties { get; } = new();
    public List<PskbUpayaPenyelesaianKonflik> PskbConflictEfforts { get; } = new();

    /// <summary>Disaster cases, each assigned to one user.</summary>
    public List<PskbCase> PskbCases { get; } = new();

    public List<PskbReport> PskbReports { get; } = new();
}

/// <summary>As the client's appglobal.pskb_jenis_bencana.</summary>
public sealed class PskbJenisBencana
{
    public int pskb_jenis_bencana_id { get; set; }
    public string jenis_bencana { get; set; } = "";
    public string kategori_jenis_bencana { get; set; } = "";
}

/// <summary>As the client's appglobal.m_kategori_konflik (string ids).</summary>
public sealed class PskbKategoriKonflik
{
    public string id_kategori_konflik { get; set; } = "";
    public string kategori_konflik { get; set; } = "";
}

/// <summary>As the client's appglobal.m_pihak_konflik (string ids).</summary>
public sealed class PskbPihakKonflik
{
    public string id_pihak_konflik { get; set; } = "";
    public string pihak_konflik { get; set; } = "";
}

/// <summary>As the client's appglobal.m_upaya_penyelesaian_konflik (string ids).</summary>
public sealed class PskbUpayaPenyelesaianKonflik
{
    public string id_upaya_penyelesaian_konflik { get; set; } = "";
    public string upaya_penyelesaian_konflik { get; set; } = "";
}

/// <summary>
/// A disaster case: the client's appglobal.sikspadu_ref_data plus the assigned user_name. The
/// region ids are null below the case's scale (the page reads the scale from the null pattern).
/// </summary>
public sealed class PskbCase
{
    public string user_name { get; set; } = "";
    public int sikspadu_transaction_id { get; set; }
    public string sikspadu_transaction_table { get; set; } = "";
    public string title { get; set; } = "";
    public string title_text { get; set; } = "";
    public string kasus_tl { get; set; } = "";
    public string question { get; set; } = "";
    public string category { get; set; } = "";
    public string source { get; set; } = "";
    public string tindak_lanjut { get; set; } = "";
    public bool is_prelist { get; set; }
    public string? id_provinsi { get; set; }
    public string? id_kabkot { get; set; }
    public string? id_kecamatan { get; set; }
    public string? id_kelurahan { get; set; }
}

/// <summary>
/// A stored report, as the client's appglobal.pskb_bencana_extended with its three child lists
/// (never null), plus the conflict ids it was posted with.
/// </summary>
public sealed class PskbReport
{
    public Guid pskb_bencana_id { get; set; }
    public string nama_pemroses { get; set; } = "";
    public string nama_bencana { get; set; } = "";
    public DateTime tanggal_diproses { get; set; }
    public string nama_pengupdate { get; set; } = "";
    public DateTime? tanggal_diupdate { get; set; }
    public string sikspadu_transaction_table { get; set; } = "";
    public int? sikspadu_transaction_id { get; set; }
    public string jenis_laporan_bencana { get; set; } = "";
    public string kronologis_kejadian_bencana { get; set; } = "";
    public string list_jenis_bencana { get; set; } = "[]";
    public DateTime waktu_kejadian_bencana { get; set; }
    public string dampak_bencana { get; set; } = "";
    public int jumlah_korban_terdampak { get; set; }
    public double latitude_bencana { get; set; }
    public double longitude_bencana { get; set; }
    public double elevasi_bencana { get; set; }
    public string skala_bencana { get; set; } = "";
    public string id_wilayah { get; set; } = "";
    public string lokasi_bencana { get; set; } = "";
    public int validitas_bencana { get; set; }
    public List<PskbBencanaDetil> pskb_bencana_detil { get; set; } = new();
    public List<PskbMapJenisBencana> map_jenis_bencana { get; set; } = new();
    public List<PskbFotoBencana> pskb_foto_bencana { get; set; } = new();
    public bool StatusRealisasi { get; set; }
    public string kategori_konflik { get; set; } = "";
    public string pihak_pertama { get; set; } = "";
    public string pihak_kedua { get; set; } = "";
    public string upaya_penyelesaian_konflik { get; set; } = "";
}

/// <summary>As the client's appglobal.pskb_bencana_detil.</summary>
public sealed class PskbBencanaDetil
{
    public Guid pskb_bencana_id { get; set; }
    public int jumlah_korban_meninggal { get; set; }
    public int jumlah_korban_luka_luka { get; set; }
    public int jumlah_korban_anak_anak { get; set; }
    public int jumlah_korban_dewasa { get; set; }
    public int jumlah_korban_lansia { get; set; }
    public int jumlah_korban_disabilitas { get; set; }
    public int jumlah_rumah_rusak_ringan { get; set; }
    public int jumlah_rumah_rusak_sedang { get; set; }
    public int jumlah_rumah_rusak_berat { get; set; }
    public string kebutuhan_dasar_sudah_disalurkan { get; set; } = "";
    public string upaya_penanganan { get; set; } = "";
    public string lokasi_pengungsian { get; set; } = "";
    public string kebutuhan_dasar_diperlukan { get; set; } = "";
    public string data_korban_bnba { get; set; } = "";
}

/// <summary>As the client's appglobal.map_jenis_bencana.</summary>
public sealed class PskbMapJenisBencana
{
    public Guid pskb_bencana_id { get; set; }
    public int pskb_jenis_bencana_id { get; set; }
}

/// <summary>
/// As the client's appglobal.pskb_foto_bencana: lokasi_foto_bencana is the stored name, which the
/// app appends to "/pskb" and the report's tanggal_diproses hour folder.
/// </summary>
public sealed class PskbFotoBencana
{
    public Guid pskb_foto_bencana_id { get; set; }
    public Guid pskb_bencana_id { get; set; }
    public string lokasi_foto_bencana { get; set; } = "";

    /// <summary>The FileStore path, for delete.</summary>
    [JsonIgnore]
    public string Path { get; set; } = "";
}

public sealed class PskbSeed
{
    public List<PskbJenisBencana>? jenis_bencana { get; set; }
    public List<PskbKategoriKonflik>? kategori_konflik { get; set; }
    public List<PskbPihakKonflik>? pihak_konflik { get; set; }
    public List<PskbUpayaPenyelesaianKonflik>? upaya_penyelesaian_konflik { get; set; }
    public List<PskbCase>? cases { get; set; }
}

public static partial class Pskb
{
    public const string Module = "pskb";
    public const string SikspaduReady = "SIKSPADU data ready";

    /// <summary>The table and id the page gives its own "Laporan Bencana Mandiri" entry.</summary>
    public const string MandiriTable = "laporan-bencana-mandiri";

    /// <summary>skala_bencana per region level (DataFeeder.get_skala_bencana's names).</summary>
    public static readonly string[] ScaleNames = { "PROPINSI", "KABUPATEN/KOTA", "KECAMATAN", "KELURAHAN/DESA" };

    enum Kind { Mandiri, Penugasan, Negasi }

    /// <summary>
    /// Seed section "pskb": jenis_bencana, kategori_konflik, pihak_konflik,
    /// upaya_penyelesaian_konflik, cases. Needs the users and regions loaded.
    /// </summary>
    public static void Load(State state)
    {
        var seed = state.Section<PskbSeed>("pskb") ?? new PskbSeed();
        foreach (var type in seed.jenis_bencana ?? new())
        {
            // The page maps a picked name back to its id, so names are unique too.
            if (type.pskb_jenis_bencana_id < 1 || string.IsNullOrEmpty(type.jenis_bencana)
                || state.PskbDisasterTypes.Any(t => t.pskb_jenis_bencana_id == type.pskb_jenis_bencana_id || t.jenis_bencana == type.jenis_bencana))
            {
                throw new InvalidDataException("seed pskb.jenis_bencana: ids (at least 1) and names must be unique: " + type.pskb_jenis_bencana_id);
            }
            state.PskbDisasterTypes.Add(type);
        }
        AddOptions(state.PskbConflictCategories, seed.kategori_konflik, c => c.id_kategori_konflik, c => c.kategori_konflik, "kategori_konflik");
        AddOptions(state.PskbConflictParties, seed.pihak_konflik, c => c.id_pihak_konflik, c => c.pihak_konflik, "pihak_konflik");
        AddOptions(state.PskbConflictEfforts, seed.upaya_penyelesaian_konflik, c => c.id_upaya_penyelesaian_konflik, c => c.upaya_penyelesaian_konflik, "upaya_penyelesaian_konflik");
        foreach (var c in seed.cases ?? new())
        {
            var name = c.sikspadu_transaction_table + "/" + c.sikspadu_transaction_id;
            if (!state.Users.ContainsKey(c.user_name))
            {
                throw new InvalidDataException("seed pskb.cases " + name + ": unknown user '" + c.user_name + "'");
            }
            if (string.IsNullOrEmpty(c.sikspadu_transaction_table) || c.sikspadu_transaction_table == MandiriTable
                || c.sikspadu_transaction_id < 1 || string.IsNullOrEmpty(c.title_text)
                || state.PskbCases.Any(o => o.sikspadu_transaction_table == c.sikspadu_transaction_table && o.sikspadu_transaction_id == c.sikspadu_transaction_id))
            {
                throw new InvalidDataException("seed pskb.cases " + name + ": needs a table, an id of at least 1 (unique per table) and a title_text");
            }
            // A province, then each lower level under the one above, with no gap: the page picks
            // the scale from the nulls and looks each id up in its parent's list.
            var ids = new[] { c.id_provinsi, c.id_kabkot, c.id_kecamatan, c.id_kelurahan };
            string? parent = null;
            for (var level = 1; level <= ids.Length; level++)
            {
                if (ids[level - 1] == null && level > 1 && ids.Skip(level).All(id => id == null))
                {
                    break;
                }
                if (ids[level - 1] == null || !state.Regions.TryGetValue(ids[level - 1]!, out var region)
                    || region.Level != level || region.ParentId != parent)
                {
                    throw new InvalidDataException("seed pskb.cases " + name + ": region ids must be a chain from the province down, from the regions seed");
                }
                parent = region.Id;
            }
            c.title ??= "";
            c.kasus_tl ??= "";
            c.question ??= "";
            c.category ??= "";
            c.source ??= "";
            c.tindak_lanjut ??= "";
            state.PskbCases.Add(c);
        }
    }

    static void AddOptions<T>(List<T> target, List<T>? rows, Func<T, string> id, Func<T, string> text, string section)
    {
        foreach (var row in rows ?? new())
        {
            if (string.IsNullOrEmpty(id(row)) || string.IsNullOrEmpty(text(row)) || target.Any(t => id(t) == id(row)))
            {
                throw new InvalidDataException("seed pskb." + section + ": ids must be non-empty and unique, names non-empty: '" + id(row) + "'");
            }
            target.Add(row);
        }
    }

    static bool IsReported(State state, string table, int id) =>
        state.PskbReports.Any(r => r.sikspadu_transaction_table == table && r.sikspadu_transaction_id == id);

    public static void Map(WebApplication app, State state)
    {
        const string root = "/mvv/pskb/";

        // The signed-in user's open cases (no report yet). user_name is the same user; the token
        // decides. A failure answers data null: the page then warns and pops.
        app.MapGet(root + "gsd", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                return Api.Ok(SikspaduReady, state.PskbCases
                    .Where(c => c.user_name == user.UserName && !IsReported(state, c.sikspadu_transaction_table, c.sikspadu_transaction_id))
                    .ToList());
            }
        });

        // Option lists.
        app.MapGet(root + "gljb", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok("Daftar jenis bencana", state.PskbDisasterTypes.ToList());
            }
        });
        app.MapGet(root + "glmkk", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok("Daftar kategori konflik", state.PskbConflictCategories.ToList());
            }
        });
        app.MapGet(root + "glmpk", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok("Daftar pihak konflik", state.PskbConflictParties.ToList());
            }
        });
        app.MapGet(root + "glmupk", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok("Daftar upaya penyelesaian konflik", state.PskbConflictEfforts.ToList());
            }
        });

        // gl?f=list_bencana&user_name=U: the signed-in user's reports with their child lists,
        // newest first (the app sorts again by incident time).
        app.MapGet(root + "gl", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, new List<PskbReport>());
            }
            var f = request.Query["f"].ToString();
            if (f != "list_bencana")
            {
                return Api.Fail("Fungsi tidak dikenal: " + f, new List<PskbReport>());
            }
            lock (state.Sync)
            {
                return Api.Ok("Daftar laporan bencana", state.PskbReports
                    .Where(r => r.nama_pemroses == user.UserName)
                    .OrderByDescending(r => r.tanggal_diproses)
                    .ToList());
            }
        });

        // Writes: op?f=insert_bencana_mandiri, insert_bencana_penugasan,
        // insert_bencana_penugasan_negasi (multipart), delete_handler&id= (empty body).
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
                "insert_bencana_mandiri" => await Insert(state, user, form, Kind.Mandiri),
                "insert_bencana_penugasan" => await Insert(state, user, form, Kind.Penugasan),
                "insert_bencana_penugasan_negasi" => await Insert(state, user, form, Kind.Negasi),
                "delete_handler" => Delete(state, user, request.Query["id"].ToString()),
                var f => Api.Fail("Fungsi tidak dikenal: " + f),
            };
        });
    }

    /// <summary>
    /// All kinds: nama_pemroses (the token's user is used), sikspadu_transaction_table,
    /// sikspadu_transaction_id, id_wilayah, kronologis_bencana, latitude, longitude, the four
    /// conflict ids ("" when none), foto_bencana_0.. + foto_bencana_name_0.., and
    /// transaction_detail_count (1 to 3). Mandiri and penugasan add skala_bencana,
    /// lokasi_bencana, dampak_bencana, jumlah_korban, list_jenis_bencana (JSON int array) and
    /// waktu_kejadian_bencana (the device's DateTime.ToString()); penugasan adds the detail row.
    /// Penugasan and negasi must name one of the user's open cases.
    /// </summary>
    static async Task<IResult> Insert(State state, User user, IFormCollection form, Kind kind)
    {
        if (!Parse.TryDouble(form.Field("latitude"), out var latitude) || latitude < -90 || latitude > 90
            || !Parse.TryDouble(form.Field("longitude"), out var longitude) || longitude < -180 || longitude > 180)
        {
            return Api.Fail("Koordinat tidak valid");
        }
        var idWilayah = form.Field("id_wilayah") ?? "";
        if (!state.Regions.TryGetValue(idWilayah, out var region)
            || (kind != Kind.Negasi && form.Field("skala_bencana") != ScaleNames[region.Level - 1]))
        {
            return Api.Fail("Wilayah tidak valid");
        }

        var types = new List<PskbJenisBencana>();
        var waktu = DateTime.Now;
        if (kind != Kind.Negasi)
        {
            List<int>? ids = null;
            try
            {
                ids = JsonSerializer.Deserialize<List<int>>(form.Field("list_jenis_bencana") ?? "");
            }
            catch (JsonException)
            {
            }
            lock (state.Sync)
            {
                foreach (var id in ids ?? new())
                {
                    var type = state.PskbDisasterTypes.FirstOrDefault(t => t.pskb_jenis_bencana_id == id);
                    if (type == null)
                    {
                        return Api.Fail("Jenis bencana tidak valid");
                    }
                    types.Add(type);
                }
            }
            if (types.Count == 0)
            {
                return Api.Fail("Jenis bencana tidak valid");
            }
            if (!TryDeviceDateTime(form.Field("waktu_kejadian_bencana"), out waktu))
            {
                return Api.Fail("Waktu kejadian bencana tidak valid");
            }
        }

        var detailCounts = new int[DetailCountFields.Length];
        if (kind == Kind.Penugasan)
        {
            for (var i = 0; i < DetailCountFields.Length; i++)
            {
                if (!Parse.TryInt(form.Field(DetailCountFields[i]), out detailCounts[i]))
                {
                    return Api.Fail("Data detil bencana tidak valid");
                }
            }
        }

        var table = form.Field("sikspadu_transaction_table") ?? "";
        Parse.TryInt(form.Field("sikspadu_transaction_id"), out var caseId);
        PskbCase? kasus = null;
        if (kind != Kind.Mandiri)
        {
            lock (state.Sync)
            {
                kasus = state.PskbCases.FirstOrDefault(c => c.user_name == user.UserName
                    && c.sikspadu_transaction_table == table && c.sikspadu_transaction_id == caseId);
                if (kasus == null)
                {
                    return Api.Fail("Kasus tidak ditemukan");
                }
                if (IsReported(state, table, caseId))
                {
                    return Api.Fail("Kasus sudah dilaporkan");
                }
            }
        }

        if (!Parse.TryInt(form.Field("transaction_detail_count"), out var photoCount) || photoCount < 1 || photoCount > 3
            || Enumerable.Range(0, photoCount).Any(i => form.Files.GetFile("foto_bencana_" + i) is not { Length: > 0 }))
        {
            return Api.Fail("Foto bencana harus 1 sampai 3");
        }

        var now = DateTime.Now;
        now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        var report = new PskbReport
        {
            pskb_bencana_id = Guid.NewGuid(),
            nama_pemroses = user.UserName,
            tanggal_diproses = now,
            sikspadu_transaction_table = table,
            sikspadu_transaction_id = kind == Kind.Mandiri && caseId == -1 ? null : caseId,
            kronologis_kejadian_bencana = form.Field("kronologis_bencana") ?? "",
            latitude_bencana = latitude,
            longitude_bencana = longitude,
            id_wilayah = idWilayah,
            skala_bencana = ScaleNames[region.Level - 1],
            kategori_konflik = form.Field("kategori_konflik") ?? "",
            pihak_pertama = form.Field("pihak_pertama") ?? "",
            pihak_kedua = form.Field("pihak_kedua") ?? "",
            upaya_penyelesaian_konflik = form.Field("upaya_penyelesaian_konflik") ?? "",
        };
        if (kind == Kind.Negasi)
        {
            // The case turned out not to be a disaster: no types, no incident time was asked.
            report.nama_bencana = "Negasi: " + kasus!.title;
            report.jenis_laporan_bencana = "Laporan Bencana Penugasan (Negasi)";
            report.waktu_kejadian_bencana = now;
            report.validitas_bencana = 0;
        }
        else
        {
            report.nama_bencana = string.Join(", ", types.Select(t => t.jenis_bencana));
            report.jenis_laporan_bencana = kind == Kind.Mandiri ? "Laporan Bencana Mandiri" : "Laporan Bencana Penugasan";
            report.waktu_kejadian_bencana = waktu;
            report.validitas_bencana = 1;
            report.list_jenis_bencana = JsonSerializer.Serialize(types.Select(t => t.pskb_jenis_bencana_id));
            report.lokasi_bencana = form.Field("lokasi_bencana") ?? "";
            report.dampak_bencana = form.Field("dampak_bencana") ?? "";
            var m = LeadingNumberPattern().Match(form.Field("jumlah_korban") ?? "");
            report.jumlah_korban_terdampak = m.Success && int.TryParse(m.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var korban) ? korban : 0;
            report.map_jenis_bencana = types.Select(t => new PskbMapJenisBencana
            {
                pskb_bencana_id = report.pskb_bencana_id,
                pskb_jenis_bencana_id = t.pskb_jenis_bencana_id,
            }).ToList();
        }
        if (kind == Kind.Penugasan)
        {
            report.pskb_bencana_detil.Add(new PskbBencanaDetil
            {
                pskb_bencana_id = report.pskb_bencana_id,
                jumlah_korban_meninggal = detailCounts[0],
                jumlah_korban_luka_luka = detailCounts[1],
                jumlah_korban_anak_anak = detailCounts[2],
                jumlah_korban_dewasa = detailCounts[3],
                jumlah_korban_lansia = detailCounts[4],
                jumlah_korban_disabilitas = detailCounts[5],
                jumlah_rumah_rusak_ringan = detailCounts[6],
                jumlah_rumah_rusak_sedang = detailCounts[7],
                jumlah_rumah_rusak_berat = detailCounts[8],
                kebutuhan_dasar_sudah_disalurkan = form.Field("kebutuhan_dasar_sudah_disalurkan") ?? "",
                upaya_penanganan = form.Field("upaya_penanganan") ?? "",
                lokasi_pengungsian = form.Field("lokasi_pengungsian") ?? "",
                kebutuhan_dasar_diperlukan = form.Field("kebutuhan_dasar_diperlukan") ?? "",
            });
        }

        // Every photo under its own name in the hour folder of tanggal_diproses.
        for (var i = 0; i < photoCount; i++)
        {
            var stored = (await state.Files.SavePartAsync(form, "foto_bencana_" + i, Module, now))!;
            report.pskb_foto_bencana.Add(new PskbFotoBencana
            {
                pskb_foto_bencana_id = Guid.NewGuid(),
                pskb_bencana_id = report.pskb_bencana_id,
                lokasi_foto_bencana = stored.Name,
                Path = stored.Path,
            });
        }

        lock (state.Sync)
        {
            // A second send of the same case while this one was storing its photos.
            if (kind == Kind.Mandiri || !IsReported(state, table, caseId))
            {
                state.PskbReports.Add(report);
                return Api.Ok("Laporan bencana berhasil disimpan", report.pskb_bencana_id);
            }
        }
        foreach (var foto in report.pskb_foto_bencana)
        {
            state.Files.Delete(foto.Path);
        }
        return Api.Fail("Kasus sudah dilaporkan");
    }

    static readonly string[] DetailCountFields =
    {
        "jumlah_korban_meninggal", "jumlah_korban_luka_luka", "jumlah_korban_anak_anak",
        "jumlah_korban_dewasa", "jumlah_korban_lansia", "jumlah_korban_disabilitas",
        "jumlah_rumah_rusak_ringan", "jumlah_rumah_rusak_sedang", "jumlah_rumah_rusak_berat",
    };

    /// <summary>Deletes the user's report and its photos; its case (if any) is open again.</summary>
    static IResult Delete(State state, User user, string id)
    {
        PskbReport? report;
        lock (state.Sync)
        {
            report = Guid.TryParse(id, out var guid)
                ? state.PskbReports.FirstOrDefault(r => r.pskb_bencana_id == guid && r.nama_pemroses == user.UserName)
                : null;
            if (report == null)
            {
                return Api.Fail("Data bencana tidak ditemukan");
            }
            state.PskbReports.Remove(report);
        }
        foreach (var foto in report.pskb_foto_bencana)
        {
            state.Files.Delete(foto.Path);
        }
        return Api.Ok("Data bencana berhasil dihapus", null);
    }

    /// <summary>
    /// A DateTime the app wrote with ToString() in the device's culture: numeric date, then the
    /// time with ":" or "." and an optional AM/PM, e.g. "15/05/2024 14.30.05" (id-ID),
    /// "5/15/2024 2:30:05 PM" (en-US), "05/15/2024 14:30:05" (invariant), "15.05.2024 14:30:05",
    /// "2024/05/15 14:30:05". A four-digit first number is the year; otherwise the year is last
    /// and a number above 12 tells day from month. Else the month comes first with an upper-case
    /// AM/PM (en-US) or in the invariant form ("MM/dd/yyyy HH:mm:ss", all padded, as the host
    /// writes it), and the day comes first otherwise (id-ID, lower-case am/pm, "." or "-" dates,
    /// unpadded numbers). So a padded dd/MM/yyyy HH:mm:ss date (en-GB, fr-FR) with a day up to 12
    /// is read month first.
    /// </summary>
    public static bool TryDeviceDateTime(string? text, out DateTime value)
    {
        value = default;
        var m = DeviceDateTimePattern().Match(text ?? "");
        if (!m.Success)
        {
            return false;
        }
        int N(int group) => int.Parse(m.Groups[group].Value, CultureInfo.InvariantCulture);
        int a = N(1), b = N(3), c = N(4), hour = N(5), minute = N(7);
        var second = m.Groups[8].Success ? N(8) : 0;
        var designator = m.Groups[9].Value.Replace(".", "").Replace(" ", "");
        int year, month, day;
        if (m.Groups[1].Value.Length == 4)
        {
            (year, month, day) = (a, b, c);
        }
        else
        {
            year = m.Groups[4].Value.Length <= 2 ? 2000 + c : c;
            bool monthFirst;
            if (a > 12 || b > 12)
            {
                monthFirst = b > 12;
            }
            else if (designator != "")
            {
                monthFirst = designator == designator.ToUpperInvariant();
            }
            else
            {
                // Only the invariant culture writes "MM/dd/yyyy HH:mm:ss", all padded.
                monthFirst = m.Groups[2].Value == "/" && m.Groups[6].Value == ":"
                    && m.Groups[1].Length == 2 && m.Groups[3].Length == 2 && m.Groups[4].Length == 4 && m.Groups[5].Length == 2;
            }
            (month, day) = monthFirst ? (a, b) : (b, a);
        }
        if (designator != "")
        {
            if (hour < 1 || hour > 12)
            {
                return false;
            }
            var pm = designator.StartsWith('p') || designator.StartsWith('P');
            hour = hour % 12 + (pm ? 12 : 0);
        }
        return DateTime.TryParseExact(
            year.ToString("0000", CultureInfo.InvariantCulture) + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second,
            "yyyy-M-d H:m:s", CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
    }

    /// <summary>
    /// Groups: 1 first number, 2 date separator, 3 second, 4 third, 5 hour, 6 time separator,
    /// 7 minute, 8 second (optional), 9 AM/PM designator (optional).
    /// </summary>
    [GeneratedRegex(@"^\s*(\d{1,4})([./-]|\.?\s+)(\d{1,2})\2(\d{1,4})\.?(?:\s+|T)(\d{1,2})([:.])(\d{2})(?:\6(\d{2}))?\s*([AaPp]\.?\s?[Mm]\.?)?\s*$")]
    private static partial Regex DeviceDateTimePattern();

    [GeneratedRegex(@"^\s*(\d+)")]
    private static partial Regex LeadingNumberPattern();
}
