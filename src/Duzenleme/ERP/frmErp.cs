/*
 * Acts as a menu whose tiles each open another screen as a modal dialog, so the menu waits until
 * that screen closes. Each tile is a panel with a label on top, and both are wired to the same
 * Click handler, so a tap on the text or on the background does the same thing. Each handler
 * builds a new form instance on every tap, and no state is kept between taps.
 */
using System;
using System.Windows.Forms;


namespace EVSAZO.Duzenleme.ERP
{
    public partial class frmErp : Form
    {
        public frmErp()
        {
            InitializeComponent();
        }

        private void frmErp_Load(object sender, EventArgs e)
        {

        }

        private void btnUrunBilgisi_Click(object sender, EventArgs e)
        {
            EVSAZO._UrunBilgisi.frmUrunBilgisi frm = new EVSAZO._UrunBilgisi.frmUrunBilgisi();
            frm.ShowDialog();
        }



        private void btnDepoSayimi_Click(object sender, EventArgs e)
        {
            EVSAZO._DepoSayim.frmDepoSayim frm = new EVSAZO._DepoSayim.frmDepoSayim();
            frm.ShowDialog();
        }

        private void btnAdreslerarasiTransfer_Click(object sender, EventArgs e)
        {
            EVSAZO.AdreslerarasiSevkiyat.frmAdreslerarasiTransfer frm = new EVSAZO.AdreslerarasiSevkiyat.frmAdreslerarasiTransfer();
            frm.ShowDialog();
        }



        private void btnKapat_Click(object sender, EventArgs e)
        {
            // Closing needs confirmation: only a Yes result closes the form, and any other result
            // leaves the menu open.
            frmMessagaBox frm = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "ERP Menüsü Kapatılacak.\nOnaylıyor musunuz?");

            DialogResult diyalog = frm.ShowDialog();
            if (diyalog == System.Windows.Forms.DialogResult.Yes)
            {
                this.Close();
            }
        }

        private void btnYardim_Click(object sender, EventArgs e)
        {
            frmYardim frm = new frmYardim(20);
            frm.ShowDialog();
        }

        private void btnEkModuller_Click(object sender, EventArgs e)
        {

        }

        private void btnToplama_Click(object sender, EventArgs e)
        {
            new EVSAZO.SevkiyatModulu.frmSevkiyatModulu().ShowDialog();
        }

        private void btnKontrollMalKabul_Click(object sender, EventArgs e)
        {
            // This handler and KontrolluSevkiyat_Click open the same form and differ only in the
            // integer passed to its constructor.
            EVSAZO.KontrolluIslemler.frmKontrolluIslem frm = new EVSAZO.KontrolluIslemler.frmKontrolluIslem(0);
            frm.ShowDialog();
        }

        private void KontrolluSevkiyat_Click(object sender, EventArgs e)
        {
            EVSAZO.KontrolluIslemler.frmKontrolluIslem frm = new EVSAZO.KontrolluIslemler.frmKontrolluIslem(1);
            frm.ShowDialog();
        }

        private void KontrolluTalepIslem_Click(object sender, EventArgs e)
        {
            EVSAZO.Kontrollu_Talep_Islemleri.frmIslemYonunuSec frmYonu = new EVSAZO.Kontrollu_Talep_Islemleri.frmIslemYonunuSec();
            // The three dialogs run in a fixed order. The Secim values chosen in the first two are
            // read after they close and passed to the list form, which opens whatever those
            // results are.
            frmYonu.ShowDialog();

            EVSAZO.Kontrollu_Talep_Islemleri.frmIslemTipiSec frmIslem = new EVSAZO.Kontrollu_Talep_Islemleri.frmIslemTipiSec();
            frmIslem.ShowDialog();

            EVSAZO.Kontrollu_Talep_Islemleri.frmListe frm = new EVSAZO.Kontrollu_Talep_Islemleri.frmListe(frmYonu.Secim, frmIslem.Secim);
            frm.ShowDialog();
        }
    }
}
