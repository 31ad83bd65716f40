namespace EVSAZO.Duzenleme
{
    partial class frmSecim
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnYardim;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.MenuItem btnERP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel btnKOBI;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblFirmaAmbar;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel btnSystemGuncelle;
        private System.Windows.Forms.Label btnVersiyonuYenile;
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnYardim = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.btnERP = new System.Windows.Forms.MenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.btnKOBI = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.lblFirmaAmbar = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSystemGuncelle = new System.Windows.Forms.Panel();
            this.btnVersiyonuYenile = new System.Windows.Forms.Label();
            this.btnKOBI.SuspendLayout();
            this.btnSystemGuncelle.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnYardim);
            this.mainMenu1.MenuItems.Add(this.btnERP);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // btnERP
            // 
            this.btnERP.Text = "ERP MENÜ";
            this.btnERP.Click += new System.EventHandler(this.btnERP_Click);
            // 
            // btnYardim
            // 
            this.btnYardim.Text = "SSS";
            this.btnYardim.Click += new System.EventHandler(this.btnYardim_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "OTURUMU KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(95)))), ((int)(((byte)(248)))), ((int)(((byte)(9)))));
            this.label2.Font = new System.Drawing.Font("Tahoma", 23F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 42);
            this.label2.Text = "KOBİ MENÜ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKOBI
            // 
            this.btnKOBI.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(95)))), ((int)(((byte)(248)))), ((int)(((byte)(9)))));
            this.btnKOBI.Controls.Add(this.label2);
            this.btnKOBI.Location = new System.Drawing.Point(3, 94);
            this.btnKOBI.Name = "btnKOBI";
            this.btnKOBI.Size = new System.Drawing.Size(232, 171);
            this.btnKOBI.Click += new System.EventHandler(this.btnKOBI_Click);
            this.label2.Click += new System.EventHandler(this.btnKOBI_Click);
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(3, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 45);
            this.label13.Text = "Firma\r\nAmbar\r\nKullanıcı";
            // 
            // lblFirmaAmbar
            // 
            this.lblFirmaAmbar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblFirmaAmbar.ForeColor = System.Drawing.Color.Black;
            this.lblFirmaAmbar.Location = new System.Drawing.Point(91, 0);
            this.lblFirmaAmbar.Name = "lblFirmaAmbar";
            this.lblFirmaAmbar.Size = new System.Drawing.Size(142, 45);
            this.lblFirmaAmbar.Text = ":";
            // 
            // label14
            // 
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(77, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(10, 45);
            this.label14.Text = ":\r\n:\r\n:";
            // 
            // btnSystemGuncelle
            // 
            this.btnSystemGuncelle.BackColor = System.Drawing.Color.Gold;
            this.btnSystemGuncelle.Controls.Add(this.btnVersiyonuYenile);
            this.btnSystemGuncelle.Location = new System.Drawing.Point(3, 59);
            this.btnSystemGuncelle.Name = "btnSystemGuncelle";
            this.btnSystemGuncelle.Size = new System.Drawing.Size(232, 29);
            this.btnSystemGuncelle.Click += new System.EventHandler(this.btnSystemGuncelle_Click);
            this.btnVersiyonuYenile.Click += new System.EventHandler(this.btnSystemGuncelle_Click);
            // 
            // btnVersiyonuYenile
            // 
            this.btnVersiyonuYenile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnVersiyonuYenile.Location = new System.Drawing.Point(5, 6);
            this.btnVersiyonuYenile.Name = "btnVersiyonuYenile";
            this.btnVersiyonuYenile.Size = new System.Drawing.Size(222, 17);
            this.btnVersiyonuYenile.Text = "Versiyon Kontrolü Yapılamadı";
            this.btnVersiyonuYenile.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmSecim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightYellow;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnSystemGuncelle);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.lblFirmaAmbar);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.btnKOBI);
            this.Menu = this.mainMenu1;
            this.Name = "frmSecim";
            this.Text = "TORMEVIO PRO";
            this.Load += new System.EventHandler(this.frmSecim_Load);
            this.btnKOBI.ResumeLayout(false);
            this.btnSystemGuncelle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
