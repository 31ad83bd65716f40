/*
 * Lets the operator scan a shelf barcode, shows where that shelf sits in the warehouse hierarchy,
 * then collects product lines for that shelf and writes them back into the caller's product list.
 * A barcode arrives through the constructor, the text box Enter key, or one of three scanner back
 * ends chosen by clsTools.BarkodOkuyucu. On a successful read, each scanner handler detaches the
 * scanner, routes the data by the rafOnayla flag to RafGetir (shelf lookup) or UrunGetir (product
 * entry), and then reattaches. RafGetir sets bolumID; the confirm button then copies that shelf's
 * existing rows from gelenListe into Satirlar and flips the flag, so later scans add products.
 * Save rebuilds the shelf's address entries in gelenListe from Satirlar and recomputes totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.OrtakClasslar;

namespace EVSAZO.DepoFisleri
{
    /// <summary>
    /// Results leave the form through two public properties: the gelenListe list, which it edits in
    /// place, and the Onaylanmadi flag.
    /// </summary>
    public class frmAdresBilgisi : Form
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblKat;
        private System.Windows.Forms.Label lblKapi;
        private System.Windows.Forms.Label lblCadde;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblAlan;
        private System.Windows.Forms.Label lblBolum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRafOnayla;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtRaf;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MainMenu mainMenu2;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.MenuItem btnKaydet;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.MainMenu mainMenu1;

        /// <summary>
        /// Releases the designer components only when called from Dispose() rather than from a
        /// finalizer, then lets the base form release its own resources.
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
        /// Builds two tabs. The first holds the shelf barcode box, the five hierarchy value labels
        /// and the confirm button; the second holds the row grid under two caption labels. Only
        /// mainMenu1, whose KAYDET and KAPAT items have click handlers, is set as the form's menu.
        /// ControlBox is off, so the form has no close box and is left through those items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdresBilgisi));
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblKat = new System.Windows.Forms.Label();
            this.lblKapi = new System.Windows.Forms.Label();
            this.lblCadde = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAlan = new System.Windows.Forms.Label();
            this.lblBolum = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRafOnayla = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRaf = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu2 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(57, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(12, 20);
            this.label13.Text = ":";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(57, 142);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(12, 20);
            this.label14.Text = ":";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(57, 122);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(12, 20);
            this.label15.Text = ":";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(57, 102);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(12, 20);
            this.label16.Text = ":";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(57, 82);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(12, 20);
            this.label17.Text = ":";
            // 
            // lblKat
            // 
            this.lblKat.Location = new System.Drawing.Point(75, 142);
            this.lblKat.Name = "lblKat";
            this.lblKat.Size = new System.Drawing.Size(148, 20);
            this.lblKat.Text = "-------------";
            // 
            // lblKapi
            // 
            this.lblKapi.Location = new System.Drawing.Point(75, 122);
            this.lblKapi.Name = "lblKapi";
            this.lblKapi.Size = new System.Drawing.Size(148, 20);
            this.lblKapi.Text = "-------------";
            // 
            // lblCadde
            // 
            this.lblCadde.Location = new System.Drawing.Point(75, 102);
            this.lblCadde.Name = "lblCadde";
            this.lblCadde.Size = new System.Drawing.Size(148, 20);
            this.lblCadde.Text = "-------------";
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
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "ADRES BİLGİSİ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.lblKat);
            this.panel1.Controls.Add(this.lblKapi);
            this.panel1.Controls.Add(this.lblCadde);
            this.panel1.Controls.Add(this.lblAlan);
            this.panel1.Controls.Add(this.lblBolum);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnRafOnayla);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtRaf);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 245);
            // 
            // lblAlan
            // 
            this.lblAlan.Location = new System.Drawing.Point(75, 82);
            this.lblAlan.Name = "lblAlan";
            this.lblAlan.Size = new System.Drawing.Size(148, 20);
            this.lblAlan.Text = "-------------";
            // 
            // lblBolum
            // 
            this.lblBolum.Location = new System.Drawing.Point(75, 162);
            this.lblBolum.Name = "lblBolum";
            this.lblBolum.Size = new System.Drawing.Size(148, 20);
            this.lblBolum.Text = "-------------";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 162);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 20);
            this.label11.Text = "BÖLÜM";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 20);
            this.label6.Text = "KAT";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 20);
            this.label4.Text = "KAPI";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 20);
            this.label3.Text = "CADDE";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 20);
            this.label2.Text = "ALAN";
            // 
            // btnRafOnayla
            // 
            this.btnRafOnayla.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRafOnayla.Location = new System.Drawing.Point(0, 216);
            this.btnRafOnayla.Name = "btnRafOnayla";
            this.btnRafOnayla.Size = new System.Drawing.Size(240, 29);
            this.btnRafOnayla.TabIndex = 9;
            this.btnRafOnayla.Text = "RAFI ONAYLA";
            this.btnRafOnayla.Click += new System.EventHandler(this.btnRafOnayla_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(16, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(199, 27);
            this.label5.Text = "RAF BARKODU";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtRaf
            // 
            this.txtRaf.BackColor = System.Drawing.Color.Gold;
            this.txtRaf.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtRaf.Location = new System.Drawing.Point(18, 34);
            this.txtRaf.Name = "txtRaf";
            this.txtRaf.Size = new System.Drawing.Size(205, 32);
            this.txtRaf.TabIndex = 3;
            this.txtRaf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRaf_KeyDown);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Teal;
            this.panel2.Controls.Add(this.dataGrid1);
            this.panel2.Controls.Add(this.lblBilgi);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 245);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Yellow;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 39);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 206);
            this.dataGrid1.TabIndex = 4;
            // 
            // lblBilgi
            // 
            this.lblBilgi.BackColor = System.Drawing.Color.Lime;
            this.lblBilgi.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBilgi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBilgi.ForeColor = System.Drawing.Color.Maroon;
            this.lblBilgi.Location = new System.Drawing.Point(0, 22);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(240, 17);
            this.lblBilgi.Text = "ÜRÜN BARKODU OKUTUNUZ";
            this.lblBilgi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Lime;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 22);
            this.label1.Text = "SATIRLAR";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            // 
            // mainMenu2
            // 
            this.mainMenu2.MenuItems.Add(this.menuItem1);
            this.mainMenu2.MenuItems.Add(this.menuItem2);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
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
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // frmAdresBilgisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresBilgisi";
            this.Text = "ADRES BİLGİSİ";
            this.Load += new System.EventHandler(this.frmAdresBilgisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresBilgisi_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region[CLASS FUNCTIONS]

        /// <summary>
        /// Mode switch for incoming scans. It is false while a shelf is being identified and is set
        /// true by the confirm button, so later scans go to product entry. Save also requires it.
        /// </summary>
        public bool rafOnayla;
        /// <summary>
        /// Intermec reader, handed back by clsIntermec.barkodAyarlayici through an out parameter
        /// each time the scanner is attached.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder; a fresh instance is created on every attach.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Working rows for the confirmed shelf. This is a separate list, so clearing an address's
        /// Satirlar on save does not empty it, but the row objects it holds are the same references
        /// stored in gelenListe.
        /// </summary>
        private List<clsSatirlar> Satirlar = new List<clsSatirlar>();

        /// <summary>
        /// Attaches the scanner before the optional first lookup. An empty string skips the lookup
        /// and leaves bolumID at 0; null is not equal to "", so it still reaches RafGetir, which
        /// treats it as empty.
        /// </summary>
        public frmAdresBilgisi(string barkod)
        {
            InitializeComponent();
            this.BarkodReferanslari();
            barkodg = barkod;
            if (barkodg != "")
            {
                RafGetir(barkodg);
            }
        }

        #region[ilti]
      

        public string barkodg { get; set; }

        /// <summary>
        /// Caller's product list, edited in place: the confirm button reads the shelf's rows from
        /// it and save rewrites them. It is iterated without a null check, so it must be assigned
        /// before either button is used.
        /// </summary>
        public List<clsOkunanUrun> gelenListe { get; set; }

        /// <summary>
        /// Set true only when the operator confirms cancelling through KAPAT; saving leaves it as
        /// it was.
        /// </summary>
        public bool Onaylanmadi { get; set; }

        #endregion[ILTI]

        #region METOTLAR

        /// <summary>
        /// Honeywell result handler. On success the decoder is released before the lookup and a new
        /// one is attached afterwards, so no further decode is handled while the lookup and any
        /// dialog it opens are running.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Success)
                {
                    this.BarkodKapatici();
                    if (!rafOnayla)
                    {
                        RafGetir(e.Message);
                    }
                    else
                    {
                        UrunGetir(e.Message);
                    }
                    this.BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        // A no-barcode result plays the error sound and reports a timeout.
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.NoBarcodeDetected:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        // A not-enabled result is ignored with no sound or message.
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScannerWasNotEnabledWithStartScan:
                            break;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    // Neither success nor a decode error: the general exception's message is
                    // reported instead.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "OKUTMA HATASI");
            }
        }

        /// <summary>
        /// Intermec read handler. Carriage returns become spaces and the ends are trimmed, so
        /// "ABC\r" arrives as "ABC". Routing and re-attaching follow the same pattern as the
        /// Honeywell handler.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            String data = bre.strDataBuffer.Replace('\r', ' ').Trim();
            if (!rafOnayla)
            {
                RafGetir(data);
            }
            else
            {
                UrunGetir(data);
            }
            this.BarkodReferanslari();
        }

        /// <summary>
        /// True between a successful InitReader and TermReader. It prevents initialising twice and
        /// prevents tearing down a reader that was never started.
        /// </summary>
        bool isReaderInitiated;
        /// <summary>
        /// Motorola scanner wrapper, kept for the form's lifetime and re-initialised after each
        /// successful scan.
        /// </summary>
        private API myScanSampleAPI = new API();
        /// <summary>
        /// Kept in a field so the same handler can be re-invoked on the UI thread and attached to
        /// the reader.
        /// </summary>
        private EventHandler myReadNotifyHandler;

        void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // Switch to the UI thread if required
            if (this.InvokeRequired == true)
            {
                // Re-enters this method on the UI thread with the same arguments and stops, so the
                // rest of the method only runs where controls can be touched.
                Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            Symbol.Barcode.ReaderData myData = myScanSampleAPI.Reader.GetNextReaderData();

            if (myData.Result != Symbol.Results.SUCCESS)
            {
                if (myData.Result == Symbol.Results.E_SCANNER_NOT_ENABLED)
                {
                    // Restart the read so the next trigger press is received
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    return;
                }
                else
                {
                    // Any other failed result is shown with its result code. FAILURE additionally
                    // closes the form; other codes return without restarting the read.
                    string ErrMessage = "Read Failed\nResult = " + myData.Result.ToString();
                    MessageBox.Show(ErrMessage, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (myData.Result == Symbol.Results.FAILURE)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        this.Close();
                        return;
                    }
                    return;
                }
            }

            // Success path: BarkodKapatici terminates the reader, BarkodReferanslari
            // re-initialises and starts it, and reading is started once more before returning.
            if (true)
            {
                String data = myData.Text;
                BarkodKapatici();
                if (!rafOnayla)
                {
                    RafGetir(data);
                }
                else
                {
                    UrunGetir(data);
                }
                this.BarkodReferanslari();
                myScanSampleAPI.StartRead(false);
            }
        }

        /// <summary>
        /// Attaches the scanner that matches clsTools.BarkodOkuyucu and subscribes this form's
        /// handler. Any other terminal type attaches nothing, leaving only the text box for input.
        /// BarkodKapatici undoes it; both successful scans and form closing call that.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(this.Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out this.bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // InitReader runs only when no reader is live, so a repeat call just restarts
                // reading and re-attaches the notification handler.
                if (!isReaderInitiated)
                {
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }
                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        /// <summary>
        /// Undoes BarkodReferanslari for the current terminal type. Unsubscribing with a newly
        /// created delegate works because C# delegate removal matches on target and method, not on
        /// the delegate instance.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(this.Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                OrtakClasslar.clsIntermec.Instance.barkodKapatici(this.bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // Only a live reader is torn down, and the flag is cleared first, so a second call
                // does nothing.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        private void frmAdresBilgisi_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Requires a shelf already found by RafGetir (bolumID &gt; 0). Rebuilds Satirlar from
        /// scratch with the rows stored on every address in gelenListe whose AdresID equals
        /// bolumID, so rows already recorded for this shelf reappear. For example, two products
        /// each holding one row at that shelf give two grid rows. It then switches scans to product
        /// mode and shows the rows tab.
        /// </summary>
        private void btnRafOnayla_Click(object sender, EventArgs e)
        {
            if (bolumID > 0)
            {
                rafOnayla = true;
                Satirlar.Clear();
                foreach (clsOkunanUrun item in gelenListe)
                {
                    foreach (clsAdresler adres in item.Adresler.Where(x => x.AdresID == bolumID).ToList())
                    {
                        Satirlar.AddRange(adres.Satirlar);
                    }
                }
                EkranTasarimi();
                this.lblBilgi.Visible = true;
                this.tabControl1.SelectedIndex = 1;
            }
            else
            {
                MessageBox.Show("Raf Barkodunun Doğruluğundan Emin Olunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Id of the shelf found by RafGetir. It is 0 until a lookup returns a row and is not reset
        /// when a later lookup finds nothing.
        /// </summary>
        public int bolumID { get; set; }

        /// <summary>
        /// Looks up the scanned shelf in the user's warehouse and fills the hierarchy labels.
        /// </summary>
        private void RafGetir(string p)
        {
            // The text box shows whatever was scanned, even when no shelf matches.
            this.txtRaf.Text = p;

            #region SQL
            // Single quotes are doubled so the barcode stays inside one SQL string literal; null
            // becomes empty.
            string rafBarkodu = (p ?? "").Replace("'", "''");
            // Left joins climb from BOLUMLER through KATLAR, KAPILAR and CADDELER to ALANLAR.
            // Because the AMBAR_ID filter sits on the joined ALANLAR row, a shelf with no linked
            // area is not returned. Columns are read back by position 0 to 5, so the select order
            // matters.
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT BL.ID, AL.ACIKLAMASI , CD.ACIKLAMASI , KP.ACIKLAMASI , KT.ACIKLAMASI , BL.ACIKLAMASI AS ADRES FROM LANRERO_BOLUMLER AS BL LEFT OUTER JOIN LANRERO_KATLAR AS KT ON BL.KAT_ID = KT.ID LEFT OUTER JOIN LANRERO_KAPILAR AS KP ON KT.KAPI_ID = KP.ID LEFT OUTER JOIN LANRERO_CADDELER AS CD ON KP.CADDE_ID = CD.ID LEFT OUTER JOIN LANRERO_ALANLAR AS AL ON CD.ALAN_ID = AL.ID WHERE BARKOD = '{0}' AND AL.AMBAR_ID = {1}", rafBarkodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, new KomutArgumanlari_[0]);
            if (dt.Rows.Count == 0)
            {
                // bolumID and the labels are left as they were.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Raf barkodu bulunamadı").ShowDialog();
            }
            else
            {
                // If several rows match, each one overwrites the fields and the last one wins.
                foreach (DataRow item in dt.Rows)
                {
                    
                    bolumID = clsExtension._ToIntegerR(item[0]);
                    lblAlan.Text = clsExtension._ToString(item[1]);
                    lblCadde.Text = clsExtension._ToString(item[2]);
                    lblKapi.Text = clsExtension._ToString(item[3]);
                    lblKat.Text = clsExtension._ToString(item[4]);
                    lblBolum.Text = clsExtension._ToString(item[5]);
                }
                // Refreshes the grid from Satirlar, which a shelf lookup itself does not change.
                EkranTasarimi();
            }
            #endregion[SQL]
        }

        /// <summary>
        /// Resolves a product barcode through clsKabulIslemler.urunGetir and records a quantity for
        /// it in Satirlar, matched by unit id (Birim_Id). Serial/lot products go through the lot
        /// picker; all others go through a quantity dialog.
        /// </summary>
        private void UrunGetir(string barkod)
        {
            // Hides the scan prompt after the first product scan.
            if (lblBilgi.Visible)
            {
                lblBilgi.Visible = false;
            }
            clsBarkodOku sonuc = EVSAZO.KontrolluIslemler.KABUL.clsKabulIslemler.Instance.urunGetir(barkod);

            if (sonuc != null)
            {


                if (sonuc.SERILOT)
                {

                    // The picker is pre-filled with the lots already held by every row of this
                    // unit, so scanning the same product again shows the earlier choices for
                    // editing.
                    EVSAZO.OrtakSayfalar.frmSeriLotSecimi frm = new EVSAZO.OrtakSayfalar.frmSeriLotSecimi();
                    foreach (clsSatirlar item in Satirlar.Where(x => x.Birim_Id == sonuc.BIRIMID).ToList())
                    {
                        foreach (clsSeriLotlar isLot in item.SeriLotlar)
                        {
                            if (frm.liste == null)
                            {
                                frm.liste = new List<clsSeriLot>();
                            }
                            frm.liste.Add(new clsSeriLot()
                            {
                                Aciklama = isLot.Aciklama,
                                Birim = isLot.Birim,
                                BirimID = isLot.BirimID,
                                Durum = isLot.Durum,
                                LotNo = isLot.LotNo,
                                Miktar = isLot.Miktar,
                                YuklenecekMiktar = isLot.YuklenecekMiktar,
                                SKT = isLot.SKT
                            });
                        }
                    }

                    frm.Birim = sonuc.BIRIM;
                    frm.BirimID = sonuc.BIRIMID;
                    frm.ShowDialog();

                    // A non-null list after the dialog is taken as the new lot set for the unit.
                    if (frm.liste != null)
                    {
                        // A unit not yet in Satirlar gets a new row with requested quantity 0.
                        if (Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList().Count == 0)
                        {
                            Satirlar.Add(new clsSatirlar()
                            {
                                Aciklamasi = sonuc.ACIKLAMASI,
                                BaslikID = 0,
                                Birim = sonuc.BIRIM,
                                Birim_Id = sonuc.BIRIMID,
                                Item_ID = sonuc.ITEMID,
                                ID = 0,
                                IstenilenMiktar = 0,
                                Kodu = sonuc.KODU,
                                Serilot = true,
                                YuklenenMiktar = 0,
                                SecilenSatir = 0,
                                SeriLotlar = new List<clsSeriLotlar>()
                            });
                        }
                        else
                        {
                            Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList()[0].SeriLotlar.Clear();
                        }

                        // Lots are replaced rather than merged, and the loaded quantity is rebuilt
                        // as their sum: lots of 5 and 3 give YuklenenMiktar 8. Only the first row
                        // with this unit is updated.
                        Satirlar.Where(x => x.Birim_Id == sonuc.BIRIMID).ToList()[0].YuklenenMiktar = 0;
                        foreach (clsSeriLot isLot in frm.liste)
                        {
                            Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList()[0].SeriLotlar.Add(new clsSeriLotlar()
                            {
                                Aciklama = isLot.Aciklama,
                                Birim = isLot.Birim,
                                BirimID = isLot.BirimID,
                                FisNo = isLot.FisNo,
                                Gui = isLot.Gui,
                                ID = isLot.ID,
                                Miktar = isLot.Miktar,
                                LotNo = isLot.LotNo,
                                SKT = isLot.SKT,
                                YuklenecekMiktar = isLot.Miktar
                            });
                            Satirlar.Where(x => x.Birim_Id == sonuc.BIRIMID).ToList()[0].YuklenenMiktar += isLot.Miktar;
                        }

                    }
                }
                else
                {
                    // Non-lot product: the quantity dialog starts from a line built from the
                    // lookup result.
                    EVSAZO.AdresBilgisi.frmOkutulanUrun frm = new EVSAZO.AdresBilgisi.frmOkutulanUrun();
                    frm.IstenenMiktar = 0;
                    frm.satir = new _DepoSayim.clsSatirlar()
                    {
                        Aciklamasi = sonuc.ACIKLAMASI,
                        BirimID = sonuc.BIRIMID,
                        Birim = sonuc.BIRIM,
                        Carpan1 = sonuc.CARPAN1,
                        Carpan2 = sonuc.CARPAN2,
                        ID = sonuc.ITEMID,
                        Kategori = sonuc.KATEGORI,
                        Kodu = sonuc.KODU,
                        SeriLot = sonuc.SERILOT,
                        SeriLotSatirlari = new List<_DepoSayim.LotSayim>(),
                        AnaBirim = ""
                    };
                    frm.OkutulanBarkod = barkod;
                    frm.ShowDialog();
                    // A zero quantity leaves Satirlar untouched.
                    if (frm.satir.Miktar != 0)
                    {
                        if (Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList().Count == 0)
                        {
                            // New unit: the requested and loaded quantities both take the entered
                            // value.
                            Satirlar.Add(new clsSatirlar()
                            {
                                Aciklamasi = sonuc.ACIKLAMASI,
                                BaslikID = 0,
                                Birim = sonuc.BIRIM,
                                Birim_Id = sonuc.BIRIMID,
                                Item_ID = sonuc.ITEMID,
                                ID = 0,
                                IstenilenMiktar = frm.satir.Miktar,
                                Kodu = sonuc.KODU,
                                Serilot = false,
                                YuklenenMiktar = frm.satir.Miktar,
                                SecilenSatir = 0,
                                SeriLotlar = new List<clsSeriLotlar>()
                            });
                        }
                        else
                        {
                            // Existing unit: the entered value replaces both quantities rather
                            // than adding to them, so entering 4 and then 6 for the same product
                            // leaves 6.
                            Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList()[0].YuklenenMiktar = Satirlar.Where(X => X.Birim_Id == sonuc.BIRIMID).ToList()[0].IstenilenMiktar = frm.satir.Miktar;
                        }

                    }
                }
            }
            else
            {
                // Unknown product: the method returns before the grid refresh.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                return;
            }
            EkranTasarimi();
        }

        /// <summary>
        /// Rebinds the grid to a fresh table built from Satirlar and styles it by column position.
        /// Only positions 3, 4, 6 and 7 get headers and widths; every other column gets width 0 and
        /// is hidden. If the table's column order changes, the headers land on other fields.
        /// </summary>
        void EkranTasarimi()
        {
            DataTable dt = clsTools.ToDataTable(Satirlar);
            this.dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle TableStyle = new DataGridTableStyle();
            // The style is applied only when MappingName equals the bound table's name.
            TableStyle.MappingName = dt.TableName;
            int sayac = 0;
            DataGridTextBoxColumn column;
            foreach (DataColumn col in dt.Columns)
            {
                column = new DataGridTextBoxColumn();
                if (sayac == 3)
                {
                    column.Width = 50;
                    column.HeaderText = "KODU";
                }
                else if (sayac == 4)
                {
                    column.Width = 110;
                    column.HeaderText = "AÇIKLAMASI";
                }
                else if (sayac == 6)
                {
                    column.HeaderText = "YM";
                    column.Width = 60;
                }
                else if (sayac == 7)
                {
                    column.HeaderText = "BİRİM";
                    column.Width = 50;
                }
                else
                {
                    column.Width = 0;
                }
                column.MappingName = col.ColumnName;
                TableStyle.GridColumnStyles.Add(column);
                sayac++;
            }
            dataGrid1.TableStyles.Add(TableStyle);
        }

        /// <summary>
        /// Writes Satirlar back into gelenListe for the confirmed shelf and then closes the form.
        /// It needs a shelf that was both found and confirmed.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            if (bolumID > 0 && rafOnayla)
            {
                // First empties this shelf's row list on every product, so a row no longer in
                // Satirlar is not left behind. Satirlar keeps its own references and is
                // unaffected.
                foreach (clsOkunanUrun urun in gelenListe)
                {
                    foreach (clsAdresler adres in urun.Adresler.Where(x => x.AdresID == bolumID).ToList())
                    {
                        adres.Satirlar.Clear();
                    }
                }
            }
            else
            {
                MessageBox.Show("Raf Barkodunun Doğruluğundan Emin Olunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            foreach (clsSatirlar item in Satirlar)
            {
                // A unit not yet in gelenListe gets a new product entry. Its multipliers and
                // category are read from the firm's material tables and stay 0 and empty if no row
                // matches.
                if (gelenListe.Where(x => x.BirimID == item.Birim_Id).ToList().Count == 0)
                {
                    int carpan1 = 0;
                    int carpan2 = 0;
                    string kategori = "";
                    // The firm code is inserted into the table names, so the query reads the
                    // current firm's tables; the unit id filter is on MALZEME_BIRIMI.
                    DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT CARPAN1, CARPAN2, KT.ACIKLAMA FROM LANRERO_{0}_MALZEME AS MZ LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MB.ITEM_ID = MZ.ID WHERE MB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, item.Birim_Id), CommandType.Text, new KomutArgumanlari_[0]);
                    foreach (DataRow row in dt.Rows)
                    {
                        carpan1 = clsExtension._ToIntegerR(row[0]);
                        carpan2 = clsExtension._ToIntegerR(row[1]);
                        kategori = clsExtension._ToString(row[2]);
                    }
                    gelenListe.Add(new clsOkunanUrun()
                    {
                        AciklamaEk = "",
                        BirimID = item.Birim_Id,
                        Aciklamasi = item.Aciklamasi,
                        Adresler = new List<clsAdresler>(),
                        Birim = item.Birim,
                        Carpan1 = carpan1,
                        Carpan2 = carpan2,
                        IM = 0,
                        ItemID = item.Item_ID,
                        Kategori = kategori,
                        Kodu = item.Kodu,
                        KritikStok = false,
                        Satirlar = new List<clsSatirlar>(),
                        SeriLot = item.Serilot,
                        SiparisBaslikID = 0,
                        SiparisSatirID = 0,
                        SipNo = ""
                    });
                }

                // Every product with this unit gets the shelf address if it is missing, then the
                // row is added to it. Both address texts are joined from the five labels, such as
                // A/B/C/D/E.
                foreach (clsOkunanUrun urun in gelenListe.Where(x => x.BirimID == item.Birim_Id).ToList())
                {
                    if (urun.Adresler.Where(x => x.AdresID == bolumID).ToList().Count == 0)
                    {
                        string adresMetni = lblAlan.Text + "/" + lblCadde.Text + "/" + lblKapi.Text + "/" + lblKat.Text + "/" + lblBolum.Text;
                        urun.Adresler.Add(new clsAdresler()
                        {
                            AdresID = bolumID,
                            AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                            BirimId = urun.BirimID,
                            gc = false,
                            KisaAdres = adresMetni,
                            UzunAdres = adresMetni,
                            UrunID = item.Item_ID,
                            Satirlar = new List<clsSatirlar>()
                        });
                    }
                    else
                    {
                        urun.Adresler.Where(x => x.AdresID == bolumID).ToList()[0].Satirlar.Clear();
                    }
                    urun.Adresler.Where(x => x.AdresID == bolumID).ToList()[0].Satirlar.Add(item);
                }
            }

            // Totals are recomputed for every product, not only changed ones. YM is the sum of
            // Miktar over all of the product's addresses, and IM is set equal to it.
            foreach (clsOkunanUrun urun in gelenListe)
            {
                urun.YM = urun.Adresler.Sum(x => x.Miktar);
                urun.IM = urun.YM;
            }
            this.Close();
        }

        /// <summary>
        /// Enter in the text box runs the same lookup as a shelf scan, whatever the rafOnayla mode.
        /// </summary>
        private void txtRaf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                RafGetir(txtRaf.Text);
            }
        }

        /// <summary>
        /// Cancel asks for confirmation and, on Yes, flags Onaylanmadi and closes without running
        /// the save. Row objects copied from gelenListe may already carry lot edits made by
        /// UrunGetir, since Satirlar holds the same references.
        /// </summary>
        private void btnKapat_Click(object sender, EventArgs e)
        {
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşleminiz İptal Edilecektir.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
            {
                Onaylanmadi = true;
                this.Close();
            }
        }

        /// <summary>
        /// Releases the scanner on every way the form closes, including save, cancel and the
        /// FAILURE read result.
        /// </summary>
        private void frmAdresBilgisi_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Runs the save path; btnKaydet_Click does not use its arguments.
        /// </summary>
        private void btnrafKapat1_Click(object sender, EventArgs e)
        {
            btnKaydet_Click(null, null);
        }

        #endregion

        #endregion [Class Functions]
    }
}
