/*
 * Supplies lookup lists for the rest of the app, mostly id and label pairs, with some lists
 * holding labels only. Most methods build a fresh List from inline literals on every call, so a
 * caller can change what it gets without touching anyone else's copy. Four of those lists are also
 * built once into static fields that every caller shares. The async methods await PpksApiHandler
 * or GeoApiHandler and hand the result back; only the country list is sorted first. The
 * region-name helpers cut prefixes of one region id, so a single id yields a name for each prefix
 * length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace appglobal {
    /// <summary>
    /// Has only static members, so nothing here depends on instance state; with no access modifier
    /// the class is internal to its assembly. Each field below has the same name as its element
    /// type. Where a type is expected, such as after new or inside a generic argument, the name
    /// still resolves to the type. In an expression, a bare name refers to the field.
    /// </summary>
    class DataFeeder {
        /// <summary>
        /// Built once by its field initializer from get_m_jenis_ppks. Static initializers run in
        /// the order written, so these four fields are filled top to bottom before the first use of
        /// any static field of the class. Every caller reads the same List instance, so adding,
        /// removing or editing entries through this field changes it for all users. That differs
        /// from the fresh copy get_m_jenis_ppks returns on each call. The field is not readonly, so
        /// assigning a new list replaces it for everyone.
        /// </summary>
        public static List<m_jenis_ppks> m_jenis_ppks = get_m_jenis_ppks();
        /// <summary>
        /// Shared cached copy of get_m_sub_jenis_ppks. Every entry in it carries id_jenis_ppks 7,
        /// so filtering it by any other parent id gives an empty list.
        /// </summary>
        public static List<m_sub_jenis_ppks> m_sub_jenis_ppks = get_m_sub_jenis_ppks();
        /// <summary>
        /// Shared cached copy of get_m_kebutuhan_anak, holding 18 entries in two id ranges, 1 to 7
        /// and 101 to 111; see that method for how the ranges split by umur_kebutuhan_anak.
        /// </summary>
        public static List<m_kebutuhan_anak> m_kebutuhan_anak = get_m_kebutuhan_anak();
        /// <summary>
        /// Shared cached copy of get_m_kebutuhan_lansia with ids 1 to 8. These four initializers
        /// only call synchronous builders that create objects from literals and make no other
        /// calls. The API-backed lists are never cached here and are fetched again on each call.
        /// </summary>
        public static List<m_kebutuhan_lansia> m_kebutuhan_lansia = get_m_kebutuhan_lansia();

        /// <summary>
        /// Builds a new list of 89 entries on each call, with ids 1 to 89 and no gaps. Ids 2 to 88
        /// are in alphabetical order of pekerjaan_utama, with id 1 placed first and id 89 last, so
        /// list order matches id order. Sorting by label instead would move both ends into the
        /// middle: id 1 would follow ARSITEK and id 89 would follow KONSULTAN.
        /// </summary>
        public static List<master_pekerjaan_utama> get_master_pekerjaan_utama() {
            // Labels are upper case here, as in get_m_status_perkawinan and get_skala_bencana but
            // unlike most other lists, so a case-sensitive comparison against typed input has to
            // match that casing.
            return new List<master_pekerjaan_utama>() {
                new master_pekerjaan_utama() { id_pekerjaan_utama=1,pekerjaan_utama="BELUM/TIDAK BEKERJA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=2,pekerjaan_utama="AKUNTAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=3,pekerjaan_utama="ANGGOTA BPK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=4,pekerjaan_utama="ANGGOTA DPD"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=5,pekerjaan_utama="ANGGOTA DPRD KABUPATEN/KOTA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=6,pekerjaan_utama="ANGGOTA DPRD PROVINSI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=7,pekerjaan_utama="ANGGOTA DPR-RI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=8,pekerjaan_utama="ANGGOTA KABINET/KEMENTERIAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=9,pekerjaan_utama="ANGGOTA MAHKAMAH KONSTITUSI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=10,pekerjaan_utama="APOTEKER"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=11,pekerjaan_utama="ARSITEK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=12,pekerjaan_utama="BIARAWAN/BIARAWATI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=13,pekerjaan_utama="BIDAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=14,pekerjaan_utama="BUPATI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=15,pekerjaan_utama="BURUH HARIAN LEPAS"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=16,pekerjaan_utama="BURUH NELAYAN/PERIKANAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=17,pekerjaan_utama="BURUH PETERNAKAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=18,pekerjaan_utama="BURUH TANI/PERKEBUNAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=19,pekerjaan_utama="DOKTER"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=20,pekerjaan_utama="DOSEN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=21,pekerjaan_utama="DUTA BESAR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=22,pekerjaan_utama="GUBERNUR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=23,pekerjaan_utama="GURU"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=24,pekerjaan_utama="IMAM MASJID"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=25,pekerjaan_utama="INDUSTRI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=26,pekerjaan_utama="JURU MASAK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=27,pekerjaan_utama="KARYAWAN BUMD"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=28,pekerjaan_utama="KARYAWAN BUMN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=29,pekerjaan_utama="KARYAWAN HONORER"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=30,pekerjaan_utama="KARYAWAN SWASTA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=31,pekerjaan_utama="KEPALA DESA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=32,pekerjaan_utama="KEPOLISIAN RI (POLRI)"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=33,pekerjaan_utama="KONSTRUKSI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=34,pekerjaan_utama="KONSULTAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=35,pekerjaan_utama="MEKANIK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=36,pekerjaan_utama="MENGURUS RUMAH TANGGA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=37,pekerjaan_utama="NELAYAN/PERIKANAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=38,pekerjaan_utama="NOTARIS"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=39,pekerjaan_utama="PARAJI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=40,pekerjaan_utama="PARANORMAL"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=41,pekerjaan_utama="PASTOR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=42,pekerjaan_utama="PEDAGANG"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=43,pekerjaan_utama="PEGAWAI NEGERI SIPIL (PNS)"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=44,pekerjaan_utama="PELAJAR/MAHASISWA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=45,pekerjaan_utama="PELAUT"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=46,pekerjaan_utama="PEMBANTU RUMAH TANGGA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=47,pekerjaan_utama="PENATA BUSANA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=48,pekerjaan_utama="PENATA RAMBUT"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=49,pekerjaan_utama="PENATA RIAS"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=50,pekerjaan_utama="PENDETA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=51,pekerjaan_utama="PENELITI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=52,pekerjaan_utama="PENGACARA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=53,pekerjaan_utama="PENSIUNAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=54,pekerjaan_utama="PENTERJEMAH"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=55,pekerjaan_utama="PENYIAR RADIO"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=56,pekerjaan_utama="PENYIAR TELEVISI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=57,pekerjaan_utama="PERANCANG BUSANA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=58,pekerjaan_utama="PERANGKAT DESA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=59,pekerjaan_utama="PERAWAT"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=60,pekerjaan_utama="PERDAGANGAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=61,pekerjaan_utama="PETANI/PEKEBUN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=62,pekerjaan_utama="PETERNAK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=63,pekerjaan_utama="PIALANG"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=64,pekerjaan_utama="PILOT"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=65,pekerjaan_utama="PRESIDEN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=66,pekerjaan_utama="PROMOTOR ACARA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=67,pekerjaan_utama="PSIKIATER/PSIKOLOG"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=68,pekerjaan_utama="SENIMAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=69,pekerjaan_utama="SOPIR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=70,pekerjaan_utama="TABIB"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=71,pekerjaan_utama="TENTARA NASIONAL INDONESIA (TNI)"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=72,pekerjaan_utama="TRANSPORTASI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=73,pekerjaan_utama="TUKANG BATU"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=74,pekerjaan_utama="TUKANG CUKUR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=75,pekerjaan_utama="TUKANG GIGI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=76,pekerjaan_utama="TUKANG JAHIT"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=77,pekerjaan_utama="TUKANG KAYU"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=78,pekerjaan_utama="TUKANG LAS/PANDAI BESI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=79,pekerjaan_utama="TUKANG LISTRIK"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=80,pekerjaan_utama="TUKANG SOL SEPATU"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=81,pekerjaan_utama="USTADZ/MUBALIGH"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=82,pekerjaan_utama="WAKIL BUPATI"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=83,pekerjaan_utama="WAKIL GUBERNUR"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=84,pekerjaan_utama="WAKIL PRESIDEN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=85,pekerjaan_utama="WAKIL WALIKOTA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=86,pekerjaan_utama="WALIKOTA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=87,pekerjaan_utama="WARTAWAN"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=88,pekerjaan_utama="WIRASWASTA"},
                new master_pekerjaan_utama() { id_pekerjaan_utama=89,pekerjaan_utama="LAINNYA"},
            };
        }
        
        /// <summary>
        /// Builds the 11 master_kuesioner items, ids 1 to 11, each with an aspek, an indikator, a
        /// question, a note and a miskin_jika value. Items sharing an aspek are not all adjacent:
        /// Papan / Tempat Tinggal covers ids 1, 2 and 8 to 11, so grouping must collect by value
        /// rather than rely on runs. Ids 3 and 4 share both aspek and indikator. The notes of ids 8
        /// to 11 end with the same sentence.
        /// </summary>
        public static List<master_kuesioner> get_master_kuesioner() {
            // miskin_jika is "Ya" or "Tidak" for every item except id 2, where it is the empty
            // string. An equality test of either answer against it is therefore false for id 2.
            // The notes use \n as a line separator and contain curly quotation marks, so a display
            // has to honour newlines and the text must stay in a Unicode-capable encoding.
            return new List<master_kuesioner>() {
                new master_kuesioner() { master_kuesioner_id=1,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Tempat berteduh / tinggal sehari-hari",
                    pertanyaan_kuesioner="Apakah target survey mempunyai tempat untuk berteduh tetap sehari-hari?",
                    keterangan_kuesioner="Pertanyaan ini bertujuan untuk mencari tahu apakah dalam kesehariannya responden memiliki tempat berteduh atau berstatus “homeless” (gelandangan, tinggal di jalanan, tinggal tak menetap di tempat-tempat publik seperti masjid/bangunan kosong/taman umum).\nPertanyaan ini bukan bertujuan untuk mengetahui kepemilikan tempat tinggal (apakah milik pribadi/sewa)",
                    miskin_jika="Tidak"},
                new master_kuesioner() { master_kuesioner_id=2,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Tempat berteduh / tinggal sehari-hari",
                    pertanyaan_kuesioner="Apakah target survey tinggal di rumah tangga bersama anggota keluarga lainnya?",
                    keterangan_kuesioner="Ya jika pendataan dilakukan terhadap individu yang tinggal bersama dalam suatu rumah tangga.\nTidak jika pendataan dilakukan terhadap individu yang tidak tinggal di rumah tangga (misalnya= individu yang hidup sendiri, individu yang tinggal di panti atau lembaga kesejahteraan sosial).",
                    miskin_jika=""},
                new master_kuesioner() { master_kuesioner_id=3,
                    aspek_kuesioner ="Pekerjaan",
                    indikator_kuesioner="Status Bekerja",
                    pertanyaan_kuesioner="Selama seminggu terakhir, Apakah Kepala Rumah Tangga (KRT) target survey melakukan kegiatan bekerja yang menghasilkan uang?",
                    keterangan_kuesioner="Kepala Rumah Tangga adalah salah seorang dari anggota rumah tangga yang bertanggung jawab atas kebutuhan sehari-hari rumah tangga.\nPada kasus tertentu, misalnya beberapa anak sekolah mengontrak/menyewa rumah bersama-sama, maka KRT adalah seseorang yang ditunjuk di antara anak sekolah tersebut sebagai KRT.\nKRT bisa berjenis kelamin laki-laki maupun perempuan.\nKegiatan bekerja yang dimaksud di sini adalah kegiatan yang menghasilkan upah bagi pekerjanya.\nPilih “Ya” jika responden bekerja selama seminggu terakhir dan menghasilkan upah.",
                    miskin_jika="Tidak"},
                new master_kuesioner() { master_kuesioner_id=4,
                    aspek_kuesioner ="Pekerjaan",
                    indikator_kuesioner="Status Bekerja",
                    pertanyaan_kuesioner="Selama seminggu terakhir, Apakah target survey melakukan kegiatan bekerja yang menghasilkan uang?",
                    keterangan_kuesioner="Kegiatan bekerja yang dimaksud di sini adalah kegiatan yang menghasilkan upah bagi pekerjanya.\nPilih “Ya” jika responden bekerja selama seminggu terakhir dan menghasilkan upah.",
                    miskin_jika="Tidak"},
                new master_kuesioner() { master_kuesioner_id=5,
                    aspek_kuesioner ="Pangan",
                    indikator_kuesioner="Kekhawatiran pemenuhan kebutuhan pangan",
                    pertanyaan_kuesioner="Dalam setahun terakhir, apakah target survey pernah khawatir tidak memiliki makanan untuk disantap?",
                    keterangan_kuesioner="Pertanyaan ini bertujuan untuk mengetahui apakah responden pernah merasa khawatir atas pemenuhan kebutuhan dasarnya.\nPilih “Ya” jika responden pernah menjawab pernah khawatir.",
                    miskin_jika="Ya"},
                new master_kuesioner() { master_kuesioner_id=6,
                    aspek_kuesioner ="Pangan",
                    indikator_kuesioner="Pengeluaran pangan lebih dari 50% dari total pengeluaran",
                    pertanyaan_kuesioner="Dalam seminggu terakhir, apakah sebagian besar pengeluaran target survey digunakan untuk membeli makanan (lebih dari 50% dari total pengeluaran)?",
                    keterangan_kuesioner="Pertanyaan ini bertujuan untuk mengetahui apakah kebutuhan dasar berupa makanan menjadi proporsi terbesar kebutuhan dasar responden.\nPilih “Ya” jika lebih dari 50% dari total pengeluaran adalah untuk membeli makanan.",
                    miskin_jika="Ya"},
                new master_kuesioner() { master_kuesioner_id=7,
                    aspek_kuesioner ="Sandang",
                    indikator_kuesioner="Pengeluaran untuk pakaian",
                    pertanyaan_kuesioner="Dalam setahun terakhir, apakah target survey pernah membeli pakaian untuk diri sendiri atau anggota keluarga lain?",
                    keterangan_kuesioner="Pertanyaan ini bertujuan untuk mengetahui apakah responden memiliki kemampuan memenuhi kebutuhan sandangnya.\nPilih “Tidak”, jika responden tidak pernah membeli pakaian dalam setahun terakhir.",
                    miskin_jika="Tidak"},
                new master_kuesioner() { master_kuesioner_id=8,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Sebagian besar lantai tempat tinggal terbuat dari tanah",
                    pertanyaan_kuesioner="Apakah sebagian besar lantai tempat tinggal terbuat dari tanah?",
                    keterangan_kuesioner="Pilih “Ya” jika sebagian besar lantai terbuat dari tanah\nPertanyaan ini tidak berlaku bagi responden yang tidak memiliki tempat berteduh tetap sehari-hari.",
                    miskin_jika="Ya"},
                new master_kuesioner() { master_kuesioner_id=9,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Sebagian besar dinding terbuat dari bambu, kawat, atau kayu",
                    pertanyaan_kuesioner="Apakah sebagian besar dinding tempat tinggal terbuat dari bambu, kawat, atau kayu?",
                    keterangan_kuesioner="Pilih “Ya” jika sebagian besar dinding terbuat dari bambu, kawat, atau kayu.\nPertanyaan ini tidak berlaku bagi responden yang tidak memiliki tempat berteduh tetap sehari-hari.",
                    miskin_jika="Ya"},
                new master_kuesioner() { master_kuesioner_id=10,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Kepemilikan fasilitas buang air kecil atau air besar",
                    pertanyaan_kuesioner="Apakah di rumah ini terdapat tempat untuk membuang air kecil atau air besar?",
                    keterangan_kuesioner="Pilih “Tidak” jika tidak ada fasilitas untuk membuang air kecil atau air besar.\nPertanyaan ini tidak berlaku bagi responden yang tidak memiliki tempat berteduh tetap sehari-hari.",
                    miskin_jika="Tidak"},
                new master_kuesioner() { master_kuesioner_id=11,
                    aspek_kuesioner ="Papan / Tempat Tinggal",
                    indikator_kuesioner="Sumber penerangan dari listrik dari Perusahaan Listrik Negara (PLN) 450 watt atau bukan listrik ",
                    pertanyaan_kuesioner="Apakah sumber penerangan rumah tangga ini dari listrik 450 watt dari Perusahaan Listrik Negara (PLN) ataupun bukan listrik?",
                    keterangan_kuesioner="Pilih “Ya” jika sumber penerangan dari listrik 450 watt dari PLN atau sumber penerangan lain bukan listrik misalnya petromaks, lampu minyak dan semacamnya tetapi tidak termasuk generator.\nPertanyaan ini tidak berlaku bagi responden yang tidak memiliki tempat berteduh tetap sehari-hari.",
                    miskin_jika="Ya"}
            };
        }
        /// <summary>
        /// Builds four skala_bencana entries listed from id 4 down to id 1, so list order is
        /// descending by id. A consumer showing them as returned gets PROPINSI first and
        /// KELURAHAN/DESA last; one that sorts by id reverses that order.
        /// </summary>
        public static List<skala_bencana> get_skala_bencana() {
            return new List<skala_bencana>() {
                new skala_bencana() { id_skala_bencana = 4, nama_skala_bencana = "PROPINSI" },
                new skala_bencana() { id_skala_bencana = 3, nama_skala_bencana = "KABUPATEN/KOTA" },
                new skala_bencana() { id_skala_bencana = 2, nama_skala_bencana = "KECAMATAN" },
                new skala_bencana() { id_skala_bencana = 1, nama_skala_bencana = "KELURAHAN/DESA" },
             };
        }
        /// <summary>
        /// Builds the 14 m_logistik items with ids 1 to 14. The leading zeros in literals such as
        /// 08 and 09 do not make them octal, because C# integer literals are decimal. So 08 is
        /// simply 8, and the ids run without gaps.
        /// </summary>
        public static List<m_logistik> get_m_logistik() {
            return new List<m_logistik>() {
                new m_logistik() { m_logistik_id = 01,nama_logistik = "Makanan Siap Saji Rendang Daging"},
                new m_logistik() { m_logistik_id = 02,nama_logistik = "Makanan Siap Saji Ayam Balado"},
                new m_logistik() { m_logistik_id = 03,nama_logistik = "Makanan Siap Saji Gulai Ikan"},
                new m_logistik() { m_logistik_id = 04,nama_logistik = "Makanan Siap Saji Ayam Asam Manis"},
                new m_logistik() { m_logistik_id = 05,nama_logistik = "Makanan Siap Saji Gudeg"},
                new m_logistik() { m_logistik_id = 06,nama_logistik = "Makanan Anak"},
                new m_logistik() { m_logistik_id = 07,nama_logistik = "Family Kit"},
                new m_logistik() { m_logistik_id = 08,nama_logistik = "Kids Ware"},
                new m_logistik() { m_logistik_id = 09,nama_logistik = "Food Ware"},
                new m_logistik() { m_logistik_id = 10,nama_logistik = "Peralatan Dapur Keluarga"},
                new m_logistik() { m_logistik_id = 11,nama_logistik = "Matras Merah"},
                new m_logistik() { m_logistik_id = 12,nama_logistik = "Tenda Gulung Merah"},
                new m_logistik() { m_logistik_id = 13,nama_logistik = "Kasur Merah"},
                new m_logistik() { m_logistik_id = 14,nama_logistik = "Paket Sandang"}
            };
        }

        /// <summary>
        /// Builds 24 entries whose ids are neither contiguous nor in list order: 24 comes first, 27
        /// sits after 7, and ids 3, 5 and 6 do not occur. Find an entry by id_jenis_ppks, not by
        /// position; for example, index 0 holds id 24 and index 3 holds id 4. The shared field
        /// m_jenis_ppks caches this same content.
        /// </summary>
        public static List<m_jenis_ppks> get_m_jenis_ppks() {
            // Id 7 in this list is the only parent that get_m_sub_jenis_ppks refers to, so it is
            // the only entry here with sub-entries in this data.
            return new List<m_jenis_ppks>() {
                new m_jenis_ppks() { id_jenis_ppks = 24, nama_jenis_ppks = "Fakir Miskin"},
                new m_jenis_ppks() { id_jenis_ppks = 01, nama_jenis_ppks = "Anak Balita Telantar"},
                new m_jenis_ppks() { id_jenis_ppks = 02, nama_jenis_ppks = "Anak Telantar"},
                new m_jenis_ppks() { id_jenis_ppks = 04, nama_jenis_ppks = "Anak Jalanan"},
                new m_jenis_ppks() { id_jenis_ppks = 07, nama_jenis_ppks = "Anak yang Memerlukan Perlindungan Khusus"},
                new m_jenis_ppks() { id_jenis_ppks = 27, nama_jenis_ppks = "Anak yang Memerlukan Pengembangan Fungsi Sosial"},
                new m_jenis_ppks() { id_jenis_ppks = 08, nama_jenis_ppks = "Lanjut Usia Telantar"},
                new m_jenis_ppks() { id_jenis_ppks = 09, nama_jenis_ppks = "Penyandang Disabilitas"},
                new m_jenis_ppks() { id_jenis_ppks = 10, nama_jenis_ppks = "Tuna Susila"},
                new m_jenis_ppks() { id_jenis_ppks = 11, nama_jenis_ppks = "Gelandangan"},
                new m_jenis_ppks() { id_jenis_ppks = 12, nama_jenis_ppks = "Pengemis"},
                new m_jenis_ppks() { id_jenis_ppks = 13, nama_jenis_ppks = "Pemulung"},
                new m_jenis_ppks() { id_jenis_ppks = 14, nama_jenis_ppks = "Kelompok Minoritas"},
                new m_jenis_ppks() { id_jenis_ppks = 15, nama_jenis_ppks = "Bekas Warga Lapas"},
                new m_jenis_ppks() { id_jenis_ppks = 16, nama_jenis_ppks = "ODHA"},
                new m_jenis_ppks() { id_jenis_ppks = 17, nama_jenis_ppks = "Korban NAPZA"},
                new m_jenis_ppks() { id_jenis_ppks = 18, nama_jenis_ppks = "Korban Trafficking"},
                new m_jenis_ppks() { id_jenis_ppks = 19, nama_jenis_ppks = "Korban Tindak Kekerasan"},
                new m_jenis_ppks() { id_jenis_ppks = 20, nama_jenis_ppks = "Pekerja Migran Bermasalah"},
                new m_jenis_ppks() { id_jenis_ppks = 21, nama_jenis_ppks = "Korban Bencana Alam"},
                new m_jenis_ppks() { id_jenis_ppks = 22, nama_jenis_ppks = "Korban Bencana Sosial"},
                new m_jenis_ppks() { id_jenis_ppks = 23, nama_jenis_ppks = "Perempuan Rawan Sosial Ekonomi"},
                new m_jenis_ppks() { id_jenis_ppks = 25, nama_jenis_ppks = "Keluarga Bermasalah Sosial Psikologis"},
                new m_jenis_ppks() { id_jenis_ppks = 26, nama_jenis_ppks = "Komunitas Adat Terpencil"}
            };
        }
        /// <summary>
        /// Builds 16 sub-entries that all sit under id_jenis_ppks 7. Their id_sub_jenis_ppks values
        /// cover 1 to 16 once each, but 13 is listed first, so list order is not id order and
        /// lookups should go by id. A lookup on id_sub_jenis_ppks alone finds a unique entry only
        /// because every entry shares one parent.
        /// </summary>
        public static List<m_sub_jenis_ppks> get_m_sub_jenis_ppks() {
            return new List<m_sub_jenis_ppks>() {
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 13, nama_sub_jenis_ppks = "Anak penyandang disabilitas"},
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 1, nama_sub_jenis_ppks = "Anak dalam situasi darurat"},
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 2, nama_sub_jenis_ppks = "Anak yang berhadapan dengan hukum"},
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 3, nama_sub_jenis_ppks = "Anak dari kelompok minoritas dan terisolasi"},
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 4, nama_sub_jenis_ppks = "Anak yang di eksploitasi secara ekonomi " },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 5, nama_sub_jenis_ppks = "Anak yang di eksploitasi secara seksual" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 6, nama_sub_jenis_ppks = "Anak yang menjadi korban penyalahgunaan NARKOBA" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 7, nama_sub_jenis_ppks = "Anak yang menjadi korban pornografi" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 8, nama_sub_jenis_ppks = "Anak dengan HIV/AIDS" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 9, nama_sub_jenis_ppks = "Anak korban penculikan, penjualan, dan/atau perdagangan" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 10, nama_sub_jenis_ppks = "Anak korban kekerasan fisik dan/atau psikis" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 11, nama_sub_jenis_ppks = "Anak korban kejahatan seksual" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 12, nama_sub_jenis_ppks = "Anak korban jaringan terorisme" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 14, nama_sub_jenis_ppks = "Anak korban perlakukan salah dan penelantaran" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 15, nama_sub_jenis_ppks = "Anak dengan perilaku sosial menyimpang" },
                new m_sub_jenis_ppks() { id_jenis_ppks = 7, id_sub_jenis_ppks = 16, nama_sub_jenis_ppks = "Anak yang menjadi korban stigmatisasi dan pelabelan terkait kondisi orang tuanya" },
                };
        }
        /// <summary>
        /// Builds the two jenis_kelamin entries, ids 1 and 2. There is no entry for 0, so an int id
        /// left at its default of 0 matches nothing here.
        /// </summary>
        public static List<m_jenis_kelamin> get_m_jenis_kelamin() {
            return new List<m_jenis_kelamin>() {
                new m_jenis_kelamin() { id_jenis_kelamin = 1, jenis_kelamin = "Laki-Laki"},
                new m_jenis_kelamin() { id_jenis_kelamin = 2, jenis_kelamin = "Perempuan"}
            };
        }

        /// <summary>
        /// Builds four status_perkawinan entries with ids 1 to 4 in order. As with jenis_kelamin,
        /// an id of 0 matches none of them.
        /// </summary>
        public static List<m_status_perkawinan> get_m_status_perkawinan() {
            return new List<m_status_perkawinan>() {
                new m_status_perkawinan() { id_status_perkawinan = 1, status_perkawinan = "BELUM KAWIN"},
                new m_status_perkawinan() { id_status_perkawinan = 2, status_perkawinan = "KAWIN"},
                new m_status_perkawinan() { id_status_perkawinan = 3, status_perkawinan = "CERAI HIDUP"},
                new m_status_perkawinan() { id_status_perkawinan = 4, status_perkawinan = "CERAI MATI"}
            };
        }

        /// <summary>
        /// Unlike most lists here, ids start at 0, and id 0 is the Non Disabilitas entry. An int id
        /// left at its default of 0 therefore reads as that real choice rather than as unset. Ids 1
        /// to 13 follow in order. Some labels combine earlier ones, but the ids are separate
        /// choices, not bit flags: Rungu is 3 and Wicara is 4, yet Rungu &amp; Wicara is 5, while 3
        /// | 4 is 7.
        /// </summary>
        public static List<m_jenis_disabilitas> get_m_jenis_disabilitas() {
            return new List<m_jenis_disabilitas>() {
                new m_jenis_disabilitas() { id_disabilitas = 0, jenis_disabilitas = "Non Disabilitas"},
                new m_jenis_disabilitas() { id_disabilitas = 1, jenis_disabilitas = "Disabilitas Fisik"},
                new m_jenis_disabilitas() { id_disabilitas = 2, jenis_disabilitas = "Disabilitas Netra"},
                new m_jenis_disabilitas() { id_disabilitas = 3, jenis_disabilitas = "Disabilitas Rungu"},
                new m_jenis_disabilitas() { id_disabilitas = 4, jenis_disabilitas = "Disabilitas Wicara"},
                new m_jenis_disabilitas() { id_disabilitas = 5, jenis_disabilitas = "Disabilitas Rungu & Wicara"},
                new m_jenis_disabilitas() { id_disabilitas = 6, jenis_disabilitas = "Disabilitas Netra & Fisik"},
                new m_jenis_disabilitas() { id_disabilitas = 7, jenis_disabilitas = "Disabilitas Netra, Rungu & Wicara"},
                new m_jenis_disabilitas() { id_disabilitas = 8, jenis_disabilitas = "Disabilitas Rungu, Wicara & Fisik"},
                new m_jenis_disabilitas() { id_disabilitas = 9, jenis_disabilitas = "Disabiltas Rungu, Wicara, Netra & Fisik"},
                new m_jenis_disabilitas() { id_disabilitas = 10, jenis_disabilitas = "Disabilitas Intelektual"},
                new m_jenis_disabilitas() { id_disabilitas = 11, jenis_disabilitas = "Disabilitas Mental (OMK dan ODK)"},
                new m_jenis_disabilitas() { id_disabilitas = 12, jenis_disabilitas = "Disabilitas Ganda/Multi"},
                new m_jenis_disabilitas() { id_disabilitas = 13, jenis_disabilitas = "Disabilitas Berat"}
            };
        }

        public static async Task<List<m_jenjang_pendidikan>> get_m_jenjang_pendidikan() {
            return await PpksApiHandler.GetListJenjangPendidikan();
        }

        public static async Task<List<m_kategori_lokasi_han>> get_m_kategori_lokasi_han() {
            return await PpksApiHandler.GetListLokasiHan();
        }

        /// <summary>
        /// Builds five status_orang_tua entries with ids 1 to 5 in order. Id 4's label joins the
        /// labels of ids 2 and 3, but it is its own choice: its id is not derived from theirs by
        /// sum or bitwise or.
        /// </summary>
        public static List<m_status_orang_tua> get_m_status_orang_tua() {
            return new List<m_status_orang_tua>() {
                new m_status_orang_tua() { id_status_orang_tua = 1, status_orang_tua = "Orang tua lengkap"},
                new m_status_orang_tua() { id_status_orang_tua = 2, status_orang_tua = "Yatim"},
                new m_status_orang_tua() { id_status_orang_tua = 3, status_orang_tua = "Piatu"},
                new m_status_orang_tua() { id_status_orang_tua = 4, status_orang_tua = "Yatim Piatu"},
                new m_status_orang_tua() { id_status_orang_tua = 5, status_orang_tua = "Tidak diketahui keberadaannya"}
            };
        }

        // Anak: Kepemilikan akta kelahiran
        public static List<m_kepemilikan_akta> get_m_kepemilikan_akta() {
            // Two entries, ids 1 and 2. The trailing comma after the last initializer is legal C#
            // and adds no element, so the count stays 2.
            return new List<m_kepemilikan_akta>() {
                new m_kepemilikan_akta() { id_kepemilikan_akta = 1, kepemilikan_akta = "Memiliki Akta Kelahiran"},
                new m_kepemilikan_akta() { id_kepemilikan_akta = 2, kepemilikan_akta = "Tidak Memiliki Akta Kelahiran"},
            };
        }

        // Anak: Bantuan Pemerintah yang pernah diterima
        public static List<m_bantuan_pernah_diterima> get_m_bantuan_pernah_diterima() {
            // Eight entries with ids 1 to 8 in list order. The list marks no entry as exclusive of
            // the others, so any rule about which ones may be picked together has to live with the
            // caller.
            return new List<m_bantuan_pernah_diterima>() {
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 1, bantuan_pernah_diterima = "PKH"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 2, bantuan_pernah_diterima = "BPNT/PROGRAM SEMBAKO"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 3, bantuan_pernah_diterima = "ATENSI"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 4, bantuan_pernah_diterima = "Kartu Indonesia Pintar (KIP)"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 5, bantuan_pernah_diterima = "Kartu Indonesia Sehat (KIS)"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 6, bantuan_pernah_diterima = "RUTILAHU (Rumah Tinggal Layak Huni)"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 7, bantuan_pernah_diterima = "Bantuan pemerintah lainnya"},
                new m_bantuan_pernah_diterima() { id_bantuan_pernah_diterima = 8, bantuan_pernah_diterima = "Belum pernah mendapatkan bantuan"}
            };
        }

        // Anak: tempat tinggal anak
        public static List<m_tempat_tinggal_anak> get_m_tempat_tinggal_anak() {
            // Three entries, ids 1 to 3. This list and get_m_keberadaan_anak are separate id
            // spaces: id 3 here and id 3 there name different entries, so a stored id only has
            // meaning together with the list it came from.
            return new List<m_tempat_tinggal_anak>() {
                new m_tempat_tinggal_anak() { id_tempat_tinggal_anak = 1, tempat_tinggal_anak = "Bersama keluarga"},
                new m_tempat_tinggal_anak() { id_tempat_tinggal_anak = 2, tempat_tinggal_anak = "Tidak bersama keluarga"},
                new m_tempat_tinggal_anak() { id_tempat_tinggal_anak = 3, tempat_tinggal_anak = "Di dalam lembaga"},
            };
        }

        // Anak: keberadaan anak
        public static List<m_keberadaan_anak> get_m_keberadaan_anak() {
            // Five entries, ids 1 to 5 in order. Id 5 here and id 3 in get_m_tempat_tinggal_anak
            // both carry a lembaga label, so mapping between the two lists has to go by label, not
            // by id.
            return new List<m_keberadaan_anak>() {
                new m_keberadaan_anak() { id_keberadaan_anak = 1, keberadaan_anak = "Dalam keluarga"},
                new m_keberadaan_anak() { id_keberadaan_anak = 2, keberadaan_anak = "Dalam keluarga besar"},
                new m_keberadaan_anak() { id_keberadaan_anak = 3, keberadaan_anak = "Dalam keluarga asuh/wali"},
                new m_keberadaan_anak() { id_keberadaan_anak = 4, keberadaan_anak = "Tunggal"},
                new m_keberadaan_anak() { id_keberadaan_anak = 5, keberadaan_anak = "Dalam lembaga"},
            };
        }

        // Anak: Dapat Layanan Lembaga
        public static async Task<List<lembaga_simple>> get_list_lksa() {
            // Fetches the lembaga_simple list from PpksApiHandler.GetMLksa on every call, with no
            // caching or ordering. If the awaited task faults, its exception is rethrown here to
            // the caller.
            return await PpksApiHandler.GetMLksa();
        }

        // Yes No
        public static List<m_mendapatkan_layanan_lembaga> get_m_mendapatkan_layanan_lembaga() {
            // The two entries carry only the text "Ya" or "Tidak" and no id, so a chosen value is
            // the label itself. Changing a label's spelling or case stops it matching values that
            // hold the old text.
            return new List<m_mendapatkan_layanan_lembaga>() {
                new m_mendapatkan_layanan_lembaga(){mendapatkan_layanan_lembaga = "Ya"},
                new m_mendapatkan_layanan_lembaga(){mendapatkan_layanan_lembaga = "Tidak"}
            };
        }

        // Kebutuhan Anak
        public static List<m_kebutuhan_anak> get_m_kebutuhan_anak() {
            // Builds 18 entries in two groups told apart by umur_kebutuhan_anak: ids 1 to 7 with
            // "0-1 tahun" and ids 101 to 111 with ">1 tahun". Ids 8 to 100 are unused, so the
            // first group can grow, for example an eighth entry taking id 8, without colliding
            // with the second. Filtering by group can use the umur text or, equivalently today,
            // whether the id is below 100. The shared field m_kebutuhan_anak caches this content.
            return new List<m_kebutuhan_anak>() {
            new m_kebutuhan_anak(){id_kebutuhan_anak = 1,umur_kebutuhan_anak = "0-1 tahun", kebutuhan_anak = "Bubur Bayi"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 2, umur_kebutuhan_anak = "0-1 tahun",kebutuhan_anak = "Biskuit Bayi"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 3,umur_kebutuhan_anak = "0-1 tahun", kebutuhan_anak = "Susu Bayi"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 4,umur_kebutuhan_anak = "0-1 tahun", kebutuhan_anak = "Pakaian Bayi"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 5, umur_kebutuhan_anak = "0-1 tahun",kebutuhan_anak = "Popok Bayi/Diapers"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 6, umur_kebutuhan_anak = "0-1 tahun",kebutuhan_anak = "Selimut Bayi"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 7, umur_kebutuhan_anak = "0-1 tahun",kebutuhan_anak = "Perlengkapan Bayi (handuk, minyak telon, bedak, sabun bayi, shampo)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 101,  umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Biskuit"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 102, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Susu"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 103,umur_kebutuhan_anak = ">1 tahun", kebutuhan_anak = "Telur ayam negeri"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 104, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Pakaian anak (kaos, celana, celana dalam)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 105, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Kebersihan diri (sabun mandi, pasta gigi, shampo, sabun cuci pakaian, pembalut)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 106, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Perlengkapan mandi (handuk dan gayung)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 107,umur_kebutuhan_anak = ">1 tahun", kebutuhan_anak = "Selimut"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 108, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Vitamin"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 109, umur_kebutuhan_anak = ">1 tahun",kebutuhan_anak = "Peralatan sekolah (buku tulis, alat tulis, tas, buku gambar)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 110,umur_kebutuhan_anak = ">1 tahun", kebutuhan_anak = "Alat permainan edukatif (crayon, kertas lipat, buku gambar, boneka, puzzle, lego)"},
            new m_kebutuhan_anak(){id_kebutuhan_anak = 111,umur_kebutuhan_anak = ">1 tahun", kebutuhan_anak = "Alat Ibadah"}
            };
        }

        
        // Anak: Hubungan Wali
        public static List<m_hubungan_wali> get_m_hubungan_wali() {
            // Four entries, ids 1 to 4 in id order; each call returns a new list and new objects.
            return new List<m_hubungan_wali>() {
                new m_hubungan_wali() { id_hubungan_wali = 1, hubungan_wali = "Keluarga Anak"},
                new m_hubungan_wali() { id_hubungan_wali = 2, hubungan_wali = "Saudara"},
                new m_hubungan_wali() { id_hubungan_wali = 3, hubungan_wali = "Orang Lain"},
                new m_hubungan_wali() { id_hubungan_wali = 4, hubungan_wali = "Pegawai Badan Hukum"},
            };
        }

        
        // Disabilitas:Tempat tinggal berdasar hubungan dengan responden
        public static List<m_tempat_tinggal_difabel> get_m_tempat_tinggal_difabel() {
            // Six entries with ids 1 to 6. get_m_tempat_tinggal_lansia also has Sendiri at id 1
            // and Lainnya at id 6, but its labels differ at ids 2 to 5. The two lists are separate
            // id spaces and must not be mixed.
            return new List<m_tempat_tinggal_difabel>() {
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 1, tempat_tinggal_difabel = "Sendiri"},
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 2, tempat_tinggal_difabel = "Orang Tua"},
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 3, tempat_tinggal_difabel = "Adik/Kakak"},
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 4, tempat_tinggal_difabel = "Anak/Menantu"},
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 5, tempat_tinggal_difabel = "Pengurus LKS"},
                new m_tempat_tinggal_difabel() { id_tempat_tinggal_difabel = 6, tempat_tinggal_difabel = "Lainnya"},
            };
        }

        
        // Disabilitas: Struktur Kartu Keluarga
        public static List<m_struktur_kartu_keluarga> get_m_struktur_kartu_keluarga() {
            // Two entries, ids 1 and 2; as elsewhere, an int left at 0 matches neither.
            return new List<m_struktur_kartu_keluarga>() {
                new m_struktur_kartu_keluarga() { id_struktur_kartu_keluarga = 1, struktur_kartu_keluarga = "Kartu Keluarga Tunggal"},
                new m_struktur_kartu_keluarga() { id_struktur_kartu_keluarga = 2, struktur_kartu_keluarga = "Kartu Keluarga Bersama Keluarga"},
            };
        }

        
        // Disabilitas: Kepemilikan Tempat Tinggal
        public static List<m_kepemilikan_tempat_tinggal> get_m_kepemilikan_tempat_tinggal() {
            // Seven entries, ids 1 to 7, with Lainnya last at id 7. A new option can go in one of
            // two ways. Renumbering Lainnya changes what an existing id 7 means. Giving the new
            // entry id 8 keeps old ids but places it after Lainnya in list order unless it is
            // written before it.
            return new List<m_kepemilikan_tempat_tinggal>() {
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 1, kepemilikan_tempat_tinggal = "Milik Sendiri"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 2, kepemilikan_tempat_tinggal = "Sewa"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 3, kepemilikan_tempat_tinggal = "Menumpang"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 4, kepemilikan_tempat_tinggal = "Fasilitas Umum"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 5, kepemilikan_tempat_tinggal = "Terlantar"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 6, kepemilikan_tempat_tinggal = "LKS"},
                new m_kepemilikan_tempat_tinggal() { id_kepemilikan_tempat_tinggal = 7, kepemilikan_tempat_tinggal = "Lainnya"},
            };
        }

      
        // Disabilitas: Kondisi Tempat Tinggal
        public static List<m_kondisi_tempat_tinggal> get_m_kondisi_tempat_tinggal() {
            // Two entries, ids 1 and 2, in id order.
            return new List<m_kondisi_tempat_tinggal>() {
                new m_kondisi_tempat_tinggal() { id_kondisi_tempat_tinggal = 1, kondisi_tempat_tinggal = "Layak"},
                new m_kondisi_tempat_tinggal() { id_kondisi_tempat_tinggal = 2, kondisi_tempat_tinggal = "Tidak Layak"},
            };
        }
        // Lansia-Layanan Bersifat Sementara: Tempat Tinggal
        public static List<m_tempat_tinggal_lansia> get_m_tempat_tinggal_lansia() {
            // Six entries, ids 1 to 6 in order. Each call builds new objects, so entries from two
            // calls are never reference-equal even for the same id; compare
            // id_tempat_tinggal_lansia instead.
            return new List<m_tempat_tinggal_lansia>() {
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 1, tempat_tinggal_lansia = "Sendiri"},
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 2, tempat_tinggal_lansia = "Bersama Suami / Istri / Anak / Cucu"},
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 3, tempat_tinggal_lansia = "Bersama Kakak / Adik"},
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 4, tempat_tinggal_lansia = "Bersama orang tua, Anak, Cucu, Mantu (3 generasi lebih)"},
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 5, tempat_tinggal_lansia = "Lansia lain dalam LKS"},
                new m_tempat_tinggal_lansia() { id_tempat_tinggal_lansia = 6, tempat_tinggal_lansia = "Lainnya"},
            };
        }
        // Lansia-Layanan Bersifat Sementara: Kemampuan Aktivitas
        public static List<m_kemampuan_aktivitas> get_m_kemampuan_aktivitas() {
            // Three entries, ids 1 to 3, with list order matching id order.
            return new List<m_kemampuan_aktivitas>() {
                new m_kemampuan_aktivitas() { id_kemampuan_aktivitas = 1, kemampuan_aktivitas = "Mandiri"},
                new m_kemampuan_aktivitas() { id_kemampuan_aktivitas = 2, kemampuan_aktivitas = "Sebagian"},
                new m_kemampuan_aktivitas() { id_kemampuan_aktivitas = 3, kemampuan_aktivitas = "Bergantung Penuh"},
            };
        }
        // Lansia-Layanan Bersifat Sementara: Kebutuhan
        public static List<m_kebutuhan_lansia> get_m_kebutuhan_lansia() {
            // Builds the eight entries, ids 1 to 8, that the static field m_kebutuhan_lansia
            // caches. The field is filled from this method once per process. After that, changes
            // made through the field are not seen by callers of this method, and changes to a list
            // returned here do not reach the field.
            return new List<m_kebutuhan_lansia>() {
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 1, kebutuhan_lansia = "Permakanan"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 2, kebutuhan_lansia = "Sarana Kamar"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 3, kebutuhan_lansia = "Perbaikan Rumah"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 4, kebutuhan_lansia = "Alat Bantu Aksesibilitas"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 5, kebutuhan_lansia = "Bantuan Kewirausahaan"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 6, kebutuhan_lansia = "Layanan Kesehatan"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 7, kebutuhan_lansia = "Layanan Kependudukan"},
                new m_kebutuhan_lansia() { id_kebutuhan_lansia = 8, kebutuhan_lansia = "Pemulangan Ke Keluarga Asal"},
            };
        }

        /// <summary>
        /// Takes the first two characters of id_wilayah and asks GeoApiHandler.GetNamaPropinsi for
        /// the name; for an id 1234567890 it sends 12. Substring throws ArgumentOutOfRangeException
        /// when the id is shorter than two characters. A null id throws NullReferenceException.
        /// Both happen before the handler is called.
        /// </summary>
        public static async Task<string> GetNamaProp(string id_wilayah) {
            return await GeoApiHandler.GetNamaPropinsi(id_wilayah.Substring(0, 2));
        }
        /// <summary>
        /// Same pattern with a four-character prefix passed to GeoApiHandler.GetNamaKab; for
        /// 1234567890 it sends 1234. An id shorter than four characters throws
        /// ArgumentOutOfRangeException here.
        /// </summary>
        public static async Task<string> GetNamaKab(string id_wilayah) {
            return await GeoApiHandler.GetNamaKab(id_wilayah.Substring(0, 4));
        }
        /// <summary>
        /// Uses a six-character prefix for GeoApiHandler.GetNamaKecamatan; for 1234567890 that is
        /// 123456. Ids under six characters throw in Substring before the handler is reached.
        /// </summary>
        public static async Task<string> GetNamaKec(string id_wilayah) {
            return await GeoApiHandler.GetNamaKecamatan(id_wilayah.Substring(0, 6));
        }
        /// <summary>
        /// Passes the whole id_wilayah to GeoApiHandler.GetNamaKelurahan with no Substring, so this
        /// method checks no length and hands a null id on as is. Calling all four helpers with one
        /// full id yields names for the 2-, 4- and 6-character prefixes and the full string.
        /// </summary>
        public static async Task<string> GetNamaKel(string id_wilayah) {
            return await GeoApiHandler.GetNamaKelurahan(id_wilayah);
        }
        /*
        Seluruh   : -1
        Belum     :  0 
        Sudah     :  1
        Ditolak   :  4
        Tidak Temu:  2
        Meninggal :  3
        */
        public static List<m_sudah_disurvey> get_m_sudah_disurvey(){
            // List order is -1, 0, 1, 4, 2, 3, which differs from numeric order. Shown as
            // returned, Menolak Disurvey comes before Tidak Ditemukan; sorting by
            // value_sudah_disurvey would move it to the end. The labels do not use the same words
            // as the block comment above, so match on value_sudah_disurvey, not on text.
            return new List<m_sudah_disurvey>() {
                new m_sudah_disurvey(){ string_sudah_disurvey="Semua", value_sudah_disurvey=-1},
                new m_sudah_disurvey(){ string_sudah_disurvey="Belum Disurvey", value_sudah_disurvey=0},
                new m_sudah_disurvey(){ string_sudah_disurvey="Sudah Disurvey", value_sudah_disurvey=1},
                new m_sudah_disurvey(){ string_sudah_disurvey="Menolak Disurvey", value_sudah_disurvey=4},
                new m_sudah_disurvey(){ string_sudah_disurvey="Tidak Ditemukan", value_sudah_disurvey=2},
                new m_sudah_disurvey(){ string_sudah_disurvey="Meninggal", value_sudah_disurvey=3},
            };
        }
        /// <summary>
        /// Two entries with ids 0 and 1. Here 0 is a real choice, so an int left at its default
        /// matches Tidak Menerima.
        /// </summary>
        public static List<m_is_menerima_bantuan> get_m_is_menerima_bantuan() {
            //0 belum menerima, 1 telah menerima
            return new List<m_is_menerima_bantuan>() {
                new m_is_menerima_bantuan(){id_m_is_menerima_bantuan=0, is_menerima_bantuan="Tidak Menerima"},
                new m_is_menerima_bantuan(){id_m_is_menerima_bantuan=1, is_menerima_bantuan="Menerima"}
            };
        }

        /// <summary>
        /// Three entries, ids 0 to 2 in order. As in the list above, 0 is a valid selection, so a
        /// default int cannot be told apart from an explicit choice of the first entry.
        /// </summary>
        public static List<m_is_dirupakan_sembako> get_m_is_dirupakan_sembako() {
            //0, tidak, 1 beberapa, 2 semua
            return new List<m_is_dirupakan_sembako>() {
                new m_is_dirupakan_sembako(){id_m_is_dirupakan_sembako=0, is_dirupakan_sembako="Tidak ada yg berupa Sembako/Bentuk lain"},
                new m_is_dirupakan_sembako(){id_m_is_dirupakan_sembako=1, is_dirupakan_sembako="Sebagian berupa Sembako/Bentuk lain"},
                new m_is_dirupakan_sembako(){id_m_is_dirupakan_sembako=2, is_dirupakan_sembako="Seluruhnya berupa Sembako/Bentuk lain"},
            };
        }

        /// <summary>
        /// The three ids appear in the order 0, -1, 1, so Tidak tahu sits between the other two in
        /// display while its id is the lowest; sorting by id_m_is_ada_potongan would put it first.
        /// A test treating any non-zero value as Ada potongan would also count -1, so compare
        /// against 1 directly.
        /// </summary>
        public static List<m_is_ada_potongan> get_m_is_ada_potongan() {
            //0 tidak ada, -1 tidak tahu, 1 ada
            return new List<m_is_ada_potongan>() {
                new m_is_ada_potongan(){id_m_is_ada_potongan = 0, is_ada_potongan="Tidak ada potongan"},
                new m_is_ada_potongan(){id_m_is_ada_potongan =-1, is_ada_potongan="Tidak tahu"},
                new m_is_ada_potongan(){id_m_is_ada_potongan = 1, is_ada_potongan="Ada potongan"}
            };
        }

        /// <summary>
        /// Two entries, ids 0 and 1, with the same shape as get_m_is_menerima_bantuan. Id 0 is both
        /// the first entry and the default int value.
        /// </summary>
        public static List<m_is_mendapatkan_kartu> get_m_is_mendapatkan_kartu() {
            //0, tidak, 1  ya
            return new List<m_is_mendapatkan_kartu>() {
                new m_is_mendapatkan_kartu(){id_m_is_mendapatkan_kartu = 0, is_mendapatkan_kartu="Tidak, belum mendapatkan kartu"},
                new m_is_mendapatkan_kartu(){id_m_is_mendapatkan_kartu = 1, is_mendapatkan_kartu="Ya, sudah mendapatkan kartu"}
            };
        }

        /// <summary>
        /// Awaits PpksApiHandler.GetMNegara, sorts by nama_negara with LINQ OrderBy, and copies the
        /// result into a new List. OrderBy is stable, so equal names keep the handler's order. The
        /// default string comparer is culture-sensitive and puts null names first. If the handler
        /// returns null, OrderBy throws ArgumentNullException.
        /// </summary>
        public static async Task<List<m_negara>> get_m_negara() {
            return (await PpksApiHandler.GetMNegara()).OrderBy(e=> e.nama_negara).ToList();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetHubunganKepalaKeluarga, with no sorting or caching,
        /// unlike get_m_negara just above.
        /// </summary>
        public static async Task<List<m_hubungan_kepala_keluarga>> get_hubungan_kepala_keluarga() {
            return await PpksApiHandler.GetHubunganKepalaKeluarga();
        }
        #region TPPO/PMIB
        /// <summary>
        /// In this region the first six methods await PpksApiHandler on every call and must be
        /// awaited by callers. The remaining seven build label-only lists inline and return at
        /// once. This one returns the handler's list unchanged, and a faulted task rethrows here.
        /// </summary>
        public static async Task<List<m_kondisi_rentan_tppo_pmib>> get_kondisi_rentan_tppo_pmib() {
            return await PpksApiHandler.GetKondisiRentanTPPOPMIB();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetEksploitasiKetenagakerjaanTPPOPMIB; each call awaits
        /// the handler again, since nothing is cached.
        /// </summary>
        public static async Task<List<m_eksploitasi_ketenagakerjaan_tppo_pmib>> get_eksploitasi_ketenagakerjaan_tppo_pmib() {
            return await PpksApiHandler.GetEksploitasiKetenagakerjaanTPPOPMIB();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetEksploitasiPenyiksaanTPPOPMIB with no caching or
        /// ordering.
        /// </summary>
        public static async Task<List<m_eksploitasi_penyiksaan_tppo_pmib>> get_eksploitasi_penyiksaan_tppo_pmib() {
            return await PpksApiHandler.GetEksploitasiPenyiksaanTPPOPMIB();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetEksploitasiTindakPidanaTPPOPMIB; exceptions from the
        /// awaited task propagate to the caller.
        /// </summary>
        public static async Task<List<m_eksploitasi_tindak_pidana_tppo_pmib>> get_eksploitasi_tindak_pidana_tppo_pmib() {
            return await PpksApiHandler.GetEksploitasiTindakPidanaTPPOPMIB();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetMwirausaha. The surrounding #region only groups code
        /// for the editor and has no effect on how these methods compile or run.
        /// </summary>
        public static async Task<List<m_wirausaha>> get_m_wirausaha() {
            return await PpksApiHandler.GetMwirausaha();
        }
        /// <summary>
        /// Pass-through to PpksApiHandler.GetBantuanTPPOPMIB, the last API-backed method in this
        /// region.
        /// </summary>
        public static async Task<List<m_bantuan_tppo_pmib>> get_bantuan_tppo_pmib() {
            return await PpksApiHandler.GetBantuanTPPOPMIB();
        }
        /// <summary>
        /// Four label-only entries with no id. Sakit and Sehat, and Disabilitas and Tidak
        /// Disabilitas, form two pairs in one flat list, but nothing records which labels pair up.
        /// A caller wanting one answer per pair has to split the list by text.
        /// </summary>
        public static List<m_kondisi_fisik> get_m_kondisi_fisik() {
            return new List<m_kondisi_fisik>() {
                new m_kondisi_fisik() { kondisi_fisik = "Sakit"},
                new m_kondisi_fisik() { kondisi_fisik = "Sehat"},
                new m_kondisi_fisik() { kondisi_fisik = "Disabilitas"},
                new m_kondisi_fisik() { kondisi_fisik = "Tidak Disabilitas"},
            };
        }
        /// <summary>
        /// Two label-only entries. With no id, the chosen value is the text, so editing a label
        /// stops it matching values that hold the old text.
        /// </summary>
        public static List<m_kondisi_psikologis> get_m_kondisi_psikologis() {
            return new List<m_kondisi_psikologis>() {
                new m_kondisi_psikologis() { kondisi_psikologis = "Memerlukan Konseling"},
                new m_kondisi_psikologis() { kondisi_psikologis = "Tidak Memerlukan Konseling"},
            };
        }
        /// <summary>
        /// Two label-only entries, built as new objects on every call; the label text is the only
        /// key.
        /// </summary>
        public static List<m_kondisi_ekonomi> get_m_kondisi_ekonomi() {
            return new List<m_kondisi_ekonomi>() {
                new m_kondisi_ekonomi() { kondisi_ekonomi = "Memiliki Hutang"},
                new m_kondisi_ekonomi() { kondisi_ekonomi = "Tidak Memiliki Hutang"},
            };
        }
        /// <summary>
        /// Two label-only entries, following the same text-as-key rule as the other kondisi lists.
        /// </summary>
        public static List<m_kondisi_pendidikan> get_m_kondisi_pendidikan() {
            return new List<m_kondisi_pendidikan>() {
                new m_kondisi_pendidikan() { kondisi_pendidikan = "Memerlukan Akses Pendidikan"},
                new m_kondisi_pendidikan() { kondisi_pendidikan = "Tidak Memerlukan Akses Pendidikan"},
            };
        }
        /// <summary>
        /// Thirteen label-only entries in a fixed order. With no id field, the text or the list
        /// position is the only key, so inserting an entry shifts the position of every later one.
        /// </summary>
        public static List<m_alasan_bekerja_di_luar_negeri> get_m_alasan_bekerja_di_luar_negeri() {
            return new List<m_alasan_bekerja_di_luar_negeri>() {
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Masalah ekonomi"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Mencari pekerjaan yang lebih baik"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Pengangguran"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Permasalahan hutang"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Kurangnya akses pendidikan"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Kurangnya akses layanan pendidikan"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Masalah pribadi/keluarga"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Masalah agama, politik, ideologi"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Kekerasan domestik"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Pengantin pesanan"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Pernikahan dini, penipuan/janji palsu"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Ancaman dengan kekerasan fisik/psikologis"},
                new m_alasan_bekerja_di_luar_negeri() { alasan_bekerja_di_luar_negeri = "Wisata"},
            };
        }
        /// <summary>
        /// A label-only Ya/Tidak pair, shaped like get_m_status_tppo_pmib below and
        /// get_m_mendapatkan_layanan_lembaga above. Each uses its own type, so their lists are not
        /// interchangeable even though the texts match.
        /// </summary>
        public static List<m_ada_rintisan_usaha_yang_telah_dimiliki> get_m_ada_rintisan_usaha_yang_telah_dimiliki() {
            return new List<m_ada_rintisan_usaha_yang_telah_dimiliki>() {
                new m_ada_rintisan_usaha_yang_telah_dimiliki() { ada_rintisan_usaha_yang_telah_dimiliki = "Ya"},
                new m_ada_rintisan_usaha_yang_telah_dimiliki() { ada_rintisan_usaha_yang_telah_dimiliki = "Tidak"},
            };
        }
        /// <summary>
        /// Another Ya/Tidak label list; like the others in this region, it builds new objects on
        /// every call.
        /// </summary>
        public static List<m_status_tppo_pmib> get_m_status_tppo_pmib() {
            return new List<m_status_tppo_pmib>() {
                new m_status_tppo_pmib() { status_tppo_pmib = "Ya"},
                new m_status_tppo_pmib() { status_tppo_pmib = "Tidak"},
            };
        }
        #endregion

        /// <summary>
        /// Outside the TPPO/PMIB region. It awaits PpksApiHandler.GetMasalahYgDialamiLansia and
        /// returns its list unchanged, with no caching, so each call repeats the handler call and
        /// any fault propagates.
        /// </summary>
        public static async Task<List<m_masalah_yg_dialami_lansia>> get_list_masalah_yang_dialami_lansia() {
            return await PpksApiHandler.GetMasalahYgDialamiLansia();
        }
    }
}
