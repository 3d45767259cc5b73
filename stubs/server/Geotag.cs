// Household survey (geotag) area of the server stand-in: /mvv/geotag/ (survey batches, the
// surveyor's prelists, the welfare-register NIK lookup, the school lists, the surveyor's points and
// their writes). The app's client is 001_evvovel/src/appglobal/GeotagApiHandler.cs, its pages
// 001_evvovel/src/evvovel/TambahTitik.xaml.cs (+ .2, .3), DataTitik.cs, and TambahTitikPpks.5.xaml.cs
// for insert_handler_ppks.
using System.Globalization;

namespace EvvovelServer;

public sealed partial class State
{
    /// <summary>Survey batches in seed order (the order ggbd and ggbdf list them).</summary>
    public List<GeotagBatch> GeotagBatches { get; } = new();

    /// <summary>Prelist rows of the prelist batches, each assigned to one surveyor.</summary>
    public List<GeotagPrelistRow> GeotagPrelist { get; } = new();

    /// <summary>Welfare-register persons by NIK, for the NIK lookup (gdd).</summary>
    public Dictionary<string, GeotagDtksPerson> GeotagDtks { get; } = new(StringComparer.Ordinal);

    public List<GeotagPartisipasiSekolah> GeotagPartisipasiSekolah { get; } = new();
    public List<GeotagKelasTertinggi> GeotagKelasTertinggi { get; } = new();

    /// <summary>Survey points (geotag_history): seeded and posted.</summary>
    public List<GeotagRecord> GeotagRecords { get; } = new();
}

/// <summary>As the client's appglobal.geotag_batch.</summary>
public sealed class GeotagBatch
{
    public string kode_batch { get; set; } = "";
    public int geotag_batch_type_id { get; set; }
    public string title { get; set; } = "";
    public string jenis_layer { get; set; } = "";
    public string is_ada_kuesioner { get; set; } = "";
    public int is_survey_active { get; set; }
    public int is_display_active { get; set; }
    public int is_prelist { get; set; }
}

/// <summary>
/// A prelist row: the client's appglobal.prelist_survey fields plus the batch, the assigned
/// surveyor and the kelurahan id, from which kec_name and kel_name are filled at load.
/// </summary>
public sealed class GeotagPrelistRow
{
    public string kode_batch { get; set; } = "";
    public string user_name { get; set; } = "";
    public string id_kelurahan { get; set; } = "";
    public string nama { get; set; } = "";
    public string nik { get; set; } = "";
    public string no_kk { get; set; } = "";
    public string kec_name { get; set; } = "";
    public string kel_name { get; set; } = "";
    public string alamat { get; set; } = "";
    public string rw { get; set; } = "";
    public string rt { get; set; } = "";
    public int sudah_disurvey { get; set; }
    public int prioritas { get; set; }
    public string nama_ayah { get; set; } = "";
    public string nama_gadis_ibu_kandung { get; set; } = "";

    /// <summary>The address as the survey page shows it (prelist_survey.alamat_lengkap).</summary>
    public string AlamatLengkap => string.Format("Kec. {0}, Kel./Desa {1}, {2}, RW {3}, RT {4}", kec_name, kel_name, alamat, rw, rt);
}

/// <summary>
/// A welfare-register person; in the seed NIK, NAMA_PENERIMA, ALAMAT and id_kelurahan, from which
/// the four region names of the client's appglobal.dtks_semesta_simple are filled at load.
/// </summary>
public sealed class GeotagDtksPerson
{
    public string NIK { get; set; } = "";
    public string NAMA_PENERIMA { get; set; } = "";
    public string ALAMAT { get; set; } = "";
    public string id_kelurahan { get; set; } = "";
    public string KEL_NAME { get; set; } = "";
    public string KEC_NAME { get; set; } = "";
    public string KAB_NAME { get; set; } = "";
    public string PROP_NAME { get; set; } = "";

    /// <summary>The address as the survey page shows it after a NIK lookup.</summary>
    public string AlamatLengkap => ALAMAT + ", " + KEL_NAME + ", " + KEC_NAME + ", " + KAB_NAME + ", " + PROP_NAME;
}

/// <summary>As the client's appglobal.m_partisipasi_sekolah.</summary>
public sealed class GeotagPartisipasiSekolah
{
    public int id_partisipasi_sekolah { get; set; }
    public string partisipasi_sekolah { get; set; } = "";
}

/// <summary>As the client's appglobal.m_kelas_tertinggi.</summary>
public sealed class GeotagKelasTertinggi
{
    public int id_kelas_tertinggi { get; set; }
    public string kelas_tertinggi { get; set; } = "";
}

/// <summary>
/// A stored survey point; in the seed, one row of geotag.records. jawaban holds the ten answers
/// under their posted names, as posted ("True", "False" or "" when unanswered); extras the type
/// extras posted (and alamat_sekarang of a PPKS point). lokasi_foto_rumah is the stored house
/// photo's name ("" when none), filed under /bansos and the hour of tanggal_diproses; files are
/// the paths of every photo stored with the point.
/// </summary>
public sealed class GeotagRecord
{
    public Guid geotag_history_id { get; set; }
    public string user_name { get; set; } = "";
    public string kode_batch { get; set; } = "";
    public string nik { get; set; } = "";
    public string NAMA_PENERIMA { get; set; } = "";
    public string ALAMAT { get; set; } = "";
    public int ID_PEKERJAAN_UTAMA { get; set; }
    public string PEKERJAAN_UTAMA { get; set; } = "";
    public string catatan_pensurvey { get; set; } = "";
    public double latitude { get; set; }
    public double longitude { get; set; }
    public int pensurvey_menyatakan_miskin { get; set; }
    public DateTime tanggal_diproses { get; set; }
    public string lokasi_foto_rumah { get; set; } = "";
    public Dictionary<string, string> jawaban { get; set; } = new(StringComparer.Ordinal);
    public Dictionary<string, string> extras { get; set; } = new(StringComparer.Ordinal);
    public List<string> files { get; set; } = new();
    public string updated_by { get; set; } = "";
    public DateTime? updated_at { get; set; }
}

public sealed class GeotagSeed
{
    public List<GeotagBatch>? batches { get; set; }
    public List<GeotagPrelistRow>? prelist { get; set; }
    public List<GeotagDtksPerson>? dtks { get; set; }
    public List<GeotagPartisipasiSekolah>? partisipasi_sekolah { get; set; }
    public List<GeotagKelasTertinggi>? kelas_tertinggi { get; set; }
    public List<GeotagRecord>? records { get; set; }
}

public static class Geotag
{
    /// <summary>The photo module of every geotag point (DataTitik.cs builds "/bansos" URLs).</summary>
    public const string Module = "bansos";

    /// <summary>kode_batch and default title of the points posted by insert_handler_ppks.</summary>
    public const string PpksBatch = "PPKS";

    /// <summary>pensurvey_menyatakan_miskin of a PPKS point (DataTitik.cs shows its answers).</summary>
    public const int PpksVerdict = -1;

    public const string BatchReady = "GLOBAL Geotag Batch Data ready";
    public const string BatchFilterReady = "GLOBAL Filter Geotag Batch Data ready";
    public const string NikReady = "NIK ready";
    public const string NikTerdata = "NIK terdata";
    public const string NikTidakDitemukan = "NIK tidak ditemukan";

    /// <summary>The ten answers, under the names the app posts them (set_param_questionnaire).</summary>
    public static readonly string[] AnswerKeys =
    {
        "ada_tempat_berteduh_tetap",
        "tinggal_bersama_anggota_keluarga_lainnya",
        "status_kepala_rumah_tangga_bekerja",
        "pernah_khawatir_makan_atau_pernah_tidak_makan",
        "pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran",
        "ada_pengeluaran_pakaian_dalam_setahun",
        "sebagian_besar_lantai_terbuat_dari_tanah",
        "sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu",
        "rumah_tangga_memiliki_fasilitas_buang_air_sendiri",
        "penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik",
    };

    /// <summary>
    /// Text extras of the batch types: 3 uji petik, 4 distribusi kartu, 5 dapodik, 6 resertifikasi
    /// PKH (set_param_investigasi*, set_param_resertifikasi_pkh). Stored as posted.
    /// </summary>
    static readonly string[] ExtraKeys =
    {
        "is_menerima_bantuan", "nominal_diterima", "is_dirupakan_sembako", "nominal_sembako", "is_ada_potongan", "nominal_potongan",
        "is_mendapatkan_kartu",
        "partisipasi_sekolah", "kelas_tertinggi", "nama_sekolah", "alasan_tidak_sekolah",
        "status_kepemilikan_rumah", "pendapatan_per_bulan", "keterangan_layak_atau_tidak",
    };

    /// <summary>Optional photo parts of the batch types, stored besides the house photo.</summary>
    static readonly string[] ExtraPhotoParts = { "foto_undangan", "foto_ktp_dan_kartu_bansos" };

    /// <summary>
    /// Seed section "geotag": batches, prelist, dtks, partisipasi_sekolah, kelas_tertinggi,
    /// records. Needs the users and the regions loaded first (prelist and register rows name a
    /// kelurahan id of the region seed).
    /// </summary>
    public static void Load(State state)
    {
        var seed = state.Section<GeotagSeed>("geotag") ?? new GeotagSeed();
        foreach (var batch in seed.batches ?? new())
        {
            if (string.IsNullOrEmpty(batch.kode_batch) || !State.IsUrlSafe(batch.kode_batch)
                || string.IsNullOrEmpty(batch.title) || batch.title == "Semua"
                || state.GeotagBatches.Any(b => b.kode_batch == batch.kode_batch || b.title == batch.title))
            {
                // DataTitik filters the points by title and offers "Semua" for no filter.
                throw new InvalidDataException("seed geotag.batches: kode_batch must be URL-safe and unique, title unique and not 'Semua': '" + batch.kode_batch + "'");
            }
            state.GeotagBatches.Add(batch);
        }
        foreach (var row in seed.prelist ?? new())
        {
            var batch = state.GeotagBatches.FirstOrDefault(b => b.kode_batch == row.kode_batch);
            if (batch == null || batch.is_prelist != 1 || !state.Users.ContainsKey(row.user_name) || !IsNik(row.nik)
                || state.GeotagPrelist.Any(r => r.kode_batch == row.kode_batch && r.nik == row.nik)
                || !Kelurahan(state, row.id_kelurahan, out var kel, out var kec, out _, out _))
            {
                throw new InvalidDataException("seed geotag.prelist: needs a prelist batch, a known user, a 16-digit NIK unique in the batch and a kelurahan id of the regions: '" + row.kode_batch + "' '" + row.nik + "'");
            }
            row.kel_name = kel;
            row.kec_name = kec;
            state.GeotagPrelist.Add(row);
        }
        foreach (var person in seed.dtks ?? new())
        {
            if (!IsNik(person.NIK) || state.GeotagDtks.ContainsKey(person.NIK)
                || !Kelurahan(state, person.id_kelurahan, out var kel, out var kec, out var kab, out var prop))
            {
                throw new InvalidDataException("seed geotag.dtks: needs a unique 16-digit NIK and a kelurahan id of the regions: '" + person.NIK + "'");
            }
            person.KEL_NAME = kel;
            person.KEC_NAME = kec;
            person.KAB_NAME = kab;
            person.PROP_NAME = prop;
            state.GeotagDtks.Add(person.NIK, person);
        }
        state.GeotagPartisipasiSekolah.AddRange(seed.partisipasi_sekolah ?? new());
        state.GeotagKelasTertinggi.AddRange(seed.kelas_tertinggi ?? new());
        if (state.GeotagPartisipasiSekolah.Count == 0 || state.GeotagKelasTertinggi.Count == 0)
        {
            // The survey page selects index 0 of both pickers and reads the item.
            throw new InvalidDataException("seed geotag: partisipasi_sekolah and kelas_tertinggi must not be empty");
        }
        foreach (var record in seed.records ?? new())
        {
            if (!state.Users.ContainsKey(record.user_name) || !IsNik(record.nik)
                || (record.kode_batch != PpksBatch && !state.GeotagBatches.Any(b => b.kode_batch == record.kode_batch))
                || record.pensurvey_menyatakan_miskin < PpksVerdict || record.pensurvey_menyatakan_miskin > 4
                || record.tanggal_diproses == default)
            {
                throw new InvalidDataException("seed geotag.records: needs a known user, a 16-digit NIK, a seeded batch (or PPKS), a verdict -1..4 and tanggal_diproses: '" + record.nik + "'");
            }
            if (record.geotag_history_id == Guid.Empty)
            {
                record.geotag_history_id = Guid.NewGuid();
            }
            if (string.IsNullOrEmpty(record.NAMA_PENERIMA) && string.IsNullOrEmpty(record.ALAMAT))
            {
                (record.NAMA_PENERIMA, record.ALAMAT) = Target(state, record.kode_batch, record.nik, record.user_name);
            }
            state.GeotagRecords.Add(record);
        }
    }

    static bool IsNik(string? nik) => nik != null && nik.Length == 16 && nik.All(char.IsAsciiDigit);

    /// <summary>The names of a kelurahan and of its kecamatan, kabupaten/kota and province.</summary>
    static bool Kelurahan(State state, string? id, out string kel, out string kec, out string kab, out string prop)
    {
        kel = kec = kab = prop = "";
        if (id == null || !state.Regions.TryGetValue(id, out var r4) || r4.Level != 4
            || !state.Regions.TryGetValue(r4.ParentId!, out var r3)
            || !state.Regions.TryGetValue(r3.ParentId!, out var r2)
            || !state.Regions.TryGetValue(r2.ParentId!, out var r1))
        {
            return false;
        }
        (kel, kec, kab, prop) = (r4.Nama, r3.Nama, r2.Nama, r1.Nama);
        return true;
    }

    /// <summary>
    /// Name and address of a point's target, as the survey page showed them: from the surveyor's
    /// prelist row of the batch, else from the register, else "".
    /// </summary>
    static (string nama, string alamat) Target(State state, string kodeBatch, string nik, string userName)
    {
        var row = state.GeotagPrelist.FirstOrDefault(r => r.kode_batch == kodeBatch && r.nik == nik && r.user_name == userName);
        if (row != null)
        {
            return (row.nama, row.AlamatLengkap);
        }
        return state.GeotagDtks.TryGetValue(nik, out var person) ? (person.NAMA_PENERIMA, person.AlamatLengkap) : ("", "");
    }

    /// <summary>
    /// Sets the prelist row of (batch, nik) from the newest point left for it: its code when the
    /// point says not found, deceased or refused (2, 3, 4), 1 for a survey, 0 when none is left
    /// (the survey buttons come back). Call under state.Sync.
    /// </summary>
    static void SyncPrelist(State state, string kodeBatch, string nik)
    {
        foreach (var row in state.GeotagPrelist.Where(r => r.kode_batch == kodeBatch && r.nik == nik))
        {
            // Within one second the later stored point is the newer.
            var newest = state.GeotagRecords
                .Select((g, index) => (g, index))
                .Where(t => t.g.kode_batch == kodeBatch && t.g.nik == nik && t.g.user_name == row.user_name)
                .OrderByDescending(t => t.g.tanggal_diproses)
                .ThenByDescending(t => t.index)
                .Select(t => t.g)
                .FirstOrDefault();
            row.sudah_disurvey = newest == null ? 0 : newest.pensurvey_menyatakan_miskin is >= 2 and <= 4 ? newest.pensurvey_menyatakan_miskin : 1;
        }
    }

    /// <summary>A point as the client's appglobal.map_public_data, answers 3, 6 and 9 negated.</summary>
    static object Public(State state, GeotagRecord g)
    {
        bool Yes(string key) => g.jawaban.GetValueOrDefault(key) == "True";
        bool No(string key) => g.jawaban.GetValueOrDefault(key) == "False";
        return new
        {
            g.geotag_history_id,
            g.nik,
            g.NAMA_PENERIMA,
            g.ALAMAT,
            g.PEKERJAAN_UTAMA,
            g.catatan_pensurvey,
            g.lokasi_foto_rumah,
            title_pendataan = state.GeotagBatches.FirstOrDefault(b => b.kode_batch == g.kode_batch)?.title ?? g.kode_batch,
            g.tanggal_diproses,
            tanggal_diproses_simple = g.tanggal_diproses.ToString("dd-MM-yyyy HH:mm", CultureInfo.InvariantCulture),
            g.latitude,
            g.longitude,
            g.pensurvey_menyatakan_miskin,
            ada_tempat_berteduh_tetap = Yes("ada_tempat_berteduh_tetap"),
            tinggal_bersama_anggota_keluarga_lainnya = Yes("tinggal_bersama_anggota_keluarga_lainnya"),
            status_kepala_rumah_tangga_tidak_bekerja = No("status_kepala_rumah_tangga_bekerja"),
            pernah_khawatir_makan_atau_pernah_tidak_makan = Yes("pernah_khawatir_makan_atau_pernah_tidak_makan"),
            pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran = Yes("pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran"),
            tidak_ada_pengeluaran_pakaian_dalam_setahun = No("ada_pengeluaran_pakaian_dalam_setahun"),
            sebagian_besar_lantai_terbuat_dari_tanah = Yes("sebagian_besar_lantai_terbuat_dari_tanah"),
            sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu = Yes("sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu"),
            rumah_tangga_tidak_memiliki_fasilitas_buang_air_sendiri = No("rumah_tangga_memiliki_fasilitas_buang_air_sendiri"),
            penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik = Yes("penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik"),
        };
    }

    public static void Map(WebApplication app, State state)
    {
        const string root = "/mvv/geotag/";

        // Batches open for surveying (TambahTitik).
        app.MapGet(root + "ggbd", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok(BatchReady, state.GeotagBatches.Where(b => b.is_survey_active == 1).ToList());
            }
        });

        // The results list's batch filter: "Semua" (no filter), then the batches on display.
        app.MapGet(root + "ggbdf", () =>
        {
            lock (state.Sync)
            {
                var list = new List<GeotagBatch> { new GeotagBatch { title = "Semua" } };
                list.AddRange(state.GeotagBatches.Where(b => b.is_display_active == 1));
                return Api.Ok(BatchFilterReady, list);
            }
        });

        // gpg?f=<kode_batch>: the batch's prelist rows assigned to the signed-in surveyor.
        app.MapGet(root + "gpg", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, new List<object>());
            }
            var kodeBatch = request.Query["f"].ToString();
            lock (state.Sync)
            {
                var rows = state.GeotagPrelist
                    .Where(r => r.kode_batch == kodeBatch && r.user_name == user.UserName)
                    .Select(r => new
                    {
                        r.nama,
                        r.nik,
                        r.no_kk,
                        r.kec_name,
                        r.kel_name,
                        r.alamat,
                        r.rw,
                        r.rt,
                        r.sudah_disurvey,
                        r.prioritas,
                        r.nama_ayah,
                        r.nama_gadis_ibu_kandung,
                    })
                    .ToList();
                return Api.Ok("Data prelist survey", rows);
            }
        });

        // gdd?nik=: already surveyed (any point for the NIK, any batch) → "NIK terdata"; in the
        // register → "NIK ready" with the person; else "NIK tidak ditemukan".
        app.MapGet(root + "gdd", (HttpRequest request) =>
        {
            if (state.CurrentUser(request) == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            var nik = request.Query["nik"].ToString().Trim();
            lock (state.Sync)
            {
                if (state.GeotagRecords.Any(g => g.nik == nik))
                {
                    return Api.Fail(NikTerdata);
                }
                if (state.GeotagDtks.TryGetValue(nik, out var p))
                {
                    return Api.Ok(NikReady, new { p.NIK, p.NAMA_PENERIMA, p.ALAMAT, p.KEL_NAME, p.KEC_NAME, p.KAB_NAME, p.PROP_NAME });
                }
                return Api.Fail(NikTidakDitemukan);
            }
        });

        app.MapGet(root + "glps", () => Api.Ok("Daftar partisipasi sekolah", state.GeotagPartisipasiSekolah));
        app.MapGet(root + "glkt", () => Api.Ok("Daftar kelas tertinggi", state.GeotagKelasTertinggi));

        // The signed-in surveyor's points, every batch (the page sorts and filters).
        app.MapGet(root + "gl", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid, new List<object>());
            }
            lock (state.Sync)
            {
                var list = state.GeotagRecords
                    .Where(g => g.user_name == user.UserName)
                    .OrderByDescending(g => g.tanggal_diproses)
                    .Select(g => Public(state, g))
                    .ToList();
                return Api.Ok("Data hasil survey", list);
            }
        });

        // Writes, all multipart except delete_handler (no body, id in the query).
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
                "insert_handler_general" => await InsertGeneral(state, user, form),
                "insert_handler_tidak_ditemukan" => await InsertStatus(state, user, form, 2, "tidak ditemukan"),
                "insert_handler_meninggal" => await InsertStatus(state, user, form, 3, "meninggal"),
                "insert_handler_menolak_survey" => await InsertStatus(state, user, form, 4, "menolak survey"),
                "insert_handler_ppks" => await InsertPpks(state, user, form),
                "update_handler_penilaian" => UpdatePenilaian(state, user, form),
                "delete_handler" => Delete(state, user, request.Query["id"].ToString()),
                var f => Api.Fail("Fungsi tidak dikenal: " + f),
            };
        });
    }

    /// <summary>A batch open for surveying and, for a prelist batch, the surveyor's row of the NIK.</summary>
    static string? CheckTarget(State state, User user, string kodeBatch, string nik, bool needsPrelistRow)
    {
        lock (state.Sync)
        {
            var batch = state.GeotagBatches.FirstOrDefault(b => b.kode_batch == kodeBatch);
            if (batch == null || batch.is_survey_active != 1)
            {
                return "Batch survey tidak ditemukan atau tidak aktif";
            }
            if ((needsPrelistRow || batch.is_prelist == 1)
                && !state.GeotagPrelist.Any(r => r.kode_batch == kodeBatch && r.nik == nik && r.user_name == user.UserName))
            {
                return "Data prelist tidak ditemukan";
            }
            return null;
        }
    }

    /// <summary>Stores the point with its photos and files it under /bansos and the hour of tanggal_diproses.</summary>
    static async Task Store(State state, GeotagRecord record, IFormCollection form, IEnumerable<string> photoParts)
    {
        var house = await state.Files.SavePartAsync(form, "foto_survey", Module, record.tanggal_diproses);
        if (house != null)
        {
            record.lokasi_foto_rumah = house.Name;
            record.files.Add(house.Path);
        }
        foreach (var part in photoParts)
        {
            var stored = await state.Files.SavePartAsync(form, part, Module, record.tanggal_diproses);
            if (stored != null)
            {
                record.extras["lokasi_" + part] = stored.Name;
                record.files.Add(stored.Path);
            }
        }
        lock (state.Sync)
        {
            (record.NAMA_PENERIMA, record.ALAMAT) = Target(state, record.kode_batch, record.nik, record.user_name);
            state.GeotagRecords.Add(record);
            SyncPrelist(state, record.kode_batch, record.nik);
        }
    }

    static DateTime Now()
    {
        var now = DateTime.Now;
        return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Unspecified);
    }

    /// <summary>
    /// kode_batch, nik, latitude, longitude, ID_PEKERJAAN_UTAMA, PEKERJAAN_UTAMA, file foto_survey
    /// (+ foto_survey_name), pensurvey_menyatakan_miskin (0/1), catatan_pensurvey, mode, the ten
    /// answers, and the type extras (optional photos foto_undangan, foto_ktp_dan_kartu_bansos).
    /// Marks the surveyor's prelist row surveyed (1).
    /// </summary>
    static async Task<IResult> InsertGeneral(State state, User user, IFormCollection form)
    {
        var kodeBatch = form.Field("kode_batch") ?? "";
        var nik = form.Field("nik")?.Trim() ?? "";
        if (!Parse.TryDouble(form.Field("latitude"), out var latitude) || !Parse.TryDouble(form.Field("longitude"), out var longitude))
        {
            return Api.Fail("Koordinat tidak valid");
        }
        if (!Parse.TryInt(form.Field("pensurvey_menyatakan_miskin"), out var verdict) || verdict is < 0 or > 1)
        {
            return Api.Fail("Penilaian pensurvey tidak valid");
        }
        var refusal = CheckTarget(state, user, kodeBatch, nik, false);
        if (refusal != null)
        {
            return Api.Fail(refusal);
        }
        Parse.TryInt(form.Field("ID_PEKERJAAN_UTAMA"), out var idPekerjaan);
        var record = new GeotagRecord
        {
            geotag_history_id = Guid.NewGuid(),
            user_name = user.UserName,
            kode_batch = kodeBatch,
            nik = nik,
            ID_PEKERJAAN_UTAMA = idPekerjaan,
            PEKERJAAN_UTAMA = form.Field("PEKERJAAN_UTAMA") ?? "",
            catatan_pensurvey = form.Field("catatan_pensurvey") ?? "",
            latitude = latitude,
            longitude = longitude,
            pensurvey_menyatakan_miskin = verdict,
            tanggal_diproses = Now(),
        };
        foreach (var key in AnswerKeys)
        {
            record.jawaban[key] = form.Field(key) ?? "";
        }
        foreach (var key in ExtraKeys.Where(form.ContainsKey))
        {
            record.extras[key] = form.Field(key) ?? "";
        }
        await Store(state, record, form, ExtraPhotoParts);
        return Api.Ok("Data berhasil disimpan", record.geotag_history_id);
    }

    /// <summary>
    /// kode_batch, nik, latitude, longitude, catatan_pensurvey, file foto_survey (+ name): a point
    /// with code 2 (not found), 3 (deceased) or 4 (refused) for the surveyor's prelist row, which
    /// then carries that code.
    /// </summary>
    static async Task<IResult> InsertStatus(State state, User user, IFormCollection form, int code, string text)
    {
        var kodeBatch = form.Field("kode_batch") ?? "";
        var nik = form.Field("nik")?.Trim() ?? "";
        if (!Parse.TryDouble(form.Field("latitude"), out var latitude) || !Parse.TryDouble(form.Field("longitude"), out var longitude))
        {
            return Api.Fail("Koordinat tidak valid");
        }
        var refusal = CheckTarget(state, user, kodeBatch, nik, true);
        if (refusal != null)
        {
            return Api.Fail(refusal);
        }
        var record = new GeotagRecord
        {
            geotag_history_id = Guid.NewGuid(),
            user_name = user.UserName,
            kode_batch = kodeBatch,
            nik = nik,
            catatan_pensurvey = form.Field("catatan_pensurvey") ?? "",
            latitude = latitude,
            longitude = longitude,
            pensurvey_menyatakan_miskin = code,
            tanggal_diproses = Now(),
        };
        await Store(state, record, form, Array.Empty<string>());
        return Api.Ok("Data berhasil diupdate " + text, record.geotag_history_id);
    }

    /// <summary>
    /// A PPKS household's point (TambahTitikPpks after a saved assessment of a registered person):
    /// optional file foto_survey (+ name), nik, latitude, longitude, the ten answers,
    /// ID_PEKERJAAN_UTAMA, PEKERJAAN_UTAMA, alamat_sekarang. No batch, verdict or note is sent: the
    /// point gets kode_batch PPKS, verdict -1, the posted address and the register's name (or "").
    /// </summary>
    static async Task<IResult> InsertPpks(State state, User user, IFormCollection form)
    {
        Parse.TryDouble(form.Field("latitude"), out var latitude);
        Parse.TryDouble(form.Field("longitude"), out var longitude);
        Parse.TryInt(form.Field("ID_PEKERJAAN_UTAMA"), out var idPekerjaan);
        var record = new GeotagRecord
        {
            geotag_history_id = Guid.NewGuid(),
            user_name = user.UserName,
            kode_batch = PpksBatch,
            nik = form.Field("nik")?.Trim() ?? "",
            ID_PEKERJAAN_UTAMA = idPekerjaan,
            PEKERJAAN_UTAMA = form.Field("PEKERJAAN_UTAMA") ?? "",
            latitude = latitude,
            longitude = longitude,
            pensurvey_menyatakan_miskin = PpksVerdict,
            tanggal_diproses = Now(),
        };
        foreach (var key in AnswerKeys)
        {
            record.jawaban[key] = form.Field(key) ?? "";
        }
        var alamatSekarang = form.Field("alamat_sekarang") ?? "";
        record.extras["alamat_sekarang"] = alamatSekarang;
        await Store(state, record, form, Array.Empty<string>());
        lock (state.Sync)
        {
            // The name comes from the register when the NIK is there; the address is the posted one.
            if (alamatSekarang != "")
            {
                record.ALAMAT = alamatSekarang;
            }
        }
        return Api.Ok("Data berhasil disimpan", record.geotag_history_id);
    }

    /// <summary>
    /// geotag_history_id, pensurvey_menyatakan_miskin (0-4), catatan_pensurvey: the new verdict and
    /// note of the surveyor's own point; its prelist row follows the verdict.
    /// </summary>
    static IResult UpdatePenilaian(State state, User user, IFormCollection form)
    {
        if (!Guid.TryParse(form.Field("geotag_history_id"), out var id))
        {
            return Api.Fail("Data tidak ditemukan");
        }
        if (!Parse.TryInt(form.Field("pensurvey_menyatakan_miskin"), out var verdict) || verdict is < 0 or > 4)
        {
            return Api.Fail("Penilaian pensurvey tidak valid");
        }
        lock (state.Sync)
        {
            var record = state.GeotagRecords.FirstOrDefault(g => g.geotag_history_id == id && g.user_name == user.UserName);
            if (record == null)
            {
                return Api.Fail("Data tidak ditemukan");
            }
            record.pensurvey_menyatakan_miskin = verdict;
            record.catatan_pensurvey = form.Field("catatan_pensurvey") ?? "";
            record.updated_by = user.UserName;
            record.updated_at = Now();
            SyncPrelist(state, record.kode_batch, record.nik);
        }
        return Api.Ok("Penilaian berhasil diupdate", true);
    }

    /// <summary>
    /// Deletes the surveyor's own point and its photo files; its prelist row goes back to the
    /// newest point left, or to 0 when none is.
    /// </summary>
    static IResult Delete(State state, User user, string id)
    {
        GeotagRecord? record;
        lock (state.Sync)
        {
            record = Guid.TryParse(id, out var guid)
                ? state.GeotagRecords.FirstOrDefault(g => g.geotag_history_id == guid && g.user_name == user.UserName)
                : null;
            if (record == null)
            {
                return Api.Fail("Data tidak ditemukan");
            }
            state.GeotagRecords.Remove(record);
            SyncPrelist(state, record.kode_batch, record.nik);
        }
        foreach (var path in record.files)
        {
            state.Files.Delete(path);
        }
        return Api.Ok("Data berhasil dihapus", true);
    }
}
