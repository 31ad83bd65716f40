/*
 * Runs a handheld warehouse-exit screen for one controlled request: it loads the request's lines
 * into liste, lets the operator scan products (or shelf addresses when address tracking is on) to
 * fill the loaded quantities, and saves the result as a document header with lines, lot rows and
 * address movements. Scans from the Honeywell, Intermec or Motorola_9200 readers all reach
 * RafGetir or UrunGetir, which switch the reader off with BarkodKapatici while their dialogs are
 * open and switch it back on with BarkodReferanslari before each return. liste is the shared
 * state: scanning and the shelf dialog change its YM, Satirlar and Adresler, EkranTasarimi draws
 * it into dataGrid1, and btnKaydet_Click reads it to build the database rows. Saving runs the
 * optional negative-stock check, the critical-stock check and the over-shipment check in that
 * order, then asks for confirmation; the save path closes the form only when the header insert
 * returns a positive ID.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using DecodeAssembly = HSM.Embedded.Decoding.DecodeAssembly;
using Sound = HSM.Embedded.Hardware.Sound;
using Intermec.DataCollection;
using Microsoft.WindowsCE.Forms;
using EVSAZO.AdresBilgisi;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.KontrolluIslemler.SEVKIYAT;
using EVSAZO.YeniAdresleme;
using Symbol;
using Symbol.Barcode;

#endregion

namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_cikis
{
	public class frmAnaSayfa : Form
    {
        /// <summary>
        /// Container released in Dispose when it is non-null.
        /// </summary>
        IContainer components;
        private DataGrid dataGrid1;
        private TextBox txtCikisAmbar;
        private Panel panel1;
        private LinkLabel btnSecilenSatirSifirla;
        private Button txtRafEkraniAc;
        private TabPage tabPage2;
        private TextBox txtSiparisNo;
        private Label label3;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label5;
        private Label label1;
        private TextBox txtTalepAmbar;
        private MenuItem btnKaydet;
        private MenuItem btnKapat;
        private MainMenu mainMenu1;
        private Button btnUrunBilgisi;
        private TextBox txtBelgeNo;
        private Label label2;
        private CheckBox chkKategori;
        private CheckBox chkBirim;
        private CheckBox chkKodu;
        private CheckBox chkAciklama;
        /// <summary>
        /// Request lines for this document. Load replaces it with TalepSatirlar, RafGetir may
        /// replace it with the shelf dialog's list, and UrunGetir and the reset link change its
        /// items in place; the grid and the save both read it.
        /// </summary>
        private List<clsOkunanUrun> liste = new List<clsOkunanUrun>();
        /// <summary>
        /// When checked, lines whose IM equals YM are left out of the grid. The reset handler
        /// applies the same filter, so a grid row index points to the same item in both places.
        /// </summary>
        private CheckBox chkTamamlananEkrandanKalksin;
        private string GelenId;
        private string _sipNo;
        /// <summary>
        /// Written to the header's BELGE_NO and shown in txtBelgeNo.
        /// </summary>
        private string _belgeNo;
        /// <summary>
        /// Used here only to show the exit warehouse name; the header's AMBAR_ID1 and each line's
        /// AMBAR_ID come from the user's DEPO_ID instead.
        /// </summary>
        private int CikisAmbar;
        /// <summary>
        /// Direction of the operation. It chooses between the two type codes in every insert, and
        /// only Depo_Cikis prints the document after saving.
        /// </summary>
        private clsKontrolluTalepler.IslemYonu _yon;
        /// <summary>
        /// Requesting warehouse; it becomes the header's AMBAR_ID2 and the AMBAR_ID of the mirrored
        /// lines and lots written when the request came from production.
        /// </summary>
        private int TalepEdenAmbar;
        /// <summary>
        /// When true, the save refuses any line whose loaded quantity YM is above the requested IM.
        /// </summary>
        private bool _fazlaEngel;
        /// <summary>
        /// Intermec reader; clsIntermec.barkodAyarlayici fills it through an out parameter each
        /// time the reader is switched on.
        /// </summary>
        private BarcodeReader bcr;
        /// <summary>
        /// Honeywell decode component; BarkodReferanslari creates a new one on every Honeywell
        /// call.
        /// </summary>
        private DecodeComponent Barkod;
        /// <summary>
        /// Motorola_9200 reader wrapper; it is created once with the form and started and stopped
        /// through InitReader, StartRead and TermReader.
        /// </summary>
        private API myScanSampleAPI = new API();
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke when it has
        /// to move itself onto the UI thread.
        /// </summary>
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// True between a successful InitReader and the next BarkodKapatici. It stops the reader
        /// from being started twice and lets repeated close calls do nothing.
        /// </summary>
        private bool isReaderInitiated;
        /// <summary>
        /// Lots returned by the last lot dialog in UrunGetir; each one is copied into the chosen
        /// line's Satirlar[0].SeriLotlar.
        /// </summary>
        List<clsSeriLotlar> gelenSeriLotlar = new List<clsSeriLotlar>();

        /// <summary>
        /// Releases the components container when disposing and then lets the base Form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 240-pixel layout: a PARAMETRELER tab with the document numbers and warehouse
        /// names, a SATIRLAR tab with the grid and its column toggles, two buttons docked at the
        /// bottom and a KAYDET/KAPAT menu. All five check boxes are wired to
        /// chkTasarim_CheckStateChanged, so any toggle redraws the grid, and Load and Closing are
        /// wired to the loading and scanner-release handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.txtCikisAmbar = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkKategori = new System.Windows.Forms.CheckBox();
            this.chkBirim = new System.Windows.Forms.CheckBox();
            this.btnSecilenSatirSifirla = new System.Windows.Forms.LinkLabel();
            this.chkKodu = new System.Windows.Forms.CheckBox();
            this.chkAciklama = new System.Windows.Forms.CheckBox();
            this.txtRafEkraniAc = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtSiparisNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtBelgeNo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTalepAmbar = new System.Windows.Forms.TextBox();
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnUrunBilgisi = new System.Windows.Forms.Button();
            this.chkTamamlananEkrandanKalksin = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Bisque;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 68);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 117);
            this.dataGrid1.TabIndex = 12;
            // 
            // txtCikisAmbar
            // 
            this.txtCikisAmbar.Location = new System.Drawing.Point(7, 108);
            this.txtCikisAmbar.Multiline = true;
            this.txtCikisAmbar.Name = "txtCikisAmbar";
            this.txtCikisAmbar.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtCikisAmbar.Size = new System.Drawing.Size(226, 22);
            this.txtCikisAmbar.TabIndex = 28;
            this.txtCikisAmbar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkKategori);
            this.panel1.Controls.Add(this.chkTamamlananEkrandanKalksin);
            this.panel1.Controls.Add(this.chkBirim);
            this.panel1.Controls.Add(this.btnSecilenSatirSifirla);
            this.panel1.Controls.Add(this.chkKodu);
            this.panel1.Controls.Add(this.chkAciklama);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 68);
            // 
            // chkKategori
            // 
            this.chkKategori.Location = new System.Drawing.Point(7, 7);
            this.chkKategori.Name = "chkKategori";
            this.chkKategori.Size = new System.Drawing.Size(101, 20);
            this.chkKategori.TabIndex = 31;
            this.chkKategori.Text = "KATEGORİ";
            this.chkKategori.CheckStateChanged += new System.EventHandler(this.chkTasarim_CheckStateChanged);
            // 
            // chkBirim
            // 
            this.chkBirim.Checked = true;
            this.chkBirim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBirim.Location = new System.Drawing.Point(85, 27);
            this.chkBirim.Name = "chkBirim";
            this.chkBirim.Size = new System.Drawing.Size(61, 20);
            this.chkBirim.TabIndex = 32;
            this.chkBirim.Text = "BİRİM";
            this.chkBirim.CheckStateChanged += new System.EventHandler(this.chkTasarim_CheckStateChanged);
            // 
            // btnSecilenSatirSifirla
            // 
            this.btnSecilenSatirSifirla.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSecilenSatirSifirla.Location = new System.Drawing.Point(31, 46);
            this.btnSecilenSatirSifirla.Name = "btnSecilenSatirSifirla";
            this.btnSecilenSatirSifirla.Size = new System.Drawing.Size(179, 17);
            this.btnSecilenSatirSifirla.TabIndex = 7;
            this.btnSecilenSatirSifirla.Text = "SEÇİLEN SATIRI SIFIRLA";
            this.btnSecilenSatirSifirla.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSecilenSatirSifirla.Click += new System.EventHandler(this.btnSecilenSatirSifirla_Click);
            // 
            // chkKodu
            // 
            this.chkKodu.Checked = true;
            this.chkKodu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKodu.Location = new System.Drawing.Point(7, 27);
            this.chkKodu.Name = "chkKodu";
            this.chkKodu.Size = new System.Drawing.Size(61, 20);
            this.chkKodu.TabIndex = 29;
            this.chkKodu.Text = "KODU";
            this.chkKodu.CheckStateChanged += new System.EventHandler(this.chkTasarim_CheckStateChanged);
            // 
            // chkAciklama
            // 
            this.chkAciklama.Checked = true;
            this.chkAciklama.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklama.Location = new System.Drawing.Point(113, 7);
            this.chkAciklama.Name = "chkAciklama";
            this.chkAciklama.Size = new System.Drawing.Size(85, 20);
            this.chkAciklama.TabIndex = 30;
            this.chkAciklama.Text = "AÇIKLAMA";
            this.chkAciklama.CheckStateChanged += new System.EventHandler(this.chkTasarim_CheckStateChanged);
            // 
            // txtRafEkraniAc
            // 
            this.txtRafEkraniAc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtRafEkraniAc.Location = new System.Drawing.Point(0, 238);
            this.txtRafEkraniAc.Name = "txtRafEkraniAc";
            this.txtRafEkraniAc.Size = new System.Drawing.Size(240, 30);
            this.txtRafEkraniAc.TabIndex = 27;
            this.txtRafEkraniAc.Text = "RAF EKRANINI AÇ";
            this.txtRafEkraniAc.Click += new System.EventHandler(this.txtRafEkraniAc_Click);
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
            // txtSiparisNo
            // 
            this.txtSiparisNo.Location = new System.Drawing.Point(7, 22);
            this.txtSiparisNo.Multiline = true;
            this.txtSiparisNo.Name = "txtSiparisNo";
            this.txtSiparisNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtSiparisNo.Size = new System.Drawing.Size(111, 65);
            this.txtSiparisNo.TabIndex = 27;
            this.txtSiparisNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(226, 15);
            this.label3.Text = "TALEP EDEN AMBAR";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            this.tabControl1.TabIndex = 22;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtCikisAmbar);
            this.tabPage1.Controls.Add(this.txtBelgeNo);
            this.tabPage1.Controls.Add(this.txtSiparisNo);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtTalepAmbar);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 185);
            this.tabPage1.Text = "PARAMETRELER";
            // 
            // txtBelgeNo
            // 
            this.txtBelgeNo.Location = new System.Drawing.Point(126, 22);
            this.txtBelgeNo.Multiline = true;
            this.txtBelgeNo.Name = "txtBelgeNo";
            this.txtBelgeNo.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtBelgeNo.Size = new System.Drawing.Size(111, 65);
            this.txtBelgeNo.TabIndex = 27;
            this.txtBelgeNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(226, 15);
            this.label5.Text = "ÇIKIŞ AMBAR";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(126, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 15);
            this.label2.Text = "BELGE NO";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 15);
            this.label1.Text = "FİŞ NO";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtTalepAmbar
            // 
            this.txtTalepAmbar.Location = new System.Drawing.Point(7, 152);
            this.txtTalepAmbar.Multiline = true;
            this.txtTalepAmbar.Name = "txtTalepAmbar";
            this.txtTalepAmbar.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtTalepAmbar.Size = new System.Drawing.Size(226, 23);
            this.txtTalepAmbar.TabIndex = 19;
            this.txtTalepAmbar.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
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
            // btnUrunBilgisi
            // 
            this.btnUrunBilgisi.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnUrunBilgisi.Location = new System.Drawing.Point(0, 208);
            this.btnUrunBilgisi.Name = "btnUrunBilgisi";
            this.btnUrunBilgisi.Size = new System.Drawing.Size(240, 30);
            this.btnUrunBilgisi.TabIndex = 28;
            this.btnUrunBilgisi.Text = "ÜRÜN BİLGİSİ";
            this.btnUrunBilgisi.Click += new System.EventHandler(this.btnUrunBilgisi_Click);
            // 
            // chkTamamlananEkrandanKalksin
            // 
            this.chkTamamlananEkrandanKalksin.Checked = true;
            this.chkTamamlananEkrandanKalksin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTamamlananEkrandanKalksin.Location = new System.Drawing.Point(152, 27);
            this.chkTamamlananEkrandanKalksin.Name = "chkTamamlananEkrandanKalksin";
            this.chkTamamlananEkrandanKalksin.Size = new System.Drawing.Size(61, 20);
            this.chkTamamlananEkrandanKalksin.TabIndex = 32;
            this.chkTamamlananEkrandanKalksin.Text = "TEK";
            this.chkTamamlananEkrandanKalksin.CheckStateChanged += new System.EventHandler(this.chkTasarim_CheckStateChanged);
            // 
            // frmAnaSayfa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnUrunBilgisi);
            this.Controls.Add(this.txtRafEkraniAc);
            this.Menu = this.mainMenu1;
            this.Name = "frmAnaSayfa";
            this.Text = "DEPO ÇIKIŞI";
            this.Load += new System.EventHandler(this.frmAnaSayfa_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAnaSayfa_Closing);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stores the request context, switches the scanner on and fills the parameter tab. liste
        /// stays empty until Load runs TalepSatirlar.
        /// </summary>
        public frmAnaSayfa(string ids, string talepNo, string belgeNo, int talepEdenAmbar, int gonderenAmbarID, clsKontrolluTalepler.IslemYonu yon, bool fazlaSevkiyatEngel)
        {
            // Controls must exist before the lines below set txtRafEkraniAc.Visible and the text
            // boxes.
            InitializeComponent();
            GelenId = ids;
            _sipNo = talepNo;
            _yon = yon;
            _belgeNo = belgeNo;
            CikisAmbar = gonderenAmbarID;
            TalepEdenAmbar = talepEdenAmbar;
            // The scanner is switched on here, and every later BarkodKapatici/BarkodReferanslari
            // pair relies on this first call.
            BarkodReferanslari();
            // This visibility is also the mode switch: each scan handler sends the barcode to
            // RafGetir when the button is visible and to UrunGetir otherwise.
            txtRafEkraniAc.Visible = clsTools.User.ambarBilgileri.AdresliTakip;
            // Warehouse IDs are turned into display text through AmbarGetir for both warehouses.
            txtTalepAmbar.Text = clsKabulIslemler.Instance.AmbarGetir(TalepEdenAmbar);
            txtCikisAmbar.Text = clsKabulIslemler.Instance.AmbarGetir(CikisAmbar);
            txtSiparisNo.Text = _sipNo;
            txtBelgeNo.Text = _belgeNo;
            // Saved last; only btnKaydet_Click reads it.
            _fazlaEngel = fazlaSevkiyatEngel;
        }

        /// <summary>
        /// Handles Honeywell decode results: success sends the message text on, two known scanner
        /// result codes get special handling, and any other failure shows the decode or general
        /// exception message.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                // A zero ResultCode is a successful decode, and e.Message holds the barcode text.
                if (e.ResultCode == 0)
                {
                    // Same mode switch as the other reader handlers, so all three terminal types
                    // behave the same way.
                    if (txtRafEkraniAc.Visible)
                        RafGetir(e.Message);
                    else
                        UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    // A scan timeout builds an error message box with a sound and stops; a
                    // canceled daemon operation returns with no feedback.
                    switch (e.DecodeException.ResultCode)
                    {
                        case DecodeAssembly.ResultCodes.S60ScanTimeExceeded://TIME OUT EXCEED SORUNU
                            Barkod.Play(Sound.SoundTypes.SuccessfulRead);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            return;
                        case DecodeAssembly.ResultCodes.S60ScanDaemonOperationCanceled:
                            return;
                    }

                    // Any other decode result code falls through to a sound and an error box
                    // holding the exception text.
                    Barkod.Play(Sound.SoundTypes.SuccessfulRead);
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception ex)
            {
                // Any exception thrown while handling the scan, including one from UrunGetir or
                // RafGetir, is caught here and shown with the OKUTMA HATASI title, so it does not
                // leave the event.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        /// <summary>
        /// Handles Intermec reads by cleaning the raw buffer and sending it through the same
        /// address-or-product switch.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces before trimming, so a trailing CR is dropped; for
            // example "8690001\r" becomes "8690001 " and then "8690001". An embedded CR would stay
            // as an inner space.
            string okunanBarkod = bre.strDataBuffer.Replace('\r',' ').Trim();
            if (txtRafEkraniAc.Visible)
                RafGetir(okunanBarkod);
            else
                UrunGetir(okunanBarkod);
        }
			/// <summary>
			/// Handles Motorola_9200 read notifications and acts on the result of the next queued
			/// read.
			/// </summary>
			private void myReader_ReadNotify(Object Sender, EventArgs e)
    {
      // The notification can arrive off the UI thread; it is re-sent through Invoke with the same
      // arguments so the dialogs and the grid are touched only on the UI thread.
      if (this.InvokeRequired)
      {
        this.Invoke(myReadNotifyHandler, new Object[] { Sender, e });
        return;
      }

      // Takes one queued result; the switch below decides whether to process it, restart the read
      // or report it.
      ReaderData TheReaderData = myScanSampleAPI.Reader.GetNextReaderData();

      switch (TheReaderData.Result)
      {
        // Sucess Read
        case Results.SUCCESS:
          // Text of the successful read, taken before the reader is shut down.
          String scanData = TheReaderData.Text;
          // Shuts the reader down and clears isReaderInitiated, so the BarkodKapatici call inside
          // RafGetir or UrunGetir finds nothing to close.
          BarkodKapatici();
          if (txtRafEkraniAc.Visible)
              RafGetir(scanData);
          else
              UrunGetir(scanData);
          // Starts the reader again after the dialogs close; isReaderInitiated is false at this
          // point, so InitReader runs again.
          BarkodReferanslari();
          // Starts one more read after re-attaching.
          myScanSampleAPI.StartRead(false);
          break;
        // Scanner disabled
        case Results.E_SCN_READERBLOCKED:
          break;
        // Decode issue
        case Results.E_SCN_DECODEPENDING:
          myScanSampleAPI.StopRead();
          myScanSampleAPI.StartRead(false);
          break;

        default:
          {
            // Other results are shown with their result name; E_SCN_NOTSUPPORTED also shows a
            // second notice and closes the form, which also runs the Closing handler.
            string lastErr = "Read Failed\nResult = " + TheReaderData.Result.ToString();
            MessageBox.Show(lastErr, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            if (TheReaderData.Result == Results.E_SCN_NOTSUPPORTED)
            {
              MessageBox.Show("PROGRAM KAPANACAKTIR\n" + "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
              this.Close();
            }
          }
          break;
      }
    }

        /// <summary>
        /// Switches the scanner on for the terminal type in clsTools.BarkodOkuyucu; any other type
        /// has no scanner and does nothing. Every caller in this form runs BarkodKapatici first,
        /// except the constructor, so each reader keeps one live subscription.
        /// </summary>
        private void BarkodReferanslari()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell:
                    // A new component is built on each call and the decode handler is attached to
                    // that new instance.
                    Barkod = new DecodeComponent();
                    OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                    Barkod.DecodeEvent += decodeComponent1_DecodeEvent;
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    // bcr is replaced through the out parameter before the handler is attached to
                    // it.
                    OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                    bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
                    break;
                
                case clsTools.TerminalTipleri.Motorola_9200:
                    // InitReader runs only when no reader is active, and its result becomes the
                    // flag.
                    if (!isReaderInitiated)
                    {
                        isReaderInitiated = this.myScanSampleAPI.InitReader();
                    }
                    // The read is started and the notify handler attached even when InitReader
                    // returned false.
                    myScanSampleAPI.StartRead(false);
                    myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                    this.myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Switches the scanner off for the current terminal type; it is called before each modal
        /// dialog and when the form closes.
        /// </summary>
        private void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell:
                    // The handler is taken off before the component is closed, so a late decode
                    // event does not reach this form.
                    Barkod.DecodeEvent -= decodeComponent1_DecodeEvent;
                    OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    // Removing a newly built delegate works because delegates to the same method
                    // on the same target compare equal.
                    bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                    OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
                    break;
                
                case clsTools.TerminalTipleri.Motorola_9200:
                    // The flag is cleared before the teardown, so a second close in a row, like
                    // the one inside UrunGetir after myReader_ReadNotify, skips it.
                    if (isReaderInitiated)
                    {
                        isReaderInitiated = false;
                        myScanSampleAPI.DetachReadNotify();
                        myScanSampleAPI.DetachStatusNotify();
                        myScanSampleAPI.TermReader();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads the request lines for GelenId and draws them; the grid stays empty until this
        /// runs.
        /// </summary>
        private void frmAnaSayfa_Load(object sender, EventArgs e)
        {
            liste = clsKabulIslemler.Instance.TalepSatirlar(GelenId);
            EkranTasarimi();
        }

        /// <summary>
        /// Turns the visible lines into a DataTable and rebuilds the grid style. Columns are chosen
        /// by position: 7 to 10 depend on their check boxes, 11 and 12 are always shown, and every
        /// other column gets width 0. The positions rely on the column order ToDataTable gives
        /// clsOkunanUrun; btnUrunBilgisi_Click reads column 8 as the code on the same basis.
        /// </summary>
        private void EkranTasarimi()
        {
            // With the TEK box checked, a line with IM 10 and YM 10 is hidden, while IM 10 with YM
            // 4 and IM 10 with YM 12 are both shown, because the filter is IM != YM.
            System.Data.DataTable dt = clsTools.ToDataTable<clsOkunanUrun>(chkTamamlananEkrandanKalksin.Checked ? liste.Where(x => x.IM != x.YM).ToList() : liste);
            dataGrid1.DataSource = dt;
            // Old styles are cleared so that each redraw replaces the style instead of adding
            // another one next to it.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle table = new DataGridTableStyle();
            // The style's MappingName has to equal the bound table's name, or the grid ignores
            // these column settings.
            table.MappingName = dt.TableName;
            int idx = 0;
            foreach (DataColumn col in dt.Columns)
            {
                DataGridTextBoxColumn textColumn = new DataGridTextBoxColumn();
                switch (idx)
                {
                    case 7://KATEGORI
                        if (chkKategori.Checked)
                        {
                            textColumn.Width = 50;
                            textColumn.HeaderText = "KATEGORI";
                        }
                        else
                            textColumn.Width = 0;
                        break;
                    case 8://KODU
                        if (chkKodu.Checked)
                        {
                            textColumn.Width = 60;
                            textColumn.HeaderText = "KODU";
                        }
                        else
                            textColumn.Width = 0;
                        break;
                    case 9://ACIKLAMASI
                        if (chkAciklama.Checked)
                        {
                            textColumn.Width = 110;
                            textColumn.HeaderText = "AÇIKLAMASI";
                        }
                        else
                            textColumn.Width = 0;
                        break;
                    case 10://BIRIM
                        if (chkBirim.Checked)
                        {
                            textColumn.Width = 60;
                            textColumn.HeaderText = "BİRİM";
                        }
                        else
                            textColumn.Width = 0;
                        break;
                    case 11://ISTENILEN
                        textColumn.HeaderText = "İM";
                        textColumn.Width = 60;
                        break;
                    case 12://YUKLENEN
                        textColumn.HeaderText = "YM";
                        textColumn.Width = 50;
                        break;
                    // Width 0 hides columns that have no case, such as the IDs stored on each
                    // line.
                    default:
                        textColumn.Width = 0;
                        break;
                }
                // Each style column is tied to its DataTable column by name, and the position
                // counter advances once for each column.
                textColumn.MappingName = col.ColumnName;
                table.GridColumnStyles.Add(textColumn);
                idx++;
            }
            dataGrid1.TableStyles.Add(table);
        }

        /// <summary>
        /// Event-signature wrapper that redraws the grid through EkranTasarimi.
        /// </summary>
        private void Kolon_Ayarla(object sender, EventArgs e)
        {
            EkranTasarimi();
        }

        /// <summary>
        /// Handles a scanned product barcode. It finds the product, picks the open request line for
        /// its item and unit, collects the quantity through the lot dialog or the quantity dialog,
        /// checks it against stock (YZ) and the requested amount, writes it into the line, then
        /// redraws and switches the scanner back on. Each early return also switches the scanner
        /// back on.
        /// </summary>
        private void UrunGetir(string barkod)
        {
            // The reader stays off while the modal dialogs below are open, so a new scan cannot
            // start a second UrunGetir.
            BarkodKapatici();
            // A null result means the barcode is not known to the system.
            clsBarkodOku barkodBilgileri = clsKabulIslemler.Instance.urunGetir(barkod);

            if (barkodBilgileri == null)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                BarkodReferanslari();
                return;
            }

            // First checks the item alone, so a requested item scanned in another unit gets the
            // "no line to load" message further down instead of this one.
            if ((from x in liste where x.ItemID == barkodBilgileri.ITEMID select x).ToList().Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "TALEP EDİLMEYEN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                BarkodReferanslari();
                return;
            }

            int secilenSatirID;
            // Counts open lines (IM > YM) with the same item and unit. With two such lines the
            // user picks one; for example, lines IM 10/YM 10 and IM 5/YM 0 leave one open line, so
            // the second is taken directly.
            if ((from x in liste where x.BirimID == barkodBilgileri.BIRIMID && x.ItemID == barkodBilgileri.ITEMID && x.IM > x.YM select x).ToList().Count > 1)
            {
                // The picker is given every line with this item and unit, including lines that are
                // already full.
                frmCiftSiparis frm = new frmCiftSiparis((from x in liste where x.BirimID == barkodBilgileri.BIRIMID && x.ItemID == barkodBilgileri.ITEMID select x).ToList());
                frm.TalepMi = true;
                frm.ShowDialog();
                secilenSatirID = frm.secilenSatir;
                // 0 from the picker means no line was chosen, and the scan is dropped.
                if (secilenSatirID == 0)
                {
                    MessageBox.Show("Okutulan Ürünün Bulunduğu Satırı Seçiniz.\nÜrünü tekrar okutunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    BarkodReferanslari();
                    return;
                }
            }
            else
            {
                // With at most one open line, the first match or null is used; null means every
                // matching line is already full or none uses this unit.
                clsOkunanUrun bulunanSatir = (from x in liste where x.BirimID == barkodBilgileri.BIRIMID && x.ItemID == barkodBilgileri.ITEMID && x.IM > x.YM select x).FirstOrDefault();
                if (bulunanSatir == null)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "OKUTULAN ÜRÜN İÇİN YÜKLENECEK SATIR BULUNAMADI").ShowDialog();
                    BarkodReferanslari();
                    return;
                }
                secilenSatirID = bulunanSatir.SiparisSatirID;
            }

            // Stock on hand for this item and unit; it is the upper limit for the quantity loaded
            // below.
            double YZ = clsKabulIslemler.Instance.MiktarGetir(barkodBilgileri.ITEMID, barkodBilgileri.BIRIMID);

            if (barkodBilgileri.SERILOT)
            {
                // Lot dialog for the scanned product, given the chosen line's requested quantity
                // and unit; its result list holds the lots picked during this scan.
                frmLotEkrani frm = new frmLotEkrani(barkodBilgileri, 0);
                frm.istenenUrunMiktari = (from x in liste where x.SiparisSatirID == secilenSatirID select x).First().IM;
                frm.birim = (from x in liste where x.SiparisSatirID == secilenSatirID select x).First().Birim;
                frm.ShowDialog();
                gelenSeriLotlar = frm.result;

                // Lines are matched by SiparisSatirID, so this loop normally touches the single
                // chosen line.
                foreach (clsOkunanUrun item in (from x in liste where x.SiparisSatirID == secilenSatirID select x).ToList())
                {
                    List<string> guiList = new List<string>();
                    foreach (clsSeriLotlar seriLot in gelenSeriLotlar)
                    {
                        // Satirlar[0] is created on the first lot and carries all lots for this
                        // line across scans.
                        if (item.Satirlar.Count == 0)
                            item.Satirlar.Add(new clsSatirlar { Aciklamasi = item.Aciklamasi, BaslikID = item.SiparisBaslikID, Birim = item.Birim, Birim_Id = item.BirimID, IstenilenMiktar = item.IM, Item_ID = item.ItemID, SecilenSatir = secilenSatirID, ID = secilenSatirID, Kodu = item.Kodu, Serilot = true, SeriLotlar = new List<clsSeriLotlar>(), YuklenenMiktar = 0 });
                        // Each lot added in this scan gets a new Guid so these lots, and only
                        // these, can be removed again below.
                        guiList.Add(Guid.NewGuid().ToString());
                        item.Satirlar[0].SeriLotlar.Add(new clsSeriLotlar { GIRIS_ID = seriLot.ID, Aciklama = seriLot.Aciklama, Durum = seriLot.Durum, Birim = seriLot.Birim, BirimID = seriLot.BirimID, FisNo = seriLot.FisNo, LotNo = seriLot.LotNo, Miktar = seriLot.Miktar, SKT = seriLot.SKT, YuklenecekMiktar = seriLot.YuklenecekMiktar, Gui = guiList[guiList.Count - 1] });
                    }

                    // A line that got no lots and had no earlier Satirlar entry is left unchanged.
                    if (item.Satirlar.Count == 0)
                        continue;

                    // YM is the total over all lots on the line, including earlier scans; earlier
                    // lots of 4 plus new lots of 3 and 2 give YM 9.
                    item.YM = item.Satirlar[0].YuklenenMiktar = item.Satirlar[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);

                    // Above stock, only this scan's lots are removed by Guid and the totals
                    // recomputed; with YZ 8, YM 9 drops back to 4.
                    if (item.YM > YZ)
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "DEPODA BULUNAN MİKTARDAN FAZLA ÇIKIŞ YAPAMAZSINIZ.").ShowDialog();
                        item.Satirlar[0].SeriLotlar = item.Satirlar[0].SeriLotlar.Where(x => !guiList.Contains(x.Gui)).ToList();
                        item.YM = item.Satirlar[0].YuklenenMiktar = item.Satirlar[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);
                        BarkodReferanslari();
                        return;
                    }

                    // The same rollback applies when the total would pass the requested quantity
                    // IM.
                    if (item.YM > item.IM)
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İSTENİLEN MİKTARDAN FAZLA ÇIKIŞ YAPAMAZSINIZ.").ShowDialog();
                        item.Satirlar[0].SeriLotlar = item.Satirlar[0].SeriLotlar.Where(x => !guiList.Contains(x.Gui)).ToList();
                        item.YM = item.Satirlar[0].YuklenenMiktar = item.Satirlar[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);
                        BarkodReferanslari();
                        return;
                    }
                }
            }
            else
            {
                // Quantity dialog for a product without lots, given the requested amount, a row
                // built from the scanned product's data, and the raw barcode.
                frmOkutulanUrun frm = new frmOkutulanUrun();
                frm.IstenenMiktar = (from x in liste where x.SiparisSatirID == secilenSatirID select x).First().IM;
                frm.satir = new EVSAZO._DepoSayim.clsSatirlar{ Aciklamasi = barkodBilgileri.ACIKLAMASI ,BirimID = barkodBilgileri .BIRIMID ,Birim = barkodBilgileri .BIRIM,Carpan1 = barkodBilgileri .CARPAN1,Carpan2 = barkodBilgileri .CARPAN2, ID = barkodBilgileri .ITEMID,Kategori = barkodBilgileri .KATEGORI,Kodu = barkodBilgileri.KODU, SeriLot = barkodBilgileri.SERILOT, SeriLotSatirlari = new List<EVSAZO._DepoSayim.LotSayim>(), AnaBirim = "" };
                frm.OkutulanBarkod = barkod;
                frm.ShowDialog();

                // A quantity of 0 means nothing was entered, so the line is left as it was.
                if (frm.satir.Miktar != 0)
                {
                    foreach (clsOkunanUrun item in (from x in liste where x.SiparisSatirID == secilenSatirID select x).ToList())
                    {
                        // The entered amount is checked by itself against stock and the request,
                        // not added to what was loaded before.
                        if (YZ < frm.satir.Miktar)
                        {
                            MessageBox.Show(string.Format("DEPODAKİ MİKTAR '{0}' ,DAHA FAZLA ÜRÜN ÇIKAMAZSINIZ.", YZ), "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            BarkodReferanslari();
                            return;
                        }

                        if (item.IM < frm.satir.Miktar)
                        {
                            MessageBox.Show("TALEP EDİLEN MİKTARDAN FAZLA ÇIKIŞ YAPAMAZSINIZ.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            BarkodReferanslari();
                            return;
                        }

                        // A line gets one Satirlar entry per unit; if one with this unit exists,
                        // Satirlar[0] is updated instead.
                        if (item.Satirlar.Where(x => x.Birim_Id == frm.satir.BirimID).ToList().Count == 0)
                            item.Satirlar.Add(new clsSatirlar { Item_ID = item.ItemID, Kodu = frm.satir.Kodu, Aciklamasi = frm.satir.Aciklamasi, Birim = frm.satir.Birim, Birim_Id = frm.satir.BirimID, IstenilenMiktar = item.IM, YuklenenMiktar = frm.satir.Miktar, SeriLotlar = new List<clsSeriLotlar>(), Serilot = item.SeriLot, BaslikID = item.SiparisBaslikID, SecilenSatir = secilenSatirID});
                        else
                        {
                            // The new amount replaces the old one, so YM 4 followed by an entry of
                            // 6 gives YM 6, not 10.
                            item.Satirlar[0].YuklenenMiktar = frm.satir.Miktar;
                        }
                        item.YM = frm.satir.Miktar;
                    }
                }
            }
            // Redraws first so the TEK filter can hide the line once it is full, then switches the
            // scanner back on.
            EkranTasarimi();
            BarkodReferanslari();
        }

        /// <summary>
        /// Opens the shelf address dialog for a scanned or empty barcode and gives it the live
        /// list. When the dialog reports it was confirmed, its list replaces liste and the grid is
        /// redrawn; otherwise liste is kept. Any changes the dialog made to shared item objects
        /// stay either way.
        /// </summary>
        private void RafGetir(string barkod)
        {
            BarkodKapatici();
            KontrolluIslemler.SEVKIYAT.frmAdresBilgisi frm = new KontrolluIslemler.SEVKIYAT.frmAdresBilgisi(barkod);
            frm.Cikis_ = false;
            frm.gelenListe = liste;
            frm.ShowDialog();
            if (!frm.Onaylanmadi)
            {
                liste = frm.gelenListe;
                EkranTasarimi();
            }
            BarkodReferanslari();
        }

        /// <summary>
        /// Closing the form runs the Closing handler, which switches the scanner off.
        /// </summary>
        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// An empty barcode opens the shelf dialog with no scanned address.
        /// </summary>
        private void txtRafEkraniAc_Click(object sender, EventArgs e)
        {
            RafGetir("");
        }

        /// <summary>
        /// Clears the loaded data of the selected grid row after confirmation. An empty list skips
        /// the prompt.
        /// </summary>
        private void btnSecilenSatirSifirla_Click(object sender, EventArgs e)
        {
            if (liste.Count > 0 && MessageBox.Show("Seçilen Satır Sıfırlanacaktır.\nOnaylıyor musunuz?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Rebuilds the same view the grid shows so the row index maps to the right item;
                // with rows A (10/10), B (5/0) and C (3/1) and TEK checked, grid row 1 is C, not
                // liste[1]. The filtered list holds the same objects, so clearing them changes
                // liste.
                List<clsOkunanUrun> gorunenListe = chkTamamlananEkrandanKalksin.Checked ? liste.Where(x => x.IM != x.YM).ToList() : liste;
                int satir = this.dataGrid1.CurrentCell.RowNumber;
                // A row index outside the visible list changes nothing, but the grid is still
                // redrawn.
                if (satir >= 0 && satir < gorunenListe.Count)
                {
                    gorunenListe[satir].Satirlar.Clear();
                    gorunenListe[satir].Adresler.Clear();
                    gorunenListe[satir].YM = 0;
                }
                EkranTasarimi();
            }
        }

        /// <summary>
        /// Saves the document. It checks the list, optionally checks for negative stock, checks
        /// critical stock and over-shipment, asks for confirmation, then writes the header, the
        /// lines, the lot rows and the address movements. When the request came from production it
        /// also writes mirrored lines for the requesting warehouse. At the end it prints for
        /// Depo_Cikis and closes the form.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // A null or empty list cannot be saved.
            if (liste == null || liste.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }

            // The negative-stock check runs only when the user setting asks for it, and it stops
            // at the first line or address that would go below zero.
            if (clsTools.User.NegatifKontrol)
            {
                foreach (clsOkunanUrun item in liste)
                {
                    if (clsTools.User.ambarBilgileri.AdresliTakip)
                    {
                        foreach (clsAdresler b in item.Adresler)
                        {
                            // A new dialog is created for each entry, so its list holds at most
                            // one row when it is shown.
                            OrtakClasslar.frmNegatifStokGosterimi ngs = new OrtakClasslar.frmNegatifStokGosterimi();
                            if (ngs.liste == null)
                                ngs.liste = new List<OrtakClasslar.clsNegatif>();

                            // Compares current stock with the loaded amount scaled by Carpan2 /
                            // Carpan1; with stock 10, a loaded amount of 3 and factors 12/1, 10 -
                            // 36 is negative, so the dialog is shown.
                            double dm = OrtakClasslar.clsStok.Ornekle.urunMiktari(item.ItemID);
                            // In address mode the amount is the sum of that address's rows for
                            // this item, while the dialog shows the address Miktar.
                            if ((dm - b.Satirlar.Where(x => x.Item_ID == item.ItemID).Sum(y => y.YuklenenMiktar) * item.Carpan2 / item.Carpan1) < 0)
                            {
                                ngs.liste.Add(new OrtakClasslar.clsNegatif { Kodu = item.Kodu, Aciklamasi = item.Aciklamasi, D_M = dm, I_M = b.Miktar });
                            }
                            if (ngs.liste.Count > 0)
                            {
                                // After showing the problem the save stops; the operator has to
                                // change the lines and save again.
                                ngs.ShowDialog();
                                return;
                            }
                            ngs = null;
                        }
                    }
                    else
                    {
                        foreach (clsSatirlar b in item.Satirlar)
                        {
                            OrtakClasslar.frmNegatifStokGosterimi ngs = new OrtakClasslar.frmNegatifStokGosterimi();
                            if (ngs.liste == null)
                                ngs.liste = new List<OrtakClasslar.clsNegatif>();

                            double dm = OrtakClasslar.clsStok.Ornekle.urunMiktari(item.ItemID);
                            // Without address tracking each Satirlar entry is checked separately,
                            // not the line total.
                            if ((dm - b.YuklenenMiktar * item.Carpan2 / item.Carpan1) < 0)
                            {
                                ngs.liste.Add(new OrtakClasslar.clsNegatif { Kodu = item.Kodu, Aciklamasi = item.Aciklamasi, D_M = dm, I_M = b.YuklenenMiktar });
                            }
                            if (ngs.liste.Count > 0)
                            {
                                ngs.ShowDialog();
                                return;
                            }
                            ngs = null;
                        }
                    }
                }
            }

            // Only lines flagged KritikStok are checked, and the scaled YM is added up per item
            // across lines.
            var kritikList = (from x in liste where x.KritikStok select x).Select(x => new { x.Kodu, x.Aciklamasi, x.ItemID, x.YM, x.Carpan1, x.Carpan2 }).ToList();
            List<int> itemList = kritikList.Select(x => x.ItemID).Distinct().ToList();
            List<OrtakClasslar.clsNegatif> ngsl = new List<OrtakClasslar.clsNegatif>();
            foreach (int item in itemList)
            {
                double mevcutMik = OrtakClasslar.clsStok.Ornekle.urunMiktari(item);
                double kritikMik = OrtakClasslar.clsStok.Ornekle.urunKritikMiktari(item);
                // Two lines for one item, YM 2 with factors 1/1 and YM 1 with factors 6/1, give 2
                // + 6 = 8; with stock 20 and critical level 15, 20 - 8 = 12 is below 15, so the
                // item is listed.
                double sevkMiktari = kritikList.Where(x => x.ItemID == item).Sum(x => x.YM * x.Carpan2 / x.Carpan1);
                string kodu = kritikList.Where(x => x.ItemID == item).First().Kodu;
                string acik = kritikList.Where(x => x.ItemID == item).First().Aciklamasi;

                if ((mevcutMik - sevkMiktari) < kritikMik)
                {
                    ngsl.Add(new OrtakClasslar.clsNegatif { Kodu = kodu, Aciklamasi = acik, D_M = mevcutMik, I_M = sevkMiktari, K_M = kritikMik });
                }
            }

            if (ngsl.Count > 0)
            {
                OrtakClasslar.frmNegatifStokGosterimi frm = new OrtakClasslar.frmNegatifStokGosterimi { liste = ngsl, KritikStok = true };
                // The save goes on only if the critical-stock dialog returns Yes.
                if (frm.ShowDialog() != DialogResult.Yes)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İŞLEM İPTAL EDİLMİŞTİR.").ShowDialog();
                    return;
                }
            }
            else
                ngsl = null;

            // With the over-shipment block on, one line with YM above IM stops the whole save.
            if (_fazlaEngel)
            {
                foreach (clsOkunanUrun siparis in liste)
                {
                    if (siparis.IM < siparis.YM)
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İstenen miktardan fazla gönderim sağlayamazsınız.\nSatırları kontrol ediniz.").ShowDialog();
                        return;
                    }
                }
            }

            // Nothing is written to the database before this confirmation.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes)
            {
                // The next document number comes from a firm-specific stored procedure, with the
                // document type chosen by direction.
                string evrakNo = clsExtension._ToString(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu, CommandType.StoredProcedure, new KomutArgumanlari_{ParametreAdi = "@FIS_TIPI", Parametre = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 5152 : 2223 }, new KomutArgumanlari_() { ParametreAdi = "@FIS_NO", Parametre = string.Empty }));
                // Inserts the header into the firm-specific table and reads the new ID with
                // SCOPE_IDENTITY; the user's depot is AMBAR_ID1, the requester is AMBAR_ID2, and
                // TALEP_MI starts as 1.
                int baslikID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1,AMBAR_ID2, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, YUKLEME_DAGITIM,TERMINAL,TERMINAL_GONDERILDI,GONDEREN_PERSONEL_ID,GONDERI_ZAMANI,TERMINAL_ALINDI, TALEP_MI) VALUES (@FIS_NO, @BELGE_NO, '',GETDATE(),@SAAT,@AMBAR_ID1,@AMBAR_ID2, {1}, '', GETDATE(), @EKLEYEN_ID, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 0, 1, 1, 1,@TERMINAL,1,@GONDEREN_PERSONEL_ID,GETDATE(),0,1); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, (_yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 5152 : 2223)), CommandType.Text, 60, new KomutArgumanlari_
                {
                    Parametre = evrakNo,
                    ParametreAdi = "@FIS_NO"
                }, new KomutArgumanlari_
                {
                    Parametre = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0),
                    ParametreAdi = "@SAAT"
                }, new KomutArgumanlari_
                {
                    Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                    ParametreAdi = "@AMBAR_ID1"
                }, new KomutArgumanlari_
                {
                    Parametre = TalepEdenAmbar,
                    ParametreAdi = "@AMBAR_ID2"
                }, new KomutArgumanlari_
                {
                    Parametre = clsTools.User.ID,
                    ParametreAdi = "@EKLEYEN_ID"
                }, new KomutArgumanlari_
                {
                    Parametre = 0,
                    ParametreAdi = "@CARI"
                }, new KomutArgumanlari_
                {
                    Parametre = _belgeNo,
                    ParametreAdi = "@BELGE_NO"
                }, new KomutArgumanlari_
                {
                    Parametre = 1,
                    ParametreAdi = "@TERMINAL"
                }, new KomutArgumanlari_
                {
                    Parametre = clsTools.User.ID,
                    ParametreAdi = "@GONDEREN_PERSONEL_ID"
                });
                // A positive header ID is treated as success; otherwise only an error message is
                // shown and the form stays open.
                if (baslikID > 0)
                {
                    // One counter for the whole document, so numbering runs on across items; an
                    // item with two addresses gets 1 and 2, and the next item starts at 3.
                    int satirNo = 1;
                    foreach (clsOkunanUrun item in liste)
                    {
                        // With address tracking, each address of an item becomes its own line
                        // carrying that address's amount and unit.
                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                        {
                            foreach (clsAdresler a in item.Adresler)
                            {
                                int carpan1 = 0;
                                int carpan2 = 0;
                                // Unit factors come from the unit row; they stay 0 when no row
                                // exists, and if several rows come back the last one is used.
                                foreach (System.Data.DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, a.BirimId), CommandType.Text).Rows)
                                {
                                    carpan1 = clsExtension._ToIntegerR(dr[0]);
                                    carpan2 = clsExtension._ToIntegerR(dr[1]);
                                }
                                // The returned line ID links the lot rows and address movements
                                // written below to this line.
                                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,AMBAR_TALEP_S, AMBAR_TALEP_B ) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @AMBAR_TALEP_S  , @AMBAR_TALEP_B); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, (_yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22)), CommandType.Text, 60, new KomutArgumanlari_
                                {
                                    Parametre = baslikID,
                                    ParametreAdi = "@BASLIK_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                                    ParametreAdi = "@AMBAR_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.ItemID,
                                    ParametreAdi = "@ITEM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = a.BirimId,
                                    ParametreAdi = "@BIRIM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = a.Miktar,
                                    ParametreAdi = "@MIKTAR"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = satirNo++,
                                    ParametreAdi = "@SATIR_NO"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SeriLot,
                                    ParametreAdi = "@SERILOT"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = carpan1,
                                    ParametreAdi = "@CARPAN1"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = carpan2,
                                    ParametreAdi = "@CARPAN2"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SiparisSatirID,
                                    ParametreAdi = "@AMBAR_TALEP_S"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SiparisBaslikID,
                                    ParametreAdi = "@AMBAR_TALEP_B"
                                });
                                // Lot rows are written for the address rows that use the item's
                                // unit, with G_C set to 1.
                                if (item.SeriLot)
                                {
                                    if (a.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (clsSatirlar b in a.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (clsSeriLotlar lot in b.SeriLotlar)
                                            {
                                                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_
                                                {
                                                    Parametre = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22,
                                                    ParametreAdi = "@TURU"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = satirID,
                                                    ParametreAdi = "@SATIR_ID"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = item.ItemID,
                                                    ParametreAdi = "@ITEM_ID"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = item.BirimID,
                                                    ParametreAdi = "@BIRIM_ID"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = lot.YuklenecekMiktar,
                                                    ParametreAdi = "@MIKTAR"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = lot.LotNo,
                                                    ParametreAdi = "@LOT_NO"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = lot.Aciklama,
                                                    ParametreAdi = "@ACIKLAMA"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = lot.SKT,
                                                    ParametreAdi = "@SKT"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = clsTools.User.ID,
                                                    ParametreAdi = "@PERSONEL_ID"
                                                }, new KomutArgumanlari_
                                                {
                                                    Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                                                    ParametreAdi = "@AMBAR_ID"
                                                });
                                            }
                                        }
                                    }
                                }
                                // A second pass over the same lots writes one address movement per
                                // lot; an item without lots gets one movement for the whole
                                // address amount.
                                if (item.SeriLot)
                                {
                                    if (a.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (clsSatirlar b in a.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (clsSeriLotlar lot in b.SeriLotlar)
                                            {
                                                clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
                                                {
                                                    ADRESID = a.AdresID,
                                                    KISA_ACIKLAMA = a.KisaAdres,
                                                    UZUN_ACIKLAMA = a.UzunAdres,
                                                    MIKTAR = lot.YuklenecekMiktar,
                                                    ITEM_ID = a.UrunID,
                                                    BIRIM_ID = a.BirimId,
                                                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                                    G_C = true,
                                                    CARPAN_1 = carpan1,
                                                    CARPAN_2 = carpan2,
                                                    PERSONEL = clsTools.User.ID,
                                                    LOT_NO = lot.LotNo,
                                                    LOT_ID = lot.ID,
                                                    FSATIR_ID = satirID,
                                                    TARIH = DateTime.Now,
                                                    TIP = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22
                                                });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2 { ADRESID = a.AdresID, KISA_ACIKLAMA = a.KisaAdres, UZUN_ACIKLAMA = a.UzunAdres, MIKTAR = a.Miktar, ITEM_ID = a.UrunID, BIRIM_ID = a.BirimId, AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID, G_C = true, CARPAN_1 = carpan1, CARPAN_2 = carpan2, PERSONEL = clsTools.User.ID, LOT_NO = "", LOT_ID = 0, FSATIR_ID = satirID, TARIH = DateTime.Now, TIP = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22 });
                                }
                            }
                        }
                        else
                        {
                            // Without address tracking, each Satirlar entry becomes a line with
                            // its own unit and loaded amount.
                            foreach (clsSatirlar a in item.Satirlar)
                            {
                                int carpan1 = 0;
                                int carpan2 = 0;
                                // Same factor lookup as in address mode, keyed by this entry's
                                // unit.
                                foreach (System.Data.DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, a.Birim_Id), CommandType.Text).Rows)
                                {
                                    carpan1 = clsExtension._ToIntegerR(dr[0]);
                                    carpan2 = clsExtension._ToIntegerR(dr[1]);
                                }
                                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,AMBAR_TALEP_S, AMBAR_TALEP_B) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @AMBAR_TALEP_S, @AMBAR_TALEP_B); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, (_yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22)), CommandType.Text, 60, new KomutArgumanlari_
                                {
                                    Parametre = baslikID,
                                    ParametreAdi = "@BASLIK_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                                    ParametreAdi = "@AMBAR_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = a.Item_ID,
                                    ParametreAdi = "@ITEM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = a.Birim_Id,
                                    ParametreAdi = "@BIRIM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = a.YuklenenMiktar,
                                    ParametreAdi = "@MIKTAR"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = satirNo++,
                                    ParametreAdi = "@SATIR_NO"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = carpan1,
                                    ParametreAdi = "@CARPAN1"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = carpan2,
                                    ParametreAdi = "@CARPAN2"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SiparisSatirID,
                                    ParametreAdi = "@AMBAR_TALEP_S"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SiparisBaslikID,
                                    ParametreAdi = "@AMBAR_TALEP_B"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = item.SeriLot,
                                    ParametreAdi = "@SERILOT"
                                });
                                // Lots of this entry are written against the new line using the
                                // item's unit.
                                if (item.SeriLot)
                                {
                                    foreach (clsSeriLotlar lot in a.SeriLotlar)
                                    {
                                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_
                                        {
                                            Parametre = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22,
                                            ParametreAdi = "@TURU"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = satirID,
                                            ParametreAdi = "@SATIR_ID"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = item.ItemID,
                                            ParametreAdi = "@ITEM_ID"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = item.BirimID,
                                            ParametreAdi = "@BIRIM_ID"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = lot.YuklenecekMiktar,
                                            ParametreAdi = "@MIKTAR"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = lot.LotNo,
                                            ParametreAdi = "@LOT_NO"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = lot.Aciklama,
                                            ParametreAdi = "@ACIKLAMA"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = lot.SKT,
                                            ParametreAdi = "@SKT"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                                            ParametreAdi = "@AMBAR_ID"
                                        }, new KomutArgumanlari_
                                        {
                                            Parametre = clsTools.User.ID,
                                            ParametreAdi = "@PERSONEL_ID"
                                        });
                                    }
                                }
                            }
                        }
                    }
                    // When the request header is marked URETIMDEN_GONDERILDI = 1, every line just
                    // written is copied under the same header as a line of the requesting
                    // warehouse, with the second type code.
                    if (MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("select URETIMDEN_GONDERILDI from LANRERO_{0}_AMBARLARARASI_TALEP_B WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_ { Parametre = GelenId, ParametreAdi = "@ID" }) == 1)
                    {
                        int satirCounter = 1;
                        // Rows are loaded as a table before the loop starts, so the copies
                        // inserted under the same header are not visited again.
                        foreach (System.Data.DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, CARPAN1, CARPAN2, FIS_KILIT, AMBAR_TALEP_B, AMBAR_TALEP_S, ID FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, baslikID), CommandType.Text).Rows)
                        {
                            // The copy keeps item, unit, quantity, factors and request links, but
                            // its line numbers start again at 1.
                            int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2, FIS_KILIT, AMBAR_TALEP_B, AMBAR_TALEP_S, STHAR_DOVFIAT, STHAR_DOVTIP, REZERV_SIPARIS_SATIR_ID, STOK_ETKILENSIN, SIPARIS_NO, LOT_BELIRLENDI) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERI_LOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @FIS_KILIT, @AMBAR_TALEP_B, @AMBAR_TALEP_S, 0, 0, 0, 0, '', 0); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, (_yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 52 : 23)), CommandType.Text, 60, new KomutArgumanlari_
                            {
                                Parametre = baslikID,
                                ParametreAdi = "@BASLIK_ID"
                            }, new KomutArgumanlari_
                            {
                                Parametre = TalepEdenAmbar,
                                ParametreAdi = "@AMBAR_ID"
                            }, new KomutArgumanlari_
                            {
                                Parametre = satirCounter++,
                                ParametreAdi = "@SATIR_NO"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToIntegerR(dr[0]),
                                ParametreAdi = "@ITEM_ID"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToIntegerR(dr[1]),
                                ParametreAdi = "@BIRIM_ID"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToDoubleR(dr[2]),
                                ParametreAdi = "@MIKTAR"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToBooleanR(dr[3]),
                                ParametreAdi = "@SERI_LOT"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToDoubleR(dr[4]),
                                ParametreAdi = "@CARPAN1"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToDoubleR(dr[5]),
                                ParametreAdi = "@CARPAN2"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToBooleanR(dr[6]),
                                ParametreAdi = "@FIS_KILIT"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToIntegerR(dr[7]),
                                ParametreAdi = "@AMBAR_TALEP_B"
                            }, new KomutArgumanlari_
                            {
                                Parametre = clsExtension._ToIntegerR(dr[8]),
                                ParametreAdi = "@AMBAR_TALEP_S"
                            });
                            // Lots of the source line, found by its ID in column 9, are copied to
                            // the new line with G_C set to 0.
                            foreach (System.Data.DataRow lotSatiri in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MIKTAR, LOT_NO, ACIKLAMA, SKT FROM LANRERO_{0}_SERILOT WHERE SATIR_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, clsExtension._ToIntegerR(dr[9])), CommandType.Text).Rows)
                            {
                                object skt;
                                // With date control on, the stored expiry date is used and
                                // replaced by now when it converts to DateTime.MinValue; with it
                                // off, the column is written as NULL.
                                if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                                {
                                    skt = clsExtension._ToDateTimeR(lotSatiri[3]);
                                    if (clsExtension._ToDateTimeR(skt) == DateTime.MinValue)
                                        skt = DateTime.Now;
                                }
                                else
                                    skt = DBNull.Value;
                                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_
                                {
                                    Parametre = _yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 52 : 23,
                                    ParametreAdi = "@TURU"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = satirID,
                                    ParametreAdi = "@SATIR_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsExtension._ToIntegerR(dr[0]),
                                    ParametreAdi = "@ITEM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsExtension._ToIntegerR(dr[1]),
                                    ParametreAdi = "@BIRIM_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsExtension._ToDoubleR(lotSatiri[0]),
                                    ParametreAdi = "@MIKTAR"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsExtension._ToString(lotSatiri[1]),
                                    ParametreAdi = "@LOT_NO"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsExtension._ToString(lotSatiri[2]),
                                    ParametreAdi = "@ACIKLAMA"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = skt,
                                    ParametreAdi = "@SKT"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = TalepEdenAmbar,
                                    ParametreAdi = "@AMBAR_ID"
                                }, new KomutArgumanlari_
                                {
                                    Parametre = clsTools.User.ID,
                                    ParametreAdi = "@PERSONEL_ID"
                                });
                            }
                        }
                        // Marks the header as no longer a request and as received by the current
                        // user.
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET TALEP_MI = 0, TERMINAL_ALINDI = 1, ALINMA_ZAMANI = GETDATE(), TESLIM_ALACAK_PERSONEL_ID = {1}, KAYDEDILDI = 1 WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID), CommandType.Text, new KomutArgumanlari_ { Parametre = baslikID, ParametreAdi = "@ID" });
                    }
                    // Only Depo_Cikis prints; any reply other than "OK" is shown as an error, but
                    // the save still counts as done.
                    if (_yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis)
                    {
                        string cevap = clsYazdir.Ornekle.FisYazdir(baslikID, 0, 1);
                        if (cevap != "OK")
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, cevap).ShowDialog();
                    }
                    // After the success message the form closes and the Closing handler switches
                    // the scanner off.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
                    this.Close();
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Başlık Kayıt Esnasında Hata").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Switches the scanner off whenever the form closes, whichever path closed it.
        /// </summary>
        private void frmAnaSayfa_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Opens product information for the selected grid row, or a blank search when the grid has
        /// no rows, with the scanner off while the dialog is open.
        /// </summary>
        private void btnUrunBilgisi_Click(object sender, EventArgs e)
        {
            BarkodKapatici();
            string URUN_KODU = string.Empty;
            bool otomatikAra = false;
            if (dataGrid1.DataSource != null)
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    // Column 8 is the KODU column in EkranTasarimi's layout, read from the current
                    // row.
                    URUN_KODU = clsExtension._ToString(dataGrid1[this.dataGrid1.CurrentCell.RowNumber, 8]);
                    otomatikAra = true;
                }
            new _UrunBilgisi.frmUrunBilgisi { OtomatikAra = otomatikAra, UrunKodu = URUN_KODU }.ShowDialog();
            BarkodReferanslari();
        }

        /// <summary>
        /// Each column check box and the TEK box redraw the grid, so the changes show at once.
        /// </summary>
        private void chkTasarim_CheckStateChanged(object sender, EventArgs e)
        {
            EkranTasarimi();
        }
    }
}
