// PPKS area of the server stand-in: /mvv/ppks/ (assessment types and the signed-in user's cases,
// prelists, NIK and civil-registry checks, option lists, assessments with their family members,
// aid and other assignments). The app's client is 001_evvovel/src/appglobal/PpksApiHandler.cs,
// its pages 001_evvovel/src/evvovel/TambahTitikPpks*.cs, TambahAnggotaKeluargaPpks*.cs,
// AddAnggotaKeluargaPpks.xaml.cs, DataTitikPpks*.cs, TambahBantuanPpks.xaml.cs and
// TambahPenugasanLainPpks.xaml.cs. This file: the state, the seed and the routes; the reads are
// in PpksLists.cs, the writes in PpksSaves.cs.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EvvovelServer;

public sealed partial class State
{
    /// <summary>The standing assessment types (ggad), in seed order.</summary>
    public List<PpksCase> PpksTypes { get; } = new();

    /// <summary>The cases assigned to users (gsd, gsatld).</summary>
    public List<PpksCase> PpksCases { get; } = new();

    /// <summary>Prelist rows of every prelist table, each assigned to one user.</summary>
    public List<PpksPrelistRow> PpksPrelists { get; } = new();

    /// <summary>The DTKS register by NIK (ide answers 0 for a NIK and name found here).</summary>
    public Dictionary<string, PpksDtksPerson> PpksDtks { get; } = new(StringComparer.Ordinal);

    /// <summary>The civil registry by NIK (cklc, cnnc).</summary>
    public Dictionary<string, PpksCapilPerson> PpksCapil { get; } = new(StringComparer.Ordinal);

    /// <summary>NIKs declared dead: by the civil-registry seed or by a "meninggal" save.</summary>
    public HashSet<string> PpksDeadNiks { get; } = new(StringComparer.Ordinal);

    public List<PpksAssessment> PpksAssessments { get; } = new();
    public List<PpksBantuan> PpksBantuan { get; } = new();
    public List<PpksPenugasan> PpksPenugasan { get; } = new();

    /// <summary>The option lists by endpoint name (gllh, gljp, ...), rows as the client's models.</summary>
    public Dictionary<string, List<JsonElement>> PpksOptions { get; } = new(StringComparer.Ordinal);
}

/// <summary>
/// A standing assessment type (user_name null) or a case assigned to a user; the other fields as
/// the client's appglobal.sikspadu_ref_data.
/// </summary>
public sealed class PpksCase
{
    public string? user_name { get; set; }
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

    /// <summary>The client's sikspadu_ref_data shape.</summary>
    public object ToRef() => new
    {
        sikspadu_transaction_id,
        sikspadu_transaction_table,
        title,
        title_text,
        kasus_tl,
        question,
        category,
        source,
        tindak_lanjut,
        is_prelist,
        id_provinsi,
        id_kabkot,
        id_kecamatan,
        id_kelurahan,
    };
}

/// <summary>
/// The identity a register or prelist row holds for its person, in the spellings the app posts
/// (kelurahan id, "Laki-Laki"/"Perempuan", DataFeeder's marital statuses, tgl_lahir dd-MM-yyyy).
/// A member posted with flag_dtks 1, and the head of a prelist row whatever its flag, is stored
/// with these; an empty field keeps the posted value.
/// </summary>
public class PpksIdentitas
{
    public string no_kk { get; set; } = "";
    public string id_wilayah { get; set; } = "";
    public string alamat_ktp { get; set; } = "";
    public string jenis_kelamin { get; set; } = "";
    public string status_perkawinan { get; set; } = "";
    public string tmp_lahir { get; set; } = "";
    public string tgl_lahir { get; set; } = "";
}

/// <summary>A prelist row: its table, its user and the client's prelist_survey fields.</summary>
public sealed class PpksPrelistRow : PpksIdentitas
{
    public string sikspadu_transaction_table { get; set; } = "";
    public string user_name { get; set; } = "";
    public string nik { get; set; } = "";
    public string nama { get; set; } = "";
    public string kec_name { get; set; } = "";
    public string kel_name { get; set; } = "";
    public string alamat { get; set; } = "";
    public string rw { get; set; } = "";
    public string rt { get; set; } = "";
    /// <summary>0 belum, 1 sudah, 2 tidak ditemukan, 3 meninggal, 4 menolak disurvey.</summary>
    public int sudah_disurvey { get; set; }
    public int prioritas { get; set; }
    public string nama_ayah { get; set; } = "";
    public string nama_gadis_ibu_kandung { get; set; } = "";

    /// <summary>The client's prelist_survey shape.</summary>
    public object ToRef() => new
    {
        nama,
        nik,
        no_kk,
        kec_name,
        kel_name,
        alamat,
        rw,
        rt,
        sudah_disurvey,
        prioritas,
        nama_ayah,
        nama_gadis_ibu_kandung,
    };
}

public sealed class PpksDtksPerson : PpksIdentitas
{
    public string nik { get; set; } = "";
    public string nama { get; set; } = "";
}

/// <summary>
/// A civil-registry person, in the spellings the app posts to cklc: jenkel "Laki-Laki" or
/// "Perempuan", sts_kawin as DataFeeder's marital statuses, jns_pekerjaan a DataFeeder job name,
/// wilayah a kelurahan id. In the seed tgl_lahir is "dd-MM-yyyy", or "today-<N>y" for the date N
/// years before the server's start day (a person who stays exactly N years old).
/// </summary>
public sealed class PpksCapilPerson
{
    public string nik { get; set; } = "";
    public string nama { get; set; } = "";
    public string no_kk { get; set; } = "";
    public string wilayah { get; set; } = "";
    public string jenkel { get; set; } = "";
    public string tgl_lahir { get; set; } = "";
    public string tmp_lahir { get; set; } = "";
    public string sts_kawin { get; set; } = "";
    public string jns_pekerjaan { get; set; } = "";
    public string nama_ibu { get; set; } = "";
    public string alamat { get; set; } = "";
    public bool meninggal { get; set; }

    [JsonIgnore]
    public DateTime TanggalLahir { get; set; }
}

/// <summary>
/// A stored assessment (household). nama_pemroses is the processing user's user_name; nik_target
/// the head's NIK, or the NIK declared not found / dead / refusing. isian keeps the other posted
/// household fields (questionnaire answers, flags, KK photo and coordinates). Photo names are the
/// stored names, filed under /ppks/ and the hour of tanggal_diproses; "" when none.
/// </summary>
public sealed class PpksAssessment
{
    public Guid ppks_assessment_id { get; set; }
    public string nama_pemroses { get; set; } = "";
    public DateTime tanggal_diproses { get; set; }
    public string sikspadu_transaction_table { get; set; } = "";
    public int sikspadu_transaction_id { get; set; }
    public string lokasi_foto_tempat_tinggal { get; set; } = "";
    public double latitude_tempat_tinggal { get; set; }
    public double longitude_tempat_tinggal { get; set; }
    public string orang_terdata_pertama { get; set; } = "";
    public string deskripsi_assessment { get; set; } = "";
    public string deskripsi_koordinasi { get; set; } = "";
    public string deskripsi_intervensi { get; set; } = "";
    public string deskripsi_bantuan { get; set; } = "";
    public string lokasi_foto_bantuan { get; set; } = "";
    /// <summary>The surveyor's verdict 0/1 (−1 when not given), or 2/3/4 for the special rows.</summary>
    public int pensurvey_menyatakan_miskin { get; set; }
    public string nik_target { get; set; } = "";
    public string nama_pengupdate { get; set; } = "";
    public DateTime? tanggal_diupdate { get; set; }
    public Dictionary<string, string> isian { get; set; } = new(StringComparer.Ordinal);
    public List<PpksIndividu> individu { get; set; } = new();
}

/// <summary>
/// A stored family member. dibuat_oleh is the user who added the member (allow_edit). The detail
/// blocks anak / difabel / lansia / tppo hold the posted fields of that block (null when the
/// member has none); isian keeps the member's other posted fields (KTP photo and coordinates).
/// The member's photo is filed under /ppks/ and the hour of tanggal_foto_individu.
/// </summary>
public sealed class PpksIndividu
{
    public Guid ppks_assessment_individu_id { get; set; }
    public string nik { get; set; } = "";
    public string no_kk { get; set; } = "";
    public string nama { get; set; } = "";
    public string pekerjaan_utama { get; set; } = "";
    public string alamat_ktp { get; set; } = "";
    public string tmp_lahir { get; set; } = "";
    public DateTime tgl_lahir { get; set; }
    public string jenis_kelamin { get; set; } = "";
    public string status_perkawinan { get; set; } = "";
    public string nama_gadis_ibu_kandung { get; set; } = "";
    public string id_wilayah { get; set; } = "";
    public string lokasi_foto_individu { get; set; } = "";
    public DateTime tanggal_foto_individu { get; set; }
    public double latitude_foto_individu { get; set; }
    public double longitude_foto_individu { get; set; }
    /// <summary>JSON int array text of DataFeeder jenis PPKS ids.</summary>
    public string list_jenis_ppks { get; set; } = "[]";
    public string list_sub_jenis_ppks { get; set; } = "[]";
    public int id_disabilitas { get; set; }
    public int flag_dtks { get; set; }
    public string pekerjaan_sekarang { get; set; } = "";
    public string alamat_sekarang { get; set; } = "";
    public string dibuat_oleh { get; set; } = "";
    public Dictionary<string, string> isian { get; set; } = new(StringComparer.Ordinal);
    public Dictionary<string, string>? anak { get; set; }
    public Dictionary<string, string>? difabel { get; set; }
    public Dictionary<string, string>? lansia { get; set; }
    public Dictionary<string, string>? tppo { get; set; }
}

/// <summary>
/// One aid item. ppks_assessment_id is the assessment it shows under in gl (Guid.Empty when the
/// case has no assessment of the user). Both photos are filed under /ppks/ and the hour of
/// tanggal_foto_bantuan.
/// </summary>
public sealed class PpksBantuan
{
    public Guid ppks_bantuan_id { get; set; }
    public Guid ppks_assessment_id { get; set; }
    public string nama_pemroses { get; set; } = "";
    public string sikspadu_transaction_table { get; set; } = "";
    public int sikspadu_transaction_id { get; set; }
    public string jenis_bantuan { get; set; } = "";
    public long volume_bantuan { get; set; }
    public string satuan_bantuan { get; set; } = "";
    public long nilai_satuan_bantuan { get; set; }
    public long nilai_bantuan { get; set; }
    public string lokasi_foto_nota { get; set; } = "";
    public string lokasi_foto_bantuan { get; set; } = "";
    public DateTime tanggal_foto_bantuan { get; set; }
    public double? latitude_foto_bantuan { get; set; }
    public double? longitude_foto_bantuan { get; set; }
}

/// <summary>The result of an other assignment ("Penugasan lain"); nothing in the app reads it back.</summary>
public sealed class PpksPenugasan
{
    public Guid ppks_penugasan_id { get; set; }
    public string nama_pemroses { get; set; } = "";
    public string sikspadu_transaction_table { get; set; } = "";
    public int sikspadu_transaction_id { get; set; }
    public string tindak_lanjut { get; set; } = "";
    public string deskripsi_hasil_penugasan { get; set; } = "";
    public double? latitude_penugasan { get; set; }
    public double? longitude_penugasan { get; set; }
    public string lokasi_foto_hasil_penugasan { get; set; } = "";
    public DateTime tanggal_diproses { get; set; }
}

/// <summary>The seed's "ppks" section.</summary>
public sealed class PpksSeed
{
    public List<PpksCase>? types { get; set; }
    public List<PpksCase>? cases { get; set; }
    public List<PpksPrelistRow>? prelists { get; set; }
    public List<PpksDtksPerson>? dtks { get; set; }
    public List<PpksCapilPerson>? capil { get; set; }
    public Dictionary<string, List<JsonElement>>? options { get; set; }
    public List<PpksAssessment>? assessments { get; set; }
    public List<PpksBantuan>? bantuan { get; set; }
}

public static partial class Ppks
{
    public const string Module = "ppks";
    public const string Root = "/mvv/ppks/";

    /// <summary>The follow-up of the cases the assessment page lists (gsd without a filter).</summary>
    public const string AssessmentFollowUp = "Assessment ke lapangan";
    public const string AidFollowUp = "Beri bantuan";

    /// <summary>The categories with their own save endpoints; any other takes the general one.</summary>
    static readonly string[] DetailCategories = { "Anak", "Difabel", "Lansia", "TPPO-PMIB" };

    /// <summary>The prelist tables with their own GET endpoint (any other prelist table: POST gpl).</summary>
    static readonly (string Path, string Table)[] PrelistPaths =
    {
        ("gplp", "assessment-p3ke"),
        ("gplud", "assessment-usulan-dtks"),
        ("gplyapi", "assessment-anak-yapi-prelist"),
        ("gplyapil", "assessment-anak-yapi-lembaga-prelist"),
        ("gpldifabel", "assessment-difabel-prelist"),
        ("gpldifabell", "assessment-difabel-lembaga-prelist"),
        ("gpllansia", "assessment-lansia-prelist"),
        ("gpllansial", "assessment-lansia-lembaga-prelist"),
    };

    /// <summary>Tables the pages branch on by name: each must be a standing type.</summary>
    static readonly string[] NamedTables =
    {
        "assessment-keluarga-miskin", "assessment-anak", "assessment-anak-yapi",
    };

    /// <summary>The "Tidak Ada" answer of glmyal, as TambahTitikPpks.StatusPrelist.cs compares it.</summary>
    public const string MasalahLansiaTidakAdaId = "a6aed0df-534d-4338-9849-af0703406ddc";

    enum IdKind { Int, Text, Guid }

    /// <summary>Each option list: endpoint, seed key (the client's model), id and name fields.</summary>
    static readonly (string Path, string Model, string IdField, IdKind Kind, string NameField, string Message)[] OptionLists =
    {
        ("gllh", "m_kategori_lokasi_han", "id_kategori_lokasi_han", IdKind.Int, "kategori_lokasi_han", "Daftar kategori lokasi HAN"),
        ("gljp", "m_jenjang_pendidikan", "id_jenjang_pendidikan", IdKind.Int, "jenjang_pendidikan", "Daftar jenjang pendidikan"),
        ("gln", "m_negara", "m_negara_id", IdKind.Text, "nama_negara", "Daftar negara"),
        ("gllksa", "lembaga_simple", "id_lembaga", IdKind.Guid, "nama_lembaga", "Daftar LKSA"),
        ("glhkk", "m_hubungan_kepala_keluarga", "id_hub_kepala_keluarga", IdKind.Int, "hub_kepala_keluarga", "Daftar hubungan dengan kepala keluarga"),
        ("glkrtp", "m_kondisi_rentan_tppo_pmib", "id_kondisi_rentan_tppo_pmib", IdKind.Int, "kondisi_rentan_tppo_pmib", "Daftar kondisi rentan TPPO/PMIB"),
        ("glektp", "m_eksploitasi_ketenagakerjaan_tppo_pmib", "id_eksploitasi_ketenagakerjaan_tppo_pmib", IdKind.Int, "eksploitasi_ketenagakerjaan_tppo_pmib", "Daftar eksploitasi ketenagakerjaan TPPO/PMIB"),
        ("gleptp", "m_eksploitasi_penyiksaan_tppo_pmib", "id_eksploitasi_penyiksaan_tppo_pmib", IdKind.Int, "eksploitasi_penyiksaan_tppo_pmib", "Daftar eksploitasi penyiksaan TPPO/PMIB"),
        ("glettp", "m_eksploitasi_tindak_pidana_tppo_pmib", "id_eksploitasi_tindak_pidana_tppo_pmib", IdKind.Int, "eksploitasi_tindak_pidana_tppo_pmib", "Daftar eksploitasi tindak pidana TPPO/PMIB"),
        ("glmw", "m_wirausaha", "id_wirausaha", IdKind.Int, "wirausaha", "Daftar wirausaha"),
        ("glbtp", "m_bantuan_tppo_pmib", "id_bantuan_tppo_pmib", IdKind.Int, "bantuan_tppo_pmib", "Daftar bantuan TPPO/PMIB"),
        ("glmyal", "m_masalah_yg_dialami_lansia", "m_masalah_yg_dialami_lansia_id", IdKind.Text, "masalah_yg_dialami_lansia", "Daftar masalah yang dialami lansia"),
    };

    static readonly string[] Genders = { "Laki-Laki", "Perempuan" };
    static readonly string[] MaritalStatuses = { "BELUM KAWIN", "KAWIN", "CERAI HIDUP", "CERAI MATI" };

    /// <summary>
    /// Seed section "ppks": types (standing assessment types), cases (with user_name), prelists,
    /// dtks, capil, options (one list per client model name, see OptionLists), and optionally
    /// assessments (with nested individu) and bantuan. Runs after Wiladm.Load: region ids of
    /// cases and the civil registry are checked against the regions.
    /// </summary>
    public static void Load(State state)
    {
        var seed = state.Section<PpksSeed>("ppks") ?? new PpksSeed();

        foreach (var type in seed.types ?? new())
        {
            if (type.user_name != null || string.IsNullOrEmpty(type.sikspadu_transaction_table) || !State.IsUrlSafe(type.sikspadu_transaction_table)
                || string.IsNullOrEmpty(type.category) || string.IsNullOrEmpty(type.title_text)
                || state.PpksTypes.Any(t => t.sikspadu_transaction_table == type.sikspadu_transaction_table || t.sikspadu_transaction_id == type.sikspadu_transaction_id))
            {
                throw new InvalidDataException("seed ppks.types: bad or repeated type '" + type.sikspadu_transaction_table + "' (" + type.sikspadu_transaction_id + ")");
            }
            CheckRegions(state, type, "types");
            state.PpksTypes.Add(type);
        }
        foreach (var table in NamedTables.Concat(PrelistPaths.Select(p => p.Table)))
        {
            if (TypeOf(state, table) == null)
            {
                throw new InvalidDataException("seed ppks.types: the pages need the type '" + table + "'");
            }
        }
        foreach (var (_, table) in PrelistPaths)
        {
            if (!TypeOf(state, table)!.is_prelist)
            {
                throw new InvalidDataException("seed ppks.types: '" + table + "' must have is_prelist true");
            }
        }

        foreach (var c in seed.cases ?? new())
        {
            var type = TypeOf(state, c.sikspadu_transaction_table);
            if (c.user_name == null || !state.Users.ContainsKey(c.user_name))
            {
                throw new InvalidDataException("seed ppks.cases: unknown user '" + c.user_name + "'");
            }
            // TambahAnggotaKeluargaPpks finds the category by the table among the types.
            if (type == null || type.category != c.category)
            {
                throw new InvalidDataException("seed ppks.cases: case " + c.sikspadu_transaction_id + " needs a table of ppks.types with the same category");
            }
            if (string.IsNullOrEmpty(c.title_text) || string.IsNullOrEmpty(c.kasus_tl) || string.IsNullOrEmpty(c.tindak_lanjut)
                || state.PpksTypes.Concat(state.PpksCases).Any(o => o.sikspadu_transaction_table == c.sikspadu_transaction_table && o.sikspadu_transaction_id == c.sikspadu_transaction_id))
            {
                throw new InvalidDataException("seed ppks.cases: case " + c.sikspadu_transaction_id + " needs title_text, kasus_tl, tindak_lanjut and a unique (table, id)");
            }
            CheckRegions(state, c, "cases");
            state.PpksCases.Add(c);
        }

        foreach (var row in seed.prelists ?? new())
        {
            if (TypeOf(state, row.sikspadu_transaction_table) is not { is_prelist: true })
            {
                throw new InvalidDataException("seed ppks.prelists: '" + row.sikspadu_transaction_table + "' is not a prelist type");
            }
            if (!state.Users.ContainsKey(row.user_name) || !IsNik(row.nik) || string.IsNullOrEmpty(row.nama)
                || row.sudah_disurvey < 0 || row.sudah_disurvey > 4
                || state.PpksPrelists.Any(r => r.sikspadu_transaction_table == row.sikspadu_transaction_table && r.nik == row.nik))
            {
                throw new InvalidDataException("seed ppks.prelists: bad or repeated row " + row.sikspadu_transaction_table + "/" + row.nik);
            }
            state.PpksPrelists.Add(row);
        }

        foreach (var person in seed.dtks ?? new())
        {
            if (!IsNik(person.nik) || string.IsNullOrEmpty(person.nama) || !state.PpksDtks.TryAdd(person.nik, person))
            {
                throw new InvalidDataException("seed ppks.dtks: bad or repeated NIK '" + person.nik + "'");
            }
        }

        var today = DateTime.Today;
        foreach (var person in seed.capil ?? new())
        {
            if (!IsNik(person.nik) || string.IsNullOrEmpty(person.nama) || !Genders.Contains(person.jenkel)
                || !MaritalStatuses.Contains(person.sts_kawin) || string.IsNullOrEmpty(person.jns_pekerjaan)
                || !state.Regions.TryGetValue(person.wilayah, out var kelurahan) || kelurahan.Level != 4)
            {
                throw new InvalidDataException("seed ppks.capil: bad person '" + person.nik + "' (sex, marital status, job or kelurahan)");
            }
            var relative = System.Text.RegularExpressions.Regex.Match(person.tgl_lahir, @"^today-(\d{1,3})y$");
            if (relative.Success)
            {
                person.TanggalLahir = today.AddYears(-int.Parse(relative.Groups[1].Value, CultureInfo.InvariantCulture));
            }
            else if (TryDateDmy(person.tgl_lahir, out var tglLahir))
            {
                person.TanggalLahir = tglLahir;
            }
            else
            {
                throw new InvalidDataException("seed ppks.capil: tgl_lahir of '" + person.nik + "' must be dd-MM-yyyy or today-<N>y");
            }
            if (!state.PpksCapil.TryAdd(person.nik, person))
            {
                throw new InvalidDataException("seed ppks.capil: repeated NIK '" + person.nik + "'");
            }
            if (person.meninggal)
            {
                state.PpksDeadNiks.Add(person.nik);
            }
        }

        LoadOptions(state, seed.options ?? new());

        foreach (var a in seed.assessments ?? new())
        {
            if (a.ppks_assessment_id == Guid.Empty || !state.Users.ContainsKey(a.nama_pemroses) || TypeOf(state, a.sikspadu_transaction_table) == null
                || a.tanggal_diproses == default || state.PpksAssessments.Any(o => o.ppks_assessment_id == a.ppks_assessment_id))
            {
                throw new InvalidDataException("seed ppks.assessments: bad assessment '" + a.ppks_assessment_id + "' (id, user, table, date)");
            }
            foreach (var i in a.individu)
            {
                if (i.ppks_assessment_individu_id == Guid.Empty || !IsNik(i.nik) || string.IsNullOrEmpty(i.nama)
                    || i.id_disabilitas < 0 || i.id_disabilitas > 13 || !TryIntList(i.list_jenis_ppks, out _))
                {
                    throw new InvalidDataException("seed ppks.assessments: bad member '" + i.nik + "' of " + a.ppks_assessment_id);
                }
                i.dibuat_oleh = string.IsNullOrEmpty(i.dibuat_oleh) ? a.nama_pemroses : i.dibuat_oleh;
                i.tanggal_foto_individu = i.tanggal_foto_individu == default ? a.tanggal_diproses : i.tanggal_foto_individu;
                NormalizeDetails(i);
            }
            if (a.nik_target == "" && a.individu.Count > 0)
            {
                a.nik_target = a.individu[0].nik;
            }
            state.PpksAssessments.Add(a);
        }
        foreach (var b in seed.bantuan ?? new())
        {
            if (b.ppks_bantuan_id == Guid.Empty || !state.Users.ContainsKey(b.nama_pemroses)
                || (b.ppks_assessment_id != Guid.Empty && !state.PpksAssessments.Any(a => a.ppks_assessment_id == b.ppks_assessment_id)))
            {
                throw new InvalidDataException("seed ppks.bantuan: bad aid row '" + b.ppks_bantuan_id + "'");
            }
            state.PpksBantuan.Add(b);
        }
    }

    static void CheckRegions(State state, PpksCase c, string section)
    {
        foreach (var (id, level) in new[] { (c.id_provinsi, 1), (c.id_kabkot, 2), (c.id_kecamatan, 3), (c.id_kelurahan, 4) })
        {
            if (id != null && (!state.Regions.TryGetValue(id, out var region) || region.Level != level))
            {
                throw new InvalidDataException("seed ppks." + section + ": unknown region '" + id + "' in " + c.sikspadu_transaction_table + "/" + c.sikspadu_transaction_id);
            }
        }
    }

    /// <summary>Every option list present, non-empty, with unique ids of its kind and names.</summary>
    static void LoadOptions(State state, Dictionary<string, List<JsonElement>> options)
    {
        foreach (var (path, model, idField, kind, nameField, _) in OptionLists)
        {
            if (!options.TryGetValue(model, out var rows) || rows == null || rows.Count == 0)
            {
                throw new InvalidDataException("seed ppks.options: '" + model + "' must be a non-empty list (the pages select index 0)");
            }
            var ids = new HashSet<string>(StringComparer.Ordinal);
            foreach (var row in rows)
            {
                bool idOk = row.ValueKind == JsonValueKind.Object && row.TryGetProperty(idField, out var id) && kind switch
                {
                    IdKind.Int => id.ValueKind == JsonValueKind.Number && id.TryGetInt32(out _),
                    IdKind.Text => id.ValueKind == JsonValueKind.String && id.GetString() != "",
                    _ => id.ValueKind == JsonValueKind.String && Guid.TryParse(id.GetString(), out _),
                } && ids.Add(id.ToString());
                bool nameOk = idOk && row.TryGetProperty(nameField, out var name) && name.ValueKind == JsonValueKind.String && name.GetString() != "";
                bool extraOk = path != "gllh" || (row.TryGetProperty("diijinkan_foto", out var foto) && foto.ValueKind is JsonValueKind.True or JsonValueKind.False);
                if (!nameOk || !extraOk)
                {
                    throw new InvalidDataException("seed ppks.options." + model + ": each row needs a unique " + idField + " and a " + nameField
                        + (path == "gllh" ? " and diijinkan_foto" : ""));
                }
            }
            state.PpksOptions[path] = rows.Select(r => r.Clone()).ToList();
        }
        if (!state.PpksOptions["glmyal"].Any(r => r.GetProperty("m_masalah_yg_dialami_lansia_id").GetString() == MasalahLansiaTidakAdaId))
        {
            throw new InvalidDataException("seed ppks.options.m_masalah_yg_dialami_lansia: needs the \"Tidak Ada\" id " + MasalahLansiaTidakAdaId);
        }
    }

    public static void Map(WebApplication app, State state)
    {
        MapLists(app, state);
        MapSaves(app, state);
    }

    // ---- helpers shared by the PPKS files (callers hold state.Sync where state is read) ----

    static PpksCase? TypeOf(State state, string table) =>
        state.PpksTypes.FirstOrDefault(t => t.sikspadu_transaction_table == table);

    static bool IsDetailCategory(string category) => DetailCategories.Contains(category);

    static bool IsNik(string? nik) => nik != null && nik.Length == 16 && nik.All(char.IsAsciiDigit);

    /// <summary>The case (table, id) is a standing type or one of the user's cases.</summary>
    static bool IsAssignable(State state, User user, string table, int id) =>
        state.PpksTypes.Any(t => t.sikspadu_transaction_table == table && t.sikspadu_transaction_id == id)
        || state.PpksCases.Any(c => c.user_name == user.UserName && c.sikspadu_transaction_table == table && c.sikspadu_transaction_id == id);

    /// <summary>For flag_dtks 1 the register row of the NIK, else (with a table) the user's prelist row of it.</summary>
    static PpksIdentitas? IdentitasOf(State state, User user, string? table, string nik, int flag)
    {
        lock (state.Sync)
        {
            return (flag == 1 ? (PpksIdentitas?)state.PpksDtks.GetValueOrDefault(nik) : null) ?? (table == null ? null : PrelistRowOf(state, user, table, nik));
        }
    }

    static PpksPrelistRow? PrelistRowOf(State state, User user, string table, string nik) =>
        state.PpksPrelists.FirstOrDefault(r => r.user_name == user.UserName && r.sikspadu_transaction_table == table && r.nik == nik);

    /// <summary>The user's assessment of that id, or null.</summary>
    static PpksAssessment? AssessmentOf(State state, User user, Guid id) =>
        state.PpksAssessments.FirstOrDefault(a => a.ppks_assessment_id == id && a.nama_pemroses == user.UserName);

    /// <summary>Does any stored assessment hold a member with this NIK?</summary>
    static bool IsAssessed(State state, string nik) =>
        state.PpksAssessments.Any(a => a.individu.Any(i => i.nik == nik));

    /// <summary>Now, to the second (the client sees seconds; photo folders use the hour).</summary>
    static DateTime Now()
    {
        var now = DateTime.Now;
        return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
    }

    /// <summary>A PPKS date as the app writes it: ToString("dd-MM-yyyy").</summary>
    static bool TryDateDmy(string? text, out DateTime value) =>
        DateTime.TryParseExact(text?.Trim(), new[] { "dd-MM-yyyy", "d-M-yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);

    /// <summary>Whole years from birth to the day.</summary>
    static int AgeOn(DateTime birth, DateTime day)
    {
        var age = day.Year - birth.Year;
        return birth.Date > day.Date.AddYears(-age) ? age - 1 : age;
    }

    /// <summary>A dot decimal, or 0 for "" or text that is none (coordinates the device did not get).</summary>
    static double DoubleOrZero(string? text) => Parse.TryDouble(text, out var value) ? value : 0;

    static double? DoubleOrNull(string? text) => Parse.TryDouble(text, out var value) ? value : null;

    static bool TryIntList(string? text, out string normalized)
    {
        normalized = "[]";
        try
        {
            var list = JsonSerializer.Deserialize<List<int>>(text ?? "");
            if (list == null)
            {
                return false;
            }
            normalized = JsonSerializer.Serialize(list);
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    /// <summary>
    /// A list field as JSON string array text, the form DataTitikPpks parses: a posted array is
    /// kept, "" becomes [], any other text (the member page posts one plain string) a one-item
    /// array.
    /// </summary>
    static string StringListText(string? text)
    {
        var trimmed = (text ?? "").Trim();
        if (trimmed == "")
        {
            return "[]";
        }
        try
        {
            var list = JsonSerializer.Deserialize<List<string>>(trimmed);
            if (list != null)
            {
                return JsonSerializer.Serialize(list, Json.Options);
            }
        }
        catch (JsonException)
        {
        }
        return JsonSerializer.Serialize(new List<string> { trimmed }, Json.Options);
    }

    static readonly string[] AnakListFields = { "list_kebutuhan_anak" };
    static readonly string[] LansiaListFields = { "masalah_utama_yang_dialami_lansia", "list_kebutuhan_lansia" };

    /// <summary>Brings the list fields of a member's detail blocks to JSON string array text.</summary>
    static void NormalizeDetails(PpksIndividu i)
    {
        foreach (var (block, fields) in new[] { (i.anak, AnakListFields), (i.lansia, LansiaListFields) })
        {
            if (block == null)
            {
                continue;
            }
            foreach (var field in fields)
            {
                block[field] = StringListText(block.GetValueOrDefault(field));
            }
        }
    }
}
