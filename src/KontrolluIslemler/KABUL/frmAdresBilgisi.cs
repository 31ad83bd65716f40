/*
 * A handheld form for one shelf address. The user scans or types a shelf barcode, which is looked
 * up with its area, street, door, floor and section, and then confirms it. Product or lot barcodes
 * are then matched against the order lines in gelenListe and collected into Satirlar, shown in the
 * grid. Saving copies those lines into the matching order lines' address entries and writes them
 * through clsHafizaIslemi. Scans from three terminal types go to rafGetir until rafOnayla is set
 * and to UrunGetir after that. Each handler detaches the scanner while it works and reattaches it
 * at the end, so no second scan arrives mid-lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using EVSAZO.OrtakClasslar;
using System.Data;
using EVSAZO._DepoSayim;
using EVSAZO.OrtakSayfalar;
using EVSAZO.AdresBilgisi;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;

namespace EVSAZO.KontrolluIslemler.KABUL
{
    public partial class frmAdresBilgisi : Form
    {
        /// <summary>
        /// barkods is a shelf barcode the caller may already have. Load looks it up before the user
        /// scans anything.
        /// </summary>
        public frmAdresBilgisi(string barkods, bool AmbarTransfer)
        {
            // The scanner is attached here, in the constructor, so scans can arrive as soon as the
            // form exists. rafOnayla is still false at that point, so they go to the shelf lookup.
            InitializeComponent();
            barkodss = barkods;
            BarkodReferanslari();
            // This flag is only read in UrunGetir, so assigning it after the scanner is attached
            // has no effect on the first scans.
            AmbarTransfer_ = AmbarTransfer;
        }
        /// <summary>
        /// Chooses which lot fields UrunGetir copies into the lot selection dialog. When true, lot
        /// number, quantity, expiry and quantity to load are included as well.
        /// </summary>
        public bool AmbarTransfer_;
        /// <summary>
        /// Reader wrapper for the Motorola_9200 path. It is initialized, started and torn down
        /// through BarkodReferanslari and BarkodKapatici.
        /// </summary>
        API myScanSampleAPI = new API();
        /// <summary>
        /// Keeps InitReader and TermReader paired, so the Motorola reader is set up and torn down
        /// only once each.
        /// </summary>
        bool isReaderInitiated = false;     // is reader initiated
        /// <summary>
        /// Intermec reader. BarkodReferanslari replaces it through an out parameter on every
        /// attach.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder. BarkodReferanslari creates a new instance on every attach.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;
        //Read Notify Handler
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Barkodlar.
        /// </summary>
        public string barkodss { get; set; }

        /// <summary>
        /// Rafı Onaylayıp Onaylamadığını kontrol eder.
        /// </summary>
        public bool rafOnayla { get; set; }

        /// <summary>
        /// Decode callback for Honeywell terminals. A successful scan goes to the shelf or product
        /// lookup, depending on whether the shelf has been confirmed.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                // Only a SUCCESS result carries a usable message. Every other outcome is handled
                // as an error below.
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.SUCCESS)
                {
                    if (!rafOnayla)
                        rafGetir(e.Message);
                    else
                        UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    // The decoder's own error code decides how the failure is reported.
                    HSM.Embedded.Decoding.DecodeAssembly.ResultCodes result = e.DecodeException.ResultCode;

                    switch (result)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ERR_TIMEOUT:
                            {
                                // A timeout plays the error sound and passes a fixed timeout text
                                // to frmMessagaBox.
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.ERROR);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            }
                        // An aborted scan returns quietly, with no sound and no message.
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ERR_ABORTED:
                            {
                                return;
                            }
                        default:
                            {
                                // Any other decoder error plays the error sound and passes the
                                // decoder's own message text to frmMessagaBox.
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.ERROR);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                            }
                    }
                }
                else
                {
                    // There is no decode exception here, so the general exception carried in the
                    // event args is the one reported.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown by the lookups above, so a failing scan shows a message
                // box instead of escaping the event.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        /// <summary>
        /// Read callback for Intermec terminals. It routes to the same two lookups as the other
        /// readers.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and the ends are trimmed. For example, "A01\r"
            // becomes "A01 " and then "A01".
            string barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();

            if (!rafOnayla)
                rafGetir(barkod);
            else
                UrunGetir(barkod);
        }
        /// <summary>
        /// Read callback for Motorola_9200 terminals. The notification can arrive off the UI
        /// thread.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            // When the call comes from another thread, it is re-invoked on the UI thread through
            // the same handler. The branch below therefore always runs where the controls may be
            // touched.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new Object[] { Sender, e });
            }
            else
            {
                string msg = "", st = "";

                // Takes the next pending result from the reader. Its Result value picks the case
                // below.
                Symbol.Barcode.ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
                Symbol.Results result = myReaderData.Result;

                // process result
                switch (result)
                {
                    case Symbol.Results.SUCCESS:
                        {
                            // display the data on screen
                            msg = myReaderData.Text;

                            // The reader is released before the lookup. rafGetir and UrunGetir
                            // both call BarkodKapatici again, and the isReaderInitiated guard
                            // makes that second call do nothing.
                            BarkodKapatici();
                            if (!rafOnayla)
                                rafGetir(msg);
                            else
                                UrunGetir(msg);

                            // The lookups already end by reattaching. When the reader is already
                            // initialized, this call only starts reading again and attaches the
                            // notify handler again.
                            BarkodReferanslari();

                            // Restarts reading so the next barcode can be taken.
                            myScanSampleAPI.StartRead(false);

                            break;
                        }

                    // A read timeout is not an error here. Reading simply starts again.
                    case Symbol.Results.E_SCN_READTIMEOUT:
                        {
                            // re-start decode
                            myScanSampleAPI.StartRead(false);
                            break;
                        }

                    // After a cancel, the read is stopped first and then started again, so the
                    // reader begins fresh.
                    case Symbol.Results.CANCELED:
                        {
                            // re-start decode
                            myScanSampleAPI.StopRead();
                            myScanSampleAPI.StartRead(false);
                            break;
                        }

                    // Any other result is shown to the user together with its Result value.
                    default:
                        {
                            // problem during scanning
                            st = "Read Failed" + "\n" +
                                 "Result = " + myReaderData.Result;
                            MessageBox.Show(st, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                            // Only E_GENERAL is treated as fatal. It closes the form, and the
                            // Closing handler then releases the reader.
                            if (myReaderData.Result == Symbol.Results.E_GENERAL)
                            {
                                MessageBox.Show("PROGRAM KAPANACAKTIR" + "\n" +
                                     "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                this.Close();
                            }

                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Attaches the scanner that matches clsTools.BarkodOkuyucu and routes its reads to this
        /// form. For any other terminal type nothing is attached, and only typed input through
        /// txtRaf and txtBarkod works.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_SRLT_60)
            {
                // A new decoder is created on every attach, after the previous one was handed to
                // barkodKapatici.
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                // The shared Intermec helper configures the reader and returns it through bcr.
                OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // InitReader runs only while the flag is false. Its return value becomes the flag,
                // so a failed init is retried on the next attach.
                if (isReaderInitiated == false)
                    isReaderInitiated = myScanSampleAPI.InitReader();

                myScanSampleAPI.StartRead(false);

                // The handler is kept in a field because myReader_ReadNotify uses it to re-invoke
                // itself on the UI thread.
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Reverses BarkodReferanslari for the current terminal type. Every lookup calls it before
        /// working, and the Closing handler calls it as well.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_SRLT_60)
            {
                // Removing a newly created delegate still detaches the handler, because C#
                // delegates compare equal when their target and method are the same.
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= bcr_BarcodeRead;
                OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The guard makes repeated calls harmless. The reader is detached and terminated
                // only once until it is initialized again.
                if (isReaderInitiated == true)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        /// <summary>
        /// Looks up whatever is typed in the shelf textbox, without trimming it.
        /// </summary>
        private void btnRafAra_Click(object sender, EventArgs e)
        {
            rafGetir(txtRaf.Text);
        }

        /// <summary>
        /// Adres İd.
        /// </summary>
        public int bolumID { get; set; }

        /// <summary>
        /// Order lines passed in by the caller. UrunGetir matches scans against their BirimID and
        /// ItemID, and saving adds this shelf's address and lines to their Adresler. It must be set
        /// before a shelf is confirmed.
        /// </summary>
        public List<clsOkunanUrun> gelenListe { get; set; }

        /// <summary>
        /// Raf gurkodunu getiren fonksiyon.
        /// </summary>
        /// <param name="p"></param>
        private void rafGetir(string p)
        {
            // The scanner is detached before the text is set and the database is queried, so a
            // second scan cannot start another lookup meanwhile.
            BarkodKapatici();
            txtRaf.Text = p;

            // Matches the barcode by prefix (p + "%"): "A01" would match "A01" as well as "A015".
            // The WHERE test on AL.AMBAR_ID drops sections whose join chain does not reach an area
            // in the user's depot. Columns 0 to 5 are read by position below, so the SELECT order
            // must stay as it is.
            DataTable bilgiler = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                String.Format("SELECT BL.ID, AL.ACIKLAMASI , CD.ACIKLAMASI , KP.ACIKLAMASI , KT.ACIKLAMASI , BL.ACIKLAMASI AS ADRES FROM LANRERO_BOLUMLER AS BL LEFT OUTER JOIN LANRERO_KATLAR AS KT ON BL.KAT_ID = KT.ID LEFT OUTER JOIN LANRERO_KAPILAR AS KP ON KT.KAPI_ID = KP.ID LEFT OUTER JOIN LANRERO_CADDELER AS CD ON KP.CADDE_ID = CD.ID LEFT OUTER JOIN LANRERO_ALANLAR AS AL ON CD.ALAN_ID = AL.ID WHERE BARKOD LIKE @BARKOD AND AL.AMBAR_ID = {0}", clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                new KomutArgumanlari_ { Parametre = p + "%", ParametreAdi = "@BARKOD" });

            // When nothing matches, bolumID and the address labels keep the values from any
            // earlier lookup. Confirming afterwards therefore still uses the old shelf.
            if (bilgiler.Rows.Count == 0)
            {
                MessageBox.Show("Okutulan Barkod Sistemde Kayıtlı Değildir.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                BarkodReferanslari();
                return;
            }

            // Each matching row overwrites the same fields, so with a prefix match the last row
            // returned wins. If two sections match, the labels and bolumID come from the second
            // one.
            foreach (DataRow row in bilgiler.Rows)
            {
                bolumID = row[0]._ToIntegerR();
                lblAlan.Text = row[1]._ToString();
                lblCadde.Text = row[2]._ToString();
                lblKapi.Text = row[3]._ToString();
                lblKat.Text = row[4]._ToString();
                lblBolum.Text = row[5]._ToString();
            }
            // Refreshes the grid. The scanner is then reattached for the next scan.
            EkranTasarimi();
            BarkodReferanslari();
        }

        /// <summary>
        /// Loads the shelf passed to the constructor, if any, and then tries to confirm it right
        /// away.
        /// </summary>
        private void frmAdresBilgisi_Load(object sender, EventArgs e)
        {
            // The lookup runs only when a barcode was passed in and the shelf is not yet
            // confirmed.
            if (barkodss != "" && rafOnayla == false)
            {
                txtRaf.Text = barkodss;
                rafGetir(barkodss);
            }
            // Binds the grid to Satirlar, which is still empty at this point unless a confirm has
            // already run.
            EkranTasarimi();

            // The product prompt stays hidden until a shelf is confirmed.
            lblBilgi.Visible = false;
            txtRaf.Focus();
            // Confirming straight away moves to the lines tab when the lookup found a section.
            // When it did not, bolumID is 0, the warning is shown and the shelf tab stays open.
            btnRafOnayla_Click(null, null);
        }
        /// <summary>
        /// Ekran taslarımı.
        /// </summary>
        List<clsSatirlar> Satirlar = new List<clsSatirlar>();
        /// <summary>
        /// Rebuilds the grid from Satirlar on every call. The data is converted to a DataTable and
        /// the table style is recreated; its MappingName equals the table's name, so the style
        /// applies to that table.
        /// </summary>
        private void EkranTasarimi()
        {
            DataTable tablo = Satirlar.ToDataTable();
            dataGrid1.DataSource = tablo;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle TableStyle = new DataGridTableStyle();
            TableStyle.MappingName = tablo.TableName;
            int columnIndex = 0;
            foreach (DataColumn column in tablo.Columns)
            {
                DataGridTextBoxColumn ColStyle = new DataGridTextBoxColumn();

                // Columns are chosen by position in the order ToDataTable produces for
                // clsSatirlar. Index 3 is shown as KODU (width 50), 4 as AÇIKLAMASI (110), 6 as YM
                // (60) and 7 as BİRİM (50). Every other column gets width 0 and is hidden, so
                // reordering the properties of clsSatirlar changes which data appears under each
                // header.
                if (columnIndex == 3)
                {
                    ColStyle.Width = 50;
                    ColStyle.HeaderText = "KODU";
                }
                else if (columnIndex == 4)
                {
                    ColStyle.Width = 110;
                    ColStyle.HeaderText = "AÇIKLAMASI";
                }
                else if (columnIndex == 6)
                {
                    ColStyle.HeaderText = "YM";
                    ColStyle.Width = 60;
                }
                else if (columnIndex == 7)
                {
                    ColStyle.HeaderText = "BİRİM";
                    ColStyle.Width = 50;
                }
                else
                {
                    ColStyle.Width = 0;
                }

                ColStyle.MappingName = column.ColumnName;
                TableStyle.GridColumnStyles.Add(ColStyle);
                ++columnIndex;
            }
            dataGrid1.TableStyles.Add(TableStyle);
        }
        /// <summary>
        /// Ürünü getirir.
        /// </summary>
        /// <param name="barkod"></param>
        private void UrunGetir(string barkod)
        {
            // The scanner stays detached for the whole lookup and any dialogs. Each exit path
            // below reattaches it.
            BarkodKapatici();
            // The prompt is hidden after the first product scan and is not shown again until the
            // next confirm.
            if (lblBilgi.Visible)
                lblBilgi.Visible = false;
            // First tries the scanned text as a product barcode.
            clsBarkodOku urun = clsKabulIslemler.Instance.urunGetir(barkod);
            // Set to true when the text resolves as a lot number rather than a product barcode.
            // That choice decides which serial/lot branch runs below.
            bool altBirimOkundu = false;
            if (urun == null)
            {
                // Falls back to treating the text as a lot number. The lot table's name is built
                // from the firm code, and the lookup is limited to the user's depot with a 60
                // second timeout.
                int birimID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                       String.Format("SELECT TOP 1 [SATIR BİRİM ID] FROM LotListesi{0} WHERE LOT_NO = @LOT_NO AND AMBAR_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, 60,
                       new KomutArgumanlari_ { Parametre = barkod, ParametreAdi = "@LOT_NO" });
                // Only a positive unit id is treated as a lot that was found.
                if (birimID > 0)
                {
                    urun = clsKabulIslemler.Instance.urunBirimGetir(birimID);

                    // Duplicate lot check. It finds the first order line for this unit and item
                    // and that line's entry in Satirlar. If the lot number is already in its lots,
                    // the user is warned and the method returns without adding anything.
                    if (gelenListe.Where(x => x.BirimID == urun.BIRIMID && x.ItemID == urun.ITEMID).Count() > 0)
                    {
                        int id = gelenListe.Where(x => x.BirimID == urun.BIRIMID && x.ItemID == urun.ITEMID).First().SiparisSatirID;
                        var lotSatiri = Satirlar.Where(x => x.Birim_Id == birimID && x.ID == id).FirstOrDefault();
                        if (lotSatiri != null && lotSatiri.SeriLotlar.Where(x => x.LotNo == barkod).Count() > 0)
                        {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan lot daha önceden okutulmuştur.").ShowDialog();
                            BarkodReferanslari();
                            return;
                        }
                    }

                    // Marks that a lot was scanned, so the lot-number branch is used instead of
                    // the selection dialog.
                    altBirimOkundu = true;
                }
            }
            // When both lookups fail, urun is null and the "not registered" message at the end is
            // shown.
            if (urun != null)
            {
                // The unit must appear in the caller's order lines. If it does not, the "not in
                // list" message is shown.
                if (gelenListe.Where(x => x.BirimID == urun.BIRIMID).ToList().Count > 0)
                {
                    int secilenSatir;
                    // Aynı idli ürünlerden birden fazla varmı kontrol et varsa seçtir yoksa normal olarak algıla
                    if (gelenListe.Where(x => x.BirimID == urun.BIRIMID && x.ItemID == urun.ITEMID).ToList().Count > 1)
                    {
                        frmCiftSiparis frm = new frmCiftSiparis(gelenListe.Where(x => x.BirimID == urun.BIRIMID && x.ItemID == urun.ITEMID).ToList());
                        frm.ShowDialog();
                        secilenSatir = frm.secilenSatir;
                        // Seçilen ürünün bulunduğu satıra göre yapılamsı zorunlu hale getirilmesi sağlandı
                        if (secilenSatir == 0)
                        {
                            MessageBox.Show("Okutulan Ürünün Bulunduğu Satırı Seçiniz.\nÜrünü tekrar okutunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            BarkodReferanslari();
                            return;
                        }
                    }
                    else
                        secilenSatir = gelenListe.Where(x => x.BirimID == urun.BIRIMID && x.ItemID == urun.ITEMID).First().SiparisSatirID;

                    // Serial/lot products store their quantity as a list of lots. Other products
                    // store it as a single entered quantity.
                    if (urun.SERILOT == true)
                    {
                        // A product barcode for a lot-tracked item opens the lot selection dialog.
                        // The requested quantity IM of the chosen order line is passed in.
                        if (!altBirimOkundu)
                        {
                            frmSeriLotSecimi srlt = new frmSeriLotSecimi();
                            srlt.Miktar = gelenListe.Where(x => x.SiparisSatirID == secilenSatir).First().IM;

                            if (secilenSatir > 0)
                                srlt.liste = new List<clsSeriLot>();

                            // Lots already collected for this unit and order line are preloaded
                            // into the dialog. In transfer mode the copies also carry lot number,
                            // quantity, expiry and quantity to load.
                            if (AmbarTransfer_)
                            {    // Seri Aç
                                foreach (var item in Satirlar.Where(x => x.Birim_Id == urun.BIRIMID && x.ID == secilenSatir).ToList())
                                {
                                    foreach (var lt in item.SeriLotlar)
                                    {
                                        srlt.liste.Add(new clsSeriLot()
                                        {
                                            Aciklama = lt.Aciklama, Birim = lt.Birim, BirimID = lt.BirimID, FisNo = lt.FisNo, YOK = lt.GIRIS_ID, Gui = lt.Gui, ID = lt.ID, LotNo = lt.LotNo, Miktar = lt.Miktar, SKT = lt.SKT, YuklenecekMiktar = lt.YuklenecekMiktar
                                        });
                                    }
                                }
                            }
                            else
                            {
                                foreach (var item in Satirlar.Where(x => x.Birim_Id == urun.BIRIMID && x.ID == secilenSatir).ToList())
                                {
                                    foreach (var lt in item.SeriLotlar)
                                    {
                                        srlt.liste.Add(new clsSeriLot()
                                        {
                                            Aciklama = lt.Aciklama, Birim = lt.Birim, BirimID = lt.BirimID, FisNo = lt.FisNo, YOK = lt.GIRIS_ID, Gui = lt.Gui, ID = lt.ID
                                        });
                                    }
                                }
                            }

                            // The unit is passed to the dialog, and the result is later matched
                            // back by srlt.BirimID.
                            srlt.Birim = urun.BIRIM;
                            srlt.BirimID = urun.BIRIMID;
                            srlt.ShowDialog();

                            // A non-null list after the dialog closes is taken as the user's lot
                            // choice.
                            if (srlt.liste != null)
                            {
                                // No line exists yet for this unit and order line. A new one is
                                // created with ID and SecilenSatir set to the order line, and then
                                // all chosen lots are added to it.
                                if (Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList().Count == 0)
                                {
                                    Satirlar.Add(new clsSatirlar()
                                    {
                                        Aciklamasi = urun.ACIKLAMASI,
                                        BaslikID = 0,
                                        Birim = urun.BIRIM,
                                        Birim_Id = urun.BIRIMID,
                                        ID = secilenSatir,
                                        IstenilenMiktar = 0,
                                        Kodu = urun.KODU,
                                        Serilot = true,
                                        YuklenenMiktar = 0,
                                        SecilenSatir = secilenSatir,
                                        SeriLotlar = new List<clsSeriLotlar>(),
                                    });
                                    foreach (var ltlar in srlt.liste)
                                    {
                                        Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Add(new clsSeriLotlar()
                                        {
                                            Aciklama = ltlar.Aciklama,
                                            Birim = ltlar.Birim,
                                            BirimID = ltlar.BirimID,
                                            FisNo = ltlar.FisNo,
                                            GIRIS_ID = ltlar.YOK,
                                            Gui = ltlar.Gui,
                                            ID = ltlar.ID,
                                            Miktar = ltlar.Miktar,
                                            LotNo = ltlar.LotNo,
                                            SKT = ltlar.SKT,
                                            Durum = ltlar.Durum,
                                            Tarih = ltlar.Tarih,
                                            YuklenecekMiktar = ltlar.Miktar,
                                        });
                                    }

                                    clsSatirlar satr = Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0];
                                    // The loaded quantity is the sum of the lots' quantities to
                                    // load, each of which was set to the lot's quantity. Lots of 5
                                    // and 3 give 8.
                                    satr.YuklenenMiktar = Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);  // Satıra Ait Olan Miktar
                                }
                                else
                                {
                                    // The line already exists, so only lots whose Gui is not yet
                                    // present are added. If a and b are stored and the dialog
                                    // returns a, b and c, only c is added.
                                    foreach (var ltlar in srlt.liste.Where(l => !Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Any(s => s.Gui == l.Gui)).ToList())
                                    {
                                        Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Add(new clsSeriLotlar()
                                        {
                                            Aciklama = ltlar.Aciklama,
                                            Birim = ltlar.Birim,
                                            BirimID = ltlar.BirimID,
                                            FisNo = ltlar.FisNo,
                                            GIRIS_ID = ltlar.YOK,
                                            Gui = ltlar.Gui,
                                            ID = ltlar.ID,
                                            Miktar = ltlar.Miktar,
                                            LotNo = ltlar.LotNo,
                                            SKT = ltlar.SKT,
                                            Durum = ltlar.Durum,
                                            Tarih = ltlar.Tarih,
                                            YuklenecekMiktar = ltlar.Miktar,
                                        });
                                    }

                                    clsSatirlar satr = Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0];
                                    // The loaded quantity is summed again over all lots on the
                                    // line, including the ones just added.
                                    satr.YuklenenMiktar = Satirlar.Where(x => x.Birim_Id == srlt.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);  // Satıra Ait Olan Miktar
                                }
                            }
                        }
                        else
                        {
                            // A scanned lot number adds that single lot with its recorded
                            // quantity. It gets a new Gui, and its expiry and date are set to the
                            // current time.
                            var kayit = clsAmbarTransferCikis.Instance.LotBilgisiGetir(barkod);

                            // The existing line is looked up by the lot record's unit and the
                            // chosen order line. A new line is created first when none exists.
                            if (Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList().Count == 0)
                            {
                                Satirlar.Add(new clsSatirlar()
                                {
                                    Aciklamasi = urun.ACIKLAMASI,
                                    BaslikID = 0,
                                    Birim = urun.BIRIM,
                                    Birim_Id = urun.BIRIMID,
                                    ID = secilenSatir,
                                    IstenilenMiktar = 0,
                                    Kodu = urun.KODU,
                                    Serilot = true,
                                    YuklenenMiktar = 0,
                                    SecilenSatir = secilenSatir,
                                    SeriLotlar = new List<clsSeriLotlar>(),
                                });
                                Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Add(new clsSeriLotlar()
                                {
                                    Aciklama = "",
                                    Birim = kayit.Birim,
                                    BirimID = kayit.BirimID,
                                    FisNo = "",
                                    GIRIS_ID = 0,
                                    Gui = Guid.NewGuid().ToString(),
                                    ID = 0,
                                    Miktar = kayit.Miktar._ToDoubleR(),
                                    LotNo = kayit.LotNo,
                                    SKT = DateTime.Now,
                                    Durum = true,
                                    Tarih = DateTime.Now,
                                    YuklenecekMiktar = kayit.Miktar._ToDoubleR(),
                                });

                                clsSatirlar satr = Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0];
                                // Totals the lots on the line, so the loaded quantity equals the
                                // new lot's quantity.
                                satr.YuklenenMiktar = Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);  // Satıra Ait Olan Miktar
                            }
                            else
                            {
                                Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Add(new clsSeriLotlar()
                                {
                                    Aciklama = "",
                                    Birim = kayit.Birim,
                                    BirimID = kayit.BirimID,
                                    FisNo = "",
                                    GIRIS_ID = 0,
                                    Gui = Guid.NewGuid().ToString(),
                                    ID = 0,
                                    Miktar = kayit.Miktar._ToDoubleR(),
                                    LotNo = kayit.LotNo,
                                    SKT = DateTime.Now,
                                    Durum = true,
                                    Tarih = DateTime.Now,
                                    YuklenecekMiktar = kayit.Miktar._ToDoubleR(),
                                });

                                clsSatirlar satr = Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0];
                                // Adds the new lot's quantity to the line total by summing all of
                                // the line's lots again.
                                satr.YuklenenMiktar = Satirlar.Where(x => x.Birim_Id == kayit.BirimID && x.ID == secilenSatir).ToList()[0].SeriLotlar.Sum(x => x.YuklenecekMiktar);  // Satıra Ait Olan Miktar
                            }
                            MessageBox.Show("Lot Satıra Eklendi");
                        }
                    }
                    else
                    {
                        // Non-lot products open a quantity dialog built from the product data,
                        // showing the requested quantity of the chosen order line.
                        frmOkutulanUrun frm = new frmOkutulanUrun();
                        frm.IstenenMiktar = gelenListe.Where(x => x.SiparisSatirID == secilenSatir).First().IM;
                        frm.satir = new _DepoSayim.clsSatirlar();
                        frm.satir = new _DepoSayim.clsSatirlar()
                        {
                            Aciklamasi = urun.ACIKLAMASI,
                            BirimID = urun.BIRIMID,
                            Birim = urun.BIRIM,
                            Carpan1 = urun.CARPAN1,
                            Carpan2 = urun.CARPAN2,
                            ID = urun.ITEMID,
                            Kategori = urun.KATEGORI,
                            Kodu = urun.KODU,
                            SeriLot = urun.SERILOT,
                            SeriLotSatirlari = new List<LotSayim>(),
                            AnaBirim = "",
                            Miktar = frm.satir.Miktar
                        };
                        frm.OkutulanBarkod = barkod;
                        frm.ShowDialog();

                        // A quantity of 0 means nothing was entered and Satirlar stays unchanged.
                        // Otherwise the first existing line for this unit and order line is
                        // removed and replaced, so scanning again overwrites rather than adds:
                        // entering 4 and then 6 leaves 6.
                        if (frm.satir.Miktar != 0)
                        {
                            foreach (var item in Satirlar.Where(x => x.Birim_Id == urun.BIRIMID && x.ID == secilenSatir).ToList())
                            {
                                Satirlar.Remove(item);
                                break;
                            }
                            Satirlar.Add(new clsSatirlar()
                            {
                                Item_ID = urun.ITEMID,
                                Kodu = frm.satir.Kodu,
                                Aciklamasi = frm.satir.Aciklamasi,
                                Birim = frm.satir.Birim,
                                Birim_Id = frm.satir.BirimID,
                                IstenilenMiktar = 0,
                                YuklenenMiktar = frm.satir.Miktar,
                                SeriLotlar = new List<clsSeriLotlar>(),
                                Serilot = false,
                                ID = secilenSatir,
                                BaslikID = 0,
                                SecilenSatir = secilenSatir
                            });
                        }
                    }
                }
                else
                    MessageBox.Show("Okutulan Barkod Listede Bulunmamaktadır.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
                MessageBox.Show("Okutulan Barkod Sistemde Kayıtlı Değildir.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            // Reached on every path except the early returns, which reattach the scanner
            // themselves. The grid is refreshed before scanning resumes.
            EkranTasarimi();
            BarkodReferanslari();

        }

        /// <summary>
        /// Enter in the shelf box looks up the trimmed text.
        /// </summary>
        private void txtRaf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                rafGetir(txtRaf.Text.Trim());
        }
        /// <summary>
        /// İşlemin toptal olması.
        /// </summary>
        public bool Onaylanmadi { get; set; }
        /// <summary>
        /// Adres Gui
        /// </summary>
        string adresGui;
        /// <summary>
        /// Confirms the shelf found by the last successful lookup and switches to product scanning.
        /// Lines already stored under this address in any order line are loaded into Satirlar, so
        /// this visit continues from them.
        /// </summary>
        private void btnRafOnayla_Click(object sender, EventArgs e)
        {
            // bolumID is 0 until a lookup succeeds, so confirming without a found shelf only shows
            // the warning.
            if (bolumID > 0)
            {
                rafOnayla = true;
                // Satirlar and adresGui are reset first, so confirming again reloads the lines
                // instead of adding them twice.
                Satirlar.Clear();
                adresGui = null;

                foreach (var item in gelenListe)
                {
                    foreach (var rows in item.Adresler.Where(x => x.AdresID == bolumID).ToList())
                    {
                        // When several order lines hold this address, adresGui ends up as the Gui
                        // of the last one found.
                        adresGui = rows.Gui;
                        Satirlar.AddRange(rows.Satirlar);
                    }
                }

                // With no stored address, a new Gui is made. The saved address, its lines and the
                // delete before saving are all keyed on it.
                if (adresGui._StringIsEmpty())
                    adresGui = Guid.NewGuid().ToString();

                EkranTasarimi();

                lblBilgi.Visible = true;
                // Index 1 is the lines tab, where the product barcode box is.
                tabControl1.SelectedIndex = 1;
            }
            else
                MessageBox.Show("Raf Barkodunun Doğruluğundan Emin Olunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// Cancels only after the user answers Yes. Onaylanmadi then tells the caller that nothing
        /// was confirmed.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşleminiz İptal Edilecektir.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
            {
                Onaylanmadi = true;
                this.Close();
            }
        }

        /// <summary>
        /// Every way of closing passes through here, including save, cancel and the E_GENERAL case,
        /// so the scanner is always released.
        /// </summary>
        private void frmAdresBilgisi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Saving runs in three steps. The collected lines are merged into the matching order
        /// lines' address for this shelf, the earlier stored records for this address are deleted,
        /// and then every order line's address for this shelf is written back.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // Listeye Satırlar
            foreach (var item in Satirlar)
            {
                // Only lines tied to a chosen order line are merged. Lines created in UrunGetir
                // always set SecilenSatir.
                if (item.SecilenSatir > 0)
                {
                    // When a line's order line cannot be found for its unit, the form closes at
                    // once and the delete and save steps below are skipped.
                    if (gelenListe.Where(x => x.BirimID == item.Birim_Id && x.SiparisSatirID == item.ID).Count() == 0)
                    {
                        this.Close();
                        return;
                    }

                    // Seçilen Sipariş Satırındaki Adreslere Ekler
                    foreach (var tmp in gelenListe.Where(x => x.BirimID == item.Birim_Id && x.SiparisSatirID == item.ID).ToList())
                    {
                        // Adds an address entry for this section when the order line has none. The
                        // short and long address are the same label text joined with "/", for
                        // example "A/C1/K2/3/05", and the entry is keyed by adresGui.
                        if (tmp.Adresler.Where(x => x.AdresID == bolumID).ToList().Count == 0)
                        {
                            // Adres id yi yed
                            tmp.Adresler.Add(new clsAdresler()
                            {
                                AdresID = bolumID,
                                AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                                BirimId = tmp.BirimID,
                                gc = false,
                                KisaAdres = lblAlan.Text + "/" + lblCadde.Text + "/" + lblKapi.Text + "/" + lblKat.Text + "/" + lblBolum.Text,
                                UzunAdres = lblAlan.Text + "/" + lblCadde.Text + "/" + lblKapi.Text + "/" + lblKat.Text + "/" + lblBolum.Text,
                                UrunID = item.Item_ID,
                                Satirlar = new List<clsSatirlar>(),
                                Gui = adresGui
                            });
                        }

                        // Adreslerin Satırlarına Ekler
                        foreach (var _row in tmp.Adresler.Where(x => x.AdresID == bolumID).ToList())
                        {
                            // A line that is not yet under this address is copied in. The new copy
                            // uses the same SeriLotlar list object as the collected line.
                            if (_row.Satirlar.Where(x => x.Birim_Id == item.Birim_Id && x.ID == item.ID).ToList().Count == 0)
                            {
                                var satr = new clsSatirlar();
                                satr.Aciklamasi = item.Aciklamasi;
                                satr.Birim = item.Birim;
                                satr.Birim_Id = item.Birim_Id;
                                satr.Item_ID = item.Item_ID;
                                satr.Kodu = item.Kodu;
                                satr.ID = item.ID;
                                satr.SecilenSatir = item.SecilenSatir;
                                satr.Serilot = item.Serilot;
                                satr.SeriLotlar = item.SeriLotlar;
                                // For lot-tracked lines, the quantity is the sum of the lots whose
                                // unit matches the line. Lots of 5 and 3 give 8.
                                satr.YuklenenMiktar = item.Serilot ? item.SeriLotlar.Where(x => x.BirimID == item.Birim_Id).Sum(x => x.YuklenecekMiktar) : item.YuklenenMiktar;  // Satıra Ait Olan Miktar
                                _row.Satirlar.Add(satr);
                            }
                            else // Daha önce eklenmismi
                            {
                                // A line already stored under the address takes the newly
                                // collected quantity and lot list.
                                foreach (var gc in _row.Satirlar.Where(x => x.Birim_Id == item.Birim_Id && x.ID == item.ID).ToList())
                                {
                                    gc.YuklenenMiktar = item.YuklenenMiktar;
                                    gc.SeriLotlar = item.SeriLotlar;
                                }
                            }
                        }
                    }
                }
            }


            foreach (var item in Satirlar)
            {
                // Clears the earlier stored records for each collected line under this address
                // before they are written again.
                clsHafizaIslemi.Instance.adresKayitSil(item.SecilenSatir, adresGui);
            }

            foreach (var item in gelenListe)
            {
                foreach (var dt in item.Adresler)
                {
                    // Only the address for the confirmed section is saved, together with the order
                    // line's SiparisSatirID.
                    if (dt.AdresID == bolumID)
                    {
                        clsHafizaIslemi.Instance.adresKayit(dt, item.SiparisSatirID);
                        // YM is reset and rebuilt from every line under this address. Lines of 8
                        // and 2 give 10.
                        item.YM = 0;

                        foreach (var gc in dt.Satirlar)
                        {
                            var satr = gc;
                            // Lot-tracked lines are totaled again from the lots matching the order
                            // line's unit before they are added to YM.
                            satr.YuklenenMiktar = gc.Serilot ? gc.SeriLotlar.Where(x => x.BirimID == item.BirimID).Sum(x => x.YuklenecekMiktar) : gc.YuklenenMiktar;  // Satıra Ait Olan Miktar
                            item.YM += gc.YuklenenMiktar;

                            // Saves the line under the address Gui and its lots under the line's
                            // own Gui.
                            clsHafizaIslemi.Instance.satirKayit(gc, adresGui);
                            clsHafizaIslemi.Instance.lotKayit(gc.SeriLotlar, gc.Gui);
                        }
                    }
                }
            }

            // Closing also releases the scanner through the Closing handler.
            this.Close();
        }

        /// <summary>
        /// Handles a typed product barcode the same way as a scan, then clears the box for the next
        /// entry.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            UrunGetir(txtBarkod.Text);
            txtBarkod.Text = string.Empty;
        }

        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter handles the typed barcode the same way as the search button.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                UrunGetir(txtBarkod.Text);
                txtBarkod.Text = string.Empty;
            }
        }
    }
}
