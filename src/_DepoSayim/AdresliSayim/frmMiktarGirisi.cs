/*
 * Records counted quantities on a handheld terminal. A scanned code is checked against either the
 * expected lot number or the product barcode, and the result is written to the stock-count tables
 * for one count header, address, unit and user. The constructor fills the labels from their
 * designer templates and attaches one of three scanner types, chosen by clsTools.BarkodOkuyucu.
 * Each scanner callback passes the scanned text to UrunGetir, which calls MiktarGirisi on a match.
 * MiktarGirisi finds or creates the count row and the lot row, then EkranaMiktarYaz reads the
 * totals back. Loading the form shows the current totals, and closing it releases the scanner
 * through BarkodKapatici.
 */
using System;
using System.Data;
using System.Windows.Forms;
using EVSAZO.OrtakClasslar;
using Intermec.DataCollection;
using HSM.Embedded.Decoding;
using DecodeAssembly = HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware;

namespace EVSAZO._DepoSayim.AdresliSayim
{
    public partial class frmMiktarGirisi : Form
    {
        #region Degiskenler

        /// <summary>
        /// Scanner wrapper used only on the Motorola_9200 path; it is initialised, read from and
        /// terminated through the methods below.
        /// </summary>
        private API myScanSampleAPI = new API();
        
        // BARKOD OKUMASI ICIN
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder; BarkodReferanslari creates a new instance on every call and
        /// BarkodKapatici unhooks and closes the current one.
        /// </summary>
        HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke when it must
        /// move to the UI thread.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Set from InitReader's result and cleared in BarkodKapatici, so InitReader and TermReader
        /// each run once per open reader.
        /// </summary>
        bool isReaderInitiated = false;//this is just to determine if the reader has initiated
                                       //this will be used to clean the reader when the form exits
        
        int _SID = 0; // SAYIM ID
        int _AID = 0; // ADRES ID
        int _BID = 0; // BIRIM ID
        /// <summary>
        /// Read only by the expected-quantity query in EkranaMiktarYaz.
        /// </summary>
        int _urunID = 0; // URUN ID

        /// <summary>
        /// Decides whether UrunGetir compares the scan with _lotNo or with _urunBarkodu, and
        /// whether MiktarGirisi also maintains lot rows.
        /// </summary>
        bool _lotLuMu = false;
        string _lotNo;
        string _urunBarkodu;

        #endregion

        #region Yapilandiricilar

        /// <summary>
        /// The IDs identify the count row being edited; urunKodu, aciklamasi, lotNo and adres fill
        /// the label templates, and barkod is the value a non-lot scan must equal.
        /// </summary>
        public frmMiktarGirisi(int sayimID, int urunID, int birimID, int adresID, bool lotluMu, string urunKodu, string aciklamasi, string lotNo, string adres, string barkod)
        {
            InitializeComponent();
            // The designer sets the texts as format templates such as "{0}\r\n{1}", so these calls
            // must come after InitializeComponent.
            this.lblUrun.Text = string.Format(this.lblUrun.Text, urunKodu, aciklamasi);
            this.lblLotNumarasi.Text = string.Format(this.lblLotNumarasi.Text, lotNo);
            // The lot label is shown only for lot-tracked products.
            this.lblLotNumarasi.Visible = lotluMu;
            this.lblAdres.Text = string.Format(this.lblAdres.Text, adres);

            if (lotluMu)
            {
                // The expiry picker appears only for lot products when the user setting asks for a
                // date check; when a lot row is inserted, its Value is sent as SKT either way.
                this.lblSkt.Visible = this.dtSkt.Visible = clsTools.User.LotTakibindeTarihKontroluOlacak;
            }

            // Attaches the scanner for this terminal type so that scans reach UrunGetir.
            BarkodReferanslari();

            _lotLuMu = lotluMu;
            _lotNo = lotNo;
            _urunBarkodu = barkod;

            _SID = sayimID;
            _AID = adresID;
            _BID = birimID;
            _urunID = urunID;
        }

        #endregion

        #region Terminal Genel Fonksiyonlari

        /// <summary>
        /// Honeywell decode callback: a successful decode is passed on, a timeout or other decoder
        /// error plays the error sound and reports it, and a cancelled read is ignored.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeAssembly.DecodeEventArgs e)
        {
            #region Scan Result

            try
            {
                // Start decoding the code.  
                if (e.ResultCode == DecodeAssembly.ResultCodes.DPR_SUCCESS)
                {
                    this.UrunGetir(e.Message);
                }
                else //If a decode exception has occurred -> Display diffrent messages related to the situation
                    if (e.DecodeException != null)
                    {
                        // A decoder failure carries its own result code, which picks the message
                        // shown.
                        switch (e.DecodeException.ResultCode)
                        {
                            case DecodeAssembly.ResultCodes.DPR_E_READTIMEOUTEXPIRED:
                                this.Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            case DecodeAssembly.ResultCodes.DPR_E_READCANCELLED:
                                break;
                            default:
                                this.Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                        }
                    }
                    else //Display any other exceptions
                    {
                        // Neither a success nor a decoder exception, so the general exception's
                        // message is shown.
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                    }
            }
            catch (Exception err)
            {
                // Errors raised while handling the scan, including those from UrunGetir and
                // MiktarGirisi, end up here.
                MessageBox.Show(err.Message, "OKUTMA HATASI");
            }

            #endregion
        }

        /// <summary>
        /// Intermec read callback.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Turns carriage returns into spaces and trims, so "ABC123\r" becomes "ABC123" and can
            // equal the stored code in UrunGetir.
            string x = bre.strDataBuffer.Replace('\r', ' ').Trim();

            this.UrunGetir(x);
        }

        /// <summary>
        /// Motorola read notification; it may arrive off the UI thread, where the controls must not
        /// be touched.
        /// </summary>
        private void myReader_ReadNotify(object Sender, System.EventArgs e)
        {
            // Re-enters this handler on the UI thread through Invoke and returns; if Invoke
            // throws, the notification is dropped.
            if (this.InvokeRequired == true)
            {
                try
                {
                    this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                }
                catch
                {
                    return;
                }
                return;
            }

            try
            {

                // Takes the completed read that triggered this notification.
                Symbol.Barcode.ReaderData readerData = myScanSampleAPI.Reader.GetNextReaderData();
                switch (readerData.Result)
                {
                    case Symbol.Results.SUCCESS:
                        String qString = readerData.Text;

                        // The reader is shut down while the scan is processed, then rebuilt by
                        // BarkodReferanslari, because BarkodKapatici clears isReaderInitiated and
                        // so lets InitReader run again.
                        BarkodKapatici();

                        this.UrunGetir(qString);

                        BarkodReferanslari();

                        // Queues the next read so the scanner keeps listening.
                        myScanSampleAPI.StartRead(false);

                        break;

                    // A timed-out read is stopped and restarted, so the scanner stays armed with
                    // no message.
                    case Symbol.Results.E_SCN_READTIMEOUT:
                        myScanSampleAPI.StopRead();
                        myScanSampleAPI.StartRead(false);
                        break;

                    // A cancelled read is simply restarted.
                    case Symbol.Results.CANCELED:
                        myScanSampleAPI.StartRead(false);
                        break;

                    // Any other result is shown to the user; only FAILURE also closes the form,
                    // and closing runs BarkodKapatici through the Closing handler.
                    default:
                        string errMessage = "Read Failed\nResult = " + readerData.Result.ToString();
                        MessageBox.Show(errMessage, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        if (readerData.Result == Symbol.Results.FAILURE)
                        {
                            MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            this.Close();
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Hooks up the scanner for the terminal type in clsTools.BarkodOkuyucu; other types get no
        /// scanner. Each branch is undone by the matching branch of BarkodKapatici.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                // A fresh decoder is configured by the shared Honeywell helper before its event is
                // attached.
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();

                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);

                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                // The Intermec helper supplies the reader through the out parameter, and its read
                // event is then hooked.
                clsIntermec.Instance.barkodAyarlayici(out bcr);

                bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                //action listener to listen the scanner state(on/off)
                if (isReaderInitiated == false)
                    this.isReaderInitiated = myScanSampleAPI.InitReader();

                // Starts the first read, then registers the notify delegate that
                // myReader_ReadNotify will receive.
                myScanSampleAPI.StartRead(false);

                //attach the read notification
                this.myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(this.myReadNotifyHandler);
            }
        }

        /// <summary>
        /// Detaches and releases whatever BarkodReferanslari attached for the current terminal
        /// type.
        /// </summary>
        private void BarkodKapatici()
        {
            #region Barkod Kapamalar

            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                // A new delegate instance still removes the earlier one, because delegates are
                // equal when target and method match.
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The flag is cleared first, so a second call, for example from Closing after a
                // FAILURE close, does nothing.
                if (isReaderInitiated == true)
                {
                    isReaderInitiated = false;

                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    //terminate the reader object
                    myScanSampleAPI.TermReader();
                }
            }
            #endregion
        }

        /// <summary>
        /// Compares the scan with an exact, case-sensitive string match. Lot products must scan
        /// their lot number and other products their product barcode. A match records one entry; a
        /// mismatch shows a warning and records nothing.
        /// </summary>
        private void UrunGetir(string p)
        {
            if (_lotLuMu)
            {
                if (p == _lotNo)
                    this.MiktarGirisi();
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Lot Numarası Aynı Değildir!!!").ShowDialog();
            }
            else
            {
                if (p == _urunBarkodu)
                    this.MiktarGirisi();
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod İle Ürün Barkodu Aynı Değildir!!!").ShowDialog();
            }
        }

        #endregion

        #region Kendi Fonksiyonlarimiz

        /// <summary>
        /// Writes one entry, using 1 when Seri Okuma is checked and otherwise the number typed in
        /// txtMiktar. It first finds or creates the count row for header, address, unit and user.
        /// For lot products it then does the same with the lot row, and finally refreshes the
        /// display.
        /// </summary>
        private void MiktarGirisi()
        {
            // Looks up this user's row for the header, address and unit; the code treats 0 as no
            // row yet.
            int depoSayimID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                            string.Format("SELECT ID FROM LANRERO_{0}_DEPOSAYIMS WHERE BASLIK_ID = {1} AND ADRES_ID = {2} AND BIRIM_ID = {3} AND KULLANICI_ID = {4}",
                                                                                clsTools.User.firmaBilgileri.FirmaKodu, _SID, _AID, _BID, clsTools.User.ID),
                                                            CommandType.Text, 60, new KomutArgumanlari_[0]);

            // The first entry inserts the amount as given and returns the new ID from
            // SCOPE_IDENTITY. Later entries add or subtract it depending on rbArttir, so with
            // SAYILAN_M 10, Azalt and 3, the row becomes 7. The radio choice has no effect on the
            // insert.
            if (depoSayimID == 0)
                depoSayimID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                                string.Format("INSERT INTO LANRERO_{0}_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, ADRES_ID, GUI, SIL) VALUES (@BASLIK_ID, @BIRIM_ID, @SAYILAN_M, @KULLANICI_ID, @ADRES_ID, NEWID(), 0); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu),
                                                                CommandType.Text, 60,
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
                                                                        Parametre = (chkSeri.Checked == true ? 1 : clsExtension._StringToDouble(txtMiktar.Text)),
                                                                        ParametreAdi = "@SAYILAN_M"
                                                                    },
                                                                    new KomutArgumanlari_
                                                                    {
                                                                        Parametre = clsTools.User.ID,
                                                                        ParametreAdi = "@KULLANICI_ID"
                                                                    },
                                                                    new KomutArgumanlari_
                                                                    {
                                                                        Parametre = _AID,
                                                                        ParametreAdi = "@ADRES_ID"
                                                                    });
            else
                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                     string.Format("UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = SAYILAN_M {1} @SAYILAN_M WHERE ID = @ID",
                                                                        clsTools.User.firmaBilgileri.FirmaKodu, (rbArttir.Checked == true ? "+" : "-")),
                                                     CommandType.Text, 60,
                                            new KomutArgumanlari_
                                            {
                                                Parametre = depoSayimID,
                                                ParametreAdi = "@ID"
                                            },
                                            new KomutArgumanlari_
                                            {
                                                Parametre = (chkSeri.Checked == true ? 1 : clsExtension._StringToDouble(txtMiktar.Text)),
                                                ParametreAdi = "@SAYILAN_M"
                                            });

            // Lot products also keep one row per lot number under the count row.
            if (_lotLuMu)
            {
                // Finds the lot row by count row ID and lot number, with the lot number passed as
                // a parameter.
                int serilotID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                            string.Format("SELECT ID FROM LANRERO_{0}_SERILOT_SAYIMI WHERE SAYIM_SATIR_ID = {1} AND LOT_NO = @LotNo",
                                                                                clsTools.User.firmaBilgileri.FirmaKodu, depoSayimID),
                                                            CommandType.Text, 60,
                                                                    new KomutArgumanlari_
                                                                    {
                                                                        Parametre = _lotNo,
                                                                        ParametreAdi = "@LotNo"
                                                                    });
                // Inserts the lot row with the date part of the expiry picker, or updates it with
                // + or - in the same way as the count row.
                if (serilotID == 0)
                    serilotID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                                    string.Format("INSERT INTO LANRERO_{0}_SERILOT_SAYIMI (SAYIM_SATIR_ID, MIKTAR, LOT_NO, SKT, GUI) VALUES (@SAYIM_SATIR_ID, @MIKTAR, @LOT_NO, @SKT, NEWID()); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu),
                                                                    CommandType.Text, 60,
                                                                        new KomutArgumanlari_
                                                                        {
                                                                            Parametre = depoSayimID,
                                                                            ParametreAdi = "@SAYIM_SATIR_ID"
                                                                        },
                                                                        new KomutArgumanlari_
                                                                        {
                                                                            Parametre = (chkSeri.Checked == true ? 1 : clsExtension._StringToDouble(txtMiktar.Text)),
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
                else
                    MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                         string.Format("UPDATE LANRERO_{0}_SERILOT_SAYIMI SET MIKTAR = MIKTAR {1} @MIKTAR WHERE ID = @ID",
                                                                            clsTools.User.firmaBilgileri.FirmaKodu, (rbArttir.Checked == true ? "+" : "-")),
                                                         CommandType.Text, 60,
                                                new KomutArgumanlari_
                                                {
                                                    Parametre = serilotID,
                                                    ParametreAdi = "@ID"
                                                },
                                                new KomutArgumanlari_
                                                {
                                                    Parametre = (chkSeri.Checked == true ? 1 : clsExtension._StringToDouble(txtMiktar.Text)),
                                                    ParametreAdi = "@MIKTAR"
                                                });

                // Overwrites SAYILAN_M with the sum of all lot rows under this count row, so lot
                // rows of 4 and 6 give 10. With no lot rows, ISNULL yields 0.
                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                                     string.Format("UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = (SELECT ISNULL(SUM(MIKTAR), 0) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS WHERE SS.SAYIM_SATIR_ID = {1}) WHERE ID = {1}",
                                                                        clsTools.User.firmaBilgileri.FirmaKodu, depoSayimID),
                                                     CommandType.Text, 60, new KomutArgumanlari_[0]);
            }

            // Refreshes the total shown, whichever path was taken.
            this.EkranaMiktarYaz();
        }

        /// <summary>
        /// Shows this user's counted total for the address, unit and header, summed over the lot
        /// for lot products or over SAYILAN_M otherwise, converted to DECIMAL(18,2). When HizliFrm
        /// is on, it also pre-fills the expected quantity.
        /// </summary>
        private void EkranaMiktarYaz()
        {
            string sorgu;
            if (_lotLuMu)
                sorgu = string.Format("SELECT CONVERT(DECIMAL(18,2), ISNULL(SUM(MIKTAR),0)) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS LEFT OUTER JOIN LANRERO_{0}_DEPOSAYIMS AS FS ON SS.SAYIM_SATIR_ID = FS.ID WHERE FS.BASLIK_ID = {1} AND FS.BIRIM_ID = {2} AND SS.LOT_NO = @LotNo AND FS.KULLANICI_ID = {3} AND FS.ADRES_ID = {4}",
                                      clsTools.User.firmaBilgileri.FirmaKodu, _SID, _BID, clsTools.User.ID, _AID);
            else
                sorgu = string.Format("SELECT CONVERT(DECIMAL(18,2), ISNULL(SUM(SAYILAN_M),0)) FROM LANRERO_{0}_DEPOSAYIMS WHERE BASLIK_ID = {1} AND BIRIM_ID = {2} AND KULLANICI_ID = {3} AND ADRES_ID = {4}",
                                      clsTools.User.firmaBilgileri.FirmaKodu, _SID, _BID, clsTools.User.ID, _AID);

            // @LotNo is always sent; the non-lot query ignores it, and a null lot becomes an empty
            // string.
            decimal valm = MyConnect.Instance.ExecuteScalar_Decimal(clsTools.YouConnect, sorgu, CommandType.Text,
                                                                    new KomutArgumanlari_
                                                                    {
                                                                        Parametre = _lotNo ?? string.Empty,
                                                                        ParametreAdi = "@LotNo"
                                                                    });

            // Whole values drop the decimals, so 12.00 shows as "12" with N0 and the culture's
            // group separators; 2.50 stays "2.50".
            this.lblSayimMkt.Text = (valm % 1 == 0) ? valm.ToString("N0") : valm.ToString();

            // Puts the expected quantity from LotListesi for this depot, lot and item into
            // txtMiktar, under the "Olaması Gereken Mkt" label, so pressing Ekle records that
            // figure unless it is edited.
            if (clsTools.HizliFrm)
            {
                sorgu = string.Format("SELECT ISNULL(SUM([ANA MİKTAR]), 0) FROM LotListesi{0} WHERE AMBAR_ID = {1} AND LOT_NO = @LotNo AND ITEM_ID = {2}",
                    clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, _urunID);

                decimal val = MyConnect.Instance.ExecuteScalar_Decimal(clsTools.YouConnect, sorgu, CommandType.Text,
                                                                       new KomutArgumanlari_
                                                                       {
                                                                           Parametre = _lotNo ?? string.Empty,
                                                                           ParametreAdi = "@LotNo"
                                                                       });

                this.txtMiktar.Text = (val % 1 == 0) ? val.ToString("N0") : val.ToString();
            }

            // Focus and selection let the next typed number replace the current text.
            this.txtMiktar.Focus();
            this.txtMiktar.SelectAll();
        }

        #endregion

        #region Olaylar

        /// <summary>
        /// Releases the scanner whenever the form closes, whether through KAPAT or a FAILURE read.
        /// </summary>
        private void frmMiktarGirisi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.BarkodKapatici();
        }

        /// <summary>
        /// Records an entry directly, without the barcode comparison that UrunGetir performs.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            this.MiktarGirisi();
        }

        /// <summary>
        /// While the checkbox is visible this reduces to !Checked: in serial mode each scan counts
        /// 1, and the manual quantity controls are hidden.
        /// </summary>
        private void chkSeri_CheckStateChanged(object sender, EventArgs e)
        {
            this.lblLot.Visible = this.txtMiktar.Visible = this.btnAra.Visible = !(chkSeri.Visible == chkSeri.Checked);
        }

        /// <summary>
        /// Key filter for the quantity box.
        /// </summary>
        private void txtLotNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace (code 8) is always let through.
            if (e.KeyChar._ToIntegerR() == 8)
            {
                e.Handled = false;
                return;
            }

            // Control keys, digits and the character in clsTools.AnaChar are accepted; any other
            // key is suppressed by setting Handled.
            if (char.IsControl((char)e.KeyChar) || char.IsDigit((char)e.KeyChar) || (e.KeyChar == clsTools.AnaChar))
            {
                //do nothing
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Shows the current total, and the expected quantity when HizliFrm is set, before any
        /// scan.
        /// </summary>
        private void frmMiktarGirisi_Load(object sender, EventArgs e)
        {
            this.EkranaMiktarYaz();
        }

        /// <summary>
        /// KAPAT menu item; the Closing handler then releases the scanner.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
