/*
 * Shows one shipment header and its lines, lets the user set the quantity to load for each line,
 * and saves the result as a new document. Load reads the header by _BID and fills liste with the
 * shipment lines. kolon_Ayar then rebuilds the grid from liste. The double-click and reset
 * handlers change YM, lots and addresses on the liste entry at dataGrid1.CurrentCell.RowNumber.
 * This relies on the grid rows keeping liste's index order, because the grid is rebuilt from liste
 * after every change. Saving turns liste into order lines and a header for FisEkle, and only if
 * that succeeds does it add each line's YM to the shipment and order line tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EVSAZO.KontrolluIslemler;
using EVSAZO.AdresBilgisi;

namespace EVSAZO.SevkiyatModulu
{
    public class frmSevkiyatIslemi : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtAciklamasi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox chkAciklama;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.CheckBox chkKodu;
        private System.Windows.Forms.LinkLabel btnSecilenSatiriSifirla;
        private System.Windows.Forms.TextBox txtCariBilgisi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.TextBox txtSevkiyatBilgileri;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Releases the designer container's components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the two tabs and wires the events: KAYDET to save, KAPAT to close, both
        /// checkboxes to kolon_Ayar, the grid double-click to the line editor, and Load and
        /// Closing.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtCariBilgisi = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSevkiyatBilgileri = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAciklamasi = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chkAciklama = new System.Windows.Forms.CheckBox();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.chkKodu = new System.Windows.Forms.CheckBox();
            this.btnSecilenSatiriSifirla = new System.Windows.Forms.LinkLabel();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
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
            this.tabControl1.TabIndex = 16;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtCariBilgisi);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtSevkiyatBilgileri);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtAciklamasi);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "PARAMETRELER";
            // 
            // txtCariBilgisi
            // 
            this.txtCariBilgisi.Location = new System.Drawing.Point(7, 27);
            this.txtCariBilgisi.Multiline = true;
            this.txtCariBilgisi.Name = "txtCariBilgisi";
            this.txtCariBilgisi.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCariBilgisi.Size = new System.Drawing.Size(226, 55);
            this.txtCariBilgisi.TabIndex = 15;
            this.txtCariBilgisi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 15);
            this.label1.Text = "CARİ UNVAN";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtSevkiyatBilgileri
            // 
            this.txtSevkiyatBilgileri.Location = new System.Drawing.Point(7, 165);
            this.txtSevkiyatBilgileri.Multiline = true;
            this.txtSevkiyatBilgileri.Name = "txtSevkiyatBilgileri";
            this.txtSevkiyatBilgileri.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtSevkiyatBilgileri.Size = new System.Drawing.Size(226, 77);
            this.txtSevkiyatBilgileri.TabIndex = 15;
            this.txtSevkiyatBilgileri.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 15);
            this.label3.Text = "SEVKİYAT ADRESİ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtAciklamasi
            // 
            this.txtAciklamasi.Location = new System.Drawing.Point(7, 103);
            this.txtAciklamasi.Multiline = true;
            this.txtAciklamasi.Name = "txtAciklamasi";
            this.txtAciklamasi.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtAciklamasi.Size = new System.Drawing.Size(226, 41);
            this.txtAciklamasi.TabIndex = 15;
            this.txtAciklamasi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 15);
            this.label2.Text = "AÇIKLAMASI";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chkAciklama);
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.chkKodu);
            this.tabPage2.Controls.Add(this.btnSecilenSatiriSifirla);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // chkAciklama
            // 
            this.chkAciklama.Checked = true;
            this.chkAciklama.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklama.Location = new System.Drawing.Point(117, 7);
            this.chkAciklama.Name = "chkAciklama";
            this.chkAciklama.Size = new System.Drawing.Size(85, 20);
            this.chkAciklama.TabIndex = 11;
            this.chkAciklama.Text = "AÇIKLAMA";
            this.chkAciklama.CheckStateChanged += new System.EventHandler(this.kolon_Ayar);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Yellow;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGrid1.Location = new System.Drawing.Point(0, 55);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 190);
            this.dataGrid1.TabIndex = 3;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // chkKodu
            // 
            this.chkKodu.Checked = true;
            this.chkKodu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKodu.Location = new System.Drawing.Point(38, 7);
            this.chkKodu.Name = "chkKodu";
            this.chkKodu.Size = new System.Drawing.Size(61, 20);
            this.chkKodu.TabIndex = 11;
            this.chkKodu.Text = "KODU";
            this.chkKodu.CheckStateChanged += new System.EventHandler(this.kolon_Ayar);
            // 
            // btnSecilenSatiriSifirla
            // 
            this.btnSecilenSatiriSifirla.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSecilenSatiriSifirla.Location = new System.Drawing.Point(44, 30);
            this.btnSecilenSatiriSifirla.Name = "btnSecilenSatiriSifirla";
            this.btnSecilenSatiriSifirla.Size = new System.Drawing.Size(153, 16);
            this.btnSecilenSatiriSifirla.TabIndex = 7;
            this.btnSecilenSatiriSifirla.Text = "SEÇİLEN SATIRI SIFIRLA";
            this.btnSecilenSatiriSifirla.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSecilenSatiriSifirla.Click += new System.EventHandler(this.btnSecilenSatiriSifirla_Click);
            // 
            // frmSevkiyatIslemi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Menu = this.mainMenu1;
            this.Name = "frmSevkiyatIslemi";
            this.Text = "SEVKİYAT İŞLEMİ";
            this.Load += new System.EventHandler(this.frmSevkiyatIslemi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSevkiyatIslemi_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The controls are built first, then the header ID is stored. Load uses that ID in both of
        /// its queries.
        /// </summary>
        public frmSevkiyatIslemi(int BID)
        {
            InitializeComponent();
            _BID = BID;
        }

        /// <summary>
        /// ID of the shipment header row. It is used in the header query, the line load and the
        /// OKUTULAN_M update.
        /// </summary>
        int _BID = 0;
        /// <summary>
        /// Set in Load from the header row and written to CARI_ID on save. It stays 0 if no header
        /// row is found.
        /// </summary>
        int _CariID = 0;
        /// <summary>
        /// The working copy of the shipment lines. All edits go here, and the grid only mirrors it.
        /// </summary>
        List<PratikKontrolluIslemler.clsSatirlar> liste = new List<PratikKontrolluIslemler.clsSatirlar>();

        private void frmSevkiyatIslemi_Load(object sender, EventArgs e)
        {
            // The firm code and _BID are formatted into the table names and the WHERE clause.
            // Column 2 comes back as "(KODU) name". If no row matches, the text boxes stay empty;
            // if several match, the last one wins.
            foreach (System.Data.DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FB.ACIKLAMASI, FB.CARI_ID, '(' + KODU + ') '+ CR.ACIKLAMASI, FB.EK1, FB.EK2, FB.EK3 FROM LANRERO_{0}_SEVKIYAT_B AS FB LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR ON FB.CARI_ID =CR.ID WHERE FB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, _BID), System.Data.CommandType.Text, new KomutArgumanlari_[0]).Rows)
            {
                txtAciklamasi.Text = clsExtension._ToString(item[0]);
                _CariID = clsExtension._ToIntegerR(item[1]);
                txtCariBilgisi.Text = clsExtension._ToString(item[2]);
                // The three extra fields are joined with " | ". Save splits this text back on '|'
                // into Ek01 to Ek03.
                txtSevkiyatBilgileri.Text = string.Format("{0} | {1} | {2}", clsExtension._ToString(item[3]), clsExtension._ToString(item[4]), clsExtension._ToString(item[5]));
            }
            liste = KontrolluIslemler.clsKontrolluIslemler.Ornekle.SevkiyatSatirlari(_BID);
            // Builds the grid for the first time with the current checkbox states.
            kolon_Ayar(null, null);
        }

        /// <summary>
        /// Columns are styled by position in the DataTable built from liste, not by name: 3 KODU, 4
        /// AÇIKLAMASI, 5 İM, 6 YM, 7 BİRİM. Every other column gets width 0 and stays hidden.
        /// Reordering clsSatirlar's properties would shift these.
        /// </summary>
        void kolon_Ayar(object sender, EventArgs e)
        {
            var dt = liste.ToDataTable<PratikKontrolluIslemler.clsSatirlar>();
            dataGrid1.DataSource = dt;

            dataGrid1.TableStyles.Clear();
            var style = new DataGridTableStyle();
            // The DataGrid applies a table style only when MappingName equals the bound table's
            // name.
            style.MappingName = dt.TableName;

            int sayac = 0;
            DataGridTextBoxColumn col;
            foreach (System.Data.DataColumn item in dt.Columns)
            {
                col = new DataGridTextBoxColumn();

                if (sayac == 3)
                {
                    if (chkKodu.Checked)
                    {
                        // With both boxes checked, code and description share the width as 50 and
                        // 60. If only one is checked, it takes 110.
                        col.Width = chkAciklama.Checked == true ? 50 : 110;
                        col.HeaderText = "KODU";
                    }
                    else
                        col.Width = 0;
                }
                else if (sayac == 4)
                {
                    if (chkAciklama.Checked)
                    {
                        col.Width = chkKodu.Checked == true ? 60 : 110;
                        col.HeaderText = "AÇIKLAMASI";
                    }
                    else
                        col.Width = 0;
                }
                else if (sayac == 5)
                {
                    col.HeaderText = "İM";
                    col.Width = 60;
                }
                else if (sayac == 6)
                {
                    col.HeaderText = "YM";
                    col.Width = 60;
                }
                else if (sayac == 7)
                {
                    col.HeaderText = "BİRİM";
                    col.Width = 50;
                }
                else
                    col.Width = 0;

                // Each column style binds to its DataTable column by name.
                col.MappingName = item.ColumnName;
                style.GridColumnStyles.Add(col);

                sayac++;
            }
            dataGrid1.TableStyles.Add(style);
        }

        /// <summary>
        /// Works only when lines exist and the user confirms. The current row loses its lots and
        /// addresses and its YM drops to 0, which is the only way to zero a line, since the
        /// double-click editor ignores 0.
        /// </summary>
        private void btnSecilenSatiriSifirla_Click(object sender, EventArgs e)
        {
            if (liste.Count > 0 && MessageBox.Show("Seçilen Satır Sıfırlanacaktır.\nOnaylıyor musunuz?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                liste[dataGrid1.CurrentCell.RowNumber].SeriLotlar.Clear();
                liste[dataGrid1.CurrentCell.RowNumber].Adresler.Clear();
                liste[dataGrid1.CurrentCell.RowNumber].YM = 0;
                // Rebuilds the grid so the zeroed row shows at once.
                kolon_Ayar(null, null);
            }
        }

        /// <summary>
        /// Checks the total, asks for confirmation and a document type, builds the lines and
        /// header, saves, and then updates the source quantities.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // For example, if every line has YM 0 the sum is 0 and nothing is saved; the form
            // stays open.
            if (liste.Sum(x => x.YM) <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Boş Fiş Kaydedilmez").ShowDialog();
                return;
            }

            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşleminiz Kaydedilecektir.\nOnaylıyor musunuz?").ShowDialog() != DialogResult.Yes) return;

            frmSecim frmSecim = new frmSecim();
            frmSecim.ShowDialog();

            // Only choices 1 and 2 continue. Any other value returns and leaves the form open.
            if (frmSecim.secim != 2 && frmSecim.secim != 1) return;

            // Every liste entry becomes an order line, even one with YM 0. SATIR_NO runs 1, 2, 3
            // in list order.
            int sayac = 1;
            List<KontrolluIslemler.clsSiparisSatir> siparisSatirlari = new List<KontrolluIslemler.clsSiparisSatir>();

            foreach (var item in liste)
            {
                // One query per line reads the unit price of the order line whose ID matches
                // item.ID.
                double Fiyat = clsExtension._ToDoubleR(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT BIRIM_FIYAT FROM LANRERO_{0}_SIPARIS_S WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, item.ID), System.Data.CommandType.Text, new KomutArgumanlari_[0]));

                siparisSatirlari.Add(
                    new KontrolluIslemler.clsSiparisSatir()
                    {
                        SIPARIS_SATIR_ID = item.ID,
                        SIPARIS_BASLIK_ID = item.BaslikID,
                        Miktar = item.YM,
                        SATIR_NO = sayac++,
                        SeriLot = item.Serilot,
                        Adresler = item.Adresler,
                        SeriLotlar = item.SeriLotlar,
                        BirimID = item.BirimID,
                        Aciklamasi = item.Aciklamasi,
                        Birim = item.Birim,
                        Fiyat = Fiyat,
                        ID = 0,
                        Indirim = 0,
                        IndirimCesidi = false,
                        ItemID = item.ItemID,
                        Kategori = "",
                        KdvOran = 0,
                        Kodu = item.Kodu,
                        KonsinyeB_ID = 0,
                        KonsinyeMiktar = 0,
                        KonsinyeS_ID = 0,
                        MusteriStokKodu = item.MusteriStokKodu,
                        TeslimTarihi = frmSecim.FisTarihi,
                        UreticiKodu = "",
                        visi = true,
                        YuklenenMiktar = item.YM,
                        STHAR_DOVFIAT = 0,
                        STHAR_DOVTIP = 0
                    });
            }

            // Choice 2 gives document type 8 and choice 1 gives type 7. The same mapping picks the
            // type for a new default number; otherwise the number typed in frmSecim is used.
            int fisTur = frmSecim.secim == 2 ? 8 : 7;
            string fisNo = frmSecim.Varsayilan ? clsEkleme.Ornekle.YeniFisNo(frmSecim.secim == 2 ? 8 : 7) : frmSecim.FisNo;
            // Appending "||" guarantees at least three parts. For example, "A | B" becomes "A |
            // B||", which splits to ["A ", " B", "", ""], so indexes 0 to 2 always exist. Trim
            // strips the spaces left by the " | " join.
            string[] sevkBilgileri = (txtSevkiyatBilgileri.Text + "||").Split('|');

            if (clsEkleme.Ornekle.FisEkle(
                new KontrolluIslemler.clsFisB()
                {
                    ACIKLAMASI = txtAciklamasi.Text,
                    Ek01 = sevkBilgileri[0].Trim(),
                    Ek02 = sevkBilgileri[1].Trim(),
                    Ek03 = sevkBilgileri[2].Trim(),
                    AMBAR_ID1 = clsTools.User.ambarBilgileri.DEPO_ID,
                    AMBAR_ID2 = 0,
                    BELGE_NO = "",
                    CARI_ID = _CariID,
                    EKLEYEN_ID = clsTools.User.ID,
                    EKLEYEN_TARIHI = DateTime.Now,
                    EKLEYEN_SAATI = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0),
                    Ekstralar = new List<clsSEkstrasi>(),
                    FIRMA_ID1 = clsTools.User.firmaBilgileri.FirmaID,
                    FIRMA_ID2 = 0,
                    FIS_NO = fisNo,
                    MUSTERI_SIPARIS_NO = "",
                    SAAT = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    SEVKIYAT_ID = 0,
                    TARIH = frmSecim.FisTarihi,
                    TUR = fisTur,
                    TESLIM_TARIHI = frmSecim.FisTarihi,
                    KategoriID = 0,
                    Satirlar = siparisSatirlari,
                    ITH_IHR = frmSecim.IthalatIhracatIrsaliyesidir,
                    Ek04 = "",
                    Ek05 = "",
                    Ek06 = "",
                    Ek07 = "",
                    Ek08 = "",
                    Ek09 = "",
                    Ek10 = "",
                    Ek11 = "",
                    Ek12 = "",
                    Ek13 = "",
                    Ek14 = "",
                    Ek15 = "",
                    Ek16 = "",
                    Ek17 = "",
                    Ek18 = "",
                    Ek19 = "",
                    Ek20 = "",
                    EXPORTREFNO = "",
                    FaturaID = 0,
                    KOD1 = "",
                    PLA_KODU = "",
                    PROJE_KODU = "",
                    UretimID = 0
                }))
            {
                // Runs only when FisEkle returns true. Each line's YM is added to OKUTULAN_M of
                // the matching shipment line and to YUKLENEN_MIKTAR of the order line. The amount
                // is passed as @mkt, and the IDs are formatted into the SQL.
                foreach (var item in liste)
                {
                    MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_SEVKIYAT_S SET OKUTULAN_M = @mkt + OKUTULAN_M WHERE BID = {1} AND SIPARIS_S_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, _BID, item.ID), System.Data.CommandType.Text,
                        new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = item.YM, ParametreAdi = "@mkt" } });
                    MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_SIPARIS_S SET YUKLENEN_MIKTAR = YUKLENEN_MIKTAR + @mkt WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, item.ID), System.Data.CommandType.Text,
                        new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = item.YM, ParametreAdi = "@mkt" } });
                }
            }

            // Reached after the dialogs pass, whether or not FisEkle succeeded.
            this.Close();
        }

        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The product is looked up by the current row's BirimID. Lot-tracked products open the lot
        /// form, and all others open the scanned-quantity form.
        /// </summary>
        private void dataGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (liste.Count <= 0) return;

            var urun = PratikKontrolluIslemler.clsKontrolluIslemler.Ornekle.SatirGetir(liste[dataGrid1.CurrentCell.RowNumber].BirimID);

            if (urun.SeriLot == true)
            {
                frmSevkiyatLotlari frmSevkiyatLotlari = new frmSevkiyatLotlari();
                frmSevkiyatLotlari.SatirID = liste[dataGrid1.CurrentCell.RowNumber].SevkiyatSatirID;
                frmSevkiyatLotlari.BirimID = liste[dataGrid1.CurrentCell.RowNumber].BirimID;
                frmSevkiyatLotlari.Birim = liste[dataGrid1.CurrentCell.RowNumber].Birim;
                frmSevkiyatLotlari.SevkiyatLotlari = liste[dataGrid1.CurrentCell.RowNumber].SeriLotlar;
                frmSevkiyatLotlari.ShowDialog();
                // A null result leaves the row unchanged. Otherwise YM becomes the sum of the
                // confirmed YuklenecekMiktar values; for example, lots of 2 and 3 give YM 5.
                if (frmSevkiyatLotlari.OnaylananSevkiyatLotlari != null)
                {
                    liste[dataGrid1.CurrentCell.RowNumber].SeriLotlar = frmSevkiyatLotlari.OnaylananSevkiyatLotlari;
                    liste[dataGrid1.CurrentCell.RowNumber].YM = frmSevkiyatLotlari.OnaylananSevkiyatLotlari.Sum(x => x.YuklenecekMiktar);
                }
            }
            else
            {
                frmOkutulanUrun okutulanUrun = new frmOkutulanUrun();
                // The form is prefilled with the row's current YM. The product fields come from
                // the lookup, not from the row.
                okutulanUrun.satir = new _DepoSayim.clsSatirlar
                {
                    Aciklamasi = urun.Aciklamasi,
                    BirimID = urun.BirimID,
                    Birim = urun.Birim,
                    Carpan1 = urun.Carpan1,
                    Carpan2 = urun.Carpan2,
                    ID = urun.ItemID,
                    Kategori = urun.Kategori,
                    Kodu = urun.Kodu,
                    SeriLot = urun.SeriLot,
                    SeriLotSatirlari = new List<_DepoSayim.LotSayim>(),
                    AnaBirim = urun.AnaBirim,
                    Miktar = liste[dataGrid1.CurrentCell.RowNumber].YM
                };
                okutulanUrun.OkutulanBarkod = "";
                okutulanUrun.ShowDialog();

                // A result of 0 keeps the previous YM, so this form cannot clear a line.
                if (okutulanUrun.satir.Miktar != 0)
                {
                    liste[dataGrid1.CurrentCell.RowNumber].YM = okutulanUrun.satir.Miktar;
                }
            }
            // Rebuilds the grid from liste so the new YM shows.
            kolon_Ayar(null, null);
        }

        private void frmSevkiyatIslemi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}
