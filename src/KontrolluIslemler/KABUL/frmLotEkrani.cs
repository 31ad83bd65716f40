/*
 * Loads the scanned item's lots that have positive stock, lets the user set an outgoing amount on
 * each, and returns the lots that have one. The caller sets birim and istenenUrunMiktari before
 * showing the form. Load queries either one shelf's address movements or the warehouse lot list,
 * then converts each total to the scanned unit. EKLE writes the typed amount onto the current lot
 * and rebuilds the grid.
 */
namespace EVSAZO.KontrolluIslemler.KABUL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>Okutulan lotlu ürünün ambardaki (bolumID > 0 ise o raftaki) lotlarını okutulan birim cinsinden listeler;
    /// seçilen lotlara çıkılacak miktar girilir. result: miktar verilen lotlar (KAPAT ile boş liste).</summary>
    public class frmLotEkrani : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnTamam;
        private MenuItem mnKapat;
        private Label lblUrun;
        private DataGrid dataGrid1;
        private Label label1;
        private TextBox txtMiktar;
        private Button btnEkle;
        private readonly clsBarkodOku urun;
        private readonly int bolumID;
        /// <summary>
        /// The grid is rebuilt from this list, and grid rows are addressed by their index in it.
        /// </summary>
        private List<clsSeriLotlar> lotlar = new List<clsSeriLotlar>();

        public string birim { get; set; }

        public double istenenUrunMiktari { get; set; }

        public List<clsSeriLotlar> result { get; private set; }

        public frmLotEkrani(clsBarkodOku urun, int bolumID)
        {
            this.InitializeComponent();
            this.urun = urun;
            this.bolumID = bolumID;
            // Starts as an empty list, and TAMAM and KAPAT both assign a list too, so result is
            // never null.
            this.result = new List<clsSeriLotlar>();
        }

        private void frmLotEkrani_Load(object sender, EventArgs e)
        {
            this.lblUrun.Text = string.Format("{0} - {1}\r\nİSTENEN : {2} {3}", this.urun.KODU, this.urun.ACIKLAMASI, this.istenenUrunMiktari.ToString("N" + clsTools.User.virgulHane), this.birim);
            string firma = clsTools.User.firmaBilgileri.FirmaKodu;
            // With a shelf ID, the first query nets that address's movements (G_C 0 in, others
            // out), skips rows whose header has IPTAL_EDEN or SILEN_KULLANICI set, and orders by
            // latest expiry. Without one, the second query sums the lot list per lot and expiry.
            // Both keep only positive totals and return lot, expiry, main-unit quantity and an ID,
            // which the second query always returns as 0.
            string sorgu = this.bolumID > 0
                ? string.Format("SELECT AA.LOT_NO, MAX(AA.SKT), SUM(CASE AA.G_C WHEN 0 THEN AA.MIKTAR * AA.CARPAN_2 / AA.CARPAN_1 ELSE AA.MIKTAR * AA.CARPAN_2 / AA.CARPAN_1 * -1 END), MAX(AA.LOT_ID) FROM LANRERO_{0}_ADRES_SATIRLARI AS AA LEFT OUTER JOIN LANRERO_{0}_FSATIR AS FS ON AA.FSATIR_ID = FS.ID LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB ON FB.ID = FS.BASLIK_ID WHERE AA.ADRESID = @ADRES_ID AND AA.ITEM_ID = @ITEM_ID AND AA.AMBAR_ID = @AMBAR_ID AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL GROUP BY AA.LOT_NO HAVING SUM(CASE AA.G_C WHEN 0 THEN AA.MIKTAR * AA.CARPAN_2 / AA.CARPAN_1 ELSE AA.MIKTAR * AA.CARPAN_2 / AA.CARPAN_1 * -1 END) > 0 ORDER BY 2", firma)
                : string.Format("SELECT LOT_NO, SKT, SUM([ANA MİKTAR]), 0 FROM LotListesi{0} WHERE AMBAR_ID = @AMBAR_ID AND ITEM_ID = @ITEM_ID GROUP BY LOT_NO, SKT HAVING SUM([ANA MİKTAR]) > 0 ORDER BY SKT", firma);
            // Factor to the scanned unit, with a CARPAN1 of 0 taken as 1: CARPAN2 12 and CARPAN1 1
            // give 12, so a main-unit total of 36 shows as 3.
            double carpan = this.urun.CARPAN2 / (this.urun.CARPAN1 == 0 ? 1 : this.urun.CARPAN1);
            // Columns are read by position: 0 lot, 1 expiry, 2 quantity, 3 ID. A missing expiry
            // becomes today's date, and a zero factor falls back to 1 before dividing.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu,
                new KomutArgumanlari_ { ParametreAdi = "@ADRES_ID", Parametre = this.bolumID },
                new KomutArgumanlari_ { ParametreAdi = "@ITEM_ID", Parametre = this.urun.ITEMID },
                new KomutArgumanlari_ { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID }).Rows)
                this.lotlar.Add(new clsSeriLotlar
                {
                    ID = dr[3]._ToIntegerR(),
                    LotNo = dr[0]._ToString(),
                    SKT = dr[1] == DBNull.Value ? DateTime.Now._ToDateTimeOnly() : dr[1]._ToDateTimeR(),
                    Miktar = dr[2]._ToDoubleR() / (carpan == 0 ? 1 : carpan),
                    Aciklama = "",
                    Birim = this.birim,
                    BirimID = this.urun.BIRIMID,
                    FisNo = "",
                    Tarih = DateTime.Now,
                    Gui = Guid.NewGuid().ToString()
                });
            this.EkranTasarimi();
        }

        private void EkranTasarimi()
        {
            // Rebuilt after every change, so the ÇIKACAK column shows the amounts set so far.
            DataTable dt = this.lotlar.ToDataTable();
            this.dataGrid1.DataSource = dt;
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle { MappingName = dt.TableName };
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "LotNo", HeaderText = "LOT NO", Width = 70 });
            // The expiry column appears only when LotTakibindeTarihKontroluOlacak is set.
            if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "SKT", HeaderText = "SKT", Format = "dd/MM/yyyy", Width = 60 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Miktar", HeaderText = "MEVCUT", Width = 45 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "YuklenecekMiktar", HeaderText = "ÇIKACAK", Width = 45 });
            this.dataGrid1.TableStyles.Add(ts);
        }

        private void btnEkle_Click(object sender, EventArgs e)
        {
            if (!this.dataGrid1.GridKontrol())
                return;
            clsSeriLotlar lot = this.lotlar[this.dataGrid1.CurrentRowIndex];
            double miktar = this.txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            // Amounts from 0 up to the lot's full Miktar pass, and 0 clears the lot: with Miktar
            // 5, 5 passes and 5.5 is refused. Negative input gets the same message.
            if (miktar < 0 || miktar > lot.Miktar)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Lot Miktarından Fazla Çıkamazsınız.").ShowDialog();
                return;
            }
            lot.YuklenecekMiktar = miktar;
            // Durum follows the amount, so setting 0 unmarks a lot that was marked earlier.
            lot.Durum = miktar > 0;
            this.txtMiktar.Text = string.Empty;
            this.EkranTasarimi();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.btnEkle_Click(null, null);
        }

        private void mnTamam_Click(object sender, EventArgs e)
        {
            // Only lots with a positive amount are returned.
            this.result = this.lotlar.Where(x => x.YuklenecekMiktar > 0).ToList();
            this.Close();
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.result = new List<clsSeriLotlar>();
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnTamam = new MenuItem();
            this.mnKapat = new MenuItem();
            this.lblUrun = new Label();
            this.dataGrid1 = new DataGrid();
            this.label1 = new Label();
            this.txtMiktar = new TextBox();
            this.btnEkle = new Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnTamam);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            this.mnTamam.Text = "TAMAM";
            this.mnTamam.Click += new EventHandler(this.mnTamam_Click);
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // lblUrun
            // 
            this.lblUrun.BackColor = Color.LemonChiffon;
            this.lblUrun.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.lblUrun.Location = new Point(0, 0);
            this.lblUrun.Name = "lblUrun";
            this.lblUrun.Size = new Size(240, 32);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.Bisque;
            this.dataGrid1.Location = new Point(0, 34);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 200);
            this.dataGrid1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.label1.Location = new Point(3, 243);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "MİKTAR";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Location = new Point(66, 240);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new Size(100, 21);
            this.txtMiktar.TabIndex = 1;
            this.txtMiktar.KeyDown += new KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnEkle
            // 
            this.btnEkle.Location = new Point(172, 238);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new Size(65, 25);
            this.btnEkle.TabIndex = 2;
            this.btnEkle.Text = "EKLE";
            this.btnEkle.Click += new EventHandler(this.btnEkle_Click);
            // 
            // frmLotEkrani
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblUrun);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.btnEkle);
            this.Menu = this.mainMenu1;
            this.Name = "frmLotEkrani";
            this.Text = "LOT SEÇİMİ";
            this.Load += new EventHandler(this.frmLotEkrani_Load);
            this.ResumeLayout(false);
        }
    }
}
