namespace EVSAZO._DepoSayim.AdresliSayim
{
    partial class frmMiktarGirisi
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
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.lblUrun = new System.Windows.Forms.Label();
            this.lblLotNumarasi = new System.Windows.Forms.Label();
            this.lblAdres = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbArttir = new System.Windows.Forms.RadioButton();
            this.rbAzalt = new System.Windows.Forms.RadioButton();
            this.lblSayimMkt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtSkt = new System.Windows.Forms.DateTimePicker();
            this.lblSkt = new System.Windows.Forms.Label();
            this.chkSeri = new System.Windows.Forms.CheckBox();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.lblLot = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "YARDIM";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // lblUrun
            // 
            this.lblUrun.Location = new System.Drawing.Point(3, 67);
            this.lblUrun.Name = "lblUrun";
            this.lblUrun.Size = new System.Drawing.Size(234, 49);
            this.lblUrun.Text = "{0}\r\n{1}";
            this.lblUrun.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLotNumarasi
            // 
            this.lblLotNumarasi.Location = new System.Drawing.Point(3, 116);
            this.lblLotNumarasi.Name = "lblLotNumarasi";
            this.lblLotNumarasi.Size = new System.Drawing.Size(135, 32);
            this.lblLotNumarasi.Text = "Lot Numarası\r\n{0}";
            this.lblLotNumarasi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAdres
            // 
            this.lblAdres.Location = new System.Drawing.Point(3, 5);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new System.Drawing.Size(234, 51);
            this.lblAdres.Text = "Adres Bilgisi\r\n{0}";
            this.lblAdres.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Location = new System.Drawing.Point(3, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 10);
            // 
            // rbArttir
            // 
            this.rbArttir.Checked = true;
            this.rbArttir.Location = new System.Drawing.Point(63, 164);
            this.rbArttir.Name = "rbArttir";
            this.rbArttir.Size = new System.Drawing.Size(58, 20);
            this.rbArttir.TabIndex = 0;
            this.rbArttir.Text = "Arttır";
            // 
            // rbAzalt
            // 
            this.rbAzalt.Location = new System.Drawing.Point(127, 164);
            this.rbAzalt.Name = "rbAzalt";
            this.rbAzalt.Size = new System.Drawing.Size(51, 20);
            this.rbAzalt.TabIndex = 0;
            this.rbAzalt.TabStop = false;
            this.rbAzalt.Text = "Azalt";
            // 
            // lblSayimMkt
            // 
            this.lblSayimMkt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSayimMkt.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblSayimMkt.Location = new System.Drawing.Point(0, 241);
            this.lblSayimMkt.Name = "lblSayimMkt";
            this.lblSayimMkt.Size = new System.Drawing.Size(240, 27);
            this.lblSayimMkt.Text = "00";
            this.lblSayimMkt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Location = new System.Drawing.Point(0, 221);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 20);
            this.label2.Text = "Sayılan Miktar";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dtSkt
            // 
            this.dtSkt.CustomFormat = "dd/MM/yyyy";
            this.dtSkt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSkt.Location = new System.Drawing.Point(145, 136);
            this.dtSkt.Name = "dtSkt";
            this.dtSkt.Size = new System.Drawing.Size(89, 22);
            this.dtSkt.TabIndex = 21;
            this.dtSkt.Visible = false;
            // 
            // lblSkt
            // 
            this.lblSkt.Location = new System.Drawing.Point(144, 116);
            this.lblSkt.Name = "lblSkt";
            this.lblSkt.Size = new System.Drawing.Size(91, 17);
            this.lblSkt.Text = "Skt Tarihi";
            this.lblSkt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSkt.Visible = false;
            // 
            // chkSeri
            // 
            this.chkSeri.Location = new System.Drawing.Point(21, 193);
            this.chkSeri.Name = "chkSeri";
            this.chkSeri.Size = new System.Drawing.Size(100, 20);
            this.chkSeri.TabIndex = 23;
            this.chkSeri.Text = "Seri Okuma";
            this.chkSeri.CheckStateChanged += new System.EventHandler(this.chkSeri_CheckStateChanged);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(177, 193);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(57, 21);
            this.btnAra.TabIndex = 26;
            this.btnAra.Text = "Ekle";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtMiktar
            // 
            this.txtMiktar.Location = new System.Drawing.Point(127, 193);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(107, 21);
            this.txtMiktar.TabIndex = 25;
            this.txtMiktar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLotNo_KeyPress);
            // 
            // lblLot
            // 
            this.lblLot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblLot.Location = new System.Drawing.Point(127, 183);
            this.lblLot.Name = "lblLot";
            this.lblLot.Size = new System.Drawing.Size(102, 17);
            this.lblLot.Text = "Olaması Gereken Mkt";
            // 
            // frmMiktarGirisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.lblLot);
            this.Controls.Add(this.chkSeri);
            this.Controls.Add(this.dtSkt);
            this.Controls.Add(this.lblSkt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSayimMkt);
            this.Controls.Add(this.rbAzalt);
            this.Controls.Add(this.rbArttir);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblAdres);
            this.Controls.Add(this.lblLotNumarasi);
            this.Controls.Add(this.lblUrun);
            this.Menu = this.mainMenu1;
            this.Name = "frmMiktarGirisi";
            this.Text = "MİKTAR GİRİŞİ";
            this.Load += new System.EventHandler(this.frmMiktarGirisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMiktarGirisi_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblUrun;
        private System.Windows.Forms.Label lblLotNumarasi;
        private System.Windows.Forms.Label lblAdres;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbArttir;
        private System.Windows.Forms.RadioButton rbAzalt;
        private System.Windows.Forms.Label lblSayimMkt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtSkt;
        private System.Windows.Forms.Label lblSkt;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.CheckBox chkSeri;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.Label lblLot;
    }
}
