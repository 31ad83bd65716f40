using System;
using System.Drawing;
using System.IO;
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
            string kimlik = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            using (SHA1 sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(kimlik))).Replace("-", "");
        }

        public static void FormuOrtala(Form form)
        {
            Rectangle ekran = Screen.PrimaryScreen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(ekran.Left + (ekran.Width - form.Width) / 2, ekran.Top + (ekran.Height - form.Height) / 2);
        }
    }
}
