/*
 * Shows a small dialog on a handheld terminal where the user confirms or enters a quantity for one
 * line item (satir), either by typing it or by scanning barcodes that add one each. The
 * constructor attaches whichever scanner library matches clsTools.BarkodOkuyucu, and every scan
 * path ends in MiktarArttir; closing the form releases the scanner through BarkodKapatici. On load
 * the labels are filled from satir, and when Cikis is set the shelf or warehouse stock is queried
 * into anaBirimMiktar, which btnKaydet_Click then uses as an upper limit. The caller must set
 * satir, IstenenMiktar, Cikis and AdresID before Load runs, and reads the result back from
 * satir.Miktar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using EVSAZO.KontrolluIslemler;
using EVSAZO.OrtakClasslar;
using EVSAZO._DepoSayim;
using Symbol.Barcode;

namespace EVSAZO.AdresBilgisi
{
    public class frmOkutulanUrun : Form
    {
        /// <summary>
        /// Available stock in the line's unit. It is filled only in Load and only when Cikis is
        /// true, and it is read only on the Cikis path of btnKaydet_Click.
        /// </summary>
        double anaBirimMiktar;
        private BarcodeReader bcr;
        private DecodeComponent Barkod;
        private API myScanSampleAPI;
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// Set by the Motorola branch so that InitReader runs once per open session and TermReader
        /// runs only after a successful init.
        /// </summary>
        private bool isReaderInitiated;
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label lblBilgiler;
        private TextBox txtMiktar;
        private Button btnKaydet;
        private Button btnKapat;
        private CheckBox chkSeriOkuma;
        /// <summary>
        /// The item line being edited. Load and MiktarArttir read it, and the chosen amount is
        /// written back to its Miktar.
        /// </summary>
        public clsSatirlar satir { get; set; }
        /// <summary>
        /// The last barcode whose unit matched satir. Repeat scans of the same text skip the lookup
        /// in MiktarArttir.
        /// </summary>
        public string OkutulanBarkod { get; set; }
        public double IstenenMiktar { get; set; }
        public bool Cikis { get; set; }
        public int AdresID { get; set; }

        public frmOkutulanUrun()
        {
            // Created before BarkodReferanslari, because the Motorola branch uses it there.
            myScanSampleAPI = new API();
            InitializeComponent();
            BarkodReferanslari();
            // Centers the form on screen using the size that InitializeComponent has already set.
            Top = (Screen.PrimaryScreen.Bounds.Height - Height) / 2;
            Left = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;
        }

        private void frmOkutulanUrun_Load(object sender, EventArgs e)
        {
            // Default text, which is overwritten below when the line has a positive ID.
            txtMiktar.Text = satir.Miktar._ToString();
            if (satir.ID > 0)
            {
                // Gives five lines that match the five captions of label1. IstenenMiktar is
                // formatted with the user's decimal count, e.g. "N2".
                lblBilgiler.Text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}", satir.Kategori, satir.Kodu, satir.Aciklamasi, satir.Birim, IstenenMiktar.ToString("N" + clsTools.User.virgulHane));
                txtMiktar.Text = IstenenMiktar.ToString();
            }

            // Selects the prefilled amount so that typing replaces it.
            txtMiktar.SelectAll();

            if (Cikis)
            {
                if (AdresID > 0)
                {
                    label1.Text += "\r\nRaf Miktar";
                    // Adds address rows with G_C 0 and subtracts the others, each scaled by
                    // CARPAN_2/CARPAN_1, and skips cancelled or deleted headers. The total is then
                    // divided by satir.Carpan2/Carpan1 to put it in the line's unit. For example,
                    // a total of 24 with Carpan2 12 and Carpan1 1 gives 2. A sixth caption and
                    // value line are appended.
                    anaBirimMiktar = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format(@"select SUM(CASE G_C WHEN 0 THEN AA.MIKTAR * CARPAN_2 / CARPAN_1 ELSE AA.MIKTAR * CARPAN_2 / CARPAN_1 * -1 END) FROM LANRERO_{0}_ADRES_SATIRLARI AS AA LEFT OUTER JOIN LANRERO_{0}_FSATIR AS FS ON AA.FSATIR_ID = FS.ID LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB ON FB.ID = FS.BASLIK_ID  WHERE ADRESID = {1} AND AA.ITEM_ID = {2} AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL", clsTools.User.firmaBilgileri.FirmaKodu, AdresID, satir.ID))._ToDoubleR() / (satir.Carpan2 / satir.Carpan1);
                    lblBilgiler.Text = string.Format(lblBilgiler.Text + "\r\n{0}", anaBirimMiktar.ToString("N" + clsTools.User.virgulHane));
                }
                else
                {
                    label1.Text += "\r\nDepo Miktar";
                    // With no address, stock is instead the sum of BIRIM ADET in the stock view
                    // for the user's depot, converted by the same ratio.
                    anaBirimMiktar = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT  SUM([BIRIM ADET])  FROM LANRERO_VW_{0}_STOK WHERE ITEM_ID = {1} AND AMBAR_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, satir.ID, clsTools.User.ambarBilgileri.DEPO_ID))._ToDoubleR() / (satir.Carpan2 / satir.Carpan1);
                    lblBilgiler.Text = string.Format(lblBilgiler.Text + "\r\n{0}", anaBirimMiktar.ToString("N" + clsTools.User.virgulHane));
                }
            }
            txtMiktar.Focus();
        }

        /// <summary>
        /// Honeywell decode handler. A normal decode counts the scan. A timeout and other decode
        /// errors are reported, a hardware error is ignored, and any exception from this handler is
        /// shown in a message box.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Normal)
                {
                    MiktarArttir(e.Message);
                }
                else if (e.DecodeException != null)
                {

                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimeout:
                            {
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Success);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            }
                            break;
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanHardwareError:
                            return;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Success);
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
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // The Intermec reader is closed before the scan is processed and recreated afterwards
            // through the out parameter. Because of that, the handler is attached again to the new
            // bcr object.
            EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            string l_strMessage = bre.strDataBuffer.Replace('\r', ' ').Trim();
            MiktarArttir(l_strMessage);
            EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
            bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
        }

        private void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // Read notifications can arrive off the UI thread, so the call is re-posted through
            // Invoke with the same handler before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            // On success the reader is shut down, the scan is counted and the reader is set up
            // again. BarkodKapatici clears isReaderInitiated, so BarkodReferanslari runs
            // InitReader again.
            if (myReaderData.Result == Symbol.Results.SUCCESS)
            {
                string l_strMessage = myReaderData.Text;
                BarkodKapatici();
                MiktarArttir(l_strMessage);
                BarkodReferanslari();
                myScanSampleAPI.StartRead(false);
            }
            else if (myReaderData.Result == Symbol.Results.CANCELED)
            {
                // A cancelled read is stopped and restarted so that scanning continues.
                myScanSampleAPI.StopRead();
                myScanSampleAPI.StartRead(false);
            }
            else if (myReaderData.Result == Symbol.Results.E_SCN_READTIMEOUT)
            {
                // A read timeout just starts a new read.
                myScanSampleAPI.StartRead(false);
            }
            else
            {
                string l_strMessage = "Read Failed" + "\n" + "Result = " + myReaderData.Result.ToString();
                MessageBox.Show(l_strMessage, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Every other result is reported, but only FAILURE closes the form, after a second
                // message.
                if (myReaderData.Result == Symbol.Results.FAILURE)
                {
                    MessageBox.Show("PROGRAM KAPANACAKTIR" + "\n" + "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Close();
                }
            }
        }

        /// <summary>
        /// Picks the scanner setup by terminal type. On any other terminal type no scanner is
        /// attached, and the amount can only be typed.
        /// </summary>
        void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_Dolphin_6100)
            {
                Barkod = new DecodeComponent();
                EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if ((clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200))
            {
                //barkod açma işlem yapıyoruz.
                if (!isReaderInitiated)
                {
                    // Only the init depends on the flag. StartRead and the handler attach run on
                    // every call.
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }
                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_Dolphin_6100)
            {
                // Removing a new delegate instance works because delegates compare equal when
                // their target and method match.
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if ((clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200))
            {
                // Guarded so that a reader that never initialised, or is already closed, is not
                // torn down again.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            // A zero amount tells the caller that the dialog was cancelled.
            satir.Miktar = 0;
            this.Close();
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            if (Cikis)
            {
                // In Cikis mode the amount may not exceed IstenenMiktar when that is positive, nor
                // the available stock. For example, with IstenenMiktar 5, typing 6 shows the
                // warning and keeps the form open. YanChar is replaced with AnaChar before
                // parsing.
                if (IstenenMiktar > 0 && txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR() > IstenenMiktar)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, string.Format("{0} Miktarından Fazla Çıkamazsınız", IstenenMiktar)).ShowDialog();
                    return;
                }
                if (txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR() > anaBirimMiktar)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, string.Format("{0} Miktarından Fazla Çıkamazsınız", AdresID > 0 ? "Raf" : "Depo")).ShowDialog();
                    return;
                }
            }

            // Only a positive amount is stored and closes the form; otherwise a warning is shown
            // and the form stays open.
            if (txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR() > 0)
            {
                satir.Miktar = txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
                this.Close();
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Miktar Bilgisi Hatalıdır.").ShowDialog();
            }
        }

        private void txtMiktar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects a second decimal separator so the text keeps at most one AnaChar.
            if (e.KeyChar == clsTools.AnaChar && txtMiktar.Text.IndexOf(e.KeyChar) > -1)
            {
                e.Handled = true;
                return;
            }
            // Allows digits, AnaChar and backspace (code 8), and blocks every other key.
            if (char.IsDigit(e.KeyChar) || e.KeyChar == clsTools.AnaChar || e.KeyChar._ToIntegerR() == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Each accepted scan adds one to the amount; for example, "3" becomes "4". An unseen
        /// barcode is looked up and accepted only when its unit ID equals satir.BirimID, and it is
        /// then remembered. A mismatch shows an error and leaves the amount unchanged.
        /// </summary>
        private void MiktarArttir(string p)
        {
            if (p == OkutulanBarkod)
            {
                txtMiktar.Text = (txtMiktar.Text._ToDoubleR() + 1)._ToString();
            }
            else
            {
                PratikKontrolluIslemler.clsOkunan okunan = PratikKontrolluIslemler.clsKontrolluIslemler.Ornekle.SatirGetir(p);
                if (okunan.BirimID == satir.BirimID)
                {
                    OkutulanBarkod = p;
                    txtMiktar.Text = (txtMiktar.Text._ToDoubleR() + 1)._ToString();
                }
                else
                {
                    MessageBox.Show("İlk Okutulandan Farklı Bir Ürün Okuttunuz!!!", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Every close path, whether save, cancel or FAILURE, releases the scanner here.
        /// </summary>
        private void frmOkutulanUrun_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter acts like KAYDET. The null arguments are not used by that handler.
                btnKaydet_Click(null, null);
            }
        }

        /// <summary>
        /// Standard designer dispose of the component container.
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
        /// Builds the controls. label1, label2 and lblBilgiler hold line-for-line captions,
        /// separators and values, and the Load and Closing handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmOkutulanUrun));
            this.label1 = new Label();
            this.label2 = new Label();
            this.lblBilgiler = new Label();
            this.txtMiktar = new TextBox();
            this.btnKaydet = new Button();
            this.btnKapat = new Button();
            this.chkSeriOkuma = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(91, 92);
            this.label1.Text = "KATEGORİ\r\nKODU\r\nAÇIKLAMASI\r\nBİRİM\r\nİSTENEN MKT";
            // 
            // label2
            // 
            this.label2.Location = new Point(84, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(10, 92);
            this.label2.Text = ":\r\n:\r\n:\r\n:\r\n:\r\n";
            // 
            // lblBilgiler
            // 
            this.lblBilgiler.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblBilgiler.Location = new Point(100, 6);
            this.lblBilgiler.Name = "lblBilgiler";
            this.lblBilgiler.Size = new Size(293, 92);
            this.lblBilgiler.Text = ":\r\n:\r\n:\r\n:\r\n:\r\n";
            // 
            // txtMiktar
            // 
            this.txtMiktar.BackColor = Color.FromArgb(128, 255, 255);
            this.txtMiktar.Font = new Font("Tahoma", 20F, FontStyle.Regular);
            this.txtMiktar.Location = new Point(60, 126);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new Size(100, 39);
            this.txtMiktar.TabIndex = 0;
            this.txtMiktar.KeyDown += new KeyEventHandler(this.txtMiktar_KeyDown);
            this.txtMiktar.KeyPress += new KeyPressEventHandler(this.txtMiktar_KeyPress);
            // 
            // btnKaydet
            // 
            this.btnKaydet.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnKaydet.Location = new Point(113, 171);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new Size(81, 38);
            this.btnKaydet.TabIndex = 2;
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new EventHandler(this.btnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnKapat.Location = new Point(26, 171);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new Size(81, 38);
            this.btnKapat.TabIndex = 1;
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new EventHandler(this.btnKapat_Click);
            // 
            // chkSeriOkuma
            // 
            this.chkSeriOkuma.Location = new Point(60, 100);
            this.chkSeriOkuma.Name = "chkSeriOkuma";
            this.chkSeriOkuma.Size = new Size(100, 20);
            this.chkSeriOkuma.TabIndex = 3;
            this.chkSeriOkuma.Text = "SERİ OKUMA";
            // 
            // frmOkutulanUrun
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(200, 255, 0);
            this.ClientSize = new Size(220, 220);
            this.ControlBox = false;
            this.Controls.Add(this.chkSeriOkuma);
            this.Controls.Add(this.btnKapat);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.lblBilgiler);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmOkutulanUrun";
            this.Text = "OKUTULAN ÜRÜN";
            this.Load += new EventHandler(this.frmOkutulanUrun_Load);
            this.Closing += new CancelEventHandler(this.frmOkutulanUrun_Closing);
            this.ResumeLayout(false);
        }
    }
}
