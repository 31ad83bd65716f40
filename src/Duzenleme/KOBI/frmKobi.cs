/*
 * Shows a menu of colored panels that act as buttons. Each one opens a warehouse screen as a modal
 * dialog. Every panel and the label inside it are wired to the same click handler, so a tap on
 * either does the same thing. Some entries first show a selection dialog and then pass its result
 * to the screen they open. On load, the form hides one entry based on the logged-in user's
 * warehouse settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EVSAZO._DepoSayim;
using EVSAZO._UrunBilgisi;
using EVSAZO.AdreslerarasiSevkiyat;
using EVSAZO.DepoFisleri.DepoCikis;
using EVSAZO.DepoFisleri.DepoGiris;
using EVSAZO.KontrolluIslemler;
using EVSAZO.Kontrollu_Talep_Islemleri;
using EVSAZO.PratikKontrolluIslemler;
using EVSAZO.SevkiyatModulu;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis;
using LANRITIA.Ekranlar.AmbarTransfer.Giris;

namespace EVSAZO.Duzenleme.KOBI
{
    public class frmKobi : System.Windows.Forms.Form
    {
        public frmKobi()
        {
            InitializeComponent();
        }
        void frmKobi_Load(object sender, EventArgs e)
        {
            // This is set only on Load. A later change to AdresliTakip does not show or hide the
            // panel until the form is opened again.
            btnAdrArasiTransfer.Visible = clsTools.User.ambarBilgileri.AdresliTakip;
        }
        void btnUrunBilgisi_Click(object sender, EventArgs e)
        {
            new frmUrunBilgisi().ShowDialog();
        }
        void btnDepoSayimi_Click(object sender, EventArgs e)
        {
            new frmDepoSayim().ShowDialog();
        }
        void btnKapat_Click(object sender, EventArgs e)
        {
            // ControlBox is false, so the KAPAT menu item is the form's own way to close. The form
            // closes only on a Yes answer. Any other dialog result leaves the menu open.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Kobi Menüsü Kapatılacak.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
            {
                this.Close();
            }
        }
        void btnhelp_Click(object sender, EventArgs e)
        {
            new frmYardim(19).ShowDialog();
        }
        void btnKontrollüTalep_Click(object sender, EventArgs e)
        {
            // The dialogs run in a fixed order: direction first, then type. The list form is built
            // from both Secim values, which are read after each dialog closes.
            frmIslemYonunuSec frmIslemYonunuSec = new frmIslemYonunuSec();
            frmIslemYonunuSec.ShowDialog();
            frmIslemTipiSec frmIslemTipiSec = new frmIslemTipiSec();
            frmIslemTipiSec.ShowDialog();
            frmListe frmListe = new frmListe(frmIslemYonunuSec.Secim, frmIslemTipiSec.Secim);
            frmListe.ShowDialog();
        }
        void btnAdrArasiTransfer_Click(object sender, EventArgs e)
        {
            new frmAdreslerarasiTransfer().ShowDialog();
        }

        void btnPratikMalKabulSevkiyat_Click(object sender, EventArgs e)
        {
            frmIslemSec frmIslemSec = new frmIslemSec();
            frmIslemSec.ShowDialog();
            // The Secim value is converted with _ToIntegerR before it goes to the
            // frmKontrolluIslem constructor. The depot and lot buttons below compare it directly.
            new frmKontrolluIslem(frmIslemSec.Secim._ToIntegerR()).ShowDialog();
        }
        void btnDepoGiris_Click(object sender, EventArgs e)
        {
            frmIslemSec frmIslemSec = new frmIslemSec();
            frmIslemSec.ShowDialog();

            // A Secim of 0 opens the entry slip form. Any other value opens the exit slip form, so
            // 1 or any other number leads there.
            if (frmIslemSec.Secim == 0)
            {
                new frmDepoGiris().ShowDialog();
            }
            else
            {
                new frmDepoCikis().ShowDialog();
            }
        }
        void btnSiparisSevkiyatModulu_Click(object sender, EventArgs e)
        {
            new frmSevkiyatModulu().ShowDialog();
        }
        void btnLotluAmbarTransferi_Click(object sender, EventArgs e)
        {
            frmIslemSec frmIslemSec = new frmIslemSec();
            frmIslemSec.ShowDialog();

            // Same split as the depot button: 0 opens the incoming transfers list, and every other
            // value opens the exit operations form.
            if (frmIslemSec.Secim == 0)//Giriş için
            {
                new frmGelenTransferler().ShowDialog();
            }
            else
            {
                new frmCikisIslemleri().ShowDialog();
            }
        }
        void btnPratikSevkiyat_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnhelp;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// These Panels serve as the tappable tiles. The Label inside each one is also wired to the
        /// panel's handler, because a click on the label text does not reach the parent panel.
        /// </summary>
        private System.Windows.Forms.Panel btnPratikMalKabulSevkiyat;
        private System.Windows.Forms.Panel btnDepoSayimi;
        private System.Windows.Forms.Panel btnAdrArasiTransfer;
        private System.Windows.Forms.Panel btnUrunBilgisi;
        private System.Windows.Forms.Panel btnKontrollüTalep;
        private System.Windows.Forms.Panel btnDepoGiris;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel btnPratikSevkiyat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel btnSiparisSevkiyatModulu;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel btnLotluAmbarTransferi;
        private System.Windows.Forms.Label label7; 

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null. Dispose checks for
        /// null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmKobi));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnhelp = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.btnPratikMalKabulSevkiyat = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.btnDepoSayimi = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.btnAdrArasiTransfer = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.btnUrunBilgisi = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnKontrollüTalep = new System.Windows.Forms.Panel();
            this.btnDepoGiris = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPratikSevkiyat = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSiparisSevkiyatModulu = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.btnLotluAmbarTransferi = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnPratikMalKabulSevkiyat.SuspendLayout();
            this.btnDepoSayimi.SuspendLayout();
            this.btnAdrArasiTransfer.SuspendLayout();
            this.btnUrunBilgisi.SuspendLayout();
            this.btnKontrollüTalep.SuspendLayout();
            this.btnDepoGiris.SuspendLayout();
            this.btnPratikSevkiyat.SuspendLayout();
            this.btnSiparisSevkiyatModulu.SuspendLayout();
            this.btnLotluAmbarTransferi.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnhelp);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // btnhelp
            // 
            this.btnhelp.Text = "SSS";
            this.btnhelp.Click += new System.EventHandler(this.btnhelp_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // btnPratikMalKabulSevkiyat
            // 
            this.btnPratikMalKabulSevkiyat.BackColor = Color.Yellow;
            this.btnPratikMalKabulSevkiyat.Controls.Add(this.label6);
            this.btnPratikMalKabulSevkiyat.Location = new System.Drawing.Point(122, 155);
            this.btnPratikMalKabulSevkiyat.Name = "btnPratikMalKabulSevkiyat";
            this.btnPratikMalKabulSevkiyat.Size = new System.Drawing.Size(116, 50);
            this.btnPratikMalKabulSevkiyat.Click += new System.EventHandler(this.btnPratikMalKabulSevkiyat_Click);
            this.label6.Click += new System.EventHandler(this.btnPratikMalKabulSevkiyat_Click);
            // 
            // label6
            // 
            this.label6.BackColor = Color.Yellow;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(4, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 40);
            this.label6.Text = "MAL KABUL\r\nVE\r\nSEVKİYAT";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDepoSayimi
            // 
            this.btnDepoSayimi.BackColor = Color.FromArgb(245, 72, 40);
            this.btnDepoSayimi.Controls.Add(this.label11);
            this.btnDepoSayimi.Location = new System.Drawing.Point(3, 43);
            this.btnDepoSayimi.Name = "btnDepoSayimi";
            this.btnDepoSayimi.Size = new System.Drawing.Size(116, 50);
            this.btnDepoSayimi.Click += new System.EventHandler(this.btnDepoSayimi_Click);
            this.label11.Click += new System.EventHandler(this.btnDepoSayimi_Click);
            // 
            // label11
            // 
            this.label11.BackColor = Color.FromArgb(245, 72, 40);
            this.label11.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(17, 6);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(82, 39);
            this.label11.Text = "DEPO\r\nSAYIM\r\nSİSTEMİ";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAdrArasiTransfer
            // 
            this.btnAdrArasiTransfer.BackColor = Color.Violet;
            this.btnAdrArasiTransfer.Controls.Add(this.label4);
            this.btnAdrArasiTransfer.Location = new System.Drawing.Point(122, 43);
            this.btnAdrArasiTransfer.Name = "btnAdrArasiTransfer";
            this.btnAdrArasiTransfer.Size = new System.Drawing.Size(116, 50);
            this.btnAdrArasiTransfer.Click += new System.EventHandler(this.btnAdrArasiTransfer_Click);
            this.label4.Click += new System.EventHandler(this.btnAdrArasiTransfer_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(6, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 39);
            this.label4.Text = "ADRESLER\r\nARASI\r\nTRANSFER";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnUrunBilgisi
            // 
            this.btnUrunBilgisi.BackColor = Color.LightCoral;
            this.btnUrunBilgisi.Controls.Add(this.label5);
            this.btnUrunBilgisi.Location = new System.Drawing.Point(3, 3);
            this.btnUrunBilgisi.Name = "btnUrunBilgisi";
            this.btnUrunBilgisi.Size = new System.Drawing.Size(235, 34);
            this.btnUrunBilgisi.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            this.label5.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            // 
            // label5
            // 
            this.label5.BackColor = Color.LightCoral;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label5.Location = new System.Drawing.Point(22, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(191, 18);
            this.label5.Text = "ÜRÜN BİLGİSİ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label10
            // 
            this.label10.BackColor = Color.FromArgb(10, 222, 244);
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(0, 5);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(116, 41);
            this.label10.Text = "AMBARLARARASI\r\nTRANSFER\r\nİŞLEMLERİ";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKontrollüTalep
            // 
            this.btnKontrollüTalep.BackColor = Color.FromArgb(10, 222, 244);
            this.btnKontrollüTalep.Controls.Add(this.label10);
            this.btnKontrollüTalep.Location = new System.Drawing.Point(3, 211);
            this.btnKontrollüTalep.Name = "btnKontrollüTalep";
            this.btnKontrollüTalep.Size = new System.Drawing.Size(116, 50);
            this.btnKontrollüTalep.Click += new System.EventHandler(this.btnKontrollüTalep_Click);
            this.label10.Click += new System.EventHandler(this.btnKontrollüTalep_Click);
            // 
            // btnDepoGiris
            // 
            this.btnDepoGiris.BackColor = Color.FromArgb(95, 248, 9);
            this.btnDepoGiris.Controls.Add(this.label1);
            this.btnDepoGiris.Location = new System.Drawing.Point(3, 99);
            this.btnDepoGiris.Name = "btnDepoGiris";
            this.btnDepoGiris.Size = new System.Drawing.Size(116, 50);
            this.btnDepoGiris.Click += new System.EventHandler(this.btnDepoGiris_Click);
            this.label1.Click += new System.EventHandler(this.btnDepoGiris_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.FromArgb(95, 248, 9);
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(11, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 41);
            this.label1.Text = "DEPO\r\nGİRİŞ / ÇIKIŞ\r\nFİŞİ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPratikSevkiyat
            // 
            this.btnPratikSevkiyat.BackColor = Color.FromArgb(97, 165, 152);
            this.btnPratikSevkiyat.Controls.Add(this.label2);
            this.btnPratikSevkiyat.Location = new System.Drawing.Point(3, 155);
            this.btnPratikSevkiyat.Name = "btnPratikSevkiyat";
            this.btnPratikSevkiyat.Size = new System.Drawing.Size(116, 50);
            this.btnPratikSevkiyat.Visible = false;
            this.btnPratikSevkiyat.Click += new System.EventHandler(this.btnPratikSevkiyat_Click);
            this.label2.Click += new System.EventHandler(this.btnPratikSevkiyat_Click);
            // 
            // label2
            // 
            this.label2.BackColor = Color.FromArgb(97, 165, 152);
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(7, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 28);
            this.label2.Text = "PRATİK \r\nSEVKİYAT";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnSiparisSevkiyatModulu
            // 
            this.btnSiparisSevkiyatModulu.BackColor = Color.FromArgb(141, 185, 239);
            this.btnSiparisSevkiyatModulu.Controls.Add(this.label3);
            this.btnSiparisSevkiyatModulu.Location = new System.Drawing.Point(122, 99);
            this.btnSiparisSevkiyatModulu.Name = "btnSiparisSevkiyatModulu";
            this.btnSiparisSevkiyatModulu.Size = new System.Drawing.Size(116, 50);
            this.btnSiparisSevkiyatModulu.Click += new System.EventHandler(this.btnSiparisSevkiyatModulu_Click);
            this.label3.Click += new System.EventHandler(this.btnSiparisSevkiyatModulu_Click);
            // 
            // label3
            // 
            this.label3.BackColor = Color.FromArgb(141, 185, 239);
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(0, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 42);
            this.label3.Text = "SİPARİŞ\r\nSEVKİYAT\r\nMODULÜ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnLotluAmbarTransferi
            // 
            this.btnLotluAmbarTransferi.BackColor = Color.FromArgb(250, 120, 42);
            this.btnLotluAmbarTransferi.Controls.Add(this.label7);
            this.btnLotluAmbarTransferi.Location = new System.Drawing.Point(122, 211);
            this.btnLotluAmbarTransferi.Name = "btnLotluAmbarTransferi";
            this.btnLotluAmbarTransferi.Size = new System.Drawing.Size(116, 50);
            this.btnLotluAmbarTransferi.Click += new System.EventHandler(this.btnLotluAmbarTransferi_Click);
            this.label7.Click += new System.EventHandler(this.btnLotluAmbarTransferi_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(7, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(103, 47);
            this.label7.Text = "LOTLU\r\nAMBAR\r\nTRANSFERİ";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmKobi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Bisque;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnPratikSevkiyat);
            this.Controls.Add(this.btnLotluAmbarTransferi);
            this.Controls.Add(this.btnSiparisSevkiyatModulu);
            this.Controls.Add(this.btnKontrollüTalep);
            this.Controls.Add(this.btnPratikMalKabulSevkiyat);
            this.Controls.Add(this.btnDepoGiris);
            this.Controls.Add(this.btnDepoSayimi);
            this.Controls.Add(this.btnAdrArasiTransfer);
            this.Controls.Add(this.btnUrunBilgisi);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmKobi";
            this.Text = "KOBİ MENÜ";
            this.Load += new System.EventHandler(this.frmKobi_Load);
            this.btnPratikMalKabulSevkiyat.ResumeLayout(false);
            this.btnDepoSayimi.ResumeLayout(false);
            this.btnAdrArasiTransfer.ResumeLayout(false);
            this.btnUrunBilgisi.ResumeLayout(false);
            this.btnKontrollüTalep.ResumeLayout(false);
            this.btnDepoGiris.ResumeLayout(false);
            this.btnPratikSevkiyat.ResumeLayout(false);
            this.btnSiparisSevkiyatModulu.ResumeLayout(false);
            this.btnLotluAmbarTransferi.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
