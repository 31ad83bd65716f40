/*
 * Lists the pending inter-warehouse requests for the signed-in user's warehouse in a grid and
 * opens a detail form for the selected row. The constructor stores a direction and a type.
 * VeriGetir uses them to pick one of two queries, and btnBasla uses them to pick which detail form
 * to open. Loading and the refresh button both call VeriGetir, which rebinds the grid and rebuilds
 * its column style each time. btnBasla reads the selected row's cells by position, so both queries
 * must return the same eight columns in the same order.
 */
using EVSAZO.Kontrollu_Talep_Islemleri.depo_cikis;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using static EVSAZO.Kontrollu_Talep_Islemleri.clsKontrolluTalepler;

namespace EVSAZO.Kontrollu_Talep_Islemleri
{
    public class frmListe : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private DataGrid dataGrid1;
        private Label label1;
        private Button btnYenile;
        private MenuItem btnBasla;
        private MenuItem btnKapat;
        /// <summary>
        /// Both fields start at enum value 0 and are only set in the constructor.
        /// </summary>
        private IslemYonu _yon = 0;
        private IslemTipi _tur = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmListe));
            this.mainMenu1 = new MainMenu();
            this.btnBasla = new MenuItem();
            this.btnKapat = new MenuItem();
            this.dataGrid1 = new DataGrid();
            this.label1 = new Label();
            this.btnYenile = new Button();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.btnBasla);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            this.btnBasla.Text = "BAŞLA";
            this.btnBasla.Click += new EventHandler(this.btnBasla_Click);
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new EventHandler(this.btnKapat_Click);
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Location = new Point(0, 16);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 209);
            this.dataGrid1.TabIndex = 6;
            this.label1.Dock = DockStyle.Top;
            this.label1.Font = new Font("Tahoma", 8f, FontStyle.Bold);
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(240, 16);
            this.label1.Text = "BEKLEYEN AMBAR TALEPLERİ";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.btnYenile.Dock = DockStyle.Bottom;
            this.btnYenile.Location = new Point(0, 225);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new Size(240, 43);
            this.btnYenile.TabIndex = 8;
            this.btnYenile.Text = "YENİLE";
            this.btnYenile.Click += new EventHandler(this.btnYenile_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add((Control)this.dataGrid1);
            this.Controls.Add((Control)this.label1);
            this.Controls.Add((Control)this.btnYenile);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Menu = this.mainMenu1;
            this.Name = nameof(frmListe);
            this.Text = "AMBAR TALEPLERİ LİSTESİ";
            this.Load += new EventHandler(this.frmListe_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run first, because label1 is created there. Only
        /// AmbarlararasiIade replaces the designer titles.
        /// </summary>
        public frmListe(IslemYonu yon, IslemTipi tur)
        {
            InitializeComponent();
            _tur = tur;
            _yon = yon;
            if (_yon == IslemYonu.AmbarlararasiIade)
            {
                Text = "AMBAR İADELERİ LİSTESİ";
                label1.Text = "BEKLEYEN İADE TALEPLERİ";
            }
        }

        private void frmListe_Load(object sender, EventArgs e)
        {
            VeriGetir();
        }

        private void btnYenile_Click(object sender, EventArgs e)
        {
            VeriGetir();
        }

        private void VeriGetir()
        {
            string sorgu = string.Empty;
            // For outgoing transfers and returns, the CTE sums MIKTAR of type-51 lines per request
            // line. It counts only lines of this warehouse whose header is neither cancelled nor
            // deleted. A request is kept while any of its lines still asks for more than that sum.
            // For example, ISTENEN_MIKTAR 10 with a sum of 6 is listed, but a sum of 10 drops out.
            // DISTINCT folds the several lines of one header into one row. The user must also be
            // assigned through the personnel table.
            if ((_yon == IslemYonu.AmbarlararasiTransfer && _tur == IslemTipi.Cikis) || (_yon == IslemYonu.AmbarlararasiIade && _tur == IslemTipi.Cikis))
                sorgu = String.Format("WITH ISLEM AS (SELECT FS2.AMBAR_TALEP_S, SUM(MIKTAR) AS MKT FROM LANRERO_{0}_FSATIR AS FS2 LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB2 ON FS2.BASLIK_ID = FB2.ID WHERE FS2.TURU= 51 AND FB2.IPTAL_EDEN IS NULL AND FB2.SILEN_KULLANICI IS NULL AND FS2.AMBAR_TALEP_S > 0 AND FS2.AMBAR_ID = {1} GROUP BY FS2.AMBAR_TALEP_S) SELECT DISTINCT FB1.ID, FB1.AMBAR_ID1, FB1.BELGE_NO, FB1.FIS_NO, FB1.TARIH, '(' + AM1.KODU + ') ' + AM1.ACIKLAMASI AS [TALEP EDEN AMBAR], FB1.AMBAR_ID2, FB1.FAZLA_GONDERIMI_ENGELLE ENGEL FROM LANRERO_{0}_AMBARLARARASI_TALEP_B AS FB1 LEFT OUTER JOIN LANRERO_{0}_AMBARLARARASI_TALEP_S AS FS1 ON FB1.ID = FS1.BASLIK_ID LEFT OUTER JOIN LANRERO_{0}_AMBAR_TRANSFER_PERSONEL AS TS ON TS.TD_FIS_ID=FB1.ID LEFT OUTER JOIN ISLEM AS IL ON IL.AMBAR_TALEP_S = FS1.ID LEFT OUTER JOIN LANRERO_AMBARLAR AS AM1 ON FB1.AMBAR_ID1 = AM1.ID WHERE TRANSFER_YONU = {3} AND FB1.AMBAR_ID2 = {1} AND FB1.TalepKapali = 0 AND TS.PERSONEL_ID = {2} AND FS1.ISTENEN_MIKTAR > ISNULL(IL.MKT, 0) ORDER BY FB1.TARIH DESC", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.ID, (int)_yon._ToIntegerR());
            else
            {
                // Seeding with "0" keeps the IN list valid when no header is found, giving IN(0).
                // Ids 12 and 15 become "0,12,15".
                List<string> basliklar = new List<string>() { "0" };
                // TUR is 2223 for returns and 5152 otherwise. Only headers not yet taken by the
                // terminal, marked as requests and addressed to this warehouse are picked.
                sorgu = String.Format("SELECT ID FROM LANRERO_{0}_FBASLIK WHERE TUR={2} AND TERMINAL_ALINDI=0 AND AMBAR_ID2={1} AND TALEP_MI = 1", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, (_yon == IslemYonu.AmbarlararasiIade ? 2223 : 5152));
                DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu);
                foreach (DataRow dr in dt.Rows)
                    basliklar.Add(dr[0]._ToString());
                // The constant ENGEL column gives this branch the same eight-column shape as the
                // other query, so btnBasla's index 7 still exists and reads false.
                sorgu = String.Format("SELECT FB.ID,FB.AMBAR_ID1,FB.BELGE_NO [BELGE NO], FB.FIS_NO [FİŞ NO],FB.TARIH [TARİH],'(' + AM1.KODU + ') ' + AM1.ACIKLAMASI AS [TALEP EDEN AMBAR], FB.AMBAR_ID2, CONVERT(BIT, 0) AS 'ENGEL' FROM LANRERO_{0}_FBASLIK FB LEFT OUTER JOIN LANRERO_AMBARLAR AS AM1 ON FB.AMBAR_ID1=AM1.ID  WHERE FB.ID in({1})", clsTools.User.firmaBilgileri.FirmaKodu, String.Join(",", basliklar.ToArray()));
            }
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu);
            dataGrid1.DataSource = tablo;
            // Clearing before adding stops styles piling up on each refresh. The style applies
            // only because MappingName equals the bound table's name.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle dgts = new DataGridTableStyle();
            {
                dgts.MappingName = tablo.TableName;
                int _sira = 0;
                foreach (DataColumn clmn in tablo.Columns)
                {
                    DataGridTextBoxColumn sutun = new DataGridTextBoxColumn();
                    // Columns are styled by position, not name. Positions 2 to 5 are shown. The
                    // ids at 0, 1 and 6 and the flag at 7 get width 0: hidden, but still bound so
                    // btnBasla can read them.
                    switch (_sira)
                    {
                        case 2:
                            sutun.Width = 65;
                            sutun.HeaderText = "BELGE NO";
                            break;
                        case 3:
                            sutun.Width = 61;
                            sutun.HeaderText = "FİŞ NO";
                            break;
                        case 4:
                            sutun.Width = 60;
                            sutun.Format = "dd/MM/yyyy";
                            sutun.HeaderText = "TARİH";
                            break;
                        case 5:
                            sutun.Width = 200;
                            // The same column is labelled from the other side's view depending on
                            // _tur.
                            sutun.HeaderText = _tur == IslemTipi.Cikis ? "GÖNDERİLECEK AMBAR" : "GÖNDEREN AMBAR";
                            break;
                        default:
                            sutun.Width = 0;
                            break;
                    }
                    sutun.MappingName = clmn.ColumnName;
                    dgts.GridColumnStyles.Add(sutun);
                    _sira++;
                }
            }
            dataGrid1.TableStyles.Add(dgts);
        }
        private void btnBasla_Click(object sender, EventArgs e)
        {
            // When nothing is bound or the list is empty, the click does nothing. This also avoids
            // reading CurrentCell on an empty grid.
            if (dataGrid1.DataSource != null)
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    // Cells are read by column index, matching the select order of both queries.
                    int id = dataGrid1[dataGrid1.CurrentCell.RowNumber, 0]._ToIntegerR();
                    int ambardan = dataGrid1[dataGrid1.CurrentCell.RowNumber, 1]._ToIntegerR();
                    string belgeno = dataGrid1[dataGrid1.CurrentCell.RowNumber, 2]._ToString();
                    string fisno = dataGrid1[dataGrid1.CurrentCell.RowNumber, 3]._ToString();
                    DateTime tarih = dataGrid1[dataGrid1.CurrentCell.RowNumber, 4]._ToDateTimeR();
                    string ambar = dataGrid1[dataGrid1.CurrentCell.RowNumber, 5]._ToString();
                    int ambara = dataGrid1[dataGrid1.CurrentCell.RowNumber, 6]._ToIntegerR();
                    bool fazlaGonderimiEngelle = dataGrid1[dataGrid1.CurrentCell.RowNumber, 7]._ToBooleanR();

                    // Outgoing work opens frmAnaSayfa with the over-sending flag. Incoming work
                    // opens frmAnaSayfaListele without it. Both are modal.
                    if (_tur == IslemTipi.Cikis)
                    {
                        new frmAnaSayfa(id._ToString(), fisno, belgeno, ambardan, ambara, _yon,fazlaGonderimiEngelle).ShowDialog();
                    }
                    else
                    {
                        new frmAnaSayfaListele(id._ToString(), fisno, belgeno, ambardan, ambara, _yon).ShowDialog();
                    }
                    // Reloading after the dialog closes lets requests finished there drop off the
                    // list.
                    VeriGetir();
                }
        }

        private void btnKapat_Click(object sender, EventArgs e) => Close();

        /// <summary>
        /// Holds a header id, a request line id and two quantities as plain properties.
        /// </summary>
        class yrd
        {
            public string BaslikID { get; set; }
            public string TalepSatirID { get; set; }
            public double TalepMiktar { get; set; }
            public double IslemMiktar { get; set; }
        }
    }
}
