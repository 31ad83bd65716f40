namespace EVSAZO._DepoSayim.PratikSayim.AdresliSayim
{
    partial class frmAdresSayimi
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.lblAdres = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtUrunBarkodu = new System.Windows.Forms.TextBox();
            this.lblUrunKodu = new System.Windows.Forms.Label();
            this.lblAciklamasi = new System.Windows.Forms.Label();
            this.lblLot = new System.Windows.Forms.Label();
            this.lblMiktar = new System.Windows.Forms.Label();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "ADRES";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "DEĞİŞTİR";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // lblAdres
            // 
            this.lblAdres.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAdres.Location = new System.Drawing.Point(3, 5);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new System.Drawing.Size(234, 31);
            this.lblAdres.Text = "{0}\r\n";
            this.lblAdres.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Location = new System.Drawing.Point(3, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 10);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(178, 62);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(57, 21);
            this.btnAra.TabIndex = 4;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtUrunBarkodu
            // 
            this.txtUrunBarkodu.Location = new System.Drawing.Point(3, 62);
            this.txtUrunBarkodu.Name = "txtUrunBarkodu";
            this.txtUrunBarkodu.Size = new System.Drawing.Size(232, 21);
            this.txtUrunBarkodu.TabIndex = 3;
            // 
            // lblUrunKodu
            // 
            this.lblUrunKodu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblUrunKodu.Location = new System.Drawing.Point(3, 92);
            this.lblUrunKodu.Name = "lblUrunKodu";
            this.lblUrunKodu.Size = new System.Drawing.Size(232, 17);
            this.lblUrunKodu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAciklamasi
            // 
            this.lblAciklamasi.Location = new System.Drawing.Point(3, 111);
            this.lblAciklamasi.Name = "lblAciklamasi";
            this.lblAciklamasi.Size = new System.Drawing.Size(232, 44);
            this.lblAciklamasi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLot
            // 
            this.lblLot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblLot.Location = new System.Drawing.Point(3, 52);
            this.lblLot.Name = "lblLot";
            this.lblLot.Size = new System.Drawing.Size(102, 17);
            this.lblLot.Text = "Ürünün Lot Numarası";
            // 
            // lblMiktar
            // 
            this.lblMiktar.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblMiktar.Location = new System.Drawing.Point(3, 155);
            this.lblMiktar.Name = "lblMiktar";
            this.lblMiktar.Size = new System.Drawing.Size(232, 21);
            this.lblMiktar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblBilgi
            // 
            this.lblBilgi.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblBilgi.Location = new System.Drawing.Point(3, 176);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(232, 84);
            this.lblBilgi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAdresSayimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblBilgi);
            this.Controls.Add(this.lblMiktar);
            this.Controls.Add(this.lblAciklamasi);
            this.Controls.Add(this.lblUrunKodu);
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtUrunBarkodu);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblAdres);
            this.Controls.Add(this.lblLot);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresSayimi";
            this.Text = "ADRES SAYIMI";
            this.Load += new System.EventHandler(this.frmAdresSayimi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresSayimi_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblAdres;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtUrunBarkodu;
        private System.Windows.Forms.Label lblUrunKodu;
        private System.Windows.Forms.Label lblAciklamasi;
        private System.Windows.Forms.Label lblLot;
        private System.Windows.Forms.Label lblMiktar;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Label lblBilgi;
    }
}
