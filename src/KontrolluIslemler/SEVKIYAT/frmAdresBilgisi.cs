/*
 * Runs a two-stage scan screen. The first barcode is looked up in the LANRERO_BOLUMLER address
 * tables of the user's depot and sets bolumID. Every later barcode is matched against the
 * requested items in gelenListe and collected as lines in Satirlar. The rafOnayla flag decides
 * which stage a scanner read goes to, and within this form only btnRafOnayla_Click sets it to
 * true. One of three scanner back ends is hooked up by BarkodReferanslari and unhooked by
 * BarkodKapatici; UrunGetir unhooks it while it runs and hooks it again on each of its return
 * paths. btnKaydet_Click merges Satirlar back into gelenListe under bolumID, writes it through
 * clsHafizaIslemi and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using EVSAZO.KontrolluIslemler.KABUL;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using Intermec.DataCollection;
using HSM.Embedded.Decoding;
using EVSAZO.OrtakClasslar;
using Symbol.Barcode;
using Symbol;
using EVSAZO.AdresBilgisi;


namespace EVSAZO.KontrolluIslemler.SEVKIYAT
{
    public partial class frmAdresBilgisi : Form
    {
        /// <summary>
        /// Requested items, each with its SiparisSatirID, BirimID, requested amount IM, loaded
        /// amount YM and per-address line lists. It is read when the form loads (through
        /// btnRafOnayla_Click), so it must be filled by then for lines already stored under the
        /// address to be picked up. btnKaydet_Click writes results back into these same objects.
        /// </summary>
        public List<clsOkunanUrun> gelenListe = new List<clsOkunanUrun>();
        /// <summary>
        /// Working set of lines for the current address. It is rebuilt in btnRafOnayla_Click,
        /// edited by UrunGetir, shown by EkranTasarimi and merged into gelenListe on save. Lines
        /// are keyed by ID and SecilenSatir, which UrunGetir always sets to the chosen
        /// SiparisSatirID.
        /// </summary>
        List<clsSatirlar> Satirlar = new List<clsSatirlar>();
        /// <summary>
        /// Reader wrapper used only when the terminal type is Motorola_9200; created for every form
        /// instance but initialised only in BarkodReferanslari.
        /// </summary>
        API myScanSampleAPI = new API();
        /// <summary>
        /// Lots produced by the last product scan, either from frmLotEkrani or built as a single
        /// lot from a scanned lot number; UrunGetir overwrites it on each serial/lot scan.
        /// </summary>
        private List<clsSeriLotlar> gelenSeriLotlar = new List<clsSeriLotlar>();

        /// <summary>
        /// False routes scanner reads to RafGetir (address lookup), true routes them to UrunGetir
        /// (product scan). Nothing in this form resets it to false after btnRafOnayla_Click sets
        /// it.
        /// </summary>
        public bool rafOnayla;
        private Intermec.DataCollection.BarcodeReader bcr;
        private DecodeComponent Barkod;
        /// <summary>
        /// Gui of the address record for bolumID, taken from gelenListe when the address already
        /// has lines there, otherwise a fresh Guid. It is used as the key for the clsHafizaIslemi
        /// delete and line writes on save.
        /// </summary>
        private string adresGui;

        /// <summary>
        /// Hooks up the scanner before anything else, so a read can arrive as soon as the form
        /// exists. A non-empty barcode is resolved at once through RafGetir, which fills bolumID
        /// and the address labels before Load runs. Load then calls btnRafOnayla_Click, so a valid
        /// barcode here lands the user straight on the lines tab, while an empty one leads to the
        /// warning message on load because bolumID is still 0.
        /// </summary>
        public frmAdresBilgisi(string barkod)
        {
            InitializeComponent();
            BarkodReferanslari();
            barkodg = barkod;
            // A null barkodg also passes this test; RafGetir then searches with an empty string
            // through its (p ?? "") guard.
            if (barkodg != "")
                RafGetir(barkodg);
        }

        public string barkodg { get; set; }

        /// <summary>
        /// When true, each product scan that reaches the end of UrunGetir triggers btnKaydet_Click,
        /// which saves and closes the form after that single scan.
        /// </summary>
        public bool Cikis_ { get; set; }

        #region Metodlar

        /// <summary>
        /// ID of the address row found by RafGetir, or 0 if none has been found yet. Every product
        /// check, address filter and save step keys on it, and btnRafOnayla_Click refuses to start
        /// the second stage while it is not positive.
        /// </summary>
        public int bolumID { get; set; }

        #region Barkod Metodlar

        /// <summary>
        /// Honeywell handler. A successful decode goes to the stage chosen by rafOnayla. Any
        /// exception thrown by RafGetir or UrunGetir, including database errors, is caught below
        /// and shown in a plain MessageBox instead of escaping the event.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == ResultCodes.Success)
                {
                    if (rafOnayla == false)
                    {
                        RafGetir(e.Message);
                    }
                    else
                    {
                        UrunGetir(e.Message);
                    }
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        // A timeout plays the failure sound.
                        case ResultCodes.ScanTimeout:
                            Barkod.Play(SoundTypes.Failure);
                            frmMessagaBox mBox = new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        // This result code is ignored without sound or message.
                        case ResultCodes.ScanConfigTimeoutTimeIndeterminate:
                            break;
                        default:
                            Barkod.Play(SoundTypes.Failure);
                            frmMessagaBox mBox1 = new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                            break;
                    }
                }
                else
                {
                    frmMessagaBox mBox = new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
                }
            }
            catch (Exception te)
            {
                // Catches failures from the whole handler, so a failed lookup leaves the form open
                // and the scanner hooked.
                MessageBox.Show(te.Message,"OKUTMA HATASI");
            }


        }

        /// <summary>
        /// Intermec handler; it uses the same rafOnayla routing as the other two reader handlers.
        /// </summary>
        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and the ends are trimmed. A buffer "ABC123\r" becomes
            // "ABC123", while a carriage return inside the data stays as an inner space.
            string barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();

            if (rafOnayla == false)
            {
                RafGetir(barkod);
            }

            else
            {
                UrunGetir(barkod);
            }
        }

        private bool isReaderInitiated;
        private EventHandler myReadNotifyHandler;

        /// <summary>
        /// Motorola handler. It may be raised off the UI thread, so it re-posts itself through
        /// Invoke with the stored delegate and returns. The code below therefore touches controls
        /// only on the UI thread.
        /// </summary>
        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }
            // Takes the next queued read result; the switch decides whether to restart, ignore or
            // report it.
            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            // Check the scan result.
            switch (myReaderData.Result)
            {
                case Results.SUCCESS:
                    string barkod = myReaderData.Text;

                    if (rafOnayla == false)
                    {
                        RafGetir(barkod);
                    }

                    else
                    {
                        UrunGetir(barkod);
                    }
                    // Asks for the next read after handling a barcode. UrunGetir has already
                    // re-attached the reader through BarkodReferanslari, which also calls
                    // StartRead.
                    myScanSampleAPI.StartRead(false);
                    break;

                case Results.CANCELED:
                    break;

                // A read timeout just starts another read, so the terminal keeps listening without
                // a message.
                case Results.E_SCN_READTIMEOUT:
                    myScanSampleAPI.StartRead(false);

                    break;

                // A device failure stops and restarts the read rather than closing the form.
                case Results.E_SCN_DEVICEFAILURE:
                    myScanSampleAPI.StopRead();
                    myScanSampleAPI.StartRead(false);
                    break;

                // Any other result is shown with its result code. E_SCN_READINCOMPATIBLE
                // additionally closes the form, which runs BarkodKapatici through the Closing
                // handler.
                default:
                    string theMessage = "Read Failed" + "\n" + "Result = " + myReaderData.Result.ToString();
                    MessageBox.Show(theMessage, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (myReaderData.Result == Results.E_SCN_READINCOMPATIBLE)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR" + "\n" + "Failure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        this.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// Connects the scanner type given by clsTools.BarkodOkuyucu. Exactly one branch runs, and
        /// for any other type nothing is hooked, so scans arrive only through txtRaf and txtBarkod.
        /// Each call adds a handler again, so it must be paired with BarkodKapatici to avoid double
        /// delivery; UrunGetir keeps that pairing.
        /// </summary>
        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honey_S60)
            {
                Barkod = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // isReaderInitiated stops InitReader from running twice; BarkodKapatici clears it
                // after TermReader, so the next call here initialises the reader again.
                if (!isReaderInitiated)
                {
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }
                myScanSampleAPI.StartRead(false);

                // Stored in a field because myReader_ReadNotify needs the same delegate to marshal
                // itself through Invoke.
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);

            }
        }

        /// <summary>
        /// Reverses BarkodReferanslari for the same terminal type. It runs at the start of every
        /// UrunGetir call and from the Closing handler.
        /// </summary>
        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honey_S60)
            {
                // A new delegate for the same method and target compares equal, so -= removes the
                // handler added in BarkodReferanslari.
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // Guarded by isReaderInitiated, so a second call, such as UrunGetir closing the
                // reader and then the form closing, does not detach or terminate twice.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }

            }
        }
        #endregion

        #endregion

        #region FormIslemleri

        /// <summary>
        /// Builds the grid from the Satirlar list and then tries to start the second stage, which
        /// succeeds only if the constructor's RafGetir call found an address.
        /// </summary>
        private void frmAdresBilgisi_Load(object sender, EventArgs e)
        {
            EkranTasarimi();
            txtRaf.Focus();

            // Passing nulls is safe here because the handler reads neither argument.
            btnRafOnayla_Click(null, null);
        }

        /// <summary>
        /// Starts the product stage for the current bolumID. It sets rafOnayla, reloads lines
        /// already stored under that address in gelenListe, and switches to the lines tab. It runs
        /// both from Load and from the button, and each run discards unsaved edits in Satirlar.
        /// </summary>
        private void btnRafOnayla_Click(object sender, EventArgs e)
        {
            // bolumID stays 0 until RafGetir has found at least one address row.
            if (bolumID > 0)
            {
                rafOnayla = true;

                // Cleared first so pressing the button again does not duplicate lines; adresGui is
                // reset so a Gui from a previous address cannot carry over.
                Satirlar.Clear();
                adresGui = null;

                // Collects every stored line for bolumID across all requested items. When several
                // items hold this address, adresGui ends up as the Gui of the last match.
                foreach (var x in gelenListe)
                {
                    foreach (var y in x.Adresler.Where(z => z.AdresID == bolumID).ToList())
                    {
                        adresGui = y.Gui;
                        Satirlar.AddRange(y.Satirlar);                        
                    }
                }

                // No stored address means this is a new address entry, so a new Guid is made to
                // key its records on save.
                if (clsExtension._StringIsEmpty(adresGui))
                {
                    adresGui = Guid.NewGuid().ToString();
                }

                EkranTasarimi();

                lblBilgi.Visible = true;
                // Index 1 is the lines tab (tabPage2).
                tabControl1.SelectedIndex = 1;
            }

            else
            {
                MessageBox.Show("Raf Barkodunun Doğruluğundan Emin Olunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Shows the barcode in txtRaf, then looks up the address with the same BARKOD inside the
        /// current user's depot (AL.AMBAR_ID). Single quotes are doubled before the value goes into
        /// the SQL text. On no match, bolumID and the labels keep their previous values.
        /// </summary>
        private void RafGetir(string p)
        {
            txtRaf.Text = p;

            // The LEFT JOINs walk from section to floor, door, street and area; the AMBAR_ID
            // filter on the area row drops sections whose chain does not reach an area in this
            // depot.
            DataTable kontrol = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                                                                 string.Format(@"SELECT BL.ID, AL.ACIKLAMASI , CD.ACIKLAMASI , KP.ACIKLAMASI , KT.ACIKLAMASI , BL.ACIKLAMASI AS ADRES 
                                                                                FROM LANRERO_BOLUMLER AS BL LEFT OUTER JOIN LANRERO_KATLAR AS KT ON BL.KAT_ID = KT.ID LEFT OUTER JOIN LANRERO_KAPILAR AS KP ON KT.KAPI_ID = KP.ID 
                                                                                LEFT OUTER JOIN LANRERO_CADDELER AS CD ON KP.CADDE_ID = CD.ID LEFT OUTER JOIN LANRERO_ALANLAR AS AL ON CD.ALAN_ID = AL.ID 
                                                                                WHERE BARKOD = '{0}' AND AL.AMBAR_ID = {1}", (p ?? "").Replace("'", "''"), clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text);

            // Column order in the select matters: index 0 is the ID and indexes 1 to 5 feed the
            // five labels below.
            if (kontrol.Rows.Count == 0)
            {
                frmMessagaBox mBox = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Raf barkodu bulunamadı");
                mBox.ShowDialog();
                return;
            }

            // If several rows match, each overwrites the previous one, so the last row returned
            // decides bolumID and the labels.
            foreach (DataRow dr in kontrol.Rows)
            {
                bolumID = dr[0]._ToIntegerR();
                lblAlan.Text = dr[1]._ToString();
                lblCadde.Text = dr[2]._ToString();
                lblKapi.Text = dr[3]._ToString();
                lblKat.Text = dr[4]._ToString();
                lblBolum.Text = dr[5]._ToString();
            }

            EkranTasarimi();
        }

        /// <summary>
        /// Rebinds the grid to a fresh DataTable made from Satirlar and rebuilds its single table
        /// style. It must be called after each change to Satirlar, because the grid shows a copy
        /// and not the list itself.
        /// </summary>
        private void EkranTasarimi()
        {
            DataTable dt = Satirlar.ToDataTable();

            dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle dg = new DataGridTableStyle();
            dg.MappingName = dt.TableName;

            // Columns are picked by position, not by name. Positions 3, 4, 6 and 7 get headers and
            // widths, and all other columns get width 0 so they stay bound but hidden. A change in
            // the column order of the table from ToDataTable changes what is visible.
            int i = 0;

            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextBoxColumn dataGridTextBox = new DataGridTextBoxColumn();

                if (i == 3)
                {
                    dataGridTextBox.Width = 100;
                    dataGridTextBox.HeaderText = "KODU";
                }
                else if (i == 4)
                {
                    dataGridTextBox.Width = 160;
                    dataGridTextBox.HeaderText = "AÇIKLAMASI";
                }
                else if (i == 6)
                {
                    dataGridTextBox.HeaderText = "YM";
                    dataGridTextBox.Width = 50;
                }
                else if (i == 7)
                {
                    dataGridTextBox.HeaderText = "BİRİM";
                    dataGridTextBox.Width = 60;
                }
                else
                    dataGridTextBox.Width = 0;

                dataGridTextBox.MappingName = dc.ColumnName;
                dg.GridColumnStyles.Add(dataGridTextBox);
                i++;
            }

            dataGrid1.TableStyles.Add(dg);
        }

        /// <summary>
        /// Handles one product barcode for the current address. It detaches the scanner, resolves
        /// the barcode to an item and unit (directly or through a lot number), checks the item is
        /// requested and present at bolumID, picks the order line, adds the quantity as lots or a
        /// counted amount, and refreshes the grid. Each return path re-attaches the scanner with
        /// BarkodReferanslari.
        /// </summary>
        private void UrunGetir(string barkod)
        {
            // Detached first so that no new read can re-enter this method while its dialogs are
            // open.
            BarkodKapatici();

            bool lotkontrol = false;
            double carpanMiktar = 0;
            int birimId = 0;


            if (lblBilgi.Visible)
                lblBilgi.Visible = false;

            // A null result means the barcode is not a product barcode, so the block below tries
            // it as a lot number instead.
            var result = clsKabulIslemler.Instance.urunGetir(barkod);
            if (result == null)
            {
                // Takes the lowest-ID lot row for this LOT_NO, with its unit and both unit
                // multipliers. The firm code is part of the table name, so the lookup runs against
                // the current firm's tables.
                DataTable UrunBilgileri = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                                                                               string.Format(@"SELECT TOP 1 ST.ITEM_ID, BIRIM_ID, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{0}_SERILOT AS ST LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON ST.BIRIM_ID = MB.ID
                                                                               WHERE LOT_NO = '{1}' ORDER BY ST.ID", clsTools.User.firmaBilgileri.FirmaKodu, (barkod ?? "").Replace("'", "''")), CommandType.Text);


                if (UrunBilgileri.Rows.Count > 0)
                {
                    // Addresses holding this item and lot. Only rows whose first column equals
                    // bolumID count as being at the current address.
                    var Adresler = EVSAZO.AdreslerarasiSevkiyat.clsAdreslerArasiTransfer.Instance.Adresler(UrunBilgileri.Rows[0][0]._ToIntegerR(), barkod);

                    if (Adresler.Rows.Count > 0)
                    {
                        result = clsKabulIslemler.Instance.urunBirimGetir(UrunBilgileri.Rows[0][1]._ToIntegerR());
                        birimId = UrunBilgileri.Rows[0][1]._ToIntegerR();

                        bool ekdurum = false;

                        int i = 0;

                        // Looks for the row of the current address. i remembers its index, so the
                        // quantity below is read from that address's row.
                        for (int j = 0; j < Adresler.Rows.Count; j++)
                        {
                            i = j;

                            if (Adresler.Rows[j][0]._ToIntegerR() == bolumID)
                            {
                                ekdurum = true;
                                break;
                            }
                        }

                        // The lot exists but not at this address, so the scan is refused.
                        if (ekdurum == false)
                        {
                            frmMessagaBox mBox6 = new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "ADRESTE OLMAYAN BİR ÜRÜN OKUTTUNUZ");

                            mBox6.ShowDialog();

                            BarkodReferanslari();

                            return;
                        }
                        
                        // Marks the scan as a lot-number scan, so the serial/lot branch below
                        // builds the lot itself instead of opening frmLotEkrani.
                        lotkontrol = true;


                        // Converts the quantity in column 4 of the address row by dividing by
                        // CARPAN2 and multiplying by CARPAN1 of the lot's unit. For example, 20
                        // with CARPAN2 = 10 and CARPAN1 = 1 gives 20 / 10 * 1 = 2.
                        carpanMiktar = Adresler.Rows[i][4]._ToDoubleR() / UrunBilgileri.Rows[0][3]._ToDoubleR() * UrunBilgileri.Rows[0][2]._ToDoubleR();


                        // If the same item was requested in another unit, the amount and the
                        // result's unit are switched to the requested unit so the unit match below
                        // can succeed.
                        var x = gelenListe.Where(x1 => x1.ItemID == result.ITEMID).ToList();

                        foreach (var z in x)
                        {
                            // birimId is updated inside the loop, so with several requested units
                            // each conversion starts from the unit reached in the previous pass.
                            if (z.BirimID != birimId)
                            {
                                // Ratio of the two units' CARPAN2/CARPAN1. For example, a
                                // from-unit at 12/1 and a to-unit at 6/1 give 12 / 6 = 2, so a
                                // carpanMiktar of 2 becomes 4.
                                string sorgu = String.Format(@"SELECT
                                                                                                (MB1.CARPAN2 / MB1.CARPAN1)/ (MB2.CARPAN2 / MB2.CARPAN1)    
                                                                                                FROM LANRERO_{0}_MALZEME_BIRIMI AS MB1 LEFT OUTER JOIN  LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON	MB1.ITEM_ID = MB2.ITEM_ID
                                                                                                WHERE MB1.ID = {1} AND MB2.ID = {2}",
                                                                                          clsTools.User.firmaBilgileri.FirmaKodu,
                                                                                          birimId,
                                                                                          z.BirimID);

                                birimId = z.BirimID;
                                carpanMiktar *= MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, sorgu, CommandType.Text)._ToDoubleR();

                                // The result now reports the requested unit, and its CARPAN2 is
                                // reloaded for that unit in the next statement.
                                result.BIRIMID = z.BirimID;
                                result.BIRIM = z.Birim;

                                sorgu = String.Format("SELECT CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}",
                                                                                                    clsTools.User.firmaBilgileri.FirmaKodu,
                                                                                                    birimId);

                                result.CARPAN2 = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, sorgu, CommandType.Text)._ToDoubleR();
                            }
                        }
                    }
                    else
                    {
                        frmMessagaBox mBox5 = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, barkod + "--nolu barkod adres sisteminde bulunmamaktadır.");

                        mBox5.ShowDialog();

                        BarkodReferanslari();

                        return;
                    }
                }
                else
                {
                    frmMessagaBox mBox7 = new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ");

                    mBox7.ShowDialog();

                    BarkodReferanslari();

                    return;
                }
            }

            // The scanned unit has to equal the BirimID of at least one requested entry; the item
            // is not compared here, only the unit.
            if (gelenListe.Where(x => x.BirimID == result.BIRIMID).ToList().Count == 0)
            {
                frmMessagaBox mBox4 = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "TALEP EDİLMEYEN BİR ÜRÜN OKUTTUNUZ");

                mBox4.ShowDialog();

                BarkodReferanslari();

                return;
            }

            int secilenSatirID;

            // Several requested entries share this unit, so frmCiftSiparis lets the user pick
            // which order line the scan belongs to.
            if (gelenListe.Where(x => x.BirimID == result.BIRIMID).ToList().Count > 1)
            {
                frmCiftSiparis mBox1 = new frmCiftSiparis(gelenListe.Where(x => x.BirimID == result.BIRIMID).ToList());
                mBox1.ShowDialog();
                secilenSatirID = mBox1.secilenSatir;

                // A selection of 0 is taken as nothing picked, and the scan is dropped.
                if (secilenSatirID == 0)
                {
                    MessageBox.Show("Okutulan Ürünün Bulunduğu Satırı Seçiniz.\nÜrünü tekrar okutunuz.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    BarkodReferanslari();
                    return;
                }
            }
            else
            {
                // With exactly one match, its SiparisSatirID is used directly.
                secilenSatirID = gelenListe.Where(x => x.BirimID == result.BIRIMID).First().SiparisSatirID;
            }

            // A final check that the item is stored at bolumID; it runs for every scan, including
            // ones already checked through the lot address rows.
            if (!clsKabulIslemler.Instance.AdresteUrunVarMi(result.ITEMID, bolumID))
            {
                frmMessagaBox mBox5 = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan Ürün Bu Adreste Bulunmamaktadır.");

                mBox5.ShowDialog();

                BarkodReferanslari();

                return;
            }

            // Items tracked by serial/lot go through the lot list; others go to frmOkutulanUrun
            // further down.
            if (result.SERILOT == true)
            {
                // For a product barcode the lots come from frmLotEkrani, which receives the
                // requested amount and unit of the chosen line.
                if (lotkontrol == false)
                {
                    frmLotEkrani lotEkran = new frmLotEkrani(result, bolumID);
                    lotEkran.istenenUrunMiktari = gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).First().IM;
                    lotEkran.birim = gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).First().Birim;
                    lotEkran.ShowDialog();
                    gelenSeriLotlar = lotEkran.result;
                }
                else
                {
                    // For a scanned lot number, the same LotNo is refused if it already appears in
                    // any stored line of gelenListe or in the unsaved Satirlar.
                    bool lotKabulmu = false;

                    foreach (var to in gelenListe)
                    {
                        foreach (var ty in to.Adresler)
                        {
                            foreach (var tx in ty.Satirlar)
                            {
                                foreach (var tc in tx.SeriLotlar)
                                {
                                    if (barkod == tc.LotNo)
                                    {
                                        lotKabulmu = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (lotKabulmu == false)
                    {
                        foreach (var ts in Satirlar)
                        {
                            foreach (var tw in ts.SeriLotlar)
                            {
                                if (barkod == tw.LotNo)
                                {
                                    lotKabulmu = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (lotKabulmu == true)
                    {
                        frmMessagaBox mBox6 = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okutulan lot daha önceden okutulmuştur.");

                        mBox6.ShowDialog();

                        BarkodReferanslari();

                        return;
                    }

                    // Builds one lot holding the converted quantity, with today's date for both
                    // Tarih and SKT and a fresh Gui.
                    gelenSeriLotlar = new List<clsSeriLotlar>()
                        {
                            new clsSeriLotlar()
                            {
                                LotNo = barkod,
                                Miktar = carpanMiktar,
                                Aciklama = "",
                                Birim = "",
                                BirimID = birimId,
                                Durum = true,
                                FisNo = "",
                                GIRIS_ID = 0,
                                Gui = Guid.NewGuid().ToString(),
                                SKT = DateTime.Now._ToDateTimeOnly(),
                                Tarih = DateTime.Now._ToDateTimeOnly(),
                                YuklenecekMiktar = carpanMiktar,
                                ID = 0
                            }
                        };
                }

                // Lines of the chosen order line that already hold any of the incoming lot numbers
                // are removed. The new lots then replace them instead of being counted twice.
                var y1 = Satirlar.Where(z => z.ID == secilenSatirID).ToList();

                foreach (var z in y1.ToList())
                {
                    var k =
                        gelenSeriLotlar.Where(
                            x => z.SeriLotlar.Where(y => y.LotNo == x.LotNo).ToList().Count > 0).ToList();
                    if (k.Count > 0)
                    {
                        Satirlar.Remove(z);
                    }
                }

                // Continues only if at least one incoming lot has the result's unit; otherwise
                // nothing is added for this scan.
                var n = gelenSeriLotlar.Where(x => x.BirimID == result.BIRIMID).ToList();
                if (n.Count > 0)
                {
                    // With no line for the chosen order line yet, a new one is created. Otherwise
                    // the lots are appended to the existing line and its YuklenenMiktar is
                    // recomputed from lots of this unit.
                    var m = Satirlar.Where(x => x.SecilenSatir == secilenSatirID).ToList();
                    if (m.Count == 0)
                    {
                        Satirlar.Add(new clsSatirlar()
                            {
                                Item_ID = ((int) result.ITEMID),
                                Kodu = result.KODU,
                                Aciklamasi = result.ACIKLAMASI,
                                Birim = result.BIRIM,
                                Birim_Id = result.BIRIMID,
                                IstenilenMiktar =
                                    gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).ToList().Sum(
                                        z => z.IM),
                                YuklenenMiktar = gelenSeriLotlar.Where(x => x.BirimID == result.BIRIMID).ToList().Sum(y => y.YuklenecekMiktar),
                                SeriLotlar = gelenSeriLotlar,
                                Serilot = true,
                                BaslikID = 0,
                                ID = secilenSatirID,
                                SecilenSatir = secilenSatirID,
                            });
                    }
                    else
                    {
                        var u = Satirlar.Where(x => x.SecilenSatir == secilenSatirID).ToList();
                        foreach (var z in u)
                        {
                            z.SeriLotlar.AddRange(gelenSeriLotlar);
                            z.YuklenenMiktar = z.SeriLotlar.Where(x => x.BirimID == result.BIRIMID).ToList().Sum(y => y.YuklenecekMiktar);
                        }
                    }

                    // Loaded total for the chosen order line compared with the sum of IM of its
                    // requested entries. For example, lines loading 4 + 3 against an IM of 6 give
                    // 7 > 6, and the scan is rolled back.
                    var u1 = Satirlar.Where(h => h.ID == secilenSatirID).ToList().Sum(j => j.YuklenenMiktar);
                    if (u1 >
                        gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).ToList().Sum(z => z.IM))
                    {
                        // Only the first matching line is rolled back: a line without lots is
                        // removed along with every other line of that ID, and a lot line drops its
                        // most recently appended lot.
                        var u = Satirlar.Where(h => h.ID == secilenSatirID).ToList();
                        foreach (var z in u.ToList())
                        {
                            if (z.Serilot == false)
                            {
                                var v = Satirlar.Where(h => h.ID == secilenSatirID).ToList();
                                foreach (var w in v)
                                {
                                    Satirlar.Remove(w);
                                }
                            }
                            else
                            {
                                z.SeriLotlar.RemoveAt(z.SeriLotlar.Count - 1);
                            }

                            break;
                        }

                        frmMessagaBox mBox6 = new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İSTENİLENDEN FAZLA ÜRÜN ÇIKAMAZSINIZ.");

                        mBox6.ShowDialog();

                        EkranTasarimi();

                        BarkodReferanslari();

                        return;
                    }

                    // Copies the loaded total back into the requested entry, so gelenListe's YM
                    // reflects the scan before saving.
                    var k1 = gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).First();
                    k1.YM = Satirlar.Where(h => h.ID == secilenSatirID).ToList().Sum(j => j.YuklenenMiktar);
                }

                EkranTasarimi();

                BarkodReferanslari();
            }

            else
            {
                // Non-lot items are counted in frmOkutulanUrun. The requested amount, address and
                // barcode are passed in, and the entered quantity comes back in satir.Miktar.
                frmOkutulanUrun frmUrunEkle = new frmOkutulanUrun();

                frmUrunEkle.IstenenMiktar = gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).First().IM;

                frmUrunEkle.Cikis = true;
                frmUrunEkle.AdresID = bolumID;
                frmUrunEkle.satir = new EVSAZO._DepoSayim.clsSatirlar()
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

                frmUrunEkle.OkutulanBarkod = barkod;

                frmUrunEkle.ShowDialog();

                // A quantity of 0 leaves Satirlar unchanged. Any other value replaces all lines of
                // the chosen order line with a single new one, so the last count entered wins
                // rather than adding up.
                if (frmUrunEkle.satir.Miktar != 0)
                {
                    var s = Satirlar.Where(x => x.ID == secilenSatirID).ToList();
                    if (s.Count > 0)
                    {
                        var a = Satirlar.Where(x => x.ID == secilenSatirID).ToList();
                        foreach (var b in a.ToList())
                        {
                            Satirlar.Remove(b);
                        }
                    }

                    Satirlar.Add(new clsSatirlar()
                    {
                        Item_ID = ((int)result.ITEMID),
                        Kodu = frmUrunEkle.satir.Kodu,
                        Aciklamasi = frmUrunEkle.satir.Aciklamasi,
                        Birim = frmUrunEkle.satir.Birim,
                        Birim_Id = frmUrunEkle.satir.BirimID,
                        IstenilenMiktar = gelenListe.Where(x => x.SiparisSatirID == secilenSatirID).First().IM,
                        YuklenenMiktar = frmUrunEkle.satir.Miktar,
                        SeriLotlar = new List<clsSeriLotlar>(),
                        Serilot = false,
                        BaslikID = 0,
                        ID = secilenSatirID,
                        SecilenSatir = secilenSatirID
                    });
                }

                EkranTasarimi();

                BarkodReferanslari();
            }

            // Cikis_ set means one scan per form use: the scan is saved and the form closed right
            // away.
            if (Cikis_)
                btnKaydet_Click(null, null);
        }

        /// <summary>
        /// Merges Satirlar into gelenListe for bolumID, then writes the result through
        /// clsHafizaIslemi and closes. Lines are matched to requested entries by unit and order
        /// line, and to stored address lines by unit and ID.
        /// </summary>
        private void btnKaydet_Click(object sender, EventArgs e)
        {
            foreach (var item in Satirlar)
            {
                // Only requested entries with the same unit and with SiparisSatirID equal to the
                // line's SecilenSatir receive the line.
                var urunler = gelenListe.Where(x1 => x1.BirimID == item.Birim_Id && x1.SiparisSatirID == item.SecilenSatir).ToList();
                foreach (var y in urunler.ToList())
                {
                    var n = y.Adresler.Where(x => x.AdresID == bolumID).ToList();
                    // Creates the address entry on first save. Both address texts join the five
                    // labels with "/", and its Gui is adresGui so it matches the keys used in the
                    // writes below.
                    if (n.Count == 0)
                    {
                        y.Adresler.Add(new clsAdresler()
                            {
                                AdresID = bolumID,
                                AmbarID = clsTools.User.ambarBilgileri.DEPO_ID,
                                BirimId = y.BirimID,
                                gc = false,
                                KisaAdres =
                                    lblAlan.Text + "/" + lblCadde.Text + "/" + lblKapi.Text + "/" + lblKat.Text + "/" +
                                    lblBolum.Text,
                                UzunAdres =
                                    lblAlan.Text + "/" + lblCadde.Text + "/" + lblKapi.Text + "/" + lblKat.Text + "/" +
                                    lblBolum.Text,
                                UrunID = item.Item_ID,
                                Satirlar = new List<clsSatirlar>(),
                                Gui = adresGui
                            });
                    }
                    var v = y.Adresler.Where(h => h.AdresID == bolumID).ToList();
                    foreach (var z in v.ToList())
                    {
                        // A stored line with the same unit and ID is updated; otherwise a new one
                        // is added.
                        var vw = z.Satirlar.Where(h => h.Birim_Id == item.Birim_Id && h.ID == item.ID).ToList();
                        if (vw.Count == 0)
                        {
                            // The new stored line points at the same SeriLotlar list object as the
                            // working line, because List is a reference type. Its YuklenenMiktar
                            // is the counted amount for non-lot lines, or the sum of its same-unit
                            // lots.
                            z.Satirlar.Add(new clsSatirlar()
                                {
                                    Aciklamasi = item.Aciklamasi,
                                    Birim = item.Birim,
                                    Birim_Id = item.Birim_Id,
                                    Item_ID = item.Item_ID,
                                    Kodu = item.Kodu,
                                    Serilot = item.Serilot,
                                    SeriLotlar = item.SeriLotlar,
                                    SecilenSatir = item.SecilenSatir,
                                    Gui = Guid.NewGuid().ToString(),
                                    ID = item.ID,
                                    IstenilenMiktar = 0,
                                    BaslikID = y.SiparisBaslikID,
                                    YuklenenMiktar = item.Serilot == false ? item.YuklenenMiktar : item.SeriLotlar.Where(x => x.BirimID == item.Birim_Id).ToList().Sum(x => x.YuklenecekMiktar),
                                });
                        }
                        else
                        {
                            // Existing lines take the working amount and merge lots by LotNo:
                            // unknown lots are added and known ones get the new Miktar, so lots
                            // are not duplicated across saves.
                            var klm = z.Satirlar.Where(h => h.Birim_Id == item.Birim_Id && h.ID == item.ID).ToList();
                            foreach (var i in klm.ToList())
                            {
                                i.YuklenenMiktar = item.YuklenenMiktar;
                                foreach (var zzLot in item.SeriLotlar.ToList())
                                {
                                    // The condition compares LotNo only, so two lots with the same
                                    // number but different units count as the same lot.
                                    if (i.SeriLotlar.Select(x => x.LotNo).ToList().Contains(zzLot.LotNo) == false)
                                    {
                                        i.SeriLotlar.Add(zzLot);
                                    }
                                    else
                                    {
                                        foreach (var srlr in i.SeriLotlar.Where(x => x.LotNo == zzLot.LotNo).ToList())
                                        {
                                            srlr.Miktar = zzLot.Miktar;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Removal calls for every working line run before any of the records below are written
            // for this address.
            foreach (var item in Satirlar)
            {
                clsHafizaIslemi.Instance.adresKayitSil(item.SecilenSatir, adresGui);
            }

            // Writes each requested entry's record for bolumID together with its lines and lots.
            foreach (var item in gelenListe)
            {
                foreach (var y in item.Adresler)
                {
                    if (y.AdresID == bolumID)
                    {
                        clsHafizaIslemi.Instance.adresKayit(y, item.SiparisSatirID);

                        // YM is rebuilt rather than incremented: first the loaded amounts at all
                        // other addresses, then this address's lines are added below. For example,
                        // 5 stored elsewhere plus lines of 3 and 2 here give YM = 10.
                        item.YM = item.Adresler.Where(a => a.AdresID != bolumID).Sum(a => a.Satirlar.Sum(s => s.YuklenenMiktar));

                        foreach (var ty in y.Satirlar)
                        {
                            // Lot lines take their amount from lots whose unit equals the
                            // requested entry's unit, so lots in other units do not count.
                            ty.YuklenenMiktar = (ty.Serilot == false ? ty.YuklenenMiktar : ty.SeriLotlar.Where(x => x.BirimID == item.BirimID).ToList().Sum(x => x.YuklenecekMiktar));

                            item.YM += ty.YuklenenMiktar;

                            clsHafizaIslemi.Instance.satirKayit(ty,adresGui);
                            clsHafizaIslemi.Instance.lotKayit(ty.SeriLotlar, ty.Gui);
                        }
                    }
                }
            }

            // Closing runs BarkodKapatici through the Closing handler; Onaylanmadi stays false on
            // this path.
            this.Close();
        }

        /// <summary>
        /// Enter always runs an address lookup, whatever rafOnayla holds, so typing a barcode here
        /// does not start the product stage by itself.
        /// </summary>
        private void txtRaf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                RafGetir(txtRaf.Text);
            }
        }

        public bool Onaylanmadi { get; set; }

        /// <summary>
        /// Closes only after a Yes answer and sets Onaylanmadi, which tells this exit apart from a
        /// save through btnKaydet_Click.
        /// </summary>
        private void btnKapat_Click(object sender, EventArgs e)
        {
            frmMessagaBox msg = new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İşleminiz İptal Edilecektir.\nOnaylıyor musunuz?");

            if (msg.ShowDialog() == DialogResult.Yes)
            {
                Onaylanmadi = true;
                this.Close();
            }
        }

        /// <summary>
        /// Every way of closing, including the incompatible-reader case, releases the scanner here.
        /// </summary>
        private void frmAdresBilgisi_Closing(object sender, CancelEventArgs e)
        {
            BarkodKapatici();
        }

        private void btnrafKapat1_Click(object sender, EventArgs e)
        {
            btnKaydet_Click(null, null);
        }
        #endregion

        /// <summary>
        /// Typed barcodes always go to the product stage, even while rafOnayla is still false. The
        /// box is cleared after UrunGetir returns.
        /// </summary>
        private void btnAra_Click(object sender, EventArgs e)
        {
            UrunGetir(txtBarkod.Text);
            txtBarkod.Text = string.Empty;
        }

        /// <summary>
        /// Enter submits the typed product barcode the same way as btnAra_Click, then clears the
        /// box for the next entry.
        /// </summary>
        private void txtBarkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                UrunGetir(txtBarkod.Text);
                txtBarkod.Text = string.Empty;
            }
        }
    }
}
