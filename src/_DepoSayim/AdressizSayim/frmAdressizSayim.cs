/*
 * Runs a stock count on a handheld terminal. A scanned or typed code is looked up through
 * clsDepoSayimlari, and the item then goes one of three ways: straight to the quantity dialog, to
 * a lot number prompt first, or to the lot-count dialog. Three scanner families are supported:
 * BarkodReferanslari attaches the handler chosen by clsTools.BarkodOkuyucu and BarkodKapatici
 * detaches it. Each modal dialog sits between these two calls, so scans are not handled while it
 * is open. The fields result and barkodHafiza carry the current item between inputs, so UrunGetir
 * reads either a product barcode or a lot number.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Intermec.DataCollection;
using HSM.Embedded.Decoding;
using EVSAZO.OrtakClasslar;
using HSM.Embedded.Hardware.Sound;
using Symbol.Barcode;
using HSM.Embedded.Decoding.DecodeAssembly;
using System.Data;
using System.ComponentModel;
using Symbol;

namespace EVSAZO._DepoSayim.AdressizSayim
{
    public partial class frmAdressizSayim : Form
    {
        /// <summary>
        /// Intermec reader, filled by clsIntermec.Instance.barkodAyarlayici and used only for the
        /// Intermec terminal type.
        /// </summary>
        BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder, built anew on each BarkodReferanslari call.
        /// </summary>
        DecodeComponent Barkod;
        API myScanSampleAPI = new API();
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Lets the Motorola branch call InitReader once and tear the reader down only once.
        /// </summary>
        bool isReaderInitiated = false;
        int _SID;
        /// <summary>
        /// Last barcode that matched an item. Scanning it again skips the lookup.
        /// </summary>
        string barkodHafiza;
        /// <summary>
        /// Current item. While it is lot-tracked, every UrunGetir input is read as a lot number.
        /// </summary>
        clsSatirlar result;
        /// <summary>
        /// When set, lot-tracked items open the lot-count dialog instead of the lot number field.
        /// </summary>
        public bool LotSayimi { get; set; }

        /// <summary>
        /// The scanner is attached before the form is shown. The count id kept in _SID goes to
        /// every quantity dialog and save.
        /// </summary>
        public frmAdressizSayim(int sayimID, string kodu)
        {
            InitializeComponent();
            _SID = sayimID;
            BarkodReferanslari();
            lblSayimKodu.Text = kodu;
            lblSayimDeposu.Text = "("+clsTools.User.ambarBilgileri.Kodu+") "+clsTools.User.ambarBilgileri.Aciklamasi;
        }

        /// <summary>
        /// Honeywell results: a good read goes to UrunGetir. A timeout or other decode error beeps
        /// and reports. StopErrorNotFound is ignored silently.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if(e.ResultCode == ResultCodes.NoError)
                {
                    UrunGetir(e.Message);
                }
                else if(e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case  ResultCodes.ScanningTimeOut:
                            Barkod.Play(SoundTypes.BadDecode);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case ResultCodes.StopErrorNotFound:
                            break;
                        default:
                            Barkod.Play(SoundTypes.BadDecode);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and are trimmed off, so "8690123\r" reaches UrunGetir
            // as "8690123".
            string veri = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(veri);
        }

        void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // The notification can arrive off the UI thread, so the method re-enters itself on the
            // UI thread through the stored handler before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            string sMsg;
            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            switch (myReaderData.Result)
            {
                case Results.FAILURE_CANCELED_SCANNING:
                    // User cancelled the scanning, no need to display error
                    myScanSampleAPI.StopRead();
                    // After a cancelled scan the reader is stopped and rearmed for the next
                    // trigger.
                    myScanSampleAPI.StartRead(false);
                    break;

                case Results.FAILURE_CANCELED_WAITING_FOR_TRIGGER:
                    myScanSampleAPI.StartRead(false);
                    break;

                case Results.SUCCESS:
                    string veri = myReaderData.Text;
                    // The reader is released while the item is handled, so dialogs opened by
                    // UrunGetir get no scans; it is then reattached and rearmed.
                    BarkodKapatici();
                    UrunGetir(veri);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);           // Restart the reader for next scan
                    break;

                default:
                    sMsg = "Read Failed" + "\nResult = " + myReaderData.Result.ToString();
                    MessageBox.Show(sMsg, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // A reader that is not enabled cannot recover here, so the form closes after
                    // the message.
                    if (myReaderData.Result == Results.FAILURE_NOT_ENABLED)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\n" + "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        this.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Attaches the handler for the configured terminal type; other types get no scanner input.
        /// </summary>
        private void BarkodReferanslari()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.HONEYWELL_S60://honeywell s60 ise
                    Barkod = new DecodeComponent();
                    clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                    Barkod.DecodeEvent += decodeComponent1_DecodeEvent;
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    {
                        clsIntermec.Instance.barkodAyarlayici(out bcr);
                        bcr.BarcodeRead += bcr_BarcodeRead;
                    }break;

                case clsTools.TerminalTipleri.Motorola_9200:
                    if (!isReaderInitiated)
                    {
                        // InitReader runs only while no reader is initialized, and its result
                        // becomes the flag.
                        isReaderInitiated = myScanSampleAPI.InitReader();
                    }
                    myScanSampleAPI.StartRead(false);
                    // Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke.
                    myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Detaches the handler and hands the device back to its helper. For Motorola this happens
        /// only when initialized, and the flag is reset so the next attach reinitializes.
        /// </summary>
        private void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.HONEYWELL_S60://honeywell s60 ise
                    Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    {
                        bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                        clsIntermec.Instance.barkodKapatici(bcr);
                    } break;

                case clsTools.TerminalTipleri.Motorola_9200:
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

        private void frmAdresSayimi_Load(object sender, EventArgs e)
        {

        }
        private void UrunGetir(string p)
        {
            // A lot-tracked item is waiting, so the input is taken as its lot number; an empty
            // input is refused.
            if (result != null && result.SeriLot)
            {
                if (p.Length > 0)
                {
                    // With the check box ticked, a lot that is not on record for this item drops
                    // the whole item.
                    if (chkDepoUrunLotDugrulamasi.Checked)
                        if (!UrunLotDogrulamasi(result.ID, p))
                        {
                            UrunuBilgisiniYenile();
                            LotAlaniniGizle();
                            return;
                        }
                    txtLotNo.Text = p;
                    MiktarEkraniniAc();
                    return;
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Lot Numarasını Giriniz.").ShowDialog();
                    return;
                }
            }
            // A new code triggers a lookup. A result with ID above zero is a match.
            if (p != barkodHafiza)
            {
                result = clsDepoSayimlari.Ornekle.SatirGetir(p);
                if (result != null && result.ID > 0)
                {
                    txtUrunBarkodu.Text = p;
                    lblAciklamasi.Text = result.Aciklamasi;
                    barkodHafiza = p;
                    // Lot-tracked items open the lot-count dialog when LotSayimi is set and show
                    // the lot field otherwise. Other items go straight to quantity entry.
                    if (result.SeriLot && LotSayimi)
                        LotSayiminiAc();
                    else if (result.SeriLot)
                        LotAlaniniGoster();
                    else
                    {
                        LotAlaniniGizle();
                        MiktarEkraniniAc();
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Okutulan Barkod Sisteme Kayıtlı Değildir!!!").ShowDialog();
                }
            }
            else
                if (result != null && result.ID > 0  && !result.SeriLot)
                {
                    // The same barcode again reopens quantity entry for a non-lot item; for a lot
                    // item nothing happens, since its next input is already read as a lot.
                    txtUrunBarkodu.Text = p;
                    MiktarEkraniniAc();
                }

        }

        /// <summary>
        /// Clearing barkodHafiza makes the next scan a fresh lookup even when it is the same
        /// barcode.
        /// </summary>
        private void UrunuBilgisiniYenile()
        {
            result = null;
            txtUrunBarkodu.Text = lblAciklamasi.Text = "";
            this.barkodHafiza = "";
            txtUrunBarkodu.Focus();
        }

        private void LotAlaniniGoster()
        {
            lblLot.Visible = txtLotNo.Visible = btnAra2.Visible = chkDepoUrunLotDugrulamasi.Visible = true;
        }

        private void LotAlaniniGizle()
        {
            txtLotNo.Text = "";
            lblLot.Visible = txtLotNo.Visible = btnAra2.Visible = chkDepoUrunLotDugrulamasi.Visible = false;
        }

        private bool UrunLotDogrulamasi(int p, string p_2)
        {
            // Single quotes are doubled because the lot is placed inside a quoted SQL literal, so
            // O'K becomes O''K.
            string lotNo = (p_2 ?? "").Replace("'", "''");
            // Counts rows in the firm's serial/lot table that match both this lot and this item
            // id.
            int myReturn = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("select COUNT(ID) from LANRERO_{0}_SERILOT WHERE LOT_NO = '{1}' AND ITEM_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, lotNo, p), CommandType.Text);
            if (myReturn == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Okutulan Lot Numarası Başka Bir Ürüne Aittir.").ShowDialog();
            }
            // True only for at least one match; zero also shows the wrong-product message.
            return myReturn > 0;
        }

        private void MiktarEkraniniAc()
        {
            // The scanner stays detached while the quantity dialog is open and is reattached at
            // the end.
            BarkodKapatici();
            new frmMiktarGirisi(_SID, result.ID, result.BirimID, result.SeriLot, result.Kodu, result.Aciklamasi, txtLotNo.Text, txtUrunBarkodu.Text).ShowDialog();
            // For lot items, answering yes keeps the item and empties only the lot field for the
            // next lot. Any other answer, or a non-lot item, resets the screen.
            if (result.SeriLot)
                if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Aynı Ürünle Devam Etmek İstiyor Musunuz?").ShowDialog() != System.Windows.Forms.DialogResult.Yes)
                {
                    LotAlaniniGizle();
                    UrunuBilgisiniYenile();
                }
                else
                {
                    txtLotNo.Text = "";
                    txtLotNo.Focus();
                }
            else
            {
                UrunuBilgisiniYenile();
                LotAlaniniGizle();
            }
            BarkodReferanslari();
        }
        private void LotSayiminiAc()
        {
            BarkodKapatici();
            // Loads the rows already counted under this count id and picks the first with the
            // current item's BirimID. If none exists, the current item is added to the list.
            var liste = clsDepoSayimlari.Ornekle.SayimGetirAdressiz(_SID);
            clsSatirlar satir = liste.Find(x => x.BirimID == result.BirimID);
            if (satir == null)
                liste.Add(satir = result);
            frmLotSayim frm = new frmLotSayim(result.Kodu + "\r\n" + result.Aciklamasi, result.ID, result.BirimID) { Liste = satir.SeriLotSatirlari };
            frm.ShowDialog();
            // The row's quantity becomes the sum of its lot lines, so lots of 2 and 3 give 5.
            satir.Miktar = frm.Liste.Sum(x => x.Miktar);
            // The whole list is saved under a fresh Guid only when the dialog's Kapat flag is set.
            // The form resets either way.
            if (frm.Kapat && !clsDepoSayimlari.Ornekle.SayimKaydetAdressiz(liste, _SID, Guid.NewGuid().ToString()))
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Sayım Kaydedilemedi.").ShowDialog();
            UrunuBilgisiniYenile();
            BarkodReferanslari();
        }
        private void btnAra_Click(object sender, EventArgs e)
        {
            // Typed input follows the same path as a scan.
            UrunGetir(txtUrunBarkodu.Text);
        }

        private void frmAdresSayimi_Closing(object sender, CancelEventArgs e)
        {
            // Releases the scanner whenever the form closes, including through the KAPAT menu
            // item.
            BarkodKapatici();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAra2_Click(object sender, EventArgs e)
        {
            // Sends the lot field's text to UrunGetir, which treats it as a lot number while the
            // current item is lot-tracked.
            UrunGetir(txtLotNo.Text);
        }
    }
}
