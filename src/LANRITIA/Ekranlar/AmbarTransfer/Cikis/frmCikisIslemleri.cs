/*
 * Runs a warehouse dispatch screen on a handheld terminal. It attaches to the scanner type named
 * by clsTools.BarkodOkuyucu. Each scanned or typed lot barcode goes through UrunGetir and may
 * become a row of _sevkiyatListesi, and the grid is rebuilt after every change. UrunGetir detaches
 * the scanner before its lookup and dialogs and reattaches it at the end, so BarkodReferanslari
 * and BarkodKapatici must stay paired. Saving sends the whole list and the chosen target warehouse
 * to clsAmbarTransferCikis, and the Closing handler detaches the scanner.
 */
#region USING

using EVSAZO.OrtakClasslar;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Intermec.DataCollection;
using System.Threading;
using System.Linq;
using HSM.Embedded.Decoding;
using System.Data;
using Symbol.Barcode;
using Symbol;
using EVSAZO;

#endregion

namespace LANRITIA.Ekranlar.AmbarTransfer.Cikis
{
    public partial class frmCikisIslemleri : Form
    {
        #region DEĞİŞKENLER

        // Honeywell
        HSM.Embedded.Decoding.DecodeComponent Barkod;

        // Intermec
        Intermec.DataCollection.BarcodeReader bcr;

        #region MOTOROLA_PIDA

        /// <summary>
        /// Motorola reader wrapper, built with the form and initialised in BarkodReferanslari only
        /// while isReaderInitiated is false.
        /// </summary>
        EVSAZO.API myScanSampleAPI = new EVSAZO.API();

        // this is an event that is fired on a new thread when a barcode is scanned
        EventHandler myReadNotifyHandler;

        //indicated if the reader has been created
        bool isReaderInitiated = false;

        #endregion

        /// <summary>
        /// Lots accepted in this session, created empty in Load. UrunGetir's duplicate check, the
        /// grid, row deletion (matching on Gui) and saving all read this list.
        /// </summary>
        List<clsSevkiyatLotlari_> _sevkiyatListesi;

        #endregion

        #region BARKOD OKUYUCU OPTİONS

        public frmCikisIslemleri()
        {
            InitializeComponent();

            // Attaches the configured scanner as soon as the controls exist.
            BarkodReferanslari();
        }

        /// <summary>
        /// Honeywell callback. A successful decode passes the message text to UrunGetir, a user
        /// abort is ignored, and the other outcomes build an error box. Any exception thrown here
        /// is shown in a plain MessageBox titled "OKUTMA HATASI".
        /// </summary>
        void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeSuccess)
                {
                    UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeScanOrCommTimeout:
                            {
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.SoundTypeGoodScan);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            }
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.DecodeUserAborted:
                            {
                                break;
                            }
                        default:
                            {
                                Barkod.Play(HSM.Embedded.Hardware.Sound.SoundTypes.SoundTypeGoodScan);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                            }
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception hata)
            {
                MessageBox.Show(hata.Message, "OKUTMA HATASI");
            }
        }

        void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces, and Trim then strips them from the ends, e.g.
            // "L123\r" becomes "L123".
            string lotNo = bre.strDataBuffer.Replace('\r', ' ').Trim();
            UrunGetir(lotNo);
        }

        /// <summary>
        /// The notify can arrive on a non-UI thread. It then re-invokes itself on the UI thread
        /// through the stored myReadNotifyHandler, so the grid and dialogs are only touched from
        /// the else branch.
        /// </summary>
        void myReader_ReadNotify(System.Object Sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
            }
            else
            {
                ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

                int res = (int)myReaderData.Result;
                switch (res)
                {
                    // A cancelled read is stopped and started again so the reader keeps listening.
                    case (int)Results.E_SCN_CANCELED:
                        // stop read AND start read
                        myScanSampleAPI.StopRead();
                        myScanSampleAPI.StartRead(false);
                        break;

                    case (int)Results.SUCCESS:

                        string textBarkodData = myReaderData.Text;
                        // UrunGetir has already torn down and re-created the reader through
                        // BarkodKapatici and BarkodReferanslari, which itself calls StartRead.
                        // This call then starts a read on the re-created reader.
                        UrunGetir(textBarkodData);
                        myScanSampleAPI.StartRead(false);
                        break;

                    case (int)Results.E_SCN_READTIMEOUT:
                        // A timeout is not an error here; reading simply resumes.
                        myScanSampleAPI.StartRead(false);
                        break;

                    default:
                        // Any other result shows its code to the user. One specific result value
                        // also closes the form, which runs BarkodKapatici through the Closing
                        // handler.
                        string msg0 = "Read Failed\nResult = " + myReaderData.Result.ToString();
                        System.Windows.Forms.MessageBox.Show(msg0, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        if ((int)myReaderData.Result == -1610612701)
                        {
                            System.Windows.Forms.MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            this.Close();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the attach path from the terminal type. For Motorola, InitReader runs only when
        /// not yet initiated. The handler is kept in a field so the InvokeRequired path can
        /// re-invoke the same delegate. For a terminal type other than these three nothing is
        /// attached, and lots can only be entered through txtLotNo and btnAra.
        /// </summary>
        void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                this.Barkod = new HSM.Embedded.Decoding.DecodeComponent();

                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);

                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);

                bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (!isReaderInitiated)
                {
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }

                myScanSampleAPI.StartRead(specialFlag: false);

                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        /// <summary>
        /// Mirror of BarkodReferanslari; each branch must unsubscribe the same handler method it
        /// subscribed. For Motorola the flag is cleared before teardown, so the next
        /// BarkodReferanslari call runs InitReader again.
        /// </summary>
        void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);

                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);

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
                    myScanSampleAPI.StopRead();
                }
            }
        }

        #endregion

        #region FORM EVENTS

        private void frmCikisIslemleri_Load(object sender, EventArgs e)
        {
            // Ambarları getiriyoruz..
            {
                // Lists the firm's active warehouses except the user's own depot (ID <> DEPO_ID),
                // shown as "[LOGO_KODU] ACIKLAMASI" with ID as the value passed on save.
                cmbAmbar.DataSource = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                            String.Format(@"SELECT ID, LOGO_KODU, '[' + LOGO_KODU + '] ' + ACIKLAMASI DUZGUN FROM LANRERO_AMBARLAR WHERE FIRMA_ID = {0} AND ID <> {1} AND AKTIF_MI = {2}",
                                          clsTools.User.firmaBilgileri.FirmaID, clsTools.User.ambarBilgileri.DEPO_ID, 1));

                cmbAmbar.DisplayMember = "DUZGUN";
                cmbAmbar.ValueMember = "ID";
                // Defaults to the first row. An empty result makes this index invalid, so at least
                // one other active warehouse is expected.
                cmbAmbar.SelectedIndex = 0;
                for (int i = 0; i < cmbAmbar.Items.Count; i++)
                {
                    DataRowView dr = cmbAmbar.Items[i] as DataRowView;
                    // dr[1] is LOGO_KODU, the second column of the SELECT. The first row matching
                    // this fixed code replaces the default selection.
                    if (dr[1].ToString() == "MM-001")
                    {
                        cmbAmbar.SelectedIndex = i;
                        break;
                    }
                }
            }

            // The list is created here only, after which the grid is drawn empty and the label
            // reads "PARÇA: 0".
            _sevkiyatListesi = new List<clsSevkiyatLotlari_>();
            SevkedilecekSatirlariGoster();
        }

        /// <summary>
        /// Rebuilds the grid from scratch on each call: converts the list to a DataTable, updates
        /// the piece count and replaces the table style. The style's MappingName must equal the
        /// table name, or the DataGrid does not apply it.
        /// </summary>
        private void SevkedilecekSatirlariGoster()
        {
            DataTable dTable = clsTools.ToDataTable(_sevkiyatListesi);
            lblParca.Text = String.Format("PARÇA: {0}", _sevkiyatListesi.Count);

            dataGrid1.DataSource = dTable;
            dataGrid1.TableStyles.Clear();

            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = dTable.TableName;

            // Headers and widths are chosen by column position, not by name. Positions 2 to 7 are
            // visible. Every other column gets width 0, so it stays bound but hidden, which keeps
            // positions 1 and 8 readable by the double-click and delete handlers.
            int aktifKolon = 0;
            foreach (DataColumn kolon in dTable.Columns)
            {
                DataGridTextBoxColumn xTextBoxColumn = new DataGridTextBoxColumn();
                if (aktifKolon == 2)
                {
                    xTextBoxColumn.Width = 120;
                    xTextBoxColumn.HeaderText = "KODU";
                }
                else if (aktifKolon == 3) // LOT NO
                {
                    xTextBoxColumn.Width = 180;
                    xTextBoxColumn.HeaderText = "LOT NO";
                }
                else if (aktifKolon == 4) // AÇIKLAMASI
                {
                    xTextBoxColumn.Width = 120;
                    xTextBoxColumn.HeaderText = "AÇIKLAMASI";
                }
                else if (aktifKolon == 5) // MİKTAR
                {
                    xTextBoxColumn.Width = 60;
                    xTextBoxColumn.HeaderText = "MİKTAR";
                }
                else if (aktifKolon == 6) // BİRİM
                {
                    xTextBoxColumn.Width = 60;
                    xTextBoxColumn.HeaderText = "BİRİM";
                }
                else if (aktifKolon == 7) // CARİ
                {
                    xTextBoxColumn.Width = 100;
                    xTextBoxColumn.HeaderText = "MÜŞTERİ";
                }
                else
                {
                    xTextBoxColumn.Width = 0;
                }

                xTextBoxColumn.MappingName = kolon.ColumnName;
                ts.GridColumnStyles.Add(xTextBoxColumn);
                ++aktifKolon;
            }

            dataGrid1.TableStyles.Add(ts);
        }

        #endregion

        #region İŞLEMLER

        /// <summary>
        /// Handles one lot barcode from any scanner or the search button, with the scanner detached
        /// meanwhile. A lot is accepted only if UrunID &gt; 0 (found), Miktar &gt; 0 (not yet
        /// transferred) and no listed row has the same LotNo. Otherwise one of three warnings names
        /// the barcode. Scanning the same lot twice therefore gives the "listede bulunmaktadır"
        /// warning the second time.
        /// </summary>
        private void UrunGetir(string barkod)
        {
            BarkodKapatici();

            clsSevkiyatLotlari_ kayit = clsAmbarTransferCikis.Instance.LotBilgisiGetir(barkod);

            if (kayit.UrunID > 0)
            {
                if (kayit.Miktar > 0)
                {
                    // Compares the looked-up LotNo, not the raw barcode text.
                    if (_sevkiyatListesi.Count(x => x.LotNo == kayit.LotNo) == 0)
                    {
                        if (clsTools.HizliFrm)
                        {
                            // Fast mode adds a new object copied field by field from kayit,
                            // without showing the detail dialog.
                            _sevkiyatListesi.Add(new clsSevkiyatLotlari_
                            {
                                Aciklamasi = kayit.Aciklamasi,
                                Birim = kayit.Birim,
                                BirimID = kayit.BirimID,
                                CariBilgisi = kayit.CariBilgisi,
                                CariID = kayit.CariID,
                                Carpan1 = kayit.Carpan1,
                                Carpan2 = kayit.Carpan2,
                                Gui = kayit.Gui,
                                Kodu = kayit.Kodu,
                                LotNo = kayit.LotNo,
                                Miktar = kayit.Miktar,
                                UrunID = kayit.UrunID,
                                SaticiKodu = kayit.SaticiKodu
                            });

                            SevkedilecekSatirlariGoster();
                        }
                        else
                        {
                            // Otherwise the detail dialog decides. Only when it reports
                            // _islemYapildi is its _sevkiyatLotu added, so cancelling adds
                            // nothing.
                            frmOkutulanLotBilgisi frm = new frmOkutulanLotBilgisi();
                            frm._sevkiyatLotu = kayit;
                            frm.ShowDialog();

                            if (frm._islemYapildi)
                            {
                                _sevkiyatListesi.Add(frm._sevkiyatLotu);
                                SevkedilecekSatirlariGoster();
                            }
                        }
                    }
                    else
                    {
                        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, String.Format("Okutulan lot ({0}) listede bulunmaktadır.", barkod)).ShowDialog();
                    }
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, String.Format("Okutulan lot ({0}) daha önce transferi yapılmıştır.", barkod)).ShowDialog();
                }
            }
            else
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, String.Format("Okutulan lot ({0}) sistemde bulunmamaktadır.", barkod)).ShowDialog();
            }

            // Reattaches the scanner after every outcome of the checks above.
            BarkodReferanslari();
        }

        private void lblSatirSil_Click(object sender, EventArgs e)
        {
            // Reads hidden column 8 of the current row, the row's Gui. An empty result skips
            // deletion.
            string satirGui = clsTools.Veri_Getir_String(dataGrid1, 8);

            if (satirGui != string.Empty)
            {
                // Removes the first entry with that Gui, then redraws the grid and piece count.
                _sevkiyatListesi.Remove(_sevkiyatListesi.First(x => x.Gui == satirGui));
                SevkedilecekSatirlariGoster();
            }
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            // A typed lot follows the same path as a scan, and the box is cleared afterwards.
            UrunGetir(txtLotNo.Text);
            txtLotNo.Text = string.Empty;
        }

        #endregion

        #region AKSİYONLAR

        private void mnKaydet_Click(object sender, EventArgs e)
        {
            // Asks for confirmation showing the chosen warehouse's display text. Nothing is saved
            // on No.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,
                String.Format("Sevkiyat fişi kaydedilen miktarlarca {0} deposuna sevk edilecektir.\nOnaylıyor musunuz?", cmbAmbar.Text)).ShowDialog() == DialogResult.Yes)
            {
                int sonuc = 0;
                // sonuc receives the outcome and mesaj the text shown to the user; a value above
                // zero counts as success.
                string mesaj = clsAmbarTransferCikis.Instance.AmbarTransferFisEkle(_sevkiyatListesi, cmbAmbar.SelectedValue._ToIntegerR(), out sonuc);
                if (sonuc > 0)
                {
                    // Reserved quantities are reduced only after a successful save, and only then
                    // does the form close. On failure the list stays as it was so the user can
                    // retry.
                    clsAmbarTransferCikis.Instance.RezervKaydindanMiktarlariDus(_sevkiyatListesi);
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, mesaj).ShowDialog();
                    this.Close();
                }
                else
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, mesaj).ShowDialog();
                }
            }
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            // After confirmation the form closes; the Closing handler then detaches the scanner.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Yaptığınız işlemler iptal edilecektir.").ShowDialog() == DialogResult.Yes)
            {
                this.Close();
            }
        }

        private void frmCikisIslemleri_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path (save, KAPAT or a reader failure), so the scanner is never
            // left attached to a closed form.
            BarkodKapatici();
        }

        #endregion

        /// <summary>
        /// Opens frmCarpanMiktarlari for the current row, passing the integer in hidden column 1
        /// and the MİKTAR value in column 5.
        /// </summary>
        private void dataGrid1_DoubleClick(object sender, EventArgs e)
        {

            if (dataGrid1.DataSource != null)
            {
                // The Count check keeps an empty grid from opening the dialog.
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count>0)
                {
                    new EVSAZO.KontrolluIslemler.frmCarpanMiktarlari(EVSAZO.clsTools.Veri_Getir_Int(dataGrid1,1),EVSAZO.clsTools.Veri_Getir_Double(dataGrid1,5)).ShowDialog();
                }
            }

          
        }
    }
}
