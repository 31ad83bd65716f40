namespace EVSAZO.Duzenleme.ERP
{
    partial class frmErp
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnYardim;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.MenuItem btnhelp;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Panel btnDepoSayimi;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel KontrolluTalepIslem;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel btnToplama;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel btnKontrollMalKabul;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel KontrolluSevkiyat;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel btnAdreslerarasiTransfer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel btnUrunBilgisi;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel btnToplamaIslemi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmErp));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnYardim = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.btnhelp = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.btnDepoSayimi = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.KontrolluTalepIslem = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.btnToplama = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnKontrollMalKabul = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.KontrolluSevkiyat = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.btnAdreslerarasiTransfer = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.btnUrunBilgisi = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnToplamaIslemi = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDepoSayimi.SuspendLayout();
            this.KontrolluTalepIslem.SuspendLayout();
            this.btnToplama.SuspendLayout();
            this.btnKontrollMalKabul.SuspendLayout();
            this.KontrolluSevkiyat.SuspendLayout();
            this.btnAdreslerarasiTransfer.SuspendLayout();
            this.btnUrunBilgisi.SuspendLayout();
            this.btnToplamaIslemi.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnYardim);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // btnYardim
            // 
            this.btnYardim.Text = "SSS";
            this.btnYardim.Click += new System.EventHandler(this.btnYardim_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // btnhelp
            // 
            this.btnhelp.Text = "SSS";
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAPAT";
            // 
            // btnDepoSayimi
            // 
            this.btnDepoSayimi.BackColor = System.Drawing.Color.FromArgb(245, 72, 40);
            this.btnDepoSayimi.Controls.Add(this.label11);
            this.btnDepoSayimi.Location = new System.Drawing.Point(2, 47);
            this.btnDepoSayimi.Name = "btnDepoSayimi";
            this.btnDepoSayimi.Size = new System.Drawing.Size(116, 50);
            this.btnDepoSayimi.Click += new System.EventHandler(this.btnDepoSayimi_Click);
            this.label11.Click += new System.EventHandler(this.btnDepoSayimi_Click);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(245, 72, 40);
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(17, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(82, 47);
            this.label11.Text = "DEPO\r\nSAYIM\r\nSİSTEMİ";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // KontrolluTalepIslem
            // 
            this.KontrolluTalepIslem.BackColor = System.Drawing.Color.FromArgb(206, 241, 158);
            this.KontrolluTalepIslem.Controls.Add(this.label10);
            this.KontrolluTalepIslem.Location = new System.Drawing.Point(124, 215);
            this.KontrolluTalepIslem.Name = "KontrolluTalepIslem";
            this.KontrolluTalepIslem.Size = new System.Drawing.Size(116, 50);
            this.KontrolluTalepIslem.Click += new System.EventHandler(this.KontrolluTalepIslem_Click);
            this.label10.Click += new System.EventHandler(this.KontrolluTalepIslem_Click);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.FromArgb(206, 241, 158);
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(3, 4);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 46);
            this.label10.Text = "KONTROLLÜ \r\nTRANSFER\r\n İŞLEMLERİ";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnToplama
            // 
            this.btnToplama.BackColor = System.Drawing.Color.FromArgb(245, 72, 40);
            this.btnToplama.Controls.Add(this.label7);
            this.btnToplama.Location = new System.Drawing.Point(2, 215);
            this.btnToplama.Name = "btnToplama";
            this.btnToplama.Size = new System.Drawing.Size(116, 50);
            this.btnToplama.Click += new System.EventHandler(this.btnToplama_Click);
            this.label7.Click += new System.EventHandler(this.btnToplama_Click);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.FromArgb(245, 72, 40);
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(3, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 30);
            this.label7.Text = "SEVKİYAT\r\nPLANLAMA";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKontrollMalKabul
            // 
            this.btnKontrollMalKabul.BackColor = System.Drawing.Color.FromArgb(97, 165, 152);
            this.btnKontrollMalKabul.Controls.Add(this.label9);
            this.btnKontrollMalKabul.Location = new System.Drawing.Point(124, 158);
            this.btnKontrollMalKabul.Name = "btnKontrollMalKabul";
            this.btnKontrollMalKabul.Size = new System.Drawing.Size(116, 50);
            this.btnKontrollMalKabul.Click += new System.EventHandler(this.btnKontrollMalKabul_Click);
            this.label9.Click += new System.EventHandler(this.btnKontrollMalKabul_Click);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(3, 3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 47);
            this.label9.Text = "MAL \r\nKABULLERİN\r\nDAĞITILMASI";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // KontrolluSevkiyat
            // 
            this.KontrolluSevkiyat.BackColor = System.Drawing.Color.FromArgb(95, 248, 9);
            this.KontrolluSevkiyat.Controls.Add(this.label8);
            this.KontrolluSevkiyat.Location = new System.Drawing.Point(124, 103);
            this.KontrolluSevkiyat.Name = "KontrolluSevkiyat";
            this.KontrolluSevkiyat.Size = new System.Drawing.Size(116, 50);
            this.KontrolluSevkiyat.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            this.label8.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(95, 248, 9);
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(7, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(103, 46);
            this.label8.Text = "SİPARİŞ\r\nSEVKİYATLARI\r\nYÖNETİMİ";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAdreslerarasiTransfer
            // 
            this.btnAdreslerarasiTransfer.BackColor = System.Drawing.Color.Violet;
            this.btnAdreslerarasiTransfer.Controls.Add(this.label6);
            this.btnAdreslerarasiTransfer.Location = new System.Drawing.Point(120, 47);
            this.btnAdreslerarasiTransfer.Name = "btnAdreslerarasiTransfer";
            this.btnAdreslerarasiTransfer.Size = new System.Drawing.Size(116, 50);
            this.btnAdreslerarasiTransfer.Click += new System.EventHandler(this.btnAdreslerarasiTransfer_Click);
            this.label6.Click += new System.EventHandler(this.btnAdreslerarasiTransfer_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Violet;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(17, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 47);
            this.label6.Text = "ADRESLER\r\nARASI\r\nTRANSFER";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnUrunBilgisi
            // 
            this.btnUrunBilgisi.BackColor = System.Drawing.Color.LightCoral;
            this.btnUrunBilgisi.Controls.Add(this.label5);
            this.btnUrunBilgisi.Location = new System.Drawing.Point(2, 3);
            this.btnUrunBilgisi.Name = "btnUrunBilgisi";
            this.btnUrunBilgisi.Size = new System.Drawing.Size(237, 38);
            this.btnUrunBilgisi.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            this.label5.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(67, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(103, 30);
            this.label5.Text = "ÜRÜN\r\nBİLGİSİ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnToplamaIslemi
            // 
            this.btnToplamaIslemi.BackColor = System.Drawing.Color.FromArgb(243, 211, 35);
            this.btnToplamaIslemi.Controls.Add(this.label1);
            this.btnToplamaIslemi.Location = new System.Drawing.Point(3, 103);
            this.btnToplamaIslemi.Name = "btnToplamaIslemi";
            this.btnToplamaIslemi.Size = new System.Drawing.Size(116, 50);
            this.btnToplamaIslemi.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            this.label1.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(7, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 46);
            this.label1.Text = "SATIŞ\r\nSİPARİŞİNİN\r\nTOPLANMASI";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(250, 120, 42);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(2, 158);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(116, 50);
            this.panel1.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            this.label2.Click += new System.EventHandler(this.KontrolluSevkiyat_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(7, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 47);
            this.label2.Text = "SİPARİŞ\r\nKABULLERİ\r\nYÖNETİMİ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmErp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LavenderBlush;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnDepoSayimi);
            this.Controls.Add(this.KontrolluTalepIslem);
            this.Controls.Add(this.btnToplama);
            this.Controls.Add(this.btnKontrollMalKabul);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnToplamaIslemi);
            this.Controls.Add(this.KontrolluSevkiyat);
            this.Controls.Add(this.btnAdreslerarasiTransfer);
            this.Controls.Add(this.btnUrunBilgisi);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmErp";
            this.Text = "ERP MENÜ";
            this.Load += new System.EventHandler(this.frmErp_Load);
            this.btnDepoSayimi.ResumeLayout(false);
            this.KontrolluTalepIslem.ResumeLayout(false);
            this.btnToplama.ResumeLayout(false);
            this.btnKontrollMalKabul.ResumeLayout(false);
            this.KontrolluSevkiyat.ResumeLayout(false);
            this.btnAdreslerarasiTransfer.ResumeLayout(false);
            this.btnUrunBilgisi.ResumeLayout(false);
            this.btnToplamaIslemi.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
