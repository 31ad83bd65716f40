/*
 * Tests lot-based warehouse transfers end to end against a database seeded by Veriler. The tests
 * cover scanning lots into the exit form and saving a transfer slip, and rejecting duplicate,
 * already transferred and unknown lots. They also cover accepting an incoming transfer at the
 * address-tracked branch warehouse. Each test opens its own Sunucu in a using block, seeds it,
 * drives the forms through Ui calls and answers dialogs with lambdas assigned to Ui.Diyalog.
 * Results are checked against the asserted message lists and by querying the slip, lot, address
 * and reservation tables, with Stok and Say as the query helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO._DepoTransferi.Giris;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;
using LANRITIA.Ekranlar.AmbarTransfer.Giris;
using Xunit;

namespace LANRERO.Tests
{
    // Lot-based warehouse transfer: sent from MERKEZ DEPO (1) with frmCikisIslemleri,
    // received at ŞUBE DEPO (2, addresses tracked) with frmGelenTransferler and frmTransferKabul.
    public class AmbarTransferTests
    {
        // Item 100 (lots, unit ADET); in MERKEZ DEPO lots L1 (10, warehouse stock), L2 (5, reserved for a
        // customer) and L3 (7); lot L9 came in and went out again. User 2 "sube" works at ŞUBE DEPO, address ADR-20.
        static void Veriler(Sunucu db)
        {
            db.GirisYap();
            db.Calistir("UPDATE LANRERO_AMBARLAR SET LOGO_KODU = KODU");
            // Only warehouse 2 gets address tracking, which is why the acceptance test must choose
            // target address ADR-20 before its lots can be read.
            db.Calistir("UPDATE LANRERO_AMBARLAR SET ADRESLEMELI_TAKIP = 1 WHERE ID = 2");
            db.Calistir("INSERT INTO LANRERO_KULLANICILAR (ID, KULLANICI_ADI, SIFRESI, UNVAN, DURUMU, FIRMA_ID, DEPO_ID, TURU) VALUES (2, 'sube', '1', 'ŞUBE SORUMLUSU', 1, 1, 2, 1)");
            // Builds a five-level address chain, each row pointing at the one before it through
            // its *_ID column. The last row (ID 20, barcode ADR-20) is the address the acceptance
            // scans, and its path A/C1/K1/KAT1/R20 is the KISA_ACIKLAMA asserted later.
            db.Calistir("INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 2)");
            db.Calistir("INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, 'C1', 1)");
            db.Calistir("INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, 'K1', 1)");
            db.Calistir("INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, 'KAT1', 1)");
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (20, 'R20', 1, 'ADR-20')");
            db.Calistir("INSERT INTO LANRERO_001_CARILER (ID, KODU, ACIKLAMASI) VALUES (7, 'C7', 'YEDİ LTD')");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (100, 'URN-1', 'LOTLU ÜRÜN', 1000, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (1000, 100, 'ADET', 1, 1)");
            // L1 has DEPO_STOK = 1 and no customer. L2 on the next line has DEPO_STOK = 0,
            // customer 7 and SATICI_KOD S-7, which the acceptance test expects to reappear in
            // warehouse 2's reservation.
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C, CARI_ID, DEPO_STOK) VALUES (2, 100, 1000, 10, 'L1', 1, 0, 0, 1)");
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C, CARI_ID, SATICI_KOD, DEPO_STOK) VALUES (2, 100, 1000, 5, 'L2', 1, 0, 7, 'S-7', 0)");
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (30, 100, 1000, 7, 'L3', 1, 0)");
            // L9 has an in row (G_C 0) and an out row (G_C 1) of 4 each, netting to zero, so
            // scanning it is rejected as already transferred.
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (30, 100, 1000, 4, 'L9', 1, 0)");
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (31, 100, 1000, 4, 'L9', 1, 1)");
            // Reserves all 5 of L2 for customer 7 in warehouse 1; the exit test expects this
            // MIKTAR to fall to 0 once L2 is shipped.
            db.Calistir("INSERT INTO LANRERO_001_AMBAR_REZERV (AMBAR_ID, ITEM_ID, BIRIM_ID, LOT_NO, MIKTAR, CARI_ID) VALUES (1, 100, 1000, 'L2', 5, 7)");
        }

        /// <summary>
        /// Sums [ANA MİKTAR] from the LotListesi001 view for one warehouse and lot; ISNULL turns an
        /// empty result into 0, so a lot with no rows reads as zero stock.
        /// </summary>
        static double Stok(Sunucu db, int ambar, string lot)
        {
            return Convert.ToDouble(db.Deger(string.Format("SELECT ISNULL(SUM([ANA MİKTAR]), 0) FROM LotListesi001 WHERE AMBAR_ID = {0} AND LOT_NO = '{1}'", ambar, lot)));
        }

        /// <summary>
        /// Runs a scalar query, in these tests always a COUNT(*), and converts its single value to
        /// int.
        /// </summary>
        static int Say(Sunucu db, string sorgu)
        {
            return Convert.ToInt32(db.Deger(sorgu));
        }

        // The lot-detail dialog is confirmed as it comes (the lot's whole quantity).
        static void LotDiyalogu(Form d)
        {
            // Any other dialog type is ignored here, so callers answer those themselves before or
            // after calling this.
            if (d is frmOkutulanLotBilgisi)
                Ui.Invoke(d, "btnKaydet_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Scans L1, L2 and L3 into the exit form, deletes the L3 line, saves, and checks that only
        /// L1 and L2 leave warehouse 1 for warehouse 2, together with L2's reservation.
        /// </summary>
        [Fact]
        public void Lotlar_secilen_depoya_sevk_edilir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                Ui.Mesajlar.Clear();
                List<string> diyaloglar = new List<string>();
                // Each dialog's type name is recorded before the lot dialog is confirmed, so three
                // scans must have opened exactly three dialogs.
                Ui.Diyalog = d => { diyaloglar.Add(d.GetType().Name); LotDiyalogu(d); };
                frmCikisIslemleri f = null;
                Ui.Run(() => { f = new frmCikisIslemleri(); f.Show(); });
                Ui.Scan("L1");
                Ui.Scan("L2");
                Ui.Scan("L3");
                Assert.Equal(3, diyaloglar.Count);

                // the line of L3 goes again
                Ui.Run(() =>
                {
                    DataGrid grid = (DataGrid)Ui.Field(f, "dataGrid1");
                    // Row index 2 is the third scanned lot, L3; deleting it drops the part counter
                    // from 3 to 2.
                    grid.CurrentRowIndex = 2;
                    Ui.Invoke(f, "lblSatirSil_Click", null, EventArgs.Empty);
                    Assert.Equal("PARÇA: 2", ((Label)Ui.Field(f, "lblParca")).Text);
                    // Saving first asks for confirmation; the first message asserted below is that
                    // question, naming the target warehouse, and the second reports the slip
                    // number.
                    Ui.Invoke(f, "mnKaydet_Click", null, EventArgs.Empty);
                });
                Assert.Equal("Sevkiyat fişi kaydedilen miktarlarca [SUB] ŞUBE DEPO deposuna sevk edilecektir.\nOnaylıyor musunuz?", Ui.Mesajlar[0]);
                Assert.Equal("5152000001 NOLU TRANSFER FİŞİ KAYDEDİLDİ.", Ui.Mesajlar[1]);
                // After a successful save the exit form is no longer visible.
                Ui.Run(() => Assert.False(f.Visible));

                // Exactly one header must exist with source 1, target 2, TERMINAL_ALINDI and
                // TALEP_MI at 0, and sender user 1.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 5152 AND AMBAR_ID1 = 1 AND AMBAR_ID2 = 2 AND TERMINAL_ALINDI = 0 AND TALEP_MI = 0 AND GONDEREN_PERSONEL_ID = 1"));
                Assert.Equal(2, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FSATIR WHERE TURU = 51 AND AMBAR_ID = 1 AND ITEM_ID = 100"));
                // One out row (G_C = 1) each for L1 and L2, each with a quantity equal to its slip
                // line; L3 has none because its line was deleted.
                Assert.Equal(2, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SERILOT AS SL INNER JOIN LANRERO_001_FSATIR AS FS ON SL.SATIR_ID = FS.ID WHERE SL.TURU = 51 AND SL.G_C = 1 AND SL.LOT_NO IN ('L1', 'L2') AND SL.MIKTAR = FS.MIKTAR"));
                // L1 (10) and L2 (5) fall to 0 in warehouse 1, while L3 keeps its 7.
                Assert.Equal(0, Stok(db, 1, "L1"));
                Assert.Equal(0, Stok(db, 1, "L2"));
                Assert.Equal(7, Stok(db, 1, "L3"));
                Assert.Equal("S-7", db.Deger("SELECT SATICI_KOD FROM LANRERO_001_SERILOT WHERE TURU = 51 AND LOT_NO = 'L2'"));
                // the reservation of L2 leaves MERKEZ DEPO with it
                Assert.Equal(0.0, Convert.ToDouble(db.Deger("SELECT MIKTAR FROM LANRERO_001_AMBAR_REZERV WHERE AMBAR_ID = 1 AND LOT_NO = 'L2'")));
            }
        }

        /// <summary>
        /// With clsTools.HizliFrm on, no scan may open a dialog (the handler throws). A repeated
        /// L1, the netted-out L9 and the unknown YOK-1 are each rejected with their own message,
        /// and only the first L1 stays on the form.
        /// </summary>
        [Fact]
        public void Stokta_olmayan_lot_alinmaz_hizli_formda_lot_diyalogu_acilmaz()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                Ui.Mesajlar.Clear();
                Ui.Diyalog = d => { throw new InvalidOperationException("dialog " + d.GetType().Name); };
                frmCikisIslemleri f = null;
                // HizliFrm is static, so the finally block resets it and closes the form even when
                // an assertion fails, leaving later tests unaffected.
                clsTools.HizliFrm = true;
                try
                {
                    Ui.Run(() => { f = new frmCikisIslemleri(); f.Show(); });
                    Ui.Scan("L1");
                    Ui.Scan("L1");
                    Ui.Scan("L9");
                    Ui.Scan("YOK-1");
                    Assert.Equal(new[] { "Okutulan lot (L1) listede bulunmaktadır.", "Okutulan lot (L9) daha önce transferi yapılmıştır.", "Okutulan lot (YOK-1) sistemde bulunmamaktadır." }, Ui.Mesajlar);
                    Ui.Run(() => Assert.Equal("PARÇA: 1", ((Label)Ui.Field(f, "lblParca")).Text));
                }
                finally
                {
                    clsTools.HizliFrm = false;
                    Ui.Run(() => f.Close());
                }
            }
        }

        /// <summary>
        /// Creates a transfer of L1 and L2 directly through clsAmbarTransferCikis and logs in as
        /// the branch user. It then finds the slip in the incoming list and accepts it after
        /// choosing an address and scanning both lots.
        /// </summary>
        [Fact]
        public void Gelen_transfer_lotlari_okutulup_adrese_alinir_ve_kabul_edilir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                // MERKEZ DEPO sends L1 and L2
                List<clsSevkiyatLotlari_> lotlar = new List<clsSevkiyatLotlari_> { clsAmbarTransferCikis.Instance.LotBilgisiGetir("L1"), clsAmbarTransferCikis.Instance.LotBilgisiGetir("L2") };
                int fisID;
                clsAmbarTransferCikis.Instance.AmbarTransferFisEkle(lotlar, 2, out fisID);
                Assert.True(fisID > 0);

                // From here the session is user 2 at warehouse 2, so the incoming list shows the
                // slip and the acceptance records personnel 2.
                Assert.True(EVSAZO.Kullanici.clsKullanicilar.Ornekle.sistemLogin("sube", "1"));
                Ui.Mesajlar.Clear();

                // the incoming transfers; a lot search with one hit opens its acceptance
                List<string> acilanlar = new List<string>();
                // First pass: backing out of the address dialog produces the address-required
                // message, and the acceptance form is closed once the address dialog has been
                // seen. This pass therefore only records, without duplicates, which forms open.
                Ui.Diyalog = d =>
                {
                    if (!acilanlar.Contains(d.GetType().Name))
                        acilanlar.Add(d.GetType().Name);
                    if (d is frmAdresKaydi)
                        Ui.Invoke(d, "btnGeri_Click", null, EventArgs.Empty);
                    else if (d is frmTransferKabul && acilanlar.Contains("frmAdresKaydi"))
                        d.Close();
                };
                frmGelenTransferler liste = null;
                DataRow baslik = null;
                Ui.Run(() =>
                {
                    liste = new frmGelenTransferler();
                    liste.Show();
                    // _dt holds the incoming slips. Its single row, sent from MERKEZ DEPO by DEPO
                    // SORUMLUSU, is kept as baslik so that the acceptance can be opened on it
                    // directly later.
                    DataTable gelenler = (DataTable)Ui.Field(liste, "_dt");
                    Assert.Equal(1, gelenler.Rows.Count);
                    Assert.Equal("MERKEZ DEPO", gelenler.Rows[0]["DEPO"]);
                    Assert.Equal("DEPO SORUMLUSU", gelenler.Rows[0]["PERSONEL"]);
                    baslik = gelenler.Rows[0];
                    ((TextBox)Ui.Field(liste, "txtLotNo")).Text = "L2";
                    Ui.Invoke(liste, "btnAra_Click", null, EventArgs.Empty);
                    liste.Close();
                });
                Assert.Contains("frmAdresKaydi", acilanlar);
                Assert.Contains("frmTransferKabul", acilanlar);
                Assert.Equal(new[] { "İşlemlerin düzgün yürüyebilmesi için adres kaydı gereklidir." }, Ui.Mesajlar);
                Ui.Mesajlar.Clear();

                // the acceptance: target address, then the lots
                Ui.Diyalog = d =>
                {
                    // Second pass: the address dialog gets barcode ADR-20 and is searched and
                    // confirmed, then any lot dialog is confirmed with the lot's full quantity.
                    if (d is frmAdresKaydi)
                    {
                        ((TextBox)Ui.Field(d, "txtAdresBarkod")).Text = "ADR-20";
                        Ui.Invoke(d, "btnAra_Click", null, EventArgs.Empty);
                        Ui.Invoke(d, "btnOnayla_Click", null, EventArgs.Empty);
                    }
                    LotDiyalogu(d);
                };
                frmTransferKabul kabul = null;
                // The header row taken from the incoming list is handed to the form before Show.
                Ui.Run(() => { kabul = new frmTransferKabul(); kabul._kayitBaslik = baslik; kabul.Show(); });
                Ui.Scan("L1");
                // Saving with only L1 read is refused with the not-all-lines message, and the form
                // stays usable for the further scans below.
                Ui.Run(() => Ui.Invoke(kabul, "mnKaydet_Click", null, EventArgs.Empty));   // L2 not read yet
                // The second L1 is a repeat, and L3 is in MERKEZ DEPO and not on this slip, so
                // both are rejected with their messages; L2 completes the slip and the next save
                // is confirmed.
                Ui.Scan("L1");
                Ui.Scan("L3");
                Ui.Scan("L2");
                Ui.Run(() => Ui.Invoke(kabul, "mnKaydet_Click", null, EventArgs.Empty));
                Assert.Equal(new[]
                {
                    "Tüm Satırlar Aktarılmadı.",
                    "Okuttuğunuz barkod önceden okutulmuştur.",
                    "Okutulan lot (L3) MERKEZ DEPO ambarında bulunmaktadır." + Environment.NewLine,
                    "Gelen transfer onaylanacaktır.\nOnaylıyor musunuz?",
                    "TRANSFER KABUL EDİLDİ.",
                }, Ui.Mesajlar);

                // Both lots now stand in warehouse 2 at their full quantities: L1 10 and L2 5.
                Assert.Equal(10, Stok(db, 2, "L1"));
                Assert.Equal(5, Stok(db, 2, "L2"));
                Assert.Equal(2, Say(db, string.Format("SELECT COUNT(*) FROM LANRERO_001_FSATIR WHERE BASLIK_ID = {0} AND TURU = 52 AND AMBAR_ID = 2", fisID)));
                // Each accepted lot gets an in row (G_C 0) at address 20 with its full quantity, a
                // link to its slip line and the path built from the five address levels.
                Assert.Equal(2, Say(db, "SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI WHERE ADRESID = 20 AND G_C = 0 AND TIP = 52 AND AMBAR_ID = 2 AND FSATIR_ID > 0 AND KISA_ACIKLAMA = 'A/C1/K1/KAT1/R20' AND ((LOT_NO = 'L1' AND MIKTAR = 10) OR (LOT_NO = 'L2' AND MIKTAR = 5))"));
                // The header is marked as taken by user 2 with a timestamp, which is why
                // GelenTransferler no longer returns it at the end.
                Assert.Equal(1, Say(db, string.Format("SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID = {0} AND TERMINAL_ALINDI = 1 AND TESLIM_ALACAK_PERSONEL_ID = 2 AND ALINMA_ZAMANI IS NOT NULL", fisID)));
                // only L2, which is not warehouse stock, gets a reservation at ŞUBE DEPO
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_AMBAR_REZERV WHERE AMBAR_ID = 2"));
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_AMBAR_REZERV WHERE AMBAR_ID = 2 AND LOT_NO = 'L2' AND MIKTAR = 5 AND CARI_ID = 7 AND SATICI_KOD = 'S-7'"));
                Assert.Equal(0, clsAmbarTransferGiris.Instance.GelenTransferler().Rows.Count);
            }
        }
    }
}
