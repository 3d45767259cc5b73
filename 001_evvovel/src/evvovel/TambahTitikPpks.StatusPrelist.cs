/*
 * Handles part of the survey page's interactions: cascading region pickers for a guardian's
 * address, gathering identity fields for a civil-registry KYC check, showing questionnaire items,
 * and three alternate outcomes for a prelist entry (not found, deceased, refused to be surveyed).
 * Each outcome runs in the same order. A row button's BindingContext is stored in
 * selected_prelist_survey, the user confirms, a documentation panel replaces prelistSurveyFrame,
 * and a photo with coordinates is captured. The matching Simpan handler then checks photo and GPS
 * fields, posts to PpksApiHandler, and on success clears init_done and calls PilihPenugasan. Flags
 * shared across handlers, such as pre_filled, init_done, diijinkan_foto and dtks_existing, are
 * class fields, so their values carry over between events.
 */
using appglobal;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Color;
using IOPath = System.IO.Path;

namespace evvovel
{
    public partial class TambahTitikPpks : ContentPage
    {
		/// <summary>
		/// When a regency is selected for the guardian, loads its districts from GeoApiHandler,
		/// binds them by "nama" and selects the first. While pre_filled is true the district picker
		/// is left untouched. Setting SelectedIndex raises the district picker's
		/// SelectedIndexChanged event, so any handler attached to that picker runs next.
		/// </summary>
		private async void KecCekWali(object sender, EventArgs e)
        {
			if (KabWaliDropdown.SelectedIndex != -1)
            {
				if (pre_filled == false)
				{
					// Serializing SelectedItem and deserializing it as m_kab turns whatever object
					// the picker holds into a typed value whose id can be read. Any item whose
					// JSON has a matching id property works.
					m_kecamatan = await GeoApiHandler.GetKecamatan(JsonConvert.DeserializeObject<m_kab>(JsonConvert.SerializeObject(KabWaliDropdown.SelectedItem)).id);
					KecamatanWaliDropDown.ItemsSource = m_kecamatan;
					KecamatanWaliDropDown.ItemDisplayBinding = new Binding("nama");
					KecamatanWaliDropDown.SelectedIndex = 0;
				}
			}
		}
		/// <summary>
		/// Same cascade one level down: a selected guardian district loads its villages and selects
		/// the first. It is also skipped while pre_filled is true.
		/// </summary>
		private async void KelCekWali(object sender, EventArgs e)
		{
			if (KecamatanWaliDropDown.SelectedIndex != -1)
			{
				if (pre_filled == false)
				{
					m_kelurahan = await GeoApiHandler.GetKelurahan(JsonConvert.DeserializeObject<m_kecamatan>(JsonConvert.SerializeObject(KecamatanWaliDropDown.SelectedItem)).id);
					KelurahanWaliDropDown.ItemsSource = m_kelurahan;
					KelurahanWaliDropDown.ItemDisplayBinding = new Binding("nama");
					KelurahanWaliDropDown.SelectedIndex = 0;
				}
			}
		}
		/// <summary>
		/// Reads the individual's form into the eleven arguments of CekKycLengkapCapil. Every
		/// picker read here must have a selection. A null SelectedItem serializes to null, and
		/// reading .id or another field from it throws.
		/// </summary>
		private async Task<AppResponseMessage> CekKycLengkapCapilIndividu()
        {
			string nik = NikText.Text;
			string nama = NamaPenerimaText.Text;
			string kelurahan_id = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanDropDown.SelectedItem)).id;
			string nkk = NokkText.Text;
			string jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminDropDown.SelectedItem)).jenis_kelamin;
			// Date is sent as day-month-year with two-digit day and month, e.g. 5 March 1990
			// becomes "05-03-1990".
			string tanggal_lahir = TanggalLahirDt.Date.ToString("dd-MM-yyyy");
			string status_perkawinan = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinDropDown.SelectedItem)).status_perkawinan;
			string pekerjaan = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem)).pekerjaan_utama;
			string nama_ibu = NamaIbuKandungText.Text;
			string alamat = AlamatText.Text;
			string tempat_lahir = TempatLahirText.Text;
			return await PpksApiHandler.CekKycLengkapCapil(nik, nama, kelurahan_id, nkk, jenis_kelamin, tanggal_lahir, status_perkawinan, pekerjaan, nama_ibu, alamat, tempat_lahir);
		}
		/// <summary>
		/// Mirror of CekKycLengkapCapilIndividu that reads the guardian's controls instead, with
		/// the same date format and the same requirement that each picker has a selection.
		/// </summary>
		private async Task<AppResponseMessage> CekKycLengkapCapilWali()
		{
			string nik = NikWaliText.Text;
			string nama = NamaWaliText.Text;
			string kelurahan_id = JsonConvert.DeserializeObject<m_kelurahan>(JsonConvert.SerializeObject(KelurahanWaliDropDown.SelectedItem)).id;
			string nkk = NokkWaliText.Text;
			string jenis_kelamin = JsonConvert.DeserializeObject<m_jenis_kelamin>(JsonConvert.SerializeObject(JenisKelaminWaliDropDown.SelectedItem)).jenis_kelamin;
			string tanggal_lahir = TanggalLahirWaliDt.Date.ToString("dd-MM-yyyy");
			string status_perkawinan = JsonConvert.DeserializeObject<m_status_perkawinan>(JsonConvert.SerializeObject(StatusKawinWaliDropDown.SelectedItem)).status_perkawinan;
			string pekerjaan = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanWaliDropDown.SelectedItem)).pekerjaan_utama;
			string nama_ibu = NamaIbuWaliText.Text;
			string alamat = AlamatWaliText.Text;
			string tempat_lahir = TempatLahirWaliText.Text;
			return await PpksApiHandler.CekKycLengkapCapil(nik, nama, kelurahan_id, nkk, jenis_kelamin, tanggal_lahir, status_perkawinan, pekerjaan, nama_ibu, alamat, tempat_lahir);
		}
		/// <summary>
		/// Shows only the questionnaire frame by hiding the personal data, DTKS and surveyor
		/// statement sections.
		/// </summary>
		private void displayKuesioner()
        {
			KuesionerFrame.IsVisible = true;
			DataDiri.IsVisible = false;
			DtksData.IsVisible = false;
			PernyataanMiskinPensurvey.IsVisible = false;
		}
		/// <summary>
		/// kuesioner_aktif is 1-based for master_kuesioner but used directly as the index into
		/// jawaban_kuesioner. For question 3, text comes from master_kuesioner[2] and the stored
		/// answer from jawaban_kuesioner[3].
		/// </summary>
		private void setIsiKuesioner(int kuesioner_aktif)
        {
			aspek_kuesioner.Text = "Aspek : " + master_kuesioner[(kuesioner_aktif) - 1].aspek_kuesioner;
			pertanyaan_kuesioner.Text = master_kuesioner[(kuesioner_aktif) - 1].pertanyaan_kuesioner;
			keterangan_kuesioner.Text = master_kuesioner[(kuesioner_aktif) - 1].keterangan_kuesioner;

			// The back button is shown from question 2 onward. This method never hides it, so on
			// question 1 it keeps whatever visibility it already had.
			if (kuesioner_aktif != 1) { BackKuesionerButton.IsVisible = true; }

			// Answers are stored as the strings "True", "False" or "" (unanswered). Any other
			// value leaves both radio buttons as they were.
			if (jawaban_kuesioner[kuesioner_aktif] == "True")
			{
				jawaban_kuesioner_ya.IsChecked = true;
				jawaban_kuesioner_tidak.IsChecked = false;
			}
			else if (jawaban_kuesioner[kuesioner_aktif] == "False")
			{
				jawaban_kuesioner_ya.IsChecked = false;
				jawaban_kuesioner_tidak.IsChecked = true;
			}
			else if (jawaban_kuesioner[kuesioner_aktif] == "")
			{
				jawaban_kuesioner_ya.IsChecked = false;
				jawaban_kuesioner_tidak.IsChecked = false;
			}
		}
		/// <summary>
		/// Casts the selected location category directly and stores diijinkan_foto. The Simpan
		/// handlers demand a photo only when this is true, and the labels switch between "(Wajib)"
		/// for true and "(Jika Diijinkan)" for false.
		/// </summary>
		private void SetDiijinkanFoto(object sender, EventArgs e)
		{
			diijinkan_foto = ((m_kategori_lokasi_han)SpotLokasiHANDropDown.SelectedItem).diijinkan_foto;
			if (diijinkan_foto == false)
			{
				label_dok_individu.Text = "Dokumentasi Individu (Jika Diijinkan)";
				label_dok_tempat_tinggal.Text = "Dokumentasi Tempat Tinggal (Jika Diijinkan)";
			}
			else
			{
				label_dok_individu.Text = "Dokumentasi Individu (Wajib)";
				label_dok_tempat_tinggal.Text = "Dokumentasi Tempat Tinggal (Wajib)";

			}
		}
		protected override bool OnBackButtonPressed()
		{
			// If the user click BackButton, we don't exit.
			return true;
		}
		/// <summary>
		/// The tapped button's BindingContext is the prelist_survey row it belongs to. It is kept
		/// in selected_prelist_survey because SimpanDataTidakDitemukan later reads nik and nama
		/// from it. Answering "Tidak" changes nothing else.
		/// </summary>
		private async void SurveyPrelistTidakDitemukan(object sender, EventArgs e)
        {
			selected_prelist_survey = (prelist_survey)((Button)sender).BindingContext;
			string nik_target_survey = selected_prelist_survey.nik;
			string nama_target_survey = selected_prelist_survey.nama;
			int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
			if (await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik_target_survey + " atas nama " + nama_target_survey + " tidak ditemukan?", "Ya", "Tidak")== true)
			{
				prelistSurveyFrame.IsVisible = false;
				DokumentasiTidakDitemukan.IsVisible = true;
				nama_nik_target_survey.Text = nama_target_survey + " (" + nik_target_survey + ")" ;
				// Capture starts right after confirmation. AmbilGambarBuktiTidakDitemukan repeats
				// the same call to retake the photo.
				await GetPictureAndCoordinate("Bukti Survey Tidak Ditemukan", img_tidak_ditemukan, latitude_tidak_ditemukan, longitude_tidak_ditemukan, accuracy_tidak_ditemukan);
			}
		}
		private async void AmbilGambarBuktiTidakDitemukan(object sender, EventArgs e)
		{
			await GetPictureAndCoordinate("Bukti Survey Tidak Ditemukan", img_tidak_ditemukan, latitude_tidak_ditemukan, longitude_tidak_ditemukan, accuracy_tidak_ditemukan);
		}
		/// <summary>
		/// Returns to the prelist and clears coordinates, label and image. The save handler tests
		/// exactly these fields, so a later save for another entry needs a fresh capture.
		/// </summary>
		private void BackDokumentasiTidakDitemukan(object sender, EventArgs e)
		{
			prelistSurveyFrame.IsVisible = true;
			DokumentasiTidakDitemukan.IsVisible = false;
			latitude_tidak_ditemukan.Text = "";
			longitude_tidak_ditemukan.Text = "";
			nama_nik_target_survey.Text = "";
			img_tidak_ditemukan.Source = null;
		}
		/// <summary>
		/// Checks run in order: photo (only when diijinkan_foto is true), then GPS. Coordinates are
		/// required even when no photo is. For example, with diijinkan_foto false, no image and
		/// both coordinates filled, the data is posted.
		/// </summary>
		private async void SimpanDataTidakDitemukan(object sender, EventArgs e)
		{
			if (img_tidak_ditemukan.Source == null && diijinkan_foto == true)
			{
				await DisplayAlert("Peringatan", "Foto Bukti Tidak Ditemukan belum terisi!", "Ok");
			}
			else if (latitude_tidak_ditemukan.Text == "" || longitude_tidak_ditemukan.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
			}
			else
			{
				displayLoader(); 
				int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
				int sudah_terdaftar_dtks = 0;
				// The DTKS flag is sent as the string "1" when dtks_existing is true and "0"
				// otherwise.
				if (dtks_existing == true) { sudah_terdaftar_dtks = 1; }
				AppResponseMessage postsiksrespon = await PpksApiHandler.insertPpksAssessmentTidakDitemukan(sikspadu_transaction_table, konteks.ToString(), selected_prelist_survey.nik, selected_prelist_survey.nama, path_foto_tidak_ditemukan, latitude_tidak_ditemukan.Text, longitude_tidak_ditemukan.Text, sudah_terdaftar_dtks.ToString());
				if (postsiksrespon.status == true) 
				{
					await DisplayAlert("Info", "Data berhasil diupdate", "Ok");
					// With init_done false, StatusOrangTuaCek ignores parent-status changes until
					// init_done is set true again. The reset happens before PilihPenugasan is
					// invoked with null sender and args.
					init_done = false;
					PilihPenugasan(null, null);
				}
				else 
				{
					// The exact server message "Excessive user access" separates rate limiting
					// from other failures. Both paths re-show the panel and hide loader so the
					// user can retry.
					if (postsiksrespon.message == "Excessive user access") { await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok"); }
					else { await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok"); }
					DokumentasiTidakDitemukan.IsVisible = true;
					loader.IsVisible = false;
				}
			}
		}
		/// <summary>
		/// Same confirmation flow as SurveyPrelistTidakDitemukan, but it opens the deceased
		/// documentation panel and captures a death-certificate photo with coordinates.
		/// </summary>
		private async void SurveyPrelistMeninggal(object sender, EventArgs e)
		{
			selected_prelist_survey = (prelist_survey)((Button)sender).BindingContext;
			string nik_target_survey = selected_prelist_survey.nik;
			string nama_target_survey = selected_prelist_survey.nama;
			int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
			if (await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik_target_survey + " atas nama " + nama_target_survey + " meninggal?", "Ya", "Tidak") == true)
			{
				prelistSurveyFrame.IsVisible = false;
				DokumentasiMeninggal.IsVisible = true;
				await GetPictureAndCoordinate("Surat Keterangan Meninggal", img_tempat_tinggal_meninggal, latitude_tempat_tinggal_meninggal, longitude_tempat_tinggal_meninggal, accuracy_tempat_tinggal_meninggal);
			}
		}
		private async void AmbilGambarSuratKeteranganMeninggal(object sender, EventArgs e)
		{
			await GetPictureAndCoordinate("Surat Keterangan Meninggal", img_tempat_tinggal_meninggal, latitude_tempat_tinggal_meninggal, longitude_tempat_tinggal_meninggal, accuracy_tempat_tinggal_meninggal);
		}
		/// <summary>
		/// Clears the deceased panel's coordinates and image so SimpanDataMeninggal will require a
		/// new capture.
		/// </summary>
		private void BackDokumentasiMeninggal(object sender, EventArgs e)
		{
			prelistSurveyFrame.IsVisible = true;
			DokumentasiMeninggal.IsVisible = false;
			latitude_tempat_tinggal_meninggal.Text = "";
			longitude_tempat_tinggal_meninggal.Text = "";
			img_tempat_tinggal_meninggal.Source = null;
		}
		/// <summary>
		/// Same validation order and response handling as SimpanDataTidakDitemukan, posting through
		/// insertPpksAssessmentMeninggal with path_foto_surat_keterangan_meninggal.
		/// </summary>
		private async void SimpanDataMeninggal(object sender, EventArgs e)
		{
			if (img_tempat_tinggal_meninggal.Source == null && diijinkan_foto == true)
			{
				await DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
			}
			else if (latitude_tempat_tinggal_meninggal.Text == "" || longitude_tempat_tinggal_meninggal.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
			}
			else
			{
				displayLoader();
				int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
				int sudah_terdaftar_dtks = 0;
				if (dtks_existing == true) { sudah_terdaftar_dtks = 1; }
				AppResponseMessage postsiksrespon = await PpksApiHandler.insertPpksAssessmentMeninggal(sikspadu_transaction_table, konteks.ToString(), selected_prelist_survey.nik, selected_prelist_survey.nama, path_foto_surat_keterangan_meninggal, latitude_tempat_tinggal_meninggal.Text, longitude_tempat_tinggal_meninggal.Text, sudah_terdaftar_dtks.ToString());
				if (postsiksrespon.status == true)
				{
					await DisplayAlert("Info", "Data berhasil diupdate", "Ok");
					init_done = false;
					PilihPenugasan(null, null);
				}
				else
				{
					if (postsiksrespon.message == "Excessive user access") { await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok"); }
					else { await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok"); }
					DokumentasiMeninggal.IsVisible = true;
					loader.IsVisible = false;
				}
			}
		}


		/// <summary>
		/// Same confirmation flow for an entry that refused the survey, capturing a photo of the
		/// residence with coordinates.
		/// </summary>
		private async void SurveyPrelistMenolakDisurvey(object sender, EventArgs e)
		{
			selected_prelist_survey = (prelist_survey)((Button)sender).BindingContext;
			string nik_target_survey = selected_prelist_survey.nik;
			string nama_target_survey = selected_prelist_survey.nama;
			int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
			if (await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik_target_survey + " atas nama " + nama_target_survey + " menolak disurvey?" , "Ya", "Tidak") == true)
			{
				prelistSurveyFrame.IsVisible = false;
				DokumentasiMenolakDisurvey.IsVisible = true;
				await GetPictureAndCoordinate("Tempat Tinggal Penolak Survey", img_tempat_tinggal_menolak_disurvey, latitude_tempat_tinggal_menolak_disurvey, longitude_tempat_tinggal_menolak_disurvey, accuracy_tempat_tinggal_menolak_disurvey);
			}
		}
		private async void AmbilGambarTempatTinggalMenolakDisurvey(object sender, EventArgs e)
		{
			await GetPictureAndCoordinate("Tempat Tinggal Almarhum", img_tempat_tinggal_menolak_disurvey, latitude_tempat_tinggal_menolak_disurvey, longitude_tempat_tinggal_menolak_disurvey, accuracy_tempat_tinggal_menolak_disurvey);
		}
		/// <summary>
		/// Clears the refusal panel's coordinates and image before returning to the prelist.
		/// </summary>
		private void BackDokumentasiMenolakDisurvey(object sender, EventArgs e)
		{
			prelistSurveyFrame.IsVisible = true;
			DokumentasiMenolakDisurvey.IsVisible = false;
			latitude_tempat_tinggal_menolak_disurvey.Text = "";
			longitude_tempat_tinggal_menolak_disurvey.Text = "";
			img_tempat_tinggal_menolak_disurvey.Source = null;
		}
		/// <summary>
		/// Same checks and result handling as the other Simpan handlers, posting through
		/// insertPpksAssessmentMenolakDisurvey.
		/// </summary>
		private async void SimpanDataMenolakDisurvey(object sender, EventArgs e)
		{
			if (img_tempat_tinggal_menolak_disurvey.Source == null && diijinkan_foto == true)
			{
				await DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
			}
			else if (latitude_tempat_tinggal_menolak_disurvey.Text == "" || longitude_tempat_tinggal_menolak_disurvey.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
			}
			else
			{
				displayLoader();
				int konteks = JsonConvert.DeserializeObject<sikspadu_ref_data>(JsonConvert.SerializeObject(KasusSikspaduDropDown.SelectedItem)).sikspadu_transaction_id;
				int sudah_terdaftar_dtks = 0;
				if (dtks_existing == true) { sudah_terdaftar_dtks = 1; }
				AppResponseMessage postsiksrespon = await PpksApiHandler.insertPpksAssessmentMenolakDisurvey(sikspadu_transaction_table, konteks.ToString(), selected_prelist_survey.nik, selected_prelist_survey.nama, path_foto_tempat_tinggal_menolak_disurvey, latitude_tempat_tinggal_menolak_disurvey.Text, longitude_tempat_tinggal_menolak_disurvey.Text, sudah_terdaftar_dtks.ToString());
				if (postsiksrespon.status == true)
				{
					await DisplayAlert("Info", "Data berhasil diupdate", "Ok");
					init_done = false;
					PilihPenugasan(null, null);
				}
				else
				{
					if (postsiksrespon.message == "Excessive user access") { await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok"); }
					else { await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok"); }
					DokumentasiMenolakDisurvey.IsVisible = true;
					loader.IsVisible = false;
				}
			}
		}
		/// <summary>
		/// Acts only when init_done is true. Every change first hides the guardian and proof
		/// sections and clears their images and paths, so switching status discards proof photos
		/// taken earlier.
		/// </summary>
		private void StatusOrangTuaCek(object sender, EventArgs e)
        {
			if (init_done == true)
			{
				try
				{
					string status_orang_tua = JsonConvert.DeserializeObject<m_status_orang_tua>(JsonConvert.SerializeObject(StatusOrangTuaDropDown.SelectedItem)).status_orang_tua;
					DataWali.IsVisible = false;
					BuktiMeninggalAyah.IsVisible = false;
					BuktiMeninggalIbu.IsVisible = false;
					BuktiOrtuTidakDitemukan.IsVisible = false;
					img_bukti_meninggal_ayah.Source = null;
					img_bukti_meninggal_ibu.Source = null;
					img_bukti_ortu_tidak_ditemukan.Source = null;
					path_foto_bukti_meninggal_ayah = null;
					path_foto_bukti_meninggal_ibu = null;
					path_foto_bukti_ortu_tidak_ditemukan = null;
					// Mapping: "Yatim" needs father proof, "Piatu" mother proof, "Yatim Piatu"
					// both, and "Tidak diketahui keberadaannya" needs proof that the parents were
					// not found. Every case except "Orang tua lengkap" shows DataWali. An
					// unmatched string leaves everything hidden.
					if (status_orang_tua == "Orang tua lengkap")
					{

					}
					else if (status_orang_tua == "Yatim")
					{
						DataWali.IsVisible = true;
						BuktiMeninggalAyah.IsVisible = true;
					}
					else if (status_orang_tua == "Piatu")
					{
						DataWali.IsVisible = true;
						BuktiMeninggalIbu.IsVisible = true;
					}
					else if (status_orang_tua == "Yatim Piatu")
					{
						DataWali.IsVisible = true;
						BuktiMeninggalAyah.IsVisible = true;
						BuktiMeninggalIbu.IsVisible = true;
					}
					else if (status_orang_tua == "Tidak diketahui keberadaannya")

					{
						DataWali.IsVisible = true;
						BuktiOrtuTidakDitemukan.IsVisible = true;
					}
				}

				catch { }
			}
		}
		/// <summary>
		/// Only the null check uses sender. The value is then read by casting
		/// MendapatkanLayananLembagaDropDown.SelectedItem. "Ya" shows the institution search box,
		/// label and picker, and any other answer hides them.
		/// </summary>
		private void MendapatkanLayananLembagaCek(object sender, EventArgs e)
        {
			if (((Picker)sender).SelectedItem != null)
			{
				if (((m_mendapatkan_layanan_lembaga)MendapatkanLayananLembagaDropDown.SelectedItem).mendapatkan_layanan_lembaga == "Ya")
				{
					SearchLksAnakTextBox.IsVisible = true;
					LksAnakLabel.IsVisible = true;
					LksAnakDropDown.IsVisible = true;
				}
				else
				{
					SearchLksAnakTextBox.IsVisible = false;
					LksAnakLabel.IsVisible = false;
					LksAnakDropDown.IsVisible = false;
				}
			}
		}
		/// <summary>
		/// Case-insensitive substring filter on nama_lembaga. Both sides are upper-cased, so "asuh"
		/// matches a name containing "ASUH". Empty text restores the full m_lks_anak list.
		/// </summary>
		private void SearchLksAnak(object sender, TextChangedEventArgs e)
		{
			var filter_lks_anak_string = SearchLksAnakTextBox.Text;
			// A null Text matches neither branch, so filtered_m_lks_anak keeps its previous
			// contents before being rebound.
			if(filter_lks_anak_string == "")
            {
				filtered_m_lks_anak = m_lks_anak;
			}
			else if(filter_lks_anak_string != "") 
			{
				filtered_m_lks_anak = m_lks_anak.Where(f => f.nama_lembaga.ToUpper().Contains(filter_lks_anak_string.ToUpper())).ToList();
			}
			LksAnakDropDown.ItemsSource = filtered_m_lks_anak;
			LksAnakDropDown.ItemDisplayBinding = new Binding("nama_lembaga");
			// Each keystroke rebinds the picker and moves the selection to the first match.
			LksAnakDropDown.SelectedIndex = 0;
		}
		/// <summary>
		/// Parent proof photos go through GetPicture, which takes no coordinate fields, unlike the
		/// prelist outcome captures.
		/// </summary>
		private async void AmbilGambarBuktiOrtuTidakDitemukan(object sender, EventArgs e)
		{
			await GetPicture("Bukti Orang Tua Tidak Ditemukan", img_bukti_ortu_tidak_ditemukan);
		}
		private async void AmbilGambarBuktiMeninggalAyah(object sender, EventArgs e)
		{
			await GetPicture("Bukti Ayah Meninggal", img_bukti_meninggal_ayah);
		}
		private async void AmbilGambarBuktiMeninggalIbu(object sender, EventArgs e)
		{
			await GetPicture("Bukti Ibu Meninggal", img_bukti_meninggal_ibu);
		}
		/// <summary>
		/// Stops the "none" answer from being combined with other problems. It collects the ids of
		/// the selected items and, if the none id is among them while more than one index is
		/// selected, warns and clears the whole selection.
		/// </summary>
		private async void MasalahYgDialamiLansiaChanged(object sender, TextChangedEventArgs e)
        {
			try
			{
				// Lower-cased because string Equals below is case-sensitive. Stored ids must be
				// lowercase for the match to succeed.
				var get_masalah_yang_dialami_lansia_tidak_ada_id = "A6AED0DF-534D-4338-9849-AF0703406DDC".ToLower();
				List<string> arr_selected_masalah_yg_dialami_lansia = new List<string>();
				foreach (int index_masalah_yg_dialami_lansia in MasalahYgDialamiLansiaPicker.SelectedIndices)
				{
					// Looks the item up by its display name and takes its id. If two entries share
					// a name, FirstOrDefault returns the first one's id.
					arr_selected_masalah_yg_dialami_lansia.Add(list_masalah_yg_dialami_lansia.Where(f => f.masalah_yg_dialami_lansia == list_masalah_yg_dialami_lansia[index_masalah_yg_dialami_lansia].masalah_yg_dialami_lansia).FirstOrDefault().m_masalah_yg_dialami_lansia_id);
					// The test runs inside the loop after each addition, so it fires as soon as
					// the none id has been collected and more than one index is selected.
					var check_tidak_ada = arr_selected_masalah_yg_dialami_lansia.Where(z => z.Equals(get_masalah_yang_dialami_lansia_tidak_ada_id)).Any();
					var selected_masalah_yg_dialami_lansia_count = MasalahYgDialamiLansiaPicker.SelectedIndices.Count;
					if (check_tidak_ada == true && selected_masalah_yg_dialami_lansia_count > 1)
                    {
						await DisplayAlert("Peringatan", "Jawaban *Tidak Ada* tidak boleh dikombinasi dengan jawaban yang lain", "Ok");
						// Assigning a new empty list clears every selection in the picker,
						// including the none answer itself. break then ends the loop over the old
						// indices.
						MasalahYgDialamiLansiaPicker.SelectedIndices = new List<int>();
						arr_selected_masalah_yg_dialami_lansia = null;
						break;
					}
				}
				return;
			}
			catch(Exception ex)
			{
				// Failures are only logged through AppGlobal.console_log with message and stack
				// trace. The selection stays as it was.
				AppGlobal.console_log("exception MasalahYgDialamiLansiaChanged", ex.Message + ex.StackTrace);
			}
		}
	}
}
