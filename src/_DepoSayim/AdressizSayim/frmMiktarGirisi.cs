/*
 * Records a counted quantity for one product, or for one lot of it, in a stock count session.
 * Scans come from one of three terminal types, chosen by clsTools.BarkodOkuyucu, and are routed to
 * UrunGetir. UrunGetir checks the scanned text against the expected lot number or product barcode
 * and, on a match, calls MiktarGirisi; the Ekle button calls MiktarGirisi directly without a scan.
 * MiktarGirisi finds or creates this user's count row for the session and unit and adds or
 * subtracts the amount; for lot-tracked products it also keeps a per-lot row and then rebuilds the
 * row total from the lot rows. EkranaMiktarYaz reads the stored total back into lblSayimMkt, and
 * scanner hooks are attached in the constructor and released on closing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace EVSAZO._DepoSayim.AdressizSayim
{
    public class frmMiktarGirisi : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created for every instance, but only the Motorola_9200 branches use it.
        /// </summary>
        private API myScanSampleAPI = new API();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnAra = new System.Windows.Forms.Button();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.lblLot = new System.Windows.Forms.Label();
            this.chkSeri = new System.Windows.Forms.CheckBox();
            this.dtSkt = new System.Windows.Forms.DateTimePicker();
            this.lblSkt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSayimMkt = new System.Windows.Forms.Label();
            this.rbAzalt = new System.Windows.Forms.RadioButton();
            this.rbArttir = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblLotNumarasi = new System.Windows.Forms.Label();
            this.lblUrun = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(177, 191);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(57, 21);
            this.btnAra.TabIndex = 40;
            this.btnAra.Text = "Ekle";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtMiktar
            // 
            this.txtMiktar.Location = new System.Drawing.Point(127, 191);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(107, 21);
            this.txtMiktar.TabIndex = 39;
            this.txtMiktar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLotNo_KeyPress);
            // 
            // lblLot
            // 
            this.lblLot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblLot.Location = new System.Drawing.Point(127, 181);
            this.lblLot.Name = "lblLot";
            this.lblLot.Size = new System.Drawing.Size(102, 17);
            this.lblLot.Text = "Olaması Gereken Mkt";
            // 
            // chkSeri
            // 
            this.chkSeri.Location = new System.Drawing.Point(21, 191);
            this.chkSeri.Name = "chkSeri";
            this.chkSeri.Size = new System.Drawing.Size(100, 20);
            this.chkSeri.TabIndex = 38;
            this.chkSeri.Text = "Seri Okuma";
            this.chkSeri.CheckStateChanged += new System.EventHandler(this.chkSeri_CheckStateChanged);
            // 
            // dtSkt
            // 
            this.dtSkt.CustomFormat = "dd/MM/yyyy";
            this.dtSkt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSkt.Location = new System.Drawing.Point(145, 134);
            this.dtSkt.Name = "dtSkt";
            this.dtSkt.Size = new System.Drawing.Size(89, 22);
            this.dtSkt.TabIndex = 37;
            this.dtSkt.Visible = false;
            // 
            // lblSkt
            // 
            this.lblSkt.Location = new System.Drawing.Point(144, 114);
            this.lblSkt.Name = "lblSkt";
            this.lblSkt.Size = new System.Drawing.Size(91, 17);
            this.lblSkt.Text = "Skt Tarihi";
            this.lblSkt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSkt.Visible = false;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Location = new System.Drawing.Point(0, 221);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 20);
            this.label2.Text = "Sayılan Miktar";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSayimMkt
            // 
            this.lblSayimMkt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSayimMkt.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblSayimMkt.Location = new System.Drawing.Point(0, 241);
            this.lblSayimMkt.Name = "lblSayimMkt";
            this.lblSayimMkt.Size = new System.Drawing.Size(240, 27);
            this.lblSayimMkt.Text = "00";
            this.lblSayimMkt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rbAzalt
            // 
            this.rbAzalt.Location = new System.Drawing.Point(127, 162);
            this.rbAzalt.Name = "rbAzalt";
            this.rbAzalt.Size = new System.Drawing.Size(51, 20);
            this.rbAzalt.TabIndex = 36;
            this.rbAzalt.TabStop = false;
            this.rbAzalt.Text = "Azalt";
            // 
            // rbArttir
            // 
            this.rbArttir.Checked = true;
            this.rbArttir.Location = new System.Drawing.Point(63, 162);
            this.rbArttir.Name = "rbArttir";
            this.rbArttir.Size = new System.Drawing.Size(58, 20);
            this.rbArttir.TabIndex = 35;
            this.rbArttir.Text = "Arttır";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Location = new System.Drawing.Point(3, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 10);
            // 
            // lblLotNumarasi
            // 
            this.lblLotNumarasi.Location = new System.Drawing.Point(3, 114);
            this.lblLotNumarasi.Name = "lblLotNumarasi";
            this.lblLotNumarasi.Size = new System.Drawing.Size(135, 32);
            this.lblLotNumarasi.Text = "Lot Numarası\r\n{0}";
            this.lblLotNumarasi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblUrun
            // 
            this.lblUrun.Location = new System.Drawing.Point(3, 65);
            this.lblUrun.Name = "lblUrun";
            this.lblUrun.Size = new System.Drawing.Size(234, 49);
            this.lblUrun.Text = "{0}\r\n{1}";
            this.lblUrun.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "YARDIM";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // frmMiktarGirisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.lblLot);
            this.Controls.Add(this.chkSeri);
            this.Controls.Add(this.dtSkt);
            this.Controls.Add(this.lblSkt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSayimMkt);
            this.Controls.Add(this.rbAzalt);
            this.Controls.Add(this.rbArttir);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblLotNumarasi);
            this.Controls.Add(this.lblUrun);
            this.Menu = this.mainMenu1;
            this.Name = "frmMiktarGirisi";
            this.Text = "MİKTAR GİRİŞİ";
            this.Load += new System.EventHandler(this.frmMiktarGirisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMiktarGirisi_Closing);
            this.ResumeLayout(false);
        }
        private Button btnAra;
        private TextBox txtMiktar;
        private Label lblLot;
        private CheckBox chkSeri;
        private DateTimePicker dtSkt;
        private Label lblSkt;
        private Label label2;
        private Label lblSayimMkt;
        private RadioButton rbAzalt;
        /// <summary>
        /// Only the UPDATE statements read this choice to pick "+" or "-"; a newly inserted row
        /// always stores the amount as entered.
        /// </summary>
        private RadioButton rbArttir;
        private Panel panel1;
        private Label lblLotNumarasi;
        private Label lblUrun;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;

        /// <summary>
        /// The designer texts of lblUrun and lblLotNumarasi are format templates with {0} and {1}
        /// placeholders, filled in here once; the placeholders are gone after this. The expiry date
        /// controls appear only for lot products and only when the user setting
        /// LotTakibindeTarihKontroluOlacak is true. dtSkt.Value is still written as SKT for lot
        /// rows even while it is hidden.
        /// </summary>
        public frmMiktarGirisi(int sayimID, int urunID, int birimID, bool lotluMu, string urunKodu, string aciklamasi, string lotNo, string barkod)
        {
            InitializeComponent();

            lblUrun.Text = string.Format(lblUrun.Text, urunKodu, aciklamasi);
            lblLotNumarasi.Text = string.Format(lblLotNumarasi.Text, lotNo);
            lblLotNumarasi.Visible = lotluMu;

            if(lotluMu)
                lblSkt.Visible = dtSkt.Visible = clsTools.User.LotTakibindeTarihKontroluOlacak;

            // Hooks the scanner for the terminal type; frmMiktarGirisi_Closing undoes this through
            // BarkodKapatici.
            BarkodReferanslari();

            _lotLuMu = lotluMu;
            _lotNo = lotNo;
            _urunBarkodu = barkod;
            _SID = sayimID;
            _BID = birimID;
        }

        /// <summary>
        /// Assigned only on the Honeywell_S60 path of BarkodReferanslari, and each call creates a
        /// new component.
        /// </summary>
        HSM.Embedded.Decoding.DecodeComponent Barkod;

        /// <summary>
        /// Honeywell decode callback. A successful read goes to UrunGetir. A timeout beeps and
        /// reports, an abort is ignored, and other decode errors beep and show their message. When
        /// no DecodeException is attached, the general e.Exception message is shown instead.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.SuccessfulRead)
                    UrunGetir(e.Message);
                else
                {
                    if (e.DecodeException != null)
                        switch (e.DecodeException.ResultCode)
                        {
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimeout:
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.FailureBeep); // error beep at "scan fail" event
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanAborted: break;
                            default:
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.FailureBeep); // error beep at "scan fail" event
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                        }
                    else
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                    }
                } 
            }
            catch (Exception ev)
            {
                // Also catches failures raised inside UrunGetir, including its database work,
                // since that runs within this try.
                MessageBox.Show(ev.Message, "OKUTMA HATASI");
            }
        }
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Carriage returns are turned into spaces and then trimmed, so a scanner suffix does not
        /// spoil the exact comparison in UrunGetir: "8690001\r" becomes "8690001 " and then
        /// "8690001".
        /// </summary>
        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            string p = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(p);
        }

        /// <summary>
        /// Kept in a field so the same delegate can be re-invoked on the UI thread and passed to
        /// AttachReadNotify.
        /// </summary>
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// Prevents InitReader from running twice and makes the Motorola teardown in BarkodKapatici
        /// run only once per initialisation.
        /// </summary>
        private bool isReaderInitiated;

        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            try
            {
                // This event is called on a thread dedicated to communication with the reader.
                // The purpose of using the thread is to free any interaction from the UI thread.
                // It is important to NOT make any change to the UI from this dedicated thread.
                // By using InvokeRequired/Invoke, the code execution is moved to the UI thread
                // where changing the UI is allowed.
                if (this.InvokeRequired)
                {
                    this.Invoke(myReadNotifyHandler, new Object[] { Sender, e });
                    return;
                }

                Symbol.Barcode.ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
                string strNum;

                switch (myReaderData.Result)
                {
                    // The reader is torn down before UrunGetir, which may open modal dialogs and
                    // query the database, and is set up again afterwards. BarkodKapatici clears
                    // isReaderInitiated, so BarkodReferanslari calls InitReader again and
                    // reattaches this handler.
                    case Symbol.Results.SUCCESS:
                        strNum = myReaderData.Text;
                        BarkodKapatici();
                        UrunGetir(strNum);
                        BarkodReferanslari();
                        myScanSampleAPI.StartRead(false);
                        break;

                    // A read timeout is not an error here; it simply re-arms the next read.
                    case Symbol.Results.E_SCN_READTIMEOUT:
                        myScanSampleAPI.StartRead(false);
                        break;

                    case Symbol.Results.CANCELED:
                        break;

                    // On device failure the read is stopped and started again rather than
                    // reported.
                    case Symbol.Results.E_SCN_DEVICEFAILURE:
                        myScanSampleAPI.StopRead();
                        myScanSampleAPI.StartRead(false);
                        break;

                    default:
                        String strResult;
                        strResult = "Read Failed\nResult = " + myReaderData.Result.ToString();
                        MessageBox.Show(strResult, "KULLANICI BİLGİSİ",
                        MessageBoxButtons.OK, MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                        // An incompatible reader closes the form, and closing runs BarkodKapatici
                        // through the Closing handler.
                        if (myReaderData.Result == Symbol.Results.E_SCN_READINCOMPATIBLE)
                        {
                            MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ",
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            this.Close();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Hata Oluştu!");
            }
        }

        /// <summary>
        /// Any terminal type other than these three gets no scanner hook, so only the Ekle button
        /// can record a count.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent +=
                                new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(
                                    decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead +=
                new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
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
        /// Mirrors BarkodReferanslari branch by branch. Removing a freshly built delegate works
        /// because delegates compare equal when their target and method match.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod.DecodeEvent -=
                                new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(
                                    decodeComponent1_DecodeEvent);
                OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -=
                new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // Guards against double teardown when a successful read has already closed the
                // reader and the form then closes.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        /// <summary>
        /// Copies of the constructor arguments; every query in MiktarGirisi and EkranaMiktarYaz is
        /// built from them.
        /// </summary>
        private int _SID, _BID;
        private bool _lotLuMu;
        private string _lotNo;
        private string _urunBarkodu;

        /// <summary>
        /// For lot products the scan must equal the lot number, not the product barcode. The match
        /// is exact and case-sensitive, and a mismatch shows a modal warning and saves nothing.
        /// </summary>
        private void UrunGetir(string p)
        {
            if(_lotLuMu)
            {
                if (p == _lotNo)
                    MiktarGirisi();
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Lot Numarası Aynı Değildir!!!").ShowDialog();
            }
            else
            {
                if (p == _urunBarkodu)
                    MiktarGirisi();
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Ürün Barkodu Aynı Değildir!!!").ShowDialog();
            }
        }

        /// <summary>
        /// The amount is 1 when chkSeri is checked, so each scan counts one unit; otherwise it is
        /// txtMiktar parsed with _StringToDouble. The same amount is used in every insert and
        /// update below.
        /// </summary>
        private void MiktarGirisi()
        {
            // One count row per session, unit and user; a result of 0 is taken to mean no row
            // exists yet.
            int FS_ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{0}_DEPOSAYIMS WHERE BASLIK_ID = {1} AND BIRIM_ID = {2} AND KULLANICI_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _SID, _BID, clsTools.User.ID), CommandType.Text);
            
            if(FS_ID == 0)
            {
                // SCOPE_IDENTITY returns the new row's ID, so the lot logic below can link to it
                // within the same call.
                FS_ID =
                    MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                        string.Format(
                            "INSERT INTO LANRERO_{0}_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, GUI, SIL) VALUES (@BASLIK_ID, @BIRIM_ID, @SAYILAN_M, @KULLANICI_ID, NEWID(), 0); SELECT SCOPE_IDENTITY()",
                            clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                        new KomutArgumanlari_
                        {
                            Parametre = _SID,
                            ParametreAdi = "@BASLIK_ID"
                        },
                        new KomutArgumanlari_
                        {
                            Parametre = _BID,
                            ParametreAdi = "@BIRIM_ID"
                        },
                        new KomutArgumanlari_
                        {
                            Parametre = (chkSeri.Checked ? 1 : txtMiktar.Text._StringToDouble()),
                            ParametreAdi = "@SAYILAN_M"
                        },
                        new KomutArgumanlari_
                        {
                            Parametre = clsTools.User.ID,
                            ParametreAdi = "@KULLANICI_ID"
                        });
            }
            else
            {
                // Adjusts the existing total in place: a stored 5 with Azalt checked and an amount
                // of 2 becomes 3. The scalar result is not used.
                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                        string.Format(
                            "UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = SAYILAN_M {1} @SAYILAN_M WHERE ID = @ID",
                            clsTools.User.firmaBilgileri.FirmaKodu, rbArttir.Checked ? "+" : "-"), CommandType.Text, 60,
                        new KomutArgumanlari_
                        {
                            Parametre = FS_ID,
                            ParametreAdi = "@ID"
                        },
                        new KomutArgumanlari_
                        {
                            Parametre = (chkSeri.Checked ? 1 : txtMiktar.Text._StringToDouble()),
                            ParametreAdi = "@SAYILAN_M"
                        });
            }

            if(_lotLuMu)
            {
                // A lot row is identified by its parent count row together with the lot number.
                int SS_ID =
                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                    string.Format(
                        "SELECT ID FROM LANRERO_{0}_SERILOT_SAYIMI WHERE SAYIM_SATIR_ID = {1} AND LOT_NO = @LotNo",
                        clsTools.User.firmaBilgileri.FirmaKodu, FS_ID), CommandType.Text, 60,
                    new KomutArgumanlari_
                    {
                        Parametre = _lotNo,
                        ParametreAdi = "@LotNo"
                    });

                if (SS_ID == 0)
                {
                    // The expiry date is stored as the date part of dtSkt via _ToDateTimeOnly.
                    SS_ID =
                        MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                            string.Format(
                                "INSERT INTO LANRERO_{0}_SERILOT_SAYIMI (SAYIM_SATIR_ID, MIKTAR, LOT_NO, SKT, GUI) VALUES (@SAYIM_SATIR_ID, @MIKTAR, @LOT_NO, @SKT, NEWID()); SELECT SCOPE_IDENTITY()",
                                clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                            new KomutArgumanlari_
                            {
                                Parametre = FS_ID,
                                ParametreAdi = "@SAYIM_SATIR_ID"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = (chkSeri.Checked ? 1 : txtMiktar.Text._StringToDouble()),
                                ParametreAdi = "@MIKTAR"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = _lotNo,
                                ParametreAdi = "@LOT_NO"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = dtSkt.Value._ToDateTimeOnly(),
                                ParametreAdi = "@SKT"
                            });
                }
                else
                {
                    MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                        string.Format(
                            "UPDATE LANRERO_{0}_SERILOT_SAYIMI SET MIKTAR = MIKTAR {1} @MIKTAR WHERE ID = @ID",
                            clsTools.User.firmaBilgileri.FirmaKodu, rbArttir.Checked ? "+" : "-"), CommandType.Text, 60,
                        new KomutArgumanlari_
                            {
                                Parametre = SS_ID,
                                ParametreAdi = "@ID"
                            },
                        new KomutArgumanlari_
                            {
                                Parametre = (chkSeri.Checked ? 1 : txtMiktar.Text._StringToDouble()),
                                ParametreAdi = "@MIKTAR"
                            });
                }

                // For lot products the row total is then overwritten with the sum of its lot rows,
                // which replaces the adjustment made above: lots at 3 and 4 give 7. ISNULL yields
                // 0 when no lot rows exist.
                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                            string.Format(
                                "UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = (SELECT ISNULL(SUM(MIKTAR), 0) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS WHERE SS.SAYIM_SATIR_ID = {1}) WHERE ID = {1}",
                                clsTools.User.firmaBilgileri.FirmaKodu, FS_ID), CommandType.Text, 60);
            }
            
            EkranaMiktarYaz();
        }

        /// <summary>
        /// For lot products this sums only the scanned lot across this user's rows for the session
        /// and unit, so the label shows that lot's quantity rather than the product total.
        /// Otherwise it sums SAYILAN_M over the same rows.
        /// </summary>
        private void EkranaMiktarYaz()
        {
            string sql;
            
            if (_lotLuMu)
                sql = string.Format("SELECT CONVERT(DECIMAL(18,2), ISNULL(SUM(MIKTAR),0)) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS LEFT OUTER JOIN LANRERO_{0}_DEPOSAYIMS AS FS ON SS.SAYIM_SATIR_ID = FS.ID WHERE FS.BASLIK_ID = {1} AND FS.BIRIM_ID = {2} AND SS.LOT_NO = @LotNo AND FS.KULLANICI_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _SID, _BID, clsTools.User.ID);
            else
                sql = string.Format("SELECT CONVERT(DECIMAL(18,2), ISNULL(SUM(SAYILAN_M),0)) FROM LANRERO_{0}_DEPOSAYIMS WHERE BASLIK_ID = {1} AND BIRIM_ID = {2} AND KULLANICI_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _SID, _BID, clsTools.User.ID);
            
            // The @LotNo parameter is passed only when the lot query, which references it, is
            // used.
            decimal mkt = MyConnect.Instance.ExecuteScalar_Decimal(clsTools.YouConnect, sql, CommandType.Text,
                _lotLuMu
                    ? new KomutArgumanlari_[] { new KomutArgumanlari_ { Parametre = _lotNo, ParametreAdi = "@LotNo" } }
                    : new KomutArgumanlari_[0]);
            // Whole values are shown without decimals using the culture's group separator, so
            // 12.00 becomes "12". Fractional values keep the two decimals from DECIMAL(18,2), so
            // 2.5 shows as "2.50".
            lblSayimMkt.Text = mkt % 1 == 0 ? mkt.ToString("N0") : mkt.ToString();
        }

        /// <summary>
        /// Releases the scanner on every close, including KAPAT and the incompatible-reader path.
        /// </summary>
        private void frmMiktarGirisi_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Manual entry path; it saves the typed amount without requiring a matching scan.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            MiktarGirisi();
        }

        private void chkSeri_CheckStateChanged(object sender, EventArgs e)
        {
            // While chkSeri is visible, checking it hides the amount box, its label and the Ekle
            // button, and unchecking it shows them again.
            lblLot.Visible = txtMiktar.Visible = btnAra.Visible = !(chkSeri.Visible == chkSeri.Checked);
        }

        /// <summary>
        /// Lets through backspace (code 8), other control keys, digits and clsTools.AnaChar; every
        /// other key is swallowed.
        /// </summary>
        private void txtLotNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((object)e.KeyChar)._ToIntegerR() == 8)
            {
                e.Handled = false;
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != clsTools.AnaChar)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the total already stored for this session, unit and user as soon as the form
        /// opens.
        /// </summary>
        private void frmMiktarGirisi_Load(object sender, EventArgs e)
        {
            EkranaMiktarYaz();
        }

        /// <summary>
        /// Closing here raises Closing, which runs BarkodKapatici.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
