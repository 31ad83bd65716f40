/*
 * A handheld form looks up a product by barcode, product code or lot number, shows its category,
 * code, main unit and description, lists its stock per warehouse in dataGrid1, and lists address
 * quantities for the selected warehouse in dataGrid2. Scans come from one of three reader kinds,
 * chosen by clsTools.BarkodOkuyucu. Each scan handler releases its reader, runs UrunGetir, then
 * sets a reader up again. UrunGetir stores the found item in the shared ID field, which
 * dataGrid1_Click and the STOK menu depend on. BarkodReferanslari must attach a reader before
 * scans arrive, and BarkodKapatici releases it on closing and around the modal stock dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Intermec.DataCollection;
using HSM.Embedded.Hardware.Sound;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Decoding;
using Symbol.Barcode;
using Symbol;

namespace EVSAZO._UrunBilgisi
{
    public class frmUrunBilgisi : Form
    {
        string yaz = string.Empty;
        /// <summary>
        /// Intermec reader; barkodAyarlayici hands back a new instance through its out parameter,
        /// so the handler is attached to each new instance.
        /// </summary>
        private BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder; BarkodReferanslari builds a new DecodeComponent on every call.
        /// </summary>
        DecodeComponent Barkod;
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke when it runs
        /// off the UI thread.
        /// </summary>
        private System.EventHandler myReadNotifyHandler;
        API myScanSampleAPI = new API();
        /// <summary>
        /// Makes InitReader run at most once until BarkodKapatici clears it.
        /// </summary>
        private bool isReaderInitiated = false;
        /// <summary>
        /// Item ID from the last UrunGetir; 0 means nothing was found, and grid clicks and the STOK
        /// menu check for this.
        /// </summary>
        private int ID;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.TextBox txtUrunBilgisi;
        private System.Windows.Forms.RadioButton rdBr;
        private System.Windows.Forms.RadioButton rdKd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblBilgisi;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbStoklar;
        private System.Windows.Forms.TabPage tbAdresler;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.DataGrid dataGrid2;
        private System.Windows.Forms.RadioButton rdSerilot;

        public frmUrunBilgisi()
        {
            InitializeComponent();
            // Scanning is armed as soon as the form is built, before Load runs.
            BarkodReferanslari();
        }

        /// <summary>
        /// Read only in frmUrunBilgisi_Load, and only when OtomatikAra is true.
        /// </summary>
        public string UrunKodu { get; set; }
        public bool OtomatikAra { get; set; }

        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.SUCCESS)
                {
                    // The component is closed before the lookup, and BarkodReferanslari then
                    // builds a fresh one, so each successful read gets a new DecodeComponent.
                    OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    UrunGetir(e.Message);
                    BarkodReferanslari();
                }

                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        // A cancelled decode is ignored and shows no message.
                        case ResultCodes.DECOD_CANCEL:
                            break;

                        case ResultCodes.SCAN_TIMEOUT:
                            Barkod.Play(SoundTypes.DECODE_ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;

                        default:
                            Barkod.Play(SoundTypes.DECODE_ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, ((Exception)e.DecodeException).Message);
                            break;
                    }
                }

                else
                {
                    // The result is neither success nor a decode exception, so the general
                    // exception's message is used.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookup itself, such as query failures inside UrunGetir, end up
                // here too.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        /// <summary>
        /// The CR is turned into a space and then trimmed, so "A123\r" becomes "A123". A CR in the
        /// middle of the data becomes a space.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            string okunanBarkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(okunanBarkod);
            // The old reader was closed above, so a new one is obtained and the handler is
            // attached to it.
            OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
            bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
        }

        /// <summary>
        /// The ReadNotify callback can arrive on another thread; in that case it is posted to the
        /// UI thread through the stored delegate and this call returns.
        /// </summary>
        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(this.myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            ReaderData TheReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            switch (TheReaderData.Result)
            {
                case Results.SUCCESS:
                    string okunanBarkod = TheReaderData.Text;
                    // BarkodKapatici ends the reader session and clears isReaderInitiated, so
                    // BarkodReferanslari on the next line runs InitReader again before reading
                    // resumes.
                    BarkodKapatici();
                    UrunGetir(okunanBarkod);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);
                    break;
                case Results.CANCELED:
                    // A cancelled read is stopped and then restarted so scanning continues.
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                // A busy reader is simply asked to read again.
                case Results.E_READER_BUSY:
                    myScanSampleAPI.StartRead(false);
                    break;

                default:

                    string outText = "Read Failed\nResult = " + TheReaderData.Result.ToString();
                    MessageBox.Show(outText, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // For these two results the form closes, and Closing then calls
                    // BarkodKapatici.
                    if (TheReaderData.Result == Results.E_DEVICE_UNAVAILABLE || TheReaderData.Result == Results.E_FAILURE)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        this.Close();
                    }

                    break;
            }
        }

        /// <summary>
        /// Attaches exactly one reader path that matches the configured terminal type. Any other
        /// type attaches nothing, and scans then never reach UrunGetir.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // InitReader runs only when no session is active, and its result is stored. A
                // failed init leaves the flag false, so the next call tries again.
                if (!this.isReaderInitiated)
                    this.isReaderInitiated = this.myScanSampleAPI.InitReader();

                myScanSampleAPI.StartRead(false);
                this.myReadNotifyHandler = new System.EventHandler(this.myReader_ReadNotify);
                this.myScanSampleAPI.AttachReadNotify(this.myReadNotifyHandler);
            }
        }

        /// <summary>
        /// Undoes BarkodReferanslari for the current terminal type. Removing a newly built delegate
        /// works because delegates compare equal by target and method. The Motorola branch runs
        /// only while a session is active, so a second call does nothing there.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200 && isReaderInitiated)
            {
                this.isReaderInitiated = false;
                this.myScanSampleAPI.DetachReadNotify();
                this.myScanSampleAPI.DetachStatusNotify();
                this.myScanSampleAPI.TermReader();
            }
        }

        #region Functions

        /// <summary>
        /// Doubles single quotes for text placed inside quoted SQL literals. For example, O'Neil
        /// becomes O''Neil, and null stays null.
        /// </summary>
        private static string SqlMetni(string deger)
        {
            return deger == null ? null : deger.Replace("'", "''");
        }

        /// <summary>
        /// Clears ID, runs the query chosen by the radio buttons, and fills lblBilgisi and ID from
        /// the rows. In barcode and lot mode the last row wins. If ID ends above zero the warehouse
        /// grid is built; otherwise everything is cleared and a warning is shown.
        /// </summary>
        private void UrunGetir(string p)
        {
            ID = 0;
            string aranan = SqlMetni(p);

            if (rdBr.Checked)
            {
                // Barcode mode matches barcodes that start with the input through a prefix LIKE.
                // {1} is the company code that forms the table names.
                foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT KT.ACIKLAMA, MZ.KODU, MZ.URETICIKODU, MZ.ACIKLAMASI, MZ.ID, MB2.KODU FROM LANRERO_{1}_MALZEME AS MZ 
LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON MZ.ID = MB.ITEM_ID 
LEFT OUTER JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
LEFT OUTER JOIN LANRERO_{1}_BARKOD AS BR ON MB.ID = BR.BIRIM_ID
LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID
WHERE BR.BARKOD LIKE '{0}%'", aranan, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text).Rows)
                {
                    // Columns 0, 1, 5 and 3 (category, code, main unit code, description) are
                    // placed in the same order as the captions in label2. Column 2 is not shown.
                    lblBilgisi.Text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}", dr[0]._ToString(), dr[1]._ToString(), dr[5]._ToString(), dr[3]._ToString());
                    ID = dr[4]._ToIntegerR();
                }
            }
            else if (rdKd.Checked)
            {
                // Code mode uses a substring LIKE, so several products can match.
                foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT KT.ACIKLAMA, MZ.KODU, MZ.URETICIKODU, MZ.ACIKLAMASI, MZ.ID, MB2.KODU FROM LANRERO_{1}_MALZEME AS MZ 
LEFT OUTER JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID
WHERE MZ.KODU LIKE '%{0}%'", aranan, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text).Rows)
                {
                    lblBilgisi.Text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}", dr[0]._ToString(), dr[1]._ToString(), dr[5]._ToString(), dr[3]._ToString());
                    ID = dr[4]._ToIntegerR();
                    // The raw, unescaped input is compared with the product code. An exact match
                    // stops the loop, for example input A1 against rows A10 and A1. With no exact
                    // match, the last row is kept.
                    if (dr[1]._ToString() == p)
                        break;
                }
            }
            else if (rdSerilot.Checked)
            {
                // Lot mode matches LOT_NO exactly. The empty literal in the third column keeps the
                // same column positions as the other queries, so the label code below is the same.
                foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT DISTINCT KATEGORİ, KODU, '', ACIKLAMASI, ITEM_ID, [ANA BİRİM] FROM LotListesi{0} WHERE LOT_NO = '{1}'", clsTools.User.firmaBilgileri.FirmaKodu, aranan), CommandType.Text).Rows)
                {
                    lblBilgisi.Text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}", dr[0]._ToString(), dr[1]._ToString(), dr[5]._ToString(), dr[3]._ToString());
                    ID = dr[4]._ToIntegerR();
                }
            }

            #region Depo Miktarları

            // Both queries return the same column layout: 0 warehouse ID, 1 address-tracking flag,
            // 2 warehouse caption, 3 summed quantity, 4 unit, 5 tracked/untracked text. The column
            // loop below relies on these positions.
            if (ID > 0)
            {
                string KomutSatiri_ = string.Empty;

                KomutSatiri_ = rdSerilot.Checked ? string.Format(@"SELECT AMBAR_ID, AM.ADRESLEMELI_TAKIP, UPPER('(' + AM.KODU + ') ' + AM.ACIKLAMASI), SUM(LT.[ANA MİKTAR]), LT.[ANA BİRİM], CASE AM.ADRESLEMELI_TAKIP WHEN 1 THEN 'ADRESLİ' ELSE 'ADRESSİZ' END FROM LotListesi{0} AS LT LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON LT.AMBAR_ID = AM.ID WHERE LT.LOT_NO = '{1}' AND LT.TUR <> 12  GROUP BY AMBAR_ID, AM.ADRESLEMELI_TAKIP, AM.KODU, AM.ACIKLAMASI, LT.[ANA BİRİM]", clsTools.User.firmaBilgileri.FirmaKodu, aranan)
                    : string.Format(@"SELECT AM.ID, AM.ADRESLEMELI_TAKIP, UPPER('(' + AM.KODU + ') ' + AM.ACIKLAMASI), SUM(ST.[BIRIM ADET]), MB.KODU, CASE AM.ADRESLEMELI_TAKIP WHEN 1 THEN 'ADRESLİ' ELSE 'ADRESSİZ' END FROM dbo.LANRERO_VW_{0}_STOK AS ST LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON ST.AMBAR_ID =AM.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON ST.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID WHERE AM.FIRMA_ID = {1} AND ST.ITEM_ID = {2} GROUP BY AM.ACIKLAMASI, MB.KODU, AM.ADRESLEMELI_TAKIP, AM.ID,AM.KODU"
                    , clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.firmaBilgileri.FirmaID, ID);

                DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, KomutSatiri_, CommandType.Text);
                dataGrid1.DataSource = dt;
                // Old styles are removed first so that repeated searches do not stack table
                // styles.
                dataGrid1.TableStyles.Clear();

                DataGridTableStyle tableStyle1 = new DataGridTableStyle();
                // A DataGridTableStyle only applies when its MappingName equals the bound table's
                // name.
                tableStyle1.MappingName = dt.TableName;

                // Columns 0 and 1 get width 0 and stay hidden. Column 0 is still read by
                // dataGrid1_Click as the warehouse ID.
                int sayac = 0;
                foreach (DataColumn dr in dt.Columns)
                {
                    DataGridTextBoxColumn col1 = new DataGridTextBoxColumn();

                    if (sayac == 2)
                    {
                        col1.HeaderText = "DEPO BİLGİSİ";
                        col1.Width = 150;
                    }
                    else if (sayac == 3)
                    {
                        col1.HeaderText = "MİKTAR";
                        col1.Width = 60;
                    }
                    else if (sayac == 4)
                    {
                        col1.HeaderText = "BİRİM";
                        col1.Width = 60;
                    }
                    else if (sayac == 5)
                    {
                        col1.HeaderText = "DEPO TİPİ";
                        col1.Width = 60;
                    }
                    else
                        col1.Width = 0;

                    col1.MappingName = dr.ColumnName;
                    tableStyle1.GridColumnStyles.Add(col1);
                    sayac++;
                }

                dataGrid1.TableStyles.Add(tableStyle1);
            }
            else
            {
                // Nothing matched, so the previous product's label and both grids are cleared.
                lblBilgisi.Text = string.Empty;
                dataGrid1.DataSource = null;
                dataGrid2.DataSource = null;
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Ürün bulunamamıştır.").ShowDialog();
            }


            // This must come before the dataGrid1_Click call, because lot mode reads the lot
            // number back from txtUrunBilgisi.
            txtUrunBilgisi.Text = p;
            // When the warehouse grid has rows, the address grid is filled for the current row
            // without needing a tap.
            if (dataGrid1.DataSource != null)
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                    dataGrid1_Click(null, null);
            #endregion


        }

        #endregion



        /// <summary>
        /// An empty box is ignored. The search uses whichever radio button is checked.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtUrunBilgisi.Text))
                UrunGetir(txtUrunBilgisi.Text);
        }

        /// <summary>
        /// Pressing Enter searches the same way as the ARA button.
        /// </summary>
        private void txtUrunBilgisi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                if (!string.IsNullOrEmpty(txtUrunBilgisi.Text))
                    UrunGetir(txtUrunBilgisi.Text);
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The reader is released while the modal stock dialog is open and attached again once the
        /// dialog closes.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            if (ID != 0)
            {
                BarkodKapatici();
                new frmStokMiktarlari(ID).ShowDialog();
                BarkodReferanslari();
            }
            else
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Lütfen Ürün Okutunuz!!!").ShowDialog();
        }

        /// <summary>
        /// Releases the scanner whatever way the form is closed, including the close from the
        /// read-failure path.
        /// </summary>
        private void frmUrunBilgisi_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Reads the hidden column 0 of the current warehouse row as AMBAR_ID and sums address
        /// lines for that warehouse and ID. Entries with G_C 0 add and others subtract: MIKTAR 5
        /// with CARPAN_2 12 and CARPAN_1 1 gives 60 or -60. Lot mode also filters on the escaped
        /// text in the box.
        /// </summary>
        private void dataGrid1_Click(object sender, EventArgs e)
        {
            if (dataGrid1.DataSource != null)
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    string KomutSatiri = rdSerilot.Checked ? string.Format(@"SELECT SUM(CASE G_C WHEN 0 THEN MIKTAR*(CARPAN_2/CARPAN_1) ELSE -1 * MIKTAR*(CARPAN_2/CARPAN_1) END) AS [BİRİM MİKTAR], AD.BÖLÜM, AD.AÇIKLAMASI FROM LANRERO_{0}_ADRES_SATIRLARI AS FB LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FB.BIRIM_ID = MB.ID LEFT OUTER JOIN ADRESLER AS AD ON FB.ADRESID = AD.BOLUM_ID WHERE FB.AMBAR_ID = {1} AND FB.ITEM_ID = {2} AND FB.LOT_NO = '{3}' GROUP BY AD.BÖLÜM, AD.AÇIKLAMASI", clsTools.User.firmaBilgileri.FirmaKodu, dataGrid1[dataGrid1.CurrentCell.RowNumber, 0]._ToIntegerR(), ID, SqlMetni(txtUrunBilgisi.Text))
                    : string.Format(@"SELECT SUM(CASE G_C WHEN 0 THEN MIKTAR*(CARPAN_2/CARPAN_1) ELSE -1 * MIKTAR*(CARPAN_2/CARPAN_1) END) AS [BİRİM MİKTAR], AD.BÖLÜM, AD.AÇIKLAMASI FROM LANRERO_{0}_ADRES_SATIRLARI AS FB LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FB.BIRIM_ID = MB.ID LEFT OUTER JOIN ADRESLER AS AD ON FB.ADRESID = AD.BOLUM_ID WHERE FB.AMBAR_ID = {1} AND FB.ITEM_ID = {2} GROUP BY AD.BÖLÜM, AD.AÇIKLAMASI", clsTools.User.firmaBilgileri.FirmaKodu, dataGrid1[dataGrid1.CurrentCell.RowNumber, 0]._ToIntegerR(), ID);

                    DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, KomutSatiri, CommandType.Text);
                    dataGrid2.DataSource = dt;
                    dataGrid2.TableStyles.Clear();

                    DataGridTableStyle tableStyle1 = new DataGridTableStyle();
                    tableStyle1.MappingName = dt.TableName;
                    int sayac = 0;

                    foreach (DataColumn dr in dt.Columns)
                    {
                        DataGridTextBoxColumn col = new DataGridTextBoxColumn();
                        // The address query's three columns are captioned in order as quantity,
                        // address and address description.
                        if (sayac == 0)
                        {
                            col.HeaderText = "MİKTAR";
                            col.Width = 60;
                        }
                        else if (sayac == 1)
                        {
                            col.HeaderText = "ADRES";
                            col.Width = 100;
                        }
                        else if (sayac == 2)
                        {
                            col.HeaderText = "ADRES BİLGİSİ";
                            col.Width = 300;
                        }

                        col.MappingName = dr.ColumnName;
                        tableStyle1.GridColumnStyles.Add(col);
                        sayac++;
                    }

                    dataGrid2.TableStyles.Add(tableStyle1);
                    dataGrid2.DataSource = dt;
                }
        }

        /// <summary>
        /// When OtomatikAra is set, the search switches to product-code mode and runs for UrunKodu
        /// as soon as the form loads.
        /// </summary>
        private void frmUrunBilgisi_Load(object sender, EventArgs e)
        {
            if (OtomatikAra)
            {
                txtUrunBilgisi.Text = UrunKodu;
                rdBr.Checked = false;
                rdKd.Checked = true;
                UrunGetir(txtUrunBilgisi.Text);
            }
        }

        /// <summary>
        /// Releases the designer components container. Scanner resources are released in Closing,
        /// not here.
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
        /// Designer layout for a 240-wide screen. rdBr starts checked, so barcode mode is the
        /// default. The three radio buttons share the form, so only one can be checked at a time.
        /// The menu, button, text box, grid and form events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUrunBilgisi));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.txtUrunBilgisi = new System.Windows.Forms.TextBox();
            this.rdBr = new System.Windows.Forms.RadioButton();
            this.rdKd = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblBilgisi = new System.Windows.Forms.Label();
            this.btnAra = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbStoklar = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.tbAdresler = new System.Windows.Forms.TabPage();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            this.rdSerilot = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tbStoklar.SuspendLayout();
            this.tbAdresler.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "STOK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // txtUrunBilgisi
            // 
            this.txtUrunBilgisi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrunBilgisi.Location = new System.Drawing.Point(3, 23);
            this.txtUrunBilgisi.Name = "txtUrunBilgisi";
            this.txtUrunBilgisi.Size = new System.Drawing.Size(204, 21);
            this.txtUrunBilgisi.TabIndex = 0;
            this.txtUrunBilgisi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUrunBilgisi_KeyDown);
            // 
            // rdBr
            // 
            this.rdBr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdBr.Checked = true;
            this.rdBr.Location = new System.Drawing.Point(97, 3);
            this.rdBr.Name = "rdBr";
            this.rdBr.Size = new System.Drawing.Size(64, 21);
            this.rdBr.TabIndex = 2;
            this.rdBr.TabStop = false;
            this.rdBr.Text = "Barkod";
            // 
            // rdKd
            // 
            this.rdKd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdKd.Location = new System.Drawing.Point(3, 3);
            this.rdKd.Name = "rdKd";
            this.rdKd.Size = new System.Drawing.Size(88, 21);
            this.rdKd.TabIndex = 1;
            this.rdKd.TabStop = false;
            this.rdKd.Text = "Ürün Kodu";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 78);
            this.label2.Text = "Kategori\r\nKodu\r\nAna Birim\r\nAçıklaması";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(74, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 78);
            this.label3.Text = ":\r\n:\r\n:\r\n:";
            // 
            // lblBilgisi
            // 
            this.lblBilgisi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBilgisi.Location = new System.Drawing.Point(90, 47);
            this.lblBilgisi.Name = "lblBilgisi";
            this.lblBilgisi.Size = new System.Drawing.Size(147, 78);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(203, 23);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(35, 21);
            this.btnAra.TabIndex = 6;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbStoklar);
            this.tabControl1.Controls.Add(this.tbAdresler);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControl1.Location = new System.Drawing.Point(0, 128);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 140);
            this.tabControl1.TabIndex = 12;
            // 
            // tbStoklar
            // 
            this.tbStoklar.Controls.Add(this.dataGrid1);
            this.tbStoklar.Location = new System.Drawing.Point(0, 0);
            this.tbStoklar.Name = "tbStoklar";
            this.tbStoklar.Size = new System.Drawing.Size(240, 117);
            this.tbStoklar.Text = "DEPO STOKLARI";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 117);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.Click += new System.EventHandler(this.dataGrid1_Click);
            // 
            // tbAdresler
            // 
            this.tbAdresler.Controls.Add(this.dataGrid2);
            this.tbAdresler.Location = new System.Drawing.Point(0, 0);
            this.tbAdresler.Name = "tbAdresler";
            this.tbAdresler.Size = new System.Drawing.Size(240, 91);
            this.tbAdresler.Text = "ADRES MİKTARLARI";
            // 
            // dataGrid2
            // 
            this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid2.Location = new System.Drawing.Point(0, 0);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.Size = new System.Drawing.Size(240, 91);
            this.dataGrid2.TabIndex = 1;
            // 
            // rdSerilot
            // 
            this.rdSerilot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdSerilot.Location = new System.Drawing.Point(172, 3);
            this.rdSerilot.Name = "rdSerilot";
            this.rdSerilot.Size = new System.Drawing.Size(65, 21);
            this.rdSerilot.TabIndex = 2;
            this.rdSerilot.TabStop = false;
            this.rdSerilot.Text = "Lot No";
            // 
            // frmUrunBilgisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtUrunBilgisi);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblBilgisi);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rdKd);
            this.Controls.Add(this.rdSerilot);
            this.Controls.Add(this.rdBr);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmUrunBilgisi";
            this.Text = "ÜRÜN BİLGİSİ";
            this.Load += new System.EventHandler(this.frmUrunBilgisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUrunBilgisi_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tbStoklar.ResumeLayout(false);
            this.tbAdresler.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
