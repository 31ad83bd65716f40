/*
 * Shows the lots for one shipment line on a handheld terminal screen and lets the user set a load
 * quantity for each lot by scanning or typing its lot number. On load, it reads the lot rows for
 * SatirID from the database into OnaylananSevkiyatLotlari, copies the load quantities from
 * SevkiyatLotlari onto them and fills the grid. A scan from the reader kind chosen by
 * clsTools.BarkodOkuyucu, or the ARA button, calls UrunGetir, which opens the quantity panel.
 * Confirming that panel spreads the typed amount over the rows of that lot. Each scan handler
 * releases the reader before it handles the data and re-arms it afterwards, and closing the form
 * releases it. ONAYLA keeps only rows with a positive load quantity, while KAPAT leaves the list
 * null.
 */
namespace EVSAZO.SevkiyatModulu
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using HSM.Embedded.Decoding;
    using HSM.Embedded.Decoding.DecodeAssembly;
    using Intermec.DataCollection;
    using Symbol.Barcode;
    using EVSAZO.OrtakClasslar;
    using Symbol;

    public class frmSevkiyatLotlari : Form
    {
        private IContainer components;
        private MainMenu mainMenu1;
        private DataGrid dataGrid1;
        private Label label1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Panel panel1;
        /// <summary>
        /// Line id put straight into the lot query, so only lots of this shipment line are loaded.
        /// </summary>
        public int SatirID { get; set; }
        private Button btnAra;
        private TextBox txtLotNo;
        private Label label2;
        private BarcodeReader bcr;
        private DecodeComponent Barkod;
        private Panel pnlMiktar;
        private Label lblBilgi;
        private Button btnOnayla;
        private TextBox txtMiktar;
        private Label label4;
        /// <summary>
        /// Reader wrapper used only on the Motorola_9200 path.
        /// </summary>
        private API myScanSampleAPI = new API();
        public string Birim { get; set; }
        public int BirimID { get; set; }
        /// <summary>
        /// Input list whose YuklenecekMiktar values are copied onto the loaded rows; it must be set
        /// before Load, because a null list makes the loop over it throw.
        /// </summary>
        public List<clsSeriLot> SevkiyatLotlari { get; set; }
        /// <summary>
        /// Working list shown in the grid; after the form closes it holds only the rows with a
        /// positive load quantity, or null.
        /// </summary>
        public List<clsSeriLot> OnaylananSevkiyatLotlari { get; set; }
        /// <summary>
        /// Looks for the text inside each lot number, so a partial number or an empty string can
        /// match several rows; the panel ends up showing the last match. txtLotNo keeps the raw
        /// text, and btnOnayla_Click later compares it with LotNo exactly.
        /// </summary>
        private void UrunGetir(string barkod)
        {
            bool durum = false;
            pnlMiktar.Visible = false;
            txtLotNo.Text = barkod;
            txtMiktar.Text = "0";
            foreach (var item in this.OnaylananSevkiyatLotlari)
            {
                if (item.LotNo.IndexOf(barkod) > -1)
                {
                    durum = true;
                    txtMiktar.SelectAll();
                    // The requested total adds up every row with exactly this lot number: rows of
                    // 5 and 3 for lot A1 show İSTENEN MKT: 8.
                    lblBilgi.Text = string.Format("LOT NO : {0}\r\nİSTENEN MKT: {1}", item.LotNo, OnaylananSevkiyatLotlari.Where(x => x.LotNo == item.LotNo).Sum(X => X.Miktar));
                    pnlMiktar.Visible = true;
                }
            }
            if (!durum)
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "OKUTULAN BARKOD LİSTEDE BULUNAMADI.").ShowDialog();
        }
        private void frmSevkiyatLotlari_Load(object sender, EventArgs e)
        {
            // A list passed in by the caller is kept, and the database rows are appended to it.
            if (this.OnaylananSevkiyatLotlari == null)
                this.OnaylananSevkiyatLotlari = new List<clsSeriLot>();
            // Columns are read by position (0 lot, 1 quantity, 2 expiry), so the select order must
            // stay as written; the table name includes the firm code.
            var rst =
                MyConnect.Instance.ExecuteReader(clsTools.YouConnect
                    , string.Format("SELECT LOT_NO, MIKTAR, SKT FROM LANRERO_{0}_SEVKIYAT_LOTLARI WHERE SATIR_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, SatirID), CommandType.Text).Rows;
            foreach (DataRow item in rst)
            {
                // New rows start with a load quantity of 0 and take their unit from the form's
                // Birim and BirimID.
                OnaylananSevkiyatLotlari.Add(
                    new clsSeriLot()
                        {
                            ID = 0,
                            LotNo = clsExtension._ToString(item[0]),
                            Miktar = clsExtension._ToDoubleR(item[1]),
                            SKT = clsExtension._ToDateTimeR(item[2]),
                            Aciklama = "",
                            YuklenecekMiktar = 0,
                            Durum = true,
                            Birim = Birim,
                            FisNo = "",  
                            Tarih =DateTime.Now,
                            BirimID = BirimID,
                            Adresler = new List<clsAdresSatiri>()
                        }
                );
            }

            // When date checking is on, a load quantity is copied only to rows whose lot number
            // and expiry date both match; otherwise every row with that lot number gets the same
            // value. For example, lot A1 with 4 in the input sets 4 on both A1 rows.
            foreach (var item in SevkiyatLotlari)
            {
                if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                {
                    foreach (var itemLot in OnaylananSevkiyatLotlari.Where(x => x.LotNo == item.LotNo && x.SKT == item.SKT).ToList())
                    {
                        itemLot.YuklenecekMiktar = item.YuklenecekMiktar;
                    }
                }
                else
                {
                    foreach (var itemLot in OnaylananSevkiyatLotlari.Where(x => x.LotNo == item.LotNo).ToList())
                    {
                        itemLot.YuklenecekMiktar = item.YuklenecekMiktar;
                    }                
                }
            }

            ekranDuzenle();
        }
        /// <summary>
        /// Rebuilds the grid from the list on every call. Columns are styled by their position in
        /// the table from ToDataTable, so the order of clsSeriLot properties there decides which
        /// columns appear. Only positions 2, 4, 5 and 11 get a width; all others are hidden with
        /// width 0.
        /// </summary>
        private void ekranDuzenle()
        {
            DataTable tbl = clsTools.ToDataTable(OnaylananSevkiyatLotlari);
            dataGrid1.DataSource = tbl;
            // Called again after each confirm, so old styles are cleared first to avoid stacking a
            // second style for the same table.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
            // The style applies only when its MappingName equals the bound table's name.
            dataGridTableStyle.MappingName = tbl.TableName;
            int i = 0;
            foreach (DataColumn item in tbl.Columns)
            {
                DataGridTextBoxColumn dataGridTextBoxColumn = new DataGridTextBoxColumn();
                if (i == 2)
                {
                    dataGridTextBoxColumn.Width = 70;
                    dataGridTextBoxColumn.HeaderText = "LOT NO";
                }
                else if (i == 4)
                {
                    dataGridTextBoxColumn.Width = 60;
                    dataGridTextBoxColumn.HeaderText = "İM";
                }
                else if (i == 5)
                {
                    dataGridTextBoxColumn.HeaderText = "YM";
                    dataGridTextBoxColumn.Width = 60;
                }
                else if (i == 11)
                {
                    dataGridTextBoxColumn.HeaderText = "SKT";
                    // The expiry column appears only when date checking is on, which matches the
                    // rule used when load quantities are copied in Load.
                    if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                        dataGridTextBoxColumn.Width = 60;
                    else
                        dataGridTextBoxColumn.Width = 0;
                    dataGridTextBoxColumn.Format = "dd/MM/yyyy";
                }
                else
                    dataGridTextBoxColumn.Width = 0;
                dataGridTextBoxColumn.MappingName = item.ColumnName;
                dataGridTableStyle.GridColumnStyles.Add(dataGridTextBoxColumn);
                i++;
            }
            this.dataGrid1.TableStyles.Add(dataGridTableStyle);
        }
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Rows left at 0 are dropped, so the result holds only lots that will actually be
            // loaded.
            OnaylananSevkiyatLotlari = OnaylananSevkiyatLotlari.Where(X => X.YuklenecekMiktar > 0).ToList();
            this.Close();
        }
        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Null marks a cancel, as opposed to an empty list after ONAYLA.
            this.OnaylananSevkiyatLotlari = null;
            this.Close();
        }
        public frmSevkiyatLotlari()
        {
            InitializeComponent();
            // The reader is armed as soon as the form is built, before Load runs.
            this.BarkodReferanslari();
        }
        /// <summary>
        /// Honeywell path: on success, the decoder is closed, the data is handled, and then
        /// BarkodReferanslari creates and subscribes a fresh DecodeComponent. A disabled scan is
        /// ignored; a timeout and other decode errors play the error sound.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.Success)
                {
                    clsHoneywell_S60.Instance.barkodKapatici(this.Barkod);
                    UrunGetir(e.Message);
                    BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case ResultCodes.ScanDisabled:
                            break;

                        case ResultCodes.ScanTimedOut:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;

                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);

                            break;
                    }
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception ex)
            {
                // Any failure while handling a scan is shown, so it does not escape the event.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        /// <summary>
        /// Intermec path: the reader is closed while the data is handled, then set up again and the
        /// handler re-attached. Input "LOT123\r" becomes "LOT123".
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            clsIntermec.Instance.barkodKapatici(bcr);
            string barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(barkod);
            clsIntermec.Instance.barkodAyarlayici(out this.bcr);
            this.bcr.BarcodeRead += new BarcodeReadEventHandler(this.bcr_BarcodeRead);

        }
        private EventHandler myReadNotifyHandler;
        
        bool isReaderInitiated;

        /// <summary>
        /// Motorola path: notifications may come from another thread, so the method re-invokes
        /// itself on the UI thread before it touches controls.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Call this same method but make sure it is invoked in the Main Thread.
                Invoke(myReadNotifyHandler, new object[] { Sender, e });
            }
            else
            {
                ReaderData myReaderData;
                string displayData;

                // Using this we get the ReaderData that's ready in the queue, as soon as we are notified that it is ready to be read.
                // We would still need to use ReaderData.Result field to determine whether the ReaderData is actually ready to be consumed or not.
                myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

                switch (myReaderData.Result)
                {
                    // Successful Read.
                    case Results.SUCCESS:
                        {
                            string data;
                            data = myReaderData.Text;
                            // Terminating the reader clears isReaderInitiated, so the following
                            // BarkodReferanslari call starts it again.
                            this.BarkodKapatici();
                            string barkod = data.Replace('\r', ' ').Trim();
                            UrunGetir(barkod);
                            BarkodReferanslari();
                            myScanSampleAPI.StartRead(false);
                        }
                        break;

                    // If the reader reports it is not enabled or already enabled, the read is
                    // stopped and restarted.
                    case Results.E_READER_NOT_ENABLED:
                    case Results.E_READER_ALREADY_ENABLED:
                        {
                            myScanSampleAPI.StopRead();
                            myScanSampleAPI.StartRead(false);
                            break;
                        }
                    // An empty queue is not an error and needs no action.
                    case Results.READER_NO_DATA_AVAIALBLE:
                        break;

                    default:
                        {
                            displayData = "Read Failed\nResult = " + myReaderData.Result.ToString();
                            MessageBox.Show(displayData, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            // Closing the form also runs BarkodKapatici through the Closing
                            // handler, which releases the reader.
                            if (myReaderData.Result == Results.READER_HARDWARE_ERROR)
                            {
                                MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                this.Close();
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Arms the scanner that matches clsTools.BarkodOkuyucu. For any other terminal type
        /// nothing is armed, and only the ARA button can look up a lot. On Motorola the reader is
        /// started only once, guarded by isReaderInitiated.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                this.Barkod = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                this.Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out this.bcr);
                this.bcr.BarcodeRead += new BarcodeReadEventHandler(this.bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (!isReaderInitiated)
                    isReaderInitiated = myScanSampleAPI.InitReader();

                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);

            }
        }
        /// <summary>
        /// Undoes BarkodReferanslari for the same terminal type. Removing a newly created delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell) // HONEYWELL
            {
                this.Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                this.bcr.BarcodeRead -= new BarcodeReadEventHandler(this.bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The flag keeps a reader that is already terminated from being detached or
                // terminated twice.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }
        private void frmSevkiyatLotlari_Closing(object sender, CancelEventArgs e)
        {
            this.BarkodKapatici();
        }
        private void btnAra_Click(object sender, EventArgs e)
        {
            UrunGetir(this.txtLotNo.Text);
        }
        private void txtMiktar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, backspace (code 8) and a single clsTools.AnaChar; a second AnaChar is
            // rejected when the text already contains one.
            if (e.KeyChar == clsTools.AnaChar && txtMiktar.Text.IndexOf(e.KeyChar) > -1)
                e.Handled = true;
            else if (char.IsDigit(e.KeyChar) || e.KeyChar == clsTools.AnaChar || clsExtension._ToIntegerR(e.KeyChar) == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// Accepts the amount only when it does not exceed the requested total for the exact lot
        /// number. It then fills rows in list order, each up to its own quantity, and overwrites
        /// any earlier values. Example: rows of 5 and 3 with 7 entered get 5 and 2; entering 4
        /// gives 4 and 0.
        /// </summary>
        private void btnOnayla_Click(object sender, EventArgs e)
        {
            double miktar;
            // A trailing AnaChar is trimmed so that input ending in it still converts.
            miktar = clsExtension._ToDoubleR(txtMiktar.Text.TrimEnd(clsTools.AnaChar));
            if (this.OnaylananSevkiyatLotlari.Where(X => X.LotNo == txtLotNo.Text).Sum(X => X.Miktar) >= miktar)
            {
                foreach (var item in this.OnaylananSevkiyatLotlari.Where(x => x.LotNo == txtLotNo.Text).ToList())
                {
                    pnlMiktar.Visible = false;
                    if (miktar > item.Miktar)
                    {
                        item.YuklenecekMiktar = item.Miktar;
                        miktar -= item.Miktar;
                    }
                    else
                    {
                        item.YuklenecekMiktar = miktar;
                        miktar = 0;
                    }
                }
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İSTENENDEN FAZLA YÜKLEME YAPAMAZSINIZ.").ShowDialog();
            }
            // The grid is refreshed whether or not the amount was accepted.
            ekranDuzenle();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout; pnlMiktar starts hidden until UrunGetir finds a lot. With ControlBox
        /// off, the ONAYLA and KAPAT menu items are the way to leave the form, and Load and Closing
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.dataGrid1 = new DataGrid();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.label2 = new Label();
            this.txtLotNo = new TextBox();
            this.btnAra = new Button();
            this.pnlMiktar = new Panel();
            this.lblBilgi = new Label();
            this.txtMiktar = new TextBox();
            this.label4 = new Label();
            this.btnOnayla = new Button();
            this.panel1.SuspendLayout();
            this.pnlMiktar.SuspendLayout();
            base.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem1.Text = "ONAYLA";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            this.dataGrid1.BackgroundColor = Color.FromArgb(0x80, 0x80, 0x80);
            this.dataGrid1.Location = new Point(0, 0x13);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 220);
            this.dataGrid1.TabIndex = 0;
            this.label1.Font = new Font("Tahoma", 7f, FontStyle.Bold);
            this.label1.Location = new Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xc6, 12);
            this.label1.Text = "SEVKEDİLECEK LOT DETAYLARI";
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtLotNo);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0xef);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(240, 0x1d);
            this.label2.Location = new Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(100, 0x0f);
            this.label2.Text = "LOT NO :";
            this.txtLotNo.Location = new Point(0x3d, 3);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new Size(140, 0x15);
            this.txtLotNo.TabIndex = 1;
            this.btnAra.Location = new Point(190, 3);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new Size(0x2f, 0x15);
            this.btnAra.TabIndex = 2;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new EventHandler(this.btnAra_Click);
            this.pnlMiktar.BackColor = Color.GreenYellow;
            this.pnlMiktar.Controls.Add(this.btnOnayla);
            this.pnlMiktar.Controls.Add(this.txtMiktar);
            this.pnlMiktar.Controls.Add(this.label4);
            this.pnlMiktar.Controls.Add(this.lblBilgi);
            this.pnlMiktar.Location = new Point(0x1a, 0x42);
            this.pnlMiktar.Name = "pnlMiktar";
            this.pnlMiktar.Size = new Size(0xbd, 100);
            this.pnlMiktar.Visible = false;
            this.lblBilgi.Location = new Point(3, 13);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new Size(0xb7, 0x21);
            this.lblBilgi.Text = "LOT NO : {0}\r\nİSTENEN MKT: {1}";
            this.txtMiktar.Location = new Point(0x4b, 0x31);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new Size(100, 0x15);
            this.txtMiktar.TabIndex = 2;
            this.txtMiktar.KeyPress += new KeyPressEventHandler(this.txtMiktar_KeyPress);
            this.label4.Location = new Point(6, 0x31);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x3f, 0x15);
            this.label4.Text = "MİKTAR";
            this.btnOnayla.Dock = DockStyle.Bottom;
            this.btnOnayla.Location = new Point(0, 0x49);
            this.btnOnayla.Name = "btnOnayla";
            this.btnOnayla.Size = new Size(0xbd, 0x1b);
            this.btnOnayla.TabIndex = 4;
            this.btnOnayla.Text = "ONAYLA";
            this.btnOnayla.Click += new EventHandler(this.btnOnayla_Click);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            base.ClientSize = new Size(240, 268);
            base.ControlBox = false;
            base.Controls.Add(this.pnlMiktar);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dataGrid1);
            base.Controls.Add(this.panel1);
            base.Menu = this.mainMenu1;
            base.Name = "frmSevkiyatLotlari";
            this.Text = "SEVKİYAT LOTLARI";
            base.Load += new EventHandler(this.frmSevkiyatLotlari_Load);
            base.Closing += new CancelEventHandler(this.frmSevkiyatLotlari_Closing);
            this.panel1.ResumeLayout(false);
            this.pnlMiktar.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
