/*
 * Runs order-based warehouse work: goods receipt against purchase orders, picking and shipping
 * sales orders, and lot delivery from shelves. Seed helpers add items, a customer, shelves, orders
 * and earlier stock. Liste opens frmKontrolluIslem and selects orders, and a button on it opens
 * the working screen. Each later screen or dialog is scripted ahead as a Senaryo.Adim step named
 * by its form type, and s.Kontrol is called after the run. The tests then check Ui.Mesajlar, the
 * slip, lot and address rows, the screen's in-memory liste of clsOkunanUrun, and the printed text
 * read back from a Yazici port.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.AdresBilgisi;
using EVSAZO.Ekranlar.TeslimatIslemi;
using EVSAZO.KontrolluIslemler;
using EVSAZO.OrtakClasslar;
using EVSAZO.OrtakSayfalar;
using Xunit;
using KabulAdres = EVSAZO.KontrolluIslemler.KABUL.frmAdresBilgisi;
using CiftSiparis = EVSAZO.KontrolluIslemler.KABUL.frmCiftSiparis;
using KabulEkrani = EVSAZO.KontrolluIslemler.KABUL.frmAnaForm;
using OkunanUrunler = System.Collections.Generic.List<EVSAZO.KontrolluIslemler.KABUL.clsOkunanUrun>;
using SevkiyatEkrani = EVSAZO.KontrolluIslemler.SEVKIYAT.frmAnaForm;

namespace LANRERO.Tests
{
    // The open orders of frmKontrolluIslem, goods receipt against a purchase order
    // (KABUL.frmAnaForm), picking and shipping a sales order (SEVKIYAT.frmAnaForm, its slip printed), lot delivery
    // of a sales order (frmTeslimatIslemleri).
    public class KontrolluIslemTests
    {
        // Items: 10 lot-tracked (unit 100 ADET, barcode 8690000000100), 11 without lots (unit 110 KOLI = 12 ADET,
        // barcode 8690000000110, main unit 111 ADET). Shelves R1 (500) and R2 (501) in warehouse 1. Customer 1.
        static void Urunler(Sunucu db)
        {
            // Items 10 and 11, their units and barcodes come from the transfer tests' seed; this
            // method only adds the customer and shelves.
            TalepTransferTests.Urunler(db);
            // Shelf sections 500 and 501 have barcodes R1 and R2, which the tests scan and which
            // appear as ADRESID in the address assertions.
            db.Calistir(@"INSERT INTO LANRERO_001_CARILER (ID, KODU, ACIKLAMASI) VALUES (1, 'C1', 'ÖRNEK MÜŞTERİ');
INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1);
INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, '01', 1);
INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, '02', 1);
INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, '03', 1);
INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (500, 'R1', 1, 'R1');
INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (501, 'R2', 1, 'R2')");
        }

        // Order `id` of type `tur` (2 purchase, 1 sales) for customer 1 in warehouse 1, assigned to user 1; one line
        // per (line id, item, unit, quantity).
        static void Siparis(Sunucu db, int id, int tur, bool birebir, params object[][] satirlar)
        {
            // FIS_NO 'SIP-{id}' is what the order list shows and SiparisSec matches. BELGE_NO and
            // ACIKLAMASI are what the receipt and sales headers are expected to carry, and birebir
            // is stored as 1 or 0.
            db.Calistir(string.Format("INSERT INTO LANRERO_001_SIPARIS_B (ID, FIS_NO, BELGE_NO, ACIKLAMASI, CARI_ID, TARIH, AMBAR_ID, TUR, DEPO_PERSONELI, BIREBIR) VALUES ({0}, 'SIP-{0}', 'BLG-{0}', 'SİPARİŞ {0}', 1, GETDATE(), 1, {1}, 1, {2})", id, tur, birebir ? 1 : 0));
            foreach (object[] s in satirlar)
                db.Calistir(string.Format("INSERT INTO LANRERO_001_SIPARIS_S (ID, BASLIK_ID, ITEM_ID, BIRIM_ID, MIKTAR, BIRIM_FIYAT, TUTAR) VALUES ({0}, {1}, {2}, {3}, {4}, 1, {4})", s[0], id, s[1], s[2], s[3]));
        }

        // Stock in warehouse 1 from an earlier receipt (slip 900): item 10 lots L1 (5, shelf R1) and L2 (3: 2 on R1, 1 on R2).
        static void LotStogu(Sunucu db)
        {
            // The lots split the 8 ADET line as 5 L1 + 3 L2, and the address rows split the same 8
            // as L1 5 on 500, L2 2 on 500 and L2 1 on 501.
            db.Calistir(@"INSERT INTO LANRERO_001_FBASLIK (ID, FIS_NO, TARIH, SAAT, AMBAR_ID1, TUR) VALUES (900, 'ESKI', GETDATE(), 0, 1, 3);
INSERT INTO LANRERO_001_FSATIR (ID, BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2) VALUES (900, 900, 1, 3, 10, 100, 8, 1, 1, 1, 1);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (3, 900, 10, 100, 5, 'L1', 1, 0);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (3, 900, 10, 100, 3, 'L2', 1, 0);
INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID, LOT_NO) VALUES (500, 5, 10, 100, 1, 0, 3, 1, 1, 900, 'L1');
INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID, LOT_NO) VALUES (500, 2, 10, 100, 1, 0, 3, 1, 1, 900, 'L2');
INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID, LOT_NO) VALUES (501, 1, 10, 100, 1, 0, 3, 1, 1, 900, 'L2')");
        }

        static double Deger(Sunucu db, string tsql)
        {
            // Returned as double, so assertions like Assert.Equal(3, ...) compare the widened int
            // with it.
            return Convert.ToDouble(db.Deger(tsql));
        }

        // The order list of frmKontrolluIslem: marks the order with the given number.
        static void SiparisSec(frmKontrolluIslem f, string siparisNo)
        {
            DataGrid grid = (DataGrid)Ui.Field(f, "dataGrid1");
            DataTable tablo = (DataTable)grid.DataSource;
            // Single throws unless exactly one row carries that number, so a missing or duplicated
            // order fails here. Setting the row index before calling the click handler is what
            // makes that row the one it acts on.
            grid.CurrentRowIndex = tablo.Rows.IndexOf(tablo.Rows.Cast<DataRow>().Single(r => (string)r["SiparisNo"] == siparisNo));
            Ui.Invoke(f, "dataGrid1_Click", grid, EventArgs.Empty);
        }

        // Mono's DataGrid takes no current row before its tab has been shown: the user looks at the lines tab.
        static void Sekme(Form f, int sekme)
        {
            ((TabControl)Ui.Field(f, "tabControl1")).SelectedIndex = sekme;
        }

        /// <summary>
        /// secim is 0 for the receipt tests and 1 for the shipping and delivery tests; each given
        /// order is marked in turn on the UI thread.
        /// </summary>
        static frmKontrolluIslem Liste(int secim, params string[] siparisler)
        {
            frmKontrolluIslem f = null;
            Ui.Run(() =>
            {
                f = new frmKontrolluIslem(secim);
                f.Show();
                foreach (string siparis in siparisler)
                    SiparisSec(f, siparis);
            });
            return f;
        }

        static void Miktar(frmOkutulanUrun f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            // Types the quantity into frmOkutulanUrun and saves it.
            Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
        }

        // frmSeriLotSecimi: one lot and its quantity, then KAYDET.
        internal static void Lot(frmSeriLotSecimi f, string lot, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtLotNo")).Text = lot;
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            // The typed lot is added to the list first, then the dialog is saved.
            Ui.Invoke(f, "btnLotEkle_Click", null, EventArgs.Empty);
            Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
        }

        static void IrsaliyeNo(frmIrsNo f, string no)
        {
            ((TextBox)Ui.Field(f, "txtIrsNo")).Text = no;
            // The typed number becomes the saved slip's FIS_NO, as the IRS-1, IRS-7 and IRS-8
            // assertions expect.
            Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
        }

        // Stock of item 11 in warehouse 1 (no addresses): an earlier receipt of `koli` KOLI.
        static void LotsuzStok(Sunucu db, int koli)
        {
            // CARPAN2 12 makes each KOLI count as 12 ADET in the stock view: with koli = 10,
            // shipping 4 + 2 leaves (10 − 6) × 12 = 48.
            db.Calistir(string.Format(@"INSERT INTO LANRERO_001_FBASLIK (ID, FIS_NO, TARIH, SAAT, AMBAR_ID1, TUR) VALUES (901, 'ESKI2', GETDATE(), 0, 1, 3);
INSERT INTO LANRERO_001_FSATIR (ID, BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2) VALUES (901, 901, 1, 3, 11, 110, {0}, 0, 1, 1, 12)", koli));
        }

        [Fact]
        public void Satinalma_siparisinin_bir_kismi_lotuyla_rafa_kabul_edilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                Siparis(db, 100, 2, true, new object[] { 1001, 11, 110, 5 }, new object[] { 1002, 10, 100, 8 });
                frmKontrolluIslem f = Liste(0, "SIP-100");
                // Shelf R1 is scanned first, then each item on the address screen: 3 KOLI, and lot
                // LOT-A with 4. Then the address screen and the receipt are saved, and the waybill
                // number is given.
                s.Adim<KabulEkrani>(k => Senaryo.Okut("R1"))
                 .Adim<KabulAdres>(a => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "3"))
                 .Adim<KabulAdres>(a => Senaryo.Okut("8690000000100"))
                 .Adim<frmSeriLotSecimi>(l => Lot(l, "LOT-A", "4"))
                 .Adim<KabulAdres>(a => Ui.Invoke(a, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<KabulEkrani>(k => Ui.Invoke(k, "menuItem1_Click", null, EventArgs.Empty))
                 .Adim<frmIrsNo>(i => IrsaliyeNo(i, "IRS-1"));
                // btnBasla opens the receipt screen, and the steps above run as its dialogs
                // appear.
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty)); s.Kontrol();

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 3 AND FIS_NO = 'IRS-1' AND BELGE_NO = 'BLG-100' AND CARI_ID = 1 AND KAYDEDILDI = 1"));
                Assert.Equal(3, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 3 AND SIPARIS_SATIR_ID = 1001 AND SIPARIS_BASLIK_ID = 100"));
                Assert.Equal(4, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 3 AND G_C = 0 AND LOT_NO = 'LOT-A' AND SATIR_ID = (SELECT ID FROM LANRERO_001_FSATIR WHERE SIPARIS_SATIR_ID = 1002)"));
                Assert.Equal(3, Deger(db, "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI WHERE ADRESID = 500 AND G_C = 0 AND TIP = 3 AND ITEM_ID = 11"));
                Assert.Equal(4, Deger(db, "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI WHERE ADRESID = 500 AND G_C = 0 AND TIP = 3 AND LOT_NO = 'LOT-A'"));
                // 3 KOLI × 12 = 36 ADET of item 11 in stock.
                Assert.Equal(36, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 1 AND ITEM_ID = 11"));
                // Two distinct line numbers, one per received order line.
                Assert.Equal(2, Deger(db, "SELECT COUNT(DISTINCT SATIR_NO) FROM LANRERO_001_FSATIR WHERE TURU = 3"));
                // the order stays open with what is still to come
                Ui.Run(() => Ui.Invoke(f, "btnListele_Click", null, EventArgs.Empty));
                // The order is still listed because 2 KOLI and 4 ADET of it remain open.
                Assert.Contains("SIP-100", ((DataTable)((DataGrid)Ui.Field(f, "dataGrid1")).DataSource).Rows.Cast<DataRow>().Select(r => (string)r["SiparisNo"]));
                Ui.Run(() => f.Close());
            }
        }

        [Fact]
        public void Birebir_sipariste_fazla_mal_kabul_kaydedilmez()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                // A one-to-one order for 5 KOLI; the step below receives 6.
                Siparis(db, 110, 2, true, new object[] { 1101, 11, 110, 5 });
                frmKontrolluIslem f = Liste(0, "SIP-110");
                // The save via menuItem1 must be refused for the extra KOLI, after which menuItem2
                // is clicked.
                s.Adim<KabulEkrani>(k => Senaryo.Okut("R1"))
                 .Adim<KabulAdres>(a => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "6"))
                 .Adim<KabulAdres>(a => Ui.Invoke(a, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<KabulEkrani>(k => Ui.Invoke(k, "menuItem1_Click", null, EventArgs.Empty))
                 .Adim<KabulEkrani>(k => Ui.Invoke(k, "menuItem2_Click", null, EventArgs.Empty));
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty)); s.Kontrol();

                Assert.Contains("İŞLEM YAPILAN SİPARİŞTE FAZLA MAL KABUL YAPAMAZSINIZ.", Ui.Mesajlar);
                // No header at all, so the refused save wrote nothing.
                Assert.Equal(0, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK"));
                Ui.Run(() => f.Close());
            }
        }

        // In a warehouse without addresses each scan moves the order line's loaded quantity (YM): a completed line
        // leaves the list ("Tamamlanan Ekrandan Kaldırılsın") and a one-to-one order refuses what is over.
        [Fact]
        public void Adressiz_depoda_kabul_satirin_yuklenen_miktarini_tasir_fazlasini_reddeder()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                Urunler(db);
                Siparis(db, 120, 2, true, new object[] { 1201, 11, 110, 10 }, new object[] { 1202, 10, 100, 24 });
                OkunanUrunler liste = null;
                int gorunen = -1;
                frmKontrolluIslem f = Liste(0, "SIP-120");
                s.Adim<KabulEkrani>(k => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "10"))
                 .Adim<KabulEkrani>(k => Senaryo.Okut("8690000000100"))
                 .Adim<frmSeriLotSecimi>(l => Lot(l, "LOT-B", "24"))
                 .Adim<KabulEkrani>(k =>
                 {
                     liste = (OkunanUrunler)Ui.Field(k, "liste");
                     // The grid row count is taken after both lines are complete, so the expected
                     // 0 shows completed lines leave the list.
                     gorunen = ((DataTable)((DataGrid)Ui.Field(k, "dataGrid1")).DataSource).Rows.Count;
                     // The extra scan of item 11 adds 1 KOLI over the order.
                     Senaryo.Okut("8690000000110");
                 })
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "1"))
                 .Adim<KabulEkrani>(k => Ui.Invoke(k, "menuItem1_Click", null, EventArgs.Empty))
                 .Adim<KabulEkrani>(k => Ui.Invoke(k, "menuItem2_Click", null, EventArgs.Empty));
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty)); s.Kontrol();

                Assert.Equal(0, gorunen);
                Assert.Equal(new double[] { 11, 24 }, liste.OrderBy(x => x.SiparisSatirID).Select(x => x.YM));
                Assert.Contains("İŞLEM YAPILAN SİPARİŞTE FAZLA MAL KABUL YAPAMAZSINIZ.", Ui.Mesajlar);
                Assert.Equal(0, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK"));
                Ui.Run(() => f.Close());
            }
        }

        // A sales order picked by product (quantity, into both lines of one
        // product) and by lot barcode in a warehouse without addresses, saved under the number from frmIrsNo, the
        // order's slip printed.
        [Fact]
        public void Satis_siparisi_urun_ve_lot_okutularak_toplanir_kaydedilir_ve_yazdirilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            using (Yazici yazici = new Yazici())
            {
                db.GirisYap();
                // The printer's port is installed as the output port so the printed slip can be
                // read back with yazici.Oku.
                clsTools.Com = yazici.Port;
                Urunler(db);
                LotStogu(db);
                LotsuzStok(db, 10);
                Siparis(db, 300, 1, false, new object[] { 3001, 11, 110, 4 }, new object[] { 3002, 10, 100, 6 }, new object[] { 3003, 11, 110, 2 });
                db.Calistir("UPDATE LANRERO_001_SIPARIS_S SET BIRIM_FIYAT = 1250, TUTAR = 5000 WHERE ID = 3001");
                OkunanUrunler liste = null;
                int gorunen = -1;
                frmKontrolluIslem f = Liste(1, "SIP-300");
                s.Adim<SevkiyatEkrani>(k => { Sekme(k, 1); Senaryo.Okut("8690000000110"); })
                 .Adim<CiftSiparis>(c => Ui.Invoke(c, "mnSec_Click", null, EventArgs.Empty))
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "4"))
                 .Adim<SevkiyatEkrani>(k => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(u => Miktar(u, "2"))
                 .Adim<SevkiyatEkrani>(k => Senaryo.Okut("L1"))
                 .Adim<SevkiyatEkrani>(k => Ui.Invoke(k, "UrunGetir", "8690000000110"))   // both of its lines are complete
                 .Adim<SevkiyatEkrani>(k =>
                 {
                     liste = (OkunanUrunler)Ui.Field(k, "liste");
                     gorunen = ((DataTable)((DataGrid)Ui.Field(k, "dataGrid1")).DataSource).Rows.Count;
                     Ui.Invoke(k, "btnKaydet_Click", null, EventArgs.Empty);
                 })
                 .Adim<frmIrsNo>(i => IrsaliyeNo(i, "IRS-7"));
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty)); s.Kontrol();

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 7 AND FIS_NO = 'IRS-7' AND CARI_ID = 1 AND KAYDEDILDI = 1 AND ACIKLAMASI = 'SİPARİŞ 300'"));
                Assert.Equal(4, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 7 AND SIPARIS_SATIR_ID = 3001"));
                Assert.Equal(5, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 7 AND SIPARIS_SATIR_ID = 3002"));
                Assert.Equal(2, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 7 AND SIPARIS_SATIR_ID = 3003"));
                Assert.Equal(3, Deger(db, "SELECT COUNT(DISTINCT SATIR_NO) FROM LANRERO_001_FSATIR WHERE TURU = 7"));
                Assert.Contains("Okutulan Ürünün Sevkiyatı Tamamlanmıştır.", Ui.Mesajlar);
                Assert.Equal(new double[] { 4, 5, 2 }, liste.OrderBy(x => x.SiparisSatirID).Select(x => x.YM));
                Assert.Equal(1, gorunen);   // only the lot line is still open
                Assert.Equal(5, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 7 AND G_C = 1 AND LOT_NO = 'L1'"));
                // The earlier 10 KOLI minus 4 and 2 shipped leaves 4 × 12 = 48 ADET.
                Assert.Equal(48, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 1 AND ITEM_ID = 11"));
                string fis = yazici.Oku();
                Assert.Contains("FIS NO    : SIP-300", fis);
                Assert.Contains("CARI      : ORNEK MUSTERI", fis);
                Assert.Contains("LOTSUZ URUN", fis);
                // The "n" format depends on the current culture, so the expected text is built the
                // same way and not written as a literal.
                Assert.Contains(1250.0.ToString("n") + " " + 5000.0.ToString("n"), fis);
                Ui.Run(() => f.Close());
            }
        }

        // Progress of an unfinished pick is kept on the terminal (clsHafizaIslemi) and comes back when the order is
        // opened again; saving clears it.
        [Fact]
        public void Yarim_kalan_toplama_yeniden_acilinca_geri_gelir_ve_kayitla_silinir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                // Must precede opening the shipping screen so the terminal's local store exists
                // when progress is kept.
                HafizayiAc();
                Urunler(db);
                LotsuzStok(db, 10);
                Siparis(db, 310, 1, false, new object[] { 3101, 11, 110, 4 });
                SevkiyatEkrani ekran = null;
                // This step is registered before the screen exists; it answers the quantity dialog
                // opened by the scan below.
                s.Adim<frmOkutulanUrun>(u => Miktar(u, "3"));
                Ui.Run(() =>
                {
                    ekran = new SevkiyatEkrani("310", "SIP-310", 1, "ÖRNEK MÜŞTERİ", "BLG-310", false);
                    ekran.Show();
                    Sekme(ekran, 1);
                });
                // The screen was opened directly rather than through the order list, so the scan
                // goes through Ui.Scan.
                Ui.Scan("8690000000110");
                s.Kontrol();
                Ui.Run(() => ekran.Close());   // the terminal is switched off: nothing asked, nothing saved

                // A fresh screen for the same order; the assertions expect the 3 picked earlier to
                // be restored into liste.
                Ui.Run(() => { ekran = new SevkiyatEkrani("310", "SIP-310", 1, "ÖRNEK MÜŞTERİ", "BLG-310", false); ekran.Show(); });
                System.Collections.Generic.List<EVSAZO.KontrolluIslemler.KABUL.clsOkunanUrun> liste = (System.Collections.Generic.List<EVSAZO.KontrolluIslemler.KABUL.clsOkunanUrun>)Ui.Field(ekran, "liste");
                Assert.Equal(3, liste.Single().YM);
                Assert.Equal(3, liste.Single().Satirlar.Single().YuklenenMiktar);

                s.Adim<frmIrsNo>(i => IrsaliyeNo(i, "IRS-8"));
                Ui.Run(() => Ui.Invoke(ekran, "btnKaydet_Click", null, EventArgs.Empty)); s.Kontrol();
                Assert.Equal(3, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 7 AND SIPARIS_SATIR_ID = 3101"));
                Assert.False(clsHafizaIslemi.Instance.satirKayitVarMi(new System.Collections.Generic.List<string> { "3101" }));
            }
        }

        // With the negative-stock check on (NEGATIF_STOK_KONTROLU, read at login), a lot whose quantity is more than
        // the item's stock in the warehouse is shown in frmNegatifStokGosterimi and nothing is saved.
        [Fact]
        public void Negatif_stoga_dusuren_sevkiyat_gosterilir_ve_kaydedilmez()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                // Turned on after login, so it applies to this session's user.
                clsTools.User.NegatifKontrol = true;
                Urunler(db);
                LotStogu(db);
                // 6 ADET of item 10 were used up without lots: 2 left in the warehouse, lot L1 still shows 5
                db.Calistir(@"INSERT INTO LANRERO_001_FBASLIK (ID, FIS_NO, TARIH, SAAT, AMBAR_ID1, TUR) VALUES (902, 'SARF', GETDATE(), 0, 1, 6);
INSERT INTO LANRERO_001_FSATIR (ID, BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2) VALUES (902, 902, 1, 6, 10, 100, 6, 0, 1, 1, 1)");
                // The order asks for 5 of item 10. Scanning L1 takes its 5 while the warehouse
                // holds only 8 − 6 = 2, which makes D_M 2 and I_M 5 below.
                Siparis(db, 320, 1, false, new object[] { 3201, 10, 100, 5 });
                frmNegatifStokGosterimi negatif = null;
                frmKontrolluIslem f = Liste(1, "SIP-320");
                s.Adim<SevkiyatEkrani>(k => { Sekme(k, 1); Senaryo.Okut("L1"); })
                 .Adim<SevkiyatEkrani>(k => Ui.Invoke(k, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmIrsNo>(i => IrsaliyeNo(i, "IRS-9"))
                 .Adim<frmNegatifStokGosterimi>(n => { negatif = n; n.Close(); })
                 .Adim<SevkiyatEkrani>(k => k.Close());
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty)); s.Kontrol();

                clsNegatif satir = negatif.liste.Single();
                Assert.Equal("URN-10", satir.Kodu);
                Assert.Equal(2, satir.D_M);
                Assert.Equal(5, satir.I_M);
                // No sales slip (type 7) was written.
                Assert.Equal(0, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 7"));
                Ui.Run(() => f.Close());
            }
        }

        // The terminal's local file as the settings screen makes it (clsVeriTabani); clsHafizaIslemi makes its
        // tables in it when it is first used.
        static void HafizayiAc()
        {
            // Asserted so a failed file creation stops the test here instead of later.
            Assert.True(clsVeriTabani.Ornekle.DataBaseOlustur());
            // Clears the private static __ornek field by reflection, so a clsHafizaIslemi object
            // made by an earlier test is not reused against the new file.
            typeof(clsHafizaIslemi).GetField("__ornek", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        [Fact]
        public void Satis_siparisi_lotlarla_bulunduklari_adreslerden_teslim_edilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                LotStogu(db);
                // One line for all 8 ADET of item 10, covered by L1 (5) and L2 (3).
                Siparis(db, 200, 1, false, new object[] { 2001, 10, 100, 8 });
                frmKontrolluIslem f = Liste(1, "SIP-200");
                // L1 is scanned first, then L2. L2 lies on both R1 and R2, so frmAdresSecimi opens
                // and the row for shelf 501 is chosen.
                s.Adim<frmTeslimatIslemleri>(t => { Sekme(t, 1); Senaryo.Okut("L1"); })
                 .Adim<frmTeslimatIslemleri>(t => Senaryo.Okut("L2"))
                 .Adim<frmAdresSecimi>(a =>
                 {
                     DataGrid grid = (DataGrid)Ui.Field(a, "dataGrid1");
                     // FindIndex finds the grid row whose AdresID is 501, and CurrentRowIndex must
                     // point at it before btnSec is clicked.
                     grid.CurrentRowIndex = ((DataTable)grid.DataSource).Rows.Cast<DataRow>().ToList().FindIndex(r => Convert.ToInt32(r["AdresID"]) == 501);
                     Ui.Invoke(a, "btnSec_Click", null, EventArgs.Empty);
                 })
                 .Adim<frmTeslimatIslemleri>(t => Ui.Invoke(t, "mnKaydet_Click", null, EventArgs.Empty));
                // btnTeslimat opens frmTeslimatIslemleri, and the steps above run on it.
                Ui.Run(() => Ui.Invoke(f, "btnTeslimat_Click", null, EventArgs.Empty)); s.Kontrol();

                Assert.Contains("Sevkiyatınız Tormevio'e gönderilmiştir.", Ui.Mesajlar);
                // The single sales line carries all 8: 5 from L1 plus 3 from L2.
                Assert.Equal(8, Deger(db, "SELECT FS.MIKTAR FROM LANRERO_001_FSATIR AS FS LEFT OUTER JOIN LANRERO_001_FBASLIK AS FB ON FS.BASLIK_ID = FB.ID WHERE FB.TUR = 7 AND FB.CARI_ID = 1 AND FB.KAYDEDILDI = 1 AND FS.TURU = 7 AND FS.SIPARIS_SATIR_ID = 2001"));
                Assert.Equal(3, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 7 AND G_C = 1 AND LOT_NO = 'L2'"));
                // The L1 exit is recorded on shelf 500, where all of L1 lay.
                Assert.Equal(5, Deger(db, "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI WHERE G_C = 1 AND TIP = 7 AND ADRESID = 500 AND LOT_NO = 'L1'"));
                // The L2 exit is recorded on the chosen shelf 501.
                Assert.Equal(3, Deger(db, "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI WHERE G_C = 1 AND TIP = 7 AND ADRESID = 501 AND LOT_NO = 'L2'"));
                // The intermediate lot table is expected to be empty once the delivery is saved.
                Assert.Equal(0, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_SEVKIYAT_LOTLU_ARA_KAYIT"));
                Ui.Run(() => f.Close());
            }
        }
    }
}
