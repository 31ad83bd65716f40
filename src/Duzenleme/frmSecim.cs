/*
 * Drives the selection screen: on load it fills the company, warehouse and user label, checks the
 * server for a newer version, and styles the KOBİ panel for the licence type in lisType. The
 * version check decides whether the gold update panel and its label react to clicks. When they do,
 * btnSystemGuncelle_Click downloads setup.cab, launches it and exits. The menu items open help,
 * open the ERP form (refused for licence types 0 and 2), or close the form after confirmation.
 * lisType must be set before the form loads, because the load handler exits the application for
 * any value other than 0, 1 or 2.
 */
namespace EVSAZO.Duzenleme
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class frmSecim : Form
    {
        /// <summary>
        /// Release notes text that clsTerminal.CheckUpdates fills through its ref parameter; it is
        /// appended to the update confirmation prompt.
        /// </summary>
        private string xxx = "";
        /// <summary>
        /// Licence type: the title treats 0 and 2 as standard editions and 1 as pro.
        /// </summary>
        public int lisType { get; set; }

        public frmSecim()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();

            // The title is the edition name followed by the assembly's major and minor version,
            // e.g. version 3.7 with lisType 1 gives "Pro Version: 3.7".
            this.Text = string.Format("{2}: {0}.{1}",
                Assembly.GetExecutingAssembly().GetName().Version.Major,
                Assembly.GetExecutingAssembly().GetName().Version.Minor,
                lisType == 0 ? "Standart Version" : lisType == 2 ? "Standard Versiyon" : lisType == 1 ? "Pro Version" : "");
        }

        private void btnSystemGuncelle_Click(object sender, EventArgs e)
        {
            // The && short-circuits, so the download is attempted only after a Yes answer, and the
            // installer runs only if DownloadFile reports success.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,
                                  "YENİ VERİSYON ÖZELLİKLERİ\n" + xxx).ShowDialog() == 
                DialogResult.Yes && clsTerminal.DownloadFile(clsTools.Path + "\\setup.cab"))
            {
                System.Diagnostics.Process.Start(clsTools.Path + "\\setup.cab", "run");
                Application.Exit();
            }
        }

        private void versiyonKontrol()
        {
            // Joins major and minor with clsTools.AnaChar and parses the text with
            // Convert.ToDecimal under the current culture, e.g. major 2 and minor 15 become
            // 2<AnaChar>15.
            decimal aktifVersiyon = Convert.ToDecimal(
                string.Format("{0}{2}{1}", 
                              Assembly.GetExecutingAssembly().GetName().Version.Major, 
                              Assembly.GetExecutingAssembly().GetName().Version.Minor, 
                              clsTools.AnaChar));

            string hatamesaj;
            // Returns the server's version; hatamesaj is "OK" on success, and any other text is
            // shown as an error.
            decimal smmVersiyon = clsTerminal.CheckUpdates(ref xxx, out hatamesaj);

            if (hatamesaj != "OK")
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, hatamesaj).ShowDialog();
                Application.Exit();
            }

            if (smmVersiyon > aktifVersiyon)
            {
                btnVersiyonuYenile.Text = "Yeni Sürüm: " + smmVersiyon.ToString("N");
                // Removing before adding leaves exactly one subscription per control even though
                // the designer already wired both and this check may run again, so one tap opens
                // one prompt.
                btnSystemGuncelle.Click -= btnSystemGuncelle_Click;
                btnVersiyonuYenile.Click -= btnSystemGuncelle_Click;
                btnSystemGuncelle.Click += btnSystemGuncelle_Click;
                btnVersiyonuYenile.Click += btnSystemGuncelle_Click;
            }
            else
            {
                btnVersiyonuYenile.Text = "Güncel Sürüm: " + aktifVersiyon.ToString("N");
                // With no newer version, both controls lose the handler and tapping them does
                // nothing.
                btnSystemGuncelle.Click -= btnSystemGuncelle_Click;
                btnVersiyonuYenile.Click -= btnSystemGuncelle_Click;
            }
        }

        void UpdateStatus(Control ctl, string status, int deger)
        {
            Action callback = null;
                
            // Control properties must change on the UI thread, so calls from another thread go
            // through Invoke, which waits for completion; deger selects the enabled state and
            // colours in each branch.
            if (ctl.InvokeRequired)
                ctl.Invoke(callback ?? (callback = () =>
                {
                    ctl.Text = status;
                    ctl.Enabled = deger == 1 ? true : false;
                    ctl.BackColor = deger == 0 ? ctl.BackColor : Color.Red;
                    ctl.ForeColor = deger == 0 ? Color.Black : Color.Yellow;
                }));
            else
            {
                ctl.Text = status;
                ctl.Enabled = deger == 0 ? true : false;
                ctl.BackColor = deger == 0 ? Color.Transparent : Color.Green;
            }
        }

        void btnYardim_Click(object sender, EventArgs e)
        {
            new frmYardim(21).ShowDialog();
        }

        void btnKapat_Click(object sender, EventArgs e)
        {
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, 
                                  "Program Tümüyle Kapatılacak.\nOnaylıyor musunuz?").ShowDialog() ==
                DialogResult.Yes)
                this.Close();
        }

        void btnERP_Click(object sender, EventArgs e)
        {
            if (lisType == 0 || lisType == 2)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Lisans İçeriğiniz Bu Menüyü Kapsamıyor.").ShowDialog();
                return;
            }

            new Duzenleme.ERP.frmErp().ShowDialog();
        }

        void btnKOBI_Click(object sender, EventArgs e)
        {
            new Duzenleme.KOBI.frmKobi().ShowDialog();
        }

        void frmSecim_Load(object sender, EventArgs e)
        {
            try
            {
                // Company and warehouse names longer than 20 characters are cut to their first 19,
                // e.g. a 25-character name shows 19; a name of exactly 20 is kept whole.
                lblFirmaAmbar.Text = 
                    string.Format("{0}\n{1}\n{2}",
                                  clsTools.User.firmaBilgileri.FirmaUnvan.Length > 20 ? 
                                  clsTools.User.firmaBilgileri.FirmaUnvan.Substring(0, 19) : 
                                  clsTools.User.firmaBilgileri.FirmaUnvan,
                                  clsTools.User.ambarBilgileri.Aciklamasi.Length > 20 ? 
                                  clsTools.User.ambarBilgileri.Aciklamasi.Substring(0, 19) : 
                                  clsTools.User.ambarBilgileri.Aciklamasi,
                                  clsTools.User.Unvan);

                // The version check runs inside this try, so a version text Convert.ToDecimal
                // cannot parse lands in the catch below.
                versiyonKontrol();

                if (lisType == 0 || lisType == 2)
                {
                    btnKOBI.BackColor = Color.FromArgb(95, 248, 9);
                    label2.ForeColor = Color.White;
                }
                else if (lisType == 1)
                {
                    btnKOBI.BackColor = Color.FromArgb(95, 248, 9);
                    label2.ForeColor = Color.Black;
                }
                else
                {
                    // Any other licence value is an error: the message is shown, the thread pauses
                    // one second, and the application exits.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Lisans Tipinde Hata\nKapatılıyor..").ShowDialog();
                    System.Threading.Thread.Sleep(1000);
                    Application.Exit();
                }

                btnKOBI.Focus();
            }
            catch (Exception hata)
            {
                MessageBox.Show("Kobi Menüsü: " + hata.Message, "Versiyon İşlemi", 
                                MessageBoxButtons.OK, MessageBoxIcon.None, 
                                MessageBoxDefaultButton.Button1);
            }
        }
    }
}
