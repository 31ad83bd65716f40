/*
 * Usage pattern: create, show, let DoEvents paint it, report progress, then close.
 */
using System.Windows.Forms;

namespace EVSAZO.Wait
{
    class clsSplashKullanim
    {
        //kullanim
        void deneme()
        {
            SplashScreen ss = new EVSAZO.SplashScreen("İndiriliyor...");
            ss.Show();
            Application.DoEvents();

            ss.ShowProgress(100, "");

            ss.Close();
        }
    }
}
