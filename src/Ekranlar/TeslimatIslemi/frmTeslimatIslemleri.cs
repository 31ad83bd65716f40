/*
 * Matches scanned lot barcodes against the order lines of one delivery header and builds the list
 * of lots to ship. Load reads the lines, can restore lots kept in the buffer store through
 * clsTeslimatIslemleri, and binds both grids. Each barcode, whether from one of three scanner
 * families or typed in, goes to UrunGetir. UrunGetir checks the lot, picks a stock address,
 * attaches the lot to the first open line of the same product and writes it to the buffer.
 * BarkodReferanslari attaches the scanner and BarkodKapatici detaches it, and UrunGetir detaches
 * before its work and reattaches after it. Saving posts the shipment, reduces reservations and
 * marks the shipment header as saved.
 */
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using Intermec.DataCollection;
using EVSAZO.Ekranlar.TeslimatIslemi.Model;
using EVSAZO.OrtakClasslar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    public partial class frmTeslimatIslemleri : Form
    {
        #region Değişkenler
        /// <summary>
        /// Motorola reader wrapper, used only when the terminal type is Motorola_9200.
        /// </summary>
        API                               myScanSampleAPI   = new API();
        /// <summary>
        /// Intermec reader, created by clsIntermec.barkodAyarlayici through the out parameter.
        /// </summary>
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decoder; BarkodReferanslari builds a new instance on every call.
        /// </summary>
        DecodeComponent                   Barkod;
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can pass the same delegate to Invoke when it has
        /// to re-run itself on the UI thread.
        /// </summary>
        EventHandler                      myReadNotifyHandler;
        /// <summary>
        /// True once InitReader has succeeded; it stops a second initialisation and limits teardown
        /// to a reader that was started.
        /// </summary>
        bool                              isReaderInitiated;
        clsTeslimatB                      _fisBaslik;
        /// <summary>
        /// Lines of the delivery loaded in Load; each line's Lotlar list holds the lots scanned
        /// against it and is the only in-memory record of scans.
        /// </summary>
        List<clsTeslimatS>                _teslimatSatirlari;
        /// <summary>
        /// Last known widths of the dataGrid1 columns, read back by KolonDegerleri; 0 means
        /// unknown, so Kolon_Ayarla falls back to its default width.
        /// </summary>
        int kodu = 0;
        int aciklamasi = 0;
        int mkt = 0;
        int ymkt = 0;
        int birim = 0; 
        #endregion

        #region İlk ayarlamalar      
        /// <summary>
        /// The header must be stored before Load runs, because Load formats the labels and loads
        /// the lines from it; the scanner is attached right away.
        /// </summary>
        public frmTeslimatIslemleri(clsTeslimatB fisBaslik)
        {
            InitializeComponent();
            this._fisBaslik = fisBaslik;
            BarkodReferanslari();
        }
        /// <summary>
        /// Honeywell decode callback: a successful decode goes to UrunGetir, a pending scan is
        /// ignored, and a timeout or any other decode error sounds a beep and builds an error
        /// message form.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.DECODE_ERROR_SUCCESS)
                {
                    UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case ResultCodes.DECODE_ERROR_SCAN_PENDING:
                            return;
                        case ResultCodes.DECODE_ERROR_SCAN_TIMEOUT:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Beep);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.Beep);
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
        /// <summary>
        /// Intermec callback; carriage returns become spaces and the ends are trimmed, so
        /// "LOT123\r" arrives as "LOT123".
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            string barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(barkod);
        }
        /// <summary>
        /// Motorola read notification, which may arrive off the UI thread.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            Symbol.Barcode.ReaderData aReaderdata;
            string aStr;

            // Re-runs this handler on the UI thread with the same arguments and stops the current
            // call, so the grids are only touched from the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            aReaderdata = myScanSampleAPI.Reader.GetNextReaderData();
            switch (aReaderdata.Result)
            {
                // On success the reader is torn down while the barcode is handled, then set up
                // again, and a new read is started so the next scan is delivered.
                case Symbol.Results.SUCCESS:
                    var barkodDegeri = aReaderdata.Text;
                    BarkodKapatici();
                    UrunGetir(barkodDegeri);
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);
                    break;
                // A read timeout only starts a new read; a device failure stops the read first and
                // then restarts it.
                case Symbol.Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StartRead(false);
                    break;
                case Symbol.Results.E_SCN_DEVICEFAILURE:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                default:
                    aStr = "Read Failed\nResult = " + aReaderdata.Result.ToString();
                    MessageBox.Show(aStr, "KULLANICI BİLGİSİ");
                    // A hardware error closes the form, and the Closing handler then releases the
                    // reader.
                    if (aReaderdata.Result == Symbol.Results.E_SCN_HWERROR)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ");
                        this.Close();
                    }
                    break;
            }
        }
        /// <summary>
        /// Attaches the barcode handler for the terminal type in clsTools.BarkodOkuyucu; any other
        /// type gets no scanner, and only the text box and ARA button remain.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod = new DecodeComponent();
                EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // InitReader runs only while no reader is active, and its result becomes the flag
                // that BarkodKapatici checks.
                if (!isReaderInitiated) { isReaderInitiated = myScanSampleAPI.InitReader(); }
                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Reverse of BarkodReferanslari for the same terminal type; the form calls it before
        /// processing a barcode and when it closes.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The flag is cleared before teardown, so any later call does nothing until
                // BarkodReferanslari initialises the reader again.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }
        /// <summary>
        /// Fills the placeholders of the designer texts, loads the lines, offers to restore
        /// buffered scans, and then binds both grids.
        /// </summary>
        private void frmTeslimatIslemleri_Load(object sender, EventArgs e)
        {
            // lblBilgiler's designer text holds the placeholders {0}, {1} and {2}, so this
            // formatting works only on the first load; after that the placeholders are gone.
            lblBilgiler.Text = string.Format(lblBilgiler.Text, _fisBaslik.TeslimatNo, _fisBaslik.BelgeNo.ToString(), _fisBaslik.Cari);
            _teslimatSatirlari = clsTeslimatIslemleri.Instance.TeslimatSatirlari(_fisBaslik.ID);
            // Counts distinct products, not lines: lines with UrunID 5, 5 and 7 give 2.
            lblAnaFarkli.Text = string.Format("Farklı ürün adedi\r\n{0}", _teslimatSatirlari.Select(x => x.UrunID).Distinct().ToList().Count);
            if (clsTeslimatIslemleri.Instance.HafizadaVarmi(_fisBaslik.ID))
            {
                frmMessagaBox myMessage = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Sevkiyat Hafızasındaki Kayıtlar Getirilsin mi?");
                if (myMessage.ShowDialog() == DialogResult.Yes)
                {
                    // Each buffered lot is copied into every line whose SiparisSID matches; a
                    // buffered lot with no matching line is dropped.
                    foreach (clsSiparisliTeslimatLotu item in clsTeslimatIslemleri.Instance.AradanGetir(_fisBaslik.ID))
                    {
                        foreach (clsTeslimatS satir in _teslimatSatirlari.Where(x => x.SiparisSID == item.SiparisSID).ToList())
                        {
                            satir.Lotlar.Add(new clsTeslimatLotu()
                            {
                                Adres = item.Adres,
                                Miktar = item.Miktar,                               
                                LotNo = item.LotNo,
                                UrunKodu = item.UrunKodu,
                                UrunID = item.UrunID,
                                Gui = item.Gui,
                                AdresKodu = item.AdresKodu,
                                AdresID = item.AdresID,
                                SiparisSID = item.SiparisSID                        
                            });
                        }
                    }
                }
                else
                {
                    // Declining the restore deletes the buffered rows for this header, so they are
                    // not offered again.
                    clsTeslimatIslemleri.Instance.HafizadanSil(_fisBaslik.ID);
                }
            }
            // The grids are bound only after any restore, so restored lots show up at once.
            Kolon_Ayarla(null, null);
            LotSatirlariniGoster();
        }
        #endregion

        #region Ekran Düzenlemeleri
        /// <summary>
        /// Saves the current widths of the named columns by their header text, so a width the user
        /// changed survives the next rebind. For example, unticking KODU gives that column width 0,
        /// which is saved here as 0, so ticking it again brings back the default 60.
        /// </summary>
        void KolonDegerleri()
        {
            if (clsTools.GridKontrol(dataGrid1))
            {
                // Kolon Genişliklerini Bul
                DataGridTableStyle ts = dataGrid1.TableStyles[0];
                for (int i = 0; i < ts.GridColumnStyles.Count; i++)
                {
                    if (ts.GridColumnStyles[i].Width > -1)
                    {
                        if (ts.GridColumnStyles[i].HeaderText == "Kodu")
                        {
                            this.kodu = ts.GridColumnStyles[i].Width;
                        }
                        else if (ts.GridColumnStyles[i].HeaderText == "Açıklaması")
                        {
                            this.aciklamasi = ts.GridColumnStyles[i].Width;
                        }
                        else if (ts.GridColumnStyles[i].HeaderText == "Mkt")
                        {
                            this.mkt = ts.GridColumnStyles[i].Width;
                        }
                        else if (ts.GridColumnStyles[i].HeaderText == "Y Mkt")
                        {
                            this.ymkt = ts.GridColumnStyles[i].Width;
                        }
                        else if (ts.GridColumnStyles[i].HeaderText == "Birim")
                        {
                            this.birim = ts.GridColumnStyles[i].Width;
                        }
                    }
                }
            }
        }
        private void Kolon_Ayarla(object sender, EventArgs e)
        {
            KolonDegerleri();
            // With the "remove completed" box ticked, only lines whose M differs from YM are
            // shown; a line with M 10 and YM 10 is hidden.
            DataTable dt = clsTools.ToDataTable(chkTamamlananEkrandanKalksin.Checked ? _teslimatSatirlari.Where(x => x.M != x.YM).ToList() : _teslimatSatirlari);
            dataGrid1.DataSource = dt;
            // The old style is dropped and a new one is built for the new table, matched through
            // MappingName.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = dt.TableName;
            int sayici = 0;
            foreach (DataColumn c in dt.Columns)
            {
                DataGridTextBoxColumn kolon = new DataGridTextBoxColumn();
                // Columns are picked by position: positions 6 to 10 are shown and every other
                // column keeps width 0. The header texts given here must match the strings that
                // KolonDegerleri looks for.
                if (sayici == 6)
                {
                    if (!this.chkKodu.Checked)
                    {
                        kolon.Width = 0; 
                    }
                    else if (this.kodu != 0) 
                    { 
                        kolon.Width = this.kodu; 
                    }
                    else
                    { 
                        // The default width is also stored, so KolonDegerleri and the next rebind
                        // keep using it.
                        kolon.Width = this.kodu = 60; 
                    }                     
                    kolon.HeaderText = "Kodu";
                }
                else if (sayici == 7)
                {
                    if (!this.chkAciklama.Checked)
                    {
                        kolon.Width = 0;
                    }
                    else if (this.aciklamasi != 0)
                    {
                        kolon.Width = this.aciklamasi;
                    }
                    else
                    { 
                        kolon.Width = this.aciklamasi = 120; 
                    } 
                    kolon.HeaderText = "Açıklaması";
                }
                else if (sayici == 8)
                {
                    // Mkt and Y Mkt have no checkbox and are always visible.
                    if (this.mkt != 0)
                    {
                        kolon.Width = this.mkt;
                    }
                    else
                    {
                        kolon.Width = this.mkt = 60;
                    }
                    kolon.HeaderText = "Mkt";
                }
                else if (sayici == 9)
                {
                    if (this.ymkt != 0)
                    {
                        kolon.Width = this.ymkt;
                    }
                    else
                    {
                        kolon.Width = this.ymkt = 60;
                    } 
                    kolon.HeaderText = "Y Mkt";
                }
                else if (sayici == 10)
                {
                    if (!this.chkBirim.Checked)
                    {
                        kolon.Width = 0;
                    }
                    else if (this.birim != 0)
                    {
                        kolon.Width = this.birim;
                    }
                    else
                    {
                        kolon.Width = this.birim = 60;
                    }
                    kolon.HeaderText = "Birim";
                }
                else kolon.Width = 0;
                kolon.MappingName = c.ColumnName;
                ts.GridColumnStyles.Add(kolon);
                sayici++;
                
            }
            dataGrid1.TableStyles.Add(ts);
        }
        /// <summary>
        /// Rebuilds the lot grid and its totals from the in-memory lines.
        /// </summary>
        void LotSatirlariniGoster()
        {
            // When ticked, shows only the lots of the line whose SiparisSID equals column 1 of the
            // current dataGrid1 row; if no line matches, an empty list is used. Otherwise shows
            // every lot.
            List<clsTeslimatLotu> loter = chkSecilenSatirinSevkiyatlari.Checked ? (_teslimatSatirlari.Where(x => x.SiparisSID == clsTools.Veri_Getir_Int(dataGrid1, 1)).Select(x => x.Lotlar).FirstOrDefault() ?? new List<clsTeslimatLotu>()) : TumLotlar();
            DataTable dt = clsTools.ToDataTable(loter);
            // Counts packages and distinct product codes: lots with codes A, A and B give 3 and 2.
            lblToplamPaketSayisi.Text = string.Format("Toplam paket sayısı: {0}\r\nYüklenen farklı ürün adedi: {1}", loter.Count(), loter.Select(x => x.UrunKodu).Distinct().ToList().Count);
            dataGrid2.DataSource = dt;
            dataGrid2.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = dt.TableName;
            int sayici = 0;
            foreach (DataColumn c in dt.Columns)
            {
                DataGridTextBoxColumn kolon = new DataGridTextBoxColumn();
                // Only positions 2 to 5 (code, lot no, quantity, address) are visible; columns 7
                // and 8, which lnkSecileniSil reads, stay hidden but bound.
                if (sayici == 2)
                {
                    kolon.Width = 70;
                    kolon.HeaderText = "Kodu";
                }
                else if (sayici == 3)
                {
                    kolon.Width = 120;
                    kolon.HeaderText = "Lot No";
                }
                else if (sayici == 4)
                {
                    kolon.Width = 60;
                    kolon.HeaderText = "Miktar";
                }
                else if (sayici == 5)
                {
                    kolon.Width = 400;
                    kolon.HeaderText = "Adres";
                }
                else kolon.Width = 0;
                kolon.MappingName = c.ColumnName;
                ts.GridColumnStyles.Add(kolon);
                sayici++;

            }
            dataGrid2.TableStyles.Add(ts);
        }
        #endregion

        #region İş Kuralları
        /// <summary>
        /// Joins the lots of all lines, in line order, into one new list.
        /// </summary>
        List<clsTeslimatLotu> TumLotlar()
        {
            List<clsTeslimatLotu> tum = new List<clsTeslimatLotu>();
            // Tüm satırların lotlarını alıyor
            _teslimatSatirlari.ForEach(x => tum.AddRange(x.Lotlar)); 
            return tum;
        }
        /// <summary>
        /// Checks a barcode and, if every test passes, attaches the lot to an open line. Each
        /// failed test shows one warning. Tests in order: lot found, stock above zero, product on
        /// the delivery, lot not yet scanned, open line for the product, address found.
        /// </summary>
        void UrunGetir(string barkod)
        {
            BarkodKapatici();
            clsTeslimatLotu kayit = clsTeslimatIslemleri.Instance.LotBilgisiGetir(barkod);
            // For an unknown lot, LotBilgisiKontrol may return a reason; when it returns an empty
            // string a generic "not found" warning is shown.
            if (kayit == null) 
            {
                var sonuc = clsTeslimatIslemleri.Instance.LotBilgisiKontrol(barkod);
                if (!clsExtension._StringIsEmpty(sonuc))
                {
                    new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Uyari, sonuc).ShowDialog();
                }
                else
                {
                    new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Uyari, string.Format("Okutulan lot ({0}) sistemde bulunmamaktadır.", barkod)).ShowDialog();             
                }
            }
            else if (kayit.Miktar <= 0)
            {
                new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Uyari, "Okutulan lot depoda bitmiştir.").ShowDialog();
            }
            else if (!_teslimatSatirlari.Where(x => x.UrunID == kayit.UrunID).ToList().Count().Equals(0))
            {
                if (!ListeyeEklenmisMi(kayit))
                {
                    // A line is open while M exceeds YM; the first open line of the product gets
                    // the lot, and a line with SiparisBID 0 counts as complete.
                    clsTeslimatS satir = _teslimatSatirlari.Where(x => x.UrunID == kayit.UrunID && x.M > x.YM).ToList().FirstOrDefault();
                    if (satir != null && satir.SiparisBID != 0)
                    {
                        // Kaydın adres bilgisi alınıyor
                        List<clsAdresKaydi> adresBilgileri = clsTeslimatIslemleri.Instance.AdresKayitlari(kayit.UrunID, kayit.LotNo);
                        if (adresBilgileri.Count == 0)
                        {
                            new frmMessagaBox
                            (frmMessagaBox.gelisTipi.Uyari, string.Format("Okutulan ({0}) lotun adres kaydı bulunmamaktadır.", barkod)).ShowDialog();
                        }
                        else
                        {
                            clsAdresKaydi secilenAdres = new clsAdresKaydi();
                            // With several addresses the user picks one in frmAdresSecimi; with
                            // exactly one it is used directly.
                            if (adresBilgileri.Count > 1)
                            {
                                // Birden fazla seçenek varsa sormak gerekli
                                frmAdresSecimi adresSecimi = new frmAdresSecimi(adresBilgileri);
                                adresSecimi.ShowDialog();
                                secilenAdres = adresSecimi.secilen;
                            }
                            else
                            {
                                // Tek seçenek varsa getir
                                secilenAdres = adresBilgileri.First();
                            }
                            // The chosen address and the target line's SiparisSID are written onto
                            // the lot before it is stored, because removal and restore later find
                            // the line by SiparisSID.
                            kayit.AdresID = secilenAdres.AdresID;
                            kayit.AdresKodu = secilenAdres.Kodu;
                            kayit.Adres = secilenAdres.Aciklamasi;
                            kayit.SiparisSID = satir.SiparisSID;
                            // Lotu ilgili teslimat satırına ekle
                            satir.Lotlar.Add(kayit);
                            // Hafızaya at
                            clsTeslimatIslemleri.Instance.ArayaKaydet(
                                new clsSiparisliTeslimatLotu()
                                {
                                    Adres = kayit.Adres, 
                                    AdresID = kayit.AdresID, 
                                    AdresKodu = kayit.AdresKodu,                                    
                                    UrunKodu = kayit.UrunKodu,
                                    UrunID = kayit.UrunID,
                                    Gui = kayit.Gui,
                                    LotNo = kayit.LotNo,
                                    Miktar = kayit.Miktar,
                                    SiparisBID = satir.SiparisBID,
                                    SiparisSID = satir.SiparisSID                     
                                });
                            Kolon_Ayarla(null, null);
                            // Finds the grid row of the updated line. The index goes up for each
                            // earlier line but stays put for lines hidden as complete: with lines
                            // L1 (complete), L2 and the target L3 and the filter on, L3 is row 1.
                            int i = 0;
                            foreach (clsTeslimatS item in _teslimatSatirlari)
                            {
                                if (item.Gui == satir.Gui)
                                {
                                    dataGrid1.Select(i);
                                    dataGrid1.CurrentRowIndex = i;
                                    break;
                                }
                                else
                                {
                                    i++;
                                    if (chkTamamlananEkrandanKalksin.Checked && item.M == item.YM) { i--; }
                                }
                            }
                        }
                    }
                    else
                    {
                        new frmMessagaBox
                        (frmMessagaBox.gelisTipi.Uyari, string.Format("Okutulan ({0}) ürünün yüklemesi tamamlanmıştır.", kayit.UrunKodu)).ShowDialog();
                    }
                }
                else
                {
                    new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Uyari, string.Format("Okutulan lot ({0}) teslimat listesinde bulunmaktadır.", barkod)).ShowDialog();
                }
            }
            else
            {
                new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Uyari, string.Format("Okutulan lot ({0}) ürünü teslimat listesinde bulunmamaktadır.", barkod)).ShowDialog();
            }
            // Reattached at the end of every branch, after any warning dialog has closed.
            BarkodReferanslari();
        }
        /// <summary>
        /// Searches only the lines of the same product for the lot number, and stops testing once a
        /// match is found.
        /// </summary>
        bool ListeyeEklenmisMi(clsTeslimatLotu kayit)
        {
            bool ekliMi = false;
            _teslimatSatirlari.Where(x => x.UrunID == kayit.UrunID).ToList().ForEach(x => 
            {
                if (!ekliMi) { ekliMi = x.Lotlar.Count(y => y.LotNo == kayit.LotNo) > 0; }
            });
            return ekliMi;
        }
        #endregion

        #region İşlemler
        private void btnAra_Click(object sender, EventArgs e)
        {
            // Typed barcodes go through the same checks as scanned ones; the box is cleared
            // afterwards.
            UrunGetir(txtLotNo.Text);
            txtLotNo.Text = string.Empty;
        }
        /// <summary>
        /// Removes the selected lot from its line and from the buffer. In dataGrid2, column 7 holds
        /// the lot's Gui and column 8 its SiparisSID; an empty Gui means no row is selected and
        /// nothing happens.
        /// </summary>
        private void lnkSecileniSil_Click(object sender, EventArgs e)
        {
            string satirGui = clsTools.Veri_Getir_String(dataGrid2, 7);
            if (satirGui != string.Empty)
            {
                int satirID = clsTools.Veri_Getir_Int(dataGrid2, 8);
                List<clsTeslimatLotu> loter = _teslimatSatirlari.First(x => x.SiparisSID == satirID).Lotlar;
                loter.Remove(loter.First(x => x.Gui == satirGui));
                _teslimatSatirlari.First(x => x.SiparisSID == satirID).Lotlar = loter;
                // The buffer row is deleted by Gui, the same key ArayaKaydet stored, so a restart
                // does not bring the lot back.
                clsTeslimatIslemleri.Instance.AradanSil(satirGui);
                Kolon_Ayarla(null, null);
                // Selects the line again in dataGrid1, skipping hidden completed lines in the same
                // way as UrunGetir.
                int i = 0;
                foreach (clsTeslimatS item in _teslimatSatirlari)
                {
                    if (item.SiparisSID == satirID)
                    {
                        dataGrid1.Select(i);
                        dataGrid1.CurrentRowIndex = i;
                        break;
                    }
                    else
                    {
                        i++;
                        if (chkTamamlananEkrandanKalksin.Checked && item.M == item.YM) { i--; }
                    }
                }
                LotSatirlariniGoster();
            }
        }        
        private void chkSecilenSatirinSevkiyatlari_CheckStateChanged(object sender, EventArgs e)
        {
            LotSatirlariniGoster();
        }
        /// <summary>
        /// Enter in the text box runs the same search as the ARA button.
        /// </summary>
        private void txtLotNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                btnAra_Click(null, null);
            }
        }
        /// <summary>
        /// Empties the lot list of the line selected in dataGrid1; each lot is first deleted from
        /// the buffer by its Gui, and the list is cleared after that, while the Guis can still be
        /// read.
        /// </summary>
        private void btnSecilenSatiriSifirla_Click(object sender, EventArgs e)
        {
            List<clsTeslimatLotu> loter = _teslimatSatirlari.First(x => x.SiparisSID == clsTools.Veri_Getir_Int(dataGrid1, 1)).Lotlar;
            loter.ForEach(x => clsTeslimatIslemleri.Instance.AradanSil(x.Gui));
            loter.Clear();
            Kolon_Ayarla(null, null);
            LotSatirlariniGoster();
        }
        /// <summary>
        /// After confirmation, saves the shipment; SevkiyatiKaydet returns the new shipment ID, and
        /// any value of 0 or less shows a save error and leaves the buffer in place.
        /// </summary>
        private void mnKaydet_Click(object sender, EventArgs e)
        {
            frmMessagaBox myMessage = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Teslimat fişi kaydedilen miktarlarca sevk edilecektir.\nOnaylıyor musunuz?");
            if (myMessage.ShowDialog() == DialogResult.Yes)
            {
                int SevkiyatID = 0;
                if ((SevkiyatID = clsTeslimatIslemleri.Instance.SevkiyatiKaydet(_fisBaslik, _teslimatSatirlari)) > 0)
                {
                    // Reservation quantities are reduced by every scanned lot, one entry per lot,
                    // built by RezervKayitlariGetir.
                    LANRITIA.Ekranlar.AmbarTransfer.Cikis.clsAmbarTransferCikis.Instance.RezervKaydindanMiktarlariDus(RezervKayitlariGetir());
                    List<string> aciklamaListesi = new List<string>();
                    // Reads the distinct descriptions of the order header rows whose ID equals the
                    // delivery header ID; the company code sets the table name.
                    DataTable dtSiparisBaslik = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                            string.Format("SELECT DISTINCT ACIKLAMASI FROM LANRERO_{0}_SIPARIS_B WHERE ID IN ({1})",
                          clsTools.User.firmaBilgileri.FirmaKodu, _fisBaslik.ID), CommandType.Text);
                    foreach (DataRow item in dtSiparisBaslik.Rows)
                    {
                        aciklamaListesi.Add(item["ACIKLAMASI"].ToString());
                    }
                    string aciklama = string.Join(",", aciklamaListesi.ToArray());
                    // The joined text is cut to its first 500 characters, so a 620-character join
                    // keeps 500.
                    if (aciklama.Length > 500) { aciklama = aciklama.Substring(0, 500); }
                    // Marks the new shipment header as saved; the description goes in as a command
                    // parameter, while the company code and ID are formatted into the SQL text.
                    MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect,
                        string.Format("UPDATE LANRERO_{0}_FBASLIK SET " +
                                                    "KAYDEDILDI = 1, " +
                                                    "ACIKLAMASI = @ACIKLAMASI " +
                                                    "WHERE ID = {1}",
                        clsTools.User.firmaBilgileri.FirmaKodu, SevkiyatID), CommandType.Text,
                            new KomutArgumanlari_() { Parametre = aciklama, ParametreAdi = "@ACIKLAMASI" });
                    // The buffer is cleared only after a successful save, so the lots are not
                    // offered again for this header.
                    clsTeslimatIslemleri.Instance.HafizadanSil(_fisBaslik.ID);
                    new frmMessagaBox
                    (frmMessagaBox.gelisTipi.Bilgilendirme, "Sevkiyatınız Tormevio'e gönderilmiştir.").ShowDialog();
                    this.Close();
                }
                else
                {
                    new frmMessagaBox
                        (frmMessagaBox.gelisTipi.Hata, "KAYIT HATASI").ShowDialog();
                }
            }
        }
        /// <summary>
        /// Builds one reservation entry per scanned lot, with the unit and product taken from its
        /// line and both multipliers set to 1.
        /// </summary>
        List<LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model.clsSevkiyatLotlari_> RezervKayitlariGetir()
        {
            List<LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model.clsSevkiyatLotlari_> rezervlerim = new List<LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model.clsSevkiyatLotlari_>();
            foreach (clsTeslimatS item in _teslimatSatirlari)
            {
                foreach (clsTeslimatLotu lot in item.Lotlar)
                {
                    rezervlerim.Add(new LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model.clsSevkiyatLotlari_()
                    {
                        LotNo = lot.LotNo,
                        BirimID = item.BirimID,
                        Miktar = lot.Miktar,
                        Carpan1 = 1,
                        Carpan2 = 1,
                        UrunID = item.UrunID
                    });
                }
            }
            return rezervlerim;
        }
        /// <summary>
        /// True when at least one line has a scanned lot.
        /// </summary>
        bool KayitVarMi()
        {
            return _teslimatSatirlari.Count(x => x.Lotlar.Count > 0) > 0;
        }
        /// <summary>
        /// Cancelling asks for confirmation and, if any lots were scanned, asks whether to clear
        /// the buffer; if the buffer is kept, Load offers those lots again next time. After the
        /// first Yes the form closes either way.
        /// </summary>
        private void mnKapat_Click(object sender, EventArgs e)
        {
            frmMessagaBox myMessage = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşlemleriniz iptal edilecektir.\nOnaylıyor musunuz?");
            if (myMessage.ShowDialog() == DialogResult.Yes)
            {
                if (KayitVarMi())
                {
                    frmMessagaBox hafizaSil = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Okutulan Kayıtlar Hafızadan Silinsin mi?");
                    if (hafizaSil.ShowDialog() == DialogResult.Yes)
                    {
                        clsTeslimatIslemleri.Instance.HafizadanSil(_fisBaslik.ID);
                    }
                    this.Close();
                }
                else
                {
                    this.Close();
                }
            }
        }
        #endregion

        #region Form Olayları

        /// <summary>
        /// Runs on every way the form closes, including this.Close calls, and releases the scanner.
        /// </summary>
        private void frmTeslimatIslemleri_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BarkodKapatici();
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl tbcKontrol = (sender as TabControl);
            // Index 2 is the lots tab; it is rebuilt on entry so it shows scans and removals made
            // on the other tabs.
            if (tbcKontrol.SelectedIndex == 2)
            {
                LotSatirlariniGoster();
            }
        }

        #endregion
    }
}
