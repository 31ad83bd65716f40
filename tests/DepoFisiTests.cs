/*
 * Runs the warehouse entry and exit slip forms end to end against a test database. Each test seeds
 * items, barcodes and one shelf through Urunler, then sets Ui.Diyalog to a handler built by
 * Cevapla that answers the dialogs the forms open. On the UI thread it fills form fields,
 * simulates scans with Ui.Scan and clicks menus. It then checks the texts gathered in Ui.Mesajlar
 * and the rows written to the slip header, line, lot and address tables. The scanner type, the
 * message list and the dialog handler are static, so the constructor and Dispose reset them around
 * every test.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.AdresBilgisi;
using EVSAZO.DepoFisleri;
using EVSAZO.DepoFisleri.DepoCikis;
using EVSAZO.DepoFisleri.DepoGiris;
using EVSAZO.OrtakSayfalar;
using HSM.Embedded.Decoding.DecodeAssembly;
using Xunit;

namespace LANRERO.Tests
{
    // Warehouse entry and exit slips: frmDepoGiris / frmDepoCikis and the screens they open.
    public class DepoFisiTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before every test.
        /// </summary>
        public DepoFisiTests()
        {
            clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Honeywell;
            // Cleared so the assertions see only this test's messages, such as the exact
            // four-message sequence checked in Bos_fis_ve_tanimsiz_barkod_reddedilir.
            Ui.Mesajlar.Clear();
        }

        public void Dispose()
        {
            // Drops the handler, whose closure captures this test's locals, so it is not called
            // for forms opened by a later test.
            Ui.Diyalog = null;
        }

        // Item 1 with lots, item 2 with lots and critical stock, item 3 without lots; one shelf RAF001 in warehouse 1.
        static void Urunler(Sunucu db)
        {
            db.Calistir("INSERT INTO LANRERO_001_KATEGORI (ID, KODU, ACIKLAMA, TUR) VALUES (1, 'GDA', 'GIDA', 1)");
            db.Calistir("INSERT INTO LANRERO_001_KATEGORI (ID, KODU, ACIKLAMA, TUR) VALUES (2, 'PRJ1', 'YENİ HAT PROJESİ', 2)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT, KRITIK_STOK) VALUES (1, 'URN1', 'LOTLU ÜRÜN', 1, 1, 1, 0)");
            // KRITIK_STOK = 1 on item 2 is what the exit test reads back as liste[0].KritikStok.
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT, KRITIK_STOK) VALUES (2, 'URN2', 'KRİTİK ÜRÜN', 1, 2, 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT, KRITIK_STOK) VALUES (3, 'URN3', 'ADETLİ ÜRÜN', 1, 3, 0, 0)");
            // Item i gets unit row i named ADET with both multipliers 1, and barcode row i. For i
            // = 2 the format yields '8690000000002', the barcode the exit test scans.
            for (int i = 1; i <= 3; i++)
            {
                db.Calistir(string.Format("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES ({0}, {0}, 'ADET', 1, 1)", i));
                db.Calistir(string.Format("INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES ({0}, {0}, {0}, '869000000000{0}')", i));
            }
            // The chain area, street, door, floor, section ends in section 1 with barcode RAF001.
            // The entry test scans RAF001, and the address assertions check ADRESID 1.
            db.Calistir("INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1)");
            db.Calistir("INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, 'C1', 1)");
            db.Calistir("INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, 'K1', 1)");
            db.Calistir("INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, '1', 1)");
            db.Calistir("INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (1, 'B1', 1, 'RAF001')");
        }

        // Each dialog is handled once, after the timer tick that found it (so that the dialogs it opens are answered too).
        static Action<Form> Cevapla(Action<Form> is_)
        {
            // The returned closure owns this set, so each call to Cevapla starts empty and a form
            // seen again is skipped.
            HashSet<Form> gorulen = new HashSet<Form>();
            return f => { if (gorulen.Add(f)) f.BeginInvoke((Action)(() => is_(f))); };
        }

        static int Say(Sunucu db, string sql)
        {
            // COUNT(*) comes back untyped from Deger, so it is converted to int before being
            // compared with int literals.
            return Convert.ToInt32(db.Deger(sql));
        }

        /// <summary>
        /// Looks up the private menu field by name; PerformClick raises its Click as a user tap
        /// would.
        /// </summary>
        static void Tikla(Form form, string menu)
        {
            ((MenuItem)Ui.Field(form, menu)).PerformClick();
        }

        [Fact]
        public void Giris_fisi_lotlu_urunu_rafa_koyar()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                string proje = null;
                bool rafAcildi = false;
                // Answers the three dialogs the entry flow opens: the project description, the
                // shelf address screen and the lot entry.
                Ui.Diyalog = Cevapla(f =>
                {
                    if (f is frmProjeAciklamasi)
                    {
                        // Captures the description shown for the chosen project; it is checked
                        // against category 2's text below.
                        proje = ((TextBox)Ui.Field(f, "txtAciklama")).Text;
                        f.Close();
                    }
                    else if (f is frmAdresBilgisi)
                    {
                        rafAcildi = true;
                        // Confirms the shelf, then feeds a decode event carrying item 1's barcode
                        // as if it had been scanned, then saves the address screen.
                        Ui.Invoke(f, "btnRafOnayla_Click", null, EventArgs.Empty);
                        Ui.Invoke(f, "decodeComponent1_DecodeEvent", null, new DecodeEventArgs("8690000000001"));
                        Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
                    }
                    else if (f is frmSeriLotSecimi)
                    {
                        // Lot LOT1 with quantity 5, which becomes liste[0].IM and every MIKTAR = 5
                        // checked below.
                        KontrolluIslemTests.Lot((frmSeriLotSecimi)f, "LOT1", "5");
                    }
                });
                frmDepoGiris giris = null;
                Ui.Run(() =>
                {
                    giris = new frmDepoGiris();
                    // The fields are filled after Show, on the UI thread.
                    giris.Show();
                    ((ComboBox)Ui.Field(giris, "cmbFisTipi")).SelectedValue = 30;
                    ((TextBox)Ui.Field(giris, "txtBelgeNo")).Text = "IRS-7";
                    ((ComboBox)Ui.Field(giris, "cmbProje")).SelectedValue = 2;
                    ((TextBox)Ui.Field(giris, "txtAciklama")).Text = "TEDARİKÇİ İADESİ";
                    ((DateTimePicker)Ui.Field(giris, "dateTimePicker1")).Value = new DateTime(2026, 3, 2);
                    // Opens frmProjeAciklamasi, which the handler answers by reading txtAciklama
                    // and closing it.
                    Ui.Invoke(giris, "pctProjeBilgisi_Click", null, EventArgs.Empty);
                });
                Assert.Equal("YENİ HAT PROJESİ", proje);
                string fisNo = null;
                // The control is read inside Ui.Run because WinForms controls must be touched on
                // their own thread.
                Ui.Run(() => fisNo = ((TextBox)Ui.Field(giris, "txtFisNo")).Text);
                // The expected numbers are the slip type followed by 000001: 30000001 here and
                // 6000001 for type 6 in the exit test.
                Assert.Equal("30000001", fisNo);

                // Scanning the shelf barcode is what opens frmAdresBilgisi, as rafAcildi confirms.
                Ui.Scan("RAF001");
                Assert.True(rafAcildi);
                Assert.Equal(5, giris.liste[0].IM);
                // menuItem1 saves; the form is expected to close and be disposed afterwards.
                Ui.Run(() => Tikla(giris, "menuItem1"));

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.True(giris.IsDisposed);
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 30 AND TERMINAL = 1 AND FIS_NO = '30000001' AND BELGE_NO = 'IRS-7' AND AMBAR_ID1 = 1 AND ACIKLAMASI = 'TEDARİKÇİ İADESİ' AND KATEGORI_ID = 2"));
                Assert.Equal(new DateTime(2026, 3, 2), Convert.ToDateTime(db.Deger("SELECT TARIH FROM LANRERO_001_FBASLIK")));
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FSATIR AS FS JOIN LANRERO_001_FBASLIK AS FB ON FS.BASLIK_ID = FB.ID WHERE FS.TURU = 30 AND FS.ITEM_ID = 1 AND FS.MIKTAR = 5 AND FS.SERI_LOT = 1"));
                // G_C = 0 marks an entry movement; the exit test expects G_C = 1 for the matching
                // exit.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SERILOT AS SL JOIN LANRERO_001_FSATIR AS FS ON SL.SATIR_ID = FS.ID WHERE SL.LOT_NO = 'LOT1' AND SL.MIKTAR = 5 AND SL.G_C = 0 AND SL.TURU = 30"));
                // The address row ties shelf 1, item 1 and LOT1 to the saved slip line through
                // FSATIR_ID.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI AS AS_ JOIN LANRERO_001_FSATIR AS FS ON AS_.FSATIR_ID = FS.ID WHERE AS_.ADRESID = 1 AND AS_.ITEM_ID = 1 AND AS_.LOT_NO = 'LOT1' AND AS_.MIKTAR = 5 AND AS_.G_C = 0 AND AS_.TIP = 30"));
            }
        }

        [Fact]
        public void Cikis_fisi_raftaki_lottan_dusurur_fazlasini_reddeder()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap(adresliDepo: true);
                Urunler(db);
                // Seeds 5 of item 2, lot LOT1, on shelf 1 as an earlier type-30 entry (G_C 0);
                // this is the only stock the exit can draw on.
                db.Calistir("INSERT INTO LANRERO_001_ADRES_SATIRLARI (ADRESID, KISA_ACIKLAMA, UZUN_ACIKLAMA, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, PERSONEL, TARIH, FSATIR_ID, LOT_ID, LOT_NO) VALUES (1, 'A/C1/K1/1/B1', 'A - C1 - K1 - 1 - B1', 5, 2, 2, 1, 0, 30, 1, 1, 1, GETDATE(), 0, 0, 'LOT1')");
                Ui.Diyalog = Cevapla(f =>
                {
                    if (f is frmUrununAdresSatirlari)
                        Tikla(f, "btnRafSec");
                    else if (f is frmAdresSeriLotu)
                        Tikla(f, "btnLotSec");
                    else if (f is frmLotMiktarCikisi)
                    {
                        // First tries 8, more than the 5 on the shelf, which should be refused
                        // with the "Fazla Çıkamazsınız" message. Then it saves 3.
                        TextBox miktar = (TextBox)Ui.Field(f, "txtMiktar");
                        miktar.Text = "8";
                        Tikla(f, "btnKaydet");
                        miktar.Text = "3";
                        Tikla(f, "btnKaydet");
                    }
                });
                frmDepoCikis cikis = null;
                Ui.Run(() =>
                {
                    cikis = new frmDepoCikis();
                    cikis.Show();
                    ((ComboBox)Ui.Field(cikis, "cmbFisTipi")).SelectedValue = 6;
                    ((TextBox)Ui.Field(cikis, "txtAciklama")).Text = "FİRE";
                });
                Ui.Scan("8690000000002");
                Assert.Single(cikis.liste);
                Assert.True(cikis.liste[0].KritikStok);
                // Only the accepted 3 remains on the line; the refused 8 left nothing.
                Assert.Equal(3, cikis.liste[0].IM);
                Assert.Contains(Ui.Mesajlar, m => m.Contains("Fazla Çıkamazsınız"));

                Ui.Run(() => Tikla(cikis, "menuItem1"));
                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE TUR = 6 AND TERMINAL = 1 AND FIS_NO = '6000001' AND ACIKLAMASI = 'FİRE' AND KATEGORI_ID IS NULL"));
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FSATIR WHERE TURU = 6 AND ITEM_ID = 2 AND MIKTAR = 3"));
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_SERILOT WHERE TURU = 6 AND LOT_NO = 'LOT1' AND MIKTAR = 3 AND G_C = 1"));
                // The shelf balance adds entries and subtracts exits: 5 in minus 3 out leaves 2.
                Assert.Equal(2.0, Convert.ToDouble(db.Deger("SELECT SUM(CASE G_C WHEN 0 THEN MIKTAR ELSE -MIKTAR END) FROM LANRERO_001_ADRES_SATIRLARI WHERE ADRESID = 1 AND ITEM_ID = 2 AND LOT_NO = 'LOT1'")));
            }
        }

        [Fact]
        public void Adressiz_depoda_girilen_miktardan_fazlasi_cikilamaz()
        {
            using (Sunucu db = new Sunucu())
            {
                // No address flag, so no shelf dialogs appear and no address rows are written (see
                // the last assertion).
                db.GirisYap();
                Urunler(db);
                Ui.Diyalog = Cevapla(f =>
                {
                    if (f is frmSeriLotSecimi)
                    {
                        KontrolluIslemTests.Lot((frmSeriLotSecimi)f, "LOT1", "7");
                    }
                    else if (f is frmOkutulanUrun)
                    {
                        TextBox miktar = (TextBox)Ui.Field(f, "txtMiktar");
                        // The same dialog serves both forms. On the exit form it first tries 12,
                        // more than the 10 entered, which must be refused. Then it sets 4, and the
                        // shared save below submits it.
                        if (((frmOkutulanUrun)f).Cikis)
                        {
                            miktar.Text = "12";
                            Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
                            miktar.Text = "4";
                        }
                        else
                            miktar.Text = "10";
                        Ui.Invoke(f, "btnKaydet_Click", null, EventArgs.Empty);
                    }
                });
                frmDepoGiris giris = null;
                Ui.Run(() => { giris = new frmDepoGiris(); giris.Show(); });
                Ui.Scan("8690000000003");
                Ui.Scan("8690000000001");
                // Lines keep scan order: item 3 with 10, then item 1 with the 7 of LOT1.
                Assert.Equal(new[] { 10.0, 7.0 }, giris.liste.ConvertAll(u => u.IM));
                Ui.Run(() => Tikla(giris, "menuItem1"));
                frmDepoCikis cikis = null;
                Ui.Run(() => { cikis = new frmDepoCikis(); cikis.Show(); });
                Ui.Scan("8690000000003");
                Ui.Run(() => Tikla(cikis, "menuItem1"));

                Assert.Contains("Depo Miktarından Fazla Çıkamazsınız", Ui.Mesajlar);
                Assert.Equal(2, Ui.Mesajlar.FindAll(m => m == "FİŞİNİZ KAYDEDİLMİŞTİR.").Count);
                // With no type chosen the entry is saved as type 1 and the exit as type 5.
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FSATIR AS FS JOIN LANRERO_001_FBASLIK AS FB ON FS.BASLIK_ID = FB.ID WHERE FB.TUR = 1 AND FS.TURU = 1 AND FS.MIKTAR = 10"));
                Assert.Equal(1, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FSATIR AS FS JOIN LANRERO_001_FBASLIK AS FB ON FS.BASLIK_ID = FB.ID WHERE FB.TUR = 5 AND FS.TURU = 5 AND FS.MIKTAR = 4"));
                // Stock of item 3 in warehouse 1: 10 in minus 4 out = 6.
                Assert.Equal(6.0, Convert.ToDouble(db.Deger("SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE ITEM_ID = 3 AND AMBAR_ID = 1")));
                Assert.Equal(0, Say(db, "SELECT COUNT(*) FROM LANRERO_001_ADRES_SATIRLARI"));
            }
        }

        [Fact]
        public void Bos_fis_ve_tanimsiz_barkod_reddedilir()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap();
                Urunler(db);
                frmDepoGiris giris = null;
                frmDepoCikis cikis = null;
                Ui.Run(() => { giris = new frmDepoGiris(); giris.Show(); });
                // "1234" matches no barcode row, so the scan is rejected and the slip stays empty.
                // Saving it is then refused as well.
                Ui.Scan("1234");
                Ui.Run(() => Tikla(giris, "menuItem1"));
                Ui.Run(() => { giris.Close(); cikis = new frmDepoCikis(); cikis.Show(); });
                Ui.Scan("1234");
                Ui.Run(() => { Tikla(cikis, "menuItem1"); cikis.Close(); });

                // Exact order: each form reports the unknown barcode, then refuses the empty save.
                Assert.Equal(new[] { "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ", "Fiş Boş Kaydedilemez!", "SİSTEMDE OLMAYAN BİR ÜRÜN OKUTTUNUZ", "Fiş Boş Kaydedilemez!" }, Ui.Mesajlar);
                Assert.Equal(0, Say(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK"));
            }
        }
    }
}
