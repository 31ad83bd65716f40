/*
 * Lets a handheld-terminal user choose a lot of the item in Kayit, from lots with positive stock
 * either at one address (AdresID > 0) or across the warehouse. On load the grid lists every lot; a
 * scanned barcode or the typed text then narrows it to one exact lot number through VeriGetir.
 * BarkodReferanslari arms the scanner that matches clsTools.BarkodOkuyucu and BarkodKapatici
 * releases it, and each scan handler releases, queries and re-arms in that order. Picking a row
 * copies lot, expiry and quantity into public properties and closes the form, so callers set Kayit
 * before showing it and read LotNo, Skt and LotMiktar afterwards.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using Intermec.DataCollection;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.OrtakClasslar;
using Symbol;
using Symbol.Barcode;

#endregion

namespace EVSAZO.DepoFisleri.DepoCikis
{
    public class frmAdresSeriLotu : Form
    {
        private IContainer components;
        private MainMenu mainMenu1;
        private Label lblBilgi;
        private Label label1;
        private TextBox txtLotNumarasi;
        private Button btnAdresAra;
        private Label label4;
        private Label label3;
        private DataGrid dataGrid1;
        private MenuItem btnLotSec;
        private MenuItem btnKapat;
        private Panel panel1;
        /// <summary>
        /// Both scanner fields are replaced on every BarkodReferanslari call, and BarkodKapatici
        /// works on whichever instance is current.
        /// </summary>
        private BarcodeReader bcr;
        private DecodeComponent Barkod;

        #region Dispose Metodu

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            btnLotSec = new MenuItem();
            btnKapat = new MenuItem();
            lblBilgi = new Label();
            label1 = new Label();
            txtLotNumarasi = new TextBox();
            btnAdresAra = new Button();
            label4 = new Label();
            label3 = new Label();
            dataGrid1 = new DataGrid();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(btnLotSec);
            mainMenu1.MenuItems.Add(btnKapat);
            // 
            // btnLotSec
            // 
            btnLotSec.Text = "LOT SEÇ";
            btnLotSec.Click += btnLotSec_Click;
            // 
            // btnKapat
            // 
            btnKapat.Text = "KAPAT";
            btnKapat.Click += btnKapat_Click;
            // 
            // lblBilgi
            // 
            lblBilgi.Location = new System.Drawing.Point(72, 0);
            lblBilgi.Name = "lblBilgi";
            lblBilgi.Size = new System.Drawing.Size(465, 60);
            lblBilgi.Text = ": {0}\r\n: {1}\r\n: {2}\r\n{3}";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 60);
            label1.Text = "KODU\r\nAÇIKLAMASI\r\nBİRİM";
            // 
            // txtLotNumarasi
            // 
            txtLotNumarasi.Location = new System.Drawing.Point(3, 76);
            txtLotNumarasi.Name = "txtLotNumarasi";
            txtLotNumarasi.Size = new System.Drawing.Size(189, 21);
            txtLotNumarasi.TabIndex = 9;
            // 
            // btnAdresAra
            // 
            btnAdresAra.Location = new System.Drawing.Point(198, 76);
            btnAdresAra.Name = "btnAdresAra";
            btnAdresAra.Size = new System.Drawing.Size(39, 21);
            btnAdresAra.TabIndex = 8;
            btnAdresAra.Text = "ARA";
            btnAdresAra.Click += btnAdresAra_Click;
            // 
            // label4
            // 
            label4.Font = new Font("Tahoma", 7F, FontStyle.Bold);
            label4.Location = new System.Drawing.Point(3, 60);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(206, 13);
            label4.Text = "LOT NUMARASI";
            // 
            // label3
            // 
            label3.Dock = DockStyle.Bottom;
            label3.Font = new Font("Tahoma", 7F, FontStyle.Bold);
            label3.Location = new System.Drawing.Point(0, 98);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(240, 10);
            label3.Text = "ADRESTEKİ LOT KAYITLARI";
            // 
            // dataGrid1
            // 
            dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            dataGrid1.Dock = DockStyle.Bottom;
            dataGrid1.Location = new System.Drawing.Point(0, 108);
            dataGrid1.Name = "dataGrid1";
            dataGrid1.Size = new System.Drawing.Size(240, 160);
            dataGrid1.TabIndex = 12;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Controls.Add(lblBilgi);
            panel1.Location = new System.Drawing.Point(1, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(236, 59);
            // 
            // frmAdresSeriLotu
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(240, 268);
            ControlBox = false;
            Controls.Add(panel1);
            Controls.Add(label3);
            Controls.Add(dataGrid1);
            Controls.Add(txtLotNumarasi);
            Controls.Add(btnAdresAra);
            Controls.Add(label4);
            Menu = mainMenu1;
            Name = "frmAdresSeriLotu";
            Text = "ADRES SERİ LOTU";
            Load += frmAdresSeriLotu_Load;
            Closing += frmAdresSeriLotu_Closing;
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        public frmAdresSeriLotu()
        {
            InitializeComponent();
            // The scanner is armed as soon as the controls exist, before Load has run.
            BarkodReferanslari();
        }

        #region Barkod Ayarlarý

        /// <summary>
        /// Only the Motorola_9200 branch uses this API object.
        /// </summary>
        API myScanSampleAPI = new API();

        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == 0) // Decode is succeed...
                {
                    // The decoder is detached and shut down while the lookup runs, then a fresh
                    // DecodeComponent is created and attached by BarkodReferanslari.
                    BarkodKapatici();
                    VeriGetir(e.Message);
                    BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    switch ((ResultCodes) e.DecodeException.ResultCode)
                    {
                        case ResultCodes.DC_RESULT_SCAN_TIMEOUT: //Timeout exceeded message - this is not considered error
                            Barkod.Play(SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case ResultCodes.DC_RESULT_SCAN_CANCELED:
                            // A cancelled scan returns with no sound or message, and the handler
                            // stays attached because nothing was detached.
                            return;
                        default:
                            Barkod.Play(SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else // OtherError 
                {
                    // A non-zero result without a DecodeException is reported from e.Exception
                    // instead.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            // Carriage returns become spaces and the result is trimmed, so a buffer of "LOT1\r" is
            // searched as "LOT1".
            string okunanBarkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            VeriGetir(okunanBarkod);
            BarkodReferanslari();
        }

        /// <summary>
        /// Notifications can arrive off the UI thread, so the handler re-invokes itself through
        /// myReadNotifyHandler on the UI thread before touching the reader or the grid. Result 0 is
        /// a successful read; two of the listed negative codes only restart reading, one of them
        /// after stopping first, and the third is ignored.
        /// </summary>
        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(myReadNotifyHandler, new[] { Sender, e });
                return;
            }

            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            string okunanBarkod;
            switch ((int) myReaderData.Result)
            {
                case -1610612725:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                case 0:
                    okunanBarkod = myReaderData.Text;
                    BarkodKapatici();
                    VeriGetir(okunanBarkod);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);
                    break;
                case -1610612706:
                    myScanSampleAPI.StartRead(false);
                    break;
                case -1610612707:
                    break;
                default:
                    string readResult = "Read Failed\nResult = " + myReaderData.Result;
                    MessageBox.Show(readResult, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1);
                    
                    // After the read-failed message, a FAILURE result also closes the form, which
                    // runs the Closing handler and so releases the reader.
                    if (myReaderData.Result ==
                        Results.FAILURE) // This is a critical error, app can't continue, close it.
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK,
                            MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Makes InitReader and TermReader run once per arm/release cycle, even though arming is
        /// called after every scan.
        /// </summary>
        bool isReaderInitiated; // Reader status variable.
        EventHandler myReadNotifyHandler;

        /// <summary>
        /// Honeywell gets a new DecodeComponent on each call, Intermec receives its reader through
        /// the out parameter, and Motorola starts reading and attaches the notify handler,
        /// initialising the reader only when it is not already initialised. Any other terminal type
        /// arms nothing, so only typed searches work.
        /// </summary>
        private void BarkodReferanslari()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.HoneWell:
                    Barkod = new DecodeComponent();
                    clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                    Barkod.DecodeEvent += decodeComponent1_DecodeEvent;
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    clsIntermec.Instance.barkodAyarlayici(out bcr);
                    bcr.BarcodeRead += bcr_BarcodeRead;
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    if (!isReaderInitiated)
                        isReaderInitiated = myScanSampleAPI.InitReader();

                    // Start read process
                    myScanSampleAPI.StartRead(false);

                    // Add notification function
                    myReadNotifyHandler = myReader_ReadNotify;
                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;
            }
        }

        /// <summary>
        /// Undoes BarkodReferanslari for the same terminal type; for Honeywell and Intermec it
        /// relies on Barkod or bcr having been set by an earlier arming call.
        /// </summary>
        private void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.HoneWell:
                    Barkod.DecodeEvent -= decodeComponent1_DecodeEvent;
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    bcr.BarcodeRead -= bcr_BarcodeRead;
                    clsIntermec.Instance.barkodKapatici(bcr);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    if (isReaderInitiated)
                    {
                        // The flag is cleared before teardown so the next BarkodReferanslari call
                        // initialises the reader again.
                        isReaderInitiated = false;
                        myScanSampleAPI.DetachReadNotify();
                        myScanSampleAPI.DetachStatusNotify();
                        myScanSampleAPI.TermReader();
                    }
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// AdresID picks the query in VeriGetir, and Kayit must be set before Load because Load and
        /// VeriGetir read it. LotNo, Skt and LotMiktar are written only when a lot is chosen, so
        /// after KAPAT they keep their previous values.
        /// </summary>
        public int AdresID { get; set; }
        public string AdresBilgisi { get; set; }
        public double RafMiktar { get; set; }
        public double LotMiktar { get; set; }
        public clsBarkodOku Kayit { get; set; }
        public string LotNo { get; set; }
        public DateTime Skt { get; set; }

        #endregion

        #region Button Events

        private void frmAdresSeriLotu_Load(object sender, EventArgs e)
        {
            if (AdresID > 0)
            {
                label1.Text += "\r\nADRES";
                // The label text is a template with four placeholders; with an address the fourth
                // line becomes ": " plus AdresBilgisi and label1 gains a matching ADRES caption,
                // otherwise that line is empty.
                lblBilgi.Text = string.Format(lblBilgi.Text, Kayit.KODU, Kayit.ACIKLAMASI, Kayit.BIRIM, ": " + AdresBilgisi);
            }
            else
                lblBilgi.Text = string.Format(lblBilgi.Text, Kayit.KODU, Kayit.ACIKLAMASI, Kayit.BIRIM, "");

            // An empty filter loads every lot of the item.
            VeriGetir("");
        }

        /// <summary>
        /// Row shape for the grid; the grid styling and btnLotSec address the resulting columns by
        /// position (lot 0, expiry 1, quantity 2).
        /// </summary>
        class clsYard
        {
            public string LotNo { get; set; }
            public DateTime Skt { get; set; }
            public double Miktar { get; set; }
        }

        private void VeriGetir(string p)
        {
            var liste = new List<clsYard>();
            string query = string.Empty;
            // The query returns SKT only when date checking is on, which moves the quantity from
            // result column 1 to column 2; the row mapping below follows this.
            string sktSelect = clsTools.User.LotTakibindeTarihKontroluOlacak ? ", SKT" : "";
            // The filter is an exact match with single quotes doubled, so O'12 is sent as 'O''12'.
            string _likeLotNo = p == string.Empty ? "" : string.Format(" AND LOT_NO = '{0}'", p.Replace("'", "''"));

            // Address rows are summed per lot, with G_C 0 counted positive and any other G_C
            // negative, each scaled by CARPAN_2 / CARPAN_1 and limited to DURUM = 0. Without an
            // address the LotListesi view is summed per lot and base unit. virgulHane sets the
            // decimal places.
            if (AdresID > 0)
                query = string.Format(
                        "SELECT LOT_NO{4}, CONVERT(DECIMAL(18,{5}), sum(CASE G_C WHEN 0 THEN MIKTAR * CARPAN_2 / CARPAN_1 ELSE (MIKTAR * CARPAN_2 / CARPAN_1) * -1 END)) FROM LANRERO_{0}_ADRES_SATIRLARI WHERE ITEM_ID = {1} AND AMBAR_ID = {2}{6} AND ADRESID = {3} AND DURUM = 0 GROUP BY LOT_NO{4} ORDER BY 1", 
                    clsTools.User.firmaBilgileri.FirmaKodu, Kayit.ITEMID, clsTools.User.ambarBilgileri.DEPO_ID, AdresID, sktSelect, clsTools.User.virgulHane, _likeLotNo);
            else
                query = string.Format(
                        "SELECT LOT_NO{3}, CONVERT(DECIMAL(18,{4}), SUM([ANA MİKTAR])) [ANA MİKTAR] FROM LotListesi{0} WHERE AMBAR_ID = {2} AND ITEM_ID = {1}{5} GROUP BY LOT_NO{3}, [ANA BİRİM] ORDER BY 1", 
                    clsTools.User.firmaBilgileri.FirmaKodu, Kayit.ITEMID, clsTools.User.ambarBilgileri.DEPO_ID, sktSelect, clsTools.User.virgulHane, _likeLotNo);

            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, query, CommandType.Text, new KomutArgumanlari_[0]).Rows)
            {
                liste.Add(new clsYard
                {
                    LotNo = row[0]._ToString(),
                    Skt = clsTools.User.LotTakibindeTarihKontroluOlacak ? row[1]._ToDateTimeR() : DateTime.Now,
                    Miktar = (clsTools.User.LotTakibindeTarihKontroluOlacak ? row[2]._ToDoubleR() : row[1]._ToDoubleR()) / Kayit.CARPAN2 / Kayit.CARPAN1
                });
            }

            // Lots whose balance is zero or negative are dropped.
            liste = liste.Where(X => X.Miktar > 0).ToList();

            DataTable dt = clsTools.ToDataTable(liste);
            // When nothing remains, for example an unknown scanned lot, the warning is shown and
            // the grid keeps its earlier contents.
            if (dt.Rows.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Ürün Lot İlişkisi Kurulamadı.").ShowDialog();
                return;
            }

            dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();

            var ts1 = new DataGridTableStyle();
            // A table style applies only when its MappingName equals the bound table's name.
            ts1.MappingName = dt.TableName;
            int i = 0;

            foreach (DataColumn dc in dt.Columns)
            {
                var raporColumnn = new DataGridTextBoxColumn();
                // Column 0 is the lot (90 wide with dates, 150 without), column 1 shows the expiry
                // only when dates are on, column 2 is the quantity, and any other column gets
                // width 0 and is hidden. With dates off the Skt column falls to that hidden case.
                if (i == 0)
                {
                    raporColumnn.Width = clsTools.User.LotTakibindeTarihKontroluOlacak ? 90 : 150;
                    raporColumnn.HeaderText = "LOT NO";
                }
                else if (clsTools.User.LotTakibindeTarihKontroluOlacak && i == 1)
                {
                    raporColumnn.Width = 60;
                    raporColumnn.Format = "dd/MM/yyyy";
                    raporColumnn.HeaderText = "SKT";
                }
                else if (i == 2)
                {
                    raporColumnn.Width = 50;
                    raporColumnn.HeaderText = "MKT";
                }
                else
                {
                    raporColumnn.Width = 0;
                }


                raporColumnn.MappingName = dc.ColumnName;
                ts1.GridColumnStyles.Add(raporColumnn);

                i++;
            }

            dataGrid1.TableStyles.Add(ts1);
        }

        private void btnAdresAra_Click(object sender, EventArgs e)
        {
            VeriGetir(txtLotNumarasi.Text);
        }
        private void btnLotSec_Click(object sender, EventArgs e)
        {
            // Returns early when the grid check fails, so nothing is read from the grid.
            if (!clsTools.GridKontrol(dataGrid1))
                return;
            // Reads column 2 as the quantity, the column styled as MKT above; a lot with zero
            // quantity is refused with a warning.
            if (clsTools.Veri_Getir_Double(dataGrid1, 2) > 0)
            {
                LotNo = clsTools.Veri_Getir(dataGrid1, 0);
                Skt = clsTools.Veri_Getir_DateTime(dataGrid1, 1);
                LotMiktar = clsTools.Veri_Getir_Double(dataGrid1, 2);
                Close();
            }
            else
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "SEÇİLEN LOTUN MİKTARI BİTMİŞTİR.").ShowDialog();
        }
        private void btnKapat_Click(object sender, EventArgs e)
        {
            // Closing only after a Yes answer leaves the output properties unset.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO,
                    "İŞLEM İPTAL EDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes)
                Close();
        }
        /// <summary>
        /// Every way of closing, whether selection, cancel or reader failure, releases the scanner
        /// here.
        /// </summary>
        private void frmAdresSeriLotu_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        #endregion
    }
}
