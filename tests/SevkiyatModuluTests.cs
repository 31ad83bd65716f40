/*
 * Runs the shipment plan screens on a seeded plan and checks the slip they write. It also covers
 * slip numbering, the empty and cancelled save paths, and the lot screen's checks. PlanKur seeds
 * an order, a plan of two lines, one of them with two lots, and a second plan in another
 * warehouse. Tests set Ui.Diyalog to a lambda that picks its answer by the form's type, and for
 * the lot dialog by whether its quantity panel shows. There is no per-instance queue as in the
 * counting tests, so the same branch answers every form of a type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.AdresBilgisi;
using EVSAZO.KontrolluIslemler;
using EVSAZO.OrtakClasslar;
using EVSAZO.SevkiyatModulu;
using ScanEngine;
using Xunit;

namespace LANRERO.Tests
{
    // Shipment plans: frmSevkiyatModulu → frmSevkiyatIslemi → frmOkutulanUrun / frmSevkiyatLotlari,
    // KontrolluIslemler.frmSecim, clsEkleme.FisEkle.
    public class SevkiyatModuluTests
    {
        // Plan 1 of warehouse 1 for customer C001: line 501 (item 1, 10 of order line 1001, no lots),
        // line 502 (item 2, 8 of order line 1002, lots L-A 5 and L-B 3). Plan 2 belongs to warehouse 2.
        static void PlanKur(Sunucu db)
        {
            db.GirisYap();
            db.Calistir("INSERT INTO LANRERO_001_CARILER (ID, KODU, ACIKLAMASI) VALUES (1, 'C001', 'ALICI TİCARET')");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (1, 'M1', 'VİDA', 11, 0)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, ANABIRIM_ID, SERI_LOT) VALUES (2, 'M2', 'BOYA', 12, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (11, 1, 'ADET', 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (12, 2, 'KUTU', 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_SIPARIS_B (ID, FIS_NO, CARI_ID, AMBAR_ID, TUR) VALUES (100, 'S-100', 1, 1, 1)");
            db.Calistir("INSERT INTO LANRERO_001_SIPARIS_S (ID, BASLIK_ID, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT) VALUES (1001, 100, 1, 11, 10, 0, 2.5)");
            db.Calistir("INSERT INTO LANRERO_001_SIPARIS_S (ID, BASLIK_ID, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT) VALUES (1002, 100, 2, 12, 8, 0, 7)");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_B (ID, ACIKLAMASI, CARI_ID, AMBAR_ID, EK1, EK2, EK3) VALUES (1, 'SALI SEVKİYATI', 1, 1, 'ANKARA', '34 ABC 12', 'ALİ')");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_B (ID, ACIKLAMASI, CARI_ID, AMBAR_ID) VALUES (2, 'ŞUBE PLANI', 1, 2)");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_S (ID, BID, SIPARIS_S_ID, SIPARIS_B_ID, ITEM_ID, BIRIM_ID, MIKTAR) VALUES (501, 1, 1001, 100, 1, 11, 10)");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_S (ID, BID, SIPARIS_S_ID, SIPARIS_B_ID, ITEM_ID, BIRIM_ID, MIKTAR) VALUES (502, 1, 1002, 100, 2, 12, 8)");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_LOTLARI (SATIR_ID, LOT_NO, MIKTAR) VALUES (502, 'L-A', 5)");
            db.Calistir("INSERT INTO LANRERO_001_SEVKIYAT_LOTLARI (SATIR_ID, LOT_NO, MIKTAR) VALUES (502, 'L-B', 3)");
            clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Motorola_9200;
            Ui.Mesajlar.Clear();
        }

        // On the SATIRLAR tab of the open shipment screen, double-clicks line `satir` (to give its quantity or lots).
        static void SatiraCiftTikla(frmSevkiyatIslemi f, int satir)
        {
            Ui.Run(() =>
            {
                ((TabControl)Ui.Field(f, "tabControl1")).SelectedIndex = 1;
                ((DataGrid)Ui.Field(f, "dataGrid1")).CurrentCell = new DataGridCell(satir, 0);
                Ui.Invoke(f, "dataGrid1_DoubleClick", null, EventArgs.Empty);
            });
        }

        static DataTable Tablo(Sunucu db, string sorgu)
        {
            return MyConnect.Instance.ExecuteReader(db.Baglanti, sorgu);
        }

        static void MiktarGir(Form f, string miktar)
        {
            ((TextBox)Ui.Field(f, "txtMiktar")).Text = miktar;
        }

        [Fact]
        public void Sevkiyat_plani_secilir_satirlari_yuklenir_ve_irsaliye_olur()
        {
            using (Sunucu db = new Sunucu())
            {
                PlanKur(db);
                List<double> acilanPlaninSatirlari = null;
                bool okundu = false;
                Ui.Diyalog = d =>
                {
                    if (d is frmSevkiyatIslemi)
                    {
                        // IM per line is what remains to load: 10 and 8 on the first opening, 6
                        // and 4 after 4 of each has been loaded.
                        acilanPlaninSatirlari = ((IEnumerable<EVSAZO.PratikKontrolluIslemler.clsSatirlar>)Ui.Field(d, "liste")).Select(x => x.IM).ToList();
                        Ui.Invoke(d, "menuItem2_Click", null, EventArgs.Empty);
                    }
                    else if (d is frmOkutulanUrun)
                    {
                        MiktarGir(d, "4");
                        Ui.Invoke(d, "btnKaydet_Click", null, EventArgs.Empty);
                    }
                    else if (d is frmSevkiyatLotlari && !((Panel)Ui.Field(d, "pnlMiktar")).Visible && !okundu)
                    {
                        // okundu lets the scan happen only once; a later showing of the lot dialog
                        // with its panel hidden is left alone.
                        okundu = true;
                        ScanInput.Teslim("L-A");
                    }
                    else if (d is frmSevkiyatLotlari && ((Panel)Ui.Field(d, "pnlMiktar")).Visible)
                    {
                        // Confirms 4 of L-A's planned 5 and closes the dialog through
                        // menuItem1_Click.
                        MiktarGir(d, "4");
                        Ui.Invoke(d, "btnOnayla_Click", null, EventArgs.Empty);
                        Ui.Invoke(d, "menuItem1_Click", null, EventArgs.Empty);
                    }
                    else if (d is frmSecim)
                    {
                        ((TextBox)Ui.Field(d, "txtFisNo")).Text = "IRS-2025-7";
                        ((DateTimePicker)Ui.Field(d, "dateTimePicker1")).Value = new DateTime(2025, 3, 14);
                        Ui.Invoke(d, "btnIrsaliye_Click", null, EventArgs.Empty);
                    }
                };
                try
                {
                    // the module lists the warehouse's plans with their customer and opens the chosen one
                    frmSevkiyatModulu modul = null;
                    Ui.Run(() => { modul = new frmSevkiyatModulu(); modul.Show(); });
                    DataTable planlar = (DataTable)((DataGrid)Ui.Field(modul, "dataGrid1")).DataSource;
                    // Plan 2 is in warehouse 2, so only plan 1 is listed.
                    Assert.Equal(1, planlar.Rows.Count);
                    Assert.Equal("SALI SEVKİYATI", planlar.Rows[0][1]);
                    // The customer column is built as (KODU) ACIKLAMASI.
                    Assert.Equal("(C001) ALICI TİCARET", planlar.Rows[0][2]);
                    // Starting the plan opens frmSevkiyatIslemi, where the hook captures the line
                    // quantities.
                    Ui.Run(() => Ui.Invoke(modul, "btnBasla_Click", null, EventArgs.Empty));
                    Assert.Equal(new[] { 10.0, 8.0 }, acilanPlaninSatirlari);
                    Ui.Run(() => modul.Close());

                    frmSevkiyatIslemi f = null;
                    Ui.Run(() => { f = new frmSevkiyatIslemi(1); f.Show(); });
                    Assert.Equal("(C001) ALICI TİCARET", ((TextBox)Ui.Field(f, "txtCariBilgisi")).Text);
                    SatiraCiftTikla(f, 0);
                    SatiraCiftTikla(f, 1);
                    Ui.Run(() => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty));
                    Assert.True(okundu);

                    DataTable fis = Tablo(db, "SELECT FIS_NO, TUR, CARI_ID, AMBAR_ID1, EK01, KAYDEDILDI, TARIH FROM LANRERO_001_FBASLIK");
                    // One header: type 7, customer and warehouse from the plan, EK01 copied from
                    // the plan's EK1, marked as saved, and dated from the picker.
                    Assert.Equal(new object[] { "IRS-2025-7", 7, 1, 1, "ANKARA", true, new DateTime(2025, 3, 14) }, fis.Rows.Cast<DataRow>().Single().ItemArray);
                    DataTable satirlar = Tablo(db, "SELECT SIPARIS_SATIR_ID, ITEM_ID, MIKTAR, BIRIM_FIYAT, TURU, ID FROM LANRERO_001_FSATIR ORDER BY SATIR_NO");
                    // The invariant culture keeps 2.5 printed with a dot; the prices 2.5 and 7
                    // come from the order lines.
                    Assert.Equal(new[] { "1001 1 4 2.5 7", "1002 2 4 7 7" }, satirlar.Rows.Cast<DataRow>().Select(r => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}", r[0], r[1], r[2], r[3], r[4])));
                    DataTable lotlar = Tablo(db, "SELECT LOT_NO, MIKTAR, SATIR_ID, G_C, TURU FROM LANRERO_001_SERILOT");
                    // The only lot row is L-A with 4, tied to the ID of the item 2 slip line, with
                    // G_C true and TURU 7.
                    Assert.Equal(new object[] { "L-A", 4.0, satirlar.Rows[1][5], true, 7 }, lotlar.Rows.Cast<DataRow>().Single().ItemArray);
                    // 4 + 4 = 8, both as scanned on the plan and as loaded on the order.
                    Assert.Equal(8.0, Convert.ToDouble(db.Deger("SELECT SUM(OKUTULAN_M) FROM LANRERO_001_SEVKIYAT_S WHERE BID = 1")));
                    Assert.Equal(8.0, Convert.ToDouble(db.Deger("SELECT SUM(YUKLENEN_MIKTAR) FROM LANRERO_001_SIPARIS_S")));

                    // the plan, opened again, shows what is left to load
                    Ui.Run(() => { modul = new frmSevkiyatModulu(); modul.Show(); Ui.Invoke(modul, "btnBasla_Click", null, EventArgs.Empty); modul.Close(); });
                    // 10 − 4 = 6 and 8 − 4 = 4.
                    Assert.Equal(new[] { 6.0, 4.0 }, acilanPlaninSatirlari);
                }
                finally
                {
                    // Cleared so the hook does not answer dialogs in later tests.
                    Ui.Diyalog = null;
                }
            }
        }

        [Fact]
        public void Fis_numarasi_sablondan_uretilir_sablon_yoksa_sp_FIS_NO_dan_gelir()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap();
                // irsaliye (7): "IR" padded right with '-', a fixed year part, a running number padded left with '0'
                db.Calistir("INSERT INTO LANRERO_NUMARA_SABLONU (ID, FIRMA_ID, FIS_NO, SIRA, UZUNLUK, M_S, BOSLUK, ARTACAK, BOSLUK_YONU, VERI) VALUES (1, 1, 7, 1, 3, 0, '-', 0, 0, 'IR')");
                db.Calistir("INSERT INTO LANRERO_NUMARA_SABLONU (ID, FIRMA_ID, FIS_NO, SIRA, UZUNLUK, M_S, BOSLUK, ARTACAK, BOSLUK_YONU, VERI) VALUES (2, 1, 7, 2, 4, 1, '0', 0, 1, '2025')");
                db.Calistir("INSERT INTO LANRERO_NUMARA_SABLONU (ID, FIRMA_ID, FIS_NO, SIRA, UZUNLUK, M_S, BOSLUK, ARTACAK, BOSLUK_YONU, VERI) VALUES (3, 1, 7, 3, 5, 1, '0', 1, 1, '41')");
                // another firm's template for fatura (8) does not count
                db.Calistir("INSERT INTO LANRERO_NUMARA_SABLONU (ID, FIRMA_ID, FIS_NO, SIRA, UZUNLUK, M_S, BOSLUK, ARTACAK, BOSLUK_YONU, VERI) VALUES (4, 2, 8, 1, 3, 0, '-', 0, 0, 'FT')");

                // Parts are joined in SIRA order. IR padded right with '-' to length 3 gives IR-,
                // and the fixed part stays as stored at length 4. The running part 41 is raised to
                // 42 and padded left to 00042.
                Assert.Equal("IR-202500042", clsEkleme.Ornekle.YeniFisNo(7));
                // The raised value is kept, so the next number ends in 00043.
                Assert.Equal("IR-202500043", clsEkleme.Ornekle.YeniFisNo(7));
                // ARTACAK 0 leaves the fixed part's stored value unchanged.
                Assert.Equal("2025", db.Deger("SELECT VERI FROM LANRERO_NUMARA_SABLONU WHERE ID = 2"));
                // Type 15 has no template and type 8 only has firm 2's, so both numbers come from
                // sp_FIS_NO and follow each other across the two types.
                Assert.Equal("8000001", clsEkleme.Ornekle.YeniFisNo(15));
                Assert.Equal("8000002", clsEkleme.Ornekle.YeniFisNo(8));
            }
        }

        [Fact]
        public void Bos_fis_kaydedilmez_iptal_edilen_kayit_hicbir_sey_yazmaz()
        {
            using (Sunucu db = new Sunucu())
            {
                PlanKur(db);
                // secimEkrani counts how often frmSecim appears; closing it with btnKapat cancels
                // the save.
                int secimEkrani = 0;
                Ui.Diyalog = d =>
                {
                    if (d is frmOkutulanUrun)
                    {
                        MiktarGir(d, "3");
                        Ui.Invoke(d, "btnKaydet_Click", null, EventArgs.Empty);
                    }
                    else if (d is frmSecim)
                    {
                        secimEkrani++;
                        Ui.Invoke(d, "btnKapat_Click", null, EventArgs.Empty);
                    }
                };
                try
                {
                    frmSevkiyatIslemi f = null;
                    Ui.Run(() => { f = new frmSevkiyatIslemi(1); f.Show(); });
                    Ui.Run(() => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty));
                    // With nothing loaded, the save stops at this message and frmSecim never
                    // opens.
                    Assert.Equal(new[] { "Boş Fiş Kaydedilmez" }, Ui.Mesajlar);
                    Assert.Equal(0, secimEkrani);

                    SatiraCiftTikla(f, 0);
                    // Answering No to the question stops the save before frmSecim.
                    Ui.SoruCevabi = DialogResult.No;
                    Ui.Run(() => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty));
                    Assert.Equal(0, secimEkrani);
                    Ui.SoruCevabi = DialogResult.Yes;
                    Ui.Run(() => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty));
                    Assert.Equal(1, secimEkrani);

                    Assert.Equal(0L, Convert.ToInt64(db.Deger("SELECT COUNT(*) FROM LANRERO_001_FBASLIK")));
                    Assert.Equal(0.0, Convert.ToDouble(db.Deger("SELECT SUM(OKUTULAN_M) FROM LANRERO_001_SEVKIYAT_S")));
                    Assert.Equal(0.0, Convert.ToDouble(db.Deger("SELECT SUM(YUKLENEN_MIKTAR) FROM LANRERO_001_SIPARIS_S")));
                }
                finally
                {
                    Ui.Diyalog = null;
                    // Yes is restored so later tests start from it.
                    Ui.SoruCevabi = DialogResult.Yes;
                }
            }
        }

        [Fact]
        public void Lot_ekrani_listede_olmayan_lotu_ve_istenenden_fazlasini_reddeder()
        {
            using (Sunucu db = new Sunucu())
            {
                PlanKur(db);
                frmSevkiyatLotlari f = null;
                Ui.Run(() =>
                {
                    // SatirID 502 is the plan line that holds lots L-A (5) and L-B (3).
                    f = new frmSevkiyatLotlari { SatirID = 502, BirimID = 12, Birim = "KUTU" };
                    // lots chosen earlier for this line come back with their quantities
                    f.SevkiyatLotlari = new List<clsSeriLot> { new clsSeriLot { LotNo = "L-A", YuklenecekMiktar = 2 } };
                    f.Show();
                });
                // Both planned lots are listed in seed order: L-A carries its earlier 2, and L-B
                // starts at 0.
                Assert.Equal(new[] { 2.0, 0.0 }, f.OnaylananSevkiyatLotlari.Select(x => x.YuklenecekMiktar));

                Ui.Scan("X-9");
                Assert.Equal(new[] { "OKUTULAN BARKOD LİSTEDE BULUNAMADI." }, Ui.Mesajlar);
                // A lot that is in the list opens the quantity panel.
                Ui.Scan("L-B");
                Assert.True(((Panel)Ui.Field(f, "pnlMiktar")).Visible);
                Ui.Run(() => { MiktarGir(f, "4"); Ui.Invoke(f, "btnOnayla_Click", null, EventArgs.Empty); });
                // 4 exceeds L-B's planned 3 and is refused; 3 is then accepted.
                Assert.Equal("İSTENENDEN FAZLA YÜKLEME YAPAMAZSINIZ.", Ui.Mesajlar.Last());
                Ui.Run(() => { MiktarGir(f, "3"); Ui.Invoke(f, "btnOnayla_Click", null, EventArgs.Empty); Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty); });

                Assert.Equal(new[] { "L-A:2", "L-B:3" }, f.OnaylananSevkiyatLotlari.Select(x => x.LotNo + ":" + x.YuklenecekMiktar));
            }
        }
    }
}
