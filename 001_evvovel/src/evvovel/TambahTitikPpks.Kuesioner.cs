/*
 * Drives the step-by-step screens of the assessment form by showing and hiding frames on this
 * page. The questionnaire runs first, with the current question index in kuesioner_aktif and the
 * answers stored as "True", "False" or "" in jawaban_kuesioner. Next comes the surveyor's poverty
 * statement, then the PPKS type selection, then a category-specific documentation frame chosen by
 * category, and finally DokumentasiPpks. sikspadu_transaction_table and dtks_existing decide which
 * frame leads into and out of the questionnaire, and the poverty-statement radio buttons decide
 * where each documentation frame's Back button returns. The child-data step also checks the
 * parents' NIK and names, and the guardian's data, against the civil registry before it lets the
 * surveyor continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using appglobal;

namespace evvovel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TambahTitikPpks : ContentPage
    {
        /// <summary>
        /// Steps one question backward, mirroring the branches that NextKuesioner takes forward,
        /// and leaves the questionnaire when the current question is the first one. It ends by
        /// passing the new index to setIsiKuesioner.
        /// </summary>
        private void BackKuesioner(object sender, EventArgs e)
        {
          bool ya = jawaban_kuesioner_ya.IsChecked;
          bool tidak = jawaban_kuesioner_tidak.IsChecked;
          // Unlike NextKuesioner, going back does not require a choice, so an unanswered question
          // is saved as an empty string.
          jawaban_kuesioner[kuesioner_aktif] = ya ? "True" : tidak ? "False" : ""; // simpan jawaban

          // Backing out of question 1 reopens the frame that led into the questionnaire, chosen
          // from dtks_existing and the transaction table. Pages without a prelist search go to
          // DataDiri or DtksData.
          if (kuesioner_aktif == 1)
          {
            if (!dtks_existing)
            { 
                // Only the p3ke and usulan-dtks tables have a prelist search when no DTKS record
                // exists.
                if (sikspadu_transaction_table == "assessment-p3ke" || sikspadu_transaction_table == "assessment-usulan-dtks" )
                {
                  if (sikspadu_transaction_table == "assessment-p3ke")
                  {
                     displayPrelistP3keSearch();
                  }
                  else if (sikspadu_transaction_table == "assessment-usulan-dtks")
                  {
                    displayPrelistUsulanDtksSearch();
                  }
                  prelistSurveyFrame.IsVisible = true;
                }
                else
                {
                  DataDiri.IsVisible = true;
                }
            }
            else
            {
              // With an existing DTKS record, each of the six prelist tables opens its own prelist
              // search, and any other table falls back to DtksData.
              if (sikspadu_transaction_table == "assessment-anak-yapi-prelist")
              {
                displayPrelistYapiSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else if (sikspadu_transaction_table == "assessment-anak-yapi-lembaga-prelist")
              {
                displayPrelistYapiLembagaSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else if (sikspadu_transaction_table == "assessment-difabel-prelist")
              {
                displayPrelistDifabelSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else if (sikspadu_transaction_table == "assessment-difabel-lembaga-prelist")
              {
                displayPrelistDifabelLembagaSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else if (sikspadu_transaction_table == "assessment-lansia-prelist")
              {
                displayPrelistLansiaSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else if (sikspadu_transaction_table == "assessment-lansia-lembaga-prelist")
              {
                displayPrelistLansiaLembagaSearch();
                prelistSurveyFrame.IsVisible = true;
              }
              else
              {
                DtksData.IsVisible = true;
              }
            }

            // setIsiKuesioner below still runs with index 1 after this frame is hidden.
            KuesionerFrame.IsVisible = false;
          }
          else if (kuesioner_aktif == 5)
          {
            // Question 5 can be reached from either 3 or 4, so the saved answer to question 2
            // picks the way back. For example, answer 2 = "False" routes forward 2→4→5, so Back
            // from 5 returns to 4.
            if (jawaban_kuesioner[2] == "True")
            {
              kuesioner_aktif = 3;
            }
            else
            {
              kuesioner_aktif = 4;
            }
          }
          else if (kuesioner_aktif == 4)
          {
            // Question 4 is only reached by skipping 3, so Back from 4 jumps straight to 2.
            kuesioner_aktif = 2;
          }
          else
          {
            // Every other question steps back by one, for example 3→2 or 8→7.
            kuesioner_aktif -= 1;
          }
          setIsiKuesioner(kuesioner_aktif);
        }

        /// <summary>
        /// Saves the checked answer and then picks the next question. Question 2 branches to 3 or
        /// 4, both of which lead to 5. Question 7 continues to 8 only when question 1 was answered
        /// "True", and otherwise goes to the poverty statement. Question 11 is the last question.
        /// </summary>
        private async void NextKuesioner(object sender, EventArgs e)
        {
          bool ya = jawaban_kuesioner_ya.IsChecked;
          bool tidak = jawaban_kuesioner_tidak.IsChecked;

          // Moving forward requires a choice, so the saved value here is always "True" or "False".
          if ((ya || tidak))
          {
            jawaban_kuesioner[kuesioner_aktif] = ya ? "True" : "False"; // simpan jawaban
                   
            // The answer just saved for question 2 picks the branch: "True" leads to 3 and "False"
            // leads to 4.
            if (kuesioner_aktif == 2)
            {
              if(jawaban_kuesioner[2] == "True")
              {
                kuesioner_aktif = 3;
              }
              else
              {
                kuesioner_aktif = 4;
              }
            }
            else if (kuesioner_aktif == 3)
            {
              kuesioner_aktif = 5; 
            }
            else if (kuesioner_aktif == 4)
            {
              kuesioner_aktif = 5;
            }
            else if (kuesioner_aktif == 7)
            {
              // When question 1 was not answered "True", questions 8–11 are skipped and the index
              // stays at 7 when setIsiKuesioner runs.
              if(jawaban_kuesioner[1] == "True")
              {
                kuesioner_aktif = 8;
              }
              else
              {
                displayPernyataanMiskin();
              }
            }
            else if (kuesioner_aktif == 11)
            {
              // The last question closes the questionnaire frame before showing the poverty
              // statement. The index stays at 11.
              KuesionerFrame.IsVisible = false;
              displayPernyataanMiskin();
            }
            else
            {
              // Questions 1, 5, 6, 8, 9 and 10 simply advance by one.
              kuesioner_aktif += 1;
            }
            setIsiKuesioner(kuesioner_aktif);
          }
          else
          {
            // Neither radio button is checked, so nothing is saved and the index does not change.
            await DisplayAlert("Peringatan", "Jawaban kuesioner belum dipilih!", "Ok");
          }
        }

        /// <summary>
        /// Returns from the poverty statement to the questionnaire.
        /// </summary>
        private void BackPernyataanMiskinPensurvey(object sender, EventArgs e)
        {
           displayKuesioner();
        }

        /// <summary>
        /// Routes on the surveyor's poverty statement. "Ya" leads to the PPKS type selection,
        /// except for the p3ke and usulan-dtks tables, which go straight to DokumentasiPpks.
        /// "Tidak" skips the type selection and opens the category's documentation frame.
        /// </summary>
        private async void NextPernyataanMiskinPensurvey(object sender, EventArgs e)
        {
            bool ya = pensurvey_menyatakan_miskin_ya.IsChecked;
            bool tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;

          if ((ya || tidak))
          {
            if (ya)
            {
              if (sikspadu_transaction_table != "assessment-p3ke" && sikspadu_transaction_table !="assessment-usulan-dtks")
              {
                displayJenisPpks();
              }
              else
              {
                displayDokumentasiPpks();
              }
            }
            else if (tidak)
            {
              // This mapping has no TPPO-PMIB branch, so that category lands on DokumentasiPpks
              // here, unlike in NextJenisPpks.
              if (category == "Anak")
              {
                displayDokumentasiAnak();
              }
              else if (category == "Difabel")
              {
                displayDokumentasiDifabel();
              }
              else if (category == "Lansia")
              {
                displayDokumentasiLansia();
              }
              else
              {
                displayDokumentasiPpks();
              }
            }
          }
          else
          {
            await DisplayAlert("Peringatan", "Jawaban kuesioner belum dipilih!", "Ok");
          }
        }
        
        /// <summary>
        /// Only reached after a "Ya" statement, so Back always returns to the poverty statement.
        /// </summary>
        private void BackJenisPpks(object sender, EventArgs e)
        {
           PernyataanMiskinPensurvey.IsVisible = true;
           DataJenisPpks.IsVisible = false;
        }

        /// <summary>
        /// Updates which follow-up fields are visible each time the PPKS type selection changes.
        /// Changes that arrive before init_done is set are ignored. Exceptions are logged, not
        /// rethrown.
        /// </summary>
        private void JenisPpksChange(object sender, TextChangedEventArgs e)
        {
          try
          {
            if(init_done)
            {
              List<int> index_jenis_ppks_selections = new List<int>();
              // The picker indices point into the local m_jenis_ppks name list. Each name is
              // looked up in DataFeeder.m_jenis_ppks to get its id, so ids are matched by name
              // rather than by position.
              foreach (int index_jenis_ppks in JenisPpksPicker.SelectedIndices)
              {
                index_jenis_ppks_selections.Add(DataFeeder.m_jenis_ppks.Where(f => f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks]).FirstOrDefault().id_jenis_ppks);
              }
              List<int> index_sub_jenis_ppks_selections = new List<int>();
              if (SubJenisPpksPicker.SelectedIndices != null)
              {
                foreach (int index_sub_jenis_ppks in SubJenisPpksPicker.SelectedIndices)
                {
                  index_sub_jenis_ppks_selections.Add(DataFeeder.m_sub_jenis_ppks.Where(f => f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks]).FirstOrDefault().id_sub_jenis_ppks);
                }
              }

              // Type id 7 is the only one that reveals the sub-type picker.
              if (index_jenis_ppks_selections.Contains(7))
              {
                SubJenisPpksLabel.IsVisible = true;
                SubJenisPpksPicker.IsVisible = true;
              }
              else
              {
                SubJenisPpksLabel.IsVisible = false;
                SubJenisPpksPicker.IsVisible = false;
                // Hiding the sub-type picker also clears its selections, so stale sub-types cannot
                // keep the disability field visible or pass validation later.
                SubJenisPpksPicker.SelectedIndices = new List<int>();
              }

              // The disability dropdown applies to type 7 with sub-type 13, or to type 9 on its
              // own.
              if ((index_jenis_ppks_selections.Contains(7) && index_sub_jenis_ppks_selections.Contains(13)) || index_jenis_ppks_selections.Contains(9))
              {
                JenisDisabilitasLabel.IsVisible = true;
                JenisDisabilitasDropDown.IsVisible = true;
              }
              else
              {
                JenisDisabilitasLabel.IsVisible = false;
                JenisDisabilitasDropDown.IsVisible = false;
                // Resetting to index 0 makes NextJenisPpks read no disability choice if the
                // dropdown appears again.
                JenisDisabilitasDropDown.SelectedIndex = 0;
              }
            }
          }
          catch (Exception e1)
          {
            AppGlobal.console_log("exception jenis ppks", e1.Message + e1.StackTrace);  
          }
        }

        /// <summary>
        /// Validates the PPKS type step and then opens the category's documentation frame. The
        /// checks run in order: at least one type is chosen, a sub-type is chosen when type 7 is
        /// selected, and a disability with a non-zero id is chosen when the type 7/sub-type 13 or
        /// type 9 rule applies. Only the first failing check is reported.
        /// </summary>
        private async void NextJenisPpks(object sender, EventArgs e)
        { 
          List<int> index_jenis_ppks_selections = new List<int>();
          foreach (int index_jenis_ppks in JenisPpksPicker.SelectedIndices)
          {
            index_jenis_ppks_selections.Add(DataFeeder.m_jenis_ppks.Where(f => f.nama_jenis_ppks == m_jenis_ppks[index_jenis_ppks]).FirstOrDefault().id_jenis_ppks);
          }
          List<int> index_sub_jenis_ppks_selections = new List<int>();
          foreach (int index_sub_jenis_ppks in SubJenisPpksPicker.SelectedIndices)
          {
            index_sub_jenis_ppks_selections.Add(DataFeeder.m_sub_jenis_ppks.Where(f => f.nama_sub_jenis_ppks == m_sub_jenis_ppks[index_sub_jenis_ppks]).FirstOrDefault().id_sub_jenis_ppks);
          }
          // The selected item is serialised and then read back as m_jenis_disabilitas to reach its
          // id. An id of 0 counts as "not chosen" below.
          int disabilitas_selected = JsonConvert.DeserializeObject<m_jenis_disabilitas>(JsonConvert.SerializeObject(JenisDisabilitasDropDown.SelectedItem)).id_disabilitas;

          if (JenisPpksPicker.SelectedIndices.Count == 0) 
          {
            await DisplayAlert("Peringatan", "Jenis Pelayanan Kesejahteraan Sosial belum dipilih!", "Ok");
          } 
          else if (index_jenis_ppks_selections.Contains(7) && SubJenisPpksPicker.SelectedIndices.Count == 0)
          {
            // Sub-types are read from SubJenisPpksPicker.SelectedIndices, which JenisPpksChange
            // clears whenever type 7 is deselected.
            await DisplayAlert("Peringatan", "Sub Jenis Pelayanan harus dipilih untuk Jenis PPKS Tersebut!", "Ok");
          }
          else if ((index_jenis_ppks_selections.Contains(7) && index_sub_jenis_ppks_selections.Contains(13)) || index_jenis_ppks_selections.Contains(9))
          {
            // The disability condition is checked in this branch only, and both outcomes that pass
            // use the same category mapping as the final else.
            if(disabilitas_selected == 0)
            {
              await DisplayAlert("Peringatan", "Jenis Disabilitas harus dipilih untuk Jenis PPKS Tersebut!", "Ok");
            } else
            {
              if (category == "Anak")
              {
                displayDokumentasiAnak();
              }
              else if (category == "Difabel")
              {
                displayDokumentasiDifabel();
              }
              else if (category == "Lansia")
              {
                displayDokumentasiLansia();
              }
              else if (category == "TPPO-PMIB")
              {
                displayDokumentasiTppoPmib();
              }
              else
              {
                displayDokumentasiPpks();
              }
            }
          } else {
            if (category == "Anak")
            {
              displayDokumentasiAnak();
            }
            else if (category == "Difabel")
            {
              displayDokumentasiDifabel();
            }
            else if (category == "Lansia")
            {
              displayDokumentasiLansia();
            }
            else if (category == "TPPO-PMIB")
            {
              displayDokumentasiTppoPmib();
            }
            else
            {
              displayDokumentasiPpks();
            }
          }
        }
        /// <summary>
        /// Each display helper hides both the poverty statement and the type selection, because
        /// either one may be the frame the user came from.
        /// </summary>
        private void displayDokumentasiAnak()
        {
          PernyataanMiskinPensurvey.IsVisible = false;
          DataJenisPpks.IsVisible = false;
          DokumentasiAnak.IsVisible = true;
        }
        private void displayDokumentasiDifabel()
        {
          PernyataanMiskinPensurvey.IsVisible = false;
          DataJenisPpks.IsVisible = false;
          DokumentasiDifabel.IsVisible = true;
        }

        private void displayDokumentasiLansia()
        {
          PernyataanMiskinPensurvey.IsVisible = false;
          DataJenisPpks.IsVisible = false;
          DokumentasiLansia.IsVisible = true;
        }

        private void displayDokumentasiTppoPmib()
        {
          PernyataanMiskinPensurvey.IsVisible = false;
          DataJenisPpks.IsVisible = false;
          DokumentasiTppoPmib.IsVisible = true;
        }

        /// <summary>
        /// The poverty-statement radio shows which path led here: "Ya" came through DataJenisPpks
        /// and "Tidak" came straight from the poverty statement. The same rule is used by the other
        /// documentation Back handlers.
        /// </summary>
        private void BackDokumentasiAnak(object sender, EventArgs e)
        {
          bool ya = pensurvey_menyatakan_miskin_ya.IsChecked;
          bool tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;
          if (ya)
          {
            DokumentasiAnak.IsVisible = false;
            DataJenisPpks.IsVisible = true;
          }
          else if (tidak)
          {
            DokumentasiAnak.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
          }
        }

     /// <summary>
     /// Validates the child documentation in stages. Empty dropdowns abort one at a time with their
     /// own alert. Parent name and NIK formats are checked next, and only when all four pass are
     /// the parents checked against the civil registry. The LKS filter, needs, recommendation and,
     /// when shown, the guardian's data follow. All later failures are collected in message and
     /// miss and shown in one alert. The frame advances to DokumentasiPpks only when miss stays 0.
     /// </summary>
     private async void NextDokumentasiAnak(object sender, EventArgs e)
        {
            try
            {
              int miss = 0;
              string message = "";
              //validasi isi form
              m_status_orang_tua status_orang_tua = JsonConvert.DeserializeObject<m_status_orang_tua>(JsonConvert.SerializeObject(StatusOrangTuaDropDown.SelectedItem));
              m_jenjang_pendidikan jenjang_pendidikan = JsonConvert.DeserializeObject<m_jenjang_pendidikan>(JsonConvert.SerializeObject(TingkatPendidikanDropDown.SelectedItem));
              m_kepemilikan_akta kepemilikan_akta = JsonConvert.DeserializeObject<m_kepemilikan_akta>(JsonConvert.SerializeObject(KepemilikanAktaKelahiranDropDown.SelectedItem));
              m_bantuan_pernah_diterima bantuan_pernah_diterima = JsonConvert.DeserializeObject<m_bantuan_pernah_diterima>(JsonConvert.SerializeObject(BantuanYangPernahDiterimaDropDown.SelectedItem));
              m_keberadaan_anak keberadaan_anak = JsonConvert.DeserializeObject<m_keberadaan_anak>(JsonConvert.SerializeObject(KeberadaanAnakDropDown.SelectedItem));

              // A dropdown with nothing selected serialises to JSON null and reads back as null,
              // so each null here means no choice was made.
              if(status_orang_tua == null)
              {
                await DisplayAlert("Peringatan", "Status orang tua belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
                return;
              }
              if(jenjang_pendidikan == null)
              {
                await DisplayAlert("Peringatan", "Tingkat pendididikan anak belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
                return;
              }
              if(kepemilikan_akta == null)
              {
                await DisplayAlert("Peringatan", "Kepemilikan akta kelahiran belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
                return;
              }
              if(bantuan_pernah_diterima == null)
              {
                await DisplayAlert("Peringatan", "Bantuan yang pernah diterima belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
                return;
              }
              if(keberadaan_anak == null)
              {
                await DisplayAlert("Peringatan", "Keberadaan anak belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
                return;
              }

              string status_ortu = status_orang_tua.status_orang_tua;
              string nama_ayah = NamaAyahText.Text;
              string nik_ayah = NikAyahText.Text;
              
              string nama_ibu = NamaIbuText.Text;
              string nik_ibu = NikIbuText.Text;

              // Format checks: a name needs at least 3 characters and a NIK exactly 16. For
              // example, a 15-digit NIK adds "NIK … tidak lengkap" and raises miss to 1.
              if (nama_ayah.Length < 3)
              {
                message += "- Nama Ayah kurang dari 3 huruf.\n";
                miss +=1;
              }
              if (nik_ayah.Length != 16)
              {
                message += "- NIK Ayah tidak lengkap.\n";
                miss +=1;
              }
              if (nama_ibu.Length < 3)
              {
                message += "- Nama Ibu kurang dari 3 huruf.\n";
                miss +=1;
              }
              if (nik_ibu.Length != 16)
              {
                message += "- NIK Ibu tidak lengkap.\n";
                miss +=1;
              }

              // The registry check runs for "Orang tua lengkap", or when the proof image that the
              // chosen status requires is missing. For example, "Yatim" with the father's death
              // proof attached skips the check, while "Yatim Piatu" runs it if either proof is
              // absent. Both parents are checked in every case where it runs.
              if (miss == 0)
              {
                //cek data dukcapil ayah dan ibu
                if (status_ortu == "Orang tua lengkap" || 
                  (status_ortu == "Yatim"  && img_bukti_meninggal_ayah.Source == null) ||
                  (status_ortu == "Piatu"  && img_bukti_meninggal_ibu.Source == null) ||
                  (status_ortu == "Yatim Piatu" && (img_bukti_meninggal_ayah.Source == null || img_bukti_meninggal_ibu.Source == null)) ||
                  (status_ortu == "Tidak diketahui keberadaannya" && img_bukti_ortu_tidak_ditemukan.Source == null)
                )
                {
                  displayLoader();
                  // A parent passes only when the returned message is exactly "NIK & nama sesuai";
                  // any other text counts as a mismatch.
                  var cek_ayah = await PpksApiHandler.CekNikNamaCapil(nik_ayah, nama_ayah, "", "", "", "", "", "", "", "", "");
                  if (cek_ayah.message != "NIK & nama sesuai")
                  {
                    message += "- NIK & Nama Ayah tidak sesuai data Dukcapil.\n\n";
                    miss +=1;
                  } 
                  var cek_ibu = await PpksApiHandler.CekNikNamaCapil(nik_ibu, nama_ibu, "", "", "", "", "", "", "", "", "");
                  if (cek_ibu.message != "NIK & nama sesuai")
                  {  
                    message += "- NIK & Nama Ibu tidak sesuai data Dukcapil.\n\n";
                    miss +=1;
                  } 
                  // After the registry calls, the loader is hidden and displayDokumentasiAnak is
                  // called again so this frame is set up again.
                  loader.IsVisible = false;
                  displayDokumentasiAnak();
                }
              } 
              else
              {
                // When a name or NIK format failed, the registry call is skipped and this note
                // explains why.
                message += "  (Cek data Dukcapil orang tua anak tidak bisa diteruskan.)\n\n";
              }

              //validasi picker - picker penting untuk assesment jika tidak terpilih menghambat proses.
              bool picker_problem = false;
              // The LKS filter only counts as failed when search text was typed and the filtered
              // list ended up empty.
              if(SearchLksAnakTextBox.Text.Length > 0)
              {
                picker_problem = (filtered_m_lks_anak.Count == 0);
              }
              if(picker_problem)
              {
                message += "- Pilihan LKS tidak ditemukan setelah dipersempit!\n";
                miss +=1;
              }
              //bagian bawah adalah mandatori namun defaultnya form tidak dirender, cek di assessment sebelum validasi. "||" penting untuk mendeteksi yg tidak/belum dirender
              if(KebutuhanAnakPicker.SelectedIndices.Count == 0 && KebutuhanAnakPicker.IsVisible)
              {
                message += "- Kebutuhan anak belum dipilih.\n";
                miss +=1;
              }
              // Only an exact empty string fails here.
              if(RekomendasiText.Text == "")
              {
                message += "- Pastikan Isian Rekomendasi Terisi.\n";
                miss +=1;
              }
              //jika anggota yg dilihat bukan kepala keluarga wajib cek data wali
              if (message != ""){message = "Pengecekan data Anak mengalami kegagalan di poin-poin berikut :\n" + message;}
              // The header is prepended before the guardian checks run, so guardian errors are
              // appended after the child's bullet list. If only the guardian fails, no header is
              // added.
              if (DataWali.IsVisible)
              {
                displayLoader();
                var cekWali = await CekKycLengkapCapilWali();  
                loader.IsVisible = false;
                displayDokumentasiAnak();
                // A null result is reported as a network problem. The three known message strings
                // each get their own wording, and any other message adds no error.
                if (cekWali == null){
                  message += "Terjadi kesalahan cek data Wali Anak, periksa jaringan anda\n";
                  miss +=1;
                }
                else if (cekWali.message == "Percobaan cek NIK terlalu sering! Tunggu beberapa saat.")
                {
                  message += "Percobaan cek data Dukcapil Wali Anak terlalu sering, tunggu beberapa saat.\n";
                  miss +=1;
                } 
                else if (cekWali.message == "Data capil tidak sesuai")
                {
                  message += "\nPengecekan data Dukcapil Wali mengalami kegagalan.\n";
                  message += (string)cekWali.data +"\n";
                  miss +=1;
                }
                else if (cekWali.message == "Data input capil tidak sesuai")
                {
                  message += "Pengecekan data Dukcapil Wali mengalami kegagalan di poin-poin berikut :\n";
                  // For input mismatches, data holds a JSON array of strings, and each string
                  // becomes its own bullet.
                  List<string> error_message = JsonConvert.DeserializeObject<List<string>>((string)cekWali.data);
                  foreach (string text in error_message){
                    message += "- " +text +"\n";
                  }
                  miss +=1;
                }


                // The guardian's KTP photo and both coordinates are required whenever DataWali is
                // visible, whatever the registry returned.
                if (img_ktp_wali.Source == null)
                {
                  message += "- Foto KTP Wali belum terisi.\n";
                  miss +=1;
                }
                if (latitude_ktp_wali.Text == "" || longitude_ktp_wali.Text == "")
                {
                  message += "- Koordinat KTP Wali belum terisi.\n";
                  miss +=1;
                }
              }
              // miss collects every failure counted above, so a single failure from any stage
              // keeps the surveyor on this frame.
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
            catch (Exception ex)
            {
                // Exceptions, including those thrown by the registry calls, are logged. The loader
                // is hidden, this frame is shown again and the surveyor gets an alert.
                AppGlobal.console_log("err cek data anak", ex.ToString());
                loader.IsVisible = false;
                displayDokumentasiAnak();
                await DisplayAlert("Peringatan", "Terjadi kesalahan saat pengecekan data anak, silahkan coba lagi.", "Ok");
            }
        }


        private void BackDokumentasiDifabel(object sender, EventArgs e)
        {
          bool ya = pensurvey_menyatakan_miskin_ya.IsChecked;
          bool tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;
          if (ya)
          {
            DokumentasiDifabel.IsVisible = false;
            DataJenisPpks.IsVisible = true;
          }
          else if (tidak)
          {
            DokumentasiDifabel.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
          }
        }

     /// <summary>
     /// Moves from the disability documentation to DokumentasiPpks.
     /// </summary>
     private async void NextDokumentasiDifabel(object sender, EventArgs e)
        {
            int miss = 0;
            string message = "";

            // No fields are checked before this point, so miss is 0 and the frame advances
            // directly.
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


        private void BackDokumentasiLansia(object sender, EventArgs e)
        {
          bool ya = pensurvey_menyatakan_miskin_ya.IsChecked;
          bool tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;
          if (ya)
          {
            DokumentasiLansia.IsVisible = false;
            DataJenisPpks.IsVisible = true;
          }
          else if (tidak)
          {
            DokumentasiLansia.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
          }
        }

     /// <summary>
     /// Validates the elderly documentation. The seven dropdowns are checked one at a time, each
     /// stopping the method with its own alert. After that, the mother's name and any visible
     /// multi-select pickers are checked, and those failures are combined into one alert.
     /// </summary>
     private async void NextDokumentasiLansia(object sender, EventArgs e)
        {
            int miss = 0;
            string message = "";

            m_struktur_kartu_keluarga struktur_kartu_keluarga = JsonConvert.DeserializeObject<m_struktur_kartu_keluarga>(JsonConvert.SerializeObject(StrukturKartuKeluargaDropDown.SelectedItem));
            m_bantuan_pernah_diterima bantuan_pernah_diterima = JsonConvert.DeserializeObject<m_bantuan_pernah_diterima>(JsonConvert.SerializeObject(BantuanYangPernahDiterimaLansiaDropDown.SelectedItem));
            m_kepemilikan_tempat_tinggal kepemilikan_tempat_tinggal = JsonConvert.DeserializeObject<m_kepemilikan_tempat_tinggal>(JsonConvert.SerializeObject(KepemilikanTempatTinggalDropDown.SelectedItem));
            m_kondisi_tempat_tinggal kondisi_tempat_tinggal = JsonConvert.DeserializeObject<m_kondisi_tempat_tinggal>(JsonConvert.SerializeObject(KondisiTempatTinggalDropDown.SelectedItem));
            m_tempat_tinggal_lansia tempat_tinggal_lansia = JsonConvert.DeserializeObject<m_tempat_tinggal_lansia>(JsonConvert.SerializeObject(TempatTinggalLansiaDropDown.SelectedItem));
            m_kemampuan_aktivitas kemampuan_aktivitas_sehari_hari = JsonConvert.DeserializeObject<m_kemampuan_aktivitas>(JsonConvert.SerializeObject(KemampuanAktivitasSehariHariDropDown.SelectedItem));
            m_kemampuan_aktivitas kemampuan_aktivitas_instrumental_sehari_hari = JsonConvert.DeserializeObject<m_kemampuan_aktivitas>(JsonConvert.SerializeObject(KemampuanAktivitasInstrumentalSehariHariDropDown.SelectedItem));

            // The dropdowns are checked in a different order from the one they are read in; the
            // first empty one in this order is the one reported.
            if(bantuan_pernah_diterima == null)
            {
              await DisplayAlert("Peringatan", "Bantuan yang pernah diterima belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(struktur_kartu_keluarga == null)
            {
              await DisplayAlert("Peringatan", "Dokumen kartu keluarga belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(kepemilikan_tempat_tinggal == null)
            {
              await DisplayAlert("Peringatan", "Kepemilikan tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(kondisi_tempat_tinggal == null)
            {
              await DisplayAlert("Peringatan", "Kondisi tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(tempat_tinggal_lansia == null)
            {
              await DisplayAlert("Peringatan", "Tempat tinggal belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(kemampuan_aktivitas_sehari_hari == null)
            {
              await DisplayAlert("Peringatan", "Kemampuan Aktifitas sehari-hari belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }
            if(kemampuan_aktivitas_instrumental_sehari_hari == null)
            {
              await DisplayAlert("Peringatan", "Kemampuan Aktivitas Instrumental Sehari-hari belum dipilih, Silahkan pilih untuk melanjutkan!", "Ok");
              return;
            }

            // Only an exact empty string counts as missing.
            if (NamaIbuLansiaText.Text == "")
            {
              message += "- Nama Ibu Kandung dari lansia belum terisi.\n";
              miss +=1;
            }
            // A picker that is not visible is skipped, so an empty selection only fails when the
            // field is shown.
            if(KebutuhanLansiaPicker.SelectedIndices.Count == 0 && KebutuhanLansiaPicker.IsVisible)//default none rendered
            {
              message += "- Kebutuhan lansia belum dipilih.\n";
              miss +=1;
            }
            if(MasalahYgDialamiLansiaPicker.SelectedIndices.Count == 0 && MasalahYgDialamiLansiaPicker.IsVisible)//default none rendered
            {
              message += "- Penyakit/Masalah utama lansia belum dipilih.\n";
              miss +=1;
            }
            // The header is only added when at least one check failed, and then miss is also
            // non-zero.
            if (message != ""){message = "Pengecekan data lansia mengalami kegagalan di poin-poin berikut :\n" + message;}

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

        private void BackDokumentasiTppoPmib(object sender, EventArgs e)
        {
          bool ya = pensurvey_menyatakan_miskin_ya.IsChecked;
          bool tidak = pensurvey_menyatakan_miskin_tidak.IsChecked;
          if (ya)
          {
            DokumentasiTppoPmib.IsVisible = false;
            DataJenisPpks.IsVisible = true;
          }
          else if (tidak)
          {
            DokumentasiTppoPmib.IsVisible = false;
            PernyataanMiskinPensurvey.IsVisible = true;
          }
        }

     /// <summary>
     /// Only the TPPO/PMIB needs picker is checked, and only while it is visible, before moving on
     /// to DokumentasiPpks.
     /// </summary>
     private async void NextDokumentasiTppoPmib(object sender, EventArgs e)
        {
          int miss = 0;
          string message = "";
          if(KebutuhanTppoPmibPicker.SelectedIndices.Count == 0 && KebutuhanTppoPmibPicker.IsVisible)
          {
            message += "- Kebutuhan TPPO/PMIB belum dipilih.\n";
            miss +=1;
          }

          if (message != ""){message = "Pengecekan data TPPO/PMIB mengalami kegagalan di poin-poin berikut :\n" + message;}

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

        /// <summary>
        /// The shared final documentation frame. It is also the fallback for categories that have
        /// no frame of their own, and the direct target for p3ke and usulan-dtks after a "Ya"
        /// statement.
        /// </summary>
        private void displayDokumentasiPpks()
        {
          PernyataanMiskinPensurvey.IsVisible = false;
          DataJenisPpks.IsVisible = false;
          DokumentasiPpks.IsVisible = true;
        }
    }
}
