namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    partial class frmTeslimatIslemleri
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label lblBilgiler;
        private System.Windows.Forms.MenuItem mnKaydet;
        private System.Windows.Forms.MenuItem mnKapat;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.DataGrid dataGrid2;
        private System.Windows.Forms.LinkLabel lnkSecileniSil;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkSecilenSatirinSevkiyatlari;
        private System.Windows.Forms.CheckBox chkTamamlananEkrandanKalksin;
        private System.Windows.Forms.CheckBox chkBirim;
        private System.Windows.Forms.CheckBox chkKodu;
        private System.Windows.Forms.CheckBox chkAciklama;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lblAnaFarkli;
        private System.Windows.Forms.Label lblToplamPaketSayisi;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnKaydet = new System.Windows.Forms.MenuItem();
            this.mnKapat = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkTamamlananEkrandanKalksin = new System.Windows.Forms.CheckBox();
            this.chkBirim = new System.Windows.Forms.CheckBox();
            this.chkKodu = new System.Windows.Forms.CheckBox();
            this.chkAciklama = new System.Windows.Forms.CheckBox();
            this.lblBilgiler = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAnaFarkli = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            this.lnkSecileniSil = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblToplamPaketSayisi = new System.Windows.Forms.Label();
            this.chkSecilenSatirinSevkiyatlari = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel2.SuspendLayout();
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 268);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkTamamlananEkrandanKalksin);
            this.tabPage1.Controls.Add(this.chkBirim);
            this.tabPage1.Controls.Add(this.chkKodu);
            this.tabPage1.Controls.Add(this.chkAciklama);
            this.tabPage1.Controls.Add(this.lblBilgiler);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "TESLİMAT BİLGİLERİ";
            // 
            // chkTamamlananEkrandanKalksin
            // 
            this.chkTamamlananEkrandanKalksin.Checked = true;
            this.chkTamamlananEkrandanKalksin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTamamlananEkrandanKalksin.Location = new System.Drawing.Point(7, 27);
            this.chkTamamlananEkrandanKalksin.Name = "chkTamamlananEkrandanKalksin";
            this.chkTamamlananEkrandanKalksin.Size = new System.Drawing.Size(226, 20);
            this.chkTamamlananEkrandanKalksin.TabIndex = 27;
            this.chkTamamlananEkrandanKalksin.Text = "Tamamlanan Ekrandan Kaldırılsın";
            this.chkTamamlananEkrandanKalksin.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkBirim
            // 
            this.chkBirim.Checked = true;
            this.chkBirim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBirim.Location = new System.Drawing.Point(165, 7);
            this.chkBirim.Name = "chkBirim";
            this.chkBirim.Size = new System.Drawing.Size(61, 20);
            this.chkBirim.TabIndex = 26;
            this.chkBirim.Text = "BİRİM";
            this.chkBirim.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkKodu
            // 
            this.chkKodu.Checked = true;
            this.chkKodu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKodu.Location = new System.Drawing.Point(7, 7);
            this.chkKodu.Name = "chkKodu";
            this.chkKodu.Size = new System.Drawing.Size(61, 20);
            this.chkKodu.TabIndex = 25;
            this.chkKodu.Text = "KODU";
            this.chkKodu.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkAciklama
            // 
            this.chkAciklama.Checked = true;
            this.chkAciklama.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklama.Location = new System.Drawing.Point(74, 7);
            this.chkAciklama.Name = "chkAciklama";
            this.chkAciklama.Size = new System.Drawing.Size(85, 20);
            this.chkAciklama.TabIndex = 24;
            this.chkAciklama.Text = "AÇIKLAMA";
            this.chkAciklama.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // lblBilgiler
            // 
            this.lblBilgiler.Location = new System.Drawing.Point(7, 50);
            this.lblBilgiler.Name = "lblBilgiler";
            this.lblBilgiler.Size = new System.Drawing.Size(226, 195);
            this.lblBilgiler.Text = "TESLİMAT NO\r\n{0}\r\n\r\nBELGE NO\r\n{1}\r\n\r\nMÜŞTERİ BİLGİSİ\r\n{2}";
            this.lblBilgiler.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "SATIRLARI";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 26);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 147);
            this.dataGrid1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GrayText;
            this.panel1.Controls.Add(this.lblAnaFarkli);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtLotNo);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 173);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 72);
            // 
            // lblAnaFarkli
            // 
            this.lblAnaFarkli.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblAnaFarkli.Location = new System.Drawing.Point(132, 3);
            this.lblAnaFarkli.Name = "lblAnaFarkli";
            this.lblAnaFarkli.Size = new System.Drawing.Size(101, 27);
            this.lblAnaFarkli.Text = "Farklı ürün adedi\r\n{0}";
            this.lblAnaFarkli.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Underline);
            this.linkLabel1.Location = new System.Drawing.Point(7, 3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(107, 26);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.Text = "SEÇİLEN SATIRI \r\nSIFIRLA";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel1.Click += new System.EventHandler(this.btnSecilenSatiriSifirla_Click);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(165, 48);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 20);
            this.btnAra.TabIndex = 4;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(3, 47);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(156, 21);
            this.txtLotNo.TabIndex = 3;
            this.txtLotNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLotNo_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 12);
            this.label2.Text = "LOT BARKODU";
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 26);
            this.label1.Text = "Lot Barkodunu Okutunuz";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataGrid2);
            this.tabPage3.Controls.Add(this.lnkSecileniSil);
            this.tabPage3.Controls.Add(this.panel2);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(240, 245);
            this.tabPage3.Text = "GÖNDERİLECEK LOTLAR";
            // 
            // dataGrid2
            // 
            this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid2.Location = new System.Drawing.Point(0, 20);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.Size = new System.Drawing.Size(240, 175);
            this.dataGrid2.TabIndex = 7;
            // 
            // lnkSecileniSil
            // 
            this.lnkSecileniSil.Dock = System.Windows.Forms.DockStyle.Top;
            this.lnkSecileniSil.Location = new System.Drawing.Point(0, 0);
            this.lnkSecileniSil.Name = "lnkSecileniSil";
            this.lnkSecileniSil.Size = new System.Drawing.Size(240, 20);
            this.lnkSecileniSil.TabIndex = 9;
            this.lnkSecileniSil.Text = "SEÇİLEN LOTU SİL";
            this.lnkSecileniSil.Click += new System.EventHandler(this.lnkSecileniSil_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.GrayText;
            this.panel2.Controls.Add(this.lblToplamPaketSayisi);
            this.panel2.Controls.Add(this.chkSecilenSatirinSevkiyatlari);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 195);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 50);
            // 
            // lblToplamPaketSayisi
            // 
            this.lblToplamPaketSayisi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToplamPaketSayisi.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblToplamPaketSayisi.Location = new System.Drawing.Point(0, 20);
            this.lblToplamPaketSayisi.Name = "lblToplamPaketSayisi";
            this.lblToplamPaketSayisi.Size = new System.Drawing.Size(240, 30);
            this.lblToplamPaketSayisi.Text = "Toplam paket sayısı: {0}\r\nYüklenen farklı ürün adedi: {1}";
            this.lblToplamPaketSayisi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // chkSecilenSatirinSevkiyatlari
            // 
            this.chkSecilenSatirinSevkiyatlari.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSecilenSatirinSevkiyatlari.Location = new System.Drawing.Point(0, 0);
            this.chkSecilenSatirinSevkiyatlari.Name = "chkSecilenSatirinSevkiyatlari";
            this.chkSecilenSatirinSevkiyatlari.Size = new System.Drawing.Size(240, 20);
            this.chkSecilenSatirinSevkiyatlari.TabIndex = 0;
            this.chkSecilenSatirinSevkiyatlari.Text = "Seçilen satırın sevkiyatlarını göster";
            this.chkSecilenSatirinSevkiyatlari.CheckStateChanged += new System.EventHandler(this.chkSecilenSatirinSevkiyatlari_CheckStateChanged);
            // 
            // frmTeslimatIslemleri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Menu = this.mainMenu1;
            this.Name = "frmTeslimatIslemleri";
            this.Text = "TESLİMAT İŞLEMLERİ";
            this.Load += new System.EventHandler(this.frmTeslimatIslemleri_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTeslimatIslemleri_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
