/*
 * Moves stock of one product from one warehouse address to another on a handheld terminal by
 * writing an outgoing movement at the exit address and a matching incoming movement at the entry
 * address. The user picks an entry address in a dialog, then scans a product or lot barcode, the
 * exit address, a lot if needed, and finally a quantity. UrunGetir sends each scan from the
 * Honeywell, Intermec or Motorola reader to the handler for the current step. Which step is
 * current is shown by which of the panels panelCikis, panelLot and panelMiktar are hidden. The
 * fields resultU, CikisAdresId, MaxCikisMiktar and lotBilgileri carry data from step to step until
 * DByeKaydet saves it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using Symbol.Barcode;
using EVSAZO.DigerFisler.BasitFisler;
using EVSAZO.OrtakClasslar;
using EVSAZO.YeniAdresleme;
using HSM.Embedded.Hardware;

namespace EVSAZO.AdreslerarasiSevkiyat
{
    public class frmAdreslerarasiTransfer : Form
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel pnlUrunBarkod;
        private System.Windows.Forms.Label btnBarkod;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.Panel pnlLotBarkod;
        private System.Windows.Forms.Label btnLotBarkod;
        private System.Windows.Forms.TextBox txtLotBarkod;
        private System.Windows.Forms.Panel pnlCikisAdres;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCikilanAdres;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelMiktar;
        private System.Windows.Forms.Panel panelLot;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.Panel panelCikis;
        private System.Windows.Forms.Label lblUrun;
        private System.Windows.Forms.Label lblCikilanAdres;
        private System.Windows.Forms.Label lblGirisAdres;
        private System.Windows.Forms.Panel btnMiktar;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnAdresiTemizle;
        private System.Windows.Forms.Label lblIslemBilgisi;
        /// <summary>
        /// Intermec reader; barkodAyarlayici replaces this instance on every attach, so its
        /// BarcodeRead handler has to be added again each time.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder; BarkodReferanslari creates a new one on every attach.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Kept in a field so the same delegate is attached to the Motorola reader and passed to
        /// Invoke to re-enter myReader_ReadNotify on the UI thread.
        /// </summary>
        private System.EventHandler myReadNotifyHandler;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panels panelCikis, panelLot and panelMiktar have no children and take the same areas
        /// as the exit address, lot and quantity inputs; the transfer handlers switch their Visible
        /// flags to mark the current step. Each coloured ARA panel and its inner label share one
        /// Click handler, so a tap anywhere on the coloured area starts the lookup.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.panelCikis = new System.Windows.Forms.Panel();
            this.panelMiktar = new System.Windows.Forms.Panel();
            this.panelLot = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnMiktar = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCikilanAdres = new System.Windows.Forms.TextBox();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.pnlUrunBarkod = new System.Windows.Forms.Panel();
            this.btnBarkod = new System.Windows.Forms.Label();
            this.txtLotBarkod = new System.Windows.Forms.TextBox();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.pnlLotBarkod = new System.Windows.Forms.Panel();
            this.btnLotBarkod = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlCikisAdres = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblUrun = new System.Windows.Forms.Label();
            this.lblCikilanAdres = new System.Windows.Forms.Label();
            this.lblGirisAdres = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnAdresiTemizle = new System.Windows.Forms.Button();
            this.lblIslemBilgisi = new System.Windows.Forms.Label();
            this.btnMiktar.SuspendLayout();
            this.pnlUrunBarkod.SuspendLayout();
            this.pnlLotBarkod.SuspendLayout();
            this.pnlCikisAdres.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "------";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // panelCikis
            // 
            this.panelCikis.Location = new System.Drawing.Point(3, 126);
            this.panelCikis.Name = "panelCikis";
            this.panelCikis.Size = new System.Drawing.Size(228, 50);
            // 
            // panelMiktar
            // 
            this.panelMiktar.Location = new System.Drawing.Point(149, 182);
            this.panelMiktar.Name = "panelMiktar";
            this.panelMiktar.Size = new System.Drawing.Size(82, 36);
            // 
            // panelLot
            // 
            this.panelLot.Location = new System.Drawing.Point(3, 182);
            this.panelLot.Name = "panelLot";
            this.panelLot.Size = new System.Drawing.Size(143, 36);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(149, 182);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(79, 12);
            this.label8.Text = "Miktar";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(4, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 12);
            this.label4.Text = "LOT BARKODU";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(4, 129);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 13);
            this.label5.Text = "ÇIKILAN ADRES BARKODU";
            // 
            // btnMiktar
            // 
            this.btnMiktar.BackColor = System.Drawing.Color.Orange;
            this.btnMiktar.Controls.Add(this.label7);
            this.btnMiktar.Location = new System.Drawing.Point(189, 196);
            this.btnMiktar.Name = "btnMiktar";
            this.btnMiktar.Size = new System.Drawing.Size(39, 21);
            this.btnMiktar.Click += new System.EventHandler(this.btnMiktar_Click);
            this.label7.Click += new System.EventHandler(this.btnMiktar_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(0, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 20);
            this.label7.Text = "ARA";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtCikilanAdres
            // 
            this.txtCikilanAdres.Location = new System.Drawing.Point(4, 145);
            this.txtCikilanAdres.Name = "txtCikilanAdres";
            this.txtCikilanAdres.Size = new System.Drawing.Size(187, 21);
            this.txtCikilanAdres.TabIndex = 8;
            this.txtCikilanAdres.Tag = "LOT BARKODU";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Location = new System.Drawing.Point(149, 196);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(38, 21);
            this.txtMiktar.TabIndex = 23;
            this.txtMiktar.Tag = "LOT BARKODU";
            this.txtMiktar.Text = "99999";
            // 
            // pnlUrunBarkod
            // 
            this.pnlUrunBarkod.BackColor = System.Drawing.Color.Orange;
            this.pnlUrunBarkod.Controls.Add(this.btnBarkod);
            this.pnlUrunBarkod.Location = new System.Drawing.Point(192, 77);
            this.pnlUrunBarkod.Name = "pnlUrunBarkod";
            this.pnlUrunBarkod.Size = new System.Drawing.Size(39, 21);
            this.pnlUrunBarkod.Click += new System.EventHandler(this.btnUrunBarkod_click);
            this.btnBarkod.Click += new System.EventHandler(this.btnUrunBarkod_click);
            // 
            // btnBarkod
            // 
            this.btnBarkod.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnBarkod.Location = new System.Drawing.Point(0, 3);
            this.btnBarkod.Name = "btnBarkod";
            this.btnBarkod.Size = new System.Drawing.Size(39, 20);
            this.btnBarkod.Text = "ARA";
            this.btnBarkod.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtLotBarkod
            // 
            this.txtLotBarkod.Location = new System.Drawing.Point(4, 197);
            this.txtLotBarkod.Name = "txtLotBarkod";
            this.txtLotBarkod.Size = new System.Drawing.Size(100, 21);
            this.txtLotBarkod.TabIndex = 5;
            this.txtLotBarkod.Tag = "LOT BARKODU";
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(3, 77);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(187, 21);
            this.txtBarkod.TabIndex = 1;
            // 
            // pnlLotBarkod
            // 
            this.pnlLotBarkod.BackColor = System.Drawing.Color.Yellow;
            this.pnlLotBarkod.Controls.Add(this.btnLotBarkod);
            this.pnlLotBarkod.Location = new System.Drawing.Point(110, 197);
            this.pnlLotBarkod.Name = "pnlLotBarkod";
            this.pnlLotBarkod.Size = new System.Drawing.Size(34, 21);
            this.pnlLotBarkod.Click += new System.EventHandler(this.btnLotBarkod_click);
            this.btnLotBarkod.Click += new System.EventHandler(this.btnLotBarkod_click);
            // 
            // btnLotBarkod
            // 
            this.btnLotBarkod.BackColor = System.Drawing.Color.Yellow;
            this.btnLotBarkod.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnLotBarkod.Location = new System.Drawing.Point(0, 3);
            this.btnLotBarkod.Name = "btnLotBarkod";
            this.btnLotBarkod.Size = new System.Drawing.Size(34, 21);
            this.btnLotBarkod.Text = "ARA";
            this.btnLotBarkod.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(184, 22);
            this.label3.Text = "ÜRÜN VEYA LOT BARKODU";
            // 
            // pnlCikisAdres
            // 
            this.pnlCikisAdres.BackColor = System.Drawing.Color.Orange;
            this.pnlCikisAdres.Controls.Add(this.label1);
            this.pnlCikisAdres.Location = new System.Drawing.Point(192, 145);
            this.pnlCikisAdres.Name = "pnlCikisAdres";
            this.pnlCikisAdres.Size = new System.Drawing.Size(39, 21);
            this.pnlCikisAdres.Click += new System.EventHandler(this.btnlCikisAdres_Click);
            this.label1.Click += new System.EventHandler(this.btnlCikisAdres_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Chartreuse;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 21);
            this.label1.Text = "ARA";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblUrun
            // 
            this.lblUrun.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Bold);
            this.lblUrun.Location = new System.Drawing.Point(3, 101);
            this.lblUrun.Name = "lblUrun";
            this.lblUrun.Size = new System.Drawing.Size(228, 18);
            // 
            // lblCikilanAdres
            // 
            this.lblCikilanAdres.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Bold);
            this.lblCikilanAdres.Location = new System.Drawing.Point(4, 166);
            this.lblCikilanAdres.Name = "lblCikilanAdres";
            this.lblCikilanAdres.Size = new System.Drawing.Size(228, 10);
            // 
            // lblGirisAdres
            // 
            this.lblGirisAdres.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblGirisAdres.Location = new System.Drawing.Point(3, 15);
            this.lblGirisAdres.Name = "lblGirisAdres";
            this.lblGirisAdres.Size = new System.Drawing.Size(173, 34);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(162, 12);
            this.label6.Text = "GİRİŞ ADRES BİLGİSİ";
            // 
            // btnAdresiTemizle
            // 
            this.btnAdresiTemizle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnAdresiTemizle.Location = new System.Drawing.Point(182, 15);
            this.btnAdresiTemizle.Name = "btnAdresiTemizle";
            this.btnAdresiTemizle.Size = new System.Drawing.Size(58, 34);
            this.btnAdresiTemizle.TabIndex = 33;
            this.btnAdresiTemizle.Text = "Temizle";
            this.btnAdresiTemizle.Click += new System.EventHandler(this.btnAdresiTemizle_Click);
            // 
            // lblIslemBilgisi
            // 
            this.lblIslemBilgisi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblIslemBilgisi.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblIslemBilgisi.ForeColor = System.Drawing.Color.Green;
            this.lblIslemBilgisi.Location = new System.Drawing.Point(0, 239);
            this.lblIslemBilgisi.Name = "lblIslemBilgisi";
            this.lblIslemBilgisi.Size = new System.Drawing.Size(240, 29);
            this.lblIslemBilgisi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // frmAdreslerarasiTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblIslemBilgisi);
            this.Controls.Add(this.btnAdresiTemizle);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panelCikis);
            this.Controls.Add(this.lblGirisAdres);
            this.Controls.Add(this.panelMiktar);
            this.Controls.Add(this.lblCikilanAdres);
            this.Controls.Add(this.panelLot);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pnlCikisAdres);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnMiktar);
            this.Controls.Add(this.pnlLotBarkod);
            this.Controls.Add(this.txtCikilanAdres);
            this.Controls.Add(this.txtBarkod);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.txtLotBarkod);
            this.Controls.Add(this.pnlUrunBarkod);
            this.Controls.Add(this.lblUrun);
            this.Controls.Add(this.label3);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "frmAdreslerarasiTransfer";
            this.Text = "Adreslerarasi Transfer";
            this.Load += new System.EventHandler(this.frmAdreslerarasiTransfer_Load);
            this.Closed += new System.EventHandler(this.frmAdreslerarasiTransfer_Closed);
            this.btnMiktar.ResumeLayout(false);
            this.pnlUrunBarkod.ResumeLayout(false);
            this.pnlLotBarkod.ResumeLayout(false);
            this.pnlCikisAdres.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Wrapper for the Motorola reader; only the Motorola_9200 branches and myReader_ReadNotify
        /// use it.
        /// </summary>
        API myScanSampleAPI = new API();

        public frmAdreslerarasiTransfer()
        {
            InitializeComponent();
            // The scanner is attached at once; Load then opens the entry address dialog, which
            // releases the scanner and attaches it again.
            BarkodReferanslari();
        }

        #region HONEYWEll

        /// <summary>
        /// Honeywell read callback: routes a successful decode and reports every other result
        /// except a cancelled read.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.SUCCESS)
                {
                    // The decoder is closed before routing so the lookups and dialogs run without
                    // new reads; BarkodReferanslari then builds a fresh decoder and subscribes
                    // again.
                    OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    UrunGetir(e.Message);
                    BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case ResultCodes.SCANNER_TIMEOUT_EXCEEDED:
                            Barkod.Play(SoundTypes.SOUND_ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case ResultCodes.THREADED_READ_CANCELLED:
                            // A cancelled threaded read returns with no sound and no message.
                            return;
                        default:
                            Barkod.Play(SoundTypes.SOUND_ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    // Reached when the result is not SUCCESS and no DecodeException is set.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the routed handlers, including database lookups, also end
                // up here.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        #endregion

        #region Intermec

        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            // Carriage returns become spaces and Trim strips them from both ends, so "ABC123\r"
            // reaches UrunGetir as "ABC123".
            string p = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(p);
            // barkodAyarlayici assigns a new reader to bcr, so the handler must be attached to
            // that new instance.
            EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out this.bcr);
            this.bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);
        }
        #endregion

        #region Motorola

        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // The reader can raise ReadNotify off the UI thread; the call is replayed on the UI
            // thread before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
            }
            else
            {
                ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
                switch (myReaderData.Result)
                {
                    case Symbol.Results.SUCCESS:
                        string okunanBarkod = myReaderData.Text;
                        // Releasing and re-attaching clears isReaderInitiated, so the reader is
                        // terminated and initialised again around the routed scan; the extra
                        // StartRead then queues the next read.
                        BarkodKapatici();
                        UrunGetir(okunanBarkod);
                        BarkodReferanslari();
                        myScanSampleAPI.StartRead(false);
                        break;
                    case Symbol.Results.E_SCN_READTIMEOUT:
                        // A timeout only queues a new read.
                        myScanSampleAPI.StartRead(false);
                        break;
                    case Symbol.Results.CANCELED:
                        break;
                    case Symbol.Results.E_SCN_DEVICEFAILURE:
                        // A device failure stops and restarts the read.
                        myScanSampleAPI.StopRead();
                        myScanSampleAPI.StartRead(false);
                        break;
                    default:
                        string str = "Read Failed\nResult = " + myReaderData.Result.ToString();
                        MessageBox.Show(str, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                            MessageBoxDefaultButton.Button1);

                        // An incompatible-read result closes the form, and the Closed handler then
                        // releases the scanner.
                        if (myReaderData.Result == Symbol.Results.E_SCN_READINCOMPATIBLE)
                        {
                            MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK,
                                MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            this.Close();
                        }
                        break;
                }
            }

        }
        #endregion

        #region barkod

        /// <summary>
        /// Attaches the reader that matches clsTools.BarkodOkuyucu; pair each call with
        /// BarkodKapatici so handlers are not added twice.
        /// </summary>
        void BarkodReferanslari()
        {
            #region Okut

            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += decodeComponent1_DecodeEvent;
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                this.bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {

                // The Motorola reader is initialised only while the flag is false, but StartRead
                // and AttachReadNotify run on every call.
                if (!isReaderInitiated)
                {
                    
                    isReaderInitiated = myScanSampleAPI.InitReader();
                  
                }

                myScanSampleAPI.StartRead(false);
            

                myReadNotifyHandler =
                    new System.EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
               

            }
            #endregion


        }
        /// <summary>
        /// Detaches the handler and releases the reader of the current terminal type.
        /// </summary>
        void BarkodKapatici()
        {
            #region Kapat

            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod.DecodeEvent -= decodeComponent1_DecodeEvent;
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                this.bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(this.bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The guard turns a second call into a no-op, and clearing the flag lets the next
                // BarkodReferanslari call initialise the reader again.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
            #endregion


        }
        #endregion

        #region ALANLAR

        /// <summary>
        /// True from a successful InitReader until TermReader on Motorola terminals.
        /// </summary>
        bool isReaderInitiated;
        /// <summary>
        /// Product of the current transfer; set by btnUrunBarkod_click and read by the later steps
        /// and by DByeKaydet.
        /// </summary>
        clsSiparisSatir resultU;

        /// <summary>
        /// Upper limit for the typed quantity, in the product's own unit, taken from the address
        /// stock or the chosen lot.
        /// </summary>
        double MaxCikisMiktar;
        /// <summary>
        /// Id of the entry address; 0 means none has been chosen, and the product step refuses to
        /// run.
        /// </summary>
        int girisAdresId;
        int CikisAdresId;
        /// <summary>
        /// Lot, quantity and date of the pending transfer; null means nothing is pending, so
        /// quantity edits are ignored.
        /// </summary>
        clsMiniLotListesi lotBilgileri;
        /// <summary>
        /// Set after a saved outgoing record so the next scan starts a new transfer whatever the
        /// panels show.
        /// </summary>
        bool urunBarkodOkutulacak;
        #endregion

        #region FORM Events

        void frmAdreslerarasiTransfer_Load(object sender, EventArgs e)
        {
            // The quantity is checked when the field loses focus, not on each key.
            txtMiktar.LostFocus += new EventHandler(txtMiktar_LostFocus);
            AdresBilgisiAl();
        }
        #endregion

        #region LostFocus Events

        /// <summary>
        /// Checks the typed quantity against MaxCikisMiktar and saves when it is in range; for
        /// example, with a limit of 5, typing 7 warns and saves nothing, and typing 3 saves 3.
        /// </summary>
        void txtMiktar_LostFocus(object sender, EventArgs e)
        {
            if (lotBilgileri == null)
                return;
            double userMiktar = txtMiktar.Text._StringToDouble();
            if (userMiktar <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Transfer Miktarını Kontrol Ediniz.").ShowDialog();
                // A zero, negative or unparsed value is replaced by 0 and nothing is saved.
                txtMiktar.Text = "0";
            }
            else
            {
                if (userMiktar > MaxCikisMiktar)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Adres Miktarından Fazlasını Transfer Edemezsiniz.").ShowDialog();

                }
                else
                {
                    lotBilgileri.Miktar = userMiktar;
                    DByeKaydet();
                }
            }
        }
        #endregion




        /// <summary>
        /// Routes a scanned text by step: after a save it goes to the product; otherwise all three
        /// panels visible means product, panelCikis hidden means exit address, panelLot hidden
        /// means lot, and panelMiktar hidden means quantity.
        /// </summary>
        void UrunGetir(string p)
        {
            if (urunBarkodOkutulacak)
            {
                urunBarkodOkutulacak = false;
                txtBarkod.Text = p;
                btnUrunBarkod_click(null, null);
            }
            else
            {
                if (panelMiktar.Visible)
                {
                    if (panelLot.Visible)
                    {
                        if (panelCikis.Visible)
                        {
                            txtBarkod.Text = p;
                            btnUrunBarkod_click(null, null);
                        }
                        else
                        {
                            txtCikilanAdres.Text = p;
                            btnlCikisAdres_Click(null, null);
                        }
                    }
                    else
                    {
                        txtLotBarkod.Text = p;
                        btnLotBarkod_click(null, null);
                    }
                }
                else
                {
                    txtCikilanAdres.Text = p;
                    // In the quantity step the scan is written into the exit address box, and
                    // btnMiktar_Click moves focus to btnMiktar; if txtMiktar held focus, its
                    // LostFocus handler then validates and saves.
                    btnMiktar_Click(null, null);
                }
            }
        }
        #region TRANSFER

        /// <summary>
        /// Looks up the scanned product; if it is not a product, the barcode is treated as a lot
        /// number and its item, unit and address are resolved from the lot tables.
        /// </summary>
        void btnUrunBarkod_click(object sender, EventArgs e)
        {
            if (girisAdresId == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Giriş adresi okutmadan ürün barkodunu okutamazsınız").ShowDialog();
                return;
            }
            // All steps are marked pending and their inputs are cleared before the lookup.
            panelLot.Visible = panelMiktar.Visible = panelCikis.Visible = true;
            txtLotBarkod.Text = txtMiktar.Text = txtCikilanAdres.Text = string.Empty;

            resultU = clsBasitFisler.Ornekle.UrunGetir(txtBarkod.Text);
            if (resultU == null)
            {
                // Takes the first lot row; its columns are item id, unit id, CARPAN1 and CARPAN2,
                // in that order.
                DataTable dtSerilot = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                                                  string.Format(
                                                      "SELECT TOP 1 ST.ITEM_ID, BIRIM_ID, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{0}_SERILOT AS ST LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON ST.BIRIM_ID = MB.ID WHERE LOT_NO = '{1}' ORDER BY ST.ID",
                                                      clsTools.User.firmaBilgileri.FirmaKodu,
                                                      txtBarkod.Text.Replace("'", "''")), CommandType.Text, new KomutArgumanlari_[0]);

                // Addresses that hold this lot for the item; no lot row means no address lookup.
                DataTable dtAdresler = dtSerilot != null && dtSerilot.Rows.Count > 0
                    ? clsAdreslerArasiTransfer.Instance.Adresler(dtSerilot.Rows[0][0]._ToIntegerR(), txtBarkod.Text)
                    : null;

                if (dtAdresler != null && dtAdresler.Rows.Count > 0)
                {
                    resultU = clsBasitFisler.Ornekle.UrunBirimGetir(dtSerilot.Rows[0][1]._ToIntegerR());

                    // With exactly one address the exit address, lot and quantity are all known,
                    // so every panel is hidden and the transfer is saved at once.
                    if (dtAdresler.Rows.Count == 1)
                    {
                        panelLot.Visible = panelCikis.Visible = panelMiktar.Visible = false;
                        CikisAdresId = dtAdresler.Rows[0][0]._ToIntegerR();
                        txtCikilanAdres.Text = dtAdresler.Rows[0][1]._ToString();
                        txtCikilanAdres.Tag = dtAdresler.Rows[0][2]._ToString();
                        lblCikilanAdres.Text = dtAdresler.Rows[0][3]._ToString();

                        // The address quantity is converted by the lot's unit factors: 24 /
                        // CARPAN2 12 * CARPAN1 1 gives 2.
                        double serilotMiktar = dtAdresler.Rows[0][4]._ToDoubleR() / dtSerilot.Rows[0][3]._ToDoubleR() * dtSerilot.Rows[0][2]._ToDoubleR();

                        label8.Text = string.Format("Max: {0:n" + clsTools.User.virgulHane + "}", serilotMiktar);
                        txtMiktar.Text = serilotMiktar + "";
                        txtLotBarkod.Text = txtBarkod.Text;
                        lotBilgileri = new clsMiniLotListesi()
                        {
                            LotNo = txtBarkod.Text,
                            Miktar = serilotMiktar,
                            Skt = DateTime.Now
                        };
                        DByeKaydet();

                    }
                }
                else
                {
                    // resultU is still null here, so the "not found in system" warning below
                    // follows this one.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, txtBarkod.Text + "--'barkodlu ürün adres sisteminde bulunamadı. ").ShowDialog();

                }
            }

            // Hiding panelCikis makes the exit address the next step.
            if (resultU != null)
            {
                lblUrun.Text = string.Format("({0}) {1}\r\n{2}", resultU.Kodu, resultU.Aciklamasi, resultU.Birim);
                panelCikis.Visible = false;
                return;
            }

            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, txtBarkod.Text + "--'barkodlu ürün sistemde bulunamadı. ").ShowDialog();
            txtBarkod.Text = string.Empty;
        }

        /// <summary>
        /// Net stock of resultU at CikisAdresId in the user's warehouse, scaled by CARPAN_2 /
        /// CARPAN_1; movements with G_C 0 add and all others subtract. Needs resultU and
        /// CikisAdresId set.
        /// </summary>
        internal double AdresBazliUrunMiktari()
        {
            string komut = string.Format(
                "SELECT sum(CASE g_c WHEN 0 THEN MIKTAR * (CARPAN_2 / CARPAN_1) ELSE(MIKTAR * (CARPAN_2 / CARPAN_1)) * -1 END) FROM LANRERO_{0}_ADRES_SATIRLARI where AMBAR_ID = {1} AND ITEM_ID = {2} AND ADRESID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, resultU.ItemID,CikisAdresId);

            return clsExtension._ToDoubleR(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, komut, CommandType.Text, new KomutArgumanlari_[0]));
        }

        /// <summary>
        /// Resolves the scanned exit address and picks the next step; resultU must already be set.
        /// </summary>
        void btnlCikisAdres_Click(object sender, EventArgs e)
        {
            panelLot.Visible = panelMiktar.Visible = true;
            txtLotBarkod.Text = txtMiktar.Text = string.Empty;
            // Row columns used: 0 id, 1 short text kept in Tag, 2 long text shown in the label.
            DataTable dtAdres = clsBasitFisler.Ornekle.AdresVarMi_(txtCikilanAdres.Text, "");
            if (dtAdres != null && dtAdres.Rows.Count > 0)
            {
                txtCikilanAdres.Tag = dtAdres.Rows[0][1]._ToString();
                lblCikilanAdres.Text = dtAdres.Rows[0][2]._ToString();
                CikisAdresId = dtAdres.Rows[0][0]._ToIntegerR();

                // Serial or lot products must have a lot scanned, so the lot step comes next.
                if (resultU.SeriLot)
                {
                    panelLot.Visible = false;
                }
                else
                {
                    // The stock is turned back into the product's unit; for example, 120 stored
                    // with a factor ratio of 12 gives a limit of 10, and the whole amount is
                    // preloaded as the pending quantity.
                    MaxCikisMiktar = AdresBazliUrunMiktari() / (resultU.Carpan2 / resultU.Carpan1);
                    lotBilgileri = new clsMiniLotListesi() { LotNo = "", Miktar = MaxCikisMiktar, Skt = DateTime.Now };
                    this.label8.Text = string.Format("Max: {0:n" + clsTools.User.virgulHane + "}", MaxCikisMiktar);
                    panelMiktar.Visible = false;
                }
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, txtCikilanAdres.Text + "\n'barkodlu adres sistemde bulunamadı.").ShowDialog();
                txtCikilanAdres.Text = string.Empty;

            }
        }

        /// <summary>
        /// Sums the lot's stock at the exit address, split by SKT when date control is on, and sets
        /// the chosen lot and limit.
        /// </summary>
        void btnLotBarkod_click(object sender, EventArgs e)
        {
            panelMiktar.Visible = true;
            txtMiktar.Text = string.Empty;
            List<clsMiniLotListesi> sktler = new List<clsMiniLotListesi>();
            string sktinoldugu = clsTools.User.LotTakibindeTarihKontroluOlacak ? ", SKT" : "";
            // With date control the query groups by SKT and can return several rows; without it
            // the aggregate returns a single row even when nothing matches.
            string sktgrup = clsTools.User.LotTakibindeTarihKontroluOlacak ? " GROUP BY SKT" : "";
            string komut = string.Format(
                "SELECT sum(CASE G_C WHEN 0 THEN MIKTAR * CARPAN_2 / CARPAN_1 ELSE(MIKTAR * CARPAN_2 / CARPAN_1) * -1 END){4} FROM LANRERO_{0}_ADRES_SATIRLARI WHERE ITEM_ID = {1} AND AMBAR_ID = {2} AND LOT_NO = '{3}' AND ADRESID = {6}{5}",
                clsTools.User.firmaBilgileri.FirmaKodu,
                resultU.ItemID, clsTools.User.ambarBilgileri.DEPO_ID,
                txtLotBarkod.Text.Replace("'", "''"), sktinoldugu, sktgrup, CikisAdresId);

            DataTable dtLotlar = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                komut,
                CommandType.Text, new KomutArgumanlari_[] { });

            foreach (DataRow item in dtLotlar.Rows)
            {
                sktler.Add(new clsMiniLotListesi()
                {
                    LotNo = txtLotBarkod.Text,
                    Miktar = item[0]._ToDoubleR()  / (resultU.Carpan2 / resultU.Carpan1),
                    Skt = clsTools.User.LotTakibindeTarihKontroluOlacak ? item[1]._ToDateTimeR() : DateTime.Now
                });
            }

            if (sktler.Count > 0)
            {
                if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                {
                    if (sktler.Count > 1)
                    {
                        frmSktMiktarlari gelenler = new frmSktMiktarlari();
                        gelenler.Data = clsTools.ToDataTable(sktler);
                        gelenler.ShowDialog();
                        if (gelenler.Secim)
                        {
                            // The user's chosen date picks the matching lot row.
                            lotBilgileri = sktler.Where(x => x.Skt == gelenler.Secilen).First();
                        }
                        else
                        {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "SKT SEÇİMİ YAPILMADIĞINDAN İŞLEME DEVAM EDİLMEYECEKTİR.").ShowDialog();
                            // With no date chosen the lot step stays open and nothing is pending.
                            sktler = null;
                            return;
                        }
                    }
                    else
                    {
                        lotBilgileri = sktler.First();
                    }
                }
                else
                {
                    lotBilgileri = sktler.First();
                }

                MaxCikisMiktar = lotBilgileri.Miktar;
                this.label8.Text = string.Format("Max: {0:n" + clsTools.User.virgulHane + "}", MaxCikisMiktar);
                // Hiding panelMiktar makes the quantity the next step.
                panelMiktar.Visible = false;


            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, txtLotBarkod.Text + "--' lot barkodlu ürün sistemde bulunamadı. ").ShowDialog();
                txtLotBarkod.Text = string.Empty;
            }
        }

        /// <summary>
        /// Only moves focus; the save is driven by txtMiktar's LostFocus handler.
        /// </summary>
        void btnMiktar_Click(object sender, EventArgs e)
        {
            this.btnMiktar.Focus();
        }

        #endregion



        /// <summary>
        /// Asks for an entry address while none is set; the scanner is released for the dialog and
        /// attached again afterwards, even if no address is chosen.
        /// </summary>
        void AdresBilgisiAl()
        {
            if (girisAdresId == 0)
            {
                BarkodKapatici();
                EVSAZO._DepoTransferi.Giris.frmAdresKaydi adreskaydi = new EVSAZO._DepoTransferi.Giris.frmAdresKaydi();
                adreskaydi.ShowDialog();

                if (adreskaydi.AdresRow != null)
                {
                    // The whole row is kept in Tag because DByeKaydet reads its id and both texts
                    // from it.
                    lblGirisAdres.Tag = adreskaydi.AdresRow;
                    girisAdresId = adreskaydi.AdresRow[0]._ToIntegerR();
                    lblGirisAdres.Text = adreskaydi.AdresRow[2]._ToString();

                }
                BarkodReferanslari();
            }
        }

        /// <summary>
        /// Resets the inputs and marks every step pending; resultU, CikisAdresId and lotBilgileri
        /// keep their values.
        /// </summary>
        void EkranTemizle()
        {
            panelLot.Visible = true;
            panelMiktar.Visible = true;
            panelCikis.Visible = true;
            txtBarkod.Text = "";
            txtLotBarkod.Text = "";
            txtCikilanAdres.Text = "";
            txtMiktar.Text = "";
            lblCikilanAdres.Text = "";
            lblUrun.Text = "";
        }

        /// <summary>
        /// Writes the outgoing record (G_C true) at the exit address, then the incoming record (G_C
        /// false) at the entry address, both with TIP -2 and the pending lot and quantity; resultU,
        /// lotBilgileri, CikisAdresId and the entry row in lblGirisAdres.Tag must all be set.
        /// </summary>
        void DByeKaydet()
        {

            int kaydedilenler = clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(
                new clsSevkiyatvol2()
                {
                    ADRESID = CikisAdresId,
                    UZUN_ACIKLAMA = lblCikilanAdres.Text,
                    KISA_ACIKLAMA = txtCikilanAdres.Tag._ToString(),
                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,

                    BIRIM_ID = resultU.BirimID,
                    CARPAN_1 = resultU.Carpan1,
                    CARPAN_2 = resultU.Carpan2,
                    ITEM_ID = resultU.ItemID,
                    LOT_NO = lotBilgileri.LotNo,
                    MIKTAR = lotBilgileri.Miktar,
                    FSATIR_ID = 0,
                    G_C = true,
                    LOT_ID = 0,
                    SAYIM_ID = 0,
                    SIPARIS_SID = 0,
                    TALEP_ID = 0,
                    TARIH = DateTime.Now,
                    PERSONEL = clsTools.User.ID,
                    TIP = -2
                });

            if (kaydedilenler > 0)
            {
                DataRow row = lblGirisAdres.Tag as DataRow;
                int kaydedilenler2 = clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(
                new clsSevkiyatvol2()
                {
                    ADRESID = row[0]._ToIntegerR(),
                    KISA_ACIKLAMA = row[1]._ToString(),
                    UZUN_ACIKLAMA = row[2]._ToString(),
                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                    BIRIM_ID = resultU.BirimID,
                    CARPAN_1 = resultU.Carpan1,
                    CARPAN_2 = resultU.Carpan2,
                    ITEM_ID = resultU.ItemID,
                    LOT_NO = lotBilgileri.LotNo,
                    MIKTAR = lotBilgileri.Miktar,
                    FSATIR_ID = 0,
                    G_C = false,
                    LOT_ID = 0,
                    SAYIM_ID = 0,
                    SIPARIS_SID = 0,
                    TALEP_ID = 0,
                    TARIH = DateTime.Now,
                    PERSONEL = clsTools.User.ID,
                    TIP = -2
                });

                if (kaydedilenler2 == 0)
                {
                    // If the incoming record fails, the value returned by the first save is passed
                    // on so the outgoing record is removed.
                    KayıtlarıSil(kaydedilenler);
                    lblIslemBilgisi.Text = "KAYIT HATASI";
                    lblIslemBilgisi.ForeColor = Color.Red;
                }
                else
                {
                    lblIslemBilgisi.Text = "İŞLEM KAYDEDİLDİ";
                    lblIslemBilgisi.ForeColor = Color.Green;
                    // Clearing the pending lot makes later quantity edits do nothing until a new
                    // lot or address is chosen.
                    lotBilgileri = null;
                }

                // Set whether or not the incoming record succeeded, so the next scan always starts
                // with a product.
                urunBarkodOkutulacak = true;
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Sevkiyat İşlemi Sırasında Bir Hata Oluştu").ShowDialog();
                this.EkranTemizle();
            }
        }

        void KayıtlarıSil(int kaydedilenler)
        {
            clsSevkiyatYonetimiVol2.Instance.SevkiyatSil(kaydedilenler);
        }


        void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the scanner whenever the form closes, including after an incompatible read.
        /// </summary>
        void frmAdreslerarasiTransfer_Closed(object sender, EventArgs e)
        {
            BarkodKapatici();
        }

        void btnAdresiTemizle_Click(object sender, EventArgs e)
        {
            // Clearing the id forces AdresBilgisiAl to show the dialog; if it is cancelled the id
            // stays 0 and product scans are refused.
            girisAdresId = 0;
            this.AdresBilgisiAl();
        }

        /// <summary>
        /// Lot number, quantity in the product's unit, and expiry date (now when date control is
        /// off) for one candidate lot, and for the pending transfer.
        /// </summary>
        private class clsMiniLotListesi
        {
            public DateTime Skt { get; set; }
            public double Miktar { get; set; }
            public string LotNo { get; set; }
        }

    }
}
