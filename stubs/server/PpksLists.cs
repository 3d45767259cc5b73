// PPKS area, the reads: assessment types and cases, prelists, option lists, the NIK and
// civil-registry checks, and the signed-in user's assessments (gl).
using System.Text.Json;

namespace EvvovelServer;

public static partial class Ppks
{
    public const string GlobalAssessmentReady = "GLOBAL ASSESSMENT data ready";
    public const string SikspaduReady = "SIKSPADU data ready";
    public const string CapilSesuai = "Data capil sesuai";
    public const string CapilTidakSesuai = "Data capil tidak sesuai";
    public const string CapilInputTidakSesuai = "Data input capil tidak sesuai";
    public const string NikNamaSesuai = "NIK & nama sesuai";
    public const string NikNamaTidakSesuai = "NIK & nama tidak sesuai";

    /// <summary>ide answers: found in DTKS, not found, already assessed, declared dead.</summary>
    public const int IdeFound = 0, IdeNotFound = -1, IdeAssessed = -2, IdeDead = 13;

    static void MapLists(WebApplication app, State state)
    {
        // The standing assessment types (the same for every user).
        app.MapGet(Root + "ggad", () =>
        {
            lock (state.Sync)
            {
                return Api.Ok(GlobalAssessmentReady, state.PpksTypes.Select(t => t.ToRef()).ToList());
            }
        });

        // The user's cases. Without tindak_lanjut: the cases to assess ("Assessment ke lapangan"),
        // which the assessment page lists after the types; with it: the cases of that follow-up
        // (the aid page asks for "Beri bantuan").
        app.MapGet(Root + "gsd", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            var followUp = request.Query["tindak_lanjut"].ToString();
            followUp = followUp == "" ? AssessmentFollowUp : followUp;
            lock (state.Sync)
            {
                return Api.Ok(SikspaduReady, state.PpksCases
                    .Where(c => c.user_name == user.UserName && c.tindak_lanjut == followUp)
                    .Select(c => c.ToRef())
                    .ToList());
            }
        });

        // All of the user's follow-up cases (the other-assignment page shows kasus_tl).
        app.MapGet(Root + "gsatld", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                return Api.Ok(SikspaduReady, state.PpksCases
                    .Where(c => c.user_name == user.UserName)
                    .Select(c => c.ToRef())
                    .ToList());
            }
        });

        // The user's prelist rows of each named prelist table, with their current status.
        foreach (var (path, table) in PrelistPaths)
        {
            app.MapGet(Root + path, (HttpRequest request) => Prelist(state, state.CurrentUser(request), table));
        }

        // Multipart kode_batch: the user's rows of any prelist table.
        app.MapPost(Root + "gpl", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            return Prelist(state, state.CurrentUser(request, form), form.Field("kode_batch") ?? "");
        });

        foreach (var (path, _, _, _, _, message) in OptionLists)
        {
            app.MapGet(Root + path, () =>
            {
                lock (state.Sync)
                {
                    return Api.Ok(message, state.PpksOptions[path].ToList());
                }
            });
        }

        // Multipart nik, nama: data is 13 for a NIK declared dead, -2 for a NIK already in an
        // assessment, 0 for a (NIK, name) in DTKS, else -1.
        app.MapPost(Root + "ide", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            if (state.CurrentUser(request, form) == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            var nik = form.Field("nik")?.Trim() ?? "";
            var nama = form.Field("nama")?.Trim() ?? "";
            lock (state.Sync)
            {
                if (state.PpksDeadNiks.Contains(nik))
                {
                    return Api.Ok("NIK dinyatakan sudah meninggal", IdeDead);
                }
                if (IsAssessed(state, nik))
                {
                    return Api.Ok("NIK sudah terdata", IdeAssessed);
                }
                if (state.PpksDtks.TryGetValue(nik, out var person) && SameText(person.nama, nama))
                {
                    return Api.Ok("NIK terdaftar di DTKS", IdeFound);
                }
                return Api.Ok("NIK tidak ditemukan di DTKS", IdeNotFound);
            }
        });

        // Form userfield, nik_input, nama_input, wilayah, no_kk, jenkel, tgl_lahir (dd-MM-yyyy),
        // sts_kawin, jns_pekerjaan, nama_ibu, alamat, tmp_lahir, against the civil registry.
        app.MapPost(Root + "cklc", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            if (state.CurrentUser(request, form) == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            PpksCapilPerson? person;
            lock (state.Sync)
            {
                person = state.PpksCapil.GetValueOrDefault(form.Field("nik_input")?.Trim() ?? "");
            }
            if (person == null)
            {
                return Api.Fail(CapilTidakSesuai, "NIK tidak ditemukan di data Dukcapil");
            }
            if (!SameText(person.nama, form.Field("nama_input")))
            {
                return Api.Fail(CapilTidakSesuai, "Nama tidak sesuai dengan NIK di data Dukcapil");
            }
            var points = new List<string>();
            void Compare(string field, string expected, string point)
            {
                if (!SameText(expected, form.Field(field)))
                {
                    points.Add(point);
                }
            }
            Compare("no_kk", person.no_kk, "Nomor KK tidak sesuai");
            Compare("wilayah", person.wilayah, "Kelurahan/desa tidak sesuai");
            Compare("jenkel", person.jenkel, "Jenis kelamin tidak sesuai");
            if (!TryDateDmy(form.Field("tgl_lahir"), out var tglLahir) || tglLahir.Date != person.TanggalLahir.Date)
            {
                points.Add("Tanggal lahir tidak sesuai");
            }
            Compare("tmp_lahir", person.tmp_lahir, "Tempat lahir tidak sesuai");
            Compare("sts_kawin", person.sts_kawin, "Status perkawinan tidak sesuai");
            Compare("jns_pekerjaan", person.jns_pekerjaan, "Pekerjaan tidak sesuai");
            Compare("nama_ibu", person.nama_ibu, "Nama ibu kandung tidak sesuai");
            Compare("alamat", person.alamat, "Alamat tidak sesuai");
            // The page reads data as a string holding the JSON array of the failed points.
            return points.Count == 0
                ? Api.Ok(CapilSesuai, null)
                : Api.Fail(CapilInputTidakSesuai, JsonSerializer.Serialize(points, Json.Options));
        });

        // Same form; only nik_input and nama_input are compared.
        app.MapPost(Root + "cnnc", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            if (state.CurrentUser(request, form) == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                return state.PpksCapil.TryGetValue(form.Field("nik_input")?.Trim() ?? "", out var person) && SameText(person.nama, form.Field("nama_input"))
                    ? Api.Ok(NikNamaSesuai, null)
                    : Api.Fail(NikNamaTidakSesuai, null);
            }
        });

        // The user's assessments, newest first, with their members, detail rows and aid.
        app.MapGet(Root + "gl", (HttpRequest request) =>
        {
            var user = state.CurrentUser(request);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            lock (state.Sync)
            {
                return Api.Ok("Daftar assessment PPKS", state.PpksAssessments
                    .Where(a => a.nama_pemroses == user.UserName)
                    .OrderByDescending(a => a.tanggal_diproses)
                    .Select(a => AssessmentOut(state, user, a))
                    .ToList());
            }
        });
    }

    static IResult Prelist(State state, User? user, string table)
    {
        if (user == null)
        {
            return Api.Fail(Api.SessionInvalid);
        }
        lock (state.Sync)
        {
            if (TypeOf(state, table) is not { is_prelist: true })
            {
                return Api.Fail("Prelist tidak dikenal: " + table, new List<object>());
            }
            return Api.Ok("Daftar prelist", state.PpksPrelists
                .Where(r => r.sikspadu_transaction_table == table && r.user_name == user.UserName)
                .Select(r => r.ToRef())
                .ToList());
        }
    }

    /// <summary>Equal after trimming, ignoring case (the app upper-cases names as typed).</summary>
    static bool SameText(string? a, string? b) =>
        string.Equals((a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The client's ppks_assessment_public_data shape.</summary>
    static object AssessmentOut(State state, User user, PpksAssessment a) => new
    {
        a.ppks_assessment_id,
        a.nama_pemroses,
        a.tanggal_diproses,
        a.sikspadu_transaction_table,
        a.sikspadu_transaction_id,
        a.lokasi_foto_tempat_tinggal,
        tanggal_foto_tempat_tinggal = a.tanggal_diproses,
        a.latitude_tempat_tinggal,
        a.longitude_tempat_tinggal,
        a.orang_terdata_pertama,
        a.deskripsi_assessment,
        a.deskripsi_koordinasi,
        a.deskripsi_intervensi,
        a.deskripsi_bantuan,
        a.lokasi_foto_bantuan,
        a.pensurvey_menyatakan_miskin,
        ppks_assessment_individu_list = a.individu.Select(i => IndividuOut(user, a, i)).ToList(),
        ppks_bantuan_list = state.PpksBantuan
            .Where(b => b.ppks_assessment_id == a.ppks_assessment_id)
            .Select(b => (object)new
            {
                b.ppks_bantuan_id,
                b.ppks_assessment_id,
                b.jenis_bantuan,
                b.nilai_bantuan,
                b.lokasi_foto_bantuan,
                tanggal_foto_bantuan = (DateTime?)b.tanggal_foto_bantuan,
                b.latitude_foto_bantuan,
                b.longitude_foto_bantuan,
            })
            .ToList(),
    };

    /// <summary>The client's ppks_assessment_individu_public_data shape.</summary>
    static object IndividuOut(User user, PpksAssessment a, PpksIndividu i)
    {
        string F(Dictionary<string, string> block, string key) => block.GetValueOrDefault(key) ?? "";
        var anak = i.anak == null ? new List<object>() : new List<object>
        {
            new
            {
                i.ppks_assessment_individu_id,
                tingkat_pendidikan_anak = F(i.anak, "tingkat_pendidikan_anak"),
                nama_ayah = F(i.anak, "nama_ayah"),
                nik_ayah = F(i.anak, "nik_ayah"),
                nama_ibu = F(i.anak, "nama_ibu"),
                nik_ibu = F(i.anak, "nik_ibu"),
                status_orang_tua = F(i.anak, "status_orang_tua"),
                kepemilikan_akta_kelahiran = F(i.anak, "kepemilikan_akta_kelahiran"),
                bantuan_yang_pernah_diterima = F(i.anak, "bantuan_yang_pernah_diterima"),
                // Never posted: the description of where the child lives, else its whereabouts.
                tempat_tinggal_anak = F(i.anak, "keterangan_tempat_tinggal_anak") != "" ? F(i.anak, "keterangan_tempat_tinggal_anak") : F(i.anak, "keberadaan_anak"),
                list_kebutuhan_anak = F(i.anak, "list_kebutuhan_anak"),
                rekomendasi = F(i.anak, "rekomendasi"),
                kategori_lokasi_han = F(i.anak, "kategori_lokasi_han"),
                nik_wali = F(i.anak, "nik_wali"),
                nama_wali = F(i.anak, "nama_wali"),
            },
        };
        var difabel = i.difabel == null ? new List<object>() : new List<object>
        {
            new
            {
                i.ppks_assessment_individu_id,
                kepemilikan_tempat_tinggal_difabel = F(i.difabel, "kepemilikan_tempat_tinggal_difabel"),
                tempat_tinggal_difabel = F(i.difabel, "tempat_tinggal_difabel"),
            },
        };
        var lansia = i.lansia == null ? new List<object>() : new List<object>
        {
            new
            {
                i.ppks_assessment_individu_id,
                bantuan_yang_pernah_diterima = F(i.lansia, "bantuan_yang_pernah_diterima"),
                struktur_kartu_keluarga = F(i.lansia, "struktur_kartu_keluarga"),
                nama_ibu = F(i.lansia, "nama_ibu"),
                kepemilikan_tempat_tinggal_lansia = F(i.lansia, "kepemilikan_tempat_tinggal_lansia"),
                kondisi_tempat_tinggal_lansia = F(i.lansia, "kondisi_tempat_tinggal_lansia"),
                tempat_tinggal_lansia = F(i.lansia, "tempat_tinggal_lansia"),
                keterangan_tempat_tinggal_lansia = F(i.lansia, "keterangan_tempat_tinggal_lansia"),
                kemampuan_aktifitas_sehari_hari = F(i.lansia, "kemampuan_aktifitas_sehari_hari"),
                kemampuan_aktifitas_instrumental_sehari_hari = F(i.lansia, "kemampuan_aktifitas_instrumental_sehari_hari"),
                minat_bakat_keterampilan_lansia = F(i.lansia, "minat_bakat_keterampilan_lansia"),
                masalah_utama_yang_dialami_lansia = F(i.lansia, "masalah_utama_yang_dialami_lansia"),
                list_kebutuhan_lansia = F(i.lansia, "list_kebutuhan_lansia"),
            },
        };
        return new
        {
            i.ppks_assessment_individu_id,
            a.ppks_assessment_id,
            idsemesta = (Guid?)null,
            i.nik,
            i.no_kk,
            i.nama,
            i.pekerjaan_utama,
            i.alamat_ktp,
            i.tmp_lahir,
            i.tgl_lahir,
            i.jenis_kelamin,
            i.status_perkawinan,
            i.nama_gadis_ibu_kandung,
            i.id_wilayah,
            i.lokasi_foto_individu,
            i.tanggal_foto_individu,
            i.latitude_foto_individu,
            i.longitude_foto_individu,
            i.list_jenis_ppks,
            i.id_disabilitas,
            i.flag_dtks,
            i.pekerjaan_sekarang,
            i.alamat_sekarang,
            allow_edit = i.dibuat_oleh == user.UserName,
            ppks_assessment_anak_list = anak,
            ppks_assessment_difabel_list = difabel,
            ppks_assessment_lansia_list = lansia,
        };
    }
}
