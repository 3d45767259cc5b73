/*
 * Lets a surveyor mark a prelist entry as not found, deceased or refusing the survey, backed by a
 * photo and a GPS fix. Each outcome has four handlers: a start handler that confirms and opens
 * that outcome's documentation panel, a retake handler, a back handler that returns to the list,
 * and a save handler that uploads to GeotagApiHandler. The start and retake handlers call
 * GetPictureAndCoordinate, which fills the panel's image and coordinate labels and stores the
 * cached photo path in a per-outcome field. The start handler sets selected_prelist_survey from
 * the tapped button, and the save handler reads the NIK from it, so a start handler must run
 * before its save handler.
 */
using System;
using Xamarin.Essentials;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Timers;
using appglobal;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

using System.Globalization;

namespace evvovel
{
	public partial class TambahTitik : ContentPage
	{
		/// <summary>
		/// Shows an instruction alert, captures a photo, then asks for a location. The photo step
		/// and the location step have separate try blocks, so a camera failure still goes on to the
		/// GPS attempt. The message both fills the prompts and picks which path field gets the
		/// cached photo path, so it must match one of the three literals exactly. Returns true once
		/// both steps have run, even if either showed an error alert.
		/// </summary>
		private async Task<bool> GetPictureAndCoordinate(string message, Image image_control, Label label_lat, Label label_lon)
		{
			bool result = false;

			try
			{
				await DisplayAlert("Petunjuk", "Ambil foto " + message + " tampak depan secara mendatar (landscape). Gunakan kamera standar, jangan gunakan GPS Map Camera. Foto objek tidak boleh tertutup teks apapun.", "Ok");

				//Take Photo
				try
				{

					// A null result, such as when the user leaves the camera without a photo, goes
					// to the else branch alert and leaves the image and path as they were.
					FileResult photo = await MediaPicker.CapturePhotoAsync();
					if (photo != null)
					{
						// The cached copy's path is what the save handlers later send to the API,
						// not the picker's own file.
						string path = await appglobal.ImageHandler.SavePhotoToCacheAsync(photo);
						Console.WriteLine("CapturePhotoAsync COMPLETED: " + path);
						if (message == "Tempat Tinggal Almarhum") path_foto_tempat_tinggal_meninggal = path;
						else if (message == "Tempat Tinggal Penolak Survey") path_foto_tempat_tinggal_menolak_disurvey = path;
						else if (message == "Bukti Survey Tidak Ditemukan") path_foto_tidak_ditemukan = path;
						appglobal.AppGlobal.console_log("path_foto " + message, path);
						// Setting Source to a non-null value is what the save handlers treat as
						// proof that a photo exists.
						var imgsrc = ImageSource.FromFile(path);
						image_control.Source = imgsrc;
					}
					else
					{
						await DisplayAlert("Peringatan", "Gagal mengambil gambar! Pastikan hak akses untuk Kamera & Media Penyimpan diijinkan penuh. Gunakan kamera standar atau Open Camera di playstore jika ada kendala, bukan GPS Map Camera", "Ok");
					}
				}
				catch (FeatureNotSupportedException fnsEx)
				{
					await DisplayAlert("Peringatan", "Kamera tidak disupport device!", "Ok");
				}
				catch (PermissionException pEx)
				{
					await DisplayAlert("Peringatan", "Kamera tidak diijinkan!", "Ok");
				}
				catch (Exception ex)
				{
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				//Location
				try
				{
					Location location = null;


					if (location == null)
					{
						await DisplayAlert("Info", "Sistem akan mencoba mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps).", "Ok");

						// Asks for best accuracy with a 15 second timeout, so each capture waits
						// for a live fix rather than using a last known location.
						var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(15));
						var cts = new CancellationTokenSource();
						location = await Geolocation.GetLocationAsync(request, cts.Token);
						
						// With no fix the coordinate labels keep their previous text. On a first
						// capture that text is empty, which blocks saving until a retake succeeds.
						if (location == null)
						{
							await DisplayAlert("Peringatan", "Sistem masih gagal mengambil data lokasi secara realtime, pastikan GPS anda menyala, diijinkan untuk aplikasi dan berjalan normal (cek Google Maps). Kemudian tekan tombol Ambil Ulang Gambar", "Ok");
						} else {
							if (location != null)
							{
								// The en-US culture keeps a period as the decimal separator, so
								// -6.2 is written as "-6.2" and not "-6,2" under a comma locale.
								// These label strings go unchanged to the API.
								label_lat.Text = location.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
								label_lon.Text = location.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));

							}
						}
					}
					else
					{
						if (location != null)
						{
							label_lat.Text = location.Latitude.ToString(new System.Globalization.CultureInfo("en-US"));
							label_lon.Text = location.Longitude.ToString(new System.Globalization.CultureInfo("en-US"));

						}
					}

					
				}
				catch (FeatureNotSupportedException fnsEx)
				{
					await DisplayAlert("Peringatan", "GPS tidak disupport device!", "Ok");
				}
				catch (FeatureNotEnabledException fneEx)
				{
					await DisplayAlert("Peringatan", "GPS tidak dihidupkan!", "Ok");
				}
				catch (PermissionException pEx)
				{
					await DisplayAlert("Peringatan", "GPS tidak diijinkan!", "Ok");
				}
				catch (Exception ex)
				{
					await DisplayAlert("Peringatan", "Terjadi kesalahan pada sistem!", "Ok");
				}

				result = true;

			} catch (Exception ex)
			{
			}

			return result;
		}

		private async void SurveyPrelistTidakDitemukan(System.Object sender, System.EventArgs e)
		{
			// The cast assumes the handler is wired to a Button whose BindingContext is a
			// prelist_survey, as in a bound list row. Any other sender throws
			// InvalidCastException.
			selected_prelist_survey = (appglobal.prelist_survey)((Xamarin.Forms.Button)sender).BindingContext;
			string nik = selected_prelist_survey.nik;
			string nama = selected_prelist_survey.nama;
			var answer = await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik + " atas nama " + nama + " tidak ditemukan?", "Ya", "Tidak");
			if(answer == true)
            {
				prelistSurveyFrame.IsVisible = false;
				DokumentasiTidakDitemukan.IsVisible = true;
				// Only the not-found panel shows the target's name and NIK, for example "Budi
				// (3201...)".
				nama_nik_target_survey.Text = nama + " (" + nik + ")";
				// Capture starts as soon as the panel opens, so the user does not need to press
				// the retake button first.
				bool get_image = await GetPictureAndCoordinate("Bukti Survey Tidak Ditemukan", img_tidak_ditemukan, latitude_tidak_ditemukan, longitude_tidak_ditemukan);
			}
		}

		private async void AmbilGambarBuktiTidakDitemukan(System.Object sender, System.EventArgs e)
		{
			// Runs the same capture again and overwrites the image, the coordinates and
			// path_foto_tidak_ditemukan.
			bool get_image = await GetPictureAndCoordinate("Bukti Survey Tidak Ditemukan", img_tidak_ditemukan, latitude_tidak_ditemukan, longitude_tidak_ditemukan);
		}

		private void BackDokumentasiTidakTemukan(System.Object sender, System.EventArgs e)
		{
			// Clearing the labels and the image means the save checks fail until a new capture
			// sets them again.
			prelistSurveyFrame.IsVisible = true;
			DokumentasiTidakDitemukan.IsVisible = false;
			latitude_tidak_ditemukan.Text = "";
			longitude_tidak_ditemukan.Text = "";
			nama_nik_target_survey.Text = "";
			img_tidak_ditemukan.Source = null;
		}

		private async void SimpanDataTidakDitemukan(System.Object sender, System.EventArgs e)
		{
			// The photo is checked before the coordinates, so a panel missing both reports the
			// missing photo first.
			if (img_tidak_ditemukan.Source == null)
			{
				await DisplayAlert("Peringatan", "Foto Bukti belum terisi!", "Ok");
				return;
			}

			// An empty string is what the back handler writes and what a first capture leaves when
			// GPS gives no fix.
			if (latitude_tidak_ditemukan.Text == "" || longitude_tidak_ditemukan.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
				return;
			}

			displayLoader();

			// Sends the batch code, the NIK of the selected record, the coordinate label text, the
			// cached photo path and the surveyor's notes.
			var response = await appglobal.GeotagApiHandler.insertGeotagTidakDitemukan(kode_batch, selected_prelist_survey.nik, latitude_tidak_ditemukan.Text, longitude_tidak_ditemukan.Text, path_foto_tidak_ditemukan, CatatanPensurveyTidakDitemukanText.Text);

			// On success, PilihSurvey is called with null arguments to show the survey list again.
			if (response.status != false)
			{
				await DisplayAlert("Info", "Data berhasil diupdate tidak ditemukan", "Ok");

				//ViewList
				PilihSurvey(null, null);
			}
			else
			{
				// This exact server message gets a rate-limit alert, and every other failure gets
				// the generic one.
				if (response.message == "Excessive user access")
				{
					await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok");
				}
				else
				{
					await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok");
				}

				// The panel is shown again and the loader hidden, so the user can retry the save
				// without taking the photo again.
				DokumentasiTidakDitemukan.IsVisible = true;
				loader.IsVisible = false;
			}
		}

		private async void SurveyPrelistMeninggal(System.Object sender, System.EventArgs e)
		{
			// Same flow as the not-found start handler, but it opens the deceased panel and shows
			// no name or NIK label.
			selected_prelist_survey = (appglobal.prelist_survey)((Xamarin.Forms.Button)sender).BindingContext;
			string nik = selected_prelist_survey.nik;
			string nama = selected_prelist_survey.nama;
			var answer = await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik + " atas nama " + nama + " meninggal?", "Ya", "Tidak");
			if (answer == true)
			{
				prelistSurveyFrame.IsVisible = false;
				DokumentasiMeninggal.IsVisible = true;
				// The "Tempat Tinggal Almarhum" literal routes the cached path into
				// path_foto_tempat_tinggal_meninggal.
				bool get_image = await GetPictureAndCoordinate("Tempat Tinggal Almarhum", img_tempat_tinggal_meninggal, latitude_tempat_tinggal_meninggal, longitude_tempat_tinggal_meninggal);
			}
		}

		private async void AmbilGambarTempatTinggalMeninggal(System.Object sender, System.EventArgs e)
		{
			// Retake for the deceased panel. It overwrites that panel's image, coordinates and
			// path field.
			bool get_image = await GetPictureAndCoordinate("Tempat Tinggal Almarhum", img_tempat_tinggal_meninggal, latitude_tempat_tinggal_meninggal, longitude_tempat_tinggal_meninggal);
		}

		private void BackDokumentasiMeninggal(System.Object sender, System.EventArgs e)
		{
			// Resets the deceased panel so its save checks fail until a new capture.
			prelistSurveyFrame.IsVisible = true;
			DokumentasiMeninggal.IsVisible = false;
			latitude_tempat_tinggal_meninggal.Text = "";
			longitude_tempat_tinggal_meninggal.Text = "";
			img_tempat_tinggal_meninggal.Source = null;
		}

		private async void SimpanDataMeninggal(System.Object sender, System.EventArgs e)
		{
			// Same validation order as the not-found save: photo first, then both coordinates.
			if (img_tempat_tinggal_meninggal.Source == null)
			{
				await DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
				return;
			}

			if (latitude_tempat_tinggal_meninggal.Text == "" || longitude_tempat_tinggal_meninggal.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
				return;
			}

			displayLoader();

			// Same payload shape as the not-found upload, sent through insertGeotagMeninggal with
			// the deceased panel's fields and notes.
			var response = await appglobal.GeotagApiHandler.insertGeotagMeninggal(kode_batch, selected_prelist_survey.nik, latitude_tempat_tinggal_meninggal.Text, longitude_tempat_tinggal_meninggal.Text, path_foto_tempat_tinggal_meninggal, CatatanPensurveyMeninggalText.Text);

			if (response.status != false)
			{
				await DisplayAlert("Info", "Data berhasil diupdate meninggal", "Ok");

				//ViewList
				PilihSurvey(null, null);
			}
			else
			{
				// Rate-limit and generic failures are told apart by the exact message text, as in
				// the other save handlers.
				if (response.message == "Excessive user access")
				{
					await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok");
				}
				else
				{
					await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok");
				}

				// Restores the deceased panel after a failed upload so it can be saved again.
				DokumentasiMeninggal.IsVisible = true;
				loader.IsVisible = false;
			}
		}

		private async void SurveyPrelistMenolakDisurvey(System.Object sender, System.EventArgs e)
		{
			// Same flow as the other start handlers, but it opens the refused-survey panel.
			selected_prelist_survey = (appglobal.prelist_survey)((Xamarin.Forms.Button)sender).BindingContext;
			string nik = selected_prelist_survey.nik;
			string nama = selected_prelist_survey.nama;
			var answer = await DisplayAlert("Peringatan", "Apakah anda yakin akan menyatakan data " + Environment.NewLine + "NIK " + nik + " atas nama " + nama + " Menolak Disurvey?", "Ya", "Tidak");
			if (answer == true)
			{
				prelistSurveyFrame.IsVisible = false;
				DokumentasiMenolakDisurvey.IsVisible = true;
				// The "Tempat Tinggal Penolak Survey" literal routes the cached path into
				// path_foto_tempat_tinggal_menolak_disurvey.
				bool get_image = await GetPictureAndCoordinate("Tempat Tinggal Penolak Survey", img_tempat_tinggal_menolak_disurvey, latitude_tempat_tinggal_menolak_disurvey, longitude_tempat_tinggal_menolak_disurvey);
			}
		}

		private async void AmbilGambarTempatTinggalMenolakDisurvey(System.Object sender, System.EventArgs e)
		{
			// Retake for the refused-survey panel. It overwrites that panel's image, coordinates
			// and path field.
			bool get_image = await GetPictureAndCoordinate("Tempat Tinggal Penolak Survey", img_tempat_tinggal_menolak_disurvey, latitude_tempat_tinggal_menolak_disurvey, longitude_tempat_tinggal_menolak_disurvey);
		}

		private void BackDokumentasiMenolakDisurvey(System.Object sender, System.EventArgs e)
		{
			// Resets the refused-survey panel and returns to the prelist frame.
			prelistSurveyFrame.IsVisible = true;
			DokumentasiMenolakDisurvey.IsVisible = false;
			latitude_tempat_tinggal_menolak_disurvey.Text = "";
			longitude_tempat_tinggal_menolak_disurvey.Text = "";
			img_tempat_tinggal_menolak_disurvey.Source = null;
		}

		private async void SimpanDataMenolakDisurvey(System.Object sender, System.EventArgs e)
		{
			// Blocks the upload until a photo has been captured for this panel.
			if (img_tempat_tinggal_menolak_disurvey.Source == null)
			{
				await DisplayAlert("Peringatan", "Foto Tempat Tinggal belum terisi!", "Ok");
				return;
			}

			// Both coordinates must be non-empty, and a failed GPS fix on a first capture leaves
			// them empty.
			if (latitude_tempat_tinggal_menolak_disurvey.Text == "" || longitude_tempat_tinggal_menolak_disurvey.Text == "")
			{
				await DisplayAlert("Peringatan", "Gagal mengambil data koordinat GPS! Silahkan Ambil Ulang Gambar", "Ok");
				return;
			}

			displayLoader();

			// Uploads through insertGeotagMenolakDisurvey, using selected_prelist_survey as set by
			// SurveyPrelistMenolakDisurvey.
			var response = await appglobal.GeotagApiHandler.insertGeotagMenolakDisurvey(kode_batch, selected_prelist_survey.nik, latitude_tempat_tinggal_menolak_disurvey.Text, longitude_tempat_tinggal_menolak_disurvey.Text, path_foto_tempat_tinggal_menolak_disurvey, CatatanPensurveyMenolakDisurveyText.Text);

			if (response.status != false)
			{
				await DisplayAlert("Info", "Data berhasil diupdate Menolak Disurvey", "Ok");

				//ViewList
				PilihSurvey(null, null);
			}
			else
			{
				// The exact server message picks the rate-limit alert; anything else gets the
				// generic failure alert.
				if (response.message == "Excessive user access")
				{
					await DisplayAlert("Peringatan", "Percobaan akses terlalu sering, tunggu beberapa saat", "Ok");
				}
				else
				{
					await DisplayAlert("Peringatan", "Data gagal diupdate", "Ok");
				}

				// Shows the panel again and hides the loader so the user can retry.
				DokumentasiMenolakDisurvey.IsVisible = true;
				loader.IsVisible = false;
			}
		}
	}
}
