namespace EVSAZO.DepoFisleri.DepoCikis
{
    partial class frmDepoCikis
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.PictureBox pctProjeBilgisi;
        private System.Windows.Forms.ComboBox cmbProje;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAciklama;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBelgeNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFisNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbFisTipi;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkAciklamasi;
        private System.Windows.Forms.CheckBox chkKategori;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDepoCikis));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmbFisTipi = new System.Windows.Forms.ComboBox();
            this.pctProjeBilgisi = new System.Windows.Forms.PictureBox();
            this.cmbProje = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAciklama = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBelgeNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFisNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.chkAciklamasi = new System.Windows.Forms.CheckBox();
            this.chkKategori = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 268);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(185)))), ((int)(((byte)(239)))));
            this.tabPage1.Controls.Add(this.cmbFisTipi);
            this.tabPage1.Controls.Add(this.pctProjeBilgisi);
            this.tabPage1.Controls.Add(this.cmbProje);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtAciklama);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtBelgeNo);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtFisNo);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.dateTimePicker2);
            this.tabPage1.Controls.Add(this.dateTimePicker1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "FİŞ BİLGİLERİ";
            // 
            // cmbFisTipi
            // 
            this.cmbFisTipi.DisplayMember = "Aciklama";
            this.cmbFisTipi.Items.Add("DEPO ÇIKIŞ FİŞİ");
            this.cmbFisTipi.Items.Add("SARF FİŞİ");
            this.cmbFisTipi.Items.Add("FİRE FİŞİ");
            this.cmbFisTipi.Location = new System.Drawing.Point(77, 3);
            this.cmbFisTipi.Name = "cmbFisTipi";
            this.cmbFisTipi.Size = new System.Drawing.Size(155, 22);
            this.cmbFisTipi.TabIndex = 13;
            this.cmbFisTipi.ValueMember = "FisTipi";
            this.cmbFisTipi.SelectedIndexChanged += new System.EventHandler(this.cmbFisTipi_SelectedIndexChanged);
            // 
            // pctProjeBilgisi
            // 
            this.pctProjeBilgisi.Image = ((System.Drawing.Image)(resources.GetObject("pctProjeBilgisi.Image")));
            this.pctProjeBilgisi.Location = new System.Drawing.Point(208, 108);
            this.pctProjeBilgisi.Name = "pctProjeBilgisi";
            this.pctProjeBilgisi.Size = new System.Drawing.Size(24, 24);
            this.pctProjeBilgisi.Click += new System.EventHandler(this.pctProjeBilgisi_Click);
            // 
            // cmbProje
            // 
            this.cmbProje.DisplayMember = "KODU";
            this.cmbProje.Location = new System.Drawing.Point(77, 109);
            this.cmbProje.Name = "cmbProje";
            this.cmbProje.Size = new System.Drawing.Size(125, 22);
            this.cmbProje.TabIndex = 5;
            this.cmbProje.ValueMember = "ID";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 18);
            this.label4.Text = "PROJE";
            // 
            // txtAciklama
            // 
            this.txtAciklama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.txtAciklama.Location = new System.Drawing.Point(77, 137);
            this.txtAciklama.Multiline = true;
            this.txtAciklama.Name = "txtAciklama";
            this.txtAciklama.Size = new System.Drawing.Size(156, 78);
            this.txtAciklama.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 18);
            this.label5.Text = "AÇIKLAMA";
            // 
            // txtBelgeNo
            // 
            this.txtBelgeNo.Location = new System.Drawing.Point(77, 82);
            this.txtBelgeNo.Name = "txtBelgeNo";
            this.txtBelgeNo.Size = new System.Drawing.Size(155, 21);
            this.txtBelgeNo.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 18);
            this.label3.Text = "BELGE NO";
            // 
            // txtFisNo
            // 
            this.txtFisNo.Location = new System.Drawing.Point(77, 55);
            this.txtFisNo.Name = "txtFisNo";
            this.txtFisNo.Size = new System.Drawing.Size(155, 21);
            this.txtFisNo.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 18);
            this.label2.Text = "FİŞ NO";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(7, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 18);
            this.label8.Text = "FİŞ TİPİ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 18);
            this.label1.Text = "TARİHİ";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "HH:mm";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(167, 27);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Size = new System.Drawing.Size(65, 22);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.Value = new System.DateTime(2017, 7, 24, 11, 20, 33, 0);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(77, 27);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(84, 22);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 242);
            this.tabPage2.Text = "OKUTULAN LİSTE";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(255)))), ((int)(((byte)(30)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 43);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(232, 199);
            this.dataGrid1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(255)))), ((int)(((byte)(30)))));
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.chkAciklamasi);
            this.panel1.Controls.Add(this.chkKategori);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 43);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.label7.Location = new System.Drawing.Point(7, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(226, 16);
            this.label7.Text = "ÜRÜN BARKODU OKUTUNUZ";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkAciklamasi
            // 
            this.chkAciklamasi.Checked = true;
            this.chkAciklamasi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklamasi.Location = new System.Drawing.Point(113, 4);
            this.chkAciklamasi.Name = "chkAciklamasi";
            this.chkAciklamasi.Size = new System.Drawing.Size(109, 20);
            this.chkAciklamasi.TabIndex = 2;
            this.chkAciklamasi.Text = "AÇIKLAMASI";
            this.chkAciklamasi.CheckStateChanged += new System.EventHandler(this.chkKategori_CheckStateChanged);
            // 
            // chkKategori
            // 
            this.chkKategori.Checked = true;
            this.chkKategori.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKategori.Location = new System.Drawing.Point(18, 4);
            this.chkKategori.Name = "chkKategori";
            this.chkKategori.Size = new System.Drawing.Size(89, 20);
            this.chkKategori.TabIndex = 1;
            this.chkKategori.Text = "KATEGORİ";
            this.chkKategori.CheckStateChanged += new System.EventHandler(this.chkKategori_CheckStateChanged);
            // 
            // frmDepoCikis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmDepoCikis";
            this.Text = "DEPO ÇIKIŞ";
            this.Load += new System.EventHandler(this.frmDepoCikis_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDepoCikis_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
