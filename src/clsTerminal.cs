/*
 * Terminal-level helpers: a hashed device ID, an update check against the central database and an
 * installer download, plus form centering. CheckUpdates must run before DownloadFile, because it
 * fills the static installer address that DownloadFile reads.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace EVSAZO
{
    public static class clsTerminal
    {
        /// <summary>Cihazın değişmeyen kimliği (40 haneli onaltılık metin).</summary>
        public static string DeviceName()
        {
            // Uses the machine-id file when it exists and the machine name otherwise. The SHA-1 of
            // its UTF-8 bytes is 20 bytes, which BitConverter writes as uppercase hex pairs;
            // removing the dashes leaves 40 characters.
            string kimlik = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            using (SHA1 sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(kimlik))).Replace("-", "");
        }

        /// <summary>
        /// Set only when CheckUpdates finds a row. It stays empty until then, which makes
        /// DownloadFile return false.
        /// </summary>
        static string kurulumAdresi;

        /// <summary>Merkezdeki en yeni sürümü verir; notlar yeni sürümün özellikleridir. Kontrol yapılamazsa msg hata metnidir.</summary>
        public static decimal CheckUpdates(ref string notlar, out string msg)
        {
            // The shared error is cleared first, so that an error left by an earlier call is not
            // taken as the failure of this query.
            MyConnect.Instance._hata = null;
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                "SELECT TOP 1 VERSIYON, NOTLAR, KURULUM_ADRESI FROM LANRERO_VERSIYONLAR ORDER BY VERSIYON DESC, ID DESC");
            if (MyConnect.Instance._hata != null)
            {
                msg = "Sürüm Kontrolü Yapılamadı.\n" + MyConnect.Instance._hata.Message;
                // On error the result is 0 and notlar is left as the caller passed it.
                return 0;
            }
            msg = "OK";
            // With no rows, msg is still "OK" and the result is 0, while notlar and kurulumAdresi
            // keep their earlier values.
            if (tablo.Rows.Count == 0)
                return 0;
            notlar = tablo.Rows[0][1]._ToString();
            kurulumAdresi = tablo.Rows[0][2]._ToString();
            return tablo.Rows[0][0]._ToDecimalR();
        }

        /// <summary>Son kontrolde bulunan kurulum dosyasını verilen yola indirir; indirirken "İndiriliyor..." gösterilir.</summary>
        public static bool DownloadFile(string yol)
        {
            if (string.IsNullOrEmpty(kurulumAdresi))
                return false;
            SplashScreen ss = new SplashScreen("İndiriliyor...");
            ss.Show();
            // Lets the splash screen paint before the synchronous download blocks the UI thread.
            Application.DoEvents();
            try
            {
                using (WebClient istemci = new WebClient())
                    istemci.DownloadFile(kurulumAdresi, yol);
                ss.ShowProgress(100, "İndiriliyor...");
                return true;
            }
            catch (Exception ex)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Güncelleme İndirilemedi.\n" + ex.Message).ShowDialog();
                return false;
            }
            finally
            {
                // Runs after the error dialog is closed too, so the splash screen goes away on
                // both paths.
                ss.Close();
            }
        }

        public static void FormuOrtala(Form form)
        {
            Rectangle ekran = Screen.PrimaryScreen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(ekran.Left + (ekran.Width - form.Width) / 2, ekran.Top + (ekran.Height - form.Height) / 2);
        }
    }
}
