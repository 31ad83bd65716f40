namespace EVSAZO.KontrolluIslemler.SEVKIYAT {
    partial class frmAnaForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAnaForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkTamamlananEkrandanKalksin = new System.Windows.Forms.CheckBox();
            this.txtBelgeNo = new System.Windows.Forms.TextBox();
            this.txtSiparisNo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCariBilgisi = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.tsEkraniKaydet = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAnaFarkli = new System.Windows.Forms.Label();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblToplamPaketSayisi = new System.Windows.Forms.Label();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            this.txtRafEkraniAc = new System.Windows.Forms.Button();
            this.btnSecilenSatiriSifirla = new System.Windows.Forms.LinkLabel();
            this.btnUrunBilgisi = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 208);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkTamamlananEkrandanKalksin);
            this.tabPage1.Controls.Add(this.txtBelgeNo);
            this.tabPage1.Controls.Add(this.txtSiparisNo);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtCariBilgisi);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 185);
            this.tabPage1.Text = "PARAMETRELER";
            // 
            // chkTamamlananEkrandanKalksin
            // 
            this.chkTamamlananEkrandanKalksin.Checked = true;
            this.chkTamamlananEkrandanKalksin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTamamlananEkrandanKalksin.Location = new System.Drawing.Point(7, 143);
            this.chkTamamlananEkrandanKalksin.Name = "chkTamamlananEkrandanKalksin";
            this.chkTamamlananEkrandanKalksin.Size = new System.Drawing.Size(226, 20);
            this.chkTamamlananEkrandanKalksin.TabIndex = 35;
            this.chkTamamlananEkrandanKalksin.Text = "Tamamlanan Ekrandan Kaldırılsın";
            this.chkTamamlananEkrandanKalksin.Click += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // txtBelgeNo
            // 
            this.txtBelgeNo.Location = new System.Drawing.Point(126, 22);
            this.txtBelgeNo.Multiline = true;
            this.txtBelgeNo.Name = "txtBelgeNo";
            this.txtBelgeNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtBelgeNo.Size = new System.Drawing.Size(111, 46);
            this.txtBelgeNo.TabIndex = 28;
            this.txtBelgeNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSiparisNo
            // 
            this.txtSiparisNo.Location = new System.Drawing.Point(7, 22);
            this.txtSiparisNo.Multiline = true;
            this.txtSiparisNo.Name = "txtSiparisNo";
            this.txtSiparisNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtSiparisNo.Size = new System.Drawing.Size(111, 46);
            this.txtSiparisNo.TabIndex = 27;
            this.txtSiparisNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(126, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 15);
            this.label5.Text = "BELGE NO";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 15);
            this.label1.Text = "FİŞ NO";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtCariBilgisi
            // 
            this.txtCariBilgisi.Location = new System.Drawing.Point(7, 89);
            this.txtCariBilgisi.Multiline = true;
            this.txtCariBilgisi.Name = "txtCariBilgisi";
            this.txtCariBilgisi.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCariBilgisi.Size = new System.Drawing.Size(226, 35);
            this.txtCariBilgisi.TabIndex = 19;
            this.txtCariBilgisi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 15);
            this.label3.Text = "CARİ BİLGİSİ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 182);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Yellow;
            this.dataGrid1.ContextMenu = this.contextMenu1;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(232, 114);
            this.dataGrid1.TabIndex = 12;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.tsEkraniKaydet);
            // 
            // tsEkraniKaydet
            // 
            this.tsEkraniKaydet.Text = "Ekranı Kaydet";
            this.tsEkraniKaydet.Click += new System.EventHandler(this.tsEkraniKaydet_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblAnaFarkli);
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 114);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 68);
            // 
            // lblAnaFarkli
            // 
            this.lblAnaFarkli.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblAnaFarkli.Location = new System.Drawing.Point(136, 3);
            this.lblAnaFarkli.Name = "lblAnaFarkli";
            this.lblAnaFarkli.Size = new System.Drawing.Size(101, 27);
            this.lblAnaFarkli.Text = "Farklı ürün adedi\r\n{0}";
            this.lblAnaFarkli.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(163, 42);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 21);
            this.btnAra.TabIndex = 8;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(5, 42);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(176, 21);
            this.txtBarkod.TabIndex = 10;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 20);
            this.label2.Text = "Ürün veya Lot Barkodu";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.linkLabel1.Location = new System.Drawing.Point(3, 3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(107, 26);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.Text = "SEÇİLEN SATIRI \r\nSIFIRLA";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel1.Click += new System.EventHandler(this.btnSecilenSatiriSifirla_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblToplamPaketSayisi);
            this.tabPage3.Controls.Add(this.dataGrid2);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(240, 185);
            this.tabPage3.Text = "YÜKLENENLER";
            // 
            // lblToplamPaketSayisi
            // 
            this.lblToplamPaketSayisi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToplamPaketSayisi.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblToplamPaketSayisi.Location = new System.Drawing.Point(0, 158);
            this.lblToplamPaketSayisi.Name = "lblToplamPaketSayisi";
            this.lblToplamPaketSayisi.Size = new System.Drawing.Size(240, 27);
            this.lblToplamPaketSayisi.Text = "Toplam paket sayısı: {0}\r\nYüklenen farklı ürün adedi: {1}";
            this.lblToplamPaketSayisi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dataGrid2
            // 
            this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGrid2.Location = new System.Drawing.Point(0, 0);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.Size = new System.Drawing.Size(240, 158);
            this.dataGrid2.TabIndex = 1;
            // 
            // txtRafEkraniAc
            // 
            this.txtRafEkraniAc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtRafEkraniAc.Location = new System.Drawing.Point(0, 238);
            this.txtRafEkraniAc.Name = "txtRafEkraniAc";
            this.txtRafEkraniAc.Size = new System.Drawing.Size(240, 30);
            this.txtRafEkraniAc.TabIndex = 21;
            this.txtRafEkraniAc.Text = "RAF EKRANINI AÇ";
            this.txtRafEkraniAc.Click += new System.EventHandler(this.txtRafEkraniAc_Click);
            // 
            // btnSecilenSatiriSifirla
            // 
            this.btnSecilenSatiriSifirla.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSecilenSatiriSifirla.Location = new System.Drawing.Point(44, 47);
            this.btnSecilenSatiriSifirla.Name = "btnSecilenSatiriSifirla";
            this.btnSecilenSatiriSifirla.Size = new System.Drawing.Size(153, 16);
            this.btnSecilenSatiriSifirla.TabIndex = 7;
            this.btnSecilenSatiriSifirla.Text = "SEÇİLEN SATIRI SIFIRLA";
            this.btnSecilenSatiriSifirla.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnUrunBilgisi
            // 
            this.btnUrunBilgisi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnUrunBilgisi.Location = new System.Drawing.Point(0, 208);
            this.btnUrunBilgisi.Name = "btnUrunBilgisi";
            this.btnUrunBilgisi.Size = new System.Drawing.Size(240, 30);
            this.btnUrunBilgisi.TabIndex = 22;
            this.btnUrunBilgisi.Text = "ÜRÜN BİLGİSİ";
            this.btnUrunBilgisi.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            // 
            // frmAnaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnUrunBilgisi);
            this.Controls.Add(this.txtRafEkraniAc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmAnaForm";
            this.Text = "PRATİK SEVKİYAT";
            this.Load += new System.EventHandler(this.frmAnaForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAnaForm_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnKaydet;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button txtRafEkraniAc;
        private System.Windows.Forms.LinkLabel btnSecilenSatiriSifirla;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtBelgeNo;
        private System.Windows.Forms.TextBox txtSiparisNo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCariBilgisi;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnUrunBilgisi;
        private System.Windows.Forms.CheckBox chkTamamlananEkrandanKalksin;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem tsEkraniKaydet;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblToplamPaketSayisi;
        private System.Windows.Forms.DataGrid dataGrid2;
        private System.Windows.Forms.Label lblAnaFarkli;
    }
}
