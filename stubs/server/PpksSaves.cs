// PPKS area, the writes: POST /mvv/ppks/op?f=<name> and the category saves dau ddu dlu dtu (an
// assessment with its head) and dat ddt dlt dtt (a member added to an assessment). All bodies are
// multipart as the app's PpksApiHandler builds them; deletes have no body.
namespace EvvovelServer;

public static partial class Ppks
{
    public const string BukanAnakLagi = "Bukan anak lagi!";

    /// <summary>Age from which a person is refused as a child (dau, dat).</summary>
    public const int AdultAge = 18;

    /// <summary>The household answers and flags kept in PpksAssessment.isian (set_param_ppks).</summary>
    static readonly string[] HouseholdKeys =
    {
        "ada_tempat_berteduh_tetap", "tinggal_bersama_anggota_keluarga_lainnya", "status_kepala_rumah_tangga_bekerja",
        "pernah_khawatir_makan_atau_pernah_tidak_makan", "pengeluaran_pangan_lebih_dari_70_persen_total_pengeluaran",
        "ada_pengeluaran_pakaian_dalam_setahun", "sebagian_besar_lantai_terbuat_dari_tanah",
        "sebagian_besar_dinding_terbuat_dari_bambu_kawat_kayu", "rumah_tangga_memiliki_fasilitas_buang_air_sendiri",
        "penerangan_listrik_dari_pln_450_watt_atau_bukan_listrik", "flag_diijinkan_foto", "catatan_pensurvey",
    };

    /// <summary>The posted fields of each category's detail block (set_param_ppks_anak etc.).</summary>
    static readonly Dictionary<string, string[]> DetailKeys = new(StringComparer.Ordinal)
    {
        ["Anak"] = new[]
        {
            "tingkat_pendidikan_anak", "nama_ayah", "nik_ayah", "nama_ibu", "nik_ibu", "status_orang_tua",
            "kepemilikan_akta_kelahiran", "bantuan_yang_pernah_diterima", "keterangan_bantuan", "keberadaan_anak",
            "mendapatkan_layanan_lembaga", "id_lembaga", "keterangan_tempat_tinggal_anak", "list_kebutuhan_anak",
            "rekomendasi", "kategori_lokasi_han", "nik_wali", "nokk_wali", "nama_wali", "id_wilayah_wali",
            "alamat_ktp_wali", "jenis_kelamin_wali", "status_kawin_wali", "tmp_lahir_wali", "tgl_lahir_wali",
            "nama_ibu_wali", "ID_PEKERJAAN_UTAMA_WALI", "pekerjaan_utama_wali", "nomor_telepon_wali", "hub_wali_dengan_anak",
        },
        ["Difabel"] = new[] { "kepemilikan_tempat_tinggal_difabel", "tempat_tinggal_difabel" },
        ["Lansia"] = new[]
        {
            "bantuan_yang_pernah_diterima", "struktur_kartu_keluarga", "nama_ibu", "kepemilikan_tempat_tinggal_lansia",
            "kondisi_tempat_tinggal_lansia", "tempat_tinggal_lansia", "keterangan_tempat_tinggal_lansia",
            "kemampuan_aktifitas_sehari_hari", "kemampuan_aktifitas_instrumental_sehari_hari",
            "minat_bakat_keterampilan_lansia", "masalah_utama_yang_dialami_lansia", "list_kebutuhan_lansia",
        },
        ["TPPO-PMIB"] = new[]
        {
            "no_paspor_atau_splp", "tingkat_pendidikan", "jumlah_tanggungan_keluarga", "negara_penempatan_bekerja",
            "lama_bekerja_dalam_bulan", "penghasilan_per_bulan_di_luar_negeri", "penghasilan_per_bulan_saat_ini",
            "id_hubungan_kepala_keluarga", "bantuan_yang_pernah_diterima", "kondisi_fisik", "kondisi_psikologis",
            "kondisi_ekonomi", "jumlah_hutang", "kondisi_pendidikan", "alasan_bekerja_di_luar_negeri", "kondisi_rentan",
            "eksploitasi_ketenagakerjaan", "eksploitasi_penyiksaan", "eksploitasi_tindak_pidana_atau_paksaan",
            "kepemilikan_tempat_tinggal", "kondisi_tempat_tinggal", "keterampilan_yang_dimiliki",
            "ada_rintisan_usaha_yang_telah_dimiliki", "rintisan_usaha_yang_telah_dimiliki", "potensi_wirausaha_atau_bekerja",
            "minat_usaha_yang_ingin_digeluti", "perkiraan_rab_untuk_potensi_wirausaha", "list_kebutuhan_tppo_pmib",
        },
    };

    /// <summary>The child block's optional photos, stored under "lokasi_" + part name.</summary>
    static readonly string[] AnakPhotoParts = { "foto_ktp_wali", "bukti_meninggal_ayah", "bukti_meninggal_ibu", "bukti_ortu_tidak_ditemukan" };

    /// <summary>Reads required text fields of a form; the first absent one is kept in Missing.</summary>
    sealed class Fields(IFormCollection form)
    {
        public IFormCollection Form { get; } = form;
        public string? Missing { get; private set; }

        public string Need(string key)
        {
            var value = Form.Field(key);
            if (value == null)
            {
                Missing ??= key;
            }
            return value ?? "";
        }

        /// <summary>Copies the keys that are present (fields sent only with a photo).</summary>
        public void CopyPresent(Dictionary<string, string> target, params string[] keys)
        {
            foreach (var key in keys)
            {
                if (Form.Field(key) is { } value)
                {
                    target[key] = value;
                }
            }
        }

        public IResult? MissingResult() => Missing == null ? null : Api.Fail("Data tidak lengkap: " + Missing);
    }

    static void MapSaves(WebApplication app, State state)
    {
        app.MapPost(Root + "op", async (HttpRequest request) =>
        {
            var form = await Api.ReadForm(request);
            var user = state.CurrentUser(request, form);
            if (user == null)
            {
                return Api.Fail(Api.SessionInvalid);
            }
            var id = request.Query["i"].ToString();
            return request.Query["f"].ToString() switch
            {
                "insert_handler_assessment" => await SaveUtama(state, user, form, null, "insert"),
                "update_handler_assessment" => await SaveUtama(state, user, form, null, "update"),
                "insert_handler_assessment_tidak_ditemukan" => await SaveSpecial(state, user, form, 2),
                "insert_handler_assessment_meninggal" => await SaveSpecial(state, user, form, 3),
                "insert_handler_assessment_menolak_disurvey" => await SaveSpecial(state, user, form, 4),
                "insert_handler_assessment_individu" => await SaveTambahan(state, user, form, null, "insert"),
                "insert_handler_bantuan" => await SaveBantuan(state, user, form),
                "insert_handler_penugasan_lain" => await SavePenugasan(state, user, form),
                "update_handler_deskripsi" => UpdateDeskripsi(state, user, form),
                "update_handler_penilaian" => UpdatePenilaian(state, user, form),
                "update_handler_individu" => UpdateIndividu(state, user, form),
                "delete_handler" => Delete(state, user, id),
                "delete_handler_individu" => DeleteIndividu(state, user, id),
                var f => Api.Fail("Fungsi tidak dikenal: " + f),
            };
        });

        // Category saves; mode ("insert" or "update") comes in the body.
        foreach (var (path, category, utama) in new[]
                 {
                     ("dau", "Anak", true), ("ddu", "Difabel", true), ("dlu", "Lansia", true), ("dtu", "TPPO-PMIB", true),
                     ("dat", "Anak", false), ("ddt", "Difabel", false), ("dlt", "Lansia", false), ("dtt", "TPPO-PMIB", false),
                 })
        {
            app.MapPost(Root + path, async (HttpRequest request) =>
            {
                var form = await Api.ReadForm(request);
                var user = state.CurrentUser(request, form);
                if (user == null)
                {
                    return Api.Fail(Api.SessionInvalid);
                }
                return utama
                    ? await SaveUtama(state, user, form, category, null)
                    : await SaveTambahan(state, user, form, category, null);
            });
        }
    }

    /// <summary>Null when the type fits the endpoint: its category, or for null a general one.</summary>
    static string? CategoryError(PpksCase type, string? category) =>
        (category == null ? !IsDetailCategory(type.category) : type.category == category)
            ? null
            : "Kategori assessment tidak sesuai: " + type.category;

    static bool IsMode(string mode) => mode is "insert" or "update";

    /// <summary>
    /// Reads the person block (and the category's detail block) into a new member; the person takes
    /// the identity identitasOf holds for the NIK and flag_dtks. Null when all is well, else the
    /// refusal; absent fields are left to fields.Missing.
    /// </summary>
    static string? ReadMember(Fields fields, string? category, Func<string, int, PpksIdentitas?> identitasOf, out PpksIndividu member)
    {
        member = new PpksIndividu
        {
            nik = fields.Need("nik").Trim(),
            no_kk = fields.Need("no_kk"),
            nama = fields.Need("nama").Trim(),
            pekerjaan_utama = fields.Need("pekerjaan_utama"),
            alamat_ktp = fields.Need("alamat_ktp"),
            tmp_lahir = fields.Need("tmp_lahir"),
            jenis_kelamin = fields.Need("jenis_kelamin"),
            status_perkawinan = fields.Need("status_perkawinan"),
            nama_gadis_ibu_kandung = fields.Need("nama_gadis_ibu_kandung"),
            id_wilayah = fields.Need("id_wilayah"),
            latitude_foto_individu = DoubleOrZero(fields.Need("latitude_individu")),
            longitude_foto_individu = DoubleOrZero(fields.Need("longitude_individu")),
            pekerjaan_sekarang = fields.Need("pekerjaan_sekarang"),
            alamat_sekarang = fields.Need("alamat_sekarang"),
        };
        var flagDtks = fields.Need("flag_dtks");
        var tglLahir = fields.Need("tgl_lahir");
        var jenisPpks = fields.Need("list_jenis_ppks");
        var subJenisPpks = fields.Need("list_sub_jenis_ppks");
        var disabilitas = fields.Need("id_disabilitas");
        fields.CopyPresent(member.isian, "latitude_ktp", "longitude_ktp");
        Dictionary<string, string>? detail = null;
        if (category != null)
        {
            detail = DetailKeys[category].ToDictionary(key => key, fields.Need, StringComparer.Ordinal);
            if (category == "Anak")
            {
                fields.CopyPresent(detail, "latitude_ktp_wali", "longitude_ktp_wali");
            }
        }
        if (fields.Missing != null)
        {
            return null;
        }

        if (!IsNik(member.nik))
        {
            return "NIK harus 16 digit angka";
        }
        if (member.nama == "")
        {
            return "Nama tidak boleh kosong";
        }
        if (!Parse.TryInt(flagDtks, out var flag) || flag is not (0 or 1))
        {
            return "flag_dtks tidak valid";
        }
        member.flag_dtks = flag;
        // The page locks the identity of a person it found, and skips it for a P3KE or Usulan DTKS
        // prelist row; either way it posts that form's defaults.
        if (identitasOf(member.nik, flag) is { } identitas)
        {
            static string Held(string held, string posted) => held != "" ? held : posted;
            member.no_kk = Held(identitas.no_kk, member.no_kk);
            member.id_wilayah = Held(identitas.id_wilayah, member.id_wilayah);
            member.alamat_ktp = Held(identitas.alamat_ktp, member.alamat_ktp);
            member.jenis_kelamin = Held(identitas.jenis_kelamin, member.jenis_kelamin);
            member.status_perkawinan = Held(identitas.status_perkawinan, member.status_perkawinan);
            member.tmp_lahir = Held(identitas.tmp_lahir, member.tmp_lahir);
            tglLahir = Held(identitas.tgl_lahir, tglLahir);
        }
        if (!TryDateDmy(tglLahir, out var birth))
        {
            return "Tanggal lahir tidak valid";
        }
        member.tgl_lahir = birth;
        if (!TryIntList(jenisPpks, out var jenisText) || !TryIntList(subJenisPpks, out var subJenisText))
        {
            return "Daftar jenis PPKS tidak valid";
        }
        member.list_jenis_ppks = jenisText;
        member.list_sub_jenis_ppks = subJenisText;
        if (!Parse.TryInt(disabilitas, out var idDisabilitas) || idDisabilitas < 0 || idDisabilitas > 13)
        {
            return "Jenis disabilitas tidak valid";
        }
        member.id_disabilitas = idDisabilitas;

        switch (category)
        {
            case "Anak":
                member.anak = detail;
                if (AgeOn(birth, DateTime.Today) >= AdultAge)
                {
                    return BukanAnakLagi;
                }
                break;
            case "Difabel":
                member.difabel = detail;
                break;
            case "Lansia":
                member.lansia = detail;
                break;
            case "TPPO-PMIB":
                member.tppo = detail;
                break;
        }
        NormalizeDetails(member);
        return null;
    }

    /// <summary>Stores the member's photo parts (filed under the hour of now) and keeps their names.</summary>
    static async Task SaveMemberPhotos(State state, IFormCollection form, PpksIndividu member, DateTime now)
    {
        member.tanggal_foto_individu = now;
        member.lokasi_foto_individu = (await state.Files.SavePartAsync(form, "foto_individu", Module, now))?.Name ?? "";
        member.isian["lokasi_foto_ktp"] = (await state.Files.SavePartAsync(form, "foto_ktp", Module, now))?.Name ?? "";
        if (member.anak != null)
        {
            foreach (var part in AnakPhotoParts)
            {
                member.anak["lokasi_" + part] = (await state.Files.SavePartAsync(form, part, Module, now))?.Name ?? "";
            }
        }
    }

    /// <summary>
    /// A new assessment with its head (savePpksAssessment and the category Utama saves): block H,
    /// block P and, for a category, its detail block. mode "update" (the re-survey of a prelist
    /// row declared not found) first drops the user's not-found record of that table and NIK. The
    /// user's prelist row of that table and NIK becomes 1.
    /// </summary>
    static async Task<IResult> SaveUtama(State state, User user, IFormCollection form, string? category, string? mode)
    {
        var fields = new Fields(form);
        mode ??= fields.Need("mode");
        var table = fields.Need("sikspadu_transaction_table");
        var caseIdText = fields.Need("sikspadu_transaction_id");
        var assessment = new PpksAssessment
        {
            deskripsi_assessment = fields.Need("deskripsi_assessment"),
            deskripsi_koordinasi = fields.Need("deskripsi_koordinasi"),
            deskripsi_intervensi = fields.Need("deskripsi_intervensi"),
            deskripsi_bantuan = fields.Need("deskripsi_bantuan"),
            latitude_tempat_tinggal = DoubleOrZero(fields.Need("latitude_tempat_tinggal")),
            longitude_tempat_tinggal = DoubleOrZero(fields.Need("longitude_tempat_tinggal")),
        };
        foreach (var key in HouseholdKeys)
        {
            assessment.isian[key] = fields.Need(key);
        }
        fields.CopyPresent(assessment.isian, "latitude_kk", "longitude_kk", "latitude_bantuan", "longitude_bantuan");
        var verdictText = fields.Need("pensurvey_menyatakan_miskin");
        var memberError = ReadMember(fields, category, (nik, flag) => IdentitasOf(state, user, table, nik, flag), out var head);
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!IsMode(mode))
        {
            return Api.Fail("Mode tidak dikenal: " + mode);
        }
        if (!Parse.TryInt(caseIdText, out var caseId))
        {
            return Api.Fail("sikspadu_transaction_id tidak valid");
        }
        if (!Parse.TryInt(verdictText, out var verdict) || verdict < -1 || verdict > 1)
        {
            return Api.Fail("pensurvey_menyatakan_miskin tidak valid");
        }
        lock (state.Sync)
        {
            var type = TypeOf(state, table);
            if (type == null)
            {
                return Api.Fail("Jenis assessment tidak dikenal: " + table);
            }
            if (CategoryError(type, category) is { } categoryError)
            {
                return Api.Fail(categoryError);
            }
            if (!IsAssignable(state, user, table, caseId))
            {
                return Api.Fail("Penugasan tidak ditemukan");
            }
        }
        if (memberError != null)
        {
            return Api.Fail(memberError);
        }

        var now = Now();
        assessment.lokasi_foto_tempat_tinggal = (await state.Files.SavePartAsync(form, "foto_tempat_tinggal", Module, now))?.Name ?? "";
        assessment.lokasi_foto_bantuan = (await state.Files.SavePartAsync(form, "foto_bantuan", Module, now))?.Name ?? "";
        assessment.isian["lokasi_foto_kk"] = (await state.Files.SavePartAsync(form, "foto_kk", Module, now))?.Name ?? "";
        await SaveMemberPhotos(state, form, head, now);

        assessment.ppks_assessment_id = Guid.NewGuid();
        assessment.nama_pemroses = user.UserName;
        assessment.tanggal_diproses = now;
        assessment.sikspadu_transaction_table = table;
        assessment.sikspadu_transaction_id = caseId;
        assessment.orang_terdata_pertama = head.nama;
        assessment.pensurvey_menyatakan_miskin = verdict;
        assessment.nik_target = head.nik;
        head.ppks_assessment_individu_id = Guid.NewGuid();
        head.dibuat_oleh = user.UserName;
        assessment.individu.Add(head);
        lock (state.Sync)
        {
            if (mode == "update")
            {
                state.PpksAssessments.RemoveAll(a => a.nama_pemroses == user.UserName && a.sikspadu_transaction_table == table
                    && a.nik_target == head.nik && a.pensurvey_menyatakan_miskin == 2 && a.individu.Count == 0);
            }
            state.PpksAssessments.Add(assessment);
            if (PrelistRowOf(state, user, table, head.nik) is { } row)
            {
                row.sudah_disurvey = 1;
            }
        }
        return Api.Ok("Data assessment berhasil disimpan", assessment.ppks_assessment_id);
    }

    /// <summary>
    /// A member added to the user's assessment ppks_assessment_id: block P and, for a category,
    /// its detail block. mode "update" replaces the member of the same NIK there, if any.
    /// </summary>
    static async Task<IResult> SaveTambahan(State state, User user, IFormCollection form, string? category, string? mode)
    {
        var fields = new Fields(form);
        mode ??= fields.Need("mode");
        var assessmentIdText = fields.Need("ppks_assessment_id");
        // A member is flagged only when the register found them.
        var memberError = ReadMember(fields, category, (nik, flag) => IdentitasOf(state, user, null, nik, flag), out var member);
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!IsMode(mode))
        {
            return Api.Fail("Mode tidak dikenal: " + mode);
        }
        if (!Guid.TryParse(assessmentIdText, out var assessmentId))
        {
            return Api.Fail("Data assessment tidak ditemukan");
        }
        lock (state.Sync)
        {
            var assessment = AssessmentOf(state, user, assessmentId);
            if (assessment == null)
            {
                return Api.Fail("Data assessment tidak ditemukan");
            }
            var type = TypeOf(state, assessment.sikspadu_transaction_table);
            if (type != null && CategoryError(type, category) is { } categoryError)
            {
                return Api.Fail(categoryError);
            }
        }
        if (memberError != null)
        {
            return Api.Fail(memberError);
        }

        var now = Now();
        await SaveMemberPhotos(state, form, member, now);
        member.ppks_assessment_individu_id = Guid.NewGuid();
        member.dibuat_oleh = user.UserName;
        lock (state.Sync)
        {
            var assessment = AssessmentOf(state, user, assessmentId);
            if (assessment == null)
            {
                return Api.Fail("Data assessment tidak ditemukan");
            }
            if (mode == "update")
            {
                assessment.individu.RemoveAll(i => i.nik == member.nik);
            }
            assessment.individu.Add(member);
        }
        return Api.Ok("Data anggota keluarga berhasil disimpan", member.ppks_assessment_individu_id);
    }

    /// <summary>
    /// A prelist person declared not found (2), dead (3) or refusing (4): sikspadu_transaction_table,
    /// sikspadu_transaction_id, nik, nama, flag_dtks, optional foto_tempat_tinggal with its
    /// coordinates. Records an assessment without members under that code and sets the user's
    /// prelist row to it; a dead NIK then answers 13 from ide.
    /// </summary>
    static async Task<IResult> SaveSpecial(State state, User user, IFormCollection form, int code)
    {
        var fields = new Fields(form);
        var table = fields.Need("sikspadu_transaction_table");
        var caseIdText = fields.Need("sikspadu_transaction_id");
        var nik = fields.Need("nik").Trim();
        var nama = fields.Need("nama").Trim();
        var flagDtks = fields.Need("flag_dtks");
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!Parse.TryInt(caseIdText, out var caseId))
        {
            return Api.Fail("sikspadu_transaction_id tidak valid");
        }
        lock (state.Sync)
        {
            if (TypeOf(state, table) == null || !IsAssignable(state, user, table, caseId))
            {
                return Api.Fail("Penugasan tidak ditemukan");
            }
            if (PrelistRowOf(state, user, table, nik) == null)
            {
                return Api.Fail("Data prelist tidak ditemukan");
            }
        }

        var now = Now();
        var photo = await state.Files.SavePartAsync(form, "foto_tempat_tinggal", Module, now);
        var assessment = new PpksAssessment
        {
            ppks_assessment_id = Guid.NewGuid(),
            nama_pemroses = user.UserName,
            tanggal_diproses = now,
            sikspadu_transaction_table = table,
            sikspadu_transaction_id = caseId,
            lokasi_foto_tempat_tinggal = photo?.Name ?? "",
            latitude_tempat_tinggal = DoubleOrZero(form.Field("latitude_tempat_tinggal")),
            longitude_tempat_tinggal = DoubleOrZero(form.Field("longitude_tempat_tinggal")),
            orang_terdata_pertama = nama,
            pensurvey_menyatakan_miskin = code,
            nik_target = nik,
        };
        assessment.isian["flag_dtks"] = flagDtks;
        lock (state.Sync)
        {
            state.PpksAssessments.Add(assessment);
            if (PrelistRowOf(state, user, table, nik) is { } row)
            {
                row.sudah_disurvey = code;
            }
            if (code == 3)
            {
                state.PpksDeadNiks.Add(nik);
            }
        }
        return Api.Ok("Data berhasil diupdate", assessment.ppks_assessment_id);
    }

    /// <summary>
    /// Aid for one of the user's "Beri bantuan" cases: sikspadu_transaction_table,
    /// sikspadu_transaction_id, ppks_assessment_id (the app sends Guid.Empty), transaction_detail_count
    /// N, latitude_bantuan, longitude_bantuan, and per item i &lt; N jenis_bantuan_i,
    /// volume_bantuan_i, satuan_bantuan_i, nilai_satuan_bantuan_i, nilai_total_bantuan_i and the
    /// files foto_nota_i, foto_bantuan_i. The items show under the given assessment, else the
    /// user's newest assessment of the same case (none: stored unlinked).
    /// </summary>
    static async Task<IResult> SaveBantuan(State state, User user, IFormCollection form)
    {
        var fields = new Fields(form);
        var table = fields.Need("sikspadu_transaction_table");
        var caseIdText = fields.Need("sikspadu_transaction_id");
        var assessmentIdText = fields.Need("ppks_assessment_id");
        var countText = fields.Need("transaction_detail_count");
        var latitude = DoubleOrNull(fields.Need("latitude_bantuan"));
        var longitude = DoubleOrNull(fields.Need("longitude_bantuan"));
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!Parse.TryInt(caseIdText, out var caseId))
        {
            return Api.Fail("sikspadu_transaction_id tidak valid");
        }
        if (!Parse.TryInt(countText, out var count) || count < 1)
        {
            return Api.Fail("Jumlah item bantuan tidak valid");
        }
        var items = new List<PpksBantuan>();
        for (var k = 0; k < count; k++)
        {
            var item = new PpksBantuan
            {
                jenis_bantuan = fields.Need("jenis_bantuan_" + k).Trim(),
                satuan_bantuan = fields.Need("satuan_bantuan_" + k),
            };
            var volume = fields.Need("volume_bantuan_" + k);
            var unitValue = fields.Need("nilai_satuan_bantuan_" + k);
            var total = fields.Need("nilai_total_bantuan_" + k);
            if (fields.MissingResult() is { } itemMissing)
            {
                return itemMissing;
            }
            if (item.jenis_bantuan == "" || !long.TryParse(volume, out var v) || !long.TryParse(unitValue, out var u) || !long.TryParse(total, out var t))
            {
                return Api.Fail("Data item bantuan ke-" + (k + 1) + " tidak valid");
            }
            item.volume_bantuan = v;
            item.nilai_satuan_bantuan = u;
            item.nilai_bantuan = t;
            items.Add(item);
        }
        Guid linked;
        lock (state.Sync)
        {
            if (!state.PpksCases.Any(c => c.user_name == user.UserName && c.tindak_lanjut == AidFollowUp
                    && c.sikspadu_transaction_table == table && c.sikspadu_transaction_id == caseId))
            {
                return Api.Fail("Penugasan pemberian bantuan tidak ditemukan");
            }
            linked = Guid.TryParse(assessmentIdText, out var given) && given != Guid.Empty && AssessmentOf(state, user, given) != null
                ? given
                : state.PpksAssessments
                    .Where(a => a.nama_pemroses == user.UserName && a.sikspadu_transaction_table == table && a.sikspadu_transaction_id == caseId)
                    .OrderByDescending(a => a.tanggal_diproses)
                    .Select(a => a.ppks_assessment_id)
                    .FirstOrDefault();
        }

        var now = Now();
        for (var k = 0; k < items.Count; k++)
        {
            var item = items[k];
            item.ppks_bantuan_id = Guid.NewGuid();
            item.ppks_assessment_id = linked;
            item.nama_pemroses = user.UserName;
            item.sikspadu_transaction_table = table;
            item.sikspadu_transaction_id = caseId;
            item.tanggal_foto_bantuan = now;
            item.latitude_foto_bantuan = latitude;
            item.longitude_foto_bantuan = longitude;
            item.lokasi_foto_nota = (await state.Files.SavePartAsync(form, "foto_nota_" + k, Module, now))?.Name ?? "";
            item.lokasi_foto_bantuan = (await state.Files.SavePartAsync(form, "foto_bantuan_" + k, Module, now))?.Name ?? "";
        }
        lock (state.Sync)
        {
            state.PpksBantuan.AddRange(items);
        }
        return Api.Ok("Data bantuan berhasil disimpan", items.Count);
    }

    /// <summary>
    /// The result of one of the user's cases: tindak_lanjut, sikspadu_transaction_table,
    /// sikspadu_transaction_id, ppks_assessment_id, latitude_penugasan, longitude_penugasan (may be
    /// ""), deskripsi_hasil_penugasan, optional file foto_hasil_penugasan.
    /// </summary>
    static async Task<IResult> SavePenugasan(State state, User user, IFormCollection form)
    {
        var fields = new Fields(form);
        var tindakLanjut = fields.Need("tindak_lanjut");
        var table = fields.Need("sikspadu_transaction_table");
        var caseIdText = fields.Need("sikspadu_transaction_id");
        var latitude = DoubleOrNull(fields.Need("latitude_penugasan"));
        var longitude = DoubleOrNull(fields.Need("longitude_penugasan"));
        var deskripsi = fields.Need("deskripsi_hasil_penugasan");
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!Parse.TryInt(caseIdText, out var caseId))
        {
            return Api.Fail("sikspadu_transaction_id tidak valid");
        }
        if (deskripsi.Trim() == "")
        {
            return Api.Fail("Deskripsi hasil penugasan tidak boleh kosong");
        }
        lock (state.Sync)
        {
            if (!state.PpksCases.Any(c => c.user_name == user.UserName && c.sikspadu_transaction_table == table && c.sikspadu_transaction_id == caseId))
            {
                return Api.Fail("Penugasan tidak ditemukan");
            }
        }
        var now = Now();
        var photo = await state.Files.SavePartAsync(form, "foto_hasil_penugasan", Module, now);
        var result = new PpksPenugasan
        {
            ppks_penugasan_id = Guid.NewGuid(),
            nama_pemroses = user.UserName,
            sikspadu_transaction_table = table,
            sikspadu_transaction_id = caseId,
            tindak_lanjut = tindakLanjut,
            deskripsi_hasil_penugasan = deskripsi,
            latitude_penugasan = latitude,
            longitude_penugasan = longitude,
            lokasi_foto_hasil_penugasan = photo?.Name ?? "",
            tanggal_diproses = now,
        };
        lock (state.Sync)
        {
            state.PpksPenugasan.Add(result);
        }
        return Api.Ok("Data penugasan berhasil disimpan", result.ppks_penugasan_id);
    }

    /// <summary>ppks_assessment_id, the three descriptions, nama_pengupdate (the token's user is used).</summary>
    static IResult UpdateDeskripsi(State state, User user, IFormCollection form)
    {
        var fields = new Fields(form);
        var idText = fields.Need("ppks_assessment_id");
        var assessmentText = fields.Need("deskripsi_assessment");
        var koordinasi = fields.Need("deskripsi_koordinasi");
        var intervensi = fields.Need("deskripsi_intervensi");
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        lock (state.Sync)
        {
            var assessment = Guid.TryParse(idText, out var id) ? AssessmentOf(state, user, id) : null;
            if (assessment == null)
            {
                return Api.Fail("Data assessment tidak ditemukan");
            }
            assessment.deskripsi_assessment = assessmentText;
            assessment.deskripsi_koordinasi = koordinasi;
            assessment.deskripsi_intervensi = intervensi;
            assessment.nama_pengupdate = user.UserName;
            assessment.tanggal_diupdate = Now();
        }
        return Api.Ok("Deskripsi assessment berhasil diupdate", true);
    }

    /// <summary>ppks_assessment_id, pensurvey_menyatakan_miskin 0 or 1 (not for the not-found / dead / refusing rows).</summary>
    static IResult UpdatePenilaian(State state, User user, IFormCollection form)
    {
        var fields = new Fields(form);
        var idText = fields.Need("ppks_assessment_id");
        var verdictText = fields.Need("pensurvey_menyatakan_miskin");
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        if (!Parse.TryInt(verdictText, out var verdict) || verdict is not (0 or 1))
        {
            return Api.Fail("pensurvey_menyatakan_miskin tidak valid");
        }
        lock (state.Sync)
        {
            var assessment = Guid.TryParse(idText, out var id) ? AssessmentOf(state, user, id) : null;
            if (assessment == null)
            {
                return Api.Fail("Data assessment tidak ditemukan");
            }
            if (assessment.pensurvey_menyatakan_miskin > 1)
            {
                return Api.Fail("Penilaian tidak dapat diubah untuk data ini");
            }
            assessment.pensurvey_menyatakan_miskin = verdict;
            assessment.nama_pengupdate = user.UserName;
            assessment.tanggal_diupdate = Now();
        }
        return Api.Ok("Penilaian assessment berhasil diupdate", true);
    }

    /// <summary>i (the member's id), alamat_sekarang, pekerjaan_sekarang.</summary>
    static IResult UpdateIndividu(State state, User user, IFormCollection form)
    {
        var fields = new Fields(form);
        var idText = fields.Need("i");
        var alamat = fields.Need("alamat_sekarang");
        var pekerjaan = fields.Need("pekerjaan_sekarang");
        if (fields.MissingResult() is { } missing)
        {
            return missing;
        }
        lock (state.Sync)
        {
            var member = Guid.TryParse(idText, out var id) ? MemberOf(state, user, id).Member : null;
            if (member == null)
            {
                return Api.Fail("Data individu tidak ditemukan");
            }
            member.alamat_sekarang = alamat;
            member.pekerjaan_sekarang = pekerjaan;
        }
        return Api.Ok("Data individu berhasil diupdate", true);
    }

    /// <summary>
    /// Deletes the user's assessment i with its aid; refused while it has members. The prelist row
    /// it had set goes back to 0, and a NIK it declared dead is no longer dead (unless the civil
    /// registry says so or another record does).
    /// </summary>
    static IResult Delete(State state, User user, string idText)
    {
        lock (state.Sync)
        {
            var assessment = Guid.TryParse(idText, out var id) ? AssessmentOf(state, user, id) : null;
            if (assessment == null)
            {
                return Api.Fail("Data assessment tidak ditemukan", false);
            }
            if (assessment.individu.Count > 0)
            {
                return Api.Fail("Data gagal dihapus, anggota keluarga masih terdata", false);
            }
            state.PpksAssessments.Remove(assessment);
            state.PpksBantuan.RemoveAll(b => b.ppks_assessment_id == assessment.ppks_assessment_id);
            var code = Math.Max(assessment.pensurvey_menyatakan_miskin, 1);
            if (PrelistRowOf(state, user, assessment.sikspadu_transaction_table, assessment.nik_target) is { } row && row.sudah_disurvey == code)
            {
                row.sudah_disurvey = 0;
            }
            if (code == 3 && !(state.PpksCapil.GetValueOrDefault(assessment.nik_target)?.meninggal ?? false)
                && !state.PpksAssessments.Any(a => a.pensurvey_menyatakan_miskin == 3 && a.nik_target == assessment.nik_target))
            {
                state.PpksDeadNiks.Remove(assessment.nik_target);
            }
        }
        return Api.Ok("Data berhasil dihapus", true);
    }

    /// <summary>Deletes the member i of one of the user's assessments; its NIK is free again.</summary>
    static IResult DeleteIndividu(State state, User user, string idText)
    {
        lock (state.Sync)
        {
            var (assessment, member) = Guid.TryParse(idText, out var id) ? MemberOf(state, user, id) : (null, null);
            if (assessment == null || member == null)
            {
                return Api.Fail("Data individu tidak ditemukan", false);
            }
            assessment.individu.Remove(member);
            return Api.Ok("Data individu " + member.nama + " berhasil dihapus", true);
        }
    }

    /// <summary>The member of that id in one of the user's assessments, with its assessment.</summary>
    static (PpksAssessment? Assessment, PpksIndividu? Member) MemberOf(State state, User user, Guid id)
    {
        foreach (var assessment in state.PpksAssessments.Where(a => a.nama_pemroses == user.UserName))
        {
            var member = assessment.individu.FirstOrDefault(i => i.ppks_assessment_individu_id == id);
            if (member != null)
            {
                return (assessment, member);
            }
        }
        return (null, null);
    }
}
