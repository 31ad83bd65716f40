namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    partial class frmUrunBilgisi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUrunBilgisi));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnKaydet = new System.Windows.Forms.MenuItem();
            this.mnKapat = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLotBilgisi = new System.Windows.Forms.Label();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.lblLotNo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnKilicAc = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnKaydet);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            // 
            // mnKaydet
            // 
            this.mnKaydet.Text = "KAYDET";
            this.mnKaydet.Click += new System.EventHandler(this.mnKaydet_Click);
            // 
            // mnKapat
            // 
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new System.EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 142);
            this.label1.Text = "Müşteri Sip No\r\nSipariş Kalemi\r\nHazır Edim Tar\r\nÜrün Kodu\r\nAçıklaması\r\n";
            // 
            // lblLotBilgisi
            // 
            this.lblLotBilgisi.Location = new System.Drawing.Point(92, 4);
            this.lblLotBilgisi.Name = "lblLotBilgisi";
            this.lblLotBilgisi.Size = new System.Drawing.Size(145, 142);
            this.lblLotBilgisi.Text = ": {0}\r\n: {1}\r\n: {2}\r\n: {3}\r\n: {4}\r\n";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Enabled = false;
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(41, 223);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(113, 39);
            this.txtMiktar.TabIndex = 6;
            this.txtMiktar.WordWrap = false;
            this.txtMiktar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMiktar_KeyPress);
            // 
            // lblLotNo
            // 
            this.lblLotNo.Location = new System.Drawing.Point(3, 104);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.Size = new System.Drawing.Size(234, 77);
            this.lblLotNo.Text = "LOT NO\r\n{0}\r\n\r\nSAP MİKTAR\r\n{1} {2}";
            this.lblLotNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(49, 201);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 19);
            this.label3.Text = "TESLİMAT MİKTAR";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKilicAc
            // 
            this.btnKilicAc.Image = ((System.Drawing.Image)(resources.GetObject("btnKilicAc.Image")));
            this.btnKilicAc.Location = new System.Drawing.Point(160, 223);
            this.btnKilicAc.Name = "btnKilicAc";
            this.btnKilicAc.Size = new System.Drawing.Size(40, 39);
            this.btnKilicAc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnKilicAc.Click += new System.EventHandler(this.btnKilicAc_Click);
            // 
            // frmUrunBilgisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnKilicAc);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.lblLotNo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblLotBilgisi);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmUrunBilgisi";
            this.Text = "LOT BİLGİSİ";
            this.Load += new System.EventHandler(this.frmUrunBilgisi_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnKaydet;
        private System.Windows.Forms.MenuItem mnKapat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLotBilgisi;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.Label lblLotNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox btnKilicAc;
    }
}
