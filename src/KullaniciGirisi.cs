/*
 * Drives the login screen of a handheld terminal, where a user signs in by typing a name and
 * password or by scanning a barcode. On load it reads connection and scanner settings from the
 * local PARAM table into clsTools, checks the server connection, and starts the scanner that
 * clsTools.BarkodOkuyucu selects. Three scanner families are supported, and each is started by
 * BarkodReferanslari and stopped by BarkodKapatici. Every successful scan stops the reader, looks
 * up the user, then starts it again. Both paths end in KullaniciGirisi, which checks the
 * credentials and the licence before opening frmSecim.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Intermec.DataCollection;
using System.Threading;
using System.Net.Sockets;
using Symbol;
using Symbol.Barcode;
using EVSAZO.Duzenleme;
using HSM.Embedded.Decoding;

namespace EVSAZO
{
    public partial class frmKullaniciGirisi : Form
    {
        /// <summary>
        /// Wrapper for the Motorola_9200 reader; it is used only when clsTools.BarkodOkuyucu
        /// selects that terminal type.
        /// </summary>
        API myScanSampleAPI = new API();

        //CİHAZ FRAMEWORK'LERİ
        BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder for Handheld terminals; BarkodReferanslari creates a new one each time
        /// it runs.
        /// </summary>
        DecodeComponent Barkod;

        /// <summary>
        /// Kept in a field so that myReader_ReadNotify can pass the same delegate to Invoke when it
        /// is raised off the UI thread.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// True only between a successful InitReader and the next BarkodKapatici; it keeps the
        /// Motorola reader from being initialised twice.
        /// </summary>
        private bool isReaderInitiated;

        public frmKullaniciGirisi()
        {
            InitializeComponent();
            Assembly ex = System.Reflection.Assembly.GetExecutingAssembly();
            string ExecCopy = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(ex, typeof(AssemblyCopyrightAttribute))).Copyright.ToString();
            label5.Text += ex.GetName().Version.ToString() + "\n" + ExecCopy;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            #region Temel Özellikleri 

            string hata;
            // Each row overwrites the same clsTools settings, so if PARAM holds several rows the
            // last one wins. With no rows, the values stay unchanged.
            foreach (DataRow dr in MyConnect.Instance.CeExecuteReaderHatali(clsTools.MyConnect, "SELECT CNN, BARKOD, COM, HIZLI_FRM FROM PARAM", CommandType.Text, out hata, new KomutArgumanlari_[] { }).Rows)
            {
                clsTools.YouConnect = dr[0].ToString();
                clsTools.BarkodOkuyucu = (clsTools.TerminalTipleri)dr[1]._ToIntegerR();
                clsTools.Com = dr[2]._ToString();
                clsTools.HizliFrm = dr[3]._ToBooleanR();
            }

            #endregion

            // A query error stops the load before any scanner is started, so only manual entry
            // remains.
            if (!String.IsNullOrEmpty(hata))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Bağlantı parametreleri girilmemiştir.").ShowDialog();
                return;
            }
            string sonuc = "";
            // The scanner is started only when the connection check passes. Without a connection,
            // scanning would lead to user lookups that cannot succeed.
            if (MyConnect.Instance.ConnectionControl(clsTools.YouConnect, ref sonuc))
            {
                BarkodReferanslari();
            }
            else
            {
                MessageBox.Show("Bağlantı Yok", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Honeywell decode callback. ScanWaitOverrunException is ignored silently, while timeouts
        /// and other decode exceptions play the error sound.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Successful)
                {
                    // The decoder is stopped before the lookup so that no second scan arrives
                    // while login dialogs are open, and it is restarted afterwards.
                    BarkodKapatici();
                    UrunGetir(e.Message);
                    BarkodReferanslari();
                }
                //Decoding process has exceptions.
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimeout:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanWaitOverrunException:
                            break;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Error);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                    //Process has an unexpected Exception.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "OKUTMA HATASI");
            }
        }

        void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            // Carriage returns become spaces and are then trimmed away, so a trailing CR from the
            // reader does not break the numeric conversion in UrunGetir.
            string strBarcode = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(strBarcode);
            BarkodReferanslari();
        }

        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            // The read notification can arrive on another thread, so the handler re-enters itself
            // on the UI thread through Invoke before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            string strResult;

            switch (myReaderData.Result)
            {
                case Results.SUCCESS:
                    strResult = myReaderData.Text;
                    BarkodKapatici();
                    UrunGetir(strResult);
                    BarkodReferanslari();
                    // Read is re-armed after a success, a timeout or a cancel so that the reader
                    // keeps listening. A cancel first needs StopRead.
                    myScanSampleAPI.StartRead(false);
                    break;

                case Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StartRead(false);
                    break;

                case Results.E_SCN_CANCELED:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;

                default:
                    strResult = "Read Failed\nResult = " + myReaderData.Result.ToString();

                    MessageBox.Show(strResult, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    // E_SCN_NOREADER means no scanner is present, so after the message the form
                    // closes.
                    if (myReaderData.Result == Results.E_SCN_NOREADER)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        this.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Always tears down any existing reader first, so event handlers are not attached twice
        /// when this runs after every scan or login.
        /// </summary>
        void BarkodReferanslari()
        {
            BarkodKapatici();
            // Exactly one branch runs, chosen by the terminal type read in Form1_Load. Any other
            // value starts no scanner.
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Handheld)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out  bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (!this.isReaderInitiated)
                {
                    // Holds the InitReader result. BarkodKapatici resets it, so the next call
                    // initialises the reader again.
                    this.isReaderInitiated = myScanSampleAPI.InitReader();
                }

                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);

            }
        }
        /// <summary>
        /// Releases the reader chosen by clsTools.BarkodOkuyucu. Null and flag checks make repeated
        /// calls harmless.
        /// </summary>
        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Handheld)
            {
                if (Barkod != null)
                {
                    // The handler is unsubscribed before the decoder is shut down, so no events
                    // reach this form after it is closed.
                    Barkod.DecodeEvent -= decodeComponent1_DecodeEvent;
                    OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                }
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                if (bcr != null)
                {
                    bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                    OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
                }
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The Motorola reader is torn down only if it was initialised, and the flag is
                // cleared first.
                if (this.isReaderInitiated)
                {
                    this.isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        void UrunGetir(string p)
        {
            // The scanned text is converted with _ToIntegerR and used as the key for the user
            // lookup.
            DataTable kullaniciDT = Kullanici.clsKullanicilar.Ornekle.KullaniciGetir(p._ToIntegerR());
            if (kullaniciDT != null && kullaniciDT.Rows.Count > 0)
            {
                // Column 0 of the first row is used as the user name and column 1 as the password,
                // so a badge scan goes through the same login as typed credentials.
                KullaniciGirisi(kullaniciDT.Rows[0][0]._ToString(), kullaniciDT.Rows[0][1]._ToString());
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Okutulan Barkoda İlişkin Kullanıcı Bulunamadı.\nKontrol ediniz.").ShowDialog();
            }
        }

        private bool TarihKontrol()
        {
            // Without a connection string the server date cannot be read, so the check fails early
            // with its own message.
            if (string.IsNullOrEmpty(clsTools.YouConnect))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Bağlantı Bilgilerine ulaşılamadı").ShowDialog();
                return false;
            }
            DateTime DbZaman = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, @"select getdate()", CommandType.Text, new KomutArgumanlari_[] { })._ToDateTimeR()._ToDateTimeOnly();
            DateTime tarih = DateTime.Now._ToDateTimeOnly();
            // Succeeds only when the server's getdate() and the terminal clock give equal values
            // after _ToDateTimeOnly. This keeps a terminal with a wrong date from signing in.
            return DbZaman == tarih;
        }

        private void mnGiris_Click(object sender, EventArgs e)
        {
            // This test comes before the connection check, so the parameter form can still be
            // opened when no connection is configured.
            if (txtKullaniciBilgisi.Text == clsTools.DbConfig)
            {
                new Parametreler.frmParametre().ShowDialog();
                return;
            }

            string sonuc = "";
            if (!MyConnect.Instance.ConnectionControl(clsTools.YouConnect, ref sonuc))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Bağlantı Hatası\nHata Mesajı: " + sonuc).ShowDialog();
                return;
            }

            if (!TarihKontrol())
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Lütfen Terminalinizin Tarih Ayarlarını Kontrol ediniz.").ShowDialog();
                return;
            }

            // Checks run in this order: connection, date, then empty fields. A blank field is
            // therefore reported only after the server is reachable.
            if (string.IsNullOrEmpty(txtKullaniciBilgisi.Text.Trim()) || string.IsNullOrEmpty(txtSifresi.Text.Trim()))
            {
                if (String.IsNullOrEmpty(txtKullaniciBilgisi.Text))
                {
                    MessageBox.Show("Kullanıcı Adı Boş Geçilemez", "Kullanıcı Bilgisi", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    return;
                }
                MessageBox.Show("Şifre Boş Geçilemez", "Kullanıcı Bilgisi", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return;
            }

            KullaniciGirisi(txtKullaniciBilgisi.Text, txtSifresi.Text);
        }
        void KullaniciGirisi(string userName, string pass)
        {
            // Scanning stops for the whole login, and both menu items are disabled so a second
            // login or an exit cannot start while dialogs are open.
            BarkodKapatici();
            this.mnGiris.Enabled = this.mnKapat.Enabled = false;
            frmSecim frmSecim;
            // Three outcomes are possible. Wrong credentials show "Kullanıcı Bilgileri Hatalı." An
            // inactive user (Durumu false) is blocked. An active user must also pass the licence
            // check before frmSecim opens.
            if (Kullanici.clsKullanicilar.Ornekle.sistemLogin(userName, pass))
            {
                if (clsTools.User.Durumu)
                {
                    // The soft keyboard is hidden before the next form opens modally.
                    inputPanel1.Enabled = false;
                    if (LisanIslemleri())
                    {
                        frmSecim = new frmSecim();
                        frmSecim.ShowDialog();
                    }
                    else
                    {
                        this.txtKullaniciBilgisi.Text = this.txtSifresi.Text = string.Empty;
                        this.mnGiris.Enabled = this.mnKapat.Enabled = true;
                        this.txtKullaniciBilgisi.Focus();
                    }
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Kullanıcı Girişi Engellenmiştir.").ShowDialog();
            }
            else
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Kullanıcı Bilgileri Hatalı.").ShowDialog();

            // Every path, including return from frmSecim, ends here: the fields are cleared, the
            // menus are re-enabled and the scanner is restarted.
            this.txtKullaniciBilgisi.Text = this.txtSifresi.Text = string.Empty;
            this.mnGiris.Enabled = this.mnKapat.Enabled = true;
            this.txtKullaniciBilgisi.Focus();
            BarkodReferanslari();
        }

        bool LisanIslemleri()
        {
            // Takes 20 characters starting at index 10, so the device name must be at least 30
            // characters long or Substring throws.
            string deviceName = clsTerminal.DeviceName().Substring(10, 20);
            // Counts the registered terminals other than this one.
            int digerTerminalSayisi = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, @"SELECT COUNT(ID) FROM LANRERO_EL_TERMINAL WHERE TerminalBilgi<>@bilgi",
                CommandType.Text, 60, new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = deviceName, ParametreAdi = "@bilgi" } });

            int lisansSayisi = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, @"SELECT ELTER FROM LANRERO_LICENCE", CommandType.Text, 60, new KomutArgumanlari_[] { });
            // Example: with ELTER = 5, four other terminals give 4 < 5, so login is allowed; five
            // others deny it. This terminal's own row is excluded from the count, so a terminal
            // that is already registered is never counted against itself.
            if (digerTerminalSayisi < lisansSayisi)
            {
                int terminalKontrol = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, @"SELECT count(ID) FROM LANRERO_EL_TERMINAL WHERE TerminalBilgi=@bilgi",
                    CommandType.Text, 60, new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = deviceName, ParametreAdi = "@bilgi" } });
                // A terminal is registered only on its first successful login, so repeated logins
                // add no rows. The insert's return value is ignored.
                if (terminalKontrol == 0) MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, @"insert into LANRERO_EL_TERMINAL  (TerminalBilgi) values(@bilgi)",
                    CommandType.Text, 60, new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = deviceName, ParametreAdi = "@bilgi" } });

                return true;
            }
            else
            {
                MessageBox.Show("El Terminali Lisans Sayınız Yetersiz.", "Kullanıcı Bilgisi", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            // The scanner is released before the application exits.
            BarkodKapatici();
            Application.Exit();
        }

        private void txt_GotFocus(object sender, EventArgs e)
        {
            // The soft keyboard appears only when the "K" check box is ticked, letting users with
            // hardware keys keep the screen clear.
            inputPanel1.Enabled = checkBox1.Checked;
        }

        private void txt_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        private void txtKullaniciBilgisi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves from the user field to the password field.
                txtSifresi.Focus();
            }
        }

        private void txtSifresi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the password field runs the same checks as the GİRİŞ menu item. The
                // null arguments are unused by that handler.
                this.mnGiris_Click(null, null);
            }
        }

        private void lblDlink_Click(object sender, EventArgs e)
        {

        }
    }
}
