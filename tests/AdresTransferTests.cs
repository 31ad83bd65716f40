/*
 * Each test builds the same fixture with Veriler, opens the screen with ADR-20 as the target
 * through Ac, feeds scans and quantities, and then checks the status label, the collected messages
 * and the balances from Bakiye. Stock lives as rows of LANRERO_001_ADRES_SATIRLARI: G_C 0 adds to
 * an address and any other G_C subtracts. A saved transfer is expected as a pair of TIP -2 rows,
 * an exit (G_C 1) at the source and an entry (G_C 0) at the target. The dialog handler that Ac
 * installs is replaced in the expiry-date test once the screen is open.
 */
using System;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.AdreslerarasiSevkiyat;
using EVSAZO._DepoTransferi.Giris;
using Xunit;

namespace LANRERO.Tests
{
    // Address-to-address transfer: frmAdreslerarasiTransfer (target address through frmAdresKaydi,
    // then product or lot, source address, lot, quantity) against the SQL Server stand-in.
    public class AdresTransferTests
    {
        // Item 100 (lot-tracked, unit ADET, barcode 8690000000011); addresses 10 (ADR-10) and 20 (ADR-20)
        // of warehouse 1; lot L1: 10 at ADR-10; lot L2: 5 at ADR-10.
        static void Veriler(Sunucu db)
        {
            db.GirisYap(adresliDepo: true);
            db.Calistir("INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1)");
            db.Calistir("INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, 'C1', 1)");
            db.Calistir("INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, 'K1', 1)");
            db.Calistir("INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, 'KAT1', 1)");
            // Area A, street C1, door K1 and floor KAT1 above sections R10 and R20; the later
            // KISA_ACIKLAMA checks expect these descriptions joined with slashes, as
            // "A/C1/K1/KAT1/R20".
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (10, 'R10', 1, 'ADR-10')");
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (20, 'R20', 1, 'ADR-20')");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (100, 'URN-1', 'LOTLU ÜRÜN', 1000, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (1000, 100, 'ADET', 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (1, 100, 1000, '8690000000011')");
            // The lot rows hold the warehouse quantities of L1 (10) and L2 (5); the two Stok calls
            // below place those same quantities at address 10.
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (1, 100, 1000, 10, 'L1', 1, 0)");
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (1, 100, 1000, 5, 'L2', 1, 0)");
            Stok(db, 10, "L1", 10, "2027-01-31");
            Stok(db, 10, "L2", 5, "2027-01-31");
        }

        static void Stok(Sunucu db, int adres, string lot, double miktar, string skt)
        {
            // Each row is an entry (G_C 0, TIP 1) with both multipliers at 1, so it adds exactly
            // miktar to Bakiye for that address and lot.
            db.Calistir(string.Format("INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, LOT_NO, SKT) VALUES ({0}, {1}, 100, 1000, 1, 0, 1, 1, 1, '{2}', '{3}')", adres, miktar, lot, skt));
        }

        // Quantity at the address in the item's main unit (of one lot, or of the whole item).
        static double Bakiye(Sunucu db, int adres, string lot, int item = 100)
        {
            // Entries count plus and exits minus, each scaled by CARPAN_2 / CARPAN_1; for example,
            // L1 at address 10 after a 4-unit move is 10 - 4 = 6. ISNULL turns an address with no
            // rows into 0.
            return Convert.ToDouble(db.Deger(string.Format("SELECT ISNULL(SUM(CASE G_C WHEN 0 THEN 1 ELSE -1 END * MIKTAR * CARPAN_2 / CARPAN_1), 0) FROM LANRERO_001_ADRES_SATIRLARI WHERE ADRESID = {0} AND ITEM_ID = {1}{2}",
                adres, item, lot == null ? "" : " AND LOT_NO = '" + lot + "'")));
        }

        // Opens the screen; its first dialog (frmAdresKaydi) gets the target address typed and confirmed.
        static frmAdreslerarasiTransfer Ac(string hedefAdres)
        {
            // The handler is set before the form is built so that it is in place when
            // frmAdresKaydi comes up; any other dialog falls through the lambda untouched.
            frmAdreslerarasiTransfer f = null;
            Ui.Diyalog = d =>
            {
                if (d is frmAdresKaydi)
                {
                    ((TextBox)Ui.Field(d, "txtAdresBarkod")).Text = hedefAdres;
                    Ui.Invoke(d, "btnAra_Click", null, EventArgs.Empty);
                    Ui.Invoke(d, "btnOnayla_Click", null, EventArgs.Empty);
                }
            };
            Ui.Run(() => { f = new frmAdreslerarasiTransfer(); f.Show(); });
            return f;
        }

        // Types the quantity and leaves the box through the screen's ARA button next to it.
        static void Miktar(frmAdreslerarasiTransfer f, string miktar)
        {
            Ui.Run(() =>
            {
                TextBox kutu = (TextBox)Ui.Field(f, "txtMiktar");
                kutu.Text = miktar;
                // The box is focused and the queue pumped first, so the ARA click leaves a focused
                // box as a user's tap would; the second DoEvents lets whatever the click queued
                // run before the caller checks anything.
                kutu.Focus();
                Application.DoEvents();
                Ui.Invoke(f, "btnMiktar_Click", null, EventArgs.Empty);
                Application.DoEvents();
            });
        }

        static string Bilgi(frmAdreslerarasiTransfer f)
        {
            string metin = null;
            Ui.Run(() => metin = ((Label)Ui.Field(f, "lblIslemBilgisi")).Text);
            return metin;
        }

        [Fact]
        public void Lot_ve_urun_adresten_adrese_tasinir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                Ui.Mesajlar.Clear();
                frmAdreslerarasiTransfer f = Ac("ADR-20");
                try
                {
                    // a lot that lies at one address only moves whole at its scan
                    Ui.Scan("L2");
                    // L2 has stock only at ADR-10, so the scan alone moves its whole 5: address 10
                    // drops to 0 and address 20 rises to 5.
                    Assert.Equal("İŞLEM KAYDEDİLDİ", Bilgi(f));
                    Assert.Equal(0, Bakiye(db, 10, "L2"));
                    Assert.Equal(5, Bakiye(db, 20, "L2"));

                    // product, source address, lot, quantity: only that quantity moves
                    Ui.Scan("8690000000011");
                    Ui.Scan("ADR-10");
                    Ui.Scan("L1");
                    Miktar(f, "4");
                    Assert.Empty(Ui.Mesajlar);
                    Assert.Equal("İŞLEM KAYDEDİLDİ", Bilgi(f));
                    // 10 - 4 = 6 stays at the source and 4 reaches the target; the other 6 of L1
                    // are not moved.
                    Assert.Equal(6, Bakiye(db, 10, "L1"));
                    Assert.Equal(4, Bakiye(db, 20, "L1"));
                    Miktar(f, "4");   // leaving the box again after the save writes nothing more
                    // Two moves (L2 whole, then 4 of L1) give two exit and two entry rows, so 4; a
                    // repeated save on the second Miktar call would raise this to 6.
                    Assert.Equal(4, Convert.ToInt32(db.Deger("SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2 AND ITEM_ID = 100 AND PERSONEL = 1")));
                    Assert.Equal("A/C1/K1/KAT1/R20", db.Deger("SELECT KISA_ACIKLAMA FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2 AND G_C = 0 AND LOT_NO = 'L1'"));
                    Assert.Equal("A/C1/K1/KAT1/R10", db.Deger("SELECT KISA_ACIKLAMA FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2 AND G_C = 1 AND LOT_NO = 'L1'"));
                }
                finally
                {
                    // Closing in finally keeps a failed assertion from leaving the form open.
                    Ui.Run(() => f.Close());
                }
            }
        }

        [Fact]
        public void Miktar_sifirdan_buyuk_ve_adresteki_miktardan_fazla_olamaz()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                // item 200 without lots: 24 ADET at ADR-10, scanned by the barcode of its 12-piece box
                db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (200, 'URN-2', 'LOTSUZ ÜRÜN', 2000, 0)");
                db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (2000, 200, 'ADET', 1, 1)");
                db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (2001, 200, 'KOLI', 1, 12)");
                db.Calistir("INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (2, 200, 2001, '8690000000028')");
                db.Calistir("INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, LOT_NO) VALUES (10, 24, 200, 2000, 1, 0, 1, 1, 1, '')");
                Ui.Mesajlar.Clear();
                frmAdreslerarasiTransfer f = Ac("ADR-20");
                try
                {
                    Ui.Scan("8690000000028");
                    Ui.Scan("ADR-10");
                    // 0 is refused with the first message; 3 boxes of 12 make 36 ADET, more than
                    // the 24 at ADR-10, which gives the second message. Neither attempt may write
                    // a TIP -2 row.
                    Miktar(f, "0");
                    Miktar(f, "3");
                    Assert.Equal(new[] { "Transfer Miktarını Kontrol Ediniz.", "Adres Miktarından Fazlasını Transfer Edemezsiniz." }, Ui.Mesajlar);
                    Assert.Equal(0, Convert.ToInt32(db.Deger("SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2")));

                    Miktar(f, "1");
                    Assert.Equal("İŞLEM KAYDEDİLDİ", Bilgi(f));
                    // 1 box moves 12 ADET, so 24 - 12 = 12 stays at address 10 and 12 arrives at
                    // address 20.
                    Assert.Equal(12, Bakiye(db, 10, null, 200));
                    Assert.Equal(12, Bakiye(db, 20, null, 200));
                    Assert.Equal("A/C1/K1/KAT1/R10", db.Deger("SELECT KISA_ACIKLAMA FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2 AND G_C = 1"));
                }
                finally
                {
                    Ui.Run(() => f.Close());
                }
            }
        }

        [Fact]
        public void Ikinci_hareket_yazilamazsa_ilki_geri_alinir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                // the database refuses a second L1 entry at ADR-20
                Stok(db, 20, "L1", 1, "2027-01-31");
                // Address 20 already has an L1 entry row, so this index refuses the transfer's
                // entry row (20, 0, L1), while the exit row at address 10 does not collide. The
                // asserts expect that exit row to be undone too: L1 stays at 10 and 1, and no TIP
                // -2 row remains.
                db.Calistir("CREATE UNIQUE INDEX UX_DENEME ON LANRERO_001_ADRES_SATIRLARI (ADRESID, G_C, LOT_NO)");
                frmAdreslerarasiTransfer f = Ac("ADR-20");
                try
                {
                    Ui.Scan("8690000000011");
                    Ui.Scan("ADR-10");
                    Ui.Scan("L1");
                    Miktar(f, "4");
                    Assert.Equal("KAYIT HATASI", Bilgi(f));
                    Assert.Equal(10, Bakiye(db, 10, "L1"));
                    Assert.Equal(1, Bakiye(db, 20, "L1"));
                    Assert.Equal(0, Convert.ToInt32(db.Deger("SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI WHERE TIP = -2")));
                }
                finally
                {
                    Ui.Run(() => f.Close());
                }
            }
        }

        [Fact]
        public void Skt_takibinde_lotun_skt_si_secilir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db);
                db.Calistir("UPDATE LANRERO_GENEL_PARAMETRELER SET LOT_TAKIBINDE_TARIH_KONTROLU_OLACAK = 1");
                Assert.True(EVSAZO.Kullanici.clsKullanicilar.Ornekle.sistemLogin("depo", "123"));
                Stok(db, 10, "L1", 3, "2027-06-30");   // L1 at ADR-10: 10 expiring 31.01.2027, 3 expiring 30.06.2027
                DateTime? secilecek = new DateTime(2027, 6, 30);
                frmAdreslerarasiTransfer f = Ac("ADR-20");
                // Assigned after Ac, so it replaces the handler that answered frmAdresKaydi. It
                // reads secilecek at each call: with a date, it selects the grid row whose Skt
                // matches and presses Sec; with null, it presses Geri.
                Ui.Diyalog = d =>
                {
                    frmSktMiktarlari skt = d as frmSktMiktarlari;
                    if (skt == null)
                        return;
                    DataGrid grid = (DataGrid)Ui.Field(skt, "dataGrid1");
                    for (int i = 0; secilecek != null && i < skt.Data.Rows.Count; i++)
                        if ((DateTime)skt.Data.Rows[i]["Skt"] == secilecek.Value)
                        {
                            grid.CurrentRowIndex = i;
                            Ui.Invoke(skt, "btnSec_Click", null, EventArgs.Empty);
                        }
                    if (secilecek == null)
                        Ui.Invoke(skt, "btnGeri_Click", null, EventArgs.Empty);
                };
                Ui.Mesajlar.Clear();
                try
                {
                    Ui.Scan("8690000000011");
                    Ui.Scan("ADR-10");
                    Ui.Scan("L1");
                    // L1 at ADR-10 holds 10 under 31.01.2027 and 3 under 30.06.2027; with June
                    // chosen, only 3 are available.
                    Miktar(f, "4");   // more than the 3 of the chosen expiry date
                    Assert.Equal(new[] { "Adres Miktarından Fazlasını Transfer Edemezsiniz." }, Ui.Mesajlar);
                    Miktar(f, "3");
                    Assert.Equal("İŞLEM KAYDEDİLDİ", Bilgi(f));
                    // Address 10 started with 10 + 3 = 13 of L1; moving the 3 June units leaves
                    // 10.
                    Assert.Equal(10, Bakiye(db, 10, "L1"));

                    // no expiry date chosen: the lot is not taken
                    secilecek = null;
                    Ui.Scan("8690000000011");
                    Ui.Scan("ADR-10");
                    // After the earlier move the June rows net to zero, which leaves L1 at ADR-10
                    // with stock under one expiry date; this row gives it a second one before L1
                    // is scanned.
                    Stok(db, 10, "L1", 2, "2027-09-30");
                    Ui.Scan("L1");
                    Assert.Equal("SKT SEÇİMİ YAPILMADIĞINDAN İŞLEME DEVAM EDİLMEYECEKTİR.", Ui.Mesajlar[Ui.Mesajlar.Count - 1]);
                    Ui.Run(() => Assert.True(((Panel)Ui.Field(f, "panelMiktar")).Visible));
                }
                finally
                {
                    Ui.Run(() => f.Close());
                }
            }
        }
    }
}
