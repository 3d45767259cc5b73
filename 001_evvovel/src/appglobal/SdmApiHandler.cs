/*
 * Calls remote endpoints under a second path prefix in the same way as the other API wrapper. Read
 * methods return the raw AppResponseMessage or a deserialized list. Update methods post multipart
 * forms and return the upload response unchanged. Unlike the boolean insert methods, update
 * failures come back as a new AppResponseMessage on which fail() has been called. Every date field
 * is written with the yyyy/MM/dd custom format.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Essentials;
using System.IO;
using System.Diagnostics;

namespace appglobal
{
	public class SdmApiHandler
	{
		static public string SDM_REMOTE_PATH = "/mvv/sdm/";

		/// <summary>
		/// Requests the gdps endpoint and returns its response after logging it. Exceptions yield a
		/// default-constructed response.
		/// </summary>
		public static async Task<AppResponseMessage> getDataPendidikanSdm(string nik)
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, SDM_REMOTE_PATH + "gdps");
				AppGlobal.console_log("arm get pendidikan sdm", JsonConvert.SerializeObject(arm));
				return arm;
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
				return new AppResponseMessage();
			}
		}

		/// <summary>
		/// Same as getDataPendidikanSdm, for the gdjs endpoint.
		/// </summary>
		public static async Task<AppResponseMessage> getDataJabatanSdm(string nik)
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, SDM_REMOTE_PATH + "gdjs");
				AppGlobal.console_log("arm get jabatan sdm", JsonConvert.SerializeObject(arm));
				return arm;
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err get rest", ex.Message + ex.StackTrace);
				return new AppResponseMessage();
			}
		}

		/// <summary>
		/// Same three outcomes as the other list readers: a parsed list, null when data is missing,
		/// or an empty list after an exception.
		/// </summary>
		public static async Task<List<t_master_jenjang_pendidikan>> GetListJenjangPendidikan()
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				AppResponseMessage arm = await ApiAccessor.get_api_data(base_url, SDM_REMOTE_PATH + "gljp");
				if (arm.data != null)
				{
					return JsonConvert.DeserializeObject<List<t_master_jenjang_pendidikan>>(arm.data.ToString());
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err get jenjang pendidikan", ex.Message + ex.StackTrace);
				return new List<t_master_jenjang_pendidikan>();
			}
		}

		public static async Task<AppResponseMessage> updatePendidikanSdm(
			string nama_pemroses,
			int id_jenjang_pendidikan,
			string no_ijazah,
			string nm_lemb,
			DateTime tgl_lulus)
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				MultipartFormDataContent mfdc = new MultipartFormDataContent();
				mfdc.Add(new StringContent(nama_pemroses), "nama_pemroses");
				mfdc.Add(new StringContent(id_jenjang_pendidikan.ToString()), "id_jenjang_pendidikan");
				mfdc.Add(new StringContent(no_ijazah), "no_ijazah");
				mfdc.Add(new StringContent(nm_lemb), "nm_lemb");
				// The custom format pads month and day to two digits. In .NET, the / in a custom
				// format is replaced by the current culture's date separator.
				mfdc.Add(new StringContent(tgl_lulus.ToString("yyyy/MM/dd")), "tgl_lulus");

				return await ApiAccessor.post_api_data_upload(base_url, SDM_REMOTE_PATH + "op?f=update_pendidikan_sdm", mfdc);
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
				// fail() is called on the fresh response before it is returned. That call is the
				// only difference from the default response that the read methods return on error.
				AppResponseMessage arm = new AppResponseMessage();
				arm.fail();
				return arm;

			}
		}

		public static async Task<AppResponseMessage> updateJabatanSdm(
			string nama_pemroses,
			string no_sk,
			DateTime tgl_sk,
			DateTime tgl_awal_kerja,
			DateTime tgl_akhir_kerja,
			string unit_kerja,
			Byte[] byte_file_sk,
			string path_sk,
			string content_type)
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				MultipartFormDataContent mfdc = new MultipartFormDataContent();
				mfdc.Add(new StringContent(nama_pemroses), "nama_pemroses");
				mfdc.Add(new StringContent(no_sk), "no_sk");
				mfdc.Add(new StringContent(tgl_sk.ToString("yyyy/MM/dd")), "tgl_sk");
				mfdc.Add(new StringContent(tgl_awal_kerja.ToString("yyyy/MM/dd")), "tgl_awal_kerja");
				mfdc.Add(new StringContent(tgl_akhir_kerja.ToString("yyyy/MM/dd")), "tgl_akhir_kerja");
				mfdc.Add(new StringContent(unit_kerja), "unit_kerja");

				// The file part is optional; with null bytes, only the text fields are posted.
				// When present, content_type must parse as a media type, otherwise Parse throws
				// and the failed response is returned. The file name taken from path_sk is used
				// both as the part's file name and as the separate sk_name field.
				if (byte_file_sk != null)
				{
					var sk_content = new ByteArrayContent(byte_file_sk);
					sk_content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(content_type);
					mfdc.Add(sk_content, "sk", Path.GetFileName(path_sk));
					mfdc.Add(new StringContent(Path.GetFileName(path_sk)), "sk_name");
				}

				return await ApiAccessor.post_api_data_upload(base_url, SDM_REMOTE_PATH + "op?f=update_jabatan_sdm", mfdc);
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
				AppResponseMessage arm = new AppResponseMessage();
				arm.fail();
				return arm;

			}
		}

		/// <summary>
		/// Builds one form with two independent optional files, sk_awal and sk. Each is added only
		/// when its bytes are non-null and each gets its own name field, so a single request can
		/// carry either file, both, or neither.
		/// </summary>
		public static async Task<AppResponseMessage> updateJabatanSdmAwalAkhir(
			string nama_pemroses,
			string no_sk_awal,
			DateTime tgl_sk_awal,
			Byte[] byte_file_sk_awal,
			string path_sk_awal,
			string content_type_awal,
			string no_sk,
			DateTime tgl_sk,
			Byte[] byte_file_sk,
			string path_sk,
			string content_type,
			DateTime tgl_awal_kerja,
			DateTime tgl_akhir_kerja,
			string unit_kerja)
		{
			string base_url = AppGlobal.get_sagis_url();
			try
			{
				MultipartFormDataContent mfdc = new MultipartFormDataContent();
				mfdc.Add(new StringContent(nama_pemroses), "nama_pemroses");

				mfdc.Add(new StringContent(no_sk_awal), "no_sk_awal");
				mfdc.Add(new StringContent(tgl_sk_awal.ToString("yyyy/MM/dd")), "tgl_sk_awal");

				if (byte_file_sk_awal != null)
				{
					var sk_content = new ByteArrayContent(byte_file_sk_awal);
					sk_content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(content_type_awal);
					mfdc.Add(sk_content, "sk_awal", Path.GetFileName(path_sk_awal));
					mfdc.Add(new StringContent(Path.GetFileName(path_sk_awal)), "sk_awal_name");
				}

				mfdc.Add(new StringContent(no_sk), "no_sk");
				mfdc.Add(new StringContent(tgl_sk.ToString("yyyy/MM/dd")), "tgl_sk");

				if (byte_file_sk != null)
				{
					var sk_content = new ByteArrayContent(byte_file_sk);
					sk_content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(content_type);
					mfdc.Add(sk_content, "sk", Path.GetFileName(path_sk));
					mfdc.Add(new StringContent(Path.GetFileName(path_sk)), "sk_name");
				}

				mfdc.Add(new StringContent(tgl_awal_kerja.ToString("yyyy/MM/dd")), "tgl_awal_kerja");
				mfdc.Add(new StringContent(tgl_akhir_kerja.ToString("yyyy/MM/dd")), "tgl_akhir_kerja");
				mfdc.Add(new StringContent(unit_kerja), "unit_kerja");

				return await ApiAccessor.post_api_data_upload(base_url, SDM_REMOTE_PATH + "op?f=update_jabatan_sdm_awal_akhir", mfdc);
			}
			catch (Exception ex)
			{
				AppGlobal.console_log("err insert rest", ex.Message + ex.StackTrace);
				AppResponseMessage arm = new AppResponseMessage();
				arm.fail();
				return arm;

			}
		}

	}
}
