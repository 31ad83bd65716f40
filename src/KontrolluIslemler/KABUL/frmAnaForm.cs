/*
 * Drives a goods-receiving screen on a handheld scanner. It loads the lines of one or more orders,
 * lets the operator scan product or shelf barcodes to record received quantities, and saves the
 * result as a receipt document with header, row, lot and address-movement records. The list field
 * liste is the shared state: every scan, dialog and reset edits it, and EkranTasarimi rebuilds the
 * grid from it after each change. BarkodReferanslari attaches the scanner events for the
 * configured terminal type and BarkodKapatici detaches them. UrunGetir, RafAc and
 * btnUrunBilgisi_Click detach before opening modal dialogs and re-attach afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Hardware.Sound;
using Intermec.DataCollection;
using EVSAZO.OrtakClasslar;
using EVSAZO.OrtakSayfalar;
using System.Threading;

namespace EVSAZO.KontrolluIslemler.KABUL
{
    /// <summary>
    /// Holds one receipt session for the order lines given to the constructor; nothing is written
    /// to the database until the KAYDET menu item is confirmed.
    /// </summary>
    public class frmAnaForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard designer disposal: releases the component container only when called from
        /// Dispose(), not from the finalizer, then lets the base form free its own resources.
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
        /// Builds two tabs, PARAMETRELER and SATIRLAR, plus the bottom buttons and the KAYDET/KAPAT
        /// menu. All four checkboxes share the Kolon_Ayarla handler, so toggling any of them
        /// rebuilds the grid. Load fills the order data; Closing releases the scanner.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSecilenSatiriSifirla = new System.Windows.Forms.LinkLabel();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtBelgeNo = new System.Windows.Forms.TextBox();
            this.txtSiparisNo = new System.Windows.Forms.TextBox();
            this.txtCariBilgisi = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label4 = new System.Windows.Forms.Label();
            this.txtRafEkraniAc = new System.Windows.Forms.Button();
            this.btnUrunBilgisi = new System.Windows.Forms.Button();
            this.chkTamamlananEkrandanKalksin = new System.Windows.Forms.CheckBox();
            this.chkBirim = new System.Windows.Forms.CheckBox();
            this.chkKodu = new System.Windows.Forms.CheckBox();
            this.chkAciklama = new System.Windows.Forms.CheckBox();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 185);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Yellow;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 117);
            this.dataGrid1.TabIndex = 3;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtBarkod);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnSecilenSatiriSifirla);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 117);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 68);
            // 
            // btnSecilenSatiriSifirla
            // 
            this.btnSecilenSatiriSifirla.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSecilenSatiriSifirla.Location = new System.Drawing.Point(44, 3);
            this.btnSecilenSatiriSifirla.Name = "btnSecilenSatiriSifirla";
            this.btnSecilenSatiriSifirla.Size = new System.Drawing.Size(153, 16);
            this.btnSecilenSatiriSifirla.TabIndex = 7;
            this.btnSecilenSatiriSifirla.Text = "SEÇİLEN SATIRI SIFIRLA";
            this.btnSecilenSatiriSifirla.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSecilenSatiriSifirla.Click += new System.EventHandler(this.btnSecilenSatiriSifirla_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkTamamlananEkrandanKalksin);
            this.tabPage1.Controls.Add(this.chkBirim);
            this.tabPage1.Controls.Add(this.chkKodu);
            this.tabPage1.Controls.Add(this.chkAciklama);
            this.tabPage1.Controls.Add(this.txtBelgeNo);
            this.tabPage1.Controls.Add(this.txtSiparisNo);
            this.tabPage1.Controls.Add(this.txtCariBilgisi);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 185);
            this.tabPage1.Text = "PARAMETRELER";
            // 
            // txtBelgeNo
            // 
            this.txtBelgeNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtBelgeNo.Location = new System.Drawing.Point(126, 17);
            this.txtBelgeNo.Multiline = true;
            this.txtBelgeNo.Name = "txtBelgeNo";
            this.txtBelgeNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtBelgeNo.Size = new System.Drawing.Size(111, 55);
            this.txtBelgeNo.TabIndex = 15;
            this.txtBelgeNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtSiparisNo
            // 
            this.txtSiparisNo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtSiparisNo.Location = new System.Drawing.Point(7, 17);
            this.txtSiparisNo.Multiline = true;
            this.txtSiparisNo.Name = "txtSiparisNo";
            this.txtSiparisNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtSiparisNo.Size = new System.Drawing.Size(111, 55);
            this.txtSiparisNo.TabIndex = 15;
            this.txtSiparisNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtCariBilgisi
            // 
            this.txtCariBilgisi.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.txtCariBilgisi.Location = new System.Drawing.Point(7, 93);
            this.txtCariBilgisi.Multiline = true;
            this.txtCariBilgisi.Name = "txtCariBilgisi";
            this.txtCariBilgisi.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCariBilgisi.Size = new System.Drawing.Size(226, 43);
            this.txtCariBilgisi.TabIndex = 15;
            this.txtCariBilgisi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(7, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 15);
            this.label3.Text = "CARİ BİLGİSİ";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(126, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 15);
            this.label5.Text = "BELGE NO";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 15);
            this.label1.Text = "SİP NO";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 208);
            this.tabControl1.TabIndex = 18;
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(9, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(199, 27);
            this.label4.Text = "RAF BARKODU";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtRafEkraniAc
            // 
            this.txtRafEkraniAc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtRafEkraniAc.Location = new System.Drawing.Point(0, 238);
            this.txtRafEkraniAc.Name = "txtRafEkraniAc";
            this.txtRafEkraniAc.Size = new System.Drawing.Size(240, 30);
            this.txtRafEkraniAc.TabIndex = 20;
            this.txtRafEkraniAc.Text = "RAF EKRANINI AÇ";
            this.txtRafEkraniAc.Click += new System.EventHandler(this.txtRafEkraniAc_Click);
            // 
            // btnUrunBilgisi
            // 
            this.btnUrunBilgisi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnUrunBilgisi.Location = new System.Drawing.Point(0, 208);
            this.btnUrunBilgisi.Name = "btnUrunBilgisi";
            this.btnUrunBilgisi.Size = new System.Drawing.Size(240, 30);
            this.btnUrunBilgisi.TabIndex = 21;
            this.btnUrunBilgisi.Text = "ÜRÜN BİLGİSİ";
            this.btnUrunBilgisi.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            // 
            // chkTamamlananEkrandanKalksin
            // 
            this.chkTamamlananEkrandanKalksin.Checked = true;
            this.chkTamamlananEkrandanKalksin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTamamlananEkrandanKalksin.Location = new System.Drawing.Point(7, 162);
            this.chkTamamlananEkrandanKalksin.Name = "chkTamamlananEkrandanKalksin";
            this.chkTamamlananEkrandanKalksin.Size = new System.Drawing.Size(226, 20);
            this.chkTamamlananEkrandanKalksin.TabIndex = 23;
            this.chkTamamlananEkrandanKalksin.Text = "Tamamlanan Ekrandan Kaldırılsın";
            this.chkTamamlananEkrandanKalksin.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkBirim
            // 
            this.chkBirim.Checked = true;
            this.chkBirim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBirim.Location = new System.Drawing.Point(165, 142);
            this.chkBirim.Name = "chkBirim";
            this.chkBirim.Size = new System.Drawing.Size(61, 20);
            this.chkBirim.TabIndex = 21;
            this.chkBirim.Text = "BİRİM";
            this.chkBirim.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkKodu
            // 
            this.chkKodu.Checked = true;
            this.chkKodu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKodu.Location = new System.Drawing.Point(7, 142);
            this.chkKodu.Name = "chkKodu";
            this.chkKodu.Size = new System.Drawing.Size(61, 20);
            this.chkKodu.TabIndex = 20;
            this.chkKodu.Text = "KODU";
            this.chkKodu.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // chkAciklama
            // 
            this.chkAciklama.Checked = true;
            this.chkAciklama.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklama.Location = new System.Drawing.Point(74, 142);
            this.chkAciklama.Name = "chkAciklama";
            this.chkAciklama.Size = new System.Drawing.Size(85, 20);
            this.chkAciklama.TabIndex = 19;
            this.chkAciklama.Text = "AÇIKLAMA";
            this.chkAciklama.CheckStateChanged += new System.EventHandler(this.Kolon_Ayarla);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(163, 42);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 21);
            this.btnAra.TabIndex = 12;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(5, 42);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(176, 21);
            this.txtBarkod.TabIndex = 13;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 20);
            this.label2.Text = "Ürün veya Lot Barkodu";
            // 
            // frmAnaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnUrunBilgisi);
            this.Controls.Add(this.txtRafEkraniAc);
            this.Menu = this.mainMenu1;
            this.Name = "frmAnaForm";
            this.Text = "MAL KABUL";
            this.Load += new System.EventHandler(this.frmAnaForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAnaForm_Closing);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGrid dataGrid1;
        /// <summary>
        /// A LinkLabel used as a button; its click clears every receipt recorded for the grid row
        /// that is currently selected.
        /// </summary>
        private System.Windows.Forms.LinkLabel btnSecilenSatiriSifirla;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtCariBilgisi;
        private System.Windows.Forms.TextBox txtSiparisNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// A Button despite its prefix. Besides opening the shelf screen, its Visible flag is read
        /// by every scan handler to choose between RafGetir and UrunGetir.
        /// </summary>
        private System.Windows.Forms.Button txtRafEkraniAc;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtBelgeNo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnUrunBilgisi;
        /// <summary>
        /// When checked, EkranTasarimi and btnSecilenSatiriSifirla_Click both hide lines whose
        /// received quantity equals the requested one; the two must filter the same way so grid row
        /// numbers match list indexes.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTamamlananEkrandanKalksin;
        /// <summary>
        /// Shows or hides the unit column (index 10) in EkranTasarimi by setting its width to 60 or
        /// 0.
        /// </summary>
        private System.Windows.Forms.CheckBox chkBirim;
        /// <summary>
        /// Shows or hides the code column (index 8); it also sets the width of the description
        /// column.
        /// </summary>
        private System.Windows.Forms.CheckBox chkKodu;
        /// <summary>
        /// Shows or hides the description column (index 9) in EkranTasarimi.
        /// </summary>
        private System.Windows.Forms.CheckBox chkAciklama;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Order identifiers passed unchanged to clsKabulIslemler.SipSatirlar in Load to fetch the
        /// lines.
        /// </summary>
        string GelenId;
        /// <summary>
        /// Account id written into the CARI column of the receipt header on save.
        /// </summary>
        int _cari;
        string _sipNo;
        /// <summary>
        /// When true, saving is refused if any line has received more than it requested.
        /// </summary>
        bool _birebir;
        /// <summary>
        /// Held from the constructor until Load copies it into txtCariBilgisi.
        /// </summary>
        string _cariBilgisi;
        /// <summary>
        /// Intermec reader, handed back through the out parameter of barkodAyarlayici on each
        /// attach.
        /// </summary>
        BarcodeReader bcr;
        /// <summary>
        /// Honeywell decode component; BarkodReferanslari creates a fresh instance on every attach.
        /// </summary>
        HSM.Embedded.Decoding.DecodeComponent Barkod;

        /// <summary>
        /// Stores the order context. Only belgeNo goes straight into its text box; order number and
        /// account text are copied in Load. The scanner is attached here, before the form is shown.
        /// </summary>
        public frmAnaForm(string ids, string sipNo,int cari, string cariBilgi, string belgeNo, bool birebir)
        {
            InitializeComponent();
            GelenId = ids;
            _cari = cari;
            _birebir = birebir;
            _sipNo = sipNo;
            txtBelgeNo.Text = belgeNo;
            _cariBilgisi = cariBilgi;
            BarkodReferanslari();

            // Shelf mode follows the warehouse's address-tracking setting, and this Visible value
            // later routes every scan.
            txtRafEkraniAc.Visible = clsTools.User.ambarBilgileri.AdresliTakip;
        }

        #region BARKOD OKUTMA
        /// <summary>
        /// Honeywell decode callback. On success it routes the text by shelf mode. On failure, a
        /// timeout plays the system sound and reports, a stop requested by the application is
        /// ignored, and any other decode error plays the sound and reports its message. If no
        /// decode exception is attached, the general exception message is reported. Any exception
        /// thrown while handling is shown in a message box titled OKUTMA HATASI.
        /// </summary>
        private void decodeComponent1_DecodeEvent
            (object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Success)
                {
                    if (txtRafEkraniAc.Visible)
                        RafGetir(e.Message);
                    else
                        UrunGetir(e.Message);
                }
                else
                {
                    if (e.DecodeException != null)
                    {
                        switch (e.DecodeException.ResultCode)
                        {
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimedOut:
                                {
                                    Barkod.Play(SoundTypes.System);
                                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                }
                                break;
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.StoppedByApplication:
                                break;
                            default:
                                {
                                    Barkod.Play(SoundTypes.System);
                                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                }
                                break;
                        }
                    }
                    else
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        /// <summary>
        /// Intermec callback. Carriage returns become spaces and the result is trimmed, so
        /// "8690123\r" becomes "8690123" before routing by shelf mode.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            String barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            if (txtRafEkraniAc.Visible)
            {
                RafGetir(barkod);
            }
            else
            {
                UrunGetir(barkod);
            }
        }

        /// <summary>
        /// Kept in a field so the same delegate is both attached to the reader and used to re-enter
        /// this method on the UI thread.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Makes sure InitReader runs once per attach cycle; BarkodKapatici clears it after
        /// terminating the reader.
        /// </summary>
        bool isReaderInitiated;

        /// <summary>
        /// Motorola read callback. Control.Invoke blocks until the UI thread has run the call, and
        /// the early return keeps the worker-thread pass from reading data too.
        /// </summary>
        void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            // If not on the main thread, asynchronously call this method on the main thread
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            // Get the data
            Symbol.Barcode.ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            // Device failure restarts the read, cancel does nothing, and a read timeout simply
            // starts another read. Success detaches the scanner, processes the text and
            // re-attaches. Any other result is reported, and an incompatible-read result closes
            // the form.
            switch (myReaderData.Result)
            {
                case Symbol.Results.E_SCN_DEVICEFAILURE:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                case Symbol.Results.CANCELED:
                    break;
                case Symbol.Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StartRead(false);
                    break;
                case Symbol.Results.SUCCESS:
                    String myString = myReaderData.Text;

                    // Terminates the reader and clears isReaderInitiated, so the
                    // BarkodReferanslari call below runs InitReader again before reading resumes.
                    BarkodKapatici();
                    if (this.txtRafEkraniAc.Visible)
                        RafGetir(myString);
                    else
                        UrunGetir(myString);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);
                    break;
                default:
                    // The message includes the result name, for example "Result = E_SCN_...", so
                    // the operator can report which failure occurred.
                    string myString2 = "Read Failed\n" + "Result = " + myReaderData.Result.ToString();
                    MessageBox.Show(myString2, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (myReaderData.Result == Symbol.Results.E_SCN_READINCOMPATIBLE)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        // Closing fires frmAnaForm_Closing, which detaches the scanner again.
                        this.Close();
                    }
                    break;
            }
        }
        /// <summary>
        /// Attaches scan events for the terminal type in clsTools.BarkodOkuyucu. Honeywell gets a
        /// new decode component configured by clsHoneywell_S60. Intermec receives its reader from
        /// clsIntermec. Motorola initialises the reader once, starts a read and attaches the notify
        /// handler. Any other terminal type attaches nothing, so only manual entry through
        /// txtBarkod works.
        /// </summary>
        void BarkodReferanslari() 
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent +=
                    new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // InitReader's result becomes the flag, so a failed init is retried on the next
                // attach.
                if (!isReaderInitiated)
                {
                    // Start reading
                    isReaderInitiated = myScanSampleAPI.InitReader();
                   
                }

                // StartRead(false) is called again after every processed read in
                // myReader_ReadNotify.
                myScanSampleAPI.StartRead(false);


                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Mirror of BarkodReferanslari. Removing a newly created delegate works because C#
        /// delegate equality compares target and method. For Motorola, the flag makes a second call
        /// do nothing until the reader is attached again.
        /// </summary>
        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod.DecodeEvent -=
                    new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;

                    // Cancel reading
                    myScanSampleAPI.DetachReadNotify();

                    // Deactivate the batter change notification
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }
        #endregion

        /// <summary>
        /// Fills the header text boxes, loads the order lines into liste, then builds the grid;
        /// every later change starts from this list.
        /// </summary>
        private void frmAnaForm_Load(object sender, EventArgs e)
        {
            txtCariBilgisi.Text = _cariBilgisi;
            txtSiparisNo.Text  = _sipNo;
            liste = clsKabulIslemler.Instance.SipSatirlar(GelenId);
            EkranTasarimi();
        }

        /// <summary>
        /// Rebuilds the grid from liste. With the filter on, a line with IM 10 and YM 10 is hidden,
        /// while IM 10 with YM 12 or YM 4 stays visible. The list is converted to a DataTable and
        /// given a table style whose mapping name equals the table name, which is how DataGrid
        /// matches a style to its source.
        /// </summary>
        void EkranTasarimi()
        {
            DataTable table = clsTools.ToDataTable(chkTamamlananEkrandanKalksin.Checked
                ? liste.Where(x => x.IM != x.YM).ToList()
                : liste);
            dataGrid1.DataSource = table;

            // Clearing first leaves exactly one style after each rebuild.
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle TableStyle = new DataGridTableStyle();
            TableStyle.MappingName = table.TableName;
            int i = 0;

            // Columns are styled by position in the table ToDataTable builds. 8 is code, 9
            // description, 10 unit, 11 IM, 12 YM. Every other column is kept but given width 0.
            // btnUrunBilgisi_Click and dataGrid1_DoubleClick read cells by these same positions.
            foreach (DataColumn column in table.Columns)
            {
                DataGridTextBoxColumn grdColumn = new DataGridTextBoxColumn();
                if (i == 8)
                {
                    if (chkKodu.Checked)
                    {
                        grdColumn.Width = chkKodu.Checked ? 60 : 110;
                        grdColumn.HeaderText = "KODU";
                    }
                    else
                        grdColumn.Width = 0;
                }
                else if (i == 9)
                {
                    if (chkAciklama.Checked)
                    {
                        // The description width follows the KODU box: 60 when the code column is
                        // shown, 110 when it is hidden.
                        grdColumn.Width = chkKodu.Checked ? 60 : 110;
                        grdColumn.HeaderText = "AÇIKLAMASI";
                    }
                    else
                        grdColumn.Width = 0;
                }
                else if (i == 10)
                {
                    if (chkBirim.Checked)
                    {
                        grdColumn.HeaderText = "BİRİM";
                        grdColumn.Width = 60;
                    }
                    else
                        grdColumn.Width = 0;
                }
                else if (i == 11)
                {
                    grdColumn.HeaderText = "İM";
                    grdColumn.Width = 60;
                }
                else if (i == 12)
                {
                    grdColumn.HeaderText = "YM";
                    grdColumn.Width = 50;
                }
                else
                    grdColumn.Width = 0;
                
                grdColumn.MappingName = column.ColumnName;
                TableStyle.GridColumnStyles.Add(grdColumn);
                i++;
            }
            this.dataGrid1.TableStyles.Add(TableStyle);
        }

        /// <summary>
        /// Scanner API object used only by the Motorola branches of the attach and detach methods.
        /// </summary>
        API myScanSampleAPI = new API();
        /// <summary>
        /// The session state: each element is an order line whose IM is the requested and YM the
        /// received quantity. Satirlar holds the recorded receipts and Adresler the shelf
        /// placements, which the save routine turns into database rows.
        /// </summary>
        List<clsOkunanUrun> liste = new List<clsOkunanUrun>();
        /// <summary>
        /// Handles a product barcode. The product is looked up, then matched to order lines by unit
        /// and item id. Several matches let the operator pick one in frmCiftSiparis, one match is
        /// used directly, and none is reported. Lot-tracked products go through the lot dialog;
        /// others through a quantity dialog. The scanner is detached at entry and re-attached on
        /// every exit path.
        /// </summary>
        void UrunGetir(string barkod)
        {
            BarkodKapatici();
            int secilenSatirID = 0;
            clsBarkodOku result = clsKabulIslemler.Instance.urunGetir(barkod);
            if (result != null)
            {
                // The same unit-and-item filter is evaluated up to three times; each is a fresh
                // pass over liste.
                if (liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID).ToList().Count > 1)
                {
                    frmCiftSiparis cift = new frmCiftSiparis(liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID).ToList());
                    cift.ShowDialog();
                    secilenSatirID = cift.secilenSatir;

                    // A selected row id of 0 means the dialog was closed without a choice. The
                    // early return skips the common tail, so the scanner is re-attached here.
                    if (secilenSatirID == 0)
                    {
                        MessageBox.Show("Okutulan Ürünün Bulunduğu Satırı Seçiniz.\nÜrünü tekrar okutunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        BarkodReferanslari();
                        return;
                    }
                }
                else if (liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID).ToList().Count == 1)
                {
                    secilenSatirID = liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID).First().SiparisSatirID;
                }
                else
                {
                    // The barcode exists in the system but matches no line of these orders; the
                    // early return skips the tail, so the grid rebuild and re-attach happen here.
                    MessageBox.Show("Okutulan Barkod Siparişte Kayıtlı Değildir.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    EkranTasarimi();
                    BarkodReferanslari();
                    return;
                }

                // Lot-tracked product: the dialog gets the line's requested quantity and is
                // pre-filled with lots already recorded for this line and unit, so the operator
                // edits rather than re-enters them.
                if (result.SERILOT)
                {
                    frmSeriLotSecimi frmSeriLotSecimi = new frmSeriLotSecimi();
                    // First() takes the first line with this order-line id; it exists because
                    // secilenSatirID came from a matching line.
                    frmSeriLotSecimi.Miktar = liste.Where(x => x.SiparisSatirID == secilenSatirID).First().IM;
                    foreach (clsOkunanUrun item in liste.Where(x => x.BirimID == result.BIRIMID && x.SiparisSatirID == secilenSatirID).ToList())
                    {
                        foreach (var item2 in item.Satirlar.Where(x => x.Birim_Id == item.BirimID && x.ID == secilenSatirID).ToList())
                        {
                            foreach (clsSeriLotlar item3 in item2.SeriLotlar.Where(x => x.BirimID == item2.Birim_Id).ToList())
                            {
                                // The list is created only when a recorded lot exists, so the
                                // dialog opens with a null list on the first scan of a line.
                                if (frmSeriLotSecimi.liste == null)
                                    frmSeriLotSecimi.liste = new List<clsSeriLot>();

                                frmSeriLotSecimi.liste.Add(new clsSeriLot
                                {
                                    Aciklama = item3.Aciklama,
                                    Birim = item3.Birim,
                                    BirimID = item3.BirimID,
                                    Durum = item3.Durum,
                                    LotNo = item3.LotNo,
                                    Miktar = item3.Miktar,
                                    YuklenecekMiktar = item3.YuklenecekMiktar,
                                    SKT = item3.SKT
                                });
                            }
                        }
                    }

                    frmSeriLotSecimi.Birim = result.BIRIM;
                    frmSeriLotSecimi.BirimID = result.BIRIMID;
                    frmSeriLotSecimi.ShowDialog();
                    // A non-null list after the dialog is taken as the new lot set for the line; a
                    // null list changes nothing.
                    if (frmSeriLotSecimi.liste != null)
                    {
                        foreach (clsOkunanUrun item in liste.Where(x => x.BirimID == result.BIRIMID && x.SiparisSatirID == secilenSatirID).ToList())
                        {
                            // First receipt for this line: one entry is created with the line's IM
                            // and current YM, then each lot is added and its quantity added on
                            // top. With YM 0 and lots of 4 and 6 the entry reaches 10.
                            if (item.Satirlar.Count == 0)
                            {
                                item.Satirlar.Add
                                (new
                                    clsSatirlar()
                                {
                                    Aciklamasi = item.Aciklamasi,
                                    BaslikID = 0,
                                    Birim = item.Birim,
                                    Birim_Id = item.BirimID,
                                    Item_ID = item.ItemID,
                                    ID = secilenSatirID,
                                    IstenilenMiktar = item.IM,
                                    Kodu = item.Kodu,
                                    Serilot = true,
                                    YuklenenMiktar = item.YM,
                                    SecilenSatir = secilenSatirID,
                                    SeriLotlar = new List<clsSeriLotlar>()
                                });

                                foreach (clsSeriLot item2 in frmSeriLotSecimi.liste)
                                {
                                    item.Satirlar[0].SeriLotlar.Add
                                    (new clsSeriLotlar()
                                    {
                                        Aciklama = item2.Aciklama,
                                        Birim = item2.Birim,
                                        BirimID = item2.BirimID,
                                        FisNo = item2.FisNo,
                                        Gui = item2.Gui,
                                        ID = item2.ID,
                                        Miktar = item2.Miktar,
                                        LotNo = item2.LotNo,
                                        SKT = item2.SKT
                                    });
                                    // Single() finds the entry just created, the only one with
                                    // this id at this point.
                                    item.Satirlar.Single(x => x.ID == secilenSatirID).YuklenenMiktar += item2.Miktar;
                                }
                            }
                            else
                            {
                                // Later receipts replace rather than add. Each matching entry's
                                // lots are cleared and its quantity reset to 0, then rebuilt from
                                // the dialog list. An entry at 10 given lots of 2 and 5 ends at 7.
                                foreach (clsSatirlar item2 in item.Satirlar.Where(x => x.ID == secilenSatirID && x.Birim_Id == result.BIRIMID).ToList())
                                {
                                    item2.SeriLotlar.Clear();
                                    item2.YuklenenMiktar = 0;
                                    foreach (clsSeriLot item3 in frmSeriLotSecimi.liste)
                                    {
                                        item2.SeriLotlar.Add
                                        (new clsSeriLotlar()
                                        {
                                            Aciklama = item3.Aciklama,
                                            Birim = item3.Birim,
                                            BirimID = item3.BirimID,
                                            FisNo = item3.FisNo,
                                            Gui = item3.Gui,
                                            ID = item3.ID,
                                            Miktar = item3.Miktar,
                                            LotNo = item3.LotNo,
                                            SKT = item3.SKT
                                        });
                                        item2.YuklenenMiktar += item3.Miktar;
                                    }
                                }
                            }
                            // YM is recomputed as the sum of all entries of the line, including
                            // entries of other units.
                            item.YM = item.Satirlar.Sum(x => x.YuklenenMiktar);
                        }

                        EkranTasarimi();
                    }
                }
                else
                {
                    {
                        // Non-lot product: frmOkutulanUrun gets the requested quantity, the
                        // looked-up product data and the scanned text, and returns the entered
                        // quantity in satir.Miktar.
                        EVSAZO.AdresBilgisi.frmOkutulanUrun urn = new EVSAZO.AdresBilgisi.frmOkutulanUrun();
                        urn.IstenenMiktar = liste.Where(x => x.SiparisSatirID == secilenSatirID).First().IM;
                        urn.satir = new EVSAZO._DepoSayim.clsSatirlar
                        {
                            Aciklamasi = result.ACIKLAMASI,
                            BirimID = result.BIRIMID,
                            Birim = result.BIRIM,
                            Carpan1 = result.CARPAN1,
                            Carpan2 = result.CARPAN2,
                            ID = result.ITEMID,
                            Kategori = result.KATEGORI,
                            Kodu = result.KODU,
                            SeriLot = result.SERILOT,
                            SeriLotSatirlari = new List<EVSAZO._DepoSayim.LotSayim>(),
                            AnaBirim = ""
                        };
                        urn.OkutulanBarkod = barkod;
                        urn.ShowDialog();
                        // A quantity of 0 is taken as cancelled and records nothing.
                        if (urn.satir.Miktar != 0)
                        {
                            // Each confirmed scan appends a new entry with IstenilenMiktar 0, so
                            // quantities accumulate. Scanning 5 and then 3 on one line gives YM 8.
                            if (liste.Select(x => x.BirimID).ToList().Contains(urn.satir.BirimID))
                                foreach (clsOkunanUrun item in liste.Where(x => x.BirimID == urn.satir.BirimID && x.SiparisSatirID == secilenSatirID).ToList())
                                {
                                    item.Satirlar.Add
                                    (new clsSatirlar()
                                    {
                                        ID = secilenSatirID,
                                        SecilenSatir = secilenSatirID,
                                        Item_ID = item.ItemID,
                                        Kodu = urn.satir.Kodu,
                                        Aciklamasi = urn.satir.Aciklamasi,
                                        Birim = urn.satir.Birim,
                                        Birim_Id = urn.satir.BirimID,
                                        IstenilenMiktar = 0,
                                        YuklenenMiktar = urn.satir.Miktar,
                                        SeriLotlar = new List<clsSeriLotlar>(),
                                        Serilot = item.SeriLot,
                                        BaslikID = item.SiparisBaslikID
                                    });
                                    item.YM = item.Satirlar.Sum(x => x.YuklenenMiktar);
                                }

                            EkranTasarimi();
                        }
                    }
                }
            }
            else
                MessageBox.Show("Okutulan Barkod Sistemde Kayıtlı Değildir.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            EkranTasarimi();
            BarkodReferanslari();
        }

        /// <summary>
        /// Shelf-barcode entry point; all work happens in RafAc.
        /// </summary>
        void RafGetir(string barkod)
        {
            RafAc(barkod);
        }
        /// <summary>
        /// Opens the shelf screen for a shelf code, or for none when the code is empty. The whole
        /// list is handed over, and it is taken back and the grid rebuilt unless the dialog reports
        /// Onaylanmadi. The scanner is detached for the dialog's lifetime.
        /// </summary>
        void RafAc(string rafNo)
        {
            BarkodKapatici();
            frmAdresBilgisi frmAdresBilgisi = new frmAdresBilgisi(rafNo, false);

            frmAdresBilgisi.gelenListe = liste;
            frmAdresBilgisi.ShowDialog();

            if (!frmAdresBilgisi.Onaylanmadi)
            {
                liste = frmAdresBilgisi.gelenListe;
                EkranTasarimi();
            }

            BarkodReferanslari();
        }

        private void txtRafEkraniAc_Click(object sender, EventArgs e)
        {
            // No shelf code: the shelf screen opens without a preselected shelf.
            RafAc("");
        }

        /// <summary>
        /// After confirmation, clears all receipts of the grid's current row. The visible list is
        /// rebuilt with the same filter as EkranTasarimi so the grid row number indexes the right
        /// line. The range check covers an empty grid after filtering.
        /// </summary>
        private void btnSecilenSatiriSifirla_Click(object sender, EventArgs e)
        {
            if (liste.Count > 0)
            {
                if (MessageBox.Show("Seçilen Satır Sıfırlanacaktır.\nOnaylıyor musunuz?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    List<clsOkunanUrun> gorunenListe = chkTamamlananEkrandanKalksin.Checked
                        ? liste.Where(x => x.IM != x.YM).ToList()
                        : liste;
                    int satirNo = dataGrid1.CurrentCell.RowNumber;
                    if (satirNo >= 0 && satirNo < gorunenListe.Count)
                    {
                        // Entries, shelf placements and YM are all cleared so the row returns to
                        // an unreceived state; with the filter on it reappears in the grid.
                        gorunenListe[satirNo].Satirlar.Clear();
                        gorunenListe[satirNo].Adresler.Clear();
                        gorunenListe[satirNo].YM = 0;
                    }
                    EkranTasarimi();
                }
            }
        }

        /// <summary>
        /// Shared by all four checkboxes: any change in column visibility or filtering rebuilds the
        /// grid.
        /// </summary>
        private void Kolon_Ayarla(object sender, EventArgs e)
        {
            EkranTasarimi();
        }

        #region FORM DAVRANIŞLARI
        
        /// <summary>
        /// Discards the session after confirmation; nothing in liste is saved.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşleminiz İptal Edilecektir.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
                this.Close();
        }

        /// <summary>
        /// Runs on every close, including after a save, so the scanner is always released when the
        /// form goes away.
        /// </summary>
        private void frmAnaForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BarkodKapatici();
        }
        /// <summary>
        /// Saves the session as a receipt. An empty list is refused, and when _birebir is set any
        /// over-receipt blocks the save (IM 10 with YM 12 is refused). After confirmation a
        /// document number is fetched and may be edited. The header is inserted, then rows are
        /// written per line, with lot rows and shelf movements in address-tracking mode. Finally a
        /// stored procedure runs on the header and it is marked saved.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            if (liste == null || liste.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }

            if (_birebir)
            {
                if (liste.Count(x => x.IM < x.YM) > 0)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,
                        "İŞLEM YAPILAN SİPARİŞTE FAZLA MAL KABUL YAPAMAZSINIZ.").ShowDialog();
                    return;
                }
            }

            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes)
            {
                // The stored procedure name is built from the company code; FIS_TIPI 3 asks for a
                // number of the same type 3 used in the header and row inserts.
                string fisNo = clsExtension._ToString(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu,
                   CommandType.StoredProcedure, new KomutArgumanlari_[] {
                    new KomutArgumanlari_(){ Parametre=3, ParametreAdi="@FIS_TIPI" },
                    new KomutArgumanlari_(){ Parametre=string.Empty, ParametreAdi="@FIS_NO" } 
                   }));
                frmIrsNo frmIrsNo = new frmIrsNo();
                frmIrsNo.irsNo_ = fisNo;
                frmIrsNo.ShowDialog();

                fisNo = frmIrsNo.irsNo_;
                // The header insert returns its new identity through SCOPE_IDENTITY in the same
                // batch; the time is stored as a number from SaatiSayiya, with seconds passed as
                // 0.
                int baslikID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                        string.Format(@"INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, YUKLEME_DAGITIM, CARI_ID,TERMINAL) VALUES (@FIS_NO, @BELGE_NO, '', GETDATE(), @SAAT, @AMBAR_ID1, 3, '', GETDATE(), @EKLEYEN_ID, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 0, 1, 1, 1, @CARI,@TERMINAL); SELECT SCOPE_IDENTITY()",
                        clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new[] 
                    {
                        new KomutArgumanlari_{ Parametre=fisNo, ParametreAdi="@FIS_NO" },
                        new KomutArgumanlari_{ Parametre = txtBelgeNo.Text, ParametreAdi = "@BELGE_NO" },
                        new KomutArgumanlari_{ Parametre=clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0), ParametreAdi="@SAAT" },
                        new KomutArgumanlari_{ Parametre=clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID1" },
                        new KomutArgumanlari_{ Parametre=clsTools.User.ID, ParametreAdi="@EKLEYEN_ID" },
                        new KomutArgumanlari_{ Parametre=_cari, ParametreAdi="@CARI" },
                        new KomutArgumanlari_{ Parametre=1, ParametreAdi="@TERMINAL" }
                    });

                if (baslikID > 0)
                {
                    // Row numbers run across the whole document, not per line. Two lines with two
                    // and one entries get rows 1, 2 and 3.
                    int satirNo = 1;
                    foreach (clsOkunanUrun item in liste)
                    {
                        // Address tracking writes one row per shelf placement of the line, using
                        // the placement quantity. Otherwise one row is written per recorded entry,
                        // using its received quantity.
                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                        {
                            foreach (clsAdresler adres in item.Adresler)
                            {
                                int Carpan1 = 0, Carpan2 = 0;
                                // Multipliers start at 0 and stay 0 when the unit row is missing;
                                // if several rows came back, the last one would win.
                                foreach (DataRow dRow in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                                    string.Format(@"SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu),
                                    CommandType.Text, new KomutArgumanlari_[]
                                    {
                                        new KomutArgumanlari_{ Parametre=adres.BirimId, ParametreAdi="@ID" }
                                    }).Rows)
                                {
                                    Carpan1 = clsExtension._ToIntegerR(dRow[0]);
                                    Carpan2 = clsExtension._ToIntegerR(dRow[1]);
                                }

                                int FSATIR_ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                       string.Format(@"INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,SIPARIS_SATIR_ID, SIPARIS_BASLIK_ID, LINK_KAYIT_GUI) VALUES (@BASLIK_ID, @AMBAR_ID, 3, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @SIPARIS_SATIR_ID, @SIPARIS_BASLIK_ID, @LINK_KAYIT_GUI); SELECT SCOPE_IDENTITY()",
                                    clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new[] 
                                    {
                                        new KomutArgumanlari_{ Parametre=baslikID, ParametreAdi="@BASLIK_ID" },
                                        new KomutArgumanlari_{ Parametre=clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID" },
                                        new KomutArgumanlari_{ Parametre=item.ItemID, ParametreAdi="@ITEM_ID" },
                                        new KomutArgumanlari_{ Parametre=adres.BirimId, ParametreAdi="@BIRIM_ID" },
                                        new KomutArgumanlari_{ Parametre=adres.Miktar, ParametreAdi="@MIKTAR" },
                                        new KomutArgumanlari_{ Parametre=satirNo, ParametreAdi="@SATIR_NO" },
                                        new KomutArgumanlari_{ Parametre=item.SeriLot, ParametreAdi="@SERILOT" },
                                        new KomutArgumanlari_{ Parametre=Carpan1, ParametreAdi="@CARPAN1" },
                                        new KomutArgumanlari_{ Parametre=Carpan2, ParametreAdi="@CARPAN2" },
                                        new KomutArgumanlari_{ Parametre=item.SiparisSatirID, ParametreAdi="@SIPARIS_SATIR_ID" },
                                        new KomutArgumanlari_{ Parametre=item.SiparisBaslikID, ParametreAdi="@SIPARIS_BASLIK_ID" },
                                        new KomutArgumanlari_{ Parametre=clsExtension._ToString(item.LinkKayitGui), ParametreAdi="@LINK_KAYIT_GUI" }
                                    });
                                satirNo++;

                                // Lot rows are inserted first and their new ids are stored back
                                // into item3.ID; the movement block below reads those ids as
                                // LOT_ID, so the two blocks must stay in this order.
                                if (item.SeriLot)
                                {
                                    if (adres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (clsSatirlar item2 in adres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (clsSeriLotlar item3 in item2.SeriLotlar)
                                            {
                                                item3.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                    string.Format(@"INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (3, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu),
                                                        CommandType.Text, 60, new[] 
                                                    {
                                                        new KomutArgumanlari_{ Parametre=FSATIR_ID, ParametreAdi="@SATIR_ID" }, 
                                                        new KomutArgumanlari_{ Parametre=item.ItemID, ParametreAdi="@ITEM_ID" }, 
                                                        new KomutArgumanlari_{ Parametre=item.BirimID, ParametreAdi="@BIRIM_ID" }, 
                                                        new KomutArgumanlari_{ Parametre=item3.Miktar, ParametreAdi="@MIKTAR" }, 
                                                        new KomutArgumanlari_{ Parametre=item3.LotNo, ParametreAdi="@LOT_NO" }, 
                                                        new KomutArgumanlari_{ Parametre=item3.Aciklama, ParametreAdi="@ACIKLAMA" },
                                                        new KomutArgumanlari_{ Parametre=item3.SKT, ParametreAdi="@SKT" },
                                                        new KomutArgumanlari_{ Parametre=clsTools.User.ID, ParametreAdi="@PERSONEL_ID" },
                                                        new KomutArgumanlari_{ Parametre=clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID" } 
                                                    });
                                            }
                                        }
                                    }
                                }

                                if (item.SeriLot)
                                {
                                    if (adres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (clsSatirlar item2 in adres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {

                                            foreach (clsSeriLotlar item3 in item2.SeriLotlar)
                                            {

                                                // The address is looked up again for each lot to
                                                // fill the long and short descriptions of the
                                                // movement.
                                                EVSAZO.YeniAdresleme.clsAdres yAdress = YeniAdresleme.clsSevkiyatYonetimiVol2.Instance.AdresGetir(adres.AdresID);

                                                // Lot movements carry the lot's YuklenecekMiktar,
                                                // while the non-lot branch uses the placement
                                                // quantity.
                                                EVSAZO.YeniAdresleme.clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new EVSAZO.YeniAdresleme.clsSevkiyatvol2
                                                {
                                                    ADRESID = adres.AdresID,
                                                    UZUN_ACIKLAMA = yAdress.UzunAdres,
                                                    KISA_ACIKLAMA = yAdress.KisaAdres,
                                                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                                    BIRIM_ID = item.BirimID,
                                                    CARPAN_1 = Carpan1,
                                                    CARPAN_2 = Carpan2,
                                                    FSATIR_ID = FSATIR_ID,
                                                    G_C = false,
                                                    ITEM_ID = item.ItemID,
                                                    LOT_ID = item3.ID,
                                                    LOT_NO = item3.LotNo,
                                                    SAYIM_ID = 0,
                                                    SIPARIS_SID = 0,
                                                    TALEP_ID = 0,
                                                    TARIH = DateTime.Now,
                                                    PERSONEL = clsTools.User.ID,
                                                    MIKTAR = item3.YuklenecekMiktar,
                                                    TIP = 3

                                                });
                                            }
                                        }
                                    }
                                }
                                else
                                {

                                    // Non-lot placement: one movement per address with lot id 0
                                    // and an empty lot number.
                                    EVSAZO.YeniAdresleme.clsAdres yAdress = YeniAdresleme.clsSevkiyatYonetimiVol2.Instance.AdresGetir(adres.AdresID);

                                    EVSAZO.YeniAdresleme.clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new EVSAZO.YeniAdresleme.clsSevkiyatvol2
                                    {
                                        ADRESID = adres.AdresID,
                                        UZUN_ACIKLAMA = yAdress.UzunAdres,
                                        KISA_ACIKLAMA = yAdress.KisaAdres,
                                        AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                        BIRIM_ID = item.BirimID,
                                        CARPAN_1 = Carpan1,
                                        CARPAN_2 = Carpan2,
                                        FSATIR_ID = FSATIR_ID,
                                        G_C = false,
                                        ITEM_ID = item.ItemID,
                                        LOT_ID = 0,
                                        LOT_NO = "",
                                        SAYIM_ID = 0,
                                        SIPARIS_SID = 0,
                                        TALEP_ID = 0,
                                        TARIH = DateTime.Now,
                                        PERSONEL = clsTools.User.ID,
                                        MIKTAR = adres.Miktar,
                                        TIP = 3

                                    });
                                }
                            }

                        }
                        else
                        {
                            // No address tracking: each recorded entry becomes a row, and its lots
                            // are inserted without keeping their new ids.
                            foreach (clsSatirlar item2 in item.Satirlar)
                            {

                                int Carpan1 = 0, Carpan2 = 0;
                                foreach (DataRow dRow in MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                                    string.Format(@"SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu),
                                    CommandType.Text, new KomutArgumanlari_[]
                                    {
                                        new KomutArgumanlari_{ Parametre=item2.Birim_Id, ParametreAdi="@ID" }
                                    }).Rows)
                                {
                                    Carpan1 = clsExtension._ToIntegerR(dRow[0]);
                                    Carpan2 = clsExtension._ToIntegerR(dRow[1]);
                                }

                                int FSATIR_ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                       string.Format(@"INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,SIPARIS_SATIR_ID, SIPARIS_BASLIK_ID, LINK_KAYIT_GUI) VALUES (@BASLIK_ID, @AMBAR_ID, 3, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @SIPARIS_SATIR_ID, @SIPARIS_BASLIK_ID, @LINK_KAYIT_GUI); SELECT SCOPE_IDENTITY()",
                                    clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new[] 
                                    {
                                        new KomutArgumanlari_{ Parametre=baslikID, ParametreAdi="@BASLIK_ID" },
                                        new KomutArgumanlari_{ Parametre=clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID" },
                                        new KomutArgumanlari_{ Parametre=item2.Item_ID, ParametreAdi="@ITEM_ID" },
                                        new KomutArgumanlari_{ Parametre=item2.Birim_Id, ParametreAdi="@BIRIM_ID" },
                                        new KomutArgumanlari_{ Parametre=item2.YuklenenMiktar, ParametreAdi="@MIKTAR" },
                                        new KomutArgumanlari_{ Parametre= satirNo, ParametreAdi="@SATIR_NO" },
                                        new KomutArgumanlari_{ Parametre= Carpan1, ParametreAdi="@CARPAN1" },
                                        new KomutArgumanlari_{ Parametre= Carpan2, ParametreAdi="@CARPAN2" },
                                        new KomutArgumanlari_{ Parametre= item.SiparisSatirID, ParametreAdi="@SIPARIS_SATIR_ID" },
                                        new KomutArgumanlari_{ Parametre= item.SiparisBaslikID, ParametreAdi="@SIPARIS_BASLIK_ID" },
                                        new KomutArgumanlari_{ Parametre= item.SeriLot, ParametreAdi="@SERILOT" },
                                         new KomutArgumanlari_{ Parametre=clsExtension._ToString(item.LinkKayitGui), ParametreAdi="@LINK_KAYIT_GUI" }
                                    });
                                satirNo++;

                                if (item.SeriLot)
                                {
                                    foreach (clsSeriLotlar item3 in item2.SeriLotlar)
                                    {
                                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect,
                                            string.Format(@"INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (3, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0)", clsTools.User.firmaBilgileri.FirmaKodu),
                                           CommandType.Text, new[] 
                                    {
                                        new KomutArgumanlari_{ Parametre=FSATIR_ID, ParametreAdi="@SATIR_ID" }, 
                                        new KomutArgumanlari_{ Parametre=item.ItemID, ParametreAdi="@ITEM_ID" }, 
                                        new KomutArgumanlari_{ Parametre=item.BirimID, ParametreAdi="@BIRIM_ID" }, 
                                        new KomutArgumanlari_{ Parametre=item3.Miktar, ParametreAdi="@MIKTAR" }, 
                                        new KomutArgumanlari_{ Parametre=item3.LotNo, ParametreAdi="@LOT_NO" }, 
                                        new KomutArgumanlari_{ Parametre=item3.Aciklama, ParametreAdi="@ACIKLAMA" },
                                        new KomutArgumanlari_{ Parametre=item3.SKT, ParametreAdi="@SKT" },
                                        new KomutArgumanlari_{ Parametre=clsTools.User.ID, ParametreAdi="@PERSONEL_ID" },
                                         new KomutArgumanlari_{ Parametre=clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID" } 
                                    });
                                    }
                                }
                            }
                        }
                    }

                    // The confirmation appears before the header stored procedure and the
                    // KAYDEDILDI update; both run only after the operator dismisses it.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
                    MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"sp_Fis_Baslik_{0}", clsTools.User.firmaBilgileri.FirmaKodu),
                            CommandType.StoredProcedure, new KomutArgumanlari_[] 
                    { 
                        new KomutArgumanlari_{ Parametre=baslikID, ParametreAdi="@baslikID" }
                    });

                    // The header is flagged as saved only after all its rows, lots and movements
                    // have been written.
                    MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"UPDATE LANRERO_{0}_FBASLIK SET KAYDEDILDI = 1 WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu),
                        CommandType.Text, new KomutArgumanlari_[]
                    {
                        new KomutArgumanlari_{ Parametre=baslikID, ParametreAdi="@ID" }
                    });

                    // Closing also runs frmAnaForm_Closing, which detaches the scanner.
                    this.Close();
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Başlık Kayıt Esnasında Hata").ShowDialog();
            }
        }
        #endregion

        /// <summary>
        /// Opens product information for the current grid row's code, read from column 8, which
        /// EkranTasarimi labels KODU. With an empty grid it opens blank without searching. The
        /// scanner is detached while the dialog is open.
        /// </summary>
        private void btnUrunBilgisi_Click(object sender, EventArgs e)
        {
            BarkodKapatici();

            string UrunKodu = string.Empty;
            bool otomatikAra = false;
            if (dataGrid1.DataSource != null)
                if (BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    UrunKodu = clsExtension._ToString(dataGrid1[dataGrid1.CurrentCell.RowNumber, 8]);
                    otomatikAra = true;
                }

            EVSAZO._UrunBilgisi.frmUrunBilgisi frmUrunBilgisi = new EVSAZO._UrunBilgisi.frmUrunBilgisi();
            frmUrunBilgisi.OtomatikAra = otomatikAra;
            frmUrunBilgisi.UrunKodu = UrunKodu;
            frmUrunBilgisi.ShowDialog();
            BarkodReferanslari();
        }

        /// <summary>
        /// Opens the multiplier view with column 2 of the current row as an integer and column 12,
        /// labelled YM in EkranTasarimi, as a double; nothing happens on an empty grid.
        /// </summary>
        private void dataGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (dataGrid1.DataSource != null)
                if (BindingContext[dataGrid1.DataSource].Count > 0)
                    new frmCarpanMiktarlari(clsTools.Veri_Getir_Int(dataGrid1, 2), clsTools.Veri_Getir_Double(dataGrid1, 12)).ShowDialog();
        }

        /// <summary>
        /// Manual entry path. It routes on AdresliTakip directly, the same flag the constructor
        /// copies into the shelf button's visibility.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            if (clsTools.User.ambarBilgileri.AdresliTakip)
                RafGetir(txtBarkod.Text);
            else
                UrunGetir(txtBarkod.Text);
        }

        /// <summary>
        /// Enter in the barcode box acts like pressing ARA, so keyboard-wedge scanners and typed
        /// codes follow the same path.
        /// </summary>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnAra_Click(null, null);
        }
    }
}
