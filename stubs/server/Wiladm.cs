// Regions area of the server stand-in: /mvv/wiladm/ (province, kabupaten/kota, kecamatan,
// kelurahan/desa lists and names). The app's client is 001_evvovel/src/appglobal/GeoApiHandler.cs.
namespace EvvovelServer;

public sealed partial class State
{
    /// <summary>Every region by id; the level is told by the id's length (2, 4, 6, 10 digits).</summary>
    public Dictionary<string, Region> Regions { get; } = new(StringComparer.Ordinal);
}

public sealed class Region
{
    public required string Id { get; init; }
    public required string Nama { get; init; }
    public string? ParentId { get; init; }
    public int Level { get; init; }
}

/// <summary>A region of the seed's nested "regions" section.</summary>
public sealed class RegionSeed
{
    public string id { get; set; } = "";
    public string nama { get; set; } = "";
    public List<RegionSeed>? children { get; set; }
}

public static class Wiladm
{
    /// <summary>Id length of each level: propinsi, kab/kota, kecamatan, kelurahan/desa.</summary>
    public static readonly int[] IdLength = { 2, 4, 6, 10 };

    /// <summary>
    /// Seed section "regions": provinces, each with children (kab/kota), theirs (kecamatan),
    /// theirs (kelurahan/desa). Ids are digits, 2/4/6/10 long, each starting with its parent's.
    /// </summary>
    public static void Load(State state)
    {
        foreach (var province in state.Section<List<RegionSeed>>("regions") ?? new())
        {
            Add(state, province, null, 1);
        }
    }

    static void Add(State state, RegionSeed seed, string? parentId, int level)
    {
        if (level > IdLength.Length
            || seed.id.Length != IdLength[level - 1]
            || !seed.id.All(char.IsAsciiDigit)
            || (parentId != null && !seed.id.StartsWith(parentId, StringComparison.Ordinal))
            || string.IsNullOrEmpty(seed.nama)
            || !state.Regions.TryAdd(seed.id, new Region { Id = seed.id, Nama = seed.nama, ParentId = parentId, Level = level }))
        {
            throw new InvalidDataException("seed regions: bad or repeated region '" + seed.id + "' (" + seed.nama + ") at level " + level);
        }
        foreach (var child in seed.children ?? new())
        {
            Add(state, child, seed.id, level + 1);
        }
    }

    /// <summary>The regions of a level under a parent (null for provinces), as {id, nama}.</summary>
    static List<object> Children(State state, string? parentId, int level)
    {
        return state.Regions.Values
            .Where(r => r.Level == level && r.ParentId == parentId)
            .OrderBy(r => r.Id, StringComparer.Ordinal)
            .Select(r => (object)new { id = r.Id, nama = r.Nama })
            .ToList();
    }

    public static void Map(WebApplication app, State state)
    {
        const string root = "/mvv/wiladm/";

        app.MapGet(root + "get_propinsi", () => Api.Ok("Daftar propinsi", Children(state, null, 1)));

        // Children of the given parent; [] for an unknown or missing parent.
        app.MapGet(root + "get_kab", (HttpRequest request) =>
            Api.Ok("Daftar kabupaten/kota", Children(state, request.Query["id_propinsi"].ToString(), 2)));
        app.MapGet(root + "get_kecamatan", (HttpRequest request) =>
            Api.Ok("Daftar kecamatan", Children(state, request.Query["id_kab"].ToString(), 3)));
        app.MapGet(root + "get_kelurahan", (HttpRequest request) =>
            Api.Ok("Daftar kelurahan/desa", Children(state, request.Query["id_kecamatan"].ToString(), 4)));

        // A region's name as a JSON string; "" when unknown.
        foreach (var (path, parameter, level) in new[]
                 {
                     ("get_nama_prop", "id_prop", 1),
                     ("get_nama_kab", "id_kab", 2),
                     ("get_nama_kec", "id_kec", 3),
                     ("get_nama_kel", "id_kel", 4),
                 })
        {
            app.MapGet(root + path, (HttpRequest request) =>
                state.Regions.TryGetValue(request.Query[parameter].ToString(), out var region) && region.Level == level
                    ? Api.Ok("Nama wilayah", region.Nama)
                    : Api.Fail("Wilayah tidak ditemukan", ""));
        }
    }
}
