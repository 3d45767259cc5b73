/*
 * Moves between the documentation, assessment and location-documentation panels of the
 * TambahTitikPpks form by switching panel visibility, and captures photos with GPS coordinates.
 * Which panel comes next or before depends on shared page state: category, the surveyor's
 * poverty-statement checkboxes, and sikspadu_transaction_table, which decides whether the
 * assessment panel is shown or skipped. The photo helpers save each capture to cache, store its
 * path in a slot-specific field and fill the image and coordinate labels that NextDokumentasiPpks
 * later checks. Picker handlers show manual-entry fields or lock the debt amount based on the
 * chosen item.
 */
using FFImageLoading;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using evvovel;
using appglobal;
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static appglobal.AppGlobal;

namespace evvovel {
	public partial class TambahTitikPpks : ContentPage {

		/// <summary>
		/// Category-specific documentation panels take priority when going back; only the remaining
		/// categories fall through to the poverty-statement check below.
		/// </summary>
		private void BackDokumentasiPpks(object sender, EventArgs e) {
			if (category == "Anak") {
				DokumentasiAnak.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
				return;
			}
			else if(category == "Difabel") {
				DokumentasiDifabel.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
				return;
			}
			else if(category == "Lansia") {
				DokumentasiLansia.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
				return;
			}
			else if(category == "TPPO-PMIB") {
				DokumentasiTppoPmib.IsVisible = true;
				DokumentasiPpks.IsVisible = false;
				return;
			}

			// "Ya" returns to DataJenisPpks and "Tidak" returns to PernyataanMiskinPensurvey; if
			// neither box is checked, no panel changes and the user stays here.
			bool pensurvey_pernyataan_miskin_ya = pensurvey_menyatakan_miskin_ya.IsChecked;
			bool pensurvey_pernyataan_miskin_tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;

			if (pensurvey_pernyataan_miskin_ya) {
				DokumentasiPpks.IsVisible = false;
				DataJenisPpks.IsVisible = true;
				return;
			}
			else if (pensurvey_pernyataan_miskin_tidak) {
				DokumentasiPpks.IsVisible = false;
				PernyataanMiskinPensurvey.IsVisible = true;
				return;
			}
		}

		/// <summary>
		/// When photos are allowed, the individual photo and both individual coordinate labels must
		/// be filled before leaving; otherwise the panel goes straight to assessment without any
		/// checks.
		/// </summary>
		private async void NextDokumentasiPpks(object sender, EventArgs e) {
			if (diijinkan_foto) {
				if (img_individu.Source == null) {
					await DisplayAlert("Peringatan", "Foto Individu belum terisi!", "Ok");
				}
				else if ( latitude_individu.Text == "" || longitude_individu.Text == "") {
					await DisplayAlert("Peringatan", "Koordinat Individu belum terisi!", "Ok");
				}
				else {
					DokumentasiPpks.IsVisible = false;
					// The two assessment transaction tables skip DataAssessment and jump to
					// location documentation; BackDokumentasiLokasiPpks mirrors this test so that
					// going back returns to the same panel.
					if(sikspadu_transaction_table != "assessment-p3ke" && sikspadu_transaction_table != "assessment-usulan-dtks") {
						DataAssessment.IsVisible = true;
					}
					else {
						DokumentasiLokasiPpks.IsVisible = true;
						// The KK label marks the family-card photo as required only for the Lansia
						// category, matching the same branch in NextAssessment.
						if(category == "Lansia") {
							LabelDokumentasiKK.Text = "Dokumentasi KK (Wajib)";
						}
						else {
							LabelDokumentasiKK.Text = "Dokumentasi KK (Jika Ada)";
						}
					}
				}
			}
			else {
				DokumentasiPpks.IsVisible = false;
				DataAssessment.IsVisible = true;
			}
		}

		private void BackAssessment(object sender, EventArgs e) {
			DokumentasiPpks.IsVisible = true;
			DataAssessment.IsVisible = false;
		}

		private void NextAssessment(object sender, EventArgs e) {
			DokumentasiLokasiPpks.IsVisible = true;
			DataAssessment.IsVisible = false;
			if (category == "Lansia") {
				LabelDokumentasiKK.Text = "Dokumentasi KK (Wajib)";
			}
			else {
				LabelDokumentasiKK.Text = "Dokumentasi KK (Jika Ada)";
			}
		}

		/// <summary>
		/// Reverses NextDokumentasiPpks: for "assessment-p3ke" or "assessment-usulan-dtks" the
		/// assessment panel was skipped, so going back returns to DokumentasiPpks instead.
		/// </summary>
		private void BackDokumentasiLokasiPpks(object sender, EventArgs e) {
			DokumentasiLokasiPpks.IsVisible = false;
			if (sikspadu_transaction_table != "assessment-p3ke" && sikspadu_transaction_table != "assessment-usulan-dtks") {
				DataAssessment.IsVisible = true;
			}
			else {
				DokumentasiPpks.IsVisible = true;
			}
		}

		/// <summary>
		/// Shows instructions, takes a photo, then always attempts a GPS fix, even if the capture
		/// was cancelled or failed. The message both appears in the prompt and selects which path
		/// field receives the photo.
		/// </summary>
		async Task<bool> GetPictureAndCoordinate(string message, Image image_control, Label label_lat, Label label_lon, Label label_accuracy) {
			bool result = false;
			try {
				await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto objek tidak boleh tertutup teks apapun.", "Ok");
				try {
					var res = await MediaPicker.CapturePhotoAsync();
					if (res != null) {
						// The captured file is copied into the cache, and that cached path, not
						// the picker result, is stored and displayed.
						string path_foto = await appglobal.ImageHandler.SavePhotoToCacheAsync(res);
						Console.WriteLine("CapturePhotoAsync COMPLETED: " + path_foto);

						// An unmatched message still shows the image but stores its path in none
						// of these fields.
						if (message == "individu") {
							path_foto_individu = path_foto;
						}
						else if (message == "ktp") {
							path_foto_ktp = path_foto;
						}
						else if (message == "tempat_tinggal") {
							path_foto_tempat_tinggal = path_foto;
						}
						else if (message == "kk") {
							path_foto_kk = path_foto;
						}
						else if (message == "bantuan") {
							path_foto_bantuan = path_foto;
						}
						else if (message == "ktp_wali") {
							path_foto_ktp_wali = path_foto;
						}
						else if (message == "Surat Keterangan Meninggal") {
							path_foto_surat_keterangan_meninggal = path_foto;
						}
						else if (message == "Tempat Tinggal Penolak Survey") {
							path_foto_tempat_tinggal_menolak_disurvey = path_foto;
						}
						else if (message == "Bukti Survey Tidak Ditemukan") {
							path_foto_tidak_ditemukan = path_foto;
						}

						// Logs the stored path together with which photo slot it came from.
						console_log("path_foto " + message, path_foto);

						ImageSource imageSource = ImageSource.FromFile(path_foto);
						image_control.Source = imageSource;
					}
					else {
						await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
					}
				}
				catch (FeatureNotSupportedException fnsEx) {
					await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
				}
				catch (PermissionException pEx) {
					await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
				}
				catch (Exception ex) {
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}
				//Get GPS Location
				try {
					Location location = null;
					if (location == null) {
						await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");

						// Asks for the best accuracy with a 15-second timeout; the token source is
						// never cancelled, so only the timeout limits the wait.
						var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(15));
						var cts = new System.Threading.CancellationTokenSource();
						location = await Geolocation.GetLocationAsync(request, cts.Token);
						if (location != null) {
							label_accuracy.Text = string.Format("Data GPS Berhasil Diambil! (Akurasi {0} meter)", location.Accuracy.Value.pembulatan2Digit());
							// Formatting with en-US forces a period as the decimal separator
							// whatever the device locale, so for example -6.2 is never written as
							// -6,2.
							label_lat.Text = location.Latitude.ToString(CultureInfo.CreateSpecificCulture("en-US"));
							label_lon.Text = location.Longitude.ToString(CultureInfo.CreateSpecificCulture("en-US"));
						}
						else {
							await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
						}
					}
					else if (location != null) {
						label_accuracy.Text = string.Format("Data GPS Berhasil Diambil! (Akurasi {0} meter)", location.Accuracy.Value.pembulatan2Digit());
						label_lat.Text = location.Latitude.ToString(CultureInfo.CreateSpecificCulture("en-US"));
						label_lon.Text = location.Longitude.ToString(CultureInfo.CreateSpecificCulture("en-US"));
					}

				}
				catch (FeatureNotSupportedException fnsEx) {
					await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
				}
				catch (FeatureNotEnabledException fneEx) {
					await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
				}
				catch (PermissionException pEx) {
					await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
				}
				catch (Exception ex) {
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				// The inner handlers catch camera and GPS failures and show them to the user, so
				// those cases still reach this line; false comes back only when something outside
				// those handlers throws, such as the first instruction alert.
				result = true;
			}
			catch (Exception e) {

			}


			return result;

		}
		/// <summary>
		/// Same photo flow as GetPictureAndCoordinate without the GPS step, used for the
		/// parent-death and missing-parent proof photos.
		/// </summary>
		async Task<bool> GetPicture(string message, Image image_control) {

			bool result = false;
			try {
				await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto objek tidak boleh tertutup teks apapun.", "Ok");
				try {
					var res = await MediaPicker.CapturePhotoAsync();
					if (res != null) {
						string path_foto = await appglobal.ImageHandler.SavePhotoToCacheAsync(res);
						Console.WriteLine("CapturePhotoAsync COMPLETED: " + path_foto);

						// These are independent ifs rather than else-if, but the messages differ,
						// so at most one path field is set.
						if (message == "Bukti Ayah Meninggal") {
							path_foto_bukti_meninggal_ayah = path_foto;
						}
						if (message == "Bukti Ibu Meninggal") {
							path_foto_bukti_meninggal_ibu = path_foto;
						}
						if (message == "Bukti Orang Tua Tidak Ditemukan") {
							path_foto_bukti_ortu_tidak_ditemukan = path_foto;
						}

						console_log("path_foto " + message, path_foto);

						ImageSource imageSource = ImageSource.FromFile(path_foto);
						image_control.Source = imageSource;
					}
					else {
						await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
					}
				}
				catch (FeatureNotSupportedException fnsEx) {
					await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
				}
				catch (PermissionException pEx) {
					await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
				}
				catch (Exception ex) {
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}
				
				// As in GetPictureAndCoordinate, caught camera failures still lead to true here.
				result = true;
			}
			catch (Exception e) {

			}


			return result;

		}

		/// <summary>
		/// Shows the manual job-entry field only when the chosen job has id 89, and hides it for
		/// any other choice.
		/// </summary>
		private void CheckPekerjaan(object sender, EventArgs e) {
			if (PekerjaanDropDown.SelectedItem != null) {
				// Round-trips the selected item through JSON to turn it into
				// master_pekerjaan_utama, which works for any item whose property names match.
				var SelectedItem = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanDropDown.SelectedItem));

				if (SelectedItem.id_pekerjaan_utama == 89) {
					IsiManualPekerjaanTarget.IsVisible = true;
				}
				else {
					IsiManualPekerjaanTarget.IsVisible = false;
				}
			}
		}


		/// <summary>
		/// Same id-89 rule as CheckPekerjaan, applied to the current-job picker and its own
		/// manual-entry field.
		/// </summary>
		private void CheckPekerjaanSekarang(object sender, EventArgs e) {
			if (PekerjaanSekarangDropDown.SelectedItem != null) {
				var SelectedItem = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanSekarangDropDown.SelectedItem));

				if (SelectedItem.id_pekerjaan_utama == 89) {
					IsiManualPekerjaanSekarangTarget.IsVisible = true;
				}
				else {
					IsiManualPekerjaanSekarangTarget.IsVisible = false;
				}
			}
		}

		/// <summary>
		/// Same id-89 rule, applied to the guardian's job picker.
		/// </summary>
		private void CheckPekerjaanWali(object sender, EventArgs e) {
			if (PekerjaanWaliDropDown.SelectedItem != null) {
				var SelectedItem = JsonConvert.DeserializeObject<master_pekerjaan_utama>(JsonConvert.SerializeObject(PekerjaanWaliDropDown.SelectedItem));

				if (SelectedItem.id_pekerjaan_utama == 89) {
					IsiManualPekerjaanWaliTarget.IsVisible = true;
				}
				else {
					IsiManualPekerjaanWaliTarget.IsVisible = false;
				}
			}
		}

		/// <summary>
		/// The debt amount is editable only for "Memiliki Hutang"; any other condition locks it and
		/// resets it to "0" so an earlier amount does not stay in the field.
		/// </summary>
		private void CheckKondisiEkonomi(object sender, EventArgs e) {
			if (((Picker)sender).SelectedItem != null) {
				if (((m_kondisi_ekonomi)KondisiEkonomiDropDown.SelectedItem).kondisi_ekonomi == "Memiliki Hutang")
				{
					JumlahHutangText.IsReadOnly = false;
				}
				else {
					JumlahHutangText.IsReadOnly = true;
					JumlahHutangText.Text = "0";
				}
			}
		}

		/// <summary>
		/// Only this slot's image and coordinates are checked by NextDokumentasiPpks; the returned
		/// bool is ignored here and in the other capture handlers.
		/// </summary>
		private async void AmbilGambarIndividu(object sender, EventArgs e) {
			await GetPictureAndCoordinate("individu", img_individu, latitude_individu, longitude_individu, accuracy_individu);
			
		}

		/// <summary>
		/// Fills the ID-card photo and its own latitude, longitude and accuracy labels, using the
		/// "ktp" path field.
		/// </summary>
		private async void AmbilGambarKTP(object sender, EventArgs e) {
			await GetPictureAndCoordinate("ktp", img_ktp, latitude_ktp, longitude_ktp, accuracy_ktp);
			
		}

		/// <summary>
		/// Uses the "ktp_wali" message so the path goes to path_foto_ktp_wali.
		/// </summary>
		private async void AmbilGambarKTPWali(object sender, EventArgs e) {
			await GetPictureAndCoordinate("ktp_wali", img_ktp_wali, latitude_ktp_wali, longitude_ktp_wali, accuracy_ktp_wali);

		}

		/// <summary>
		/// The "tempat_tinggal" message routes the path to path_foto_tempat_tinggal.
		/// </summary>
		private async void AmbilGambarTempatTinggal(object sender, EventArgs e) {
			await GetPictureAndCoordinate("tempat_tinggal", img_tempat_tinggal, latitude_tempat_tinggal, longitude_tempat_tinggal, accuracy_tempat_tinggal);
			
		}

		/// <summary>
		/// The KK photo is captured here whether the label says required or optional; nothing in
		/// these handlers enforces the Lansia requirement.
		/// </summary>
		private async void AmbilGambarKK(object sender, EventArgs e) {
			await GetPictureAndCoordinate("kk", img_kk, latitude_kk, longitude_kk, accuracy_kk);
			
		}

		/// <summary>
		/// Stores the bantuan photo path and fills its coordinate labels, like the other capture
		/// handlers.
		/// </summary>
		private async void AmbilGambarBantuan(object sender, EventArgs e) {
			await GetPictureAndCoordinate("bantuan", img_bantuan, latitude_bantuan, longitude_bantuan, accuracy_bantuan);

		}

	}
}
