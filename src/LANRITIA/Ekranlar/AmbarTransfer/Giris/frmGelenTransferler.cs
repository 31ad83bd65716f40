/*
 * Lists incoming warehouse transfers in a grid and opens the selected one in frmTransferKabul for
 * acceptance. A lot number can come from the text box (search button or Enter) or from a hardware
 * scanner picked by clsTools.BarkodOkuyucu (HSM, Intermec or Motorola_9200), and every path ends
 * in LottanTransferleriAra, which reloads the grid filtered by that lot. A filtered search with
 * exactly one row starts acceptance at once. BarkodReferanslari attaches the scanner and
 * BarkodKapatici releases it; they are called around the acceptance dialog and on closing, so the
 * two calls must stay paired.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using System.Data;
using EVSAZO;
using System.Threading;
using EVSAZO.OrtakClasslar;
using Symbol.Barcode;

namespace LANRITIA.Ekranlar.AmbarTransfer.Giris
{
    public partial class frmGelenTransferler : Form
    {
        #region OkutmaCache
        /// <summary>
        /// Intermec reader, filled through the out parameter in BarkodReferanslari only on Intermec
        /// terminals, so it stays null on the others.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// HSM decoder; BarkodReferanslari creates a new instance each time it runs on an HSM
        /// terminal.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;

        API myScanSampleAPI = new API();

        /// <summary>
        /// Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke when it has
        /// to re-run itself on the UI thread.
        /// </summary>
        private EventHandler myReadNotifyHandler = null;
        /// <summary>
        /// Set from InitReader's result and cleared by BarkodKapatici after TermReader;
        /// myReader_ReadNotify reads it to see whether the reader was already re-armed.
        /// </summary>
        private bool isReaderInitiated = false;
        #endregion

        #region degisken
        /// <summary>
        /// Last table bound to the grid; mnTransferKabuleBasla_Click looks up the selected ID here,
        /// so it must be the table the grid shows.
        /// </summary>
        DataTable _dt;
        #endregion

        public frmGelenTransferler()
        {
            InitializeComponent();
            // The scanner is armed at construction, before Load fills the grid.
            BarkodReferanslari();
        }

        #region  BARKOD okuma işlemleri

        /// <summary>
        /// Success sends the decoded text to the lot lookup. A timeout or any other decode error
        /// plays the disable sound and shows an error box, a user cancel is ignored silently, and a
        /// result with no decode exception reports e.Exception instead.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {

                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.SUCCESS)
                {
                    LottanTransferleriAra(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.SCAN_TIMEOUT_EXCEEDED:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Disable);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.CANCELLED_BY_USER:
                            break;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Disable);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookup or the message boxes are shown here so they do not leave
                // the scanner callback.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and Trim drops the trailing one, e.g. "LOT123\r"
            // becomes "LOT123"; an inner CR stays as a space.
            string Barcode = bre.strDataBuffer.Replace('\r', ' ').Trim();
            LottanTransferleriAra(Barcode);
        }

        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Re-raises the handler on the UI thread and returns, so the body below only runs
                // there.
                this.Invoke(this.myReadNotifyHandler, new object[] { Sender, e });
                return;
            }
            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            switch (myReaderData.Result)
            {
                case Symbol.Results.SUCCESS:
                    string tmpBarcode = myReaderData.Text;
                    // The reader is terminated before the lookup. If the lookup finds one row, the
                    // acceptance path calls BarkodKapatici (a no-op now, the flag is false) and
                    // then BarkodReferanslari, which sets isReaderInitiated to true again.
                    BarkodKapatici();
                    LottanTransferleriAra(tmpBarcode);
                    // The flag is still false only when no acceptance dialog ran, so the reader is
                    // re-armed here only in that case and never attached twice.
                    if (!isReaderInitiated)
                    {
                        BarkodReferanslari();
                        myScanSampleAPI.StartRead(false);
                    }
                    break;
                case Symbol.Results.FAILURE:
                    myScanSampleAPI.StartRead(false);
                    break;
                // A read timeout is stopped and a new read started, so the scanner keeps waiting.
                case Symbol.Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                default:
                    // Any other result is reported; a device failure also closes the form, and the
                    // Closing handler then releases the reader.
                    String Title = "Read Failed\nResult = " + myReaderData.Result;
                    MessageBox.Show(Title, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    if (myReaderData.Result == Symbol.Results.E_SCN_DEVICEFAILURE)//failure iinformation anlık
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        this.Close();//programlı bir şekilde kapatıyoruz
                    }
                    break;
            }
        }

        /// <summary>
        /// Attaches the handler for the configured terminal type and does nothing for any other
        /// type. On Motorola the reader is initialized only when the flag is false, and a read is
        /// started and the notify handler attached either way.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.HSM)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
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

                this.myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(this.myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Reverses BarkodReferanslari for the same terminal type. The Motorola branch is guarded
        /// by the flag, so a second call in a row does nothing.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.HSM)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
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
                    myScanSampleAPI.DetachReadNotify();

                    myScanSampleAPI.DetachStatusNotify();

                    myScanSampleAPI.TermReader();
                }
            }
        }
        #endregion

        /// <summary>
        /// The load and the refresh button both show every incoming transfer, unfiltered.
        /// </summary>
        private void frmGelenTransferler_Load(object sender, EventArgs e)
        {
            VeriGetir(false,"");
        }

        private void btnYenile_Click(object sender, EventArgs e)
        {
            VeriGetir(false,"");
        }

        /// <summary>
        /// Loads all incoming transfers, or only those for lotNo when lotNumarasindan is true,
        /// binds them and rebuilds the column styles by position.
        /// </summary>
        private void VeriGetir(bool lotNumarasindan, string lotNo)
        {
            _dt = lotNumarasindan ? clsAmbarTransferGiris.Instance.GelenTransferler(lotNo) : clsAmbarTransferGiris.Instance.GelenTransferler();
            this.dataGrid1.DataSource = _dt;

            // Clearing first leaves one style mapped to the current table after each reload.
            this.dataGrid1.TableStyles.Clear();

            DataGridTableStyle dgts = new DataGridTableStyle();
            // The style applies only when MappingName matches the name of the bound table.
            dgts.MappingName = _dt.TableName;

            int i = 0;

            foreach (DataColumn dr in _dt.Columns)
            {
                DataGridTextBoxColumn dgc = new DataGridTextBoxColumn();
                // Widths go by column index: 1 and 2 get 80 px, 3 gets 100, 4 gets 70 with a date
                // format, and the rest, including index 0, get 0 and are hidden; a five-column
                // table shows columns 1 to 4.
                if (i == 1)
                    dgc.Width = 80;
                else if (i == 2)
                    dgc.Width = 80;
                else if (i == 3)
                    dgc.Width = 100;
                else if (i == 4)
                {
                    dgc.Width = 70;
                    dgc.Format = "dd/MM/yyy";
                }
                else
                    dgc.Width = 0;

                dgc.MappingName = dr.ColumnName;
                dgc.HeaderText = dr.ColumnName;
                dgts.GridColumnStyles.Add(dgc);
                i++;
            }

            this.dataGrid1.TableStyles.Add(dgts);

            // Only a lot search opens acceptance automatically, and only with exactly one row;
            // zero or several rows leave the grid for a manual choice.
            if (lotNumarasindan)
            {
                if (_dt.Rows.Count == 1)
                    mnTransferKabuleBasla_Click(null, null);
            }
        }

        private void mnTransferKabuleBasla_Click(object sender, EventArgs e)
        {
            // Reads an int from column 0 of the grid through clsTools.Veri_Getir_Int; only a
            // positive value goes on.
            int ID = clsTools.Veri_Getir_Int(dataGrid1, 0);
            if (ID > 0)
            {
                // The scanner is released while the modal dialog is open, so scans do not start
                // lookups behind it; after the dialog it is reloaded unfiltered and attached
                // again.
                BarkodKapatici();
                frmTransferKabul frmTransferKabul = new frmTransferKabul();
                // The int ID builds a filter such as "ID = 42", and [0] takes the first match, so
                // the ID must exist in _dt.
                frmTransferKabul._kayitBaslik = _dt.Select("ID = " + ID)[0];
                frmTransferKabul.ShowDialog();
                VeriGetir(false,"");
                BarkodReferanslari();
            }
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            LottanTransferleriAra(txtLotNo.Text);
        }

        private void LottanTransferleriAra(string p)
        {
            VeriGetir(true, p);
        }

        private void txtLotNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Return runs the lookup with the text exactly as typed, without trimming.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                LottanTransferleriAra(txtLotNo.Text);
            }
        }

        /// <summary>
        /// Runs on every close, including the device-failure close, so the reader is always
        /// released.
        /// </summary>
        private void frmGelenTransferler_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BarkodKapatici();
        }
    }
}
