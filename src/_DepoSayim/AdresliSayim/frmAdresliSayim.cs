/*
 * Lets a warehouse counter open one shelf at a time for counting within a count session, by
 * scanning or typing the shelf's barcode. Scanner setup is chosen by the configured terminal type
 * (Honeywell S60, Intermec or Motorola 9200), and each driver's read event passes the decoded text
 * to RafGetir. RafGetir detaches the scanner and finds matching addresses in the user's depot. For
 * each address that rafKontrol allows and the user confirms, it inserts a row into the firm's
 * SAYIM_RAFLARI table and opens a counting form, then reattaches the scanner. Closing the form
 * detaches the scanner again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Intermec.DataCollection;

using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using System.Data.SqlClient;

using EVSAZO.OrtakClasslar;
using Symbol.Barcode;

namespace EVSAZO._DepoSayim.AdresliSayim
{
    public class frmAdresliSayim : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label1;
        private TextBox txtRafBarkodu;
        private Button txtAra;
        private Label label2;
        private Label lblSayimKodu;
        private Label lblSayimDeposu;
        private Label label4;

        /// <summary>
        /// Count session id from the constructor, used as SAYIM_ID in every lookup, insert and
        /// counting form opened from here.
        /// </summary>
        int _SID;
        /// <summary>
        /// Chooses which counting form RafGetir opens for a confirmed shelf; it is read at
        /// confirmation time, so a caller can set it after construction.
        /// </summary>
        public bool LotSayimi { get; set; }
        Intermec.DataCollection.BarcodeReader bcr;
        HSM.Embedded.Decoding.DecodeComponent Barkod;

        /// <summary>
        /// Motorola reader wrapper. isReaderInitiated records whether InitReader succeeded, so
        /// BarkodReferanslari does not initialise twice and BarkodKapatici terminates only once.
        /// </summary>
        API myScanSampleAPI = new API();
        EventHandler myReadNotifyHandler;
        bool isReaderInitiated;

        /// <summary>
        /// The scanner is attached here, so reads can arrive as soon as the form exists; both
        /// header labels come from the logged-in user's depot and the caller's code.
        /// </summary>
        public frmAdresliSayim(int ID, string kodu)
        {
            InitializeComponent();
            _SID = ID;
            BarkodReferanslari();

            lblSayimDeposu.Text = "(" + clsTools.User.ambarBilgileri.Kodu + ") " + clsTools.User.ambarBilgileri.Aciklamasi;
            lblSayimKodu.Text = kodu;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRafBarkodu = new System.Windows.Forms.TextBox();
            this.txtAra = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSayimKodu = new System.Windows.Forms.Label();
            this.lblSayimDeposu = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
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
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.label1.Location = new System.Drawing.Point(3, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 42);
            this.label1.Text = "SAYILACAK RAFIN BARKODUNU OKUTUNUZ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtRafBarkodu
            // 
            this.txtRafBarkodu.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.txtRafBarkodu.Location = new System.Drawing.Point(3, 162);
            this.txtRafBarkodu.Name = "txtRafBarkodu";
            this.txtRafBarkodu.Size = new System.Drawing.Size(234, 31);
            this.txtRafBarkodu.TabIndex = 1;
            // 
            // txtAra
            // 
            this.txtAra.Location = new System.Drawing.Point(190, 162);
            this.txtAra.Name = "txtAra";
            this.txtAra.Size = new System.Drawing.Size(47, 31);
            this.txtAra.TabIndex = 2;
            this.txtAra.Text = "Ara";
            this.txtAra.Click += new System.EventHandler(this.txtAra_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 14);
            this.label2.Text = "SAYIM KODU";
            // 
            // lblSayimKodu
            // 
            this.lblSayimKodu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSayimKodu.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSayimKodu.Location = new System.Drawing.Point(91, 13);
            this.lblSayimKodu.Name = "lblSayimKodu";
            this.lblSayimKodu.Size = new System.Drawing.Size(138, 14);
            this.lblSayimKodu.Text = "------------";
            // 
            // lblSayimDeposu
            // 
            this.lblSayimDeposu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSayimDeposu.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSayimDeposu.Location = new System.Drawing.Point(91, 27);
            this.lblSayimDeposu.Name = "lblSayimDeposu";
            this.lblSayimDeposu.Size = new System.Drawing.Size(138, 14);
            this.lblSayimDeposu.Text = "------------";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 14);
            this.label4.Text = "SAYIM DEPOSU";
            // 
            // frmAdresliSayim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblSayimDeposu);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSayimKodu);
            this.Controls.Add(this.txtAra);
            this.Controls.Add(this.txtRafBarkodu);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresliSayim";
            this.Text = "ADRESLİ SAYIM";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresliSayim_Closing);
            this.ResumeLayout(false);
        }

        #region Decode ve Barkod

        /// <summary>
        /// On success, the Honeywell decoder's text goes straight to RafGetir. Failures play a
        /// sound and build an error box, except UserCancelled, which stays silent; a failure with
        /// no decode exception falls back to e.Exception's message.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.Success)
                {
                    RafGetir(e.Message);
                }
                else
                {
                    if (e.DecodeException != null)
                    {
                        switch (e.DecodeException.ResultCode)
                        {
                            default:
                                Barkod.Play(SoundTypes.Information);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;

                            case ResultCodes.ScanTimeoutExceeded:
                                Barkod.Play(SoundTypes.Information);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            case ResultCodes.UserCancelled:
                                break;
                        }
                    }
                    else
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while handling a read, including database errors from
                // RafGetir, is shown here instead of leaving the event handler.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Intermec data may end with a carriage return; "A01-02\r" becomes "A01-02 " and then
            // "A01-02" before lookup.
            string strGelenVeri = bre.strDataBuffer.Replace('\r', ' ').Trim();
            RafGetir(strGelenVeri);
        }
        void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // Symbol notifications can arrive off the UI thread, so the handler re-runs itself
            // through Invoke and RafGetir can show dialogs on the form's thread.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            ReaderData TheReadData = myScanSampleAPI.Reader.GetNextReaderData();

            if (TheReadData.Result == Symbol.Results.SUCCESS)
            {
                string data = TheReadData.Text;

                // The reader is terminated before the lookup and its dialogs, then set up again
                // afterwards, so scans made while dialogs are open are not delivered.
                BarkodKapatici();
                RafGetir(data);
                BarkodReferanslari();

                // start next read
                myScanSampleAPI.StartRead(false);
            }
            else if (TheReadData.Result == Symbol.Results.E_SCN_CANCELED)
            {
                // start next read
                myScanSampleAPI.StartRead(false);
            }
            else
            {
                // A device failure restarts the read loop without telling the user; other failures
                // below show a message and do not start a new read.
                if (TheReadData.Result == Symbol.Results.E_SCN_DEVICEFAILURE)
                {
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    return;
                }
                else
                {
                    string str = "Read Failed\nResult = "
                        + TheReadData.Result.ToString();
                    MessageBox.Show(str, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // Only E_SCN_READNOTSUCCESSFUL closes the form, after a second message.
                    if (TheReadData.Result == Symbol.Results.E_SCN_READNOTSUCCESSFUL)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Attaches the scanner for the configured terminal type; any other type attaches nothing.
        /// The Honeywell branch builds a new DecodeComponent on each call, so every call must be
        /// paired with BarkodKapatici.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                this.Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                this.bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // create event hendler
                if (!isReaderInitiated)
                {
                    // If InitReader fails, the flag stays false, yet StartRead and the notify
                    // attachment still run below.
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }
                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Undoes BarkodReferanslari for the same terminal type. Removing a freshly built delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60)
            {
                this.Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                this.bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (isReaderInitiated)
                {
                    // The flag is cleared first because this method runs from RafGetir, the read
                    // handler and Closing, and the reader must be terminated only once.
                    isReaderInitiated = false;  // Do not re-enter this method!

                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }
        #endregion

        #region Fonksiyonlar
        /// <summary>
        /// Looks up the scanned shelf, lets the user open each permitted match, and always ends by
        /// reattaching the scanner, whether or not anything matched.
        /// </summary>
        void RafGetir(string p)
        {
            BarkodKapatici();
            // The barcode is a prefix match, so "A01" matches both "A01" and "A01-05", and each
            // row gets its own check and confirmation. The depot id is formatted into the SQL,
            // while the barcode is passed as a parameter.
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                                                            "SELECT BOLUM_ID, AÇIKLAMASI " +
                                                            "FROM dbo.ADRESLER " +
                                                            "WHERE BARKOD LIKE @BARKOD + '%' AND AMBAR_ID = {0}", clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                                                            new KomutArgumanlari_ { ParametreAdi = "@BARKOD", Parametre = p });

            // With no match the user only gets a warning; execution still reaches the reattach at
            // the end.
            if (dt.Rows.Count == 0)
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Raf barkodu bulunamadı").ShowDialog();
            else
            {
                foreach (DataRow oku in dt.Rows)
                {
                    // A false result skips the row without another message, because rafKontrol has
                    // already shown its own warning.
                    if (rafKontrol(clsExtension._ToIntegerR(oku[0])) == true)
                    {
                        DialogResult result = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, string.Format("Sayımı Yapılacak Raf\n{0}\n\nOnaylıyor Musunuz?", clsExtension._ToString(oku[1]))).ShowDialog();
                        if (result == DialogResult.Yes)
                        {
                            // The table name is built from the firm code; for example, FirmaKodu
                            // "001" gives LANRERO_001_SAYIM_RAFLARI. The row records this user,
                            // session and shelf with ACIK_MI set to 0.
                            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(
                                @"INSERT INTO LANRERO_{0}_SAYIM_RAFLARI
                                (PERSONEL_ID, SAYIM_ID, BOLUM_ID, ACIK_MI) VALUES
                                (@PERSONEL_ID, @SAYIM_ID, @BOLUM_ID, @ACIK_MI)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                                    new KomutArgumanlari_{ParametreAdi = "@PERSONEL_ID", Parametre = clsTools.User.ID},
                                    new KomutArgumanlari_{ParametreAdi = "@SAYIM_ID", Parametre = _SID},
                                    new KomutArgumanlari_{ParametreAdi = "@BOLUM_ID", Parametre = clsExtension._ToIntegerR(oku[0])},
                                    new KomutArgumanlari_{ParametreAdi = "@ACIK_MI", Parametre = 0}
                                );
                            
                            // The counting form is modal, so the loop moves on to the next
                            // matching shelf only after it closes.
                            if (LotSayimi)
                                new PratikSayim.AdresliSayim.frmAdresSayimi(_SID, clsExtension._ToIntegerR(oku[0]), clsExtension._ToString(oku[1])).ShowDialog();
                            else
                                new frmAdresSayimi(_SID, clsExtension._ToIntegerR(oku[0]), clsExtension._ToString(oku[1])).ShowDialog();
                        }
                    }
                }
            }
            BarkodReferanslari();
        }
        /// <summary>
        /// Returns true when no row exists for this shelf in the session, or when the current
        /// user's row has ACIK_MI true. It warns and returns false when the shelf belongs to
        /// another user or the user's own row is not open.
        /// </summary>
        bool rafKontrol(int _ID)
        {
            if (clsExtension._ToIntegerR(MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                    "SELECT COUNT(ID) FROM LANRERO_{0}_SAYIM_RAFLARI WHERE BOLUM_ID = {1} AND SAYIM_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, _ID, _SID), CommandType.Text, 60)) > 0)
            {
                // The first count covers every user; this one narrows it to the current user,
                // which separates another user's shelf from the user's own.
                if (clsExtension._ToIntegerR(MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                    "SELECT COUNT(ID) FROM LANRERO_{0}_SAYIM_RAFLARI WHERE BOLUM_ID = {1} AND PERSONEL_ID = {2} AND SAYIM_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _ID, clsTools.User.ID, _SID), CommandType.Text, 60)) > 0)
                {
                    // An open flag lets the user resume a shelf already assigned to them in this
                    // session.
                    if (clsExtension._ToBooleanR(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format(
                        "SELECT ACIK_MI FROM LANRERO_{0}_SAYIM_RAFLARI WHERE BOLUM_ID = {1} AND PERSONEL_ID = {2} AND SAYIM_ID = {3}", clsTools.User.firmaBilgileri.FirmaKodu, _ID, clsTools.User.ID, _SID), CommandType.Text)) == true)
                        return true;
                    else
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Raf Yöneticinin İzni Olmadan Açılamaz.").ShowDialog();
                        return false;
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Raf Kullanıcının Yetkisinde Değildir.").ShowDialog();
                    return false;
                }
            }
            else
                return true;
        }
        #endregion

        #region Events

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtAra_Click(object sender, EventArgs e)
        {
            // Typed input goes through the same lookup without the carriage-return trimming
            // applied to Intermec reads.
            RafGetir(txtRafBarkodu.Text);
        }

        private void frmAdresliSayim_Closing(object sender, CancelEventArgs e)
        {
            // Releases whichever scanner is attached so it is not left listening after the form
            // closes.
            BarkodKapatici();
        }

        #endregion
    }
}
