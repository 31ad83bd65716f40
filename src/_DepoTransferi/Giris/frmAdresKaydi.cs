/*
 * Reads a warehouse address barcode, either from the scanner type chosen by clsTools.BarkodOkuyucu
 * (Honeywell S60, Intermec or Motorola 9200) or from text typed and submitted with ARA, and looks
 * it up through AdresVarMi_. On a match it stores the first result row in AdresRow, shows that
 * row's third column and enables ONAYLA. Both ONAYLA and GERİ simply close the form, so AdresRow
 * holds the last matched row whichever button is used. The constructor arms the scanner with
 * BarkodReferanslari and Closing releases it with BarkodKapatici. Each successful scan releases
 * the reader, does the lookup, then arms the reader again.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Symbol;
using Symbol.Barcode;
using Intermec.DataCollection;
using EVSAZO.OrtakClasslar;
using EVSAZO.DigerFisler.BasitFisler;
using HSM.Embedded.Hardware.Sound;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;

namespace EVSAZO._DepoTransferi.Giris
{
    public partial class frmAdresKaydi : Form
    {
        /// <summary>
        /// Intermec reader handle. barkodAyarlayici replaces it through its out parameter, so
        /// BarcodeRead must be attached again to each new instance.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder. BarkodReferanslari creates a new DecodeComponent on every call.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Motorola wrapper. It is created once per form and reused across every init/terminate
        /// cycle.
        /// </summary>
        API myScanSampleAPI = new API();
        public frmAdresKaydi()
        {
            InitializeComponent();
            BarkodReferanslari();
        }

        #region Barkod
        /// <summary>
        /// Honeywell callback. DecodeTimeout is ignored. DecodeNoDataTimeout and other decode
        /// errors play the bad sound.
        /// </summary>
        void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.Success)
                {
                    // The decoder is closed before the lookup. BarkodReferanslari then builds a
                    // fresh component, so Barkod refers to a new instance afterwards.
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    AdresGetir(e.Message);
                    BarkodReferanslari();
                }
                else
                {
                    if (e.DecodeException != null)
                    {
                        switch (e.DecodeException.ResultCode)
                        {
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeNoDataTimeout:
                                Barkod.Play(SoundTypes.SoundBad);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeTimeout:
                                break;
                            default:
                                Barkod.Play(SoundTypes.SoundBad);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                        }
                    }
                    else
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown here rather than passed back into the scanner library's
                // callback.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            clsIntermec.Instance.barkodKapatici(bcr);
            // Carriage returns become spaces and are then trimmed. For example "A01-02\r" becomes
            // "A01-02 " and then "A01-02".
            string stBarcodeData = bre.strDataBuffer.Replace('\r', ' ').Trim();
            AdresGetir(stBarcodeData);
            //Barkod referanslarına yeniden dönüyoruz
            clsIntermec.Instance.barkodAyarlayici(out bcr);
            // The out parameter above gave a new bcr, so the handler has to be hooked up again.
            bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
        }

        /// <summary>
        /// Kept so Invoke can re-dispatch the same handler and AttachReadNotify receives it.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Becomes true only after InitReader succeeds. It prevents a second initialisation and
        /// gates TermReader in BarkodKapatici.
        /// </summary>
        private bool isReaderInitiated = false;

        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // The notify can arrive off the UI thread, so the call is marshalled back before any
            // controls are touched.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
            }
            else
            {
                string strBarcodeData;

                ReaderData myReaderData;
                myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

                switch ((int)myReaderData.Result)
                {
                    // A timeout restarts the read so the scanner keeps listening.
                    case (int)Results.E_SCN_READTIMEOUT:
                        {
                            myScanSampleAPI.StopRead();
                            myScanSampleAPI.StartRead(false);
                        }
                        break;

                    case (int)Results.SUCCESS:
                        {
                            strBarcodeData = myReaderData.Text;
                            // BarkodKapatici terminates the reader and clears isReaderInitiated.
                            // BarkodReferanslari then re-initialises it, starts a read and
                            // attaches a new handler.
                            BarkodKapatici();
                            AdresGetir(strBarcodeData);
                            BarkodReferanslari();
                            myScanSampleAPI.StartRead(false);
                        }
                        break;

                    // Cancelled reads are restarted in the same way as timeouts.
                    case (int)Results.E_SCN_CANCELED:
                        {
                            myScanSampleAPI.StartRead(false);
                        }
                        break;

                    default:
                        {
                            String myStringBuffer;

                            myStringBuffer = "Read Failed\n" + "Result = " + myReaderData.Result.ToString();
                            MessageBox.Show(myStringBuffer, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                            // Only FAILURE closes the form. Closing then runs BarkodKapatici.
                            if ((int)myReaderData.Result == (int)Results.FAILURE)
                            {
                                MessageBox.Show("PROGRAM KAPANACAKTIR\n" + "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                                Close();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Arms the reader for the configured terminal type. Any other type arms nothing.
        /// </summary>
        private void BarkodReferanslari()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    {
                        Barkod = new DecodeComponent();
                        clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                        Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                        break;
                    }
                case clsTools.TerminalTipleri.Intermec:
                    {
                        clsIntermec.Instance.barkodAyarlayici(out bcr);
                        bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
                        break;
                    }
                case clsTools.TerminalTipleri.Motorola_9200:
                    {
                        // A failed InitReader leaves the flag false, so the next call tries again.
                        if (!isReaderInitiated)
                            isReaderInitiated = myScanSampleAPI.InitReader();

                        myScanSampleAPI.StartRead(false);
                        myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                        myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                        break;
                    }

            }

        }
        /// <summary>
        /// Undoes BarkodReferanslari. The Motorola branch tears down only while initialised, so a
        /// second call does nothing there.
        /// </summary>
        private void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    {
                        // Removing a newly built delegate works because delegates compare equal by
                        // target and method.
                        Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                        clsHoneywell_S60.Instance.barkodKapatici(Barkod);

                        break;
                    }
                case clsTools.TerminalTipleri.Intermec:
                    {
                        bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                        clsIntermec.Instance.barkodKapatici(bcr);
                        break;
                    }
                case clsTools.TerminalTipleri.Motorola_9200:
                    {
                        if (isReaderInitiated)
                        {
                            isReaderInitiated = false;

                            myScanSampleAPI.DetachReadNotify();
                            myScanSampleAPI.DetachStatusNotify();
                            myScanSampleAPI.TermReader();
                        }
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Set only on a successful lookup. A later miss does not clear it.
        /// </summary>
        public DataRow AdresRow { get; set; }
        /// <summary>
        /// The second argument is passed empty. Any non-null table with at least one row counts as
        /// found.
        /// </summary>
        private void AdresGetir(string barkod)
        {
            System.Data.DataTable dt = clsBasitFisler.Ornekle.AdresVarMi_(barkod, "");
            if (dt != null && dt.Rows.Count > 0)
            {
                btnOnayla.Enabled = true;
                btnOnayla.BackColor = System.Drawing.Color.Green;
                lblMesaj.Text = "Adres Onaylandı";
                lblMesaj.ForeColor = System.Drawing.Color.Green;
                // Column index 2 of the first row is shown as the address text.
                lblAdres.Text = dt.Rows[0][2]._ToString();
                AdresRow = dt.Rows[0];
            }
            else
            {
                // On a miss the barcode is shown in a warning. lblAdres and AdresRow keep their
                // previous values.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, barkod + "\n barkodlu adres sistemde bulunamadı.").ShowDialog();
                lblMesaj.Text = "ADRES BARKODUNU OKUTUNUZ";
                lblMesaj.ForeColor = System.Drawing.Color.Red;
                btnOnayla.Enabled = false;
            }
        }

        private void btnOnayla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs for every close path (ONAYLA, GERİ, FAILURE), so the scanner is always released
        /// here.
        /// </summary>
        private void frmAdresKaydi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BarkodKapatici();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            // The manual-entry path uses the same lookup as the scans. Empty text is passed
            // through unchanged.
            AdresGetir(txtAdresBarkod.Text);
        }

        private void frmAdresKaydi_Load(object sender, EventArgs e)
        {

        }

        private void btnGeri_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
