using System;
using System.Windows.Forms;
using EVSAZO.Operasyon;

namespace EVSAZO
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new frmKullaniciGirisi());
        }
    }
}
