/*
 * Runs a shipment against one or more orders on a handheld terminal. The constructor stores the
 * order ids, the customer and the flags, and attaches the scanner. Load reads the order lines into
 * liste and restores any unsaved draft from clsHafizaIslemi. Each scan goes to RafGetir when
 * address tracking is on (txtRafEkraniAc.Visible mirrors that setting) and to UrunGetir otherwise.
 * UrunGetir matches the barcode to an order line, gathers lots or a quantity, and writes the
 * result back to the draft store. btnKaydet_Click checks quantities and stock, inserts the header,
 * rows, lots and address movements, clears the drafts, sets the header description and prints.
 * Every modal dialog is wrapped in BarkodKapatici before and BarkodReferanslari after, so a scan
 * cannot arrive while a dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Intermec.DataCollection;
using EVSAZO.AdresBilgisi;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.OrtakClasslar;
using EVSAZO.YeniAdresleme;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;
namespace EVSAZO.KontrolluIslemler.SEVKIYAT {
    public partial class frmAnaForm : Form {
        /// <summary>
        /// Order lines in memory, shared by every method. Each entry carries its requested total
        /// IM, its loaded total YM, and its Satirlar or Adresler. RafGetir may replace the whole
        /// list with the one returned by the shelf dialog.
        /// </summary>
        List<clsOkunanUrun> liste = new List<clsOkunanUrun>();
        /// <summary>
        /// Lots gathered for the current scan in UrunGetir. On the lot-barcode path it is
        /// re-pointed at an existing row's own SeriLotlar list, so treat it as a reference and not
        /// as a private copy.
        /// </summary>
        List<clsSeriLotlar> gelenSeriLotlar = new List<clsSeriLotlar>();
        /// <summary>
        /// Comma-separated order header ids exactly as passed in. Load hands the whole string to
        /// SipSatirlar. After saving, the string is split into bound parameters for the description
        /// query and for printing.
        /// </summary>
        string GelenId;
        /// <summary>
        /// Reader wrapper used only when the terminal type is Motorola_9200. It is created with the
        /// form but is initialised only inside BarkodReferanslari.
        /// </summary>
        API myScanSampleAPI = new API();

        /// <summary>
        /// Customer id. A value of 0 is written to the header as DBNull instead of 0.
        /// </summary>
        int _cari;
        string _sipNo;
        string _cariBilgisi;
        /// <summary>
        /// When true, saving is refused while any line has YM greater than IM.
        /// </summary>
        bool _birebir;
        /// <summary>
        /// Stores the arguments and attaches the scanner before Load runs, so the reader is live as
        /// soon as the form opens. The visibility of txtRafEkraniAc follows the address-tracking
        /// setting, and the scan handlers test that visibility to choose between shelf mode and
        /// product mode.
        /// </summary>
        public frmAnaForm(string ids, string sipNo, int cari, string cariBilgi, string belgeNo, bool birebir) {
            InitializeComponent();
            this.GelenId = ids;
            this._cari = cari;
            this._birebir = birebir;
            this._sipNo = sipNo;
            txtBelgeNo.Text = belgeNo;
            this._cariBilgisi = cariBilgi;
            BarkodReferanslari();
            txtRafEkraniAc.Visible = clsTools.User.ambarBilgileri.AdresliTakip;
        }
        /// <summary>
        /// Row shape for the grid on the loaded-items tab. tabControl1_SelectedIndexChanged styles
        /// those columns by position as KODU, PKT and AÇIKLAMASI, which follows this declaration
        /// order, so reordering these properties here would mislabel the grid.
        /// </summary>
        private class Gosteri {

            public string UrunKodu { get; set; }
            public int PaketSayisi { get; set; }
            public string Aciklama { get; set; }
        }
        #region Okuyucu Fonksiyonları
        /// <summary>
        /// Intermec reader. It is filled through the out parameter of clsIntermec.barkodAyarlayici
        /// on every call to BarkodReferanslari.
        /// </summary>
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell_S60 decode component. BarkodReferanslari creates a new one each time it
        /// attaches the scanner.
        /// </summary>
        HSM.Embedded.Decoding.DecodeComponent Barkod = null;
        /// <summary>
        /// Honeywell_S60 callback. A ResultCode of 0 means a good read, and the decoded text is
        /// routed to shelf or product handling. Timeouts and other decode errors play the
        /// exclamation sound, and cancellations are ignored without a sound.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e) {
            try {
                if (e.ResultCode == 0) {
                    if (txtRafEkraniAc.Visible) {
                        RafGetir(e.Message);
                    }
                    else {
                        UrunGetir(e.Message);
                    }
                }
                else if (e.DecodeException != null) {
                    switch (e.DecodeException.ResultCode) {
                        case ResultCodes.DECODE_RESULT_TIMEOUT:
                            Barkod.Play(SoundTypes.SYSTEM_EXCLAMATION);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case ResultCodes.DECODE_RESULT_CANCELED:
                            break;
                        default:
                            Barkod.Play(SoundTypes.SYSTEM_EXCLAMATION);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception ex) {
                // Any exception raised while handling the scan is shown here, so it does not
                // escape the decoder event.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre) {
            // The Intermec buffer can carry carriage returns, so they are turned into spaces and
            // the text is trimmed. For example, "ABC123\r" becomes "ABC123" before lookup.
            string brc = bre.strDataBuffer.Replace('\r', ' ').Trim();
            if (txtRafEkraniAc.Visible) {
                this.RafGetir(brc);
            }
            else {
                this.UrunGetir(brc);
            }
        }
        //Motorola
        private System.EventHandler myReadNotifyHandler;
        private bool isReaderInitiated = false;

        /// <summary>
        /// Motorola_9200 read notification. It can arrive off the UI thread, so the handler
        /// re-enters itself through Invoke with the same delegate. Everything below that point runs
        /// on the UI thread, which the dialogs need.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }
            // Takes the pending read result from the reader. Its Result field decides what happens
            // next.
            Symbol.Barcode.ReaderData okunanVeri = myScanSampleAPI.Reader.GetNextReaderData();
            switch (okunanVeri.Result) {
                // After a device failure, reading is stopped and started again so the reader
                // recovers without user action.
                case Symbol.Results.E_SCN_DEVICEFAILURE:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;
                case Symbol.Results.CANCELED:
                    break;
                // A read timeout only re-arms the reader for the next scan.
                case Symbol.Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StartRead(false);
                    break;
                // A good read terminates the reader before the modal processing runs.
                // BarkodKapatici clears isReaderInitiated, so the inner BarkodKapatici call in
                // RafGetir or UrunGetir does nothing. BarkodReferanslari then re-initialises the
                // reader and StartRead arms it again.
                case Symbol.Results.SUCCESS:
                    string data = okunanVeri.Text;
                    BarkodKapatici();
                    if (txtRafEkraniAc.Visible) {
                        this.RafGetir(data);
                    }
                    else {
                        this.UrunGetir(data);
                    }
                    BarkodReferanslari();
                    myScanSampleAPI.StartRead(false);
                    break;
                default:
                    // Any other result is shown to the user. E_SCN_READINCOMPATIBLE is treated as
                    // fatal and closes the form, and frmAnaForm_Closing then detaches the reader.
                    string newss = "Read Failed\nResult = " + (okunanVeri.Result).ToString();
                    MessageBox.Show(newss,"KULLANICI BİLGİSİ",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
                    if ((okunanVeri.Result) == Symbol.Results.E_SCN_READINCOMPATIBLE) {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        this.Close();
                    }
                    break;
            }
        }
        /// <summary>
        /// Attaches the scan handler for the configured terminal type. It runs in the constructor
        /// and after every dialog. For Motorola_9200, InitReader runs only while isReaderInitiated
        /// is false, and its return value becomes the new flag, so a failed init is tried again on
        /// the next call.
        /// </summary>
        private void BarkodReferanslari() {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60) {
                Barkod = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec) {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200) {
                if (this.isReaderInitiated == false) {
                    this.isReaderInitiated = myScanSampleAPI.InitReader();
                }
                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new System.EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }
        /// <summary>
        /// Reverses BarkodReferanslari. For Honeywell_S60 and Intermec, removing a newly built
        /// delegate still works, because C# delegate removal matches on target and method. The
        /// Motorola_9200 branch runs only while the reader is initiated and clears the flag, so a
        /// second call in a row does nothing.
        /// </summary>
        private void BarkodKapatici() {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell_S60) {
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec) {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200 && isReaderInitiated == true) {
                isReaderInitiated = false;
                myScanSampleAPI.DetachReadNotify();
                myScanSampleAPI.DetachStatusNotify();
                myScanSampleAPI.TermReader();
            }
        }
        #endregion
        #region EkranEventi
        /// <summary>
        /// Prepares the screen. It loads the order lines, rebuilds any saved draft into liste, then
        /// loads the column widths before drawing the grid. EkranTasarimi reads those widths, so
        /// that order must stay.
        /// </summary>
        private void frmAnaForm_Load(object sender, EventArgs e) {
            // The prompt changes with the mode, because in address-tracking mode a typed or
            // scanned code is treated as a shelf code.
            label2.Text = clsTools.User.ambarBilgileri.AdresliTakip ? "Raf Barkodunu Giriniz" : "Ürün veya Lot Barkodu";
            txtCariBilgisi.Text = _cariBilgisi;
            txtSiparisNo.Text = _sipNo;
            // Order lines for all ids in GelenId. Each line's SiparisSatirID is the key used by
            // the draft store.
            liste = clsKabulIslemler.Instance.SipSatirlar(GelenId);
            var satirIDleri = new List<string>();
            liste.ForEach(x => {
                satirIDleri.Add(x.SiparisSatirID.ToString());
            });
            // Draft records are restored only when at least one exists for these line ids.
            // Otherwise every line starts with YM untouched by this form.
            if (clsHafizaIslemi.Instance.satirKayitVarMi(satirIDleri)) {
                DataTable adresToplamlari = clsHafizaIslemi.Instance.adresKayitlariGetir(satirIDleri);
                DataTable satirlar = clsHafizaIslemi.Instance.satirKayitlariGetir(satirIDleri);
                // Address mode. Each address record has id, short text, long text, order line id,
                // unit, status and Gui in columns 0 to 6. Column 3 selects the owning line through
                // First, which throws if a saved record names a line that is not in liste.
                if (clsTools.User.ambarBilgileri.AdresliTakip) {
                    foreach (DataRow adres in adresToplamlari.Rows) {
                        int baslikID = liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).SiparisBaslikID;
                        int itemID = liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).ItemID;
                        bool serilot = liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).SeriLot;
                        var adres_ = new clsAdresler()
                        {
                            AdresID = adres[0]._ToIntegerR(),
                            KisaAdres = adres[1]._ToString(),
                            UzunAdres = adres[2]._ToString(),
                            BirimId = adres[4]._ToIntegerR(),
                            Durum = adres[5]._ToBooleanR(),
                            Gui = adres[6]._ToString(),
                            UrunID = itemID,
                            AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                            Satirlar = new List<clsSatirlar>()
                        };
                        // A saved row belongs to this address only when its column 0 equals the
                        // address Gui and its line id in column 1 matches. The other rows are
                        // skipped for this address.
                        foreach (DataRow satir in satirlar.Rows) {
                            if (satir[0]._ToString() == adres[6]._ToString() && satir[1]._ToIntegerR() == adres[3]._ToIntegerR()) {
                                adres_.Satirlar.Add(new clsSatirlar()
                                {
                                    ID = satir[1]._ToIntegerR(),
                                    SecilenSatir = satir[1]._ToIntegerR(),
                                    Birim_Id = satir[2]._ToIntegerR(),
                                    Birim = satir[3]._ToString(),
                                    Kodu = satir[4]._ToString(),
                                    Aciklamasi = satir[5]._ToString(),
                                    IstenilenMiktar = satir[6]._ToDoubleR(),
                                    YuklenenMiktar = satir[7]._ToDoubleR(),
                                    Gui = satir[8]._ToString(),
                                    BaslikID = baslikID,
                                    Item_ID = itemID,
                                    Serilot = serilot,
                                    SeriLotlar = new List<clsSeriLotlar>()
                                });
                                // Lots are read by the row Gui stored in column 8 and attached to
                                // the row that was just added, which is always the last one in the
                                // address's list.
                                foreach (DataRow seri in clsHafizaIslemi.Instance.lotKayitlariGetir(satir[8]._ToString()).Rows) {
                                    adres_.Satirlar[adres_.Satirlar.Count - 1].SeriLotlar.Add(new clsSeriLotlar()
                                    {
                                        LotNo = seri[0]._ToString(),
                                        Aciklama = seri[1]._ToString(),
                                        Miktar = seri[2]._ToDoubleR(),
                                        YuklenecekMiktar = seri[3]._ToDoubleR(),
                                        Durum = seri[4]._ToBooleanR(),
                                        BirimID = seri[5]._ToIntegerR(),
                                        Birim = seri[6]._ToString(),
                                        SKT = seri[7]._ToDateTimeR(),
                                        Gui = seri[8]._ToString(),
                                        FisNo = "",
                                        ID = 0,
                                        Tarih = DateTime.Now,
                                        GIRIS_ID = 0
                                    });
                                }
                            }
                        }
                        liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).Adresler.Add(adres_);
                        // YM is recomputed from scratch as the sum of YuklenenMiktar over every
                        // address of this line. For example, addresses loaded with 3 and 2 give YM
                        // = 5.
                        double YM = 0;
                        foreach (var item in liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).Adresler) {
                            YM += item.Satirlar.Where(h => h.ID == adres[3]._ToIntegerR()).Sum(j => j.YuklenenMiktar);
                        }
                        liste.First(x => x.SiparisSatirID == adres[3]._ToIntegerR()).YM = YM;
                    }
                }
                else {
                    // Non-address mode. Each saved row is attached directly to its line, with its
                    // lots read by the row Gui in column 8.
                    foreach (DataRow satir in satirlar.Rows) {
                        int baslikID = liste.First(x => x.SiparisSatirID == satir[1]._ToIntegerR()).SiparisBaslikID;
                        int itemID = liste.First(x => x.SiparisSatirID == satir[1]._ToIntegerR()).ItemID;
                        bool serilot = liste.First(x => x.SiparisSatirID == satir[1]._ToIntegerR()).SeriLot;
                        var adres_ = new clsSatirlar()
                        {
                            ID = satir[1]._ToIntegerR(),
                            SecilenSatir = satir[1]._ToIntegerR(),
                            Birim_Id = satir[2]._ToIntegerR(),
                            Birim = satir[3]._ToString(),
                            Kodu = satir[4]._ToString(),
                            Aciklamasi = satir[5]._ToString(),
                            IstenilenMiktar = satir[6]._ToDoubleR(),
                            YuklenenMiktar = satir[7]._ToDoubleR(),
                            Gui = satir[8]._ToString(),
                            BaslikID = baslikID,
                            Item_ID = itemID,
                            Serilot = serilot,
                            SeriLotlar = new List<clsSeriLotlar>()
                        };
                        foreach (DataRow seri in clsHafizaIslemi.Instance.lotKayitlariGetir(satir[8]._ToString()).Rows) {
                            adres_.SeriLotlar.Add(new clsSeriLotlar()
                            {
                                LotNo = seri[0]._ToString(),
                                Aciklama = seri[1]._ToString(),
                                Miktar = seri[2]._ToDoubleR(),
                                YuklenecekMiktar = seri[3]._ToDoubleR(),
                                Durum = seri[4]._ToBooleanR(),
                                BirimID = seri[5]._ToIntegerR(),
                                Birim = seri[6]._ToString(),
                                SKT = seri[7]._ToDateTimeR(),
                                Gui = seri[8]._ToString(),
                                FisNo = "",
                                ID = 0,
                                Tarih = DateTime.Now,
                                GIRIS_ID = 0
                            });
                        }

                        liste.First(x => x.SiparisSatirID == satir[1]._ToIntegerR()).Satirlar.Add(adres_);
                        // UrunGetir keeps one draft row per line, so the line's YM is taken
                        // straight from that row's loaded quantity.
                        liste.First(x => x.SiparisSatirID == satir[1]._ToIntegerR()).YM = adres_.YuklenenMiktar;
                    }
                }
            }
            satirIDleri = null;
            // Counts distinct products over all lines, whether or not they are complete. For
            // example, lines with ItemIDs 5, 5 and 9 show 2.
            lblAnaFarkli.Text = string.Format("Farklı ürün adedi\r\n{0}", liste.Select(x => x.ItemID).Distinct().ToList().Count);
            KolonDegerleriniGetir();
            EkranTasarimi();
        }
        /// <summary>
        /// Opens the shelf dialog with the live line list. Cikis_ is set to false. The returned
        /// list is adopted and redrawn only when the dialog reports Onaylanmadi == false, so a
        /// cancelled dialog leaves liste untouched.
        /// </summary>
        private void RafGetir(string barkod) {
            BarkodKapatici();
            var Raf = new frmAdresBilgisi(barkod);
            Raf.gelenListe = liste;
            Raf.Cikis_ = false;
            Raf.ShowDialog();
            if (Raf.Onaylanmadi == false) {
                liste = Raf.gelenListe;
                EkranTasarimi();
            }
            BarkodReferanslari();
        }
        /// <summary>
        /// Order line chosen by the most recent product scan. It keeps its value between scans, and
        /// UrunGetir passes it to SatiraFocuslan even on paths that do not set it again.
        /// </summary>
        public int secilenSatirID { get; set; }
        /// <summary>
        /// Handles a product or lot barcode outside address mode. It finds the item and unit, picks
        /// an open order line, collects lots or a quantity, replaces that line's single draft row
        /// in memory and in clsHafizaIslemi, then redraws and re-attaches the scanner. Every early
        /// exit re-attaches the scanner before returning.
        /// </summary>
        private void UrunGetir(string barkod) {
            BarkodKapatici();
            var FarkliSeri = false;
            EVSAZO.KontrolluIslemler.KABUL.clsSeriLotlar sevkiyatLotu = null;
            // A product barcode gives the item and unit directly. A null result means the code may
            // be a lot number, which the next block resolves.
            var result = clsKabulIslemler.Instance.urunGetir(barkod);
            if (result == null) {
                // Looks up the item that owns a lot with this number in the user's depot. The lot
                // number is bound as a parameter, while the company code and depot id are
                // formatted into the table name and filter. A result of 0 is taken as not found.
                var urunID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT DISTINCT ITEM_ID FROM LANRERO_{0}_SERILOT WHERE LOT_NO = @LOT_NO AND AMBAR_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, 60, new KomutArgumanlari_[] {
                    new KomutArgumanlari_(){
                        Parametre=barkod,
                        ParametreAdi="@LOT_NO"
                    }});
                if (urunID == 0) {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod Depoda Bulunmamaktadır.").ShowDialog();
                    BarkodReferanslari();
                    return;
                }
                else {
                    clsOkunanUrun siparisUrun = null;
                    // Takes the first line of that item that is still open, meaning IM > YM. The
                    // line's unit is needed to read the lot details.
                    foreach (var item in liste.Where(x => x.ItemID == urunID && x.IM > x.YM).ToList()) {
                        siparisUrun = item;
                        break;
                    }
                    if (siparisUrun == null) {
                        // If the item is on the order but every line for it is full, the user is
                        // told the shipment is complete. Otherwise the item is not on the order at
                        // all.
                        if (liste.Count(x => x.ItemID == urunID) > 0) {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Ürünün Sevkiyatı Tamamlanmıştır.").ShowDialog();
                        }
                        else {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod Sevkiyat Listesinde Bulunmamaktadır.").ShowDialog();
                        }
                        BarkodReferanslari();
                        return;
                    }
                    else {
                        // Reads the lot details for this item and unit. Only the first match is
                        // used.
                        var barkodLotlari = clsKabulIslemler.Instance.LotGetir(barkod, siparisUrun.ItemID, 0,siparisUrun.BirimID);
                        if (barkodLotlari.Count == 0) {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod Depoda Bulunmamaktadır.").ShowDialog();
                            BarkodReferanslari();
                            return;
                        }
                        else {
                            sevkiyatLotu = barkodLotlari[0];
                            // A unit id of 0 on the lot is treated the same as a missing lot.
                            if (sevkiyatLotu.BirimID == 0) {
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod Depoda Bulunmamaktadır.").ShowDialog();
                                BarkodReferanslari();
                                return;
                            }
                            else {
                                // The unit of the lot decides the product record. FarkliSeri marks
                                // this as the lot-barcode path, which later skips the lot dialog
                                // and adds the scanned lot itself.
                                result = clsKabulIslemler.Instance.urunBirimGetir(sevkiyatLotu.BirimID);
                                FarkliSeri = true;
                                if (result == null) {
                                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Barkod Sistemde Tanımlı Değildir.").ShowDialog();
                                    BarkodReferanslari();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // The scanned unit has to match the unit of at least one order line. This test is made
            // before the item is checked.
            if (liste.Where(x => x.BirimID == result.BIRIMID).ToList().Count == 0) {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "TALEP EDİLMEYEN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                BarkodReferanslari();
                return;
            }
            if (result.ITEMID > 0) {
                // More than one open line with this item and unit means the user has to pick one
                // in frmCiftSiparis. A returned 0 means no choice was made, and the scan is
                // dropped.
                if (liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID && x.IM > x.YM).ToList().Count > 1) {
                    frmCiftSiparis CoklusecilenSatir = new frmCiftSiparis(liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID && x.IM > x.YM).ToList());
                    CoklusecilenSatir.ShowDialog();
                    secilenSatirID = CoklusecilenSatir.secilenSatir;
                    if (secilenSatirID == 0) {
                        MessageBox.Show("Okutulan Ürünün Bulunduğu Satırı Seçiniz.\nÜrünü tekrar okutunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        BarkodReferanslari();
                        return;
                    }
                }
                else if (liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID && x.IM > x.YM).ToList().Count == 0) {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Ürünün Sevkiyatı Tamamlanmıştır.").ShowDialog();
                    BarkodReferanslari();
                    return;
                }
                else {
                    secilenSatirID = liste.Where(x => x.BirimID == result.BIRIMID && x.ItemID == result.ITEMID && x.IM > x.YM).ToList()[0].SiparisSatirID;
                }
                // Lot-tracked item. On the product-barcode path the lots come from frmLotEkrani,
                // and on the lot-barcode path the scanned lot is appended to the lots already on
                // the line.
                if (result.SERILOT) {
                    if (FarkliSeri == false) {
                        // Lot dialog for a product barcode. The sum of its YuklenecekMiktar is
                        // checked against the line's full IM, because the line's earlier lots are
                        // replaced below. For example, IM 10 with lots of 6 and 5 (total 11) is
                        // rejected.
                        frmLotEkrani LotEkrani = new frmLotEkrani(result, 0);
                        LotEkrani.istenenUrunMiktari = liste.First(x => x.SiparisSatirID == secilenSatirID).IM;
                        LotEkrani.birim = liste.Where(x => x.SiparisSatirID == secilenSatirID).First().Birim;
                        LotEkrani.ShowDialog();
                        double MiktarKontrol = LotEkrani.result.Sum(x => x.YuklenecekMiktar);
                        if (MiktarKontrol > (liste.Where(x => x.SiparisSatirID == secilenSatirID).First().IM)) {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İSTENİLENDEN FAZLA ÜRÜN ÇIKAMAZSINIZ.").ShowDialog();
                            BarkodReferanslari();
                            return;
                        }
                        if (LotEkrani.result.Count == 0) {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "LOT BİLGİSİ ALINMAMIŞTIR.").ShowDialog();
                            BarkodReferanslari();
                            return;
                        }
                        else {
                            gelenSeriLotlar = LotEkrani.result;
                        }
                    }
                    else {
                        // Lot-barcode path. After the loop, gelenSeriLotlar refers to the
                        // SeriLotlar list of the line's last draft row, so the new lot is added to
                        // the lots already scanned for that line.
                        gelenSeriLotlar.Clear();
                        foreach (var item in liste.Where(x => x.SiparisSatirID == secilenSatirID).ToList()) {
                            foreach (var x in item.Satirlar) {
                                gelenSeriLotlar = x.SeriLotlar;
                            }
                        }
                        // The same lot number cannot be scanned twice for one line.
                        if (gelenSeriLotlar.Where(x => x.LotNo == sevkiyatLotu.LotNo).Count() > 0) {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan lot daha önceden okutulmuştur.").ShowDialog();
                            BarkodReferanslari();
                            return;
                        }
                        // The scanned lot ships its whole stock quantity, because YuklenecekMiktar
                        // is set equal to Miktar.
                        gelenSeriLotlar.Add(new clsSeriLotlar(){ 
                        Aciklama = "",
                        Birim = sevkiyatLotu.Birim,
                        BirimID = sevkiyatLotu.BirimID,
                        Durum = true,
                        FisNo = "", 
                        GIRIS_ID = 0,
                        Gui = sevkiyatLotu.Gui,
                        LotNo = sevkiyatLotu.LotNo,
                        ID = 0,
                        Miktar = sevkiyatLotu.Miktar._ToDoubleR(),
                        YuklenecekMiktar = sevkiyatLotu.Miktar._ToDoubleR(),
                        SKT = sevkiyatLotu.SKT,
                        Tarih = sevkiyatLotu.Tarih});
                    }
                    // Replaces the line's draft. The old row record and its lots are deleted from
                    // the store, and one new row is built with a fresh Gui. The row is saved first
                    // and then the lots under that Gui, which is the key Load uses to find them
                    // again.
                    foreach (var item in liste.Where(x => x.SiparisSatirID == secilenSatirID).ToList()) {
                        clsHafizaIslemi.Instance.satirKayitSil(secilenSatirID);
                        foreach (var x in item.Satirlar) {
                            clsHafizaIslemi.Instance.lotKayitSil(x.Gui);
                        }
                        item.Satirlar.Clear();
                        item.Satirlar.Add(new clsSatirlar()
                        {
                            Item_ID = result.ITEMID,
                            Kodu = result.KODU,
                            Aciklamasi = item.Aciklamasi,
                            Birim = item.Birim,
                            Birim_Id = item.BirimID,
                            IstenilenMiktar = liste.Where(x => x.BirimID == item.BirimID).ToList().Sum(z => z.IM),
                            YuklenenMiktar = gelenSeriLotlar.Sum(x => x.YuklenecekMiktar),
                            SeriLotlar = new List<clsSeriLotlar>(),
                            SecilenSatir = secilenSatirID,
                            Serilot = true,
                            BaslikID = 0,
                            ID = secilenSatirID,
                            Gui = Guid.NewGuid().ToString()
                        });
                        clsHafizaIslemi.Instance.satirKayit(item.Satirlar[0], "");
                        clsHafizaIslemi.Instance.lotKayit(gelenSeriLotlar, item.Satirlar[0].Gui);
                        // Clearing Satirlar earlier does not empty the lot list that
                        // gelenSeriLotlar may still point to, so AddRange copies the lots into the
                        // new row. YM then becomes the sum of those lots.
                        item.Satirlar[0].SeriLotlar.AddRange(gelenSeriLotlar);
                        item.YM = item.Satirlar.Sum(x => x.YuklenenMiktar);
                    }
                }
                else {
                    // Item without lots. frmOkutulanUrun asks for a quantity, with the line's IM
                    // passed in as the requested amount. A quantity of 0 leaves the line and the
                    // draft unchanged.
                    var urn = new frmOkutulanUrun();
                    urn.Cikis = true;
                    urn.AdresID = 0;
                    urn.satir = new EVSAZO._DepoSayim.clsSatirlar()
                    {
                        Aciklamasi = result.ACIKLAMASI,
                        BirimID = result.BIRIMID,
                        Birim = result.BIRIM,
                        Carpan1 = result.CARPAN1,
                        Carpan2 = result.CARPAN2,
                        ID = result.ITEMID,
                        Kategori = result.KATEGORI,
                        Kodu = result.KODU,
                        SeriLot = result.SERILOT,
                        SeriLotSatirlari = new List<EVSAZO._DepoSayim.LotSayim>(),
                        AnaBirim = ""
                    };
                    urn.OkutulanBarkod = barkod;
                    urn.IstenenMiktar = liste.Where(x => x.SiparisSatirID == secilenSatirID).First().IM;
                    urn.ShowDialog();
                    if (urn.satir.Miktar != 0) {
                        // Replaces the line's draft with one row holding the entered quantity. No
                        // lot records are written for this row, and YM becomes that quantity.
                        foreach (var item in liste.Where(x => x.SiparisSatirID == secilenSatirID).ToList()) {
                            clsHafizaIslemi.Instance.satirKayitSil(secilenSatirID);
                            item.Satirlar.Clear();
                            item.Satirlar.Add(new clsSatirlar()
                            {
                                Item_ID = item.ItemID,
                                Kodu = urn.satir.Kodu,
                                Aciklamasi = urn.satir.Aciklamasi,
                                Birim = urn.satir.Birim,
                                Birim_Id = urn.satir.BirimID,
                                IstenilenMiktar = liste.Where(y => y.BirimID == urn.satir.BirimID).Sum(y => y.IM),
                                YuklenenMiktar = urn.satir.Miktar,
                                SeriLotlar = new List<clsSeriLotlar>(),
                                SecilenSatir = secilenSatirID,
                                Serilot = item.SeriLot,
                                BaslikID = item.SiparisBaslikID,
                                ID = secilenSatirID
                            });
                            clsHafizaIslemi.Instance.satirKayit(item.Satirlar[0], "");
                            item.YM = item.Satirlar.Sum(x => x.YuklenenMiktar);
                        }
                    }
                }

            }
            else {
                // Shown when the resolved product has ITEMID 0 or less. The Yes or No answer is
                // not used.
                MessageBox.Show("Okutulan barkoda Ait Ürün Bulunamadı?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            EkranTasarimi();
            SatiraFocuslan(secilenSatirID);
            BarkodReferanslari();
        }
        /// <summary>
        /// Rebuilds the same filtered list that EkranTasarimi binds, so index i in that list is the
        /// same as grid row i. If the chosen line has just become complete and is hidden, no row is
        /// selected.
        /// </summary>
        private void SatiraFocuslan(int secilenSatirID) {
            List<clsOkunanUrun> gosterilenler = chkTamamlananEkrandanKalksin.Checked ? liste.Where(x => x.IM != x.YM).ToList() : liste;
            for (int i = 0; i < gosterilenler.Count; i++) {
                if (gosterilenler[i].SiparisSatirID == secilenSatirID) {
                    dataGrid1.CurrentRowIndex = i;
                    dataGrid1.IsSelected(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Binds the lines to the grid. When the checkbox is ticked, lines with IM equal to YM are
        /// left out. Only columns 7 to 12 of the generated table are shown, with the stored widths;
        /// every other column gets width 0. These positions follow the column order that
        /// clsTools.ToDataTable produces from clsOkunanUrun.
        /// </summary>
        private void EkranTasarimi() {
            DataTable dt = clsTools.ToDataTable(chkTamamlananEkrandanKalksin.Checked ? liste.Where(x => x.IM != x.YM).ToList() : liste);
            dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();
            var ts = new DataGridTableStyle();
            // A DataGrid applies a table style only when its MappingName equals the bound table's
            // name, which is why the name is copied from dt.
            ts.MappingName = dt.TableName;
            int j = 0;
            foreach (DataColumn dc in dt.Columns) {
                DataGridTextBoxColumn col = new DataGridTextBoxColumn();
                if (j == 7) {
                    col.Width = tt1;
                    col.HeaderText = "KATEGORI";
                }
                else if (j == 8) {
                    col.Width = tt2;
                    col.HeaderText = "KODU";
                }
                else if (j == 9) {
                    col.Width = tt3;
                    col.HeaderText = "AÇIKLAMASI";
                }
                else if (j == 10) {
                    col.Width = tt4;
                    col.HeaderText = "BİRİM";
                }
                else if (j == 11) {
                    col.Width = tt5;
                    col.HeaderText = "İM";
                }
                else if (j == 12) {
                    col.Width = tt6;
                    col.HeaderText = "YM";
                }
                else {
                    col.Width = 0;
                }
                col.MappingName = dc.ColumnName;
                ts.GridColumnStyles.Add(col);
                j++;
            }
            dataGrid1.TableStyles.Add(ts);
        }
        /// <summary>
        /// Ticking or clearing the checkbox only redraws the grid.
        /// </summary>
        private void Kolon_Ayarla(object sender, EventArgs e) {
            EkranTasarimi();
        }
        /// <summary>
        /// Closing without saving deletes the drafts of every line. In address mode the address
        /// records are deleted, and otherwise the row records. Without this, Load would restore
        /// them the next time.
        /// </summary>
        private void btnKapat_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Yaptığınız Değişiklikler Kaybolacaktır\nOnaylıyor musunuz?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                if (clsTools.User.ambarBilgileri.AdresliTakip) {
                    liste.ForEach(x => {
                        clsHafizaIslemi.Instance.adresKayitSil(x.SiparisSatirID);
                    });
                }
                else {
                    liste.ForEach(x => {
                        clsHafizaIslemi.Instance.satirKayitSil(x.SiparisSatirID);
                    });
                }
                this.Close();
            }
        }
        /// <summary>
        /// Every close path detaches the scanner, including closes after saving and after a fatal
        /// read result.
        /// </summary>
        private void frmAnaForm_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            BarkodKapatici();
        }
        /// <summary>
        /// Resets the line under the grid cursor. The grid row is mapped back through the same
        /// filter EkranTasarimi uses, and an index outside that list does nothing.
        /// </summary>
        private void btnSecilenSatiriSifirla_Click(object sender, EventArgs e) {
            if (liste.Count > 0 && MessageBox.Show("Seçilen Satır Sıfırlanacaktır.\nOnaylıyor musunuz?", "KULLANICI BİLGİSİ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                List<clsOkunanUrun> gosterilenler = chkTamamlananEkrandanKalksin.Checked ? liste.Where(x => x.IM != x.YM).ToList() : liste;
                if (dataGrid1.CurrentCell.RowNumber < 0 || dataGrid1.CurrentCell.RowNumber >= gosterilenler.Count) {
                    return;
                }
                clsOkunanUrun secilenSatir = gosterilenler[dataGrid1.CurrentCell.RowNumber];
                // Address mode deletes each of the line's address drafts by its Gui. Non-address
                // mode deletes the row draft by line id. Either way the line is then cleared in
                // memory and YM is set back to 0.
                if (clsTools.User.ambarBilgileri.AdresliTakip) {
                    foreach (var item in secilenSatir.Adresler) {
                        clsHafizaIslemi.Instance.adresKayitSil(secilenSatir.SiparisSatirID, item.Gui);
                    }
                }
                else {
                    clsHafizaIslemi.Instance.satirKayitSil(secilenSatir.SiparisSatirID);
                }
                secilenSatir.Satirlar.Clear();
                secilenSatir.Adresler.Clear();
                secilenSatir.YM = 0;
                EkranTasarimi();
            }
        }
        private void txtRafEkraniAc_Click(object sender, EventArgs e) {
            // Opens the shelf dialog with an empty barcode.
            RafGetir("");
        }
        /// <summary>
        /// Saves the shipment. The steps are: an empty-list check, the over-shipment check when
        /// _birebir is set, confirmation, document number, negative stock, critical stock, header
        /// insert, row and lot inserts, draft cleanup, the header description update and printing.
        /// Each check that fails returns before the header is written.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e) {
            if (liste == null || liste.Count == 0) {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }
            if (this._birebir == true) {
                if (liste.Count(x => x.IM < x.YM) > 0) {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İŞLEM YAPILAN SİPARİŞTE FAZLA SEVKİYAT YAPAMAZSINIZ.").ShowDialog();
                    return;
                }
            }
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes) {
                // Gets the next document number from sp_FIS_NO_ followed by the company code. It
                // is shown in frmIrsNo, and the header uses irsno.irsNo_ as read after that dialog
                // closes.
                var irsNo = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("sp_FIS_NO_{0}", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.StoredProcedure, new KomutArgumanlari_[] 
                {
                    new KomutArgumanlari_(){
                       Parametre=7,
                       ParametreAdi="@FIS_TIPI"
                   },
                    new KomutArgumanlari_(){
                       Parametre=string.Empty,
                       ParametreAdi="@FIS_NO"
                   }
                })._ToString();
                frmIrsNo irsno = new frmIrsNo();
                irsno.irsNo_ = irsNo;
                irsno.ShowDialog();
                // The dialog's Kayit flag decides whether saving goes on. If it is false, a
                // cancelled message is shown.
                if (irsno.Kayit) {
                    object cari = new object();
                    if (_cari == 0) {
                        cari = DBNull.Value;
                    }
                    else {
                        cari = _cari;
                    }
                    #region Negatif
                    // Negative stock check. Each address, or each row when not in address mode,
                    // has its loaded quantity turned into base units with Carpan2 / Carpan1 and
                    // compared with current stock. For example, 3 loaded × 12 / 1 = 36 against
                    // stock 30 is negative. The first shortfall shows its dialog and stops the
                    // save.
                    if (clsTools.User.NegatifKontrol) {
                        foreach (var item in liste) {
                            if (clsTools.User.ambarBilgileri.AdresliTakip) {
                                foreach (var x in item.Adresler) {
                                    frmNegatifStokGosterimi NegatifStok = new frmNegatifStokGosterimi();
                                    if (NegatifStok.liste == null) {
                                        NegatifStok.liste = new List<clsNegatif>();
                                    }
                                    double DMM = clsStok.Ornekle.urunMiktari(item.ItemID);
                                    double IMM = x.Satirlar.Where(s => s.Item_ID == item.ItemID).Sum(y => y.YuklenenMiktar) * item.Carpan2 / item.Carpan1;
                                    if ((DMM - IMM) < 0) {
                                        NegatifStok.liste.Add(new clsNegatif()
                                        {
                                            Kodu = item.Kodu,
                                            Aciklamasi = item.Aciklamasi,
                                            D_M = DMM,
                                            I_M = x.Miktar
                                        });
                                    }
                                    if (NegatifStok.liste.Count > 0) {
                                        NegatifStok.ShowDialog();
                                        return;
                                    }
                                }
                            }
                            else {
                                foreach (var x in item.Satirlar) {
                                    frmNegatifStokGosterimi NegatifStok = new frmNegatifStokGosterimi();
                                    if (NegatifStok.liste == null) {
                                        NegatifStok.liste = new List<clsNegatif>();
                                    }
                                    double DMM = clsStok.Ornekle.urunMiktari(item.ItemID);
                                    double IMM = x.YuklenenMiktar * item.Carpan2 / item.Carpan1;
                                    if ((DMM - IMM) < 0) {
                                        NegatifStok.liste.Add(new clsNegatif()
                                        {
                                            Kodu = item.Kodu,
                                            Aciklamasi = item.Aciklamasi,
                                            D_M = DMM,
                                            I_M = x.YuklenenMiktar
                                        });
                                    }
                                    if (NegatifStok.liste.Count > 0) {
                                        NegatifStok.ShowDialog();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region Kritik Stok
                    // Critical stock check, made only for lines flagged KritikStok. Converted YM
                    // is summed per item. An item is listed when stock minus that total falls
                    // below its critical level; for example 100 − 30 = 70 < 80 is listed. The save
                    // goes on only if the user answers Yes.
                    var kontrol = liste.Where(x => x.KritikStok == true).Select(x => new { x.Kodu, x.Aciklamasi, x.ItemID, x.YM, x.Carpan1, x.Carpan2 }).ToList();
                    var idIsmi = kontrol.Select(x => x.ItemID).Distinct().ToList();
                    List<clsNegatif> kritikListe = new List<clsNegatif>();
                    foreach (var item in idIsmi) {
                        double mevcut = clsStok.Ornekle.urunMiktari(item);
                        double kritik = clsStok.Ornekle.urunKritikMiktari(item);
                        double toplam = kontrol.Where(x => x.ItemID == item).Sum(x => (x.YM*x.Carpan2)/x.Carpan1);
                        var Kodu = kontrol.Where(x => x.ItemID == item).First().Kodu;
                        var Aciklamasi = kontrol.Where(x => x.ItemID == item).First().Aciklamasi;
                        if ((mevcut - toplam) < kritik) {
                            kritikListe.Add(new clsNegatif()
                            {
                                Kodu = Kodu,
                                Aciklamasi = Aciklamasi,
                                D_M = mevcut,
                                I_M = toplam,
                                K_M = kritik
                            });
                        }
                    }
                    if (kritikListe.Count > 0) {
                        frmNegatifStokGosterimi negatif = new frmNegatifStokGosterimi() { liste = kritikListe, KritikStok = true };
                        if (negatif.ShowDialog() == DialogResult.Yes) {
                        }
                        else {
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İŞLEM İPTAL EDİLMİŞTİR.").ShowDialog();
                            return;
                        };
                    }
                    else {
                        kritikListe = null;
                    }
                    #endregion
                    // Inserts the document header and reads its new id through SCOPE_IDENTITY().
                    // Only the shown values are bound as parameters, and the company code is
                    // formatted into the table name. An id of 0 or less means the insert failed,
                    // and the save stops with an error message.
                    int FisId = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, YUKLEME_DAGITIM, CARI_ID,TERMINAL) VALUES (@FIS_NO, @BELGE_NO, '', GETDATE(), @SAAT, @AMBAR_ID1, 7, '', GETDATE(), @EKLEYEN_ID, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 0, 1, 1, 1, @CARI,@TERMINAL); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=irsno.irsNo_,
                       ParametreAdi="@FIS_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.SaatiSayiya(DateTime.Now.Hour,DateTime.Now.Minute,0),
                       ParametreAdi="@SAAT"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ambarBilgileri.DEPO_ID,
                       ParametreAdi="@AMBAR_ID1"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ID,
                       ParametreAdi="@EKLEYEN_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=cari,
                       ParametreAdi="@CARI"
                   },
                   new KomutArgumanlari_(){
                       Parametre=txtBelgeNo.Text,
                       ParametreAdi="@BELGE_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=1,
                       ParametreAdi="@TERMINAL"
                   }});
                    if (FisId > 0) {
                        // Row numbers start at 1 and go up by one for each inserted row, across
                        // all lines and all addresses.
                        int sira = 1;
                        foreach (var item in liste) {
                            // Address mode writes one document row per address, using the
                            // address's unit and quantity. Its multipliers are read from the unit
                            // table by unit id. If no unit row is found, both stay 0, and if
                            // several are found the last one wins.
                            if (clsTools.User.ambarBilgileri.AdresliTakip) {
                                foreach (var adre in item.Adresler) {
                                    int kt1 = 0;
                                    int kt2 = 0;
                                    foreach (DataRow carpanlar in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, adre.BirimId)).Rows) {
                                        kt1 = carpanlar[0]._ToIntegerR();
                                        kt2 = carpanlar[1]._ToIntegerR();
                                    }
                                    int SatirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,SIPARIS_SATIR_ID, SIPARIS_BASLIK_ID, LINK_KAYIT_GUI) VALUES (@BASLIK_ID, @AMBAR_ID, 7, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @SIPARIS_SATIR_ID  , @SIPARIS_BASLIK_ID, @LINK_KAYIT_GUI); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=FisId,
                       ParametreAdi="@BASLIK_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ambarBilgileri.DEPO_ID,
                       ParametreAdi="@AMBAR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.ItemID,
                       ParametreAdi="@ITEM_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=adre.BirimId,
                       ParametreAdi="@BIRIM_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=adre.Miktar,
                       ParametreAdi="@MIKTAR"
                   },
                   new KomutArgumanlari_(){
                       Parametre=sira,
                       ParametreAdi="@SATIR_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.SeriLot,
                       ParametreAdi="@SERILOT"
                   },
                   new KomutArgumanlari_(){
                       Parametre=kt1,
                       ParametreAdi="@CARPAN1"
                   },
                   new KomutArgumanlari_(){
                       Parametre=kt2,
                       ParametreAdi="@CARPAN2"
                   },new KomutArgumanlari_(){
                       Parametre=item.SiparisSatirID,
                       ParametreAdi="@SIPARIS_SATIR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.SiparisBaslikID,
                       ParametreAdi="@SIPARIS_BASLIK_ID"
                   },
                    new KomutArgumanlari_(){
                        Parametre = item.LinkKayitGui._ToString()
                       ,ParametreAdi="@LINK_KAYIT_GUI"
                   }
                   });
                                    sira++;
                                    #region Lot Burası
                                    // For lot items, only draft rows whose unit matches the line's
                                    // unit contribute lots. Each lot is inserted against the new
                                    // row id, with an expiry date only when
                                    // LotTakibindeTarihKontroluOlacak is set and DBNull otherwise.
                                    // Its quantity is then taken off the reservation, one lot at a
                                    // time.
                                    if (item.SeriLot) {
                                        if (adre.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0) {
                                            foreach (var x in adre.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList()) {
                                                foreach (var lot in x.SeriLotlar) {
                                                    object SKT;
                                                    if (clsTools.User.LotTakibindeTarihKontroluOlacak) {
                                                        SKT = lot.SKT;
                                                    }
                                                    else {
                                                        SKT = DBNull.Value;
                                                    }
                                                    lot.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (7, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=SatirID,
                       ParametreAdi="@SATIR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.ItemID,
                       ParametreAdi="@ITEM_ID"
                   },
                    new KomutArgumanlari_(){
                       Parametre=item.BirimID,
                       ParametreAdi="@BIRIM_ID"
                   },
                    new KomutArgumanlari_(){
                       Parametre=lot.YuklenecekMiktar,
                       ParametreAdi="@MIKTAR"
                   },
                   new KomutArgumanlari_(){
                       Parametre=lot.LotNo,
                       ParametreAdi="@LOT_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=lot.Aciklama,
                       ParametreAdi="@ACIKLAMA"
                   },
                   new KomutArgumanlari_(){
                       Parametre=SKT,
                       ParametreAdi="@SKT"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ID,
                       ParametreAdi="@PERSONEL_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ambarBilgileri.DEPO_ID,
                       ParametreAdi="@AMBAR_ID"
                   }
                   });
                                                    var lotListesi = new List<clsSevkiyatLotlari_>();
                                                    lotListesi.Add(new clsSevkiyatLotlari_()
                                                    {
                                                        BirimID = item.BirimID,
                                                        Carpan1 = kt1._ToDecimalR(),
                                                        Carpan2 = kt2._ToDecimalR(),
                                                        Miktar = lot.YuklenecekMiktar._ToDecimalR(),
                                                        UrunID = item.ItemID,
                                                        LotNo = lot.LotNo
                                                    });
                                                    clsAmbarTransferCikis.Instance.RezervKaydindanMiktarlariDus(lotListesi);
                                                }
                                            }
                                        }
                                    }
                                    // Writes the address movement records. Lot items get one
                                    // record per lot, carrying the lot's GIRIS_ID. Items without
                                    // lots get a single record with the address quantity. The
                                    // short and long address texts are read again for each record
                                    // through AdresGetir.
                                    if (item.SeriLot) {
                                        if (adre.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0) {
                                            foreach (var x in adre.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList()) {
                                                foreach (var serilot in x.SeriLotlar) {
                                                    var adres_ = clsSevkiyatYonetimiVol2.Instance.AdresGetir(adre.AdresID);
                                                    clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2()
                                                    {
                                                        ADRESID = adre.AdresID,
                                                        AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                                        BIRIM_ID = item.BirimID,
                                                        CARPAN_1 = kt1,
                                                        CARPAN_2 = kt2,
                                                        FSATIR_ID = SatirID,
                                                        G_C = true,
                                                        ITEM_ID = item.ItemID,
                                                        KISA_ACIKLAMA = adres_.KisaAdres,
                                                        LOT_NO = serilot.LotNo,
                                                        MIKTAR = serilot.YuklenecekMiktar,
                                                        PERSONEL = clsTools.User.ID,
                                                        TARIH = DateTime.Now,
                                                        TIP = 7,
                                                        UZUN_ACIKLAMA = adres_.UzunAdres,
                                                        LOT_ID = serilot.GIRIS_ID
                                                    });
                                                }
                                            }
                                        }
                                    }
                                    else {
                                        var adres_ = clsSevkiyatYonetimiVol2.Instance.AdresGetir(adre.AdresID);
                                        clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2()
                                        {
                                            ADRESID = adre.AdresID,
                                            AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                            BIRIM_ID = item.BirimID,
                                            CARPAN_1 = kt1,
                                            CARPAN_2 = kt2,
                                            FSATIR_ID = SatirID,
                                            G_C = true,
                                            ITEM_ID = item.ItemID,
                                            KISA_ACIKLAMA = adres_.KisaAdres,
                                            LOT_NO = "",
                                            MIKTAR = adre.Miktar,
                                            PERSONEL = clsTools.User.ID,
                                            TARIH = DateTime.Now,
                                            TIP = 7,
                                            UZUN_ACIKLAMA = adres_.UzunAdres,
                                            LOT_ID = 0
                                        });
                                    }
                                    #endregion
                                }
                            }
                            else {
                                // Non-address mode writes one document row per draft row, using
                                // that row's own item, unit and loaded quantity. Multipliers are
                                // looked up the same way as in address mode.
                                foreach (var satir in item.Satirlar) {
                                    int kt1 = 0;
                                    int kt2 = 0;
                                    foreach (DataRow carpanlar in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, satir.Birim_Id)).Rows) {
                                        kt1 = carpanlar[0]._ToIntegerR();
                                        kt2 = carpanlar[1]._ToIntegerR();
                                    }
                                    int SatirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2,SIPARIS_SATIR_ID, SIPARIS_BASLIK_ID, LINK_KAYIT_GUI) VALUES (@BASLIK_ID, @AMBAR_ID, 7, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, @SIPARIS_SATIR_ID, @SIPARIS_BASLIK_ID, @LINK_KAYIT_GUI); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=FisId,
                       ParametreAdi="@BASLIK_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ambarBilgileri.DEPO_ID,
                       ParametreAdi="@AMBAR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=satir.Item_ID,
                       ParametreAdi="@ITEM_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=satir.Birim_Id,
                       ParametreAdi="@BIRIM_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=satir.YuklenenMiktar,
                       ParametreAdi="@MIKTAR"
                   },
                   new KomutArgumanlari_(){
                       Parametre=sira,
                       ParametreAdi="@SATIR_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=kt1,
                       ParametreAdi="@CARPAN1"
                   },
                   new KomutArgumanlari_(){
                       Parametre=kt2,
                       ParametreAdi="@CARPAN2"
                   },new KomutArgumanlari_(){
                       Parametre=item.SiparisSatirID,
                       ParametreAdi="@SIPARIS_SATIR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.SiparisBaslikID,
                       ParametreAdi="@SIPARIS_BASLIK_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.SeriLot,
                       ParametreAdi="@SERILOT"
                   },
                    new KomutArgumanlari_(){
                        Parametre = item.LinkKayitGui._ToString()
                       ,ParametreAdi="@LINK_KAYIT_GUI"
                   }});
                                    sira++;
                                    #region Lot Burası
                                    // Lots are inserted without keeping their ids. Each lot's
                                    // quantity is then taken off the reservation, as in address
                                    // mode.
                                    if (item.SeriLot) {
                                        foreach (var lot in satir.SeriLotlar) {
                                            object SKT;
                                            if (clsTools.User.LotTakibindeTarihKontroluOlacak) {
                                                SKT = lot.SKT;
                                            }
                                            else {
                                                SKT = DBNull.Value;
                                            }
                                            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (7, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=SatirID,
                       ParametreAdi="@SATIR_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=item.ItemID,
                       ParametreAdi="@ITEM_ID"
                   },
                    new KomutArgumanlari_(){
                       Parametre=item.BirimID,
                       ParametreAdi="@BIRIM_ID"
                   },
                    new KomutArgumanlari_(){
                       Parametre=lot.YuklenecekMiktar,
                       ParametreAdi="@MIKTAR"
                   },
                   new KomutArgumanlari_(){
                       Parametre=lot.LotNo,
                       ParametreAdi="@LOT_NO"
                   },
                   new KomutArgumanlari_(){
                       Parametre=lot.Aciklama,
                       ParametreAdi="@ACIKLAMA"
                   },
                   new KomutArgumanlari_(){
                       Parametre=SKT,
                       ParametreAdi="@SKT"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ID,
                       ParametreAdi="@PERSONEL_ID"
                   },
                   new KomutArgumanlari_(){
                       Parametre=clsTools.User.ambarBilgileri.DEPO_ID,
                       ParametreAdi="@AMBAR_ID"
                   }
                    });
                                            var lotListesi = new List<clsSevkiyatLotlari_>();
                                            lotListesi.Add(new clsSevkiyatLotlari_()
                                            {
                                                BirimID = item.BirimID,
                                                Carpan1 = kt1._ToDecimalR(),
                                                Carpan2 = kt2._ToDecimalR(),
                                                Miktar = lot.YuklenecekMiktar._ToDecimalR(),
                                                UrunID = item.ItemID,
                                                LotNo = lot.LotNo
                                            });
                                            clsAmbarTransferCikis.Instance.RezervKaydindanMiktarlariDus(lotListesi);
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }
                        // Once all inserts are done, the drafts for every line are deleted, so a
                        // saved shipment is not restored when the form opens again.
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
                        if (clsTools.User.ambarBilgileri.AdresliTakip) {
                            liste.ForEach(x => {
                                clsHafizaIslemi.Instance.adresKayitSil(x.SiparisSatirID);
                            });
                        }
                        else {
                            liste.ForEach(x => {
                                clsHafizaIslemi.Instance.satirKayitSil(x.SiparisSatirID);
                            });
                        }

                        // Builds one bound parameter per order id. For example, "12,'15'" gives
                        // @ID0 = 12 and @ID1 = 15, used as IN (@ID0, @ID1). A null GelenId still
                        // gives one parameter with an empty value.
                        List<string> acik = new List<string>();
                        var idAdlari = new List<string>();
                        var idParametreleri = new List<KomutArgumanlari_>();
                        foreach (var gelenIdParcasi in (GelenId ?? string.Empty).Split(',')) {
                            idAdlari.Add("@ID" + idAdlari.Count);
                            idParametreleri.Add(new KomutArgumanlari_() { Parametre = gelenIdParcasi.Trim().Trim('\''), ParametreAdi = idAdlari[idAdlari.Count - 1] });
                        }
                        foreach (DataRow acik_ in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT DISTINCT ACIKLAMASI FROM LANRERO_{0}_SIPARIS_B WHERE ID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(", ", idAdlari.ToArray())), CommandType.Text, idParametreleri.ToArray()).Rows) {

                            acik.Add(acik_[0].ToString());
                        }
                        // The distinct order descriptions are joined with commas and cut to at
                        // most 500 characters before they are written to the header.
                        string acikini = string.Join(",", acik.ToArray());
                        if (acikini.Length > 500) {
                            acikini = acikini.Substring(0, 500);
                        }
                        // Marks the header as saved and sets its description. Only FisId is
                        // formatted into the statement, and the description is bound as a
                        // parameter.
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET KAYDEDILDI = 1, ACIKLAMASI = @ACIKLAMASI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, FisId), CommandType.Text, new KomutArgumanlari_[] { 
                       new KomutArgumanlari_(){
                       Parametre=acikini,
                       ParametreAdi="@ACIKLAMASI"
                   }});
                        // Printing runs once for each order id, not for the new header id. Any
                        // reply other than "OK" is shown as an error, and the form still closes
                        // afterwards.
                        foreach (var siparisID in idParametreleri) {
                            string yazdir = clsYazdir.Ornekle.FisYazdir(siparisID.Parametre._ToIntegerR(), 1, 1);
                            if (yazdir != "OK") new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, yazdir).ShowDialog();
                        }
                        this.Close();
                    }
                    else {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Başlık Kayıt Esnasında Hata").ShowDialog();
                        return;
                    }
                }
                else {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İŞLEMİNİZ İPTAL EDİLMİŞTİR.").ShowDialog();
                    return;
                }
            }
        }
        /// <summary>
        /// Opens product information with the scanner detached. When the grid has rows, the code is
        /// read from column 8 of the current row, which EkranTasarimi labels KODU, and the search
        /// runs automatically.
        /// </summary>
        private void btnUrunBilgisi_Click(object sender, EventArgs e) {
            BarkodKapatici();
            string UrunKodu = string.Empty;
            bool otomatikara = false;
            if (dataGrid1.DataSource != null) {
                if (((dataGrid1.DataSource != null ? this.BindingContext[this.dataGrid1.DataSource].Count : 0)) > 0) {
                    UrunKodu = dataGrid1[dataGrid1.CurrentCell.RowNumber, 8]._ToString();
                    otomatikara = true;
                }
            }
            new EVSAZO._UrunBilgisi.frmUrunBilgisi() { OtomatikAra = otomatikara, UrunKodu = UrunKodu }.ShowDialog();
            BarkodReferanslari();
        }
        private void btnAra_Click(object sender, EventArgs e) {
            // Routes typed input by the same address-tracking setting that decides where scans go.
            if (clsTools.User.ambarBilgileri.AdresliTakip) {
                RafGetir(txtBarkod.Text);
            }
            else {
                UrunGetir(txtBarkod.Text);
            }
        }
        /// <summary>
        /// Column widths in order for KATEGORI, KODU, AÇIKLAMASI, BİRİM, İM and YM. They are set by
        /// KolonDegerleriniGetir and by tsEkraniKaydet_Click, and read by EkranTasarimi.
        /// </summary>
        int tt1;
        int tt2;
        int tt3;
        int tt4;
        int tt5;
        int tt6;
        /// <summary>
        /// Saves the user's current column widths. Each column is matched by header text. Columns
        /// with width -1 are skipped, so their field keeps its earlier value. The six widths are
        /// stored with indexes 1 to 6 under this form's table key.
        /// </summary>
        private void tsEkraniKaydet_Click(object sender, EventArgs e) {
            int i;
            var ts = dataGrid1.TableStyles[0];
            for (i = 0; i < ts.GridColumnStyles.Count; i++) {
                if (ts.GridColumnStyles[i].Width > -1) {
                    if (ts.GridColumnStyles[i].HeaderText == "KATEGORI") {
                        tt1 = ts.GridColumnStyles[i].Width;
                    }
                    else if (ts.GridColumnStyles[i].HeaderText == "KODU") {
                        tt2 = ts.GridColumnStyles[i].Width;
                    }
                    else if (ts.GridColumnStyles[i].HeaderText == "AÇIKLAMASI") {
                        tt3 = ts.GridColumnStyles[i].Width;
                    }
                    else if (ts.GridColumnStyles[i].HeaderText == "BİRİM") {
                        tt4 = ts.GridColumnStyles[i].Width;
                    }
                    else if (ts.GridColumnStyles[i].HeaderText == "İM") {
                        tt5 = ts.GridColumnStyles[i].Width;
                    }
                    else if (ts.GridColumnStyles[i].HeaderText == "YM") {
                        tt6 = ts.GridColumnStyles[i].Width;
                    }
                }
            }
            var liste_ = new List<EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari>();
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 1, Genislik = tt1 });
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 2, Genislik = tt2 });
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 3, Genislik = tt3 });
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 4, Genislik = tt4 });
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 5, Genislik = tt5 });
            liste_.Add(new EVSAZO.EkranKayit.clsEkranKayit.TabloKolonlari() { Index = 6, Genislik = tt6 });
            EVSAZO.EkranKayit.clsEkranKayit.Instance.TabloSabitKayit(EkranKayit.clsEkranKayit.Tablolar._KontrolluIslemler_SEVKIYAT_frmAnaForm, liste_);
        }
        /// <summary>
        /// Loads the saved widths, with index 1 to 6 mapping to tt1 to tt6. If nothing is saved,
        /// KATEGORI gets -1 and the rest get 110, 100, 40, 60 and 60.
        /// </summary>
        private void KolonDegerleriniGetir() {
            var liste_ = EVSAZO.EkranKayit.clsEkranKayit.Instance.TabloSabitKayitGetir(EVSAZO.EkranKayit.clsEkranKayit.Tablolar._KontrolluIslemler_SEVKIYAT_frmAnaForm);
            if (liste_.Count > 0) {
                foreach (var item in liste_) {
                    if (item.Index == 1) {
                        tt1 = item.Genislik;
                    }
                    else if (item.Index == 2) {
                        tt2 = item.Genislik;
                    }
                    else if (item.Index == 3) {
                        tt3 = item.Genislik;
                    }
                    else if (item.Index == 4) {
                        tt4 = item.Genislik;
                    }
                    else if (item.Index == 5) {
                        tt5 = item.Genislik;
                    }
                    else if (item.Index == 6) {
                        tt6 = item.Genislik;
                    }
                }
            }
            else {
                tt1 = -1;
                tt2 = 110;
                tt3 = 100;
                tt4 = 40;
                tt5 = 60;
                tt6 = 60;
            }
        }
        /// <summary>
        /// Refreshes the loaded-items tab when it is selected (index 2). It makes one Gosteri per
        /// distinct product code. Lines that share a code add into the same entry, because the
        /// count starts from the entry's current PaketSayisi.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            if (tabControl1.SelectedIndex == 2) {
                List<Gosteri> lsss = new List<Gosteri>();
                foreach (var item in liste) {
                    if (!lsss.Select(x => x.UrunKodu).ToList().Contains(item.Kodu)) {
                        lsss.Add(new Gosteri() {
                            UrunKodu = item.Kodu,
                            Aciklama = item.Aciklamasi,
                            PaketSayisi = 0
                        });
                    }
                }
                // In address mode the package count is the number of lot entries across all
                // addresses and rows. For example, rows holding 2 and 3 lots give 5. In the other
                // mode the counts stay 0, so the label shows zeros.
                if (clsTools.User.ambarBilgileri.AdresliTakip) {
                    foreach (var item in liste) {
                        foreach (var ww in lsss.Where(x => x.UrunKodu == item.Kodu).ToList()) {
                            int paketSayisi = ww.PaketSayisi;
                            foreach (var y in item.Adresler) {
                                foreach (var z in y.Satirlar) {
                                    paketSayisi += z.SeriLotlar.Count;
                                }
                            }
                            ww.PaketSayisi = paketSayisi;
                        }
                    }
                    lblToplamPaketSayisi.Text = string.Format("Toplam paket sayısı: {0}\r\nYüklenen farklı ürün adedi: {1}", lsss.Sum(x => x.PaketSayisi), lsss.Where(x => x.PaketSayisi != 0).Select(x => x.UrunKodu).Distinct().ToList().Count);
                }
                else {
                    lblToplamPaketSayisi.Text = string.Format("Toplam paket sayısı: {0}\r\nYüklenen farklı ürün adedi: {1}", lsss.Sum(x => x.PaketSayisi), lsss.Where(x => x.PaketSayisi != 0).Select(x => x.UrunKodu).Distinct().ToList().Count);
                }
                // Only products with at least one package are listed, using fixed column widths.
                DataTable dt = clsTools.ToDataTable(lsss.Where(x => x.PaketSayisi != 0).ToList());
                dataGrid2.DataSource = dt;
                dataGrid2.TableStyles.Clear();
                var ts = new DataGridTableStyle();
                ts.MappingName = dt.TableName;
                int j = 0;
                foreach (DataColumn dc in dt.Columns) {
                    DataGridTextBoxColumn col = new DataGridTextBoxColumn();
                    if (j == 0) {
                        col.Width = 100;
                        col.HeaderText = "KODU";
                    }
                    else if (j == 1) {
                        col.Width = 60;
                        col.HeaderText = "PKT";
                    }
                    else if (j == 2) {
                        col.Width = 300;
                        col.HeaderText = "AÇIKLAMASI";
                    }
                    col.MappingName = dc.ColumnName;
                    ts.GridColumnStyles.Add(col);
                    j++;
                }
                dataGrid2.TableStyles.Add(ts);
                lsss = null;
            }
        }
        /// <summary>
        /// Pressing Enter in the barcode box runs the same search as the ARA button.
        /// </summary>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                btnAra_Click(null, null);
            }
        }
        #endregion
    }
}
