/*
 * Asks how much to take out of one lot. The caller fills Kayit, the address fields, LotNo and
 * LotMiktar before showing the form. Load formats these into the info label. KAYDET, or Enter in
 * the amount box, checks the typed amount against LotMiktar before storing it in DusulecekMiktar.
 */
using System;
using System.Windows.Forms;
using EVSAZO.KontrolluIslemler.KABUL;

namespace EVSAZO.DepoFisleri.DepoCikis
{
    /// <summary>Seçilen lottan (adresli depoda seçilen adresteki lottan) çıkılacak miktar; lot miktarından fazlası kabul edilmez.
    /// KAYDET ile DusulecekMiktar, KAPAT ile 0 döner.</summary>
    public class frmLotMiktarCikisi : Form
    {
        public clsBarkodOku Kayit { get; set; }
        public int AdresID { get; set; }
        public string AdresBilgisi { get; set; }
        public string LotNo { get; set; }
        public double LotMiktar { get; set; }
        /// <summary>
        /// Starts at 0, and only an accepted KAYDET changes it.
        /// </summary>
        public double DusulecekMiktar { get; private set; }

        public frmLotMiktarCikisi()
        {
            InitializeComponent();
        }

        private void frmLotMiktarCikisi_Load(object sender, EventArgs e)
        {
            // Fills the {0}..{5} slots of the designer text. When AdresID is 0 or less, the
            // address slot shows "-". Kayit must be set, because its fields are read directly.
            lblBilgi.Text = string.Format(lblBilgi.Text, Kayit.KODU, Kayit.ACIKLAMASI, Kayit.BIRIM, AdresID > 0 ? AdresBilgisi : "-", LotNo, LotMiktar.ToString("N" + clsTools.User.virgulHane));
            txtMiktar.Focus();
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // Any YanChar in the input becomes AnaChar before parsing, so both separators parse
            // the same way.
            double miktar = txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            // Zero and negative amounts are rejected.
            if (miktar <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Miktar Bilgisi Hatalıdır.").ShowDialog();
                return;
            }
            // An amount equal to LotMiktar is allowed: with LotMiktar 10, 10 passes and 10.5 is
            // refused.
            if (miktar > LotMiktar)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, string.Format("Lot Miktarından ({0}) Fazla Çıkamazsınız", LotMiktar.ToString("N" + clsTools.User.virgulHane))).ShowDialog();
                return;
            }
            DusulecekMiktar = miktar;
            Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            DusulecekMiktar = 0;
            Close();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same checks as KAYDET.
            if (e.KeyCode == Keys.Enter)
                btnKaydet_Click(null, null);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnKaydet;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMiktar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // btnKaydet
            // 
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 110);
            this.label1.Text = "KODU\r\nAÇIKLAMASI\r\nBİRİM\r\nADRES\r\nLOT NO\r\nLOT MİKTARI";
            // 
            // lblBilgi
            // 
            this.lblBilgi.Location = new System.Drawing.Point(84, 6);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(153, 110);
            this.lblBilgi.Text = ": {0}\r\n: {1}\r\n: {2}\r\n: {3}\r\n: {4}\r\n: {5}";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 18);
            this.label2.Text = "ÇIKILACAK MİKTAR";
            // 
            // txtMiktar
            // 
            this.txtMiktar.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.txtMiktar.Location = new System.Drawing.Point(3, 144);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(234, 21);
            this.txtMiktar.TabIndex = 0;
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // frmLotMiktarCikisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblBilgi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMiktar);
            this.Menu = this.mainMenu1;
            this.Name = "frmLotMiktarCikisi";
            this.Text = "LOT MİKTAR ÇIKIŞI";
            this.Load += new System.EventHandler(this.frmLotMiktarCikisi_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
