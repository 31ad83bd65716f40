/*
 * Tests that drive the stock-count screens end to end against a seeded database and then read the
 * results back with SQL. Each test seeds rows through Veriler and Sayim and queues per-screen
 * actions through Adimlar. It then starts the flow with Basla, or opens a screen directly, and
 * asserts on the texts collected in Ui.Mesajlar and on quantities read through Sayilan, Lot and
 * Say. Every helper shares the Ui.Diyalog hook, which Basla and the shelf test clear in finally
 * blocks so that queued steps stop running once the flow is over.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EVSAZO._DepoSayim;
using EVSAZO._DepoSayim.AdresliSayim;
using EVSAZO._DepoSayim.AdressizSayim;
using Xunit;
using AdresliMiktar = EVSAZO._DepoSayim.AdresliSayim.frmMiktarGirisi;
using AdressizMiktar = EVSAZO._DepoSayim.AdressizSayim.frmMiktarGirisi;
using LotAdresSayimi = EVSAZO._DepoSayim.PratikSayim.AdresliSayim.frmAdresSayimi;

namespace LANRERO.Tests
{
    // Stock counts: frmDepoSayim → frmAdresliSayim → frmAdresSayimi → frmMiktarGirisi (addressed),
    // frmDepoSayim → frmAdressizSayim → frmMiktarGirisi (unaddressed), and the lot counts, against the stand-in.
    public class SayimTests
    {
        // Count 1 of warehouse 1 with user 1 among its staff; item 1 (unit 10, barcode 8690000000011),
        // lot-tracked item 2 (unit 20, barcode 8690000000028) with lot L1 (7 in warehouse 1);
        // shelves 1 (RAF-1) and 2 (RAF-2) of warehouse 1.
        static void Veriler(Sunucu db, bool adresli)
        {
            db.GirisYap(adresli);
            // Count 1 goes in with the time gate off (0), status 1, warehouse 1 and user 1 on its
            // staff; the list test shows that this combination is listed.
            Sayim(db, 1, "2020-01-01", 0, 1, 1, 1);
            db.Calistir("INSERT INTO LANRERO_001_KATEGORI (ID, KODU, ACIKLAMA) VALUES (1, 'K', 'GIDA')");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT) VALUES (1, 'URN-1', 'ÜRÜN BİR', 1, 10, 0)");
            // SERI_LOT 1 makes item 2 the lot-tracked one, while item 1 has 0; the lot screens and
            // lot checks in the tests only ever apply to unit 20.
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT) VALUES (2, 'URN-2', 'LOTLU ÜRÜN', 1, 20, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (10, 1, 'ADET', 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (20, 2, 'KG', 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (1, 1, 10, '8690000000011')");
            db.Calistir("INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (2, 2, 20, '8690000000028')");
            // This is the only lot row: L1 of item 2, unit 20, quantity 7 in warehouse 1. The
            // addressed lot test expects exactly this 7 to be counted when L1 is scanned.
            db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (1, 2, 20, 7, 'L1', 1, 0)");
            // Area, street, door, floor and section chain by parent IDs, and their labels are
            // joined in this order into the asserted address text "A - C1 - K1 - KAT1 - R1".
            db.Calistir("INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1)");
            db.Calistir("INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, 'C1', 1)");
            db.Calistir("INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, 'K1', 1)");
            db.Calistir("INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, 'KAT1', 1)");
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (1, 'R1', 1, 'RAF-1')");
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (2, 'R2', 1, 'RAF-2')");
            // Messages raised while seeding are dropped, so each test's assertion on Ui.Mesajlar
            // sees only those of the flow under test.
            Ui.Mesajlar.Clear();
        }

        /// <summary>
        /// Inserts a count header with fixed time 93000, which the list test expects to read as
        /// 09:30, and user 1 as creator. It then adds personel to the count's staff. Every value is
        /// formatted straight into the SQL text.
        /// </summary>
        static void Sayim(Sunucu db, int id, string tarih, int saatiGelmeden, int durum, int depo, int personel)
        {
            db.Calistir(string.Format("INSERT INTO LANRERO_001_DEPOSAYIMB (ID, ACIKLAMA, TARIH, SAAT, KULLANICI_ID, DEPO_ID, DURUM, SAATI_GELMEDEN_SAYILAMASIN) VALUES ({0}, 'SAYIM-{0}', '{1}', 93000, 1, {2}, {3}, {4})", id, tarih, depo, durum, saatiGelmeden));
            db.Calistir(string.Format("INSERT INTO LANRERO_001_SAYIM_PERSONELLERI (SAYIM_ID, KULLANICI_ID) VALUES ({0}, {1})", id, personel));
        }

        // The screens open each other with ShowDialog: each one, once open, gets its steps from the message loop.
        static void Adimlar(Dictionary<Type, Queue<Action<Form>>> adimlar)
        {
            // Tracks form instances already handled, so each dialog instance runs at most one step
            // even if the hook fires for it again. A second opening of the same screen type is a
            // new instance, so it takes the next queued step.
            HashSet<Form> gorulen = new HashSet<Form>();
            Ui.Diyalog = d =>
            {
                Queue<Action<Form>> kuyruk;
                // Add runs first, so a form is marked as seen even when its type has no queue or
                // the queue is empty.
                if (gorulen.Add(d) && adimlar.TryGetValue(d.GetType(), out kuyruk) && kuyruk.Count > 0)
                {
                    Action<Form> adim = kuyruk.Dequeue();
                    // The step is posted rather than run at once, so it runs after the dialog is
                    // up. A dialog still visible after its step is closed so that ShowDialog
                    // returns and the calling screen goes on.
                    d.BeginInvoke(new Action(() => { adim(d); if (d.Visible) d.Close(); }));
                }
            };
        }

        /// <summary>
        /// Queue order is opening order: the first action serves the first instance of that screen
        /// type, the second action the next instance.
        /// </summary>
        static Queue<Action<Form>> Sira(params Action<Form>[] adimlar)
        {
            return new Queue<Action<Form>>(adimlar);
        }

        // The quantity screens: type the quantity, press Ekle.
        static void Miktar(Form f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            // The handler is called by name with a null sender and empty args, the same shape a
            // button click passes.
            Ui.Invoke(f, "btnAra_Click", null, EventArgs.Empty);
        }

        // frmLotSayim: lot number and quantity, LOT EKLE.
        static void LotEkle(Form f, string lot, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtLotNo")).Text = lot;
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            Ui.Invoke(f, "btnLotEkle_Click", null, EventArgs.Empty);
        }

        // Opens frmDepoSayim, ticks LOT İLE SAYIM if asked, and starts the first count of the list.
        static void Basla(bool lotIle)
        {
            // Declared outside the try, so the finally block can close whatever form was created.
            frmDepoSayim f = null;
            try
            {
                Ui.Run(() =>
                {
                    f = new frmDepoSayim();
                    f.Show();
                    ((CheckBox)Ui.Field(f, "chkLotSayimi")).Checked = lotIle;
                });
                // Runs as a separate step after the form is shown and the checkbox set. The nested
                // dialogs and their queued steps all run inside this call.
                Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty));
            }
            finally
            {
                // The hook is cleared before the close, so no dialog opened later picks up
                // leftover steps.
                Ui.Diyalog = null;
                Ui.Run(() => f.Close());
            }
        }

        static double Sayilan(Sunucu db, int birim, string adres)
        {
            // adres is a SQL fragment appended after ADRES_ID, for example "= 1" for section 1 or
            // "IS NULL" for unaddressed lines. The query is fixed to count 1 and user 1 and
            // expects a single line.
            return Convert.ToDouble(db.Deger(string.Format("SELECT SAYILAN_M FROM LANRERO_001_DEPOSAYIMS WHERE BASLIK_ID = 1 AND KULLANICI_ID = 1 AND BIRIM_ID = {0} AND ADRES_ID {1}", birim, adres)));
        }

        static double Lot(Sunucu db, int birim, string lot)
        {
            // Sums the lot rows joined to count lines of unit birim; in the unaddressed lot test
            // L1 becomes 1 after its second entry replaces the first entry of 4.
            return Convert.ToDouble(db.Deger(string.Format("SELECT SUM(SS.MIKTAR) FROM LANRERO_001_SERILOT_SAYIMI AS SS LEFT OUTER JOIN LANRERO_001_DEPOSAYIMS AS FS ON SS.SAYIM_SATIR_ID = FS.ID WHERE FS.BIRIM_ID = {0} AND SS.LOT_NO = '{1}'", birim, lot)));
        }

        static int Say(Sunucu db, string tsql)
        {
            return Convert.ToInt32(db.Deger(tsql));
        }

        /// <summary>
        /// Expected rows are 1, 3 and 7. Count 2 is hidden because it is gated with a future date,
        /// 4 is closed, 5 is in warehouse 2 and 6 lacks user 1. Count 7 shows despite its future
        /// date because its gate is off.
        /// </summary>
        [Fact]
        public void Sayim_listesi_kullanicinin_acik_sayimlarini_saati_gelince_gosterir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, false);
                Sayim(db, 2, "2099-01-01", 1, 1, 1, 1);   // start time not come yet
                Sayim(db, 3, "2020-01-01", 1, 1, 1, 1);   // start time passed
                Sayim(db, 4, "2020-01-01", 0, 0, 1, 1);   // closed
                Sayim(db, 5, "2020-01-01", 0, 1, 2, 1);   // other warehouse
                Sayim(db, 6, "2020-01-01", 0, 1, 1, 2);   // user not among its staff
                Sayim(db, 7, "2099-01-01", 0, 1, 1, 1);   // future, without the time gate
                frmDepoSayim f = null;
                List<string> satirlar = new List<string>();
                Ui.Run(() =>
                {
                    f = new frmDepoSayim();
                    f.Show();
                    // Columns 0, 1, 3 and 4 are read: ID, description, the formatted time and the
                    // role text that the assertion expects.
                    foreach (DataRow satir in ((DataTable)((DataGrid)Ui.Field(f, "dataGrid1")).DataSource).Rows)
                        satirlar.Add(satir[0] + " " + satir[1] + " " + satir[3] + " " + satir[4]);
                    f.Close();
                });
                Assert.Equal(new[] { "1 SAYIM-1 09:30 DEPO SORUMLUSU", "3 SAYIM-3 09:30 DEPO SORUMLUSU", "7 SAYIM-7 09:30 DEPO SORUMLUSU" }, satirlar);
            }
        }

        /// <summary>
        /// RAF-1 is confirmed first, then three scans follow. Item 1's first quantity screen takes
        /// 5 and then 3, which add up to 8 on the unit-10 line. The next quantity screen's 4 lands
        /// both on item 2's unit-20 line and under lot L1, and the shelf ends closed for user 1.
        /// </summary>
        [Fact]
        public void Adresli_sayim_raf_urun_ve_lot_sayar()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, true);
                Adimlar(new Dictionary<Type, Queue<Action<Form>>>
                {
                    { typeof(frmAdresliSayim), Sira(d => Ui.Invoke(d, "RafGetir", "RAF-1")) },
                    { typeof(frmAdresSayimi), Sira(d =>
                        {
                            Ui.Invoke(d, "UrunGetir", "8690000000011");
                            Ui.Invoke(d, "UrunGetir", "8690000000028");
                            Ui.Invoke(d, "UrunGetir", "L1");
                        }) },
                    // a second count of the same line adds up
                    { typeof(AdresliMiktar), Sira(d => { Miktar(d, "5"); Miktar(d, "3"); }, d => Miktar(d, "4")) },
                });
                Basla(false);
                // Only two prompts are expected: the shelf confirmation with its joined address
                // and the same-item question.
                Assert.Equal(new[] { "Sayımı Yapılacak Raf\nA - C1 - K1 - KAT1 - R1\n\nOnaylıyor Musunuz?", "Aynı Ürünle Devam Etmek İstiyor Musunuz?" }, Ui.Mesajlar);
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SAYIM_RAFLARI WHERE PERSONEL_ID = 1 AND SAYIM_ID = 1 AND BOLUM_ID = 1 AND ACIK_MI = 0"));
                Assert.Equal(8, Sayilan(db, 10, "= 1"));
                Assert.Equal(4, Sayilan(db, 20, "= 1"));
                Assert.Equal(4, Lot(db, 20, "L1"));
            }
        }

        [Fact]
        public void Raf_baska_kullanicidaysa_ya_da_sayilip_kapandiysa_acilmaz()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, true);
                // Section 2 (RAF-2) is held open by user 2, and section 1 (RAF-1) is already
                // counted and closed for user 1.
                db.Calistir("INSERT INTO LANRERO_001_SAYIM_RAFLARI (PERSONEL_ID, SAYIM_ID, BOLUM_ID, ACIK_MI) VALUES (2, 1, 2, 1)");
                db.Calistir("INSERT INTO LANRERO_001_SAYIM_RAFLARI (PERSONEL_ID, SAYIM_ID, BOLUM_ID, ACIK_MI) VALUES (1, 1, 1, 0)");
                int acilan = 0;
                // acilan counts openings of the shelf screen; two steps are queued, but only one
                // opening is expected in the whole test.
                Adimlar(new Dictionary<Type, Queue<Action<Form>>> { { typeof(frmAdresSayimi), Sira(d => acilan++, d => acilan++) } });
                frmAdresliSayim f = null;
                Ui.Run(() => { f = new frmAdresliSayim(1, "SAYIM-1"); f.Show(); });
                try
                {
                    Ui.Scan("RAF-2");
                    Ui.Scan("RAF-1");
                    Ui.Scan("RAF-9");
                    // One message per scan, in scan order: another user's shelf, a closed shelf
                    // and an unknown barcode.
                    Assert.Equal(new[] { "Okutulan Raf Kullanıcının Yetkisinde Değildir.", "Okutulan Raf Yöneticinin İzni Olmadan Açılamaz.", "Raf barkodu bulunamadı" }, Ui.Mesajlar);
                    Assert.Equal(0, acilan);

                    // the manager opens the counted shelf again
                    db.Calistir("UPDATE LANRERO_001_SAYIM_RAFLARI SET ACIK_MI = 1 WHERE PERSONEL_ID = 1");
                    Ui.Scan("RAF-1");
                    Assert.Equal(1, acilan);
                }
                finally
                {
                    Ui.Diyalog = null;
                    Ui.Run(() => f.Close());
                }
            }
        }

        [Fact]
        public void Adressiz_sayim_urun_ve_lot_sayar()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, false);
                // another item whose barcode begins with item 1's
                db.Calistir(@"INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT) VALUES (3, 'URN-3', 'ÜRÜN ÜÇ', 1, 30, 0);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (30, 3, 'ADET', 1, 1);
INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (3, 3, 30, '86900000000112')");
                Adimlar(new Dictionary<Type, Queue<Action<Form>>>
                {
                    { typeof(frmAdressizSayim), Sira(d =>
                        {
                            Ui.Invoke(d, "UrunGetir", "8690000000011");
                            Ui.Invoke(d, "UrunGetir", "8690000000028");
                            // L9 is not seeded for any item, yet the test expects the message
                            // saying that the lot belongs to another item.
                            Ui.Invoke(d, "UrunGetir", "L9");   // a lot of another item
                            Ui.Invoke(d, "UrunGetir", "8690000000028");
                            Ui.Invoke(d, "UrunGetir", "L1");
                        }) },
                    { typeof(AdressizMiktar), Sira(d => { Miktar(d, "2"); Miktar(d, "1"); }, d => Miktar(d, "6")) },
                });
                Basla(false);
                Assert.Equal(new[] { "Okutulan Lot Numarası Başka Bir Ürüne Aittir.", "Aynı Ürünle Devam Etmek İstiyor Musunuz?" }, Ui.Mesajlar);
                // Unaddressed lines have a null ADRES_ID: item 1 gets 2 + 1 = 3, and item 2's
                // later quantity screen gives 6 for both the line and L1.
                Assert.Equal(3, Sayilan(db, 10, "IS NULL"));
                Assert.Equal(6, Sayilan(db, 20, "IS NULL"));
                Assert.Equal(6, Lot(db, 20, "L1"));
            }
        }

        [Fact]
        public void Adresli_lot_sayimi_lotun_miktarini_sayar_ve_baska_rafta_sayilani_tasir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, true);
                // L10 of the same item (5) is added; its number begins with L1, and the results
                // show it is never counted.
                db.Calistir("INSERT INTO LANRERO_001_SERILOT (TURU, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (1, 2, 20, 5, 'L10', 1, 0)");
                List<string> bilgiler = new List<string>();
                Action<Form, string> okut = (d, lot) => { Ui.Invoke(d, "UrunGetir", lot); bilgiler.Add(((Label)Ui.Field(d, "lblBilgi")).Text); };
                Adimlar(new Dictionary<Type, Queue<Action<Form>>>
                {
                    { typeof(frmAdresliSayim), Sira(d => { Ui.Invoke(d, "RafGetir", "RAF-1"); Ui.Invoke(d, "RafGetir", "RAF-2"); }) },
                    { typeof(LotAdresSayimi), Sira(d => { okut(d, "L1"); okut(d, "L1"); }, d => okut(d, "L1")) },
                });
                Basla(true);
                // On RAF-1 the first L1 scan is saved and the second is refused as already
                // scanned. On RAF-2 the same lot is saved again.
                Assert.Equal(new[] { "L1\r\nKAYDEDİLDİ", "L1\r\nÜRÜN DAHA ÖNCE OKUTULDU", "L1\r\nKAYDEDİLDİ" }, bilgiler);
                // The message at index 2 names the shelf where L1 had already been counted.
                Assert.Contains("L1 Ürün A - C1 - K1 - KAT1 - R1 adresindedir.", Ui.Mesajlar[2]);
                // Moving the lot leaves a single lot row, holding the lot's full 7, now on section
                // 2's unit-20 line.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SERILOT_SAYIMI"));
                Assert.Equal(7, Lot(db, 20, "L1"));
                Assert.Equal(7, Sayilan(db, 20, "= 2"));
                Assert.Equal(0, Sayilan(db, 20, "= 1"));   // the old shelf's line lost the moved lot
                Assert.Equal(2, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SAYIM_RAFLARI WHERE PERSONEL_ID = 1"));
            }
        }

        [Fact]
        public void Adressiz_lot_sayimi_lot_listesini_sayimin_satirlarina_yazar()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, false);
                // A counted line for item 1 (8) is seeded first; it must come through the lot
                // write unchanged.
                db.Calistir("INSERT INTO LANRERO_001_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, GUI, SIL) VALUES (1, 10, 8, 1, 'G', 0)");
                int onceki = -1;
                Adimlar(new Dictionary<Type, Queue<Action<Form>>>
                {
                    { typeof(frmAdressizSayim), Sira(d => { Ui.Invoke(d, "UrunGetir", "8690000000028"); Ui.Invoke(d, "UrunGetir", "8690000000028"); }) },
                    { typeof(frmLotSayim), Sira(
                        d => { LotEkle(d, "L1", "4"); LotEkle(d, "L2", "3"); Ui.Invoke(d, "menuItem1_Click", null, EventArgs.Empty); },
                        // opened again, it shows the lots counted so far; the same lot again replaces its quantity
                        d => { onceki = ((frmLotSayim)d).Liste.Count; LotEkle(d, "L1", "1"); Ui.Invoke(d, "menuItem1_Click", null, EventArgs.Empty); }) },
                });
                Basla(true);
                Assert.Equal(2, onceki);
                Assert.Equal(1, Lot(db, 20, "L1"));
                Assert.Equal(3, Lot(db, 20, "L2"));
                // Item 2's line ends at 4 = 1 + 3, the sum of its lots, and the table holds the
                // two lines only.
                Assert.Equal(4, Sayilan(db, 20, "IS NULL"));
                Assert.Equal(8, Sayilan(db, 10, "IS NULL"));
                Assert.Equal(2, Say(db, "SELECT COUNT(*) FROM LANRERO_001_DEPOSAYIMS"));
            }
        }

        [Fact]
        public void Lot_sayimi_kaydedilemezse_onceki_satirlar_kalir_ve_hata_sayim_takibine_yazilir()
        {
            using (Sunucu db = new Sunucu())
            {
                Veriler(db, false);
                db.Calistir("INSERT INTO LANRERO_001_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, GUI, SIL) VALUES (1, 10, 8, 1, 'G', 0)");
                // With the lot table gone, saving the lots fails.
                db.Calistir("DROP TABLE LANRERO_001_SERILOT_SAYIMI");   // the lots cannot be written
                Adimlar(new Dictionary<Type, Queue<Action<Form>>>
                {
                    { typeof(frmAdressizSayim), Sira(d => Ui.Invoke(d, "UrunGetir", "8690000000028")) },
                    { typeof(frmLotSayim), Sira(d => { LotEkle(d, "L1", "4"); Ui.Invoke(d, "menuItem1_Click", null, EventArgs.Empty); }) },
                });
                Basla(true);
                Assert.Equal(new[] { "Sayım Kaydedilemedi." }, Ui.Mesajlar);
                // The failure is written to the count tracking table for count 1 and user 1 with
                // this text.
                Assert.Equal("Kayıt Hatası: Lot Sayımları Kaydedilemedi", db.Deger("SELECT MESAJ FROM LANRERO_001_SAYIM_TAKIBI WHERE SAYIM_ID = 1 AND PERSONEL_ID = 1"));
                // The seeded line for item 1 stays undeleted with its 8, so the failed save left
                // the earlier lines in place.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_DEPOSAYIMS WHERE SIL = 0"));
                Assert.Equal(8, Sayilan(db, 10, "IS NULL"));
            }
        }
    }
}
