/*
 * Lists the shelf addresses that hold net stock of one item (Kayit) in the user's current
 * warehouse, and lets the user pick one. The chosen address and quantity are exposed through
 * public properties after the form closes. VeriGetir runs an aggregated SQL query, optionally
 * narrowed by a scanned or typed barcode, rescales quantities, drops non-positive rows and binds
 * the grid. Every scan handler follows the same order: detach the scanner with BarkodKapatici, run
 * VeriGetir, then reattach with BarkodReferanslari. Kayit must be set before the form loads,
 * because Load reads it for the header and the first query.
 */
#region EVENTS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using EVSAZO.OrtakClasslar;
using Intermec.DataCollection;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using Symbol.Barcode;
using Symbol;
#endregion

namespace EVSAZO.DepoFisleri.DepoCikis
{
    public class frmUrununAdresSatirlari : Form
    {
        Intermec.DataCollection.BarcodeReader bcr;
        HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Only the Motorola_9200 path uses this wrapper.
        /// </summary>
        API myScanSampleAPI = new API();
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// Stops InitReader from running again while the reader is live, and lets BarkodKapatici
        /// skip teardown when InitReader never succeeded.
        /// </summary>
        private bool isReaderInitiated;
        public frmUrununAdresSatirlari()
        {
            InitializeComponent();
            // The scanner is attached as soon as the form is built, so a scan can arrive before
            // Load has filled the grid.
            BarkodReferanslari();
        }

        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.SUCCESS)
                {
                    // The component is detached before the query and a fresh one is attached
                    // afterwards, so no further decode event fires while VeriGetir is running.
                    BarkodKapatici();
                    VeriGetir(e.Message);
                    BarkodReferanslari();
                }
                else
                {
                    if (e.DecodeException != null)
                    {
                        switch (e.DecodeException.ResultCode)
                        {
                            case ResultCodes.TIMEOUT:
                                Barkod.Play(SoundTypes.ERROR);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            // An UNDEFINED result is ignored, with no sound and no message.
                            case ResultCodes.UNDEFINED:
                                return;
                            default:
                                Barkod.Play(SoundTypes.ERROR);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                        }
                    }
                    else
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                    }
                }

            }
            catch (Exception Hata)
            {
                // Any exception raised while handling a scan is shown here instead of escaping the
                // event handler.
                MessageBox.Show(Hata.Message, "OKUTMA HATASI");
            }
        }

        private void frmUrununAdresSatirlari_Load(object sender, EventArgs e)
        {
            // The designer text ": {0}\r\n: {1}\r\n: {2}" is filled with code, description and
            // unit. The placeholders are gone after one call, so formatting again would change
            // nothing.
            lblBilgi.Text = string.Format(lblBilgi.Text, Kayit.KODU, Kayit.ACIKLAMASI, Kayit.BIRIM);
            // An empty string adds no barcode condition, so every address holding the item is
            // listed.
            VeriGetir("");
        }

        #region METOTLAR
        /// <summary>
        /// The grid styling and btnRafSec address the columns by position 0–3, which expects these
        /// four properties in this order.
        /// </summary>
        class clsAdres
        {
            public int AdresID { get; set; }
            public string AdresKisa { get; set; }
            public string AdresUzun { get; set; }
            public double Miktar { get; set; }
        }

        void VeriGetir(string p)
        {
            List<clsAdres> Liste = new List<clsAdres>();
            // Each row adds its quantity when g_c is 0 and subtracts it otherwise, after scaling
            // by CARPAN_2/CARPAN_1. For example, an entry of 10 and an exit of 4 with both
            // multipliers at 1 give 6. Rows are grouped per address and ordered by address code.
            // Single quotes in the barcode are doubled before it is placed in the string.
            string SQL = string.Format(@"SELECT SS.ADRESID, AD.KODU, AD.AÇIKLAMASI, sum(CASE SS.g_c WHEN 0 THEN MIKTAR * (SS.CARPAN_2 / SS.CARPAN_1) ELSE(MIKTAR * (SS.CARPAN_2 / SS.CARPAN_1)) * -1 END) AS [MİKTAR] FROM LANRERO_{0}_ADRES_SATIRLARI AS SS LEFT OUTER JOIN ADRESLER AS AD ON SS.ADRESID = AD.BOLUM_ID where SS.AMBAR_ID = {1} AND SS.ITEM_ID = {2} AND SS.DURUM = 0 {3} group by SS.ADRESID, AD.KODU, AD.AÇIKLAMASI order by 2", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, Kayit.ITEMID, p == "" ? "" : string.Format("AND BARKOD = '{0}'", (p ?? "").Replace("'", "''")));

            // Columns are read by position, so they must stay in the SELECT order: id, code,
            // description, quantity.
            foreach (DataRow Row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, SQL, CommandType.Text).Rows)
            {
                // The summed quantity is divided by the item's own multipliers. For example, a sum
                // of 24 with CARPAN2 12 and CARPAN1 1 gives 2.
                Liste.Add(new clsAdres()
                {
                    AdresID = Row[0]._ToIntegerR(),
                    AdresKisa = Row[1]._ToString(),
                    AdresUzun = Row[2]._ToString(),
                    Miktar = Row[3]._ToDoubleR() / Kayit.CARPAN2 / Kayit.CARPAN1
                });
            }

            // Addresses whose net stock is zero or negative are dropped, so they can't be chosen.
            Liste = Liste.Where(X => X.Miktar > 0).ToList();
            DataTable dt = clsTools.ToDataTable(Liste);
            // When nothing matches, the warning appears and the grid keeps its previous contents.
            // A failed barcode search therefore leaves the earlier list in place.
            if (dt.Rows.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Ürün Adres İlişkisi Kurulamadı.").ShowDialog();
                return;
            }
            dataGrid1.DataSource = dt;
            // The style is rebuilt on each call. Its MappingName must equal the table name, or the
            // grid ignores the style.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = dt.TableName;
            int Index = 0;
            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextBoxColumn txtColumn = new DataGridTextBoxColumn();
                if (Index == 2)
                {
                    txtColumn.Width = 300;
                    txtColumn.HeaderText = "RAF ADRESİ";
                }
                else if (Index == 3)
                {
                    txtColumn.Width = 70;
                    // Builds the numeric format from the user's decimal setting; for example, 2
                    // gives "n2".
                    txtColumn.Format = "n" + clsTools.User.virgulHane;
                    txtColumn.HeaderText = "MİKTAR";
                }
                else
                    txtColumn.Width = 0;
                txtColumn.MappingName = dc.ColumnName;
                ts.GridColumnStyles.Add(txtColumn);
                Index++;
            }
            dataGrid1.TableStyles.Add(ts);
        }
        #endregion

        #region Barkod
        /// <summary>
        /// Attaches a scan handler for the configured terminal type; any other type gets none. The
        /// Honeywell branch creates a new DecodeComponent on every call.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (!isReaderInitiated)
                    isReaderInitiated = myScanSampleAPI.InitReader();
                myScanSampleAPI.StartRead(false);
                // The delegate is kept in a field so myReader_ReadNotify can re-invoke it on the
                // UI thread.
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            // Carriage returns in the Intermec buffer become spaces and are then trimmed off.
            string x = bre.strDataBuffer.Replace('\r', ' ').Trim();
            VeriGetir(x);
            BarkodReferanslari();
        }

        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            // Notifications may arrive off the UI thread. The handler re-posts itself through
            // Invoke because VeriGetir updates the grid.
            if (this.InvokeRequired)
            {
                Invoke(myReadNotifyHandler, new Object[] { Sender, e });
                return;
            }
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
                // The three negative codes only restart reading or do nothing; none of them
                // touches the list.
                switch ((int)myReaderData.Result)
                {
                    case -1610612725:
                        myScanSampleAPI.StopRead();
                        myScanSampleAPI.StartRead(false);
                        break;
                    case -1610612707:
                        break;
                    case -1610612706:
                        myScanSampleAPI.StartRead(false);
                        break;
                    case 0: // SUCCESS
                        string x = myReaderData.Text;
                        // Teardown terminates the reader and clears isReaderInitiated.
                        // BarkodReferanslari then initialises it again and starts a read, and one
                        // more StartRead follows.
                        BarkodKapatici();
                        VeriGetir(x);
                        BarkodReferanslari();
                        myScanSampleAPI.StartRead(false);
                        break;
                    default:
                        String strResult = "Read Failed\nResult = " + myReaderData.Result.ToString();
                        MessageBox.Show(strResult, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        // This result closes the form after a second message; every other failure
                        // only shows the first message.
                        if (myReaderData.Result == Results.FAILURE_DATABASE_MODIFIED)
                        {
                            MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            Close();
                        }
                        break;
                } // switch(myReaderData.Result)
            }
        }

        /// <summary>
        /// Removing a newly constructed delegate works because delegates compare equal by target
        /// and method.
        /// </summary>
        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200 && isReaderInitiated)
            {
                // The flag is cleared first, so a later call (for example from Closing after a
                // scan) skips a second TermReader.
                isReaderInitiated = false;
                myScanSampleAPI.DetachReadNotify();
                myScanSampleAPI.DetachStatusNotify();
                myScanSampleAPI.TermReader();
            }
        }
        #endregion

        /// <summary>
        /// These are set only by btnRafSec_Click, so after a cancel they keep their defaults of 0
        /// or null.
        /// </summary>
        public int AdresID { get; set; }
        public double RafMiktar { get; set; }
        public string AdresBilgisi_Kisa { get; set; }
        public string AdresBilgisi_Uzun { get; set; }
        public KontrolluIslemler.KABUL.clsBarkodOku Kayit { get; set; }

        private void frmUrununAdresSatirlari_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Releases the scanner whenever the form closes, whichever button caused it.
            BarkodKapatici();
        }

        private void btnAdresAra_Click(object sender, EventArgs e)
        {
            // A typed barcode takes the same query path as a scanned one.
            VeriGetir(txtAdresBarkodu.Text);
        }

        private void btnRafSec_Click(object sender, EventArgs e)
        {
            if (clsTools.GridKontrol(dataGrid1))
            {
                // Column 3 holds the quantity; a selection is accepted only when it is above zero.
                if (clsTools.Veri_Getir_Double(dataGrid1, 3) > 0)
                {
                    // Hidden columns 0 and 1 supply the id and the short code.
                    AdresID = clsTools.Veri_Getir_Int(dataGrid1, 0)._ToIntegerR();
                    AdresBilgisi_Kisa = clsTools.Veri_Getir(dataGrid1, 1);
                    AdresBilgisi_Uzun = clsTools.Veri_Getir(dataGrid1, 2);
                    RafMiktar = clsTools.Veri_Getir_Double(dataGrid1, 3);
                    Close();
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "SEÇİLEN RAFTA ÜRÜN KALMAMIŞTIR.").ShowDialog();
                    return;
                }
            }
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            // Closing only after the user confirms leaves the result properties unset for the
            // caller.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, "İŞLEM İPTAL EDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                Close();
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnAdresAra;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAdresBarkodu;
        private System.Windows.Forms.MenuItem btnRafSec;
        private System.Windows.Forms.MenuItem btnKapat;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the header label holds the format template used by Load, and the grid
        /// is docked at the bottom beneath the search box.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAdresAra = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAdresBarkodu = new System.Windows.Forms.TextBox();
            this.btnRafSec = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnRafSec);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 46);
            this.label1.Text = "KODU\r\nAÇIKLAMASI\r\nBİRİM";
            // 
            // lblBilgi
            // 
            this.lblBilgi.Location = new System.Drawing.Point(72, 0);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(168, 46);
            this.lblBilgi.Text = ": {0}\r\n: {1}\r\n: {2}";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGrid1.Location = new System.Drawing.Point(0, 98);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 170);
            this.dataGrid1.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label3.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(0, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(240, 13);
            this.label3.Text = "ADRES KAYITLARI";
            // 
            // btnAdresAra
            // 
            this.btnAdresAra.Location = new System.Drawing.Point(198, 62);
            this.btnAdresAra.Name = "btnAdresAra";
            this.btnAdresAra.Size = new System.Drawing.Size(39, 21);
            this.btnAdresAra.TabIndex = 4;
            this.btnAdresAra.Text = "ARA";
            this.btnAdresAra.Click += new System.EventHandler(this.btnAdresAra_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(206, 13);
            this.label4.Text = "ADRES BARKODU";
            // 
            // txtAdresBarkodu
            // 
            this.txtAdresBarkodu.Location = new System.Drawing.Point(3, 62);
            this.txtAdresBarkodu.Name = "txtAdresBarkodu";
            this.txtAdresBarkodu.Size = new System.Drawing.Size(189, 21);
            this.txtAdresBarkodu.TabIndex = 6;
            // 
            // btnRafSec
            // 
            this.btnRafSec.Text = "RAF SEÇ";
            this.btnRafSec.Click += new System.EventHandler(this.btnRafSec_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // frmUrununAdresSatirlari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.txtAdresBarkodu);
            this.Controls.Add(this.btnAdresAra);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.lblBilgi);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmUrununAdresSatirlari";
            this.Text = "ÜRÜNÜN ADRES SATIRLARI";
            this.Load += new System.EventHandler(this.frmUrununAdresSatirlari_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUrununAdresSatirlari_Closing);
            this.ResumeLayout(false);

        }

    }
}
