/*
 * Runs a multi-step form on one page by switching which panel is visible. NextJenisPpks validates
 * the PPKS type step, then the shared category field picks either a category panel (Anak, Difabel,
 * Lansia, TPPO-PMIB) or the general DokumentasiPpks panel. Each category's Next handler validates
 * its own panel before moving on to DokumentasiPpks, and the Back handlers undo those switches.
 * BackDokumentasiPpks tests category the same way NextJenisPpks does, so the two must change
 * together. The photo helpers capture a camera image, cache it, store its path in a field chosen
 * by a key string and show it; GetPictureAndCoordinate also writes a GPS fix into labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using appglobal;
using FFImageLoading;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace evvovel
{
	public partial class TambahAnggotaKeluargaPpks : ContentPage
	{
		private async void NextJenisPpks(System.Object sender, System.EventArgs e)
		{
			// Holds the ids chosen in the multi-select pickers, so that later rules can test for
			// specific ids instead of picker positions.
			List<int> pilihan_jenis_ppks = new List<int>();
			List<int> pilihan_sub_jenis_ppks = new List<int>();

			// Get to know pilihan dropdown
			// ====================================================================================
			// JenisPpksPicker
			foreach (int index_jenis_ppks in this.JenisPpksPicker.SelectedIndices) {
				// Each selected index is turned into a display name through m_jenis_ppks, and that
				// name is then matched against DataFeeder.m_jenis_ppks to get its id. The name
				// must exist in the DataFeeder list for the lookup to yield an id.
				pilihan_jenis_ppks.Add (DataFeeder.m_jenis_ppks.Where(f => f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks]).FirstOrDefault().id_jenis_ppks);
			}

			// SubJenisPpksPicker
			foreach (int index_sub_jenis_ppks in this.SubJenisPpksPicker.SelectedIndices) {
				// Uses the same name-to-id lookup as above, for the sub types in m_sub_jenis_ppks
				// against DataFeeder.m_sub_jenis_ppks.
				pilihan_sub_jenis_ppks.Add (DataFeeder.m_sub_jenis_ppks.Where(f => f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks]).FirstOrDefault().id_sub_jenis_ppks);
			}

			// The JSON round trip copies the selected item's fields by name into an
			// m_jenis_disabilitas, whatever the item's runtime type. An id of 0 is treated below
			// as "no disability chosen".
			int set_jenis_disabilitas = JsonConvert.DeserializeObject<m_jenis_disabilitas>(JsonConvert.SerializeObject(this.JenisDisabilitasDropDown.SelectedItem)).id_disabilitas;
			// Rules are checked in order and only the first failure is shown. For example, types
			// {7} with no sub type hits the second alert, and types {9} with disability id 0 hits
			// the third. Type 7 requires a disability only when sub type 13 is also chosen.
			if (this.JenisPpksPicker.SelectedIndices.Count == 0) {
				await DisplayAlert("Peringatan", "Jenis Pelayanan Kesejahteraan Sosial belum dipilih!", "Ok");
			} else if (pilihan_jenis_ppks.Contains (7) && this.SubJenisPpksPicker.SelectedIndices.Count == 0) {
				await DisplayAlert("Peringatan", "Sub Jenis Pelayanan harus dipilih untuk Jenis PPKS Tersebut!", "Ok");
			 } else if (
				((pilihan_jenis_ppks.Contains (7) && pilihan_sub_jenis_ppks.Contains (13)) || pilihan_jenis_ppks.Contains (9)) &&
				set_jenis_disabilitas == 0
			) {
				await DisplayAlert("Peringatan", "Jenis Disabilitas harus dipilih untuk Jenis PPKS Tersebut!", "Ok");
			} else {
				// Logs the page's transaction table and category before branching, which helps
				// when tracing which panel a record was routed to.
				AppGlobal.console_log("sikspadu_transaction_table", sikspadu_transaction_table);
				AppGlobal.console_log("category", category);

				// Category strings are compared exactly, and any value not listed here skips the
				// category panels and goes straight to the general documentation panel.
				if (category == "Anak") {
					displayDokumentasiAnak();
				} else if (category == "Difabel") {
					displayDokumentasiDifabel();
				} else if (category == "Lansia") {	
					displayDokumentasiLansia();
				} else if (category == "TPPO-PMIB") {
					displayDokumentasiTppoPmib();
				} else {
					displayDokumentasiPpks();
				}
			}
		}

		/// <summary>
		/// Each displayX helper hides the PPKS type panel and shows one panel. NextDokumentasiAnak
		/// reuses displayDokumentasiAnak to restore its own panel after the loader.
		/// </summary>
		private void displayDokumentasiAnak()
		{
			DataJenisPpks.IsVisible = false;
			DokumentasiAnak.IsVisible = true;
		}

		private void displayDokumentasiDifabel()
		{
			DataJenisPpks.IsVisible = false;
			DokumentasiDifabel.IsVisible = true;
		}

		private void displayDokumentasiLansia()
		{
			DataJenisPpks.IsVisible = false;
			DokumentasiLansia.IsVisible = true;
		}

		private void displayDokumentasiTppoPmib()
		{
			DataJenisPpks.IsVisible = false;
			DokumentasiTppoPmib.IsVisible = true;
		}

		/// <summary>
		/// Reverses displayDokumentasiAnak by hiding the child panel and showing the PPKS type
		/// panel again.
		/// </summary>
		private void BackDokumentasiAnak(System.Object sender, System.EventArgs e)
		{
			DokumentasiAnak.IsVisible = false;
			DataJenisPpks.IsVisible = true;
		}

		private async void NextDokumentasiAnak(System.Object sender, System.EventArgs e)
		{
			// Counts failures in miss and gathers every failure text in message, so one alert can
			// list all the problems at once.
			int miss = 0;
			string message = "";

			// Unlike the JSON round trips used elsewhere, this is a direct cast, so SelectedItem
			// must actually be an m_status_orang_tua.
			string status_orang_tua = ((m_status_orang_tua)this.StatusOrangTuaDropDown.SelectedItem).status_orang_tua;

			string nama_ayah = NamaAyahText.Text;
			string nik_ayah = NikAyahText.Text;

			string nama_ibu = NamaIbuText.Text;
			string nik_ibu = NikIbuText.Text;

			// A name needs at least 3 characters and a NIK exactly 16. For example, a 15-character
			// NIK adds "NIK Ayah tidak lengkap".
			if (nama_ayah.Length < 3)
			{
				message += "Nama Ayah kurang dari 3 huruf.\n";
				miss++;
			}

			if (nik_ayah.Length != 16)
			{
				message += "NIK Ayah tidak lengkap.\n";
				miss++;
			}

			if (nama_ibu.Length < 3)
			{
				message += "Nama Ibu kurang dari 3 huruf.\n";
				miss++;
			}

			if (nik_ibu.Length != 16)
			{
				message += "NIK Ibu tidak lengkap.\n";
				miss++;
			}

			// The Dukcapil lookups run only when all four format checks pass. Otherwise a note is
			// appended (without touching miss, which is already above zero) and the remote check
			// is skipped.
			if (miss == 0)
			{
				// The remote check runs when both parents are present, or when the status's
				// required proof photo has no Source yet. For example, "Yatim" with the father's
				// death proof already set skips the lookup.
				if (
					status_orang_tua == "Orang tua lengkap" ||
					(status_orang_tua == "Yatim" && this.img_bukti_meninggal_ayah.Source is null) ||
					(status_orang_tua == "Piatu" && this.img_bukti_meninggal_ibu.Source is null) ||
					(status_orang_tua == "Yatim Piatu" && (this.img_bukti_meninggal_ayah.Source is null || this.img_bukti_meninggal_ibu.Source is null)) ||
					(status_orang_tua == "Tidak diketahui keberadaannya" && this.img_bukti_ortu_tidak_ditemukan.Source is null)
				)
				{
					// Shows the loader while the two awaited lookups run; the loader is hidden
					// again once both lookups return.
					displayLoader();
					// cek NIK Ayah
					AppResponseMessage response_check_ayah = await PpksApiHandler.CekNikNamaCapil(nik_ayah, nama_ayah, "", "", "", "", "", "", "", "", "");

					// Success is an exact match on the response message. Any other text counts as
					// a mismatch and adds a failure.
					if (response_check_ayah.message != "NIK & nama sesuai")
					{
						message += "NIK & Nama Ayah tidak sesuai data Dukcapil.\n\n";
						miss++;
					}

					// cek NIK Ibu
					AppResponseMessage response_check_ibu = await PpksApiHandler.CekNikNamaCapil(nik_ibu, nama_ibu, "", "", "", "", "", "", "", "", "");
					if (response_check_ibu.message != "NIK & nama sesuai")
					{
						message += "NIK & Nama Ibu tidak sesuai data Dukcapil.\n\n";
						miss++;
					}

					loader.IsVisible = false;
					// Makes the child panel visible again after the loader, through the same
					// helper used on first entry.
					displayDokumentasiAnak();
				}
			}
			else
			{
				message += "Cek data Dukcapil orang tua anak tidak bisa diteruskan.\n\n";
			}

			// filtered_m_lks_anak is a page field. An empty list means the LKS choices were
			// narrowed down to nothing.
			if (filtered_m_lks_anak.Count == 0)
			{
				message += "- Pilihan LKS tidak ditemukan setelah dipersempit!\n";
				miss++;
			}

			// A hidden picker is not required, so an empty selection counts only when the picker
			// is visible.
			if (this.KebutuhanAnakPicker.SelectedIndices.Count == 0 && KebutuhanAnakPicker.IsVisible)
			{
				message += "Kebutuhan anak belum dipilih.\n";
				miss++;
			}
			
			// jika isian rekomendasi kosong
			if (RekomendasiText.Text == "")
			{
				// Only an exactly empty string fails here; whitespace-only text passes.
				message += "Pastikan Isian Rekomendasi Terisi.\n";
				miss++;
			}

			// Wali
			if (this.DataWali.IsVisible)
			{
				// Guardian checks run only while the guardian section is visible; the loader is
				// shown around the KYC call in the same way as above.
				displayLoader();

				AppResponseMessage cekKycWali = await this.CekKycLengkapCapilWali();
				loader.IsVisible = false;
				displayDokumentasiAnak();

				// A null result is reported as a network problem. A message that matches none of
				// the known strings below adds no failure.
				if (cekKycWali == null){
					message += "Terjadi kesalahan cek data Wali Anak, periksa jaringan anda\n";
					miss++;
				}
				else if (cekKycWali.message == "Percobaan cek NIK terlalu sering! Tunggu beberapa saat.")
				{
					message += "Percobaan cek data Dukcapil Wali Anak terlalu sering, tunggu beberapa saat.\n";
					miss++;
				}
				else if (cekKycWali.message == "Data capil tidak sesuai")
				{
					message += "\nPengecekan data Dukcapil Wali mengalami kegagalan.\n";
					// For this message, data is plain text and is appended as is.
					message += (string)cekKycWali.data + "\n";
					miss++;
				}
				else if (cekKycWali.message == "Data input capil tidak sesuai")
				{
					message += "Pengecekan data Dukcapil Wali mengalami kegagalan di poin-poin berikut :\n";
					// For this message, data is a JSON array of strings, and each string becomes
					// one bullet line.
					foreach (string item in JsonConvert.DeserializeObject<List<string>>((string)cekKycWali.data))
					{
						message += "- " + item + "\n";
					}
					miss++;
				}

				if (this.img_ktp_wali.Source is null)
				{
					message += "- Foto KTP Wali belum terisi.\n";
					miss++;
				}
				// Coordinates are filled by GetPictureAndCoordinate through AmbilGambarKTPWali, so
				// an empty label means the GPS step has not succeeded.
				if (this.latitude_ktp_wali.Text == "" || this.longitude_ktp_wali.Text == "")
				{
					message += "- Koordinat KTP Wali belum terisi.\n";
					miss++;
				}
			}

			// Moves on only with zero failures; otherwise the combined message is shown and the
			// panel stays open.
			if (miss == 0)
			{
				DokumentasiAnak.IsVisible = false;
				DokumentasiPpks.IsVisible = true;
			}
			else
			{
				await DisplayAlert("Peringatan", message, "Ok");
			}
		}

		private void BackDokumentasiDifabel(System.Object sender, System.EventArgs e)
		{
			DokumentasiDifabel.IsVisible = false;
			DataJenisPpks.IsVisible = true;
		}

		private async void NextDokumentasiDifabel(System.Object sender, System.EventArgs e)
		{
			int miss = 0;
			string message = "";

			if (miss == 0)
			{
				DokumentasiDifabel.IsVisible = false;
				DokumentasiPpks.IsVisible = true;
			}
			else
			{
				await DisplayAlert("Peringatan", message, "Ok");
			}
		}


		private void BackDokumentasiLansia(System.Object sender, System.EventArgs e)
		{
			DokumentasiLansia.IsVisible = false;
			DataJenisPpks.IsVisible = true;
		}

		private async void NextDokumentasiLansia(System.Object sender, System.EventArgs e)
		{
			int miss = 0;
			string message = "";
			// Each dropdown goes through the same JSON round trip. With no selection,
			// SerializeObject(null) gives "null", which deserializes back to null, and that is
			// what the checks below test for.
			var struktur_kartu_keluarga = JsonConvert.DeserializeObject<m_struktur_kartu_keluarga>(JsonConvert.SerializeObject(this.StrukturKartuKeluargaDropDown.SelectedItem));
			var bantuan_pernah_diterima = JsonConvert.DeserializeObject<m_bantuan_pernah_diterima>(JsonConvert.SerializeObject(this.BantuanYangPernahDiterimaLansiaDropDown.SelectedItem));
			var kepemilikan_tempat_tinggal = JsonConvert.DeserializeObject<m_kepemilikan_tempat_tinggal>(JsonConvert.SerializeObject(this.KepemilikanTempatTinggalDropDown.SelectedItem));
			var kondisi_tempat_tinggal = JsonConvert.DeserializeObject<m_kondisi_tempat_tinggal>(JsonConvert.SerializeObject(this.KondisiTempatTinggalDropDown.SelectedItem));
			var tempat_tinggal = JsonConvert.DeserializeObject<m_tempat_tinggal_lansia>(JsonConvert.SerializeObject(this.TempatTinggalLansiaDropDown.SelectedItem));
			var kemampuan_aktivitas_hari = JsonConvert.DeserializeObject<m_kemampuan_aktivitas>(JsonConvert.SerializeObject(this.KemampuanAktivitasSehariHariDropDown.SelectedItem));
			var kemampuan_aktivitas_hari_hari = JsonConvert.DeserializeObject<m_kemampuan_aktivitas>(JsonConvert.SerializeObject(this.KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedItem));
			var masalah_utama_lansia = JsonConvert.DeserializeObject<m_masalah_yg_dialami_lansia>(JsonConvert.SerializeObject(this.MasalahYgDialamiLansiaDropDown.SelectedItem));

			// Dropdown checks stop at the first missing choice, one alert at a time, unlike the
			// text checks further down, which are gathered into one list.
			if (bantuan_pernah_diterima == null)
			{
				await DisplayAlert("Peringatan", "Bantuan yang pernah diterima belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (struktur_kartu_keluarga == null)
			{
				await DisplayAlert("Peringatan", "Dokumen kartu keluarga belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (kepemilikan_tempat_tinggal == null)
			{
				await DisplayAlert("Peringatan", "Kepemilikan tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (kondisi_tempat_tinggal == null)
			{
				await DisplayAlert("Peringatan", "Kondisi tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (tempat_tinggal == null)
			{
				await DisplayAlert("Peringatan", "Tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (kemampuan_aktivitas_hari == null)
			{
				await DisplayAlert("Peringatan", "Kemampuan Aktifitas sehari-hari belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (kemampuan_aktivitas_hari_hari == null)
			{
				await DisplayAlert("Peringatan", "Kemampuan Aktivitas Instrumental Sehari-hari belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else if (masalah_utama_lansia == null)
			{
				await DisplayAlert("Peringatan", "Penyakit/Masalah utama yang dialami lansia belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
				return;
			}
			else
			{
				if (this.NamaIbuLansiaText.Text == "")
				{
					message += "- Nama Ibu Kandung dari lansia belum terisi.\n";
					miss++;
				}

				if (this.KebutuhanLansiaPicker.SelectedIndices.Count == 0 && this.KebutuhanLansiaPicker.IsVisible)
				{
					message += "- Kebutuhan lansia belum dipilih.\n";
					miss++;
				}

				// The header is added only when at least one check failed, so a passing form
				// produces no text.
				if (message != "")
				{
					message = "Pengecekan data lansia mengalami kegagalan di poin-poin berikut :\n" + message;
				}
			}

			if (miss == 0)
			{
				DokumentasiLansia.IsVisible = false;
				DokumentasiPpks.IsVisible = true;
			}
			else
			{
				await DisplayAlert("Peringatan", message, "Ok");
			}
		}

		private void BackDokumentasiTppoPmib(System.Object sender, System.EventArgs e)
		{
			DokumentasiTppoPmib.IsVisible = false;
			DataJenisPpks.IsVisible = true;
		}

		private async void NextDokumentasiTppoPmib(System.Object sender, System.EventArgs e)
		{
			int miss = 0;
			string message = "";

			// Uses the same visibility rule as the other needs pickers: a hidden picker does not
			// block progress.
			if (KebutuhanTppoPmibPicker.SelectedIndices.Count == 0 && KebutuhanTppoPmibPicker.IsVisible)
			{
				message += "- Kebutuhan Keluarga TPPO/PMIB belum dipilih.\n";
				miss++;
			}

			if (message != "")
			{
				message = "Pengecekan data Keluarga TPPO/PMIB mengalami kegagalan di poin-poin berikut :\n" + message;
			}

			if (miss == 0)
			{
				DokumentasiTppoPmib.IsVisible = false;
				DokumentasiPpks.IsVisible = true;
			}
			else
			{
				await DisplayAlert("Peringatan", message, "Ok");
			}
		}

		private void displayDokumentasiPpks()
		{
			DataJenisPpks.IsVisible = false;
			DokumentasiPpks.IsVisible = true;
		}

		/// <summary>
		/// Mirrors the routing in NextJenisPpks. A category without its own panel returns straight
		/// to the PPKS type panel.
		/// </summary>
		private void BackDokumentasiPpks(System.Object sender, System.EventArgs e)
		{
			if (category == "Anak")
			{
				DokumentasiAnak.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
			}
			else if (category == "Difabel")
			{
				DokumentasiDifabel.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
			}
			else if (category == "Lansia")
			{
				DokumentasiLansia.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
			}
			else if (category == "TPPO-PMIB")
			{
				DokumentasiTppoPmib.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
			}
			else
			{
				DataJenisPpks.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
			}
		}

		// --- PICTURE HANDLER ---
		private async Task<bool> GetPictureAndCoordinate(string message, Image image_control, Label label_lat, Label label_lon, Label label_accuracy)
		{
			// Ends up true once the outer block finishes, even when the camera or GPS step failed,
			// because the inner catches show an alert and carry on. Only an exception escaping
			// those handlers leaves it false.
			bool return_bol = false;

			try
			{
				await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Gambar rumah tidak boleh tertutup teks apapun.", "Ok");

				try
				{
					// ===============
					// KAMERA
					// ===============
					FileResult photo = await Device.InvokeOnMainThreadAsync<FileResult>(async () => await MediaPicker.CapturePhotoAsync());

					if (photo != null)
					{
						// save the file into local storage
						string localFilePath = await ImageHandler.SavePhotoToCacheAsync(photo);
						System.Console.WriteLine("CapturePhotoAsync COMPLETED: " + localFilePath);

						if (message == "individu")
						{
							path_foto_individu = localFilePath;
						}
						else if (message == "ktp")
						{
							path_foto_ktp = localFilePath;
						}
						else if (message == "tempat_tinggal")
						{
							path_foto_tempat_tinggal = localFilePath;
						}
						else if (message == "kk")
						{
							path_foto_kk = localFilePath;
						}
						else if (message == "bantuan")
						{
							path_foto_bantuan = localFilePath;
						}
						else if (message == "ktp_wali")
						{
							path_foto_ktp_wali = localFilePath;
						}

						AppGlobal.console_log("path_foto " + message, localFilePath);

						ImageSource photoSource = ImageSource.FromFile(localFilePath);
						// Shows the cached file in the caller's Image control, so the Source is
						// non-null afterwards; the panel validators check that.
						image_control.Source = photoSource;
					}
					else
					{
						await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
					}
				}
				catch (FeatureNotSupportedException)
				{
					await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
				}
				catch (PermissionException)
				{
					await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
				}
				catch (Exception)
				{
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				// ===============
				// GPS
				// ===============
				try
				{
					Xamarin.Essentials.Location result = null;
					if (result == null)
					{
						await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");

						// Asks for the best accuracy with a 15-second timeout. GetLocationAsync
						// returns null when no fix is obtained.
						var request = new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Best, TimeSpan.FromSeconds(15));
						var cancellationSource = new System.Threading.CancellationTokenSource();
						result = await Xamarin.Essentials.Geolocation.GetLocationAsync(request, cancellationSource.Token);

						if (result == null)
						{
							await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
						}
						else if (result != null)
						{
							// Accuracy is in meters and rounded through
							// DataHandling.pembulatan2Digit before being shown.
							label_accuracy.Text = "Data GPS Berhasil Diambil! (Akurasi " + DataHandling.pembulatan2Digit((double)result.Accuracy) + " meter)";
							// Formats with en-US so the decimal separator is a dot on every device
							// locale, for example "-6.2" rather than "-6,2".
							label_lat.Text = result.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
							label_lon.Text = result.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));
						}
					}
					else
					{
						label_accuracy.Text = "Data GPS Berhasil Diambil! (Akurasi " + DataHandling.pembulatan2Digit((double)result.Accuracy) + " meter)";
						label_lat.Text = result.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
						label_lon.Text = result.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));
					}
				}
				catch (FeatureNotSupportedException)
				{
					await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
				}
				catch (FeatureNotEnabledException)
				{
					await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
				}
				catch (PermissionException)
				{
					await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
				}
				catch (Exception)
				{
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				// Reached after both the photo and GPS steps, whether or not either one produced
				// data.
				return_bol = true;
			}
			catch (Exception)
			{
			}

			return return_bol;
		}

		/// <summary>
		/// Same capture flow as GetPictureAndCoordinate, but without GPS. The keys here are whole
		/// labels, tested in separate if statements.
		/// </summary>
		private async Task<bool> GetPicture(string message, Image image_control)
		{
			bool return_bol = false;
			try
			{
				await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto objek tidak boleh tertutup teks apapun.", "Ok");
				try
				{
					// TRIGGER KAMERA HP
					FileResult photo = await Device.InvokeOnMainThreadAsync<FileResult>(async () => await MediaPicker.CapturePhotoAsync());
					await Task.Delay(100);

					if (photo != null)
					{
						// save the file into local storage
						string localFilePath = await ImageHandler.SavePhotoToCacheAsync(photo);
						System.Console.WriteLine("CapturePhotoAsync COMPLETED: " + localFilePath);

						if (message == "Bukti Ayah Meninggal")
						{
							path_foto_bukti_meninggal_ayah = localFilePath;
						}
						if (message == "Bukti Ibu Meninggal")
						{
							path_foto_bukti_meninggal_ibu = localFilePath;
						}
						if (message == "Bukti Orang Tua Tidak Ditemukan")
						{
							path_foto_bukti_ortu_tidak_ditemukan = localFilePath;
						}

						AppGlobal.console_log("path_foto " + message, localFilePath);

						ImageSource photoSource = ImageSource.FromFile(localFilePath);
						image_control.Source = photoSource;
					}
					else
					{
						await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
					}
				}
				catch (FeatureNotSupportedException)
				{
					await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
				}
				catch (PermissionException)
				{
					await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
				}
				catch (Exception)
				{
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				return_bol = true;
			}
			catch (Exception)
			{
			}

			return return_bol;
		}
		// --- PICTURE HANDLER ---

		private void CheckPekerjaan(System.Object sender, System.EventArgs e)
		{
			// A null selection leaves the manual field's visibility unchanged. Occupation id 89
			// shows the free-text entry, and any other id hides it.
			if (this.PekerjaanDropDown.SelectedItem != null)
			{
				var value = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(this.PekerjaanDropDown.SelectedItem));
				if (value.id_pekerjaan_utama == 89)
				{
					IsiManualPekerjaanTarget.IsVisible = true;
				}
				else
				{
					IsiManualPekerjaanTarget.IsVisible = false;
				}
			}
		}

		private void CheckPekerjaanSekarang(System.Object sender, System.EventArgs e)
		{
			if (this.PekerjaanSekarangDropDown.SelectedItem != null)
			{
				var value = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(this.PekerjaanSekarangDropDown.SelectedItem));
				if (value.id_pekerjaan_utama == 89)
				{
					IsiManualPekerjaanSekarangTarget.IsVisible = true;
				}
				else
				{
					IsiManualPekerjaanSekarangTarget.IsVisible = false;
				}
			}
		}

		private void CheckPekerjaanWali(System.Object sender, System.EventArgs e)
		{
			if (this.PekerjaanWaliDropDown.SelectedItem != null)
			{
				var value = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(this.PekerjaanWaliDropDown.SelectedItem));
				if (value.id_pekerjaan_utama == 89)
				{
					IsiManualPekerjaanWaliTarget.IsVisible = true;
				}
				else
				{
					IsiManualPekerjaanWaliTarget.IsVisible = false;
				}
			}
		}

		private void CheckStatusTppoPmib(System.Object sender, System.EventArgs e)
		{
			// A direct cast, so the selected item must be an m_status_tppo_pmib. Only "Ya" shows
			// the questionnaire.
			var value = (m_status_tppo_pmib)this.StatusTppoPmibDropDown.SelectedItem;
			if (value.status_tppo_pmib == "Ya")
			{
				KuesionerTppoPmib.IsVisible = true;
			}
			else
			{
				KuesionerTppoPmib.IsVisible = false;
			}
		}

		private void CheckKondisiEkonomi(System.Object sender, System.EventArgs e)
		{
			var value = (m_kondisi_ekonomi)this.KondisiEkonomiDropDown.SelectedItem;
			// Only "Memiliki Hutang" makes the debt amount editable. Any other choice locks the
			// field and resets it to "0".
			if (value.kondisi_ekonomi == "Memiliki Hutang")
			{
				JumlahHutangText.IsReadOnly = false;
			}
			else
			{
				JumlahHutangText.IsReadOnly = true;
				JumlahHutangText.Text = "0";
			}
		}

		private async void AmbilGambarIndividu(System.Object sender, EventArgs e)
		{
			// The boolean result is ignored. Success shows up through img_individu and the
			// coordinate labels instead.
			await GetPictureAndCoordinate("individu", this.img_individu, this.latitude_individu, this.longitude_individu, this.accuracy_individu);
		}

		private async void AmbilGambarKTP(System.Object sender, EventArgs e)
		{
			await GetPictureAndCoordinate("ktp", this.img_ktp, this.latitude_ktp, this.longitude_ktp, this.accuracy_ktp);
		}

		private async void AmbilGambarKTPWali(System.Object sender, EventArgs e)
		{
			await GetPictureAndCoordinate("ktp_wali", this.img_ktp_wali, this.latitude_ktp_wali, this.longitude_ktp_wali, this.accuracy_ktp_wali);
		}
	}
}
