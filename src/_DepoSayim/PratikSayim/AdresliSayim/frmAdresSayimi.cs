/*
 * Records lot-tracked stock counts for one warehouse address within one count session. The scanner
 * family selected in clsTools.BarkodOkuyucu decides which reader BarkodReferanslari attaches and
 * BarkodKapatici detaches. Every scan handler, and the Ara button, passes the read text to
 * UrunGetir, which looks the lot up and stores it in the shared result field. MiktarGirisi then
 * checks whether this session already counted that lot, possibly moving it from another address.
 * SayimKaydet creates or reuses the count row for this address and unit, adds the lot row, and
 * recomputes the row's counted quantity from its lot rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Intermec.DataCollection;
using HSM.Embedded.Decoding;
using System.ComponentModel.Design;
using Symbol.Barcode;
using EVSAZO.OrtakClasslar;

namespace EVSAZO._DepoSayim.PratikSayim.AdresliSayim
{
    public partial class frmAdresSayimi : Form
    {
        #region Attributes & Properties

        /// <summary>
        /// Intermec reader, created through the out parameter of clsIntermec.barkodAyarlayici.
        /// </summary>
        private BarcodeReader bcr;
        /// <summary>
        /// Count session (header) ID, matched and stored as BASLIK_ID in every query.
        /// </summary>
        private int _SID;
        /// <summary>
        /// Address ID, compared with a lot's existing ADRES_ID and stored on new count rows.
        /// </summary>
        private int _AID;
        private string _AdresBilgisi;
        /// <summary>
        /// Honeywell decoder; BarkodReferanslari builds a new instance on each call.
        /// </summary>
        private DecodeComponent Barkod;
        private API myScanSampleAPI = new API();
        /// <summary>
        /// Kept in a field so ReadNotify can re-invoke itself on the UI thread through the same
        /// delegate.
        /// </summary>
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// Guards InitReader and TermReader so each runs once per attach/detach pair on the
        /// Motorola path.
        /// </summary>
        private bool isReaderInitiated = false;
        private string barkodHafiza;
        #endregion

        #region Public Methods
        public frmAdresSayimi(int sayimID, int adresID, string adresBilgisi)
        {
            // Must run first: lblAdres.Text holds the designer's "{0}\r\n" template that the
            // format call fills.
            InitializeComponent();
            _SID = sayimID;
            _AID = adresID;
            // The label then contains the address plus a line break, and MiktarGirisi quotes this
            // text in its move prompt.
            lblAdres.Text = string.Format(lblAdres.Text, adresBilgisi);
            _AdresBilgisi = adresBilgisi;
            // The scanner is attached for the life of the form; the Closing handler detaches it.
            BarkodReferanslari();
        }

        #region Events

        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                // A result code of 0 means a successful decode, and the decoded text is treated as
                // a lot number.
                if (e.ResultCode == 0)
                {
                    UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.NoDataReceived:
                            {
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.GoodRead);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            }
                        // A cancelled scan is ignored without any message.
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScannerCanceled:
                            {
                                return;
                            }
                        default:
                            {
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.GoodRead);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                            }
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the lookup and database work in UrunGetir also land here,
                // so they do not reach the decoder.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Intermec data may end with a carriage return; it becomes a space and is trimmed,
            // e.g. "LOT7\r" → "LOT7 " → "LOT7".
            string _str = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(_str);
        }

        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {

            //Jump back to the main thread to do all the work      
            if (this.InvokeRequired == true)
            {
                // Reader notifications can arrive off the UI thread; this re-enters the handler on
                // the UI thread and skips the rest of this call.
                this.Invoke(myReadNotifyHandler, new object[2] { Sender, e });
                return;
            }

            //Get the new read data and process the symbol                      
            ReaderData TheReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            switch (TheReaderData.Result)
            {

                //Suspect data
                case Symbol.Results.E_SCN_CODEPARAM_NA:
                    System.Windows.Forms.MessageBox.Show("E_SCN_CODEPARAM_NA", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // Stopping and restarting keeps the reader armed after a suspect read.
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                //Decoded ok
                case Symbol.Results.SUCCESS:
                    string _Data = TheReaderData.Text;
                    // The reader is torn down before UrunGetir, which can open modal dialogs.
                    // BarkodReferanslari then rebuilds it; since the flag was reset, InitReader
                    // runs again.
                    BarkodKapatici();
                    UrunGetir(_Data);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false); //Re-start the read
                    break;

                //Read cancel
                case Symbol.Results.CANCELED: //Read canceled                          
                    // A cancelled read just re-arms the reader.
                    myScanSampleAPI.StartRead(false); //Re-start the read
                    break;

                default:
                    string Message = "Read Failed\nResult = " + TheReaderData.Result.ToString();
                    System.Windows.Forms.MessageBox.Show(Message, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    //If the failure type is E_SCN_READTIMEOUT, then the API will auto-disable symbol
                    if (TheReaderData.Result == Symbol.Results.E_SCN_READTIMEOUT)
                    {
                        System.Windows.Forms.MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        // Closing the form fires the Closing handler, which terminates the reader.
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Terminal types other than these three attach no reader, leaving only manual entry
        /// through the Ara button.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_70e)
            {
                Barkod = new DecodeComponent();

                // The shared Honeywell helper configures the fresh decoder before the decode event
                // is subscribed.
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
                if (isReaderInitiated == false)
                {
                    // The returned success flag is stored so BarkodKapatici knows whether
                    // TermReader is needed.
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }

                myScanSampleAPI.StartRead(false); //Start read pressed do a good read event  

                //Create handler for the Read notify event
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);

                //Let the api know we want to be notified of read notify events
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        /// <summary>
        /// Reverses BarkodReferanslari for the same terminal type. Removing a newly built delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_70e)
            {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                //We are leaving so disable the symbol and terminate the reader we started up at the begining
                if (isReaderInitiated == true)
                {
                    // Reset first, so a later BarkodReferanslari call initialises the reader
                    // again.
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        #endregion

        #endregion

        #region Private Methods

        private void frmAdresSayimi_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Set by UrunGetir and read by MiktarGirisi and SayimKaydet, which run only after a
        /// non-null lookup.
        /// </summary>
        private clsSatirlar result;
        private void UrunGetir(string p)
        {
            // The input is treated as a lot number.
            result = clsDepoSayimlari.Ornekle.LottanSatirGetir(p);
            if (result != null)
            {
                txtUrunBarkodu.Text = result.Kodu;
                lblAciklamasi.Text = result.Aciklamasi;
                lblMiktar.Text = string.Format("{0} {1}", result.Miktar, result.AnaBirim);
                // Overwrites the product code set just above, so the box ends up showing the text
                // that was looked up.
                txtUrunBarkodu.Text = p;
                MiktarGirisi();
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Girilen Lot Numarası Sistemde Bulunamadı").ShowDialog();

                // On a miss the product labels are cleared, but lblBilgi keeps its last status.
                lblMiktar.Text = lblAciklamasi.Text = lblUrunKodu.Text = string.Empty;
            }
        }

        private void MiktarGirisi()
        {
            // Finds count rows in this session holding the first lot line's number and returns
            // their address ID, address description and row ID. The table names embed the firm
            // code.
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ADRES_ID, AD.AÇIKLAMASI, DS.ID FROM LANRERO_{0}_SERILOT_SAYIMI AS SS LEFT OUTER JOIN LANRERO_{0}_DEPOSAYIMS AS DS ON SS.SAYIM_SATIR_ID = DS.ID LEFT OUTER JOIN ADRESLER AS AD ON DS.ADRES_ID = AD.BOLUM_ID WHERE DS.BASLIK_ID = {1} AND SS.LOT_NO = @LotNo", clsTools.User.firmaBilgileri.FirmaKodu, _SID), CommandType.Text,
                new KomutArgumanlari_() { Parametre = result.SeriLotSatirlari[0].LotNo, ParametreAdi = "@LotNo" });
            // No earlier record of this lot in the session means it can be saved straight away.
            // Otherwise only the first returned row is examined.
            if (dt.Rows.Count > 0)
            {
                // Same address: nothing is saved and a red "already scanned" notice is shown.
                if (dt.Rows[0][0]._ToIntegerR() == _AID)
                {
                    lblBilgi.Text = string.Format("{0}\r\nÜRÜN DAHA ÖNCE OKUTULDU", result.SeriLotSatirlari[0].LotNo);
                    lblBilgi.ForeColor = Color.Red;
                }
                else
                {
                    frmMessagaBox soru = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, string.Format("{0} Ürün {1} adresindedir.\n{2} adresine alınsın mı?", result.SeriLotSatirlari[0].LotNo, dt.Rows[0][1]._ToString(), lblAdres.Text));
                    // Answering No leaves the existing record and saves nothing.
                    if (soru.ShowDialog() == DialogResult.Yes)
                    {
                        // Deletes every lot row with this number in the session before the lot is
                        // re-saved under this address.
                        MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("DELETE SS FROM LANRERO_{0}_SERILOT_SAYIMI AS SS LEFT OUTER JOIN LANRERO_{0}_DEPOSAYIMS AS DS ON SS.SAYIM_SATIR_ID = DS.ID WHERE SS.LOT_NO = @LotNo AND DS.BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, _SID), CommandType.Text,
                            new KomutArgumanlari_() { Parametre = result.SeriLotSatirlari[0].LotNo, ParametreAdi = "@LotNo" });
                        // Recomputes the old row's counted quantity from its remaining lot rows;
                        // ISNULL gives 0 when none are left.
                        MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = (SELECT ISNULL(SUM(MIKTAR), 0) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS WHERE SS.SAYIM_SATIR_ID = {1}) WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, dt.Rows[0][2]._ToIntegerR()));
                        SayimKaydet();
                    }
                }
            }
            else
                SayimKaydet();
        }

        private void SayimKaydet()
        {
            // One count row exists per session, address and unit. A scalar result of 0 is treated
            // as "not found", and the insert's SCOPE_IDENTITY then supplies the new ID.
            int ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{0}_DEPOSAYIMS WHERE BASLIK_ID = {1} AND ADRES_ID = {2} AND BIRIM_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _SID, _AID, result.BirimID));
            // Evaluated left to right as (Miktar / Carpan2) * Carpan1, e.g. Miktar 12, Carpan2 6,
            // Carpan1 1 gives 2.
            double cev = (result.Miktar / result.Carpan2 * result.Carpan1);
            if (ID == 0)
                ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, ADRES_ID, GUI, SIL) VALUES (@BASLIK_ID, @BIRIM_ID, @SAYILAN_M, @KULLANICI_ID, @ADRES_ID, NEWID(), 0); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                    new KomutArgumanlari_() { Parametre = _SID, ParametreAdi = "@BASLIK_ID" },
                    new KomutArgumanlari_() { Parametre = result.BirimID, ParametreAdi = "@BIRIM_ID" },
                    new KomutArgumanlari_() { Parametre = cev, ParametreAdi = "@SAYILAN_M" },
                    new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@KULLANICI_ID" },
                    new KomutArgumanlari_() { Parametre = _AID, ParametreAdi = "@ADRES_ID" });

            int slID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{0}_SERILOT_SAYIMI WHERE SAYIM_SATIR_ID = {1} AND LOT_NO = @LotNo", clsTools.User.firmaBilgileri.FirmaKodu, ID), CommandType.Text, 60,
                new KomutArgumanlari_() { Parametre = result.SeriLotSatirlari[0].LotNo, ParametreAdi = "@LotNo" });

            // A lot row already under this count row is not inserted again, and the status label
            // is left unchanged.
            if (slID == 0)
            {
                slID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT_SAYIMI (SAYIM_SATIR_ID, MIKTAR, LOT_NO, SKT, GUI) VALUES (@SAYIM_SATIR_ID, @MIKTAR, @LOT_NO, @SKT, NEWID()); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                    new KomutArgumanlari_() { Parametre = ID, ParametreAdi = "@SAYIM_SATIR_ID" },
                    new KomutArgumanlari_() { Parametre = cev, ParametreAdi = "@MIKTAR" },
                    new KomutArgumanlari_() { Parametre = result.SeriLotSatirlari[0].LotNo, ParametreAdi = "@LOT_NO" },
                    new KomutArgumanlari_() { Parametre = result.SeriLotSatirlari[0].SKT._ToDateTimeOnly(), ParametreAdi = "@SKT" });

                lblBilgi.Text = string.Format("{0}\r\nKAYDEDİLDİ", result.SeriLotSatirlari[0].LotNo);
                lblBilgi.ForeColor = Color.Green;
            }

            // Always resets SAYILAN_M to the sum of the row's lot quantities, replacing the value
            // written by the insert above.
            MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_DEPOSAYIMS SET SAYILAN_M = (SELECT ISNULL(SUM(MIKTAR), 0) FROM LANRERO_{0}_SERILOT_SAYIMI AS SS WHERE SS.SAYIM_SATIR_ID = {1}) WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID));
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            // Manual entry follows the same path as a scan.
            UrunGetir(txtUrunBarkodu.Text);
        }

        private void frmAdresSayimi_Closing(object sender, CancelEventArgs e)
        {
            // Releases the scanner however the form closes, including from both menu items.
            BarkodKapatici();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // Closing triggers the Closing handler, which detaches the scanner.
            Close();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
