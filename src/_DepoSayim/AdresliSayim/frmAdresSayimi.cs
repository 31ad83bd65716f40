/*
 * A counting screen for one address within one count. Scanner input arrives through one of three
 * reader libraries, picked by clsTools.BarkodOkuyucu, and every path ends in UrunGetir. UrunGetir
 * looks up a product barcode and keeps the row in result. A product without lots goes straight to
 * quantity entry. For a lot-tracked product it shows the lot field, and the next scan becomes the
 * lot number, optionally checked against the firm's SERILOT table. MiktarEkraniniAc detaches the
 * scanner, shows frmMiktarGirisi modally, then resets the screen or keeps the product, and
 * re-attaches the scanner; scans are therefore not handled while the quantity dialog is open.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Symbol;
using Symbol.Barcode;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using HSM.Embedded.Hardware.Sound;


namespace EVSAZO._DepoSayim.AdresliSayim
{
    public class frmAdresSayimi : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reader wrapper used only on the Motorola_9200 path, both for setup and in
        /// myReader_ReadNotify.
        /// </summary>
        API myScanSampleAPI = new API();
        Intermec.DataCollection.BarcodeReader bcr;
        HSM.Embedded.Decoding.DecodeComponent Barkod;
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Keeps InitReader from running again on repeated BarkodReferanslari calls; BarkodKapatici
        /// clears it after TermReader, so the next attach initialises afresh.
        /// </summary>
        bool isReaderInitiated;
        public frmAdresSayimi(int sayimID, int adresID, string adresBilgisi)
        {
            InitializeComponent();
            _SID = sayimID;
            _AID = adresID;
            // The designer text of lblAdres is "{0}\r\n", so this fills the placeholder with the
            // address text.
            lblAdres.Text = string.Format(lblAdres.Text, adresBilgisi);
            _AdresBilgisi = adresBilgisi;
            // The scanner is attached as soon as the form is built; frmAdresSayimi_Closing
            // detaches it.
            BarkodReferanslari();
        }

        /// <summary>
        /// Count and address ids, passed unchanged to every frmMiktarGirisi opened from this
        /// screen.
        /// </summary>
        int _SID = 0;
        int _AID = 0;
        String _AdresBilgisi = null;
        void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                // A successful decode feeds the decoded text into the same UrunGetir path as
                // manual entry.
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeSucccess)
                {
                    UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimeoutExceeded:
                            Barkod.Play(SoundTypes.None);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.InvalidOperation:
                            // InvalidOperation is ignored: no sound and no message.
                            return;
                        default:
                            Barkod.Play(SoundTypes.None);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception ex)
            {
                // Any exception raised while handling the decode, including one from UrunGetir, is
                // shown here instead of leaving the decoder event.
                System.Windows.Forms.MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and are then trimmed, so a buffer such as "8690123\r"
            // reaches UrunGetir as "8690123".
            String barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(barkod);
        }
        void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            // The notify may be raised off the UI thread; it is re-dispatched with the same
            // handler and returns, so the body below runs once, on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }
            ReaderData myData = myScanSampleAPI.Reader.GetNextReaderData();
            switch (myData.Result)
            {
                // After a timeout the pending read is stopped and re-armed, so scanning continues
                // without user action.
                case Results.N_E_READ_TIMEOUT:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                case Results.N_E_TOO_MANY_SYMBOLS:
                    myScanSampleAPI.StartRead(false);
                    break;
                case Results.SUCCESS://Read Okuma Basarili
                    {
                        String temp = myData.Text;
                        // The reader is detached while the scan is processed and re-attached
                        // afterwards; UrunGetir may open modal dialogs during that time.
                        BarkodKapatici();
                        UrunGetir(temp);
                        BarkodReferanslari();
                        myScanSampleAPI.StartRead(false);
                    }
                    break;
                default:
                    {
                        string messageText = "Read Failed\nResult = " + myData.Result.ToString();
                        System.Windows.Forms.MessageBox.Show(messageText, "KULLANICI BİLGİSİ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        // A dead service is treated as fatal: after the second message the form
                        // closes, and its Closing handler detaches the reader.
                        if (myData.Result == Results.E_SERVICE_DEAD)
                        {
                            System.Windows.Forms.MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            this.Close();
                        }
                    }
                    break;
            }
        }



        /// <summary>
        /// The product row from the last successful lookup. If it is set and lot-tracked, the next
        /// scan is read as a lot number; if it is null, the next scan is read as a product barcode.
        /// </summary>
        clsSatirlar result = null;
        /// <summary>
        /// Attaches scanning for the configured terminal type. The Honeywell_S60 branch builds a
        /// new DecodeComponent on each call; the Intermec branch gets its reader through the out
        /// argument; the Motorola_9200 branch starts a read and hooks the notify. Any other type
        /// attaches nothing, leaving only the Ara buttons.
        /// </summary>
        void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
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
        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                // Removal with a new delegate works because delegates compare equal by target and
                // method.
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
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

        private void frmAdresSayimi_Load(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// The last accepted product barcode; scanning it again skips the database lookup.
        /// </summary>
        String barkodHafiza = null;
        /// <summary>
        /// For example, with no product loaded, a lot-tracked barcode loads result and shows the
        /// lot field. The next scan "L1", with validation on and a matching SERILOT row, goes into
        /// txtLotNo and opens quantity entry.
        /// </summary>
        void UrunGetir(String p)
        {
            if (result != null && result.SeriLot)
            {
                if (p.Length > 0)
                {
                    if (chkDepoUrunLotDugrulamasi.Checked)
                    {
                        if (!UrunLotDogrulamasi(result.ID, p))
                        {
                            // A failed lot check clears the whole product, not just the lot, so
                            // counting restarts from a product barcode.
                            UrunuBilgisiniYenile();
                            LotAlaniniGizle();
                            return;
                        }
                    }
                    txtLotNo.Text = p;
                    MiktarEkraniniAc();
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Lot Numarasını Giriniz.").ShowDialog();
            }
            else
            {
                if (p != barkodHafiza)
                {
                    result = clsDepoSayimlari.Ornekle.SatirGetir(p);
                    // An ID above zero marks a found product; anything else is reported as an
                    // unregistered barcode.
                    if (result != null && result.ID > 0)
                    {
                        txtUrunBarkodu.Text = p;
                        lblAciklamasi.Text = result.Aciklamasi;
                        barkodHafiza = p;

                        if (result.SeriLot)
                        {
                            LotAlaniniGoster();
                        }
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
                {
                    // Same barcode again with a non-lot product reopens quantity entry without a
                    // lookup. UrunuBilgisiniYenile sets barkodHafiza to "", so a barcode counted
                    // earlier is looked up again rather than landing here.
                    if (result != null && result.ID > 0 && !result.SeriLot)
                    {
                        txtUrunBarkodu.Text = p;
                        MiktarEkraniniAc();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the loaded product and the remembered barcode, returning the screen to
        /// product-barcode mode.
        /// </summary>
        private void UrunuBilgisiniYenile()
        {
            result = null;
            txtUrunBarkodu.Text = lblAciklamasi.Text = "";
            barkodHafiza = "";
            txtUrunBarkodu.Focus();
        }

        private void LotAlaniniGoster()
        {
            lblLot.Visible = txtLotNo.Visible = btnAra2.Visible = chkDepoUrunLotDugrulamasi.Visible = true;
        }

        private void LotAlaniniGizle()
        {
            // Clearing the lot text matters because MiktarEkraniniAc passes txtLotNo.Text on; a
            // non-lot product therefore reaches quantity entry with an empty lot.
            txtLotNo.Text = "";
            lblLot.Visible = txtLotNo.Visible = btnAra2.Visible = chkDepoUrunLotDugrulamasi.Visible = false;
        }

        /// <summary>
        /// Counts SERILOT rows in the firm-specific table that match the lot and item id. Single
        /// quotes in the lot are doubled, so A'1 becomes 'A''1' in the query. It returns true when
        /// at least one row matches and shows an error on zero.
        /// </summary>
        private bool UrunLotDogrulamasi(int p, string p_2)
        {
            int sonuc = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, String.Format("select COUNT(ID) from LANRERO_{0}_SERILOT WHERE LOT_NO = '{1}' AND ITEM_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, p_2.Replace("'", "''"), p), System.Data.CommandType.Text);
            if (sonuc == 0)
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Okutulan Lot Numarası Başka Bir Ürüne Aittir.").ShowDialog();
            return sonuc > 0;
        }

        /// <summary>
        /// Expects result to be set. The scanner is detached for the modal quantity dialog.
        /// Afterwards, for a lot-tracked product, Yes keeps the product and clears only the lot for
        /// the next lot scan, while any other answer resets everything. A non-lot product always
        /// resets.
        /// </summary>
        void MiktarEkraniniAc()
        {
            BarkodKapatici();
            new frmMiktarGirisi(_SID, result.ID, result.BirimID, _AID, result.SeriLot, result.Kodu, result.Aciklamasi, txtLotNo.Text, _AdresBilgisi, txtUrunBarkodu.Text).ShowDialog();


            if (result.SeriLot)
            {
                if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Aynı Ürünle Devam Etmek İstiyor Musunuz?").ShowDialog() != DialogResult.Yes)
                {
                    UrunuBilgisiniYenile();
                    LotAlaniniGizle();
                }
                else
                {
                    txtLotNo.Text = "";
                    txtLotNo.Focus();
                }
            }
            else
            {
                UrunuBilgisiniYenile();
                LotAlaniniGizle();
            }

            // Scanning is re-attached only after the dialogs above have closed.
            BarkodReferanslari();
        }

        private void btnAra_Click(object sender, System.EventArgs e)
        {
            // Manual entry follows the same path as a scan, so the mode depends on result and not
            // on which box was typed into.
            UrunGetir(txtUrunBarkodu.Text);
        }
        private void btnAra2_Click(object sender, System.EventArgs e)
        {
            // The lot box's text is treated as a lot only while a lot-tracked product is loaded;
            // otherwise UrunGetir looks it up as a product barcode.
            UrunGetir(txtLotNo.Text);
        }


        private void frmAdresSayimi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaches the scanner on every close, including the close triggered by
            // E_SERVICE_DEAD.
            BarkodKapatici();
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.lblAdres = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtUrunBarkodu = new System.Windows.Forms.TextBox();
            this.lblUrunKodu = new System.Windows.Forms.Label();
            this.lblAciklamasi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLot = new System.Windows.Forms.Label();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.btnAra2 = new System.Windows.Forms.Button();
            this.chkDepoUrunLotDugrulamasi = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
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
            // lblAdres
            // 
            this.lblAdres.Location = new System.Drawing.Point(3, 5);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new System.Drawing.Size(234, 31);
            this.lblAdres.Text = "{0}\r\n";
            this.lblAdres.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.panel1.Location = new System.Drawing.Point(3, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 10);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(178, 62);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(57, 21);
            this.btnAra.TabIndex = 4;
            this.btnAra.Text = "Ara";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtUrunBarkodu
            // 
            this.txtUrunBarkodu.Location = new System.Drawing.Point(3, 62);
            this.txtUrunBarkodu.Name = "txtUrunBarkodu";
            this.txtUrunBarkodu.Size = new System.Drawing.Size(232, 21);
            this.txtUrunBarkodu.TabIndex = 3;
            // 
            // lblUrunKodu
            // 
            this.lblUrunKodu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblUrunKodu.Location = new System.Drawing.Point(3, 92);
            this.lblUrunKodu.Name = "lblUrunKodu";
            this.lblUrunKodu.Size = new System.Drawing.Size(232, 17);
            this.lblUrunKodu.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblAciklamasi
            // 
            this.lblAciklamasi.Location = new System.Drawing.Point(3, 111);
            this.lblAciklamasi.Name = "lblAciklamasi";
            this.lblAciklamasi.Size = new System.Drawing.Size(232, 30);
            this.lblAciklamasi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 17);
            this.label1.Text = "Ürünün Barkod Numarası";
            // 
            // lblLot
            // 
            this.lblLot.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lblLot.Location = new System.Drawing.Point(3, 160);
            this.lblLot.Name = "lblLot";
            this.lblLot.Size = new System.Drawing.Size(102, 17);
            this.lblLot.Text = "Ürünün Lot Numarası";
            this.lblLot.Visible = false;
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(3, 170);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(232, 21);
            this.txtLotNo.TabIndex = 3;
            this.txtLotNo.Visible = false;
            // 
            // btnAra2
            // 
            this.btnAra2.Location = new System.Drawing.Point(178, 170);
            this.btnAra2.Name = "btnAra2";
            this.btnAra2.Size = new System.Drawing.Size(57, 21);
            this.btnAra2.TabIndex = 4;
            this.btnAra2.Text = "Ara";
            this.btnAra2.Visible = false;
            this.btnAra2.Click += new System.EventHandler(this.btnAra2_Click);
            // 
            // chkDepoUrunLotDugrulamasi
            // 
            this.chkDepoUrunLotDugrulamasi.Checked = true;
            this.chkDepoUrunLotDugrulamasi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDepoUrunLotDugrulamasi.Location = new System.Drawing.Point(30, 197);
            this.chkDepoUrunLotDugrulamasi.Name = "chkDepoUrunLotDugrulamasi";
            this.chkDepoUrunLotDugrulamasi.Size = new System.Drawing.Size(181, 20);
            this.chkDepoUrunLotDugrulamasi.TabIndex = 9;
            this.chkDepoUrunLotDugrulamasi.Text = "Depo Ürün Lot Doğrulaması";
            this.chkDepoUrunLotDugrulamasi.Visible = false;
            // 
            // frmAdresSayimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.chkDepoUrunLotDugrulamasi);
            this.Controls.Add(this.lblAciklamasi);
            this.Controls.Add(this.lblUrunKodu);
            this.Controls.Add(this.btnAra2);
            this.Controls.Add(this.btnAra);
            this.Controls.Add(this.txtLotNo);
            this.Controls.Add(this.txtUrunBarkodu);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblAdres);
            this.Controls.Add(this.lblLot);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresSayimi";
            this.Text = "ADRES SAYIMI";
            this.Load += new System.EventHandler(this.frmAdresSayimi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresSayimi_Closing);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblAdres;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtUrunBarkodu;
        private System.Windows.Forms.Label lblUrunKodu;
        private System.Windows.Forms.Label lblAciklamasi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLot;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Button btnAra2;
        private System.Windows.Forms.CheckBox chkDepoUrunLotDugrulamasi;
    }
}
