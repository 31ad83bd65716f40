/*
 * Runs a handheld-terminal screen that receives a warehouse transfer. It loads the transfer lines
 * for the header row in _kayitBaslik and marks lines received as their lot barcodes are scanned or
 * typed. Each line whose received quantity equals the sent quantity is copied into new line and
 * lot rows, and TransferOnay is called when the user confirms. Shared state lives in
 * _kayitSatirlar (the lines), tt1..tt7 (grid column widths) and lblAdres.Tag (the chosen address
 * row). _kayitBaslik must be set before the form loads. Scanner events are attached in the
 * constructor, detached around every dialog or lookup, and attached again afterwards.
 */
using System;
using System.Windows.Forms;
using HSM.Embedded.Hardware.Sound;
using EVSAZO;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using EVSAZO.OrtakClasslar;
using EVSAZO.YeniAdresleme;
using EVSAZO.EkranKayit;
using System.Drawing;
using EVSAZO._DepoTransferi.Giris;
using System.Text;

namespace LANRITIA.Ekranlar.AmbarTransfer.Giris
{
    public class frmTransferKabul : Form
    {
        /// <summary>
        /// Intermec reader; it is only assigned, through clsIntermec.barkodAyarlayici, when the
        /// configured terminal type is Intermec.
        /// </summary>
        Intermec.DataCollection.BarcodeReader bcr;
        /// <summary>
        /// Honeywell decode component; BarkodReferanslari creates a fresh one on every call for
        /// that terminal type.
        /// </summary>
        HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Reader wrapper used only on the Motorola_9200 path of BarkodReferanslari, BarkodKapatici
        /// and myReader_ReadNotify.
        /// </summary>
        API myScanSampleAPI = new API();
        /// <summary>
        /// Kept in a field so myReader_ReadNotify can hand the same delegate to Invoke when it is
        /// raised off the UI thread.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Makes InitReader run once per attach cycle; BarkodKapatici terminates the reader and
        /// clears the flag, so the next attach initialises it again.
        /// </summary>
        Boolean isReaderInitiated = false;

        /// <summary>
        /// Transfer header row, read by column index: 0 is the header ID passed to every query, 1
        /// to 3 are shown as text and 4 as a date. Load reads it at once, so the caller must set it
        /// before showing the form.
        /// </summary>
        public DataRow _kayitBaslik { get; set; }

        /// <summary>
        /// Lines of the transfer. Gonderilen is the sent quantity and Alinan the received quantity;
        /// Okundu and KayitEdilmis stop a lot from being handled twice.
        /// </summary>
        List<gelenTransferModel_> _kayitSatirlar { get; set; }

        /// <summary>
        /// Grid column widths, stored under saved indices 1..7 (KODU, LOT NO, AÇIKLAMASI,
        /// GÖNDERİLEN, ALINAN, BİRİM, MÜŞTERİ). KolonDegerleriniGetir fills them,
        /// tsEkraniKaydet_Click updates them and GridiDuzenle applies them.
        /// </summary>
        int tt1, tt2, tt3, tt4, tt5, tt6, tt7;

        public frmTransferKabul()
        {
            InitializeComponent();

            // Attaches the scanner for the configured terminal type as soon as the form is built.
            BarkodReferanslari();
        }

        private void frmTransferKabul_Load(object sender, EventArgs e)
        {
            // Fills the label template ": {0}\r\n: {1}\r\n: {2}" with header column 2, then column
            // 1 followed by " | " and column 4 formatted as dd/MM/yyyy, then column 3.
            lblBilgi.Text = String.Format(lblBilgi.Text, _kayitBaslik[2]._ToString(), _kayitBaslik[1]._ToString() + " | " + _kayitBaslik[4]._ToDateTimeR().ToString("dd/MM/yyyy"), _kayitBaslik[3]._ToString());

            // Lines and column widths must be loaded before the address prompt, because scans are
            // refused until both exist.
            VeriGetir();

            AdresBilgisiAl();

            // Index 1 is the SATIRLAR tab that holds the grid and the scan box.
            tabControl1.SelectedIndex = 1;
        }

        /// <summary>
        /// Loads the lines, then the saved widths, then builds the grid. The widths are needed
        /// first because GridiDuzenle reads tt1..tt7.
        /// </summary>
        void VeriGetir()
        {
            // Header column 0 is the transfer header ID.
            _kayitSatirlar = clsAmbarTransferGiris.Instance.GelenTransferSatirlari(_kayitBaslik[0]._ToIntegerR());

            KolonDegerleriniGetir();

            GridiDuzenle();
        }

        /// <summary>
        /// Does two jobs. First it writes to the database every line that is fully received and not
        /// yet saved. Then it rebuilds the grid with the lines that are still outstanding. It runs
        /// after every accepted scan and every checkbox change, so saving can happen from either
        /// path.
        /// </summary>
        void GridiDuzenle()
        {
            // The grid table holds only the lines where received differs from sent. For example, a
            // line with sent 10 and received 10 disappears from the grid, while sent 10 and
            // received 0 stays.
            var tbl = clsTools.ToDataTable((from x in _kayitSatirlar
                                            where x.Gonderilen != x.Alinan
                                            select x).ToList());

            // Takes a snapshot with ToList so the KayitEdilmis flags set inside the loop do not
            // disturb the enumeration. Each complete line is processed once per load of the list.
            foreach (var x in _kayitSatirlar.Where(x => x.Gonderilen == x.Alinan && !x.KayitEdilmis).ToList())
            {
                // SatirNo is replaced by the query below. SubSatirNo numbers the copied lot rows
                // of this line from 1 and is written into ACIKLAMA.
                int SatirNo = 1, SubSatirNo = 1;

                // The next line number is the count of existing type-52 rows under this header
                // plus one. With 3 such rows, the first new row gets SATIR_NO 4.
                SatirNo = MyConnect.Instance.ExecuteScalar_Int
                    (clsTools.YouConnect, string.Format("SELECT COUNT(ID) FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = {1} AND TURU = 52", clsTools.User.firmaBilgileri.FirmaKodu, _kayitBaslik[0]._ToIntegerR()), CommandType.Text, 60) + 1;

                // Reads the source rows whose IDs match x.SatirID inside an IN list. Column 8 (ID)
                // is kept so the lot rows of each source row can be found.
                DataTable tblSatirlar = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                    String.Format("SELECT ITEM_ID, BIRIM_ID, MIKTAR, CARPAN1, CARPAN2, SAP_RowID, SAP_DocumentNo, SAP_FicheNoItem, ID FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = {1} AND ID IN ({2})",
                        clsTools.User.firmaBilgileri.FirmaKodu, _kayitBaslik[0]._ToIntegerR(), x.SatirID));

                // Each source row becomes one new row of type 52 that copies its item, unit,
                // quantity, multipliers and SAP references.
                foreach (DataRow xs in tblSatirlar.Rows)
                {
                    //fsatir kayit
                    var satirKayitDegerleri = new List<KomutArgumanlari_>();
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = _kayitBaslik[0]._ToIntegerR(),
                        ParametreAdi = "@BASLIK_ID"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[0]._ToIntegerR(),
                        ParametreAdi = "@ITEM_ID"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[1]._ToIntegerR(),
                        ParametreAdi = "@BIRIM_ID"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[2]._ToDecimalR(),
                        ParametreAdi = "@MIKTAR"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[3]._ToDecimalR(),
                        ParametreAdi = "@CARPAN1"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[4]._ToDecimalR(),
                        ParametreAdi = "@CARPAN2"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[5]._ToIntegerR(),
                        ParametreAdi = "@SAP_RowID"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[6]._ToString(),
                        ParametreAdi = "@SAP_DocumentNo"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = xs[7]._ToIntegerR(),
                        ParametreAdi = "@SAP_FicheNoItem"
                    });
                    // The delivery date and the reserve date both take the current moment passed
                    // through _ToDateTimeOnly.
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = DateTime.Now._ToDateTimeOnly(),
                        ParametreAdi = "@TESLIM_TARIHI"
                    });
                    // The new row belongs to the logged-in user's warehouse, not to the warehouse
                    // the goods came from.
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                        ParametreAdi = "@AMBAR_ID"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = true,
                        ParametreAdi = "@SERI_LOT"
                    });
                    // Post-increment: this row uses the current value and the next source row gets
                    // one more.
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = SatirNo++,
                        ParametreAdi = "@SATIR_NO"
                    });
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = DateTime.Now._ToDateTimeOnly(),
                        ParametreAdi = "@REZERV_TARIHI"
                    });
                    // A new GUID is generated for every inserted row.
                    satirKayitDegerleri.Add(new KomutArgumanlari_
                    {
                        Parametre = Guid.NewGuid().ToString(),
                        ParametreAdi = "@GUI_ID"
                    });

                    // Price, discount, VAT, amount and YUKLENEN_MIKTAR are inserted as fixed
                    // zeros. SCOPE_IDENTITY returns the new row ID into SatirID.
                    int SatirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                        string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, AMBAR_ID, SERI_LOT, SATIR_NO, REZERV_TARIHI, CARPAN1, CARPAN2, GUI_ID, SATIR_TIP, SAP_RowID, SAP_DocumentNo, SAP_FicheNoItem) VALUES (@BASLIK_ID, 52, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 0, 0, 0, '', @TESLIM_TARIHI, @AMBAR_ID, @SERI_LOT, @SATIR_NO, @REZERV_TARIHI, @CARPAN1, @CARPAN2, @GUI_ID, 0, @SAP_RowID, @SAP_DocumentNo, @SAP_FicheNoItem); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu
                            ), CommandType.Text, 60, satirKayitDegerleri.ToArray());

                    // Address and lot rows are only written when the insert returned a positive
                    // ID.
                    if (SatirID > 0)
                    {
                        x.KayitEdilmis = true;

                        // With address tracking on, the record that AdresKaydiAta built for this
                        // line gets the new row ID before it is saved. It is only built when
                        // AdresliTakip is on, so the same check guards it here.
                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                        {
                            x.AdresKaydi.FSATIR_ID = SatirID;

                            clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(x.AdresKaydi);
                        }

                        satirKayitDegerleri = null;
                        //seri lot kayit
                        foreach (DataRow xss in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, String.Format("SELECT ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, CARI_ID, SATICI_KOD FROM LANRERO_{0}_SERILOT WHERE SATIR_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, xs[8]._ToIntegerR())).Rows)
                        {
                            // ACIKLAMA receives the running sub-number 1, 2, 3 of the lot rows of
                            // this line.
                            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect,
                                String.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA,  AMBAR_ID, FIS_KILIT, G_C, CARI_ID, SATICI_KOD) VALUES (52, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @AMBAR_ID, 0, 0, @CARI_ID, @SATICI_KOD); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu),
                                CommandType.Text,
                            new KomutArgumanlari_
                            {
                                Parametre = SatirID,
                                ParametreAdi = "@SATIR_ID"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = SubSatirNo++,
                                ParametreAdi = "@ACIKLAMA"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[0]._ToIntegerR(),
                                ParametreAdi = "@ITEM_ID"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[1]._ToIntegerR(),
                                ParametreAdi = "@BIRIM_ID"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[2]._ToDecimalR(),
                                ParametreAdi = "@MIKTAR"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[3]._ToString(),
                                ParametreAdi = "@LOT_NO"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[4]._ToIntegerR(),
                                ParametreAdi = "@CARI_ID"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = xss[5]._ToString(),
                                ParametreAdi = "@SATICI_KOD"
                            },
                            new KomutArgumanlari_
                            {
                                Parametre = clsTools.User.ambarBilgileri.DEPO_ID,
                                ParametreAdi = "@AMBAR_ID"
                            }
                                );

                            // Reads DEPO_STOK of the type-2 lot row with the same lot number. When
                            // _ToBooleanR does not give true, a reserve record is opened for this
                            // lot in the user's warehouse.
                            if (!MyConnect.Instance.ExecuteScalar(clsTools.YouConnect,
                                String.Format("select DEPO_STOK from LANRERO_{0}_SERILOT WHERE LOT_NO = @LOT_NO AND TURU = 2", clsTools.User.firmaBilgileri.FirmaKodu),
                                CommandType.Text,
                                new KomutArgumanlari_
                                {
                                    Parametre = xss[3]._ToString(),
                                    ParametreAdi = "@LOT_NO"
                                })._ToBooleanR())
                            {
                                List<clsSevkiyatLotlari_> lotAlanListesi = new List<clsSevkiyatLotlari_>();
                                lotAlanListesi.Add(new clsSevkiyatLotlari_
                                {
                                    UrunID = xss[0]._ToIntegerR(),
                                    BirimID = xss[1]._ToIntegerR(),
                                    Miktar = xss[2]._ToDecimalR(),
                                    Carpan1 = xs[3]._ToDecimalR(),
                                    Carpan2 = xs[4]._ToDecimalR(),
                                    LotNo = xss[3]._ToString(),
                                    CariID = xss[4]._ToIntegerR(),
                                    SaticiKodu = xss[5]._ToString(),
                                    Gui = Guid.NewGuid().ToString()
                                });

                                clsAmbarTransferCikis.Instance.YeniAmbarRezervKaydiAc(lotAlanListesi, clsTools.User.ambarBilgileri.DEPO_ID);
                            }
                        }
                        satirKayitDegerleri = null;
                    }
                }

                // Set again after the loop, so the line is not retried even when no source row was
                // found or no insert returned an ID.
                x.KayitEdilmis = true;
            }

            // Shows how many lines are still outstanding, meaning received differs from sent.
            lblParca.Text = String.Format("PARÇA: {0}", _kayitSatirlar.Count(x => x.Gonderilen != x.Alinan));
            dataGrid1.DataSource = tbl;

            // The style is rebuilt on every call so that checkbox changes and width changes take
            // effect.
            dataGrid1.TableStyles.Clear();
            {
                DataGridTableStyle StilDuzenle = new DataGridTableStyle();
                // DataGrid uses a table style only when MappingName equals the bound table's name.
                StilDuzenle.MappingName = tbl.TableName;
                {
                    // ss is the column position in tbl, so headings depend on the column order
                    // that ToDataTable produces from the model. Positions 1 to 7 get headings and
                    // widths, and any other position gets width 0, which hides it. Position 0 is
                    // always hidden. Position 1 is hidden when chkKodu is off and position 3 when
                    // chkAciklamasi is off, because those cases fall through to the else branch.
                    int ss = 0;
                    foreach (DataColumn cl in tbl.Columns)
                    {
                        DataGridTextBoxColumn yazi = new DataGridTextBoxColumn();
                        if (chkKodu.Checked && ss == 1)
                        {
                            yazi.HeaderText = "KODU";
                            yazi.Width = tt1;
                        }
                        else if (ss == 2)
                        {
                            yazi.HeaderText = "LOT NO";
                            yazi.Width = tt2;
                        }
                        else if (chkAciklamasi.Checked && ss == 3)
                        {
                            yazi.HeaderText = "AÇIKLAMASI";
                            yazi.Width = tt3;
                        }
                        else if (ss == 4)
                        {
                            yazi.HeaderText = "GÖNDERİLEN";
                            yazi.Width = tt4;
                        }
                        else if (ss == 5)
                        {
                            yazi.HeaderText = "ALINAN";
                            yazi.Width = tt5;
                        }
                        else if (ss == 6)
                        {
                            yazi.HeaderText = "BİRİM";
                            yazi.Width = tt6;
                        }
                        else if (ss == 7)
                        {
                            yazi.HeaderText = "MÜŞTERİ";
                            yazi.Width = tt7;
                        }
                        else
                            yazi.Width = 0;
                        yazi.MappingName = cl.ColumnName;
                        StilDuzenle.GridColumnStyles.Add(yazi);
                        ss++;
                    }
                    dataGrid1.TableStyles.Add(StilDuzenle);
                }
            }
        }

        /// <summary>
        /// Shows the address panel only under address tracking. The chosen address row is stored in
        /// lblAdres.Tag, which is what UrunGetir and AdresKaydiAta check.
        /// </summary>
        void AdresBilgisiAl()
        {
            pnlAdres.Visible = clsTools.User.ambarBilgileri.AdresliTakip;

            if (pnlAdres.Tag == null && clsTools.User.ambarBilgileri.AdresliTakip)
            {
                // The scanner is detached while the modal address dialog is open, so a scan cannot
                // start UrunGetir underneath it.
                BarkodKapatici();

                frmAdresKaydi frm = new frmAdresKaydi();
                frm.ShowDialog();

                // If no address is chosen, only a warning appears. lblAdres.Tag stays null and
                // scans are refused until Temizle prompts again.
                if (frm.AdresRow == null)
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İşlemlerin düzgün yürüyebilmesi için adres kaydı gereklidir.").ShowDialog();
                else
                {
                    lblAdres.Tag = frm.AdresRow;

                    // Address row column 2 is shown as text; AdresKaydiAta uses columns 0 (ID) and
                    // 1 (short description).
                    lblAdres.Text = frm.AdresRow[2]._ToString();
                }

                BarkodReferanslari();
            }
        }

        void mnKaydet_Click(object sender, EventArgs e)
        {
            // Confirmation is blocked while any line has received different from sent. For
            // example, one line with 10 sent and 8 received stops it.
            if (_kayitSatirlar.Count(x => x.Alinan != x.Gonderilen) > 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Tüm Satırlar Aktarılmadı.").ShowDialog();
                return;
            }
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "Gelen transfer onaylanacaktır.\nOnaylıyor musunuz?").ShowDialog() == DialogResult.Yes)
            {
                // Passes the header ID and the full line list, including the lines already written
                // by GridiDuzenle.
                clsAmbarTransferGiris.Instance.TransferOnay(_kayitBaslik[0]._ToIntegerR(), _kayitSatirlar);

                new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "TRANSFER KABUL EDİLDİ.").ShowDialog();

                Close();
            }
        }

        void mnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            // Manual entry runs through the same handling as a scanned barcode.
            UrunGetir(txtLotNo.Text);
        }

        /// <summary>
        /// Handler for both column checkboxes. Because it calls GridiDuzenle, it also saves any
        /// complete lines that are still pending.
        /// </summary>
        void duzen(object sender, EventArgs e)
        {
            GridiDuzenle();
        }

        private void tsEkraniKaydet_Click(object sender, EventArgs e)
        {
			// TableStyles[0] only exists after GridiDuzenle has run at least once.
			DataGridTableStyle tblStil = dataGrid1.TableStyles[0];

            for (int s = 0; s < tblStil.GridColumnStyles.Count; s++)
            {
                // Columns are matched by heading text. Hidden columns have no heading, so their tt
                // values keep their previous widths.
                if (tblStil.GridColumnStyles[s].Width > -1)
                {
                    if (tblStil.GridColumnStyles[s].HeaderText == "KODU")
                        tt1 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "AÇIKLAMASI")
                        tt3 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "LOT NO")
                        tt2 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "GÖNDERİLEN")
                        tt4 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "ALINAN")
                        tt5 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "BİRİM")
                        tt6 = tblStil.GridColumnStyles[s].Width;
                    else if (tblStil.GridColumnStyles[s].HeaderText == "MÜŞTERİ")
                        tt7 = tblStil.GridColumnStyles[s].Width;
                }
            }

            // Indices 1..7 must match the mapping in KolonDegerleriniGetir.
            List<clsEkranKayit.TabloKolonlari> benimDegerlerim = new List<clsEkranKayit.TabloKolonlari>();
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 1, Genislik = tt1 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 2, Genislik = tt2 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 3, Genislik = tt3 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 4, Genislik = tt4 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 5, Genislik = tt5 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 6, Genislik = tt6 });
            benimDegerlerim.Add(new clsEkranKayit.TabloKolonlari { Index = 7, Genislik = tt7 });

            clsEkranKayit.Instance.TabloSabitKayit(clsEkranKayit.Tablolar._DepoTransferi_Giris_frmTransferKabul, benimDegerlerim);
        }

        /// <summary>
        /// Loads saved widths by index and ignores indices outside 1..7. When nothing is saved, it
        /// uses defaults. When only some indices are saved, the others keep their current values,
        /// which are 0 on first load and therefore hidden.
        /// </summary>
        void KolonDegerleriniGetir()
        {
            List<clsEkranKayit.TabloKolonlari> hgf = clsEkranKayit.Instance.TabloSabitKayitGetir(clsEkranKayit.Tablolar._DepoTransferi_Giris_frmTransferKabul);

            if (hgf.Count > 0)
            {
                foreach (clsEkranKayit.TabloKolonlari xg in hgf)
                {
                    if (xg.Index == 1)
                    {
                        tt1 = xg.Genislik;
                    }
                    else if (xg.Index == 2)
                    {
                        tt2 = xg.Genislik;
                    }
                    else if (xg.Index == 3)
                    {
                        tt3 = xg.Genislik;
                    }
                    else if (xg.Index == 4)
                    {
                        tt4 = xg.Genislik;
                    }
                    else if (xg.Index == 5)
                    {
                        tt5 = xg.Genislik;
                    }
                    else if (xg.Index == 6)
                    {
                        tt6 = xg.Genislik;
                    }
                    else if (xg.Index == 7)
                    {
                        tt7 = xg.Genislik;
                    }
                }
            }
            else
            {
                // Default widths, used only when no saved layout exists.
                tt1 = 80;
                tt2 = 100;
                tt3 = 100;
                tt4 = 60;
                tt5 = 60;
                tt6 = 100;
                tt7 = 60;
            }
        }

        /// <summary>
        /// Opens the multiplier dialog for the current row, using the values read through
        /// Veri_Getir_Int(11) and Veri_Getir_Double(5).
        /// </summary>
        private void dataGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (dataGrid1.DataSource != null)
            {
                // Checks that the bound list has rows before reading the current row.
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    new EVSAZO.KontrolluIslemler.frmCarpanMiktarlari(dataGrid1.Veri_Getir_Int(11), dataGrid1.Veri_Getir_Double(5)).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Handles one lot barcode. The scanner is detached on entry and attached again on every
        /// exit path, so a second scan cannot re-enter while a dialog is open.
        /// </summary>
        void UrunGetir(string barkod)
        {
            BarkodKapatici();

            // Under address tracking, a scan needs an address row, because AdresKaydiAta reads
            // from lblAdres.Tag.
            if (clsTools.User.ambarBilgileri.AdresliTakip && lblAdres.Tag == null)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Adres kaydı olmadan ürün okutamazsınız.").ShowDialog();

                BarkodReferanslari();
                return;
            }

            // tmp ends as the ID of the last line carrying this lot, or 0 when no line matches. A
            // value of 0 selects the unknown-lot branch.
            int tmp = 0;
            foreach (var x in _kayitSatirlar.Where(x => x.LotNo == barkod).ToList())
            {
                // If any matching line is already read or saved, the whole scan is rejected.
                if (x.Okundu || x.KayitEdilmis)
                {
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Okuttuğunuz barkod önceden okutulmuştur.").ShowDialog();

                    BarkodReferanslari();
                    return;
                }

                tmp = x.ID; //satir idsi
            }

            if (tmp > 0)
            {
                // In fast mode, received is set equal to sent without asking, so the following
                // GridiDuzenle saves the line at once. Only the first line with this lot number is
                // updated.
                if (clsTools.HizliFrm)
                {
                    // Example: sent 12 makes received 12.
                    _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Alinan = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Gonderilen;

                    // The address record is built after Alinan is set, because it copies Alinan as
                    // its quantity.
                    if (clsTools.User.ambarBilgileri.AdresliTakip)
                        AdresKaydiAta(barkod);

                    _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Okundu = true;

                    GridiDuzenle();
                }
                else
                {
                    // Otherwise a dialog pre-filled with the sent quantity asks for the received
                    // amount. Okundu is not set on this path, so the lot can be scanned again
                    // while its line is unsaved.
                    frmOkutulanLotBilgisi frm = new frmOkutulanLotBilgisi();
                    frm._sevkiyatLotu = new clsSevkiyatLotlari_
                    {
                        LotNo = barkod,
                        Miktar = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Gonderilen._ToDecimalR(),
                        Kodu = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Kodu,
                        Aciklamasi = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Aciklamasi,
                        Birim = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Birim,
                        CariBilgisi = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Cari
                    };
                    frm.ShowDialog();

                    if (frm._islemYapildi)
                    {
                        // If the entered amount equals sent, GridiDuzenle saves the line.
                        // Otherwise the line stays in the grid and confirmation stays blocked.
                        _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Alinan = frm._sevkiyatLotu.Miktar._ToDoubleR();

                        if (clsTools.User.ambarBilgileri.AdresliTakip)
                            AdresKaydiAta(barkod);

                        GridiDuzenle();
                    }
                }
            }
            else
            {

                // For an unknown lot, this lists each warehouse where the lot's total quantity is
                // positive, using the lot number as a parameter.
                var tblAmbar = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                    string.Format("select AMBAR, sum([ANA MİKTAR]) mkt from dbo.LotListesi{0} where LOT_NO = @LOT_NO group by AMBAR HAVING sum([ANA MİKTAR]) > 0",
                    clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                    new KomutArgumanlari_
                    {
                        Parametre = barkod,
                        ParametreAdi = "@LOT_NO"
                    });

                StringBuilder sb = new StringBuilder();

                foreach (DataRow xx in tblAmbar.Rows)
                {
                    sb.AppendLine(String.Format("Okutulan lot ({0}) {1} ambarında bulunmaktadır.", barkod, xx[0]._ToString()));
                }

                // One line per warehouse found; when there are none, the message says the lot is
                // not in the system.
                if (tblAmbar.Rows.Count > 0)
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, sb.ToString()).ShowDialog();
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, String.Format("Okutulan lot ({0}) sistemde bulunmamaktadır.", barkod)).ShowDialog();
            }

            // Attaches the scanner again after a known-lot or unknown-lot scan; the early returns
            // do this themselves.
            BarkodReferanslari();
        }

        private void frmTransferKabul_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching on close stops further scan events from reaching this form.
            BarkodKapatici();
        }

        /// <summary>
        /// Builds the address record for the first line with this lot. It needs lblAdres.Tag to be
        /// a DataRow and the unit row for the line's BirimID to exist, because it reads
        /// tbl.Rows[0]. FSATIR_ID stays 0 until GridiDuzenle inserts the line and fills it in.
        /// </summary>
        void AdresKaydiAta(string barkod)
        {
            DataTable tbl =
                EVSAZO.MyConnect.Instance.ExecuteReader
                (clsTools.YouConnect,
                    String.Format("select CARPAN1, CARPAN2, ITEM_ID from LANRERO_{0}_MALZEME_BIRIMI where ID = {1}",
                    clsTools.User.firmaBilgileri.FirmaKodu,
                    _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).BirimID),
                    CommandType.Text);

            DataRow tblAdres = lblAdres.Tag as DataRow;

            // TIP 52 matches the TURU 52 of the rows that GridiDuzenle inserts.
            _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).AdresKaydi = new clsSevkiyatvol2
            {
                ADRESID = tblAdres[0]._ToIntegerR(),
                AMBAR_ID = clsTools.User.ambarBilgileri.DEPO_ID,
                BIRIM_ID = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).BirimID,
                CARPAN_1 = tbl.Rows[0][0]._ToIntegerR(),
                CARPAN_2 = tbl.Rows[0][1]._ToIntegerR(),
                ITEM_ID = tbl.Rows[0][2]._ToIntegerR(),
                FSATIR_ID = 0,
                G_C = false,
                KISA_ACIKLAMA = tblAdres[1]._ToString(),
                UZUN_ACIKLAMA = lblAdres.Text,
                ID = 0,
                LOT_ID = 0,
                LOT_NO = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).LotNo,
                MIKTAR = _kayitSatirlar.FirstOrDefault(x => x.LotNo == barkod).Alinan,
                PERSONEL = clsTools.User.ID,
                SAYIM_ID = 0,
                SIPARIS_SID = 0,
                TALEP_ID = 0,
                TARIH = DateTime.Now,
                TIP = 52
            };
        }

        void btnAdresiTemizle_Click(object sender, EventArgs e)
        {
            // Clearing the Tag makes UrunGetir refuse scans until AdresBilgisiAl stores a new
            // address.
            lblAdres.Text = "";
            lblAdres.Tag = null;

            AdresBilgisiAl();
        }

        /// <summary>
        /// Attaches a scan handler for the configured terminal type. Each call adds a handler, so
        /// it must follow a BarkodKapatici call to avoid handling one scan twice.
        /// </summary>
        void BarkodReferanslari()
        {
            switch (EVSAZO.clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60_9002:
                    Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                    clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);

                    // A fresh component is created above, so the handler is attached to that new
                    // instance.
                    this.Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    clsIntermec.Instance.barkodAyarlayici(out bcr);

                    bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // Initialises the reader only if BarkodKapatici has not left it initialised. A
                    // fresh handler delegate is attached each time.
                    if (!isReaderInitiated)
                    {
                        isReaderInitiated = myScanSampleAPI.InitReader();
                    }

                    myScanSampleAPI.StartRead(false);

                    myReadNotifyHandler = new EventHandler(myReader_ReadNotify);


                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Undoes BarkodReferanslari for the configured terminal type. Removing a new delegate for
        /// the same method removes the one that was added.
        /// </summary>
        void BarkodKapatici()
        {
            switch (EVSAZO.clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60_9002:
                    this.Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                    clsIntermec.Instance.barkodKapatici(bcr);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // Only tears down an initialised reader and clears the flag, so the next
                    // attach runs InitReader again.
                    if (isReaderInitiated)
                    {
                        isReaderInitiated = false;

                        myScanSampleAPI.DetachReadNotify();

                        myScanSampleAPI.DetachStatusNotify();

                        myScanSampleAPI.TermReader();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Honeywell decode handler: a successful decode goes to UrunGetir, timeouts and other
        /// decode errors play the failure sound, and a cancel is ignored. Any exception thrown
        /// while handling is shown in a MessageBox titled OKUTMA HATASI.
        /// </summary>
        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Success)
                {
                    UrunGetir(e.Message);
                }
                else if (e.DecodeException != null)
                {
                    switch (e.DecodeException.ResultCode)
                    {
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanTimeOut:
                            Barkod.Play(SoundTypes.ScanFailure);
                            new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                            break;
                        case HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.ScanCancel:
                            break;

                        default:
                            Barkod.Play(SoundTypes.ScanFailure);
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

        void txtLotNo_TextChanged(object sender, EventArgs e)
        {
        }

        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            // Carriage returns become spaces and are trimmed away, so "LOT123\r" becomes "LOT123".
            string str1 = bre.strDataBuffer.Replace('\r', ' ').Trim();

            UrunGetir(str1);
        }

        /// <summary>
        /// Motorola read notification. It can arrive off the UI thread, so it re-invokes itself
        /// through Invoke and returns.
        /// </summary>
        void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new Object[2] { Sender, e });

                return;
            }


            Symbol.Barcode.ReaderData TheReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            switch (TheReaderData.Result)
            {
                case Symbol.Results.SUCCESS:

                    string str = TheReaderData.Text;

                    // The reader is torn down before the scan is handled. Afterwards it is
                    // attached again and a new read is started, so the next scan can arrive.
                    BarkodKapatici();
                    UrunGetir(str);

                    BarkodReferanslari();

                    myScanSampleAPI.StartRead(false);
                    break;

                case Symbol.Results.CANCELED:
                    // On cancel, the current read is stopped and a new one started.
                    myScanSampleAPI.StopRead();

                    myScanSampleAPI.StartRead(false);
                    break;

                // When the reader is not ready, this simply starts another read.
                case Symbol.Results.E_READER_NOT_READY:
                    myScanSampleAPI.StartRead(false);
                    break;

                default:

                    string str1 = "Read Failed\nResult = " + TheReaderData.Result.ToString();

                    System.Windows.Forms.MessageBox.Show(str1,
                        "KULLANICI BİLGİSİ", MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button2);

                    // A FAILURE result closes the form after both messages; other errors only show
                    // the first message.
                    if (TheReaderData.Result == Symbol.Results.FAILURE)
                    {
                        System.Windows.Forms.MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure",
                            "KULLANICI BİLGİSİ", MessageBoxButtons.OK,
                            MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button2);
                        this.Close();
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer components are added, so this check avoids a
            // null call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The menu has ONAYLA (mnKaydet) and KAPAT (mnKapat). The PARAMETRELER
        /// tab holds the header info and the KODU/AÇIKLAMASI checkboxes, both wired to duzen. The
        /// SATIRLAR tab holds the address panel, the grid with its Ekranı Kaydet context menu, and
        /// the lot entry box with the part count.
        /// </summary>
        void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnKaydet = new System.Windows.Forms.MenuItem();
            this.mnKapat = new System.Windows.Forms.MenuItem();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkAciklamasi = new System.Windows.Forms.CheckBox();
            this.chkKodu = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.tsEkraniKaydet = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlAdres = new System.Windows.Forms.Panel();
            this.btnAdresiTemizle = new System.Windows.Forms.Button();
            this.lblAdres = new System.Windows.Forms.Label();
            this.lblParca = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlAdres.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnKaydet);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            // 
            // mnKaydet
            // 
            this.mnKaydet.Text = "ONAYLA";
            this.mnKaydet.Click += new System.EventHandler(this.mnKaydet_Click);
            // 
            // mnKapat
            // 
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new System.EventHandler(this.mnKapat_Click);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(165, 16);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 21);
            this.btnAra.TabIndex = 31;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(4, 16);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(194, 21);
            this.txtLotNo.TabIndex = 30;
            this.txtLotNo.TextChanged += new System.EventHandler(this.txtLotNo_TextChanged);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(0, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 14);
            this.label2.Text = "LOT BARKODUNU OKUTUNUZ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            this.tabControl1.TabIndex = 34;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkAciklamasi);
            this.tabPage1.Controls.Add(this.chkKodu);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "PARAMETRELER";
            // 
            // chkAciklamasi
            // 
            this.chkAciklamasi.Location = new System.Drawing.Point(7, 85);
            this.chkAciklamasi.Name = "chkAciklamasi";
            this.chkAciklamasi.Size = new System.Drawing.Size(137, 20);
            this.chkAciklamasi.TabIndex = 2;
            this.chkAciklamasi.Text = "AÇIKLAMASI";
            this.chkAciklamasi.CheckStateChanged += new System.EventHandler(this.duzen);
            // 
            // chkKodu
            // 
            this.chkKodu.Checked = true;
            this.chkKodu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKodu.Location = new System.Drawing.Point(7, 59);
            this.chkKodu.Name = "chkKodu";
            this.chkKodu.Size = new System.Drawing.Size(137, 20);
            this.chkKodu.TabIndex = 2;
            this.chkKodu.Text = "KODU";
            this.chkKodu.CheckStateChanged += new System.EventHandler(this.duzen);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblBilgi);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 53);
            // 
            // lblBilgi
            // 
            this.lblBilgi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBilgi.Location = new System.Drawing.Point(64, 3);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(173, 47);
            this.lblBilgi.Text = ": {0}\r\n: {1}\r\n: {2}";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 47);
            this.label1.Text = "Depo\r\nTarihi\r\nPersonel";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGrid1);
            this.tabPage2.Controls.Add(this.pnlAdres);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.ContextMenu = this.contextMenu1;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 43);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 148);
            this.dataGrid1.TabIndex = 4;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.tsEkraniKaydet);
            // 
            // tsEkraniKaydet
            // 
            this.tsEkraniKaydet.Text = "Ekranı Kaydet";
            this.tsEkraniKaydet.Click += new System.EventHandler(this.tsEkraniKaydet_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnAra);
            this.panel2.Controls.Add(this.txtLotNo);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.lblParca);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 191);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 54);
            // 
            // pnlAdres
            // 
            this.pnlAdres.Controls.Add(this.lblAdres);
            this.pnlAdres.Controls.Add(this.btnAdresiTemizle);
            this.pnlAdres.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAdres.Location = new System.Drawing.Point(0, 0);
            this.pnlAdres.Name = "pnlAdres";
            this.pnlAdres.Size = new System.Drawing.Size(240, 43);
            // 
            // btnAdresiTemizle
            // 
            this.btnAdresiTemizle.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAdresiTemizle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnAdresiTemizle.Location = new System.Drawing.Point(182, 0);
            this.btnAdresiTemizle.Name = "btnAdresiTemizle";
            this.btnAdresiTemizle.Size = new System.Drawing.Size(58, 43);
            this.btnAdresiTemizle.TabIndex = 0;
            this.btnAdresiTemizle.Text = "Temizle";
            this.btnAdresiTemizle.Click += new System.EventHandler(this.btnAdresiTemizle_Click);
            // 
            // lblAdres
            // 
            this.lblAdres.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblAdres.Location = new System.Drawing.Point(7, 0);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new System.Drawing.Size(169, 39);
            this.lblAdres.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblParca
            // 
            this.lblParca.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblParca.Location = new System.Drawing.Point(4, 1);
            this.lblParca.Name = "lblParca";
            this.lblParca.Size = new System.Drawing.Size(145, 14);
            this.lblParca.Text = "PARÇA: {0}";
            // 
            // frmTransferKabul
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Menu = this.mainMenu1;
            this.Name = "frmTransferKabul";
            this.Text = "TRANSFER KABUL";
            this.Load += new System.EventHandler(this.frmTransferKabul_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTransferKabul_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlAdres.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnKaydet;
        private System.Windows.Forms.MenuItem mnKapat;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkAciklamasi;
        private System.Windows.Forms.CheckBox chkKodu;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem tsEkraniKaydet;
        private System.Windows.Forms.Panel pnlAdres;
        private System.Windows.Forms.Label lblAdres;
        private System.Windows.Forms.Button btnAdresiTemizle;
        private System.Windows.Forms.Label lblParca;
    }
}
