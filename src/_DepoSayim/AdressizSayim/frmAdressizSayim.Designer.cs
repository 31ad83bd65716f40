namespace EVSAZO._DepoSayim.AdressizSayim
{
    partial class frmAdressizSayim
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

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
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.lblAciklamasi = new System.Windows.Forms.Label();
            this.lblUrunKodu = new System.Windows.Forms.Label();
            this.btnAra2 = new System.Windows.Forms.Button();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.txtUrunBarkodu = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLot = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblSayimDeposu = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSayimKodu = new System.Windows.Forms.Label();
            this.chkDepoUrunLotDugrulamasi = new System.Windows.Forms.CheckBox();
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
            // lblAciklamasi
            // 
            this.lblAciklamasi.Location = new System.Drawing.Point(3, 111);
            this.lblAciklamasi.Name = "lblAciklamasi";
            this.lblAciklamasi.Size = new System.Drawing.Size(232, 30);
            this.lblAciklamasi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblUrunKodu
            // 
            this.lblUrunKodu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblUrunKodu.Location = new System.Drawing.Point(3, 92);
            this.lblUrunKodu.Name = "lblUrunKodu";
            this.lblUrunKodu.Size = new System.Drawing.Size(232, 17);
            this.lblUrunKodu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAra2
            // 
            this.btnAra2.Location = new System.Drawing.Point(178, 170);
            this.btnAra2.Name = "btnAra2";
            this.btnAra2.Size = new System.Drawing.Size(57, 21);
            this.btnAra2.TabIndex = 13;
            this.btnAra2.Text = "Ara";
            this.btnAra2.Visible = false;
            this.btnAra2.Click += new System.EventHandler(this.btnAra2_Click);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(178, 62);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(57, 21);
            this.btnAra.TabIndex = 14;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(3, 170);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(232, 21);
            this.txtLotNo.TabIndex = 12;
            this.txtLotNo.Visible = false;
            // 
            // txtUrunBarkodu
            // 
            this.txtUrunBarkodu.Location = new System.Drawing.Point(3, 62);
            this.txtUrunBarkodu.Name = "txtUrunBarkodu";
            this.txtUrunBarkodu.Size = new System.Drawing.Size(232, 21);
            this.txtUrunBarkodu.TabIndex = 11;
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
            // lblLot
            // 
            this.lblLot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblLot.Location = new System.Drawing.Point(3, 160);
            this.lblLot.Name = "lblLot";
            this.lblLot.Size = new System.Drawing.Size(102, 17);
            this.lblLot.Text = "Ürünün Lot Numarası";
            this.lblLot.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 17);
            this.label1.Text = "Ürünün Barkod Numarası";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 14);
            this.label4.Text = "SAYIM DEPOSU";
            // 
            // lblSayimDeposu
            // 
            this.lblSayimDeposu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSayimDeposu.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSayimDeposu.Location = new System.Drawing.Point(91, 22);
            this.lblSayimDeposu.Name = "lblSayimDeposu";
            this.lblSayimDeposu.Size = new System.Drawing.Size(138, 14);
            this.lblSayimDeposu.Text = "------------";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 14);
            this.label2.Text = "SAYIM KODU";
            // 
            // lblSayimKodu
            // 
            this.lblSayimKodu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSayimKodu.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSayimKodu.Location = new System.Drawing.Point(91, 8);
            this.lblSayimKodu.Name = "lblSayimKodu";
            this.lblSayimKodu.Size = new System.Drawing.Size(138, 14);
            this.lblSayimKodu.Text = "------------";
            // 
            // chkDepoUrunLotDugrulamasi
            // 
            this.chkDepoUrunLotDugrulamasi.Checked = true;
            this.chkDepoUrunLotDugrulamasi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDepoUrunLotDugrulamasi.Location = new System.Drawing.Point(30, 197);
            this.chkDepoUrunLotDugrulamasi.Name = "chkDepoUrunLotDugrulamasi";
            this.chkDepoUrunLotDugrulamasi.Size = new System.Drawing.Size(181, 20);
            this.chkDepoUrunLotDugrulamasi.TabIndex = 18;
            this.chkDepoUrunLotDugrulamasi.Text = "Depo Ürün Lot Doğrulaması";
            this.chkDepoUrunLotDugrulamasi.Visible = false;
            // 
            // frmAdressizSayim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.chkDepoUrunLotDugrulamasi);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblSayimDeposu);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSayimKodu);
            this.Controls.Add(this.lblAciklamasi);
            this.Controls.Add(this.lblUrunKodu);
            this.Controls.Add(this.btnAra2);
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtLotNo);
            this.Controls.Add(this.txtUrunBarkodu);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblLot);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdressizSayim";
            this.Text = "DEPO SAYIM";
            this.Load += new System.EventHandler(this.frmAdresSayimi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresSayimi_Closing);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblAciklamasi;
        private System.Windows.Forms.Label lblUrunKodu;
        private System.Windows.Forms.Button btnAra2;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.TextBox txtUrunBarkodu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblLot;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblSayimDeposu;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSayimKodu;
        private System.Windows.Forms.CheckBox chkDepoUrunLotDugrulamasi;
    }
}
