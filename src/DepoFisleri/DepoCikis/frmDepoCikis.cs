/*
 * Builds a warehouse stock-out slip on a handheld terminal. Each scanned barcode is looked up, the
 * operator picks an address, lot and quantity through a chain of modal dialogs, and the result is
 * appended to `liste`, which the grid redraws. Scanner wiring depends on clsTools.BarkodOkuyucu.
 * Every successful read handler first tears the reader down with BarkodKapatici, then runs
 * UrunGetir, then re-arms the reader with BarkodReferanslari, so the reader is detached while the
 * dialogs run. Saving inserts one header row, uses its identity for the line rows, and uses each
 * line identity for lot rows and shipment records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Intermec.DataCollection;
using EVSAZO.OrtakClasslar;
using System.Linq;
using HSM.Embedded.Hardware.Sound;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Decoding;
using System.Data;
using EVSAZO._DepoSayim;
using EVSAZO.AdresBilgisi;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.YeniAdresleme;
using Symbol.Barcode;
using clsSatirlar = EVSAZO.KontrolluIslemler.KABUL.clsSatirlar;

namespace EVSAZO.DepoFisleri.DepoCikis
{
    public partial class frmDepoCikis : Form
    {
        #region BARKOD DEGISKENLERI
        /// <summary>
        /// Reader used when the terminal type is Intermec. BarkodReferanslari fills it through an
        /// out parameter, and BarkodKapatici hands it back to clsIntermec.
        /// </summary>
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Created with the form but used only for the Motorola_9200 terminal type. Its
        /// InitReader/TermReader cycle is guarded by isReaderInitiated.
        /// </summary>
        API myScanSampleAPI = new API();
        /// <summary>
        /// For Honeywell_S60, BarkodReferanslari replaces this with a new DecodeComponent on every
        /// call. BarkodKapatici must run first so the previous component is unsubscribed and passed
        /// to barkodKapatici.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can re-invoke itself on the UI thread with the
        /// same delegate that was attached to the reader.
        /// </summary>
        private EventHandler myReadNotifyHandler;
        /// <summary>
        /// True from a successful InitReader until BarkodKapatici terminates the reader. It keeps
        /// InitReader from running twice and TermReader from running on a reader that was never
        /// started.
        /// </summary>
        private bool isReaderInitiated;
        #endregion BARKOD DEGISKENLERI
        /// <summary>
        /// Lines of the slip being built. This form only appends to it, in UrunGetir. EkranTasarimi
        /// turns it into the grid, and menuItem1_Click writes it to the database.
        /// </summary>
        public List<clsOkunanUrun> liste = new List<clsOkunanUrun>();
        /// <summary>
        /// The scanner is armed right after the controls are created, before Load fills the combos,
        /// so a scan can arrive before the slip type and number are set.
        /// </summary>
        public frmDepoCikis()
        {
            InitializeComponent();
            BarkodReferanslari();
        }

        /// <summary>
        /// Decode callback for the Honeywell_S60 path. On success it reads e.Message. A timeout or
        /// any other decode error plays the error sound. The in-progress code is ignored with no
        /// sound or message.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.SUCCESS)
                {
                    // Removing the DecodeEvent subscription before UrunGetir keeps further decodes
                    // from reaching this handler while its dialogs are open. BarkodReferanslari
                    // afterwards builds a fresh component and subscribes again.
                    BarkodKapatici();
                    UrunGetir(e.Message);
                    BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case ResultCodes.E_SCAN_TIMEOUTEXCEEDED:
                            Barkod.Play(SoundTypes.ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;

                        // This result code is ignored: no sound, no message, and the reader stays
                        // as it is.
                        case ResultCodes.E_DLL_PROCESSINGINPROGRESS:
                            break;

                        default:
                            Barkod.Play(SoundTypes.ERROR);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception hata)
            {
                // Any exception raised while handling a decode, including from UrunGetir and its
                // dialogs, is shown here under the "OKUTMA HATASI" caption.
                MessageBox.Show(hata.Message, "OKUTMA HATASI");
            }
        }

        /// <summary>
        /// Read handler for the Intermec path, with the same stop / process / re-arm order as the
        /// decode handler.
        /// </summary>
        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            // The buffer can carry a carriage return. Replacing it with a space and then trimming
            // turns "8690123\r" into "8690123" before the product lookup.
            string val = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(val);
            BarkodReferanslari();
        }

        /// <summary>
        /// Read notification for the Motorola_9200 path. It can be raised off the UI thread, so the
        /// handler marshals itself through Invoke with the stored delegate and returns. The code
        /// below therefore only runs on the UI thread.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            // Takes the pending read result. The branches below pick the next action from Result:
            // process, restart, stay quiet, or report.
            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            if (myReaderData.Result == Symbol.Results.SUCCESS)
            {
                string data = myReaderData.Text;
                // BarkodKapatici terminates the reader and clears isReaderInitiated.
                // BarkodReferanslari then calls InitReader again, starts a read and attaches a new
                // notify handler.
                BarkodKapatici();
                UrunGetir(data);
                BarkodReferanslari();
                myScanSampleAPI.StartRead(false);
                return;
            }

            // After a device failure the read is stopped and a new one started, with no message to
            // the operator.
            if (myReaderData.Result == Symbol.Results.E_SCN_DEVICEFAILURE)
            {
                myScanSampleAPI.StopRead();
                myScanSampleAPI.StartRead(false);
                return;
            }

            // A cancelled read returns without starting a new read.
            if (myReaderData.Result == Symbol.Results.CANCELED)
                return;

            // A read timeout simply queues the next read, so an idle scanner keeps waiting without
            // bothering the operator.
            if (myReaderData.Result == Symbol.Results.E_SCN_READTIMEOUT)
            {
                myScanSampleAPI.StartRead(false);
                return;
            }

            // Any other result is shown with its code. E_SCN_READINCOMPATIBLE also closes the
            // form, and frmDepoCikis_Closing then releases the reader.
            String results = "Read Failed\nResult = " + myReaderData.Result.ToString();
            MessageBox.Show(results, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            if ((myReaderData.Result == Symbol.Results.E_SCN_READINCOMPATIBLE))
            {
                MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                this.Close();
            }
        }

        /// <summary>
        /// Arms the scanner for the terminal type in clsTools.BarkodOkuyucu and subscribes the
        /// matching handler. Terminal types not listed here get no scanner. It is called from the
        /// constructor and after each processed read, always following a BarkodKapatici in the read
        /// handlers.
        /// </summary>
        private void BarkodReferanslari()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    // A new component each time; the old one was already unsubscribed and released
                    // by BarkodKapatici.
                    Barkod = new DecodeComponent();
                    clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                    Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    clsIntermec.Instance.barkodAyarlayici(out bcr);
                    bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // InitReader runs only when no reader is active. Its result becomes the flag,
                    // so a failed init leaves it false and the next call tries again.
                    if (!isReaderInitiated)
                        isReaderInitiated = myScanSampleAPI.InitReader();
                    myScanSampleAPI.StartRead(false);
                    // A new delegate is stored on every call so the Invoke in myReader_ReadNotify
                    // uses the handler that is currently attached.
                    myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;
            }
        }

        /// <summary>
        /// Reverses BarkodReferanslari for the same terminal type. It runs before each processed
        /// read and when the form closes.
        /// </summary>
        private void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    // Removing a newly created delegate works because delegate equality compares
                    // target and method, so it matches the one added in BarkodReferanslari.
                    Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                    clsIntermec.Instance.barkodKapatici(bcr);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // Teardown happens only when a reader is active. The flag is cleared first, so
                    // a second call, for example on closing after a read, does nothing.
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

        /// <summary>
        /// Fills the slip-type and project combos. txtFisNo is filled by
        /// cmbFisTipi_SelectedIndexChanged whenever a type is selected.
        /// </summary>
        private void frmDepoCikis_Load(object sender, EventArgs e)
        {
            FisTipleriDoldur();
            ProjeleriDoldur();
        }

        private void FisTipleriDoldur()
        {
            // The slip types for this form come from clsDepoFisleri. The selected value later
            // becomes the TURU/TIP of every row written on save.
            cmbFisTipi.DataSource = clsDepoFisleri.Instance.FisTipleri(1);
        }

        private void ProjeleriDoldur()
        {
            // The project table is expected to have at least three columns: a numeric value at
            // index 0 and two text columns at 1 and 2.
            DataTable dtProjeBilgisi = clsDepoFisleri.Instance.ProjeKodlari();

            // A placeholder row with value 0 is inserted at position 0 so "SEÇİNİZ" shows first.
            // On save, any value not greater than 0 is written as DBNull to KATEGORI_ID, so
            // leaving the placeholder selected stores no project.
            DataRow newRow = dtProjeBilgisi.NewRow();
            newRow[0] = 0;
            newRow[1] = "SEÇİNİZ";
            newRow[2] = "SEÇİNİZ";

            dtProjeBilgisi.Rows.InsertAt(newRow, 0);

            cmbProje.DataSource = dtProjeBilgisi;
        }

        private void cmbFisTipi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks clsDepoFisleri for a slip number for the newly selected type. Any number typed
            // into txtFisNo is overwritten whenever the type changes.
            txtFisNo.Text = clsDepoFisleri.Instance.FisNo(cmbFisTipi.SelectedValue._ToIntegerR());
        }

        private void pctProjeBilgisi_Click(object sender, EventArgs e)
        {
            // Column 2 of the selected project row is passed to the description dialog. For the
            // placeholder row that is the text "SEÇİNİZ".
            DataRowView dr = cmbProje.SelectedItem as DataRowView;
            new frmProjeAciklamasi(dr[2]._ToString()).ShowDialog();
        }

        /// <summary>
        /// Turns one scanned barcode into at most one new entry in liste. The path depends on two
        /// flags: addressed tracking for the user's warehouse, and lot tracking (SERILOT) for the
        /// product. Each path adds an entry only when its dialog chain ends with a positive
        /// quantity; cancelling leaves liste unchanged. Addressed entries keep their data in
        /// Adresler, with the lines inside each address; unaddressed entries keep it in Satirlar.
        /// menuItem1_Click reads them back in the same way.
        /// </summary>
        public void UrunGetir(string barkod)
        {
            clsBarkodOku barkodOku = clsKabulIslemler.Instance.urunGetir(barkod);
            if (barkodOku == null)
            {
                // An unknown barcode stops here with a dialog, before EkranTasarimi, so the grid
                // is not redrawn.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                return;
            }

            // The same AdresliTakip flag decides, at save time, whether Adresler or Satirlar is
            // written.
            if (clsTools.User.ambarBilgileri.AdresliTakip)
            {
                frmUrununAdresSatirlari frmAdreslenecekUrun = new frmUrununAdresSatirlari();
                frmAdreslenecekUrun.Kayit = barkodOku;
                frmAdreslenecekUrun.ShowDialog();
                // An AdresID of 0 or less means no address was chosen in the dialog, so nothing is
                // added.
                if (frmAdreslenecekUrun.AdresID > 0)
                {
                    // Addressed lot product: lot selection, then the quantity to take out of that
                    // lot.
                    if (barkodOku.SERILOT)
                    {
                        frmAdresSeriLotu frmSeriLot = new frmAdresSeriLotu();
                        frmSeriLot.Kayit = barkodOku;
                        frmSeriLot.AdresID = frmAdreslenecekUrun.AdresID;
                        frmSeriLot.AdresBilgisi = frmAdreslenecekUrun.AdresBilgisi_Uzun;
                        frmSeriLot.ShowDialog();
                        // The lot dialog must report a positive LotMiktar. That amount, the lot
                        // number and the address are then handed to the quantity dialog.
                        if (frmSeriLot.LotMiktar > 0)
                        {
                            frmLotMiktarCikisi frmlM = new frmLotMiktarCikisi();
                            frmlM.Kayit = barkodOku;
                            frmlM.AdresID = frmAdreslenecekUrun.AdresID;
                            frmlM.AdresBilgisi = frmAdreslenecekUrun.AdresBilgisi_Uzun;
                            frmlM.LotMiktar = frmSeriLot.LotMiktar;
                            frmlM.LotNo = frmSeriLot.LotNo;
                            frmlM.ShowDialog();
                            // DusulecekMiktar is the quantity to take out. The same value fills
                            // the lot's Miktar and YuklenecekMiktar, the line's YuklenenMiktar and
                            // the entry's IM. For example, taking 5 from lot L1 puts 5 in all four
                            // fields.
                            if (frmlM.DusulecekMiktar > 0)
                            {
                                List<clsSeriLotlar> _serilot = new List<clsSeriLotlar>();
                                // Builds one lot record for the chosen lot. Gui is a fresh GUID
                                // and ID stays 0. On save this ID becomes the shipment record's
                                // LOT_ID.
                                _serilot.Add(new clsSeriLotlar
                                {
                                    Aciklama = barkodOku.ACIKLAMASI,
                                    Birim = barkodOku.BIRIM,
                                    BirimID = barkodOku.BIRIMID,
                                    Durum = false,
                                    FisNo = "",
                                    GIRIS_ID = 0,
                                    Gui = Guid.NewGuid().ToString(),
                                    LotNo = frmSeriLot.LotNo,
                                    Miktar = frmlM.DusulecekMiktar,
                                    SKT = frmSeriLot.Skt,
                                    Tarih = DateTime.Now,
                                    YuklenecekMiktar = frmlM.DusulecekMiktar,
                                    ID = 0
                                });

                                // One line record holds the single lot. Birim_Id comes from the
                                // product's BIRIMID, which matches the entry's BirimID, so the
                                // save-time filter on Birim_Id selects this line.
                                List<clsSatirlar> _satir = new List<clsSatirlar>();
                                _satir.Add(new clsSatirlar
                                {
                                    Aciklamasi = barkodOku.ACIKLAMASI,
                                    Birim = barkodOku.BIRIM,
                                    Birim_Id = barkodOku.BIRIMID,
                                    IstenilenMiktar = 0,
                                    YuklenenMiktar = frmlM.DusulecekMiktar,
                                    Item_ID = barkodOku.ITEMID,
                                    Kodu = barkodOku.KODU,
                                    SecilenSatir = 0,
                                    BaslikID = 0,
                                    ID = 0,
                                    Serilot = true,
                                    SeriLotlar = _serilot
                                });

                                // One address record holds the single line. AdresID is taken from
                                // the quantity dialog, which was given the address dialog's
                                // AdresID. The short and long address texts go into the shipment
                                // record on save.
                                List<clsAdresler> _adres = new List<clsAdresler>();
                                _adres.Add(new clsAdresler
                                {
                                    AdresID = frmlM.AdresID,
                                    AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                                    BirimId = barkodOku.BIRIMID,
                                    gc = true,
                                    KisaAdres = frmAdreslenecekUrun.AdresBilgisi_Kisa,
                                    UzunAdres = frmAdreslenecekUrun.AdresBilgisi_Uzun,
                                    UrunID = barkodOku.ITEMID,
                                    Satirlar = _satir
                                });

                                // For addressed entries Satirlar is left empty and the lines live
                                // under Adresler. KritikStokMu is queried for the product on every
                                // scan.
                                liste.Add(new clsOkunanUrun
                                {
                                    Aciklamasi = barkodOku.ACIKLAMASI,
                                    Birim = barkodOku.BIRIM,
                                    BirimID = barkodOku.BIRIMID,
                                    Carpan1 = barkodOku.CARPAN1,
                                    Carpan2 = barkodOku.CARPAN2,
                                    ItemID = barkodOku.ITEMID,
                                    Kategori = barkodOku.KATEGORI,
                                    Kodu = barkodOku.KODU,
                                    SeriLot = barkodOku.SERILOT,
                                    SipNo = "",
                                    SiparisBaslikID = 0,
                                    SiparisSatirID = 0,
                                    KritikStok = clsKabulIslemler.Instance.KritikStokMu(barkodOku.ITEMID),
                                    IM = frmlM.DusulecekMiktar,
                                    AciklamaEk = "",
                                    Adresler = _adres,
                                    Satirlar = new List<clsSatirlar>()
                                });
                            }
                        }
                    }
                    else
                    {
                        // Addressed product without lots: frmOkutulanUrun is opened in exit mode
                        // (Cikis) for the chosen address with an empty lot list. The quantity is
                        // read back from the same satir object the dialog received.
                        frmOkutulanUrun frmOU = new frmOkutulanUrun();
                        frmOU.Cikis = true;
                        frmOU.AdresID = frmAdreslenecekUrun.AdresID;
                        frmOU.satir = new _DepoSayim.clsSatirlar
                        {
                            Aciklamasi = barkodOku.ACIKLAMASI,
                            BirimID = barkodOku.BIRIMID,
                            Birim = barkodOku.BIRIM,
                            Carpan1 = barkodOku.CARPAN1,
                            Carpan2 = barkodOku.CARPAN2,
                            ID = barkodOku.ITEMID,
                            Kategori = barkodOku.KATEGORI,
                            Kodu = barkodOku.KODU,
                            SeriLot = barkodOku.SERILOT,
                            SeriLotSatirlari = new List<LotSayim>(),
                            AnaBirim = ""
                        };
                        frmOU.OkutulanBarkod = barkod;
                        frmOU.IstenenMiktar = 0;
                        frmOU.ShowDialog();
                        // Only a positive quantity entered in the dialog produces an entry. The
                        // line record gets no lots and Serilot is false.
                        if (frmOU.satir.Miktar > 0)
                        {
                            List<clsSatirlar> _satir = new List<clsSatirlar>();
                            _satir.Add(new clsSatirlar
                            {
                                Aciklamasi = barkodOku.ACIKLAMASI,
                                Birim = barkodOku.BIRIM,
                                Birim_Id = barkodOku.BIRIMID,
                                IstenilenMiktar = 0,
                                YuklenenMiktar = frmOU.satir.Miktar,
                                Item_ID = barkodOku.ITEMID,
                                Kodu = barkodOku.KODU,
                                SecilenSatir = 0,
                                BaslikID = 0,
                                ID = 0,
                                Serilot = false,
                                SeriLotlar = new List<clsSeriLotlar>()
                            });

                            // The address record uses the address dialog's own AdresID and texts,
                            // with the single non-lot line inside it.
                            List<clsAdresler> _adres = new List<clsAdresler>();
                            _adres.Add(new clsAdresler
                            {
                                AdresID = frmAdreslenecekUrun.AdresID,
                                AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                                BirimId = barkodOku.BIRIMID,
                                gc = true,
                                KisaAdres = frmAdreslenecekUrun.AdresBilgisi_Kisa,
                                UzunAdres = frmAdreslenecekUrun.AdresBilgisi_Uzun,
                                UrunID = barkodOku.ITEMID,
                                Satirlar = _satir
                            });

                            liste.Add(new clsOkunanUrun
                            {
                                Aciklamasi = barkodOku.ACIKLAMASI,
                                Birim = barkodOku.BIRIM,
                                BirimID = barkodOku.BIRIMID,
                                Carpan1 = barkodOku.CARPAN1,
                                Carpan2 = barkodOku.CARPAN2,
                                ItemID = barkodOku.ITEMID,
                                Kategori = barkodOku.KATEGORI,
                                Kodu = barkodOku.KODU,
                                SeriLot = barkodOku.SERILOT,
                                SipNo = "",
                                SiparisBaslikID = 0,
                                SiparisSatirID = 0,
                                KritikStok = clsKabulIslemler.Instance.KritikStokMu(barkodOku.ITEMID),
                                IM = frmOU.satir.Miktar,
                                AciklamaEk = "",
                                Adresler = _adres,
                                Satirlar = new List<clsSatirlar>()
                            });
                        }

                    }
                }
            }
            else if (barkodOku.SERILOT)
            {
                // Unaddressed lot product: the same lot and quantity dialogs as the addressed
                // path, but with AdresID 0 and an empty address text.
                frmAdresSeriLotu frmSeriLot = new frmAdresSeriLotu();
                frmSeriLot.Kayit = barkodOku;
                frmSeriLot.AdresID = 0;
                frmSeriLot.AdresBilgisi = "";
                frmSeriLot.ShowDialog();
                if (frmSeriLot.LotMiktar > 0)
                {
                    frmLotMiktarCikisi frmlM = new frmLotMiktarCikisi();
                    frmlM.Kayit = barkodOku;
                    frmlM.AdresID = 0;
                    frmlM.AdresBilgisi = "";
                    frmlM.LotMiktar = frmSeriLot.LotMiktar;
                    frmlM.LotNo = frmSeriLot.LotNo;
                    frmlM.ShowDialog();
                    if (frmlM.DusulecekMiktar > 0)
                    {
                        List<clsSeriLotlar> _serilot = new List<clsSeriLotlar>();
                        _serilot.Add(new clsSeriLotlar
                        {
                            Aciklama = barkodOku.ACIKLAMASI,
                            Birim = barkodOku.BIRIM,
                            BirimID = barkodOku.BIRIMID,
                            Durum = false,
                            FisNo = "",
                            GIRIS_ID = 0,
                            Gui = Guid.NewGuid().ToString(),
                            LotNo = frmSeriLot.LotNo,
                            Miktar = frmlM.DusulecekMiktar,
                            SKT = frmSeriLot.Skt,
                            Tarih = DateTime.Now,
                            YuklenecekMiktar = frmlM.DusulecekMiktar,
                            ID = 0
                        });

                        // With no address level, the single line holding the lot goes straight
                        // into the entry's Satirlar and Adresler stays empty. On save this entry
                        // is walked through Satirlar.
                        List<clsSatirlar> _satir = new List<clsSatirlar>();
                        _satir.Add(new clsSatirlar
                        {
                            Aciklamasi = barkodOku.ACIKLAMASI,
                            Birim = barkodOku.BIRIM,
                            Birim_Id = barkodOku.BIRIMID,
                            IstenilenMiktar = 0,
                            YuklenenMiktar = frmlM.DusulecekMiktar,
                            Item_ID = barkodOku.ITEMID,
                            Kodu = barkodOku.KODU,
                            SecilenSatir = 0,
                            BaslikID = 0,
                            ID = 0,
                            Serilot = true,
                            SeriLotlar = _serilot
                        });

                        liste.Add(new clsOkunanUrun
                        {
                            Aciklamasi = barkodOku.ACIKLAMASI,
                            Birim = barkodOku.BIRIM,
                            BirimID = barkodOku.BIRIMID,
                            Carpan1 = barkodOku.CARPAN1,
                            Carpan2 = barkodOku.CARPAN2,
                            ItemID = barkodOku.ITEMID,
                            Kategori = barkodOku.KATEGORI,
                            Kodu = barkodOku.KODU,
                            SeriLot = barkodOku.SERILOT,
                            SipNo = "",
                            SiparisBaslikID = 0,
                            SiparisSatirID = 0,
                            KritikStok = clsKabulIslemler.Instance.KritikStokMu(barkodOku.ITEMID),
                            IM = frmlM.DusulecekMiktar,
                            AciklamaEk = "",
                            Adresler = new List<clsAdresler>(),
                            Satirlar = _satir
                        });
                    }
                }
            }
            else
            {
                // Unaddressed product without lots: the same quantity dialog as above with AdresID
                // 0. A positive Miktar adds an entry whose only line sits in Satirlar.
                frmOkutulanUrun frmOU = new frmOkutulanUrun();
                frmOU.Cikis = true;
                frmOU.AdresID = 0;
                frmOU.satir = new _DepoSayim.clsSatirlar
                {
                    Aciklamasi = barkodOku.ACIKLAMASI,
                    BirimID = barkodOku.BIRIMID,
                    Birim = barkodOku.BIRIM,
                    Carpan1 = barkodOku.CARPAN1,
                    Carpan2 = barkodOku.CARPAN2,
                    ID = barkodOku.ITEMID,
                    Kategori = barkodOku.KATEGORI,
                    Kodu = barkodOku.KODU,
                    SeriLot = barkodOku.SERILOT,
                    SeriLotSatirlari = new List<LotSayim>(),
                    AnaBirim = ""
                };
                frmOU.OkutulanBarkod = barkod;
                frmOU.IstenenMiktar = 0;
                frmOU.ShowDialog();
                if (frmOU.satir.Miktar > 0)
                {
                    List<clsSatirlar> _satir = new List<clsSatirlar>();
                    _satir.Add(new clsSatirlar
                    {
                        Aciklamasi = barkodOku.ACIKLAMASI,
                        Birim = barkodOku.BIRIM,
                        Birim_Id = barkodOku.BIRIMID,
                        IstenilenMiktar = 0,
                        YuklenenMiktar = frmOU.satir.Miktar,
                        Item_ID = barkodOku.ITEMID,
                        Kodu = barkodOku.KODU,
                        SecilenSatir = 0,
                        BaslikID = 0,
                        ID = 0,
                        Serilot = false,
                        SeriLotlar = new List<clsSeriLotlar>()
                    });

                    liste.Add(new clsOkunanUrun
                    {
                        Aciklamasi = barkodOku.ACIKLAMASI,
                        Birim = barkodOku.BIRIM,
                        BirimID = barkodOku.BIRIMID,
                        Carpan1 = barkodOku.CARPAN1,
                        Carpan2 = barkodOku.CARPAN2,
                        ItemID = barkodOku.ITEMID,
                        Kategori = barkodOku.KATEGORI,
                        Kodu = barkodOku.KODU,
                        SeriLot = barkodOku.SERILOT,
                        SipNo = "",
                        SiparisBaslikID = 0,
                        SiparisSatirID = 0,
                        KritikStok = clsKabulIslemler.Instance.KritikStokMu(barkodOku.ITEMID),
                        IM = frmOU.satir.Miktar,
                        AciklamaEk = "",
                        Adresler = new List<clsAdresler>(),
                        Satirlar = _satir
                    });
                }
            }
            // The grid is redrawn after every scan that found a product, even if the operator
            // cancelled and nothing was added.
            EkranTasarimi();
        }

        /// <summary>
        /// Rebuilds the grid from scratch. liste is converted to a new DataTable, bound to the
        /// grid, and given a fresh column style set. Columns are chosen by position: 7 is category
        /// (shown only when chkKategori is checked), 8 is code, 9 is description (shown only when
        /// chkAciklamasi is checked), 10 is unit and 11 is quantity. Every other column gets width
        /// 0. The positions follow the column order ToDataTable produces, so changing
        /// clsOkunanUrun's properties can shift them.
        /// </summary>
        private void EkranTasarimi()
        {
            DataTable dtHamShip = clsTools.ToDataTable(liste);
            dataGrid1.DataSource = dtHamShip;

            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            // A DataGrid table style applies only when its MappingName equals the bound table's
            // name, so it is taken from the generated table.
            ts.MappingName = dtHamShip.TableName;
            int _index = 0;
            foreach (DataColumn c in dtHamShip.Columns)
            {
                DataGridTextBoxColumn DtGridTxtClmn = new DataGridTextBoxColumn();
                // Setting Width to 0 hides a column while keeping its style in the collection, so
                // the running _index still lines up with the table's column positions.
                if (_index == 7)
                {
                    if (chkKategori.Checked)
                    {
                        DtGridTxtClmn.Width = 70;
                        DtGridTxtClmn.HeaderText = "KATEGORİ";
                    }
                    else
                        DtGridTxtClmn.Width = 0;
                }
                else
                    if (_index == 8)
                {
                    DtGridTxtClmn.Width = 70;
                    DtGridTxtClmn.HeaderText = "KODU";
                }
                else if (_index == 9)
                {
                    if (chkAciklamasi.Checked)
                    {
                        DtGridTxtClmn.Width = 70;
                        DtGridTxtClmn.HeaderText = "AÇIKLAMASI";
                    }
                    else
                        DtGridTxtClmn.Width = 0;
                }
                else if (_index == 10)
                {
                    DtGridTxtClmn.Width = 70;
                    DtGridTxtClmn.HeaderText = "BİRİM";
                }
                else if (_index == 11)
                {
                    DtGridTxtClmn.Width = 70;
                    DtGridTxtClmn.HeaderText = "MİKTAR";
                }
                else
                    DtGridTxtClmn.Width = 0;

                // Each style is mapped to its column by name, so there is one style per table
                // column in the same order.
                DtGridTxtClmn.MappingName = c.ColumnName;
                ts.GridColumnStyles.Add(DtGridTxtClmn);
                _index++;
            }
            dataGrid1.TableStyles.Add(ts);
        }

        /// <summary>
        /// Toggling the checkbox just rebuilds the grid, and EkranTasarimi reads the checkbox state
        /// again.
        /// </summary>
        private void chkKategori_CheckStateChanged(object sender, EventArgs e)
        {
            EkranTasarimi();
        }

        /// <summary>
        /// Releases the scanner on any close: the cancel menu, a successful save, or the
        /// incompatible-reader path.
        /// </summary>
        private void frmDepoCikis_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Saves the slip. It inserts one header row, then one line row per address (addressed
        /// tracking) or per line (unaddressed). Lot rows are added for lot products, and shipment
        /// records for addressed tracking. The form closes only after a header has been inserted.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            // An empty slip is refused before the confirmation prompt.
            if (liste == null || liste.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }

            // Nothing is written unless the operator answers Yes.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes)
            {
                // The table name is built from the firm code and the selected slip type is placed
                // as the TUR literal. User input travels as parameters. SELECT SCOPE_IDENTITY
                // returns the new header's ID. SAAT is the current hour and minute converted by
                // SaatiSayiya. KATEGORI_ID is the project value or DBNull when the placeholder is
                // selected.
                int FsBslk = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, YUKLEME_DAGITIM,TERMINAL,TERMINAL_GONDERILDI,GONDEREN_PERSONEL_ID,GONDERI_ZAMANI,TERMINAL_ALINDI, TALEP_MI, KATEGORI_ID) VALUES (@FIS_NO, @BELGE_NO, @ACIKLAMASI,@TARIH,@SAAT,@AMBAR_ID1,{1}, '', GETDATE(), @EKLEYEN_ID, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 0, 1, 1, 1,@TERMINAL,1,@GONDEREN_PERSONEL_ID,GETDATE(),0,1,@KATEGORI_ID); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, cmbFisTipi.SelectedValue._ToIntegerR()), CommandType.Text, 60,
                    new KomutArgumanlari_() { ParametreAdi = "@FIS_NO", Parametre = txtFisNo.Text },
                    new KomutArgumanlari_() { ParametreAdi = "@SAAT", Parametre = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0) },
                    new KomutArgumanlari_() { ParametreAdi = "@AMBAR_ID1", Parametre = clsTools.User.ambarBilgileri.DEPO_ID },
                    new KomutArgumanlari_() { ParametreAdi = "@EKLEYEN_ID", Parametre = clsTools.User.ID },
                    new KomutArgumanlari_() { ParametreAdi = "@CARI", Parametre = 0 },
                    new KomutArgumanlari_() { ParametreAdi = "@BELGE_NO", Parametre = txtBelgeNo.Text },
                    new KomutArgumanlari_() { ParametreAdi = "@TERMINAL", Parametre = 1 },
                    new KomutArgumanlari_() { ParametreAdi = "@GONDEREN_PERSONEL_ID", Parametre = clsTools.User.ID },
                    new KomutArgumanlari_() { ParametreAdi = "@ACIKLAMASI", Parametre = txtAciklama.Text },
                    new KomutArgumanlari_() { ParametreAdi = "@TARIH", Parametre = dateTimePicker1.Value.Date },
                    new KomutArgumanlari_() { ParametreAdi = "@KATEGORI_ID", Parametre = cmbProje.SelectedValue._ToIntegerR() > 0 ? cmbProje.SelectedValue : DBNull.Value });

                // A non-positive ID means the header was not inserted. The form then shows the
                // error below and stays open with liste intact.
                if (FsBslk > 0)
                {
                    // The line number starts at 1 and is incremented per FSATIR insert across the
                    // whole slip. For example, two addressed entries with one address each get
                    // SATIR_NO 1 and 2.
                    int Fs = 1;
                    foreach (var item in liste)
                    {
                        // Mirrors the branch in UrunGetir. Under addressed tracking the address
                        // records are walked; otherwise the entry's own line records are.
                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                        {
                            foreach (var FkAdres in item.Adresler)
                            {
                                // Inserts one slip line per address, with the address's unit and
                                // quantity and the entry's lot flag and multipliers. The returned
                                // identity, satirEkle, links the lot rows and shipment records
                                // below to this line.
                                int satirEkle = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, cmbFisTipi.SelectedValue._ToIntegerR()), CommandType.Text, 60,
                                    new KomutArgumanlari_() { ParametreAdi = "@BASLIK_ID", Parametre = FsBslk },
                                    new KomutArgumanlari_() { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID },
                                    new KomutArgumanlari_() { ParametreAdi = "@ITEM_ID", Parametre = item.ItemID },
                                    new KomutArgumanlari_() { ParametreAdi = "@BIRIM_ID", Parametre = FkAdres.BirimId },
                                    new KomutArgumanlari_() { ParametreAdi = "@MIKTAR", Parametre = FkAdres.Miktar },
                                    new KomutArgumanlari_() { ParametreAdi = "@SATIR_NO", Parametre = Fs++ },
                                    new KomutArgumanlari_() { ParametreAdi = "@SERILOT", Parametre = item.SeriLot },
                                    new KomutArgumanlari_() { ParametreAdi = "@CARPAN1", Parametre = item.Carpan1 },
                                    new KomutArgumanlari_() { ParametreAdi = "@CARPAN2", Parametre = item.Carpan2 });

                                if (item.SeriLot)
                                {
                                    // Only lines whose unit matches the entry's unit are used.
                                    // UrunGetir sets both from the product's BIRIMID, so its own
                                    // line passes this filter.
                                    if (FkAdres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (var fib in FkAdres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (var fgb in fib.SeriLotlar)
                                            {
                                                // One lot row per lot, linked to the line through
                                                // SATIR_ID. It carries the lot quantity, number,
                                                // description and expiry. FIS_KILIT and G_C are
                                                // written as literals.
                                                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                                                    new KomutArgumanlari_() { ParametreAdi = "@TURU", Parametre = cmbFisTipi.SelectedValue._ToIntegerR() },
                                                    new KomutArgumanlari_() { ParametreAdi = "@SATIR_ID", Parametre = satirEkle },
                                                    new KomutArgumanlari_() { ParametreAdi = "@ITEM_ID", Parametre = item.ItemID },
                                                    new KomutArgumanlari_() { ParametreAdi = "@BIRIM_ID", Parametre = item.BirimID },
                                                    new KomutArgumanlari_() { ParametreAdi = "@MIKTAR", Parametre = fgb.YuklenecekMiktar },
                                                    new KomutArgumanlari_() { ParametreAdi = "@LOT_NO", Parametre = fgb.LotNo },
                                                    new KomutArgumanlari_() { ParametreAdi = "@ACIKLAMA", Parametre = fgb.Aciklama },
                                                    new KomutArgumanlari_() { ParametreAdi = "@SKT", Parametre = fgb.SKT },
                                                    new KomutArgumanlari_() { ParametreAdi = "@PERSONEL_ID", Parametre = clsTools.User.ID },
                                                    new KomutArgumanlari_() { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID });
                                            }
                                        }
                                    }
                                }

                                // Shipment records for addressed tracking. A lot product gets one
                                // record per lot with the lot's quantity, number and ID. A non-lot
                                // product gets a single record with the address quantity, an empty
                                // lot number and LOT_ID 0. Both are linked to the line through
                                // FSATIR_ID and typed with the slip type.
                                if (item.SeriLot)
                                {
                                    if (FkAdres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (var fib in FkAdres.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (var fgb in fib.SeriLotlar)
                                            {
                                                clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
                                                {
                                                    ADRESID = FkAdres.AdresID,
                                                    KISA_ACIKLAMA = FkAdres.KisaAdres,
                                                    UZUN_ACIKLAMA = FkAdres.UzunAdres,
                                                    MIKTAR = fgb.YuklenecekMiktar,
                                                    ITEM_ID = FkAdres.UrunID,
                                                    BIRIM_ID = FkAdres.BirimId,
                                                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                                    G_C = true,
                                                    CARPAN_1 = item.Carpan1,
                                                    CARPAN_2 = item.Carpan2,
                                                    PERSONEL = clsTools.User.ID,
                                                    LOT_NO = fgb.LotNo,
                                                    LOT_ID = fgb.ID,
                                                    FSATIR_ID = satirEkle,
                                                    TARIH = DateTime.Now,
                                                    TIP = cmbFisTipi.SelectedValue._ToIntegerR()
                                                });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
                                    {
                                        ADRESID = FkAdres.AdresID,
                                        KISA_ACIKLAMA = FkAdres.KisaAdres,
                                        UZUN_ACIKLAMA = FkAdres.UzunAdres,
                                        MIKTAR = FkAdres.Miktar,
                                        ITEM_ID = FkAdres.UrunID,
                                        BIRIM_ID = FkAdres.BirimId,
                                        AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                        G_C = true,
                                        CARPAN_1 = item.Carpan1,
                                        CARPAN_2 = item.Carpan2,
                                        PERSONEL = clsTools.User.ID,
                                        LOT_NO = "",
                                        LOT_ID = 0,
                                        FSATIR_ID = satirEkle,
                                        TARIH = DateTime.Now,
                                        TIP = cmbFisTipi.SelectedValue._ToIntegerR()
                                    });
                                }
                            }
                        }
                        else
                        {
                            // Unaddressed tracking: one slip line per line record, using the
                            // line's own item, unit and YuklenenMiktar. No shipment records are
                            // written on this path.
                            foreach (var FkAdres in item.Satirlar)
                            {
                                int satirEkle = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu, cmbFisTipi.SelectedValue._ToIntegerR()), CommandType.Text, 60,
                                    new KomutArgumanlari_() { ParametreAdi = "@BASLIK_ID", Parametre = FsBslk },
                                    new KomutArgumanlari_() { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID },
                                    new KomutArgumanlari_() { ParametreAdi = "@ITEM_ID", Parametre = FkAdres.Item_ID },
                                    new KomutArgumanlari_() { ParametreAdi = "@BIRIM_ID", Parametre = FkAdres.Birim_Id },
                                    new KomutArgumanlari_() { ParametreAdi = "@MIKTAR", Parametre = FkAdres.YuklenenMiktar },
                                    new KomutArgumanlari_() { ParametreAdi = "@SATIR_NO", Parametre = Fs++ },
                                    new KomutArgumanlari_() { ParametreAdi = "@CARPAN1", Parametre = item.Carpan1 },
                                    new KomutArgumanlari_() { ParametreAdi = "@CARPAN2", Parametre = item.Carpan2 },
                                    new KomutArgumanlari_() { ParametreAdi = "@SERILOT", Parametre = item.SeriLot });

                                // Lot rows for this line come straight from its lot records, with
                                // no unit filter on this path.
                                if (item.SeriLot)
                                {
                                    foreach (var SAS in FkAdres.SeriLotlar)
                                    {
                                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 1)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                                               new KomutArgumanlari_() { ParametreAdi = "@TURU", Parametre = cmbFisTipi.SelectedValue._ToIntegerR() },
                                               new KomutArgumanlari_() { ParametreAdi = "@SATIR_ID", Parametre = satirEkle },
                                               new KomutArgumanlari_() { ParametreAdi = "@ITEM_ID", Parametre = item.ItemID },
                                               new KomutArgumanlari_() { ParametreAdi = "@BIRIM_ID", Parametre = item.BirimID },
                                               new KomutArgumanlari_() { ParametreAdi = "@MIKTAR", Parametre = SAS.YuklenecekMiktar },
                                               new KomutArgumanlari_() { ParametreAdi = "@LOT_NO", Parametre = SAS.LotNo },
                                               new KomutArgumanlari_() { ParametreAdi = "@ACIKLAMA", Parametre = SAS.Aciklama },
                                               new KomutArgumanlari_() { ParametreAdi = "@SKT", Parametre = SAS.SKT },
                                               new KomutArgumanlari_() { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID },
                                               new KomutArgumanlari_() { ParametreAdi = "@PERSONEL_ID", Parametre = clsTools.User.ID });
                                    }                                    
                                }

                            }
                        }

                    }

                    // After the last row the operator is told the slip was saved and the form
                    // closes, which triggers the scanner release in Closing.
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
                    this.Close();
                    return;
                }
                // Reached only when the header insert returned no positive ID; no line rows were
                // written.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Başlık Kayıt Esnasında Hata").ShowDialog();
            }
        }

        /// <summary>
        /// Discards the slip after confirmation. liste is not saved, and closing releases the
        /// scanner.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, "İşleminiz Kaydedilmeyecektir.\nDevam Etmek İstiyor Musunuz?").ShowDialog() == DialogResult.Yes)
                this.Close();
        }

    }
}
