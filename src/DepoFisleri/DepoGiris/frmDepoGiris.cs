/*
 * Builds a warehouse entry slip on a handheld terminal. The user fills in the slip type, number,
 * date, project, document number and description, then scans products. Each scan goes either to
 * the shelf-address screen or to a per-product quantity or lot dialog, chosen by the warehouse's
 * AdresliTakip flag. Accepted items collect in the shared liste and are shown in a grid by
 * EkranTasarimi. Each scan handler calls BarkodKapatici before processing and BarkodReferanslari
 * afterward, so the reader is detached while dialogs are open. Saving writes a header row and uses
 * its identity for line rows, lot rows and, in address mode, per-address movement records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using Intermec.DataCollection;
using Symbol;
using Symbol.Barcode;
using System.Linq;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.OrtakSayfalar;
using EVSAZO.OrtakClasslar;
using EVSAZO.AdresBilgisi;
using EVSAZO._DepoSayim;
using EVSAZO.YeniAdresleme;
using clsSatirlar = EVSAZO.KontrolluIslemler.KABUL.clsSatirlar;

namespace EVSAZO.DepoFisleri.DepoGiris
{
    public class frmDepoGiris : Form
    {
        /// <summary>
        /// Controls are created first, then the scanner for the current terminal type is attached,
        /// so a scan can reach the handlers as soon as the form exists.
        /// </summary>
        public frmDepoGiris()
        {
            InitializeComponent();
            BarkodReferanslari();
        }

        #region SİMALATÖR

        /// <summary>
        /// Created for every instance of the form, but only the Motorola_9200 branches of
        /// BarkodReferanslari and BarkodKapatici use it.
        /// </summary>
        API myScanSampleAPI = new API();

        #endregion

        #region DEĞİŞKENLER

        /// <summary>
        /// UrunGetir keeps at most one entry per BirimID because it adds only when no match exists.
        /// RafGetir replaces the whole list with the one returned by the address screen.
        /// EkranTasarimi and the save handler both read it.
        /// </summary>
        public List<clsOkunanUrun> liste = new List<clsOkunanUrun>();

        #endregion

        #region DECODER

        /// <summary>
        /// Honeywell decode callback. On success the reader is detached, the code is routed by
        /// AdresliTakip, and a fresh decoder is attached. Any exception thrown inside, including
        /// one from the routed dialogs, is caught and shown under the title OKUTMA HATASI.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.Success)
                {
                    // Detaching first means that barcodes scanned while the dialogs below are open
                    // do not raise this event again.
                    BarkodKapatici();
                    if (clsTools.User.ambarBilgileri.AdresliTakip)
                        RafGetir(e.Message);
                    else
                        UrunGetir(e.Message);
                    // The Honeywell branch builds a new DecodeComponent on every call, so Barkod
                    // points to a different instance after each successful scan.
                    BarkodReferanslari();
                }
                else if (e.DecodeException != null)
                {
                    // This branch runs only when the decode failed with a DecodeException; other
                    // failures fall through to the final else.
                    switch (e.DecodeException.ResultCode)
                    {
                        case ResultCodes.ScanTimeoutExceeded:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.failure);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        // Unreadable codes are ignored with no sound and no message, so the user
                        // can simply scan again.
                        case ResultCodes.ScanDecodeError:
                            break;
                        default:
                            Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.failure);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
            }
            catch (Exception ex)
            {
                // This catch also covers faults raised from RafGetir or UrunGetir, not only
                // decoder errors.
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        #endregion

        /// <summary>
        /// Intermec read callback. It follows the same detach, route and reattach sequence as the
        /// Honeywell handler, but has no try/catch of its own.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            BarkodKapatici();
            // Carriage returns become spaces and are then trimmed off the ends. For example,
            // "12345\r" becomes "12345 " and then "12345".
            string barkodNo = bre.strDataBuffer.Replace('\r', ' ').Trim();
            if (clsTools.User.ambarBilgileri.AdresliTakip)
                RafGetir(barkodNo);
            else
                UrunGetir(barkodNo);
            BarkodReferanslari();
        }

        #region SİMULATOR
        
        /// <summary>
        /// Stored so the Invoke below can re-dispatch the same delegate on the UI thread.
        /// BarkodKapatici detaches it through DetachReadNotify.
        /// </summary>
        private EventHandler myReadNotifyHandler;
		/// <summary>
		/// Makes InitReader run only when the reader is not already up and TermReader run only when
		/// it is. BarkodKapatici clears it, so the next BarkodReferanslari initialises the reader
		/// again.
		/// </summary>
		private Boolean isReaderInitiated;
        /// <summary>
        /// Motorola read notification. It may arrive on a non-UI thread, and each branch decides
        /// whether another read is queued.
        /// </summary>
        void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // Handle marshalling of threads
            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread and returns at once, so the reader data
                // is fetched only once, on the thread that can show dialogs.
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }

            // Declare our variables
            ReaderData myReaderData;

            // Pulls the single pending result that triggered this notification.
            myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            switch (myReaderData.Result)
            {
                case (Results)((int)Results.FAILURE | 0x400): // Read cancel
                    // The read was cancelled:
                    // it could be a duplicate or it could be a user cancel
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false); // keep reading
                    break;

                // A normal read: the barcode text is routed the same way as on the other terminal
                // types.
                case Results.SUCCESS:
                    // We got a barcode normally
                    String myBarcodeText;
                    myBarcodeText = myReaderData.Text;
                    // On this terminal BarkodKapatici terminates the reader completely, so
                    // BarkodReferanslari must initialise it again before the next read.
                    BarkodKapatici();
                    if (clsTools.User.ambarBilgileri.AdresliTakip)
                        RafGetir(myBarcodeText);
                    else
                        UrunGetir(myBarcodeText);
                    BarkodReferanslari();
                    // Queues the next read so scanning continues without any user action.
                    myScanSampleAPI.StartRead(false);
                    break;
                // A timeout is not shown to the user; reading simply restarts.
                case (Results)(Results.E_SCN_READTIMEOUT):
                    myScanSampleAPI.StartRead(false);
                    break;

                // Any other result is shown with its name. No new read is queued here, so scanning
                // stops until the form is reopened.
                default:
                    // Got an error
                    String strError = "Read Failed"
                     + "\nResult = " + myReaderData.Result.ToString();
                    MessageBox.Show(strError, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    // Only this result closes the form. Closing raises the Closing event, which
                    // runs BarkodKapatici and releases the reader.
                    if (myReaderData.Result == ((Results)(Results.E_SCN_READINCOMPATIBLE)))
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        Close();
                    }
                    break;

                    // But don't start another read here because it will
                    // just flood us with failures.
            }

        }
        
        #endregion
        /// <summary>
        /// Barkod Decoder vs Değerlerin Belirlenmesi
        /// </summary>
        void BarkodReferanslari()
        {
            // The terminal type is read from clsTools.BarkodOkuyucu on every call. The same value
            // must be in effect when BarkodKapatici runs, or the wrong reader would be detached.
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell:
                    {
                        // A new decoder is created on each call and configured by the shared
                        // Honeywell helper before the handler is attached.
                        Barkod = new DecodeComponent();
                        EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                        Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                        break;
                    }
                case clsTools.TerminalTipleri.Intermec:
                    {
                        // The Intermec helper supplies the reader through the out parameter, which
                        // replaces the previous bcr reference.
                        EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodAyarlayici(out bcr);
                        bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
                        break;
                    }
                case clsTools.TerminalTipleri.Motorola_9200:
                    {
                        // If InitReader returns false the flag stays false, so the next call tries
                        // again. StartRead and AttachReadNotify still run below even in that case.
                        if (!isReaderInitiated)
                            isReaderInitiated = myScanSampleAPI.InitReader();
                        myScanSampleAPI.StartRead(false);
                        // A new handler delegate is created each time and stored in
                        // myReadNotifyHandler for the Invoke in myReader_ReadNotify.
                        myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                        myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                        break;
                    }
                // For any other terminal type no reader is attached, so scanning has no effect on
                // this form and only the shelf button can add items.
                default: break;
            }
        }
        /// Barkod Decoder Kapatıcı
        void BarkodKapatici()
        {
            // Mirrors BarkodReferanslari branch by branch, so each setup has a matching teardown.
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell:
                    {
                        // Removing a newly created delegate works because delegate equality
                        // compares the target and the method, not the instance.
                        Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                        EVSAZO.OrtakClasslar.clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                        break;
                    }
                case clsTools.TerminalTipleri.Intermec:
                    {
                        bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                        EVSAZO.OrtakClasslar.clsIntermec.Instance.barkodKapatici(bcr);
                        break;
                    }
                case clsTools.TerminalTipleri.Motorola_9200:
                    {
                        // Guarded by the flag, so a second call does nothing. One example is the
                        // Closing event after a failed re-initialisation.
                        if (isReaderInitiated)
                        {
                            // The flag is cleared before the detach and terminate calls, so
                            // BarkodReferanslari will initialise the reader again on its next
                            // call.
                            isReaderInitiated = false;
                            myScanSampleAPI.DetachReadNotify();
                            myScanSampleAPI.DetachStatusNotify();
                            myScanSampleAPI.TermReader();
                        }
                        break;
                    }
                // Other terminal types have nothing to release.
                default: break;
            }
        }

        /// <summary>
        /// The shelf-screen button is shown only for warehouses with address tracking, matching the
        /// way scans are routed in the handlers.
        /// </summary>
        private void frmDepoGiris_Load(object sender, EventArgs e)
        {
            FisTipleriDoldur();
            ProjeleriDoldur();
            btnRafEkraniAc.Visible = clsTools.User.ambarBilgileri.AdresliTakip;
        }

        private void FisTipleriDoldur()
        {
            // With DisplayMember Aciklama and ValueMember FisTipi set in the designer,
            // SelectedValue is the slip type passed to FisNo and written as TUR at save.
            cmbFisTipi.DataSource = clsDepoFisleri.Instance.FisTipleri(0);
        }

        private void cmbFisTipi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new slip number is generated whenever the type changes, which overwrites anything
            // typed into txtFisNo.
            txtFisNo.Text = clsDepoFisleri.Instance.FisNo(clsExtension._ToIntegerR(cmbFisTipi.SelectedValue));
        }

        /// <summary>
        /// The project list gets a placeholder row at index 0 whose ID is 0. At save, a value of 0
        /// or less is sent as DBNull for KATEGORI_ID.
        /// </summary>
        private void ProjeleriDoldur()
        {
            DataTable dt = clsDepoFisleri.Instance.ProjeKodlari();
            DataRow dr = dt.NewRow();
            // Columns are set by position, so the first three columns of the project query must
            // accept an id followed by two texts.
            dr[0] = 0;
            dr[1] = "SEÇİNİZ";
            dr[2] = "SEÇİNİZ";
            dt.Rows.InsertAt(dr, 0);
            cmbProje.DataSource = dt;
        }

        private void pctProjeBilgisi_Click(object sender, EventArgs e)
        {
            DataRowView drv = cmbProje.SelectedItem as DataRowView;
            // Column 2 of the selected row is passed as the description text. For the placeholder
            // row this is "SEÇİNİZ".
            new frmProjeAciklamasi(drv[2]._ToString()).ShowDialog();
        }
        private void btnRafEkraniAc_Click(object sender, EventArgs e)
        {
            // An empty barcode opens the address screen without a prefilled code.
            RafGetir("");
        }

        /// <summary>
        /// Hands the current list to frmAdresBilgisi. Only when Onaylanmadi is false after the
        /// dialog is the returned list adopted and the grid redrawn.
        /// </summary>
        void RafGetir(string barkod)
        {
            frmAdresBilgisi frmAdresBilgisi = new frmAdresBilgisi(barkod);
            frmAdresBilgisi.gelenListe = liste;
            frmAdresBilgisi.ShowDialog();
            if (!frmAdresBilgisi.Onaylanmadi)
            {
                liste = frmAdresBilgisi.gelenListe;
                EkranTasarimi();
            }
        }

        /// <summary>
        /// Looks up the scanned barcode through clsKabulIslemler. Lot-tracked products go to
        /// frmSeriLotSecimi; other products go to frmOkutulanUrun for a quantity. In both paths the
        /// product's line is replaced, not added to, so scanning a unit again resets its quantity.
        /// </summary>
        public void UrunGetir(string barkod)
        {
            var result = clsKabulIslemler.Instance.urunGetir(barkod);
            // A null result ends the scan with an error message and the grid is left as it was.
            if (result == null)//Ürün o depoda tanımlı değil.
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ").ShowDialog();
                return;
            }
            if (result.SERILOT)//Eğer Ürün Seri Lot Takibi Yapılıyor İse
            {
                frmSeriLotSecimi frmSeriLotSecimi = new frmSeriLotSecimi();
                // Gathers lots already chosen for this unit so the dialog opens with them.
                // Filtering is by BirimID at each level: entry, then line, then lot.
                foreach (var item in liste.Where(x => x.BirimID == result.BIRIMID).ToList())
                { 
                    foreach (var item2 in item.Satirlar.Where(x=>x.Birim_Id == item.BirimID).ToList())
                    {
                        foreach (var y in item2.SeriLotlar.Where(x=>x.BirimID == item2.Birim_Id))
                        {
                            // The list is created only when a matching lot exists. For a unit
                            // scanned for the first time, the dialog receives a null liste.
                            if (frmSeriLotSecimi.liste == null)
                                frmSeriLotSecimi.liste = new List<clsSeriLot>();
                            frmSeriLotSecimi.liste.Add(new clsSeriLot
                            { Aciklama = y.Aciklama,
                              Birim = y.Birim,
                              BirimID = y.BirimID,
                              Durum = y.Durum,
                              LotNo = y.LotNo,
                              Miktar = y.Miktar,
                              YuklenecekMiktar = y.YuklenecekMiktar,
                              SKT = y.SKT,
                              Gui = y.Gui
                            });
                        }
                    }
                }
                frmSeriLotSecimi.Birim = result.BIRIM;
                frmSeriLotSecimi.BirimID = result.BIRIMID;
                frmSeriLotSecimi.ShowDialog();
                // A null list after the dialog leaves liste unchanged. Otherwise the dialog's list
                // becomes the unit's complete lot set.
                if (frmSeriLotSecimi.liste != null)
                {
                    // A new entry is created only if none exists for this BirimID. This is what
                    // keeps one entry per unit.
                    if (liste.Where(X => X.BirimID == result.BIRIMID).ToList().Count == 0)
                    {
                        liste.Add(new clsOkunanUrun
                        {
                            AciklamaEk = "",
                            BirimID = result.BIRIMID,
                            Aciklamasi = result.ACIKLAMASI,
                            Adresler = new List<clsAdresler>(),
                            Birim = result.BIRIM,
                            Carpan1 = result.CARPAN1,
                            Carpan2 = result.CARPAN2,
                            IM = 0,
                            ItemID = result.ITEMID,
                            Kategori = result.KATEGORI,
                            Kodu = result.KODU,
                            KritikStok = false,
                            Satirlar = new List<clsSatirlar>(),
                            SeriLot = result.SERILOT,
                            SiparisBaslikID = 0,
                            SiparisSatirID = 0,
                            SipNo = ""
                        });
                    }
                    // Clearing and then adding leaves exactly one line per unit. The later code
                    // depends on that when it indexes Satirlar[0].
                    liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar.Clear();
                    liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar.Add(new clsSatirlar
                    {
                        Aciklamasi = result.ACIKLAMASI,
                        BaslikID = 0,
                        Birim = result.BIRIM,
                        Birim_Id = result.BIRIMID,
                        Item_ID = result.ITEMID,
                        ID = 0,
                        IstenilenMiktar = 0,
                        Kodu = result.KODU,
                        Serilot = true,
                        YuklenenMiktar = 0,
                        SecilenSatir = 0,
                        SeriLotlar = new List<clsSeriLotlar>()
                    });
                    foreach (var z in frmSeriLotSecimi.liste)
                    {
                        // YuklenecekMiktar is filled from the lot's Miktar, so the amount saved to
                        // the lot rows equals the amount picked in the dialog.
                        liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar[0].SeriLotlar.Add(new clsSeriLotlar
                        {
                            Aciklama = z.Aciklama,
                            Birim = z.Birim,
                            BirimID = z.BirimID,
                            FisNo = z.FisNo,
                            Gui = z.Gui,
                            ID = z.ID,
                            Miktar = z.Miktar,
                            LotNo = z.LotNo,
                            SKT = z.SKT,
                            YuklenecekMiktar = z.Miktar
                        });
                    }
                    // liste2 and liste3 refer to the same line object, so the chained assignment
                    // below sets both fields on that one line.
                    var liste2 = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar[0];
                    var liste3 = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar[0];

                    var liste4 = liste.Where(X => X.BirimID == result.BIRIMID).ToList();

                    // For example, with lots of Miktar 4 and 6, both IstenilenMiktar and
                    // YuklenenMiktar become 10.
                    liste2.IstenilenMiktar = liste3.YuklenenMiktar = liste4.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar[0].SeriLotlar.Sum(x => x.Miktar);
                    var list3 = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0];
                    // YM sums every line of the entry. After the reset above there is only one
                    // line, so YM equals that line's total, 10 in the example.
                    list3.YM = list3.Satirlar.Sum(x => x.YuklenenMiktar);

                    // IM is copied from YM, so the requested and loaded totals are equal for
                    // scanned entries.
                    list3.IM = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].YM;
                }
            }
            else
            {
                // Non-lot products get a fresh counting row with no previous quantity, so the
                // amount entered in frmOkutulanUrun replaces whatever was recorded before.
                frmOkutulanUrun frmOkutulanUrun = new frmOkutulanUrun();
                frmOkutulanUrun.IstenenMiktar = 0;
                frmOkutulanUrun.satir = new _DepoSayim.clsSatirlar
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
                    SeriLotSatirlari = new List<_DepoSayim.LotSayim>(),
                    AnaBirim = ""
                };
                frmOkutulanUrun.OkutulanBarkod = barkod;
                frmOkutulanUrun.ShowDialog();
                // A quantity of 0 leaves liste untouched, though the grid is still redrawn below.
                if (frmOkutulanUrun.satir.Miktar != 0)
                {
                    if (liste.Where(X => X.BirimID == result.BIRIMID).ToList().Count == 0)
                    {
                        liste.Add(new clsOkunanUrun
                        {
                            AciklamaEk = "",
                            BirimID = result.BIRIMID,
                            Aciklamasi = result.ACIKLAMASI,
                            Adresler = new List<clsAdresler>(),
                            Birim = result.BIRIM,
                            Carpan1 = result.CARPAN1,
                            Carpan2 = result.CARPAN2,
                            IM = 0,
                            ItemID = result.ITEMID,
                            Kategori = result.KATEGORI,
                            Kodu = result.KODU,
                            KritikStok = false,
                            Satirlar = new List<clsSatirlar>(),
                            SeriLot = result.SERILOT,
                            SiparisBaslikID = 0,
                            SiparisSatirID = 0,
                            SipNo = ""
                        });
                    }
                    liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar.Clear();
                    // The entered quantity is written as both the requested and the loaded amount,
                    // and the save handler later uses YuklenenMiktar as MIKTAR.
                    liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].Satirlar.Add(new clsSatirlar
                    {
                        Aciklamasi = result.ACIKLAMASI,
                        BaslikID = 0,
                        Birim = result.BIRIM,
                        Birim_Id = result.BIRIMID,
                        Item_ID = result.ITEMID,
                        ID = 0,
                        IstenilenMiktar = frmOkutulanUrun.satir.Miktar,
                        Kodu = result.KODU,
                        Serilot = false,
                        YuklenenMiktar = frmOkutulanUrun.satir.Miktar,
                        SecilenSatir = 0,
                        SeriLotlar = new List<clsSeriLotlar>()
                    });
                    // Same totals rule as the lot path. For example, entering 7 gives YM = 7 and
                    // IM = 7.
                    var list3 = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0];
                    list3.YM = list3.Satirlar.Sum(x => x.YuklenenMiktar);
                    list3.IM = liste.Where(X => X.BirimID == result.BIRIMID).ToList()[0].YM;

                }
            }
            // Reached on every path except an unknown product, which returns early.
            EkranTasarimi();
        }


        /// <summary>
        /// Both the KATEGORİ and AÇIKLAMASI checkboxes are wired to this handler, so toggling
        /// either one rebuilds the grid styles.
        /// </summary>
        private void chkKategori_CheckStateChanged(object sender, EventArgs e)
        {
            EkranTasarimi();
        }

        /// <summary>
        /// Rebuilds the grid from liste each time. Columns are styled by their position in the
        /// table that ToDataTable produces, so reordering clsOkunanUrun's properties would shift
        /// which data appears under each header.
        /// </summary>
        void EkranTasarimi()
        {
            DataTable dt = clsTools.ToDataTable(liste);
            dataGrid1.DataSource = dt;

            // Old styles are removed first so that only one style maps to the table name.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts;
            ts = new DataGridTableStyle();
            // The DataGrid applies a table style only when MappingName matches the bound table's
            // name.
            ts.MappingName = dt.TableName;
            int say = 0;
            foreach (DataColumn item in dt.Columns)
            {
                DataGridTextBoxColumn clms = new DataGridTextBoxColumn();
                // Positions 7 to 11 carry category, code, description, unit and quantity. All
                // other columns fall to the default case and get width 0.
                switch (say)
                {
                    case 7:
                        {
                            if (chkKategori.Checked)
                            {
                                clms.Width = 70;
                                clms.HeaderText = "KATEGORİ";
                            }
                            else
                            {
                                // A width of 0 hides the column but keeps it mapped, so checking
                                // the box again only needs this rebuild.
                                clms.Width = 0;
                            }
                            break;
                        }
                    case 8:
                        {
                            clms.Width = 70;
                            clms.HeaderText = "KODU";
                            break;
                        }
                    case 9:
                        {
                            if (chkAciklamasi.Checked)
                            {
                                clms.Width = 70;
                                clms.HeaderText = "AÇIKLAMASI";
                            }
                            else
                            {
                                clms.Width = 0;
                            }
                            break;
                        }
                    case 10:
                        {
                            clms.Width = 70;
                            clms.HeaderText = "BİRİM";
                            break;
                        }
                    case 11:
                        {
                            clms.Width = 70;
                            clms.HeaderText = "MİKTAR";
                            break;
                        }
                    default:
                        {
                            
                            clms.Width = 0;
                            break;
                        }
                }
                // Each style is tied to its column by name, so the position check above and the
                // mapping must describe the same column.
                clms.MappingName = item.ColumnName;
                ts.GridColumnStyles.Add(clms);
                say++;
            }
            dataGrid1.TableStyles.Add(ts);
        }

        /// <summary>
        /// Releases the scanner for the current terminal type whenever the form closes, including
        /// after a successful save.
        /// </summary>
        private void frmDepoGiris_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        /// <summary>
        /// Runs from the menu item labelled KAPAT in the designer. It closes only after the user
        /// answers Yes to the unsaved-work warning.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            DialogResult m = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, "İşleminiz Kaydedilmeyecektir.\nDevam Etmek İstiyor Musunuz?").ShowDialog();
            if (m == DialogResult.Yes)
                Close();
        }

        /// <summary>
        /// Runs from the menu item labelled KAYDET. It writes the header first and needs its
        /// identity for every row after it, so nothing further is written if the header fails.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            // An empty slip is refused before any database work is done.
            if (liste == null || liste.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }
            DialogResult dr = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog();
            if (dr == DialogResult.Yes)
            {
                // The table name is built from the firm code, and the slip type is concatenated
                // into the SQL as an integer literal. The other values are passed as parameters,
                // with @SAAT used for both SAAT and EKLEYEN_SAATI. SCOPE_IDENTITY returns the new
                // header id.
                int sonuc = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Concat("INSERT INTO LANRERO_", clsTools.User.firmaBilgileri.FirmaKodu, "_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, YUKLEME_DAGITIM,TERMINAL,TERMINAL_GONDERILDI,GONDEREN_PERSONEL_ID,GONDERI_ZAMANI,TERMINAL_ALINDI, TALEP_MI, KATEGORI_ID) VALUES (@FIS_NO, @BELGE_NO, @ACIKLAMASI,@TARIH,@SAAT,@AMBAR_ID1,", clsExtension._ToIntegerR(cmbFisTipi.SelectedValue), ", '', GETDATE(), @EKLEYEN_ID, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 0, 1, 1, 1,@TERMINAL,1,@GONDEREN_PERSONEL_ID,GETDATE(),0,1,@KATEGORI_ID); SELECT SCOPE_IDENTITY()"),
                    System.Data.CommandType.Text, 60, new KomutArgumanlari_ { Parametre = txtFisNo.Text, ParametreAdi = "@FIS_NO" },
                   new KomutArgumanlari_ { Parametre = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0), ParametreAdi = "@SAAT" },
                   new KomutArgumanlari_ { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID1" },
                   new KomutArgumanlari_ { Parametre = clsTools.User.ID, ParametreAdi = "@EKLEYEN_ID" },
                   new KomutArgumanlari_ { Parametre = 0, ParametreAdi = "@CARI" },
                   new KomutArgumanlari_ { Parametre = txtBelgeNo.Text, ParametreAdi = "@BELGE_NO" },
                   new KomutArgumanlari_ { Parametre = 1, ParametreAdi = "@TERMINAL" },
                   new KomutArgumanlari_ { Parametre = clsTools.User.ID, ParametreAdi = "@GONDEREN_PERSONEL_ID" },
                   new KomutArgumanlari_ { Parametre = txtAciklama.Text, ParametreAdi = "@ACIKLAMASI" },
                   new KomutArgumanlari_ { Parametre = dateTimePicker1.Value.Date, ParametreAdi = "@TARIH" },
                   new KomutArgumanlari_ { Parametre = cmbProje.SelectedValue._ToIntegerR() > 0 ? cmbProje.SelectedValue : DBNull.Value, ParametreAdi = "@KATEGORI_ID" });
                // Any value above 0 is treated as the header id. Otherwise an error is shown and
                // the method returns without closing the form.
                if (sonuc > 0)
                {
                    // Line numbers run across the whole slip and rise with every FSATIR insert.
                    // For example, two items with 2 and 1 addresses get numbers 1, 2 and 3.
                    int satir_no = 1;
                    foreach (var item in liste)
                    {
                        // In address mode one line is written per address of the item, using that
                        // address's BirimId and Miktar. Otherwise one line is written per entry in
                        // Satirlar, using YuklenenMiktar.
                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                        {
                            foreach (var item2 in item.Adresler)
                            {
                                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                    string.Concat("INSERT INTO LANRERO_", clsTools.User.firmaBilgileri.FirmaKodu, "_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2) VALUES (@BASLIK_ID, @AMBAR_ID, ", clsExtension._ToIntegerR(cmbFisTipi.SelectedValue), ", @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2); SELECT SCOPE_IDENTITY()"),
                                    System.Data.CommandType.Text, 60,
                                   new KomutArgumanlari_ { Parametre = sonuc, ParametreAdi = "@BASLIK_ID" },
                                   new KomutArgumanlari_ { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                                   new KomutArgumanlari_ { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" },
                                   new KomutArgumanlari_ { Parametre = item2.BirimId, ParametreAdi = "@BIRIM_ID" },
                                   new KomutArgumanlari_ { Parametre = item2.Miktar, ParametreAdi = "@MIKTAR" },
                                   new KomutArgumanlari_ { Parametre = satir_no++, ParametreAdi = "@SATIR_NO" },
                                   new KomutArgumanlari_ { Parametre = item.SeriLot, ParametreAdi = "@SERILOT" },
                                   new KomutArgumanlari_ { Parametre = item.Carpan1, ParametreAdi = "@CARPAN1" },
                                   new KomutArgumanlari_ { Parametre = item.Carpan2, ParametreAdi = "@CARPAN2" });
                                // For lot-tracked items, lot rows are tied to this address's line
                                // through satirID. Their quantities come from YuklenecekMiktar.
                                if (item.SeriLot)
                                {
                                    if (item2.Satirlar.Where(x=>x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (var y in item2.Satirlar.Where(x=>x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (var item3 in y.SeriLotlar)
                                            {
                                                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect,
                                                    string.Concat("INSERT INTO LANRERO_", clsTools.User.firmaBilgileri.FirmaKodu, "_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0)"), System.Data.CommandType.Text,
                                                    new KomutArgumanlari_ { Parametre = clsExtension._ToIntegerR(cmbFisTipi.SelectedValue), ParametreAdi = "@TURU" },
                                                   new KomutArgumanlari_ { Parametre = satirID, ParametreAdi = "@SATIR_ID" },
                                                   new KomutArgumanlari_ { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" },
                                                   new KomutArgumanlari_ { Parametre = item.BirimID, ParametreAdi = "@BIRIM_ID" },
                                                   new KomutArgumanlari_ { Parametre = item3.YuklenecekMiktar, ParametreAdi = "@MIKTAR" },
                                                   new KomutArgumanlari_ { Parametre = item3.LotNo, ParametreAdi = "@LOT_NO" },
                                                   new KomutArgumanlari_ { Parametre = item3.Aciklama, ParametreAdi = "@ACIKLAMA" },
                                                   new KomutArgumanlari_ { Parametre = item3.SKT, ParametreAdi = "@SKT" },
                                                   new KomutArgumanlari_ { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" },
                                                   new KomutArgumanlari_ { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" });
                                            }
                                        }
                                    }
                                }
                                // A second pass over the same lots records one movement per lot
                                // for this address. Each record carries the lot's ID and number
                                // and the FSATIR id.
                                if (item.SeriLot)
                                {
                                    if (item2.Satirlar.Where(x=>x.Birim_Id == item.BirimID).ToList().Count > 0)
                                    {
                                        foreach (var item3 in item2.Satirlar.Where(x => x.Birim_Id == item.BirimID).ToList())
                                        {
                                            foreach (var item4 in item3.SeriLotlar)
                                            {
                                                clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
                                                {
                                                    ADRESID = item2.AdresID,
                                                    KISA_ACIKLAMA = item2.KisaAdres,
                                                    UZUN_ACIKLAMA = item2.UzunAdres,
                                                    MIKTAR = item4.YuklenecekMiktar,
                                                    ITEM_ID = item2.UrunID,
                                                    BIRIM_ID = item2.BirimId,
                                                    AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                                    G_C = false,
                                                    CARPAN_1 = item.Carpan1,
                                                    CARPAN_2 = item.Carpan2,
                                                    PERSONEL = clsTools.User.ID,
                                                    LOT_NO = item4.LotNo,
                                                    LOT_ID = item4.ID,
                                                    FSATIR_ID = satirID,
                                                    TARIH = DateTime.Now,
                                                    TIP = clsExtension._ToIntegerR(cmbFisTipi.SelectedValue)
                                                });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-lot items get a single movement for the address's full
                                    // quantity, with an empty lot number and lot id 0.
                                    clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
                                    {
                                        ADRESID = item2.AdresID,
                                        KISA_ACIKLAMA = item2.KisaAdres,
                                        UZUN_ACIKLAMA = item2.UzunAdres,
                                        MIKTAR = item2.Miktar,
                                        ITEM_ID = item2.UrunID,
                                        BIRIM_ID = item2.BirimId,
                                        AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                                        G_C = false,
                                        CARPAN_1 = item.Carpan1,
                                        CARPAN_2 = item.Carpan2,
                                        PERSONEL = clsTools.User.ID,
                                        LOT_NO = "",
                                        LOT_ID = 0,
                                        FSATIR_ID = satirID,
                                        TARIH = DateTime.Now,
                                        TIP = clsExtension._ToIntegerR(cmbFisTipi.SelectedValue)
                                    });
                                }
                            }
                        }
                        else
                        {
                            // Outside address mode, each line of the entry becomes its own FSATIR
                            // row.
                            foreach (var item2 in item.Satirlar)
                            {
                                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                                    string.Concat("INSERT INTO LANRERO_", clsTools.User.firmaBilgileri.FirmaKodu, "_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2) VALUES (@BASLIK_ID, @AMBAR_ID, ", clsExtension._ToIntegerR(cmbFisTipi.SelectedValue), ", @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERILOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2); SELECT SCOPE_IDENTITY()"),
                                    System.Data.CommandType.Text, 60,
                                   new KomutArgumanlari_ { Parametre = sonuc, ParametreAdi = "@BASLIK_ID" },
                                   new KomutArgumanlari_ { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                                   new KomutArgumanlari_ { Parametre = item2.Item_ID, ParametreAdi = "@ITEM_ID" },
                                   new KomutArgumanlari_ { Parametre = item2.Birim_Id, ParametreAdi = "@BIRIM_ID" },
                                   new KomutArgumanlari_ { Parametre = item2.YuklenenMiktar, ParametreAdi = "@MIKTAR" },
                                   new KomutArgumanlari_ { Parametre = satir_no++, ParametreAdi = "@SATIR_NO" },
                                   new KomutArgumanlari_ { Parametre = item.Carpan1, ParametreAdi = "@CARPAN1" },
                                   new KomutArgumanlari_ { Parametre = item.Carpan2, ParametreAdi = "@CARPAN2" },
                                   new KomutArgumanlari_ { Parametre = item.SeriLot, ParametreAdi = "@SERILOT" });

                                // Each lot of the line is written against the line id just
                                // returned. ITEM_ID and BIRIM_ID come from the parent entry.
                                if (item.SeriLot)
                                {
                                    foreach (var item3 in item2.SeriLotlar)
                                    {
                                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect,
                                            string.Concat("INSERT INTO LANRERO_", clsTools.User.firmaBilgileri.FirmaKodu, "_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0)"), System.Data.CommandType.Text,
                                            new KomutArgumanlari_ { Parametre = clsExtension._ToIntegerR(cmbFisTipi.SelectedValue), ParametreAdi = "@TURU" },
                                           new KomutArgumanlari_ { Parametre = satirID, ParametreAdi = "@SATIR_ID" },
                                           new KomutArgumanlari_ { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" },
                                           new KomutArgumanlari_ { Parametre = item.BirimID, ParametreAdi = "@BIRIM_ID" },
                                           new KomutArgumanlari_ { Parametre = item3.YuklenecekMiktar, ParametreAdi = "@MIKTAR" },
                                           new KomutArgumanlari_ { Parametre = item3.LotNo, ParametreAdi = "@LOT_NO" },
                                           new KomutArgumanlari_ { Parametre = item3.Aciklama, ParametreAdi = "@ACIKLAMA" },
                                           new KomutArgumanlari_ { Parametre = item3.SKT, ParametreAdi = "@SKT" },
                                           new KomutArgumanlari_ { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                                           new KomutArgumanlari_ { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" });
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Başlık Kayıt Esnasında Hata").ShowDialog();
                    return;
                }
                // After the success message the form closes, and its Closing handler releases the
                // scanner.
                new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
                Close();
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.PictureBox pctProjeBilgisi;
        private System.Windows.Forms.ComboBox cmbProje;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAciklama;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBelgeNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFisNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.ComboBox cmbFisTipi;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnRafEkraniAc;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkAciklamasi;
        private System.Windows.Forms.CheckBox chkKategori;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        /// <summary>
        /// Assigned by BarkodReferanslari through the Intermec helper, not by InitializeComponent,
        /// so it stays null on other terminal types.
        /// </summary>
        private Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Assigned only in the Honeywell branch of BarkodReferanslari, so it stays null on other
        /// terminal types.
        /// </summary>
        private HSM.Embedded.Decoding.DecodeComponent Barkod;

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its own
        /// resources.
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
        /// Designer layout. The menu item labelled KAYDET calls the save handler and the one
        /// labelled KAPAT calls the close prompt. Both checkboxes start checked, so the category
        /// and description columns are visible at first. ControlBox is off, so the menu is the way
        /// to leave the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDepoGiris));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmbFisTipi = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pctProjeBilgisi = new System.Windows.Forms.PictureBox();
            this.cmbProje = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAciklama = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBelgeNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFisNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.btnRafEkraniAc = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAciklamasi = new System.Windows.Forms.CheckBox();
            this.chkKategori = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            this.menuItem1.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            this.menuItem2.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 268);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
            this.tabPage1.Controls.Add(this.cmbFisTipi);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.pctProjeBilgisi);
            this.tabPage1.Controls.Add(this.cmbProje);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtAciklama);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtBelgeNo);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtFisNo);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.dateTimePicker2);
            this.tabPage1.Controls.Add(this.dateTimePicker1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "FİŞ BİLGİLERİ";
            // 
            // cmbFisTipi
            // 
            this.cmbFisTipi.DisplayMember = "Aciklama";
            this.cmbFisTipi.Items.Add("DEPO GİRİŞ FİŞİ");
            this.cmbFisTipi.Items.Add("DEVİR FİŞİ");
            this.cmbFisTipi.Items.Add("ÜRETİM FİŞİ");
            this.cmbFisTipi.Location = new System.Drawing.Point(77, 3);
            this.cmbFisTipi.Name = "cmbFisTipi";
            this.cmbFisTipi.Size = new System.Drawing.Size(155, 22);
            this.cmbFisTipi.TabIndex = 15;
            this.cmbFisTipi.ValueMember = "FisTipi";
            this.cmbFisTipi.SelectedIndexChanged += new System.EventHandler(this.cmbFisTipi_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(7, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 18);
            this.label8.Text = "FİŞ TİPİ";
            // 
            // pctProjeBilgisi
            // 
            this.pctProjeBilgisi.Image = ((System.Drawing.Image)(resources.GetObject("pctProjeBilgisi.Image")));
            this.pctProjeBilgisi.Location = new System.Drawing.Point(208, 108);
            this.pctProjeBilgisi.Name = "pctProjeBilgisi";
            this.pctProjeBilgisi.Size = new System.Drawing.Size(24, 24);
            this.pctProjeBilgisi.Click += new System.EventHandler(this.pctProjeBilgisi_Click);
            // 
            // cmbProje
            // 
            this.cmbProje.DisplayMember = "KODU";
            this.cmbProje.Location = new System.Drawing.Point(77, 109);
            this.cmbProje.Name = "cmbProje";
            this.cmbProje.Size = new System.Drawing.Size(125, 22);
            this.cmbProje.TabIndex = 5;
            this.cmbProje.ValueMember = "ID";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 18);
            this.label4.Text = "PROJE";
            // 
            // txtAciklama
            // 
            this.txtAciklama.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.txtAciklama.Location = new System.Drawing.Point(77, 137);
            this.txtAciklama.Multiline = true;
            this.txtAciklama.Name = "txtAciklama";
            this.txtAciklama.Size = new System.Drawing.Size(156, 78);
            this.txtAciklama.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(7, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 18);
            this.label5.Text = "AÇIKLAMA";
            // 
            // txtBelgeNo
            // 
            this.txtBelgeNo.Location = new System.Drawing.Point(77, 82);
            this.txtBelgeNo.Name = "txtBelgeNo";
            this.txtBelgeNo.Size = new System.Drawing.Size(155, 21);
            this.txtBelgeNo.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 18);
            this.label3.Text = "BELGE NO";
            // 
            // txtFisNo
            // 
            this.txtFisNo.Location = new System.Drawing.Point(77, 55);
            this.txtFisNo.Name = "txtFisNo";
            this.txtFisNo.Size = new System.Drawing.Size(155, 21);
            this.txtFisNo.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 18);
            this.label2.Text = "FİŞ NO";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 18);
            this.label1.Text = "TARİHİ";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "HH:mm";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(167, 27);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Size = new System.Drawing.Size(65, 22);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.Value = new System.DateTime(2017, 7, 24, 11, 20, 33, 0);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(77, 27);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(84, 22);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.btnRafEkraniAc);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 242);
            this.tabPage2.Text = "OKUTULAN LİSTE";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(221, 255, 30);
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 29);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(232, 183);
            this.dataGrid1.TabIndex = 0;
            // 
            // btnRafEkraniAc
            // 
            this.btnRafEkraniAc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRafEkraniAc.Location = new System.Drawing.Point(0, 212);
            this.btnRafEkraniAc.Name = "btnRafEkraniAc";
            this.btnRafEkraniAc.Size = new System.Drawing.Size(232, 30);
            this.btnRafEkraniAc.TabIndex = 28;
            this.btnRafEkraniAc.Text = "RAF EKRANINI AÇ";
            this.btnRafEkraniAc.Click += new System.EventHandler(this.btnRafEkraniAc_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkAciklamasi);
            this.panel1.Controls.Add(this.chkKategori);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 29);
            // 
            // chkAciklamasi
            // 
            this.chkAciklamasi.Checked = true;
            this.chkAciklamasi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAciklamasi.Location = new System.Drawing.Point(113, 4);
            this.chkAciklamasi.Name = "chkAciklamasi";
            this.chkAciklamasi.Size = new System.Drawing.Size(109, 20);
            this.chkAciklamasi.TabIndex = 2;
            this.chkAciklamasi.Text = "AÇIKLAMASI";
            this.chkAciklamasi.CheckStateChanged += new System.EventHandler(this.chkKategori_CheckStateChanged);
            // 
            // chkKategori
            // 
            this.chkKategori.Checked = true;
            this.chkKategori.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKategori.Location = new System.Drawing.Point(18, 4);
            this.chkKategori.Name = "chkKategori";
            this.chkKategori.Size = new System.Drawing.Size(89, 20);
            this.chkKategori.TabIndex = 1;
            this.chkKategori.Text = "KATEGORİ";
            this.chkKategori.CheckStateChanged += new System.EventHandler(this.chkKategori_CheckStateChanged);
            // 
            // frmDepoGiris
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmDepoGiris";
            this.Text = "DEPO GİRİŞ";
            this.Load += new System.EventHandler(this.frmDepoGiris_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDepoGiris_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
