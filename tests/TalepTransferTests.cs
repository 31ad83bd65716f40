/*
 * Drives the warehouse screens end to end against a fresh database per test. Sunucu holds the data
 * and the login, Senaryo queues one action per expected dialog and runs it when that dialog is on
 * top, and Yazici captures what the program writes to its serial port. Each test seeds rows,
 * queues steps in the order the dialogs will open, opens frmListe for a direction and type, and
 * presses BAŞLA. It then checks Ui.Mesajlar and the database. Basla returns only after the opened
 * screen and its dialogs close, so assertions read a finished state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.AdresBilgisi;
using EVSAZO.KontrolluIslemler.KABUL;
using EVSAZO.Kontrollu_Talep_Islemleri;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_cikis;
using EVSAZO.KontrolluIslemler.SEVKIYAT;
using EVSAZO.OrtakClasslar;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris.lotlar;
using Xunit;
using static EVSAZO.Kontrollu_Talep_Islemleri.clsKontrolluTalepler;
using frmAdresBilgisi = EVSAZO.KontrolluIslemler.SEVKIYAT.frmAdresBilgisi;

namespace LANRERO.Tests
{
    // Inter-warehouse requests: shipping a request out (frmListe → depo_cikis.frmAnaSayfa),
    // receiving the transfer in (frmListe → frmAnaSayfaListele → frmGelenLotlariListele) and the transfer slip
    // printed on the serial printer (a pseudo-terminal).
    public class TalepTransferTests
    {
        // Items: 10 lot-tracked (unit 100 ADET), 11 without lots (unit 110 KOLI = 12 ADET, barcode 8690000000110).
        internal static void Urunler(Sunucu db)
        {
            // Item 11's only barcode belongs to its KOLI unit, so scanning 8690000000110 enters
            // KOLI, while 8690000000100 enters item 10 in ADET; ANABIRIM_ID 111 makes ADET the
            // base unit of item 11.
            db.Calistir(@"INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (10, 'URN-10', 'LOTLU ÜRÜN', 100, 1);
INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (11, 'URN-11', 'LOTSUZ ÜRÜN', 111, 0);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (100, 10, 'ADET', 1, 1);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (110, 11, 'KOLI', 1, 12);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (111, 11, 'ADET', 1, 1);
INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (1, 10, 100, '8690000000100');
INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (2, 11, 110, '8690000000110')");
        }

        // A transfer slip (5152) that warehouse 2 sent to warehouse 1 against request 3: 8 ADET of item 10 in lots
        // L1 (5) and L2 (3), 2 KOLI of item 11.
        static void GelenTransfer(Sunucu db)
        {
            // The header gets no explicit ID, yet the lines use BASLIK_ID 1 and both lots SATIR_ID
            // 1 (item 10's line), which relies on these being the first rows the empty tables
            // number. AMBAR_TALEP_B 3 and AMBAR_TALEP_S 7 and 8 link the lines to request 3.
            // TERMINAL_ALINDI and TALEP_MI start at 1 and 0 the other way round from what the
            // receiving test expects after saving.
            db.Calistir(@"INSERT INTO LANRERO_001_FBASLIK (FIS_NO, BELGE_NO, TARIH, SAAT, AMBAR_ID1, AMBAR_ID2, TUR, GONDEREN_PERSONEL_ID, GONDERI_ZAMANI, TERMINAL_ALINDI, TALEP_MI) VALUES ('5152000001', 'BLG-1', GETDATE(), 0, 2, 1, 5152, 2, GETDATE(), 0, 1);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2, AMBAR_TALEP_B, AMBAR_TALEP_S) VALUES (1, 2, 51, 10, 100, 8, 1, 1, 1, 1, 3, 7);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2, AMBAR_TALEP_B, AMBAR_TALEP_S) VALUES (1, 2, 51, 11, 110, 2, 0, 2, 1, 12, 3, 8);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (51, 1, 10, 100, 5, 'L1', 2, 1);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (51, 1, 10, 100, 3, 'L2', 2, 1)");
        }

        // Request 3 of warehouse 2 to warehouse 1 (the user's), assigned to the user: line 7 = 8 ADET of item 10,
        // line 8 = 2 KOLI of item 11. Stock of warehouse 1 (an entry slip): item 10 in lots L1 (12) and L2 (8), 5 KOLI of item 11.
        static void Talep(Sunucu db, bool fazlaGonderimiEngelle = false, bool uretimden = false)
        {
            db.Calistir(string.Format(@"INSERT INTO LANRERO_001_AMBARLARARASI_TALEP_B (ID, FIS_NO, BELGE_NO, TARIH, AMBAR_ID1, AMBAR_ID2, TRANSFER_YONU, FAZLA_GONDERIMI_ENGELLE, URETIMDEN_GONDERILDI) VALUES (3, 'TLP-3', 'BLG-3', GETDATE(), 2, 1, 0, {0}, {1});
INSERT INTO LANRERO_001_AMBARLARARASI_TALEP_S (ID, BASLIK_ID, ITEM_ID, BIRIM_ID, ISTENEN_MIKTAR) VALUES (7, 3, 10, 100, 8);
INSERT INTO LANRERO_001_AMBARLARARASI_TALEP_S (ID, BASLIK_ID, ITEM_ID, BIRIM_ID, ISTENEN_MIKTAR) VALUES (8, 3, 11, 110, 2);
INSERT INTO LANRERO_001_AMBAR_TRANSFER_PERSONEL (TD_FIS_ID, PERSONEL_ID) VALUES (3, 1);
INSERT INTO LANRERO_001_FBASLIK (FIS_NO, TARIH, SAAT, AMBAR_ID1, TUR) VALUES ('30000001', GETDATE(), 0, 1, 30);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, CARPAN1, CARPAN2) VALUES (1, 1, 30, 10, 100, 20, 1, 1, 1);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, CARPAN1, CARPAN2) VALUES (1, 1, 30, 11, 110, 5, 0, 1, 12);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (30, 1, 10, 100, 12, 'L1', 1, 0);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (30, 1, 10, 100, 8, 'L2', 1, 0)", fazlaGonderimiEngelle ? 1 : 0, uretimden ? 1 : 0));
        }

        /// <summary>
        /// Sends 1 of the 2 KOLI and 5 of the 8 ADET, all from lot L1, then checks the new slip,
        /// its lines and lots, the stock left and the printed slip.
        /// </summary>
        [Fact]
        public void Talep_kismen_gonderilir_ve_transfer_fisi_yaziciya_basilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            using (Yazici yazici = new Yazici())
            {
                db.GirisYap();
                Urunler(db);
                Talep(db);
                // Routes the program's printing to the pseudo-terminal whose other end Yazici
                // reads; Yazici.Dispose sets it back to null.
                clsTools.Com = yazici.Port;
                // Each scan opens the dialog the next step names; mnTamam on the lot screen
                // returns to frmAnaSayfa, and btnKaydet there saves.
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "1"))
                 .Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000100"))
                 .Adim<frmLotEkrani>(f => { Lot(f, "L1", "5"); Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty); })
                 .Adim<frmAnaSayfa>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty));
                // One row before starting, since request 3 is the only request seeded.
                frmListe liste = s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis);
                Assert.Equal(1, s.Satirlar(liste));
                s.Basla(liste);

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.Equal(1, s.Satirlar(liste));   // 3 ADET and 1 KOLI are still to send
                // The new slip is header 2 (header 1 is the entry slip) and runs from warehouse 1
                // to 2, the reverse of the request's AMBAR_ID1 2 and AMBAR_ID2 1.
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID = 2 AND TUR = 5152 AND AMBAR_ID1 = 1 AND AMBAR_ID2 = 2 AND TALEP_MI = 1 AND TERMINAL_ALINDI = 0"));
                Assert.Equal(5, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 2 AND TURU = 51 AND AMBAR_TALEP_S = 7"));
                Assert.Equal(1, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 2 AND TURU = 51 AND AMBAR_TALEP_S = 8"));
                Assert.Equal(5, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 51 AND G_C = 1 AND LOT_NO = 'L1'"));
                // 20 ADET across L1 and L2 minus the 5 sent leaves 15.
                Assert.Equal(15, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 1 AND ITEM_ID = 10"));
                string fis = yazici.Oku();
                // The expected lines spell ŞUBE and ÜRÜN as SUBE and URUN, so the printed bytes
                // must carry the plain letters to match.
                Assert.Contains("TRANSFER      : MERKEZ DEPO ==> SUBE DEPO", fis);
                Assert.Contains("LOTLU URUN                       5       ADET", fis);
                Assert.Contains("GONDEREN PERSONEL---------------\r\n----------------DEPO SORUMLUSU----------------", fis);
            }
        }

        // Shelves R10 (barcode ADR-10, ID 10) and R20 (ADR-20, ID 20) of warehouse 1.
        static void Raflar(Sunucu db)
        {
            // One row each in ALANLAR, CADDELER, KAPILAR and KATLAR, each pointing at the one
            // before and the first at warehouse 1, so both BOLUMLER rows scanned as shelves belong
            // to warehouse 1.
            db.Calistir(@"INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1);
INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, 'C1', 1);
INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, 'K1', 1);
INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, 'KAT1', 1);
INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (10, 'R10', 1, 'ADR-10');
INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (20, 'R20', 1, 'ADR-20')");
        }

        /// <summary>
        /// Converting to double lets Assert.Equal compare numbers whatever numeric type the column
        /// has; a null result from no rows becomes 0.
        /// </summary>
        static double Deger(Sunucu db, string tsql)
        {
            return Convert.ToDouble(db.Deger(tsql));
        }

        /// <summary>
        /// Accepts slip 5152: row 0 (item 10) gets lots L1 and L2 scanned with 5 and 3, row 1 (item
        /// 11) gets 2, and saving writes type 52 lines into warehouse 1.
        /// </summary>
        [Fact]
        public void Gelen_transfer_lotlari_okutularak_ve_miktariyla_kabul_edilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                Urunler(db);
                GelenTransfer(db);
                s.Adim<frmAnaSayfaListele>(f => SatirKabul(f, 0))
                 .Adim<frmGelenLotlariListele>(f => Senaryo.Okut("L1"))
                 .Adim<frmMiktarAl>(f => Miktar(f, "5"))
                 .Adim<frmGelenLotlariListele>(f => Senaryo.Okut("L2"))
                 .Adim<frmMiktarAl>(f => Miktar(f, "3"))
                 .Adim<frmGelenLotlariListele>(f => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfaListele>(f => SatirKabul(f, 1))
                 .Adim<frmMiktarAl>(f => Miktar(f, "2"))
                 .Adim<frmAnaSayfaListele>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty));
                frmListe liste = s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Giris);
                Assert.Equal(1, s.Satirlar(liste));
                s.Basla(liste);

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                // The list is empty because the only waiting slip has now been taken in.
                Assert.Equal(0, s.Satirlar(liste));
                Assert.Equal(8, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 1 AND TURU = 52 AND AMBAR_ID = 1 AND ITEM_ID = 10"));
                Assert.Equal(2, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 1 AND TURU = 52 AND AMBAR_ID = 1 AND ITEM_ID = 11"));
                Assert.Equal(3, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 52 AND G_C = 0 AND AMBAR_ID = 1 AND LOT_NO = 'L2'"));
                // 2 KOLI × 12 = 24 ADET of item 11 in warehouse 1.
                Assert.Equal(24, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 1 AND ITEM_ID = 11"));
                // Header 1 itself is updated instead of a new one being made: TERMINAL_ALINDI and
                // KAYDEDILDI become 1, TALEP_MI goes from 1 to 0, and user 1 is the receiver.
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID = 1 AND TERMINAL_ALINDI = 1 AND TALEP_MI = 0 AND KAYDEDILDI = 1 AND TESLIM_ALACAK_PERSONEL_ID = 1"));
            }
        }

        /// <summary>
        /// In an addressed warehouse each quantity is split over shelves: L1's 5 as 3 on R10 and 2
        /// on R20, L2's 3 on R10, and item 11's 2 KOLI on R20.
        /// </summary>
        [Fact]
        public void Adresli_ambarda_gelen_transfer_raflara_dagitilarak_kabul_edilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                Raflar(db);
                GelenTransfer(db);
                // On frmAdreseMiktar a shelf barcode scan picks the shelf, and btnEkle then books
                // the typed quantity there before the next shelf is scanned.
                s.Adim<frmAnaSayfaListele>(f => SatirKabul(f, 0))
                 .Adim<frmGelenLotlariListele>(f => Senaryo.Okut("L1"))
                 .Adim<frmAdreseMiktar>(f => Senaryo.Okut("ADR-10"))
                 .Adim<frmAdreseMiktar>(f => { RafMiktari(f, "3"); Senaryo.Okut("ADR-20"); })
                 .Adim<frmAdreseMiktar>(f => { RafMiktari(f, "2"); Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty); })
                 .Adim<frmGelenLotlariListele>(f => Senaryo.Okut("L2"))
                 .Adim<frmAdreseMiktar>(f => Senaryo.Okut("ADR-10"))
                 .Adim<frmAdreseMiktar>(f => { RafMiktari(f, "3"); Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty); })
                 .Adim<frmGelenLotlariListele>(f => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfaListele>(f => SatirKabul(f, 1))
                 .Adim<frmAdreseMiktar>(f => Senaryo.Okut("ADR-20"))
                 .Adim<frmAdreseMiktar>(f => { RafMiktari(f, "2"); Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty); })
                 .Adim<frmAnaSayfaListele>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty));
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Giris));

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                string raf = "SELECT SUM(MIKTAR) FROM LANRERO_001_ADRES_SATIRLARI WHERE G_C = 0 AND TIP = 52 AND AMBAR_ID = 1 AND ";
                Assert.Equal(3, Deger(db, raf + "ADRESID = 10 AND LOT_NO = 'L1'"));
                Assert.Equal(2, Deger(db, raf + "ADRESID = 20 AND LOT_NO = 'L1'"));
                Assert.Equal(3, Deger(db, raf + "ADRESID = 10 AND LOT_NO = 'L2'"));
                Assert.Equal(2, Deger(db, raf + "ADRESID = 20 AND ITEM_ID = 11"));
                // The line total still equals the lots' 5 + 3 = 8 after the shelf split.
                Assert.Equal(8, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 1 AND TURU = 52 AND ITEM_ID = 10"));
            }
        }

        /// <summary>
        /// Over-scans three ways and expects each refused: 5 + 4 = 9 ADET from lots against 8
        /// requested, 6 KOLI against 5 in stock, and 3 KOLI against 2 requested.
        /// </summary>
        [Fact]
        public void Istenenden_ve_depodakinden_fazlasi_okutulurken_reddedilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                Urunler(db);
                Talep(db);
                List<clsOkunanUrun> satirlar = null;
                // The KOLI refusals appear as System.Windows.Forms message boxes, so each gets a
                // MesajKutusu step before control returns to frmAnaSayfa; the last step reads the
                // private liste while the form is still open, then closes without saving.
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000100"))
                 .Adim<frmLotEkrani>(f => { Lot(f, "L1", "5"); Lot(f, "L2", "4"); Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty); })
                 .Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "6"))
                 .MesajKutusu()
                 .Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "3"))
                 .MesajKutusu()
                 .Adim<frmAnaSayfa>(f => { satirlar = (List<clsOkunanUrun>)Ui.Field(f, "liste"); Ui.Invoke(f, "btnKapat_Click", null, EventArgs.Empty); });
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis));

                Assert.Equal(new[] { "İSTENİLEN MİKTARDAN FAZLA ÇIKIŞ YAPAMAZSINIZ.", "DEPODAKİ MİKTAR '5' ,DAHA FAZLA ÜRÜN ÇIKAMAZSINIZ.", "TALEP EDİLEN MİKTARDAN FAZLA ÇIKIŞ YAPAMAZSINIZ." }, Ui.Mesajlar);
                // Nothing from the refused scans stays behind: no quantity on any row, no lots on
                // item 10's line and no lines at all for item 11.
                Assert.All(satirlar, x => Assert.Equal(0, x.YM));
                Assert.Empty(satirlar[0].Satirlar[0].SeriLotlar);
                Assert.Empty(satirlar[1].Satirlar);
            }
        }

        /// <summary>
        /// Shelves R10 and R20 hold 2 and 3 KOLI of item 11; taking 2 + 1 = 3 KOLI against 2
        /// requested must fail at save when the request forbids over-sending.
        /// </summary>
        [Fact]
        public void Fazla_gonderim_engelliyken_raflardan_istenenden_fazlasi_kaydedilmez()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                Talep(db, fazlaGonderimiEngelle: true);
                Raflar(db);
                // FSATIR_ID 2 ties both shelf rows to the entry slip's item 11 line, whose 5 KOLI
                // they split as 2 + 3.
                db.Calistir(@"INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID) VALUES (10, 2, 11, 110, 1, 0, 30, 1, 12, 2);
INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID) VALUES (20, 3, 11, 110, 1, 0, 30, 1, 12, 2)");
                // The first btnKaydet on frmAnaSayfa is refused with the message asserted below,
                // so a further step closes the screen.
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("ADR-10"))
                 .Adim<frmAdresBilgisi>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "2"))
                 .Adim<frmAdresBilgisi>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfa>(f => Senaryo.Okut("ADR-20"))
                 .Adim<frmAdresBilgisi>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "1"))
                 .Adim<frmAdresBilgisi>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfa>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfa>(f => Ui.Invoke(f, "btnKapat_Click", null, EventArgs.Empty));
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis));

                Assert.Equal(new[] { "İstenen miktardan fazla gönderim sağlayamazsınız.\nSatırları kontrol ediniz." }, Ui.Mesajlar);
                // No 5152 header exists, so the refusal comes before anything is written.
                Assert.Equal(0, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 5152"));
            }
        }

        // A shelf opened again: the product entered there anew keeps the new quantity.
        [Fact]
        public void Rafta_yeniden_girilen_urun_yeni_miktariyla_kalir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                Talep(db);
                Raflar(db);
                db.Calistir("INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, FSATIR_ID) VALUES (10, 2, 11, 110, 1, 0, 30, 1, 12, 2)");
                List<clsOkunanUrun> satirlar = null;
                // R10 is opened twice for item 11, with 2 and then 1; YM must end at 1, not 2 + 1
                // = 3.
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("ADR-10"))
                 .Adim<frmAdresBilgisi>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "2"))
                 .Adim<frmAdresBilgisi>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfa>(f => Senaryo.Okut("ADR-10"))
                 .Adim<frmAdresBilgisi>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "1"))
                 .Adim<frmAdresBilgisi>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmAnaSayfa>(f => { satirlar = (List<clsOkunanUrun>)Ui.Field(f, "liste"); Ui.Invoke(f, "btnKapat_Click", null, EventArgs.Empty); });
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis));

                Assert.Equal(1, satirlar.Find(x => x.ItemID == 11).YM);
            }
        }

        /// <summary>
        /// Saves three times: a competing slip makes the first save negative, cancelling that slip
        /// leaves only the critical-level warning, and the third save continues past it with
        /// mnDevam.
        /// </summary>
        [Fact]
        public void Eksi_stok_kaydi_durdurur_kritik_stok_onay_ister()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                // Set after GirisYap, on the user object clsTools.User holds once logged in.
                clsTools.User.NegatifKontrol = true;
                Urunler(db);
                Talep(db);
                // Item 11 in warehouse 1 gets a critical level of 50.
                db.Calistir("UPDATE LANRERO_001_MALZEME SET KRITIK_STOK = 1 WHERE ID = 11; INSERT INTO LANRERO_001_KRITIK_STOK (ITEM_ID, AMBAR_ID, MIKTAR) VALUES (11, 1, 50)");
                List<clsNegatif> eksi = null;
                bool kritik = false;
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "2"))
                 .Adim<frmAnaSayfa>(f =>
                 {
                     // meanwhile another slip takes 4 of the 5 KOLI
                     db.Calistir("INSERT INTO LANRERO_001_FBASLIK (FIS_NO, TARIH, SAAT, AMBAR_ID1, TUR) VALUES ('31000001', GETDATE(), 0, 1, 31); INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, CARPAN1, CARPAN2) VALUES (2, 1, 31, 11, 110, 4, 1, 12)");
                     // Saving now finds 5 − 4 = 1 KOLI left against 2 being sent, so
                     // frmNegatifStokGosterimi opens.
                     Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
                 })
                 .Adim<frmNegatifStokGosterimi>(f => { eksi = f.liste; Ui.Invoke(f, "mnKapat_Click", null, EventArgs.Empty); })
                 .Adim<frmAnaSayfa>(f =>
                 {
                     // Setting IPTAL_EDEN on header 2 takes that slip's 4 KOLI out of the count,
                     // so the next save is no longer negative and only the critical level is
                     // flagged.
                     db.Calistir("UPDATE LANRERO_001_FBASLIK SET IPTAL_EDEN = 1 WHERE ID = 2");
                     Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
                 })
                 .Adim<frmNegatifStokGosterimi>(f => { kritik = f.KritikStok; Ui.Invoke(f, "mnKapat_Click", null, EventArgs.Empty); })
                 .Adim<frmAnaSayfa>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty))
                 .Adim<frmNegatifStokGosterimi>(f => Ui.Invoke(f, "mnDevam_Click", null, EventArgs.Empty));
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis));

                Assert.Equal("URN-11", eksi[0].Kodu);
                // 12 equals the 1 KOLI left times 12 ADET.
                Assert.Equal(12, eksi[0].D_M);
                Assert.True(kritik);
                // Closing a stock screen with mnKapat records the cancel notice first; only the
                // third save, continued with mnDevam, writes the slip.
                Assert.Equal("İŞLEM İPTAL EDİLMİŞTİR.", Ui.Mesajlar[0]);
                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                // The saved type 51 line carries all 2 KOLI.
                Assert.Equal(2, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE TURU = 51 AND ITEM_ID = 11"));
            }
        }

        /// <summary>
        /// A request marked URETIMDEN_GONDERILDI also gets type 52 lines into warehouse 2 on the
        /// same header 2, marked taken and saved, so warehouse 2 gains 2 KOLI = 24 ADET of item 11.
        /// </summary>
        [Fact]
        public void Uretimden_gelen_talep_gonderilince_alan_ambara_da_girilir()
        {
            using (Sunucu db = new Sunucu())
            using (Senaryo s = new Senaryo())
            {
                db.GirisYap();
                Urunler(db);
                Talep(db, uretimden: true);
                s.Adim<frmAnaSayfa>(f => Senaryo.Okut("8690000000110"))
                 .Adim<frmOkutulanUrun>(f => UrunMiktari(f, "2"))
                 .Adim<frmAnaSayfa>(f => Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty));
                s.Basla(s.Liste(IslemYonu.AmbarlararasiTransfer, IslemTipi.Cikis));

                Assert.Equal(2, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 2 AND TURU = 52 AND AMBAR_ID = 2 AND AMBAR_TALEP_S = 8"));
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID = 2 AND TERMINAL_ALINDI = 1 AND TALEP_MI = 0 AND KAYDEDILDI = 1"));
                Assert.Equal(24, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 2 AND ITEM_ID = 11"));
            }
        }

        /// <summary>
        /// Types the quantity into frmOkutulanUrun and presses btnKaydet.
        /// </summary>
        static void UrunMiktari(Form f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Selects the grid row at the index the given LotNo has in the screen's private lotlar
        /// list, which assumes the grid follows that list's order, then adds the typed quantity
        /// with btnEkle.
        /// </summary>
        static void Lot(Form f, string lotNo, string miktar)
        {
            ((DataGrid)Ui.Field(f, "dataGrid1")).CurrentRowIndex = ((List<clsSeriLotlar>)Ui.Field(f, "lotlar")).FindIndex(x => x.LotNo == lotNo);
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            Ui.Invoke(f, "btnEkle_Click", null, EventArgs.Empty);
        }

        static void RafMiktari(Form f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            Ui.Invoke(f, "btnEkle_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Picks a row of frmAnaSayfaListele's grid by position, so 0 and 1 follow the order the
        /// screen lists the slip's lines.
        /// </summary>
        static void SatirKabul(Form f, int satir)
        {
            ((DataGrid)Ui.Field(f, "dataGrid1")).CurrentRowIndex = satir;
            Ui.Invoke(f, "btnSatirKabul_Click", null, EventArgs.Empty);
        }

        static void Miktar(Form f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
            Ui.Invoke(f, "mnTamam_Click", null, EventArgs.Empty);
        }
    }

    // Drives the modal dialogs a screen opens, step by step: a step runs on the dialog of its type once that
    // dialog has been the topmost one for two ticks (frmMessagaBox questions are answered by Ui). A step that
    // throws closes the dialogs and fails the test.
    sealed class Senaryo : IDisposable
    {
        /// <summary>
        /// Pending steps in the order their dialogs are expected; a null type marks a MessageBox
        /// step.
        /// </summary>
        readonly Queue<KeyValuePair<Type, Action<Form>>> adimlar = new Queue<KeyValuePair<Type, Action<Form>>>();
        /// <summary>
        /// Only the first exception is kept; Kontrol rethrows it.
        /// </summary>
        Exception hata;
        /// <summary>
        /// The dialog seen on the previous call to Sec, held back one call before its step runs.
        /// </summary>
        Form bekleyen;

        /// <summary>
        /// Resets shared Ui state a previous test may have left: collected messages, the Yes answer
        /// to frmMessagaBox questions and the scanner type; then installs Sec as the dialog hook.
        /// </summary>
        public Senaryo()
        {
            Ui.Mesajlar.Clear();
            Ui.SoruCevabi = DialogResult.Yes;
            clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Honeywell;
            Ui.Diyalog = Sec;
        }

        public Senaryo Adim<T>(Action<T> is_) where T : Form
        {
            // The wrapping cast cannot fail, because Sec runs a step only on a form whose type
            // equals the step's type.
            adimlar.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => is_((T)f)));
            return this;
        }

        /// <summary>
        /// Acts only when the given form is the last visible modal form in Application.OpenForms,
        /// steps remain, and the head step's type matches the form.
        /// </summary>
        void Sec(Form form)
        {
            Form enUstteki = null;
            foreach (Form f in Application.OpenForms)
                if (f.Visible && f.Modal)
                    enUstteki = f;
            // A null key counts as MessageBox, and any form whose class is nested inside
            // MessageBox counts as one too, so MesajKutusu steps match the library's message box
            // form.
            if (form != enUstteki || adimlar.Count == 0 || (adimlar.Peek().Key ?? typeof(MessageBox)) != (form.GetType().DeclaringType == typeof(MessageBox) ? typeof(MessageBox) : form.GetType()))
                return;
            if (form != bekleyen)
            {
                bekleyen = form;   // act on the next tick: a dialog closed just now has left its message loop by then
                return;
            }
            bekleyen = null;
            Action<Form> adim = adimlar.Dequeue().Value;
            // BeginInvoke posts the step to the form's own message loop, so it runs on the UI
            // thread after Sec returns.
            form.BeginInvoke(new Action(() =>
            {
                try { adim(form); }
                catch (Exception ex)
                {
                    hata = hata ?? ex;
                    // Dropping the remaining steps and closing every modal form unwinds the nested
                    // ShowDialog calls, so Basla returns and Kontrol can report the failure.
                    adimlar.Clear();
                    // A copy is iterated because closing a form removes it from
                    // Application.OpenForms.
                    foreach (Form f in new List<Form>(EnumerateForms()))
                        if (f.Modal) f.Close();
                }
            }));
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        /// <summary>A step for a System.Windows.Forms.MessageBox: its text goes to Ui.Mesajlar, then it is closed with OK.</summary>
        public Senaryo MesajKutusu()
        {
            // Takes the text from the message box's private msgbox_text field; setting
            // DialogResult closes the modal form.
            adimlar.Enqueue(new KeyValuePair<Type, Action<Form>>(null, f => { Ui.Mesajlar.Add((string)Ui.Field(f, "msgbox_text")); f.DialogResult = DialogResult.OK; }));
            return this;
        }

        /// <summary>One scan while a dialog is open: handed to the scanner attached at that moment.</summary>
        public static void Okut(string barkod)
        {
            ScanEngine.ScanInput.Teslim(barkod);
        }

        public frmListe Liste(IslemYonu yon, IslemTipi tip)
        {
            frmListe f = null;
            // Shown non-modally, the list form is never on Sec's candidate list of modal dialogs.
            Ui.Run(() => { f = new frmListe(yon, tip); f.Show(); });
            return f;
        }

        public int Satirlar(frmListe f)
        {
            int n = 0;
            // Counts rows through the grid's binding manager for its DataSource, on the UI thread.
            Ui.Run(() => { DataGrid g = (DataGrid)Ui.Field(f, "dataGrid1"); n = g.BindingContext[g.DataSource].Count; });
            return n;
        }

        /// <summary>BAŞLA on the first row: runs until the screen it opens (and its dialogs) are closed.</summary>
        public void Basla(frmListe f)
        {
            // Steps run inside the nested message loops the click opens; this call returns only
            // once they have all closed.
            Ui.Run(() => Ui.Invoke(f, "btnBasla_Click", null, EventArgs.Empty));
            Kontrol();
        }

        public void Kontrol()
        {
            if (hata != null)
                throw new Exception("step failed: " + hata.Message, hata);
            // A leftover step means a dialog the test expected never opened or never came to the
            // top.
            Assert.Empty(adimlar);
        }

        public void Dispose()
        {
            // Unhooking Sec first keeps the closing forms from triggering steps.
            Ui.Diyalog = null;
            Ui.Run(() => { foreach (Form f in new List<Form>(EnumerateForms())) f.Close(); });
        }
    }

    // The serial slip printer: a pseudo-terminal pair from socat; the program writes to Port, the test reads the other end.
    sealed class Yazici : IDisposable
    {
        readonly Process socat;
        readonly FileStream okuma;
        readonly StringBuilder okunan = new StringBuilder();
        public readonly string Port;

        public Yazici()
        {
            // With -d -d socat logs each pseudo-terminal it creates as a line containing "PTY is"
            // and the path on stderr; raw and echo=0 pass bytes through without echoing them.
            socat = Process.Start(new ProcessStartInfo("socat", "-d -d pty,raw,echo=0 pty,raw,echo=0") { UseShellExecute = false, RedirectStandardError = true });
            List<string> uclar = new List<string>();
            // Reads stderr until two paths are found; end of stream before that means socat
            // exited.
            while (uclar.Count < 2)
            {
                string satir = socat.StandardError.ReadLine();
                if (satir == null)
                    throw new InvalidOperationException("socat did not start");
                Match m = Regex.Match(satir, @"PTY is (\S+)");
                if (m.Success)
                    uclar.Add(m.Groups[1].Value);
            }
            // The first path goes to the program as its port, the second is opened here as the
            // read end.
            Port = uclar[0];
            okuma = new FileStream(uclar[1], FileMode.Open, FileAccess.Read);
            // A background thread drains the read end into okunan so output is kept while the test
            // is busy; it stops when Read returns 0 or throws.
            new Thread(() =>
            {
                byte[] tampon = new byte[4096];
                int n;
                try
                {
                    // Bytes are decoded as ASCII and appended under the same lock Oku takes.
                    while ((n = okuma.Read(tampon, 0, tampon.Length)) > 0)
                        lock (okunan) okunan.Append(Encoding.ASCII.GetString(tampon, 0, n));
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>What has been printed, once a slip's end (ESC m) has come or after five seconds.</summary>
        public string Oku()
        {
            // 50 polls of 100 ms make the five seconds; on timeout it returns whatever has
            // arrived.
            for (int i = 0; i < 50; i++)
            {
                lock (okunan)
                    if (okunan.ToString().Contains("\x1bm"))
                        break;
                Thread.Sleep(100);
            }
            lock (okunan)
                return okunan.ToString();
        }

        public void Dispose()
        {
            // Clears the program's port setting before the pseudo-terminal disappears.
            clsTools.Com = null;
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit();
            okuma.Dispose();
        }
    }
}
