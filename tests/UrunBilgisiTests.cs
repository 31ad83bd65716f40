/*
 * Seeds one product with units, a barcode, a shelf address and stock movements through the same
 * slip and shelf writers the screens use. It then drives the product info form by scan, by typed
 * code and by lot number, checking warehouse totals, shelf rows and the stock dialog. The helpers
 * find warehouse rows by the id in column 0. The stock dialog is answered through the Ui.Diyalog
 * callback, which must be set before the menu click that opens it. The second test checks the
 * messages for a missing product, an unknown barcode and an empty search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO._UrunBilgisi;
using EVSAZO.DepoFisleri;
using EVSAZO.OrtakClasslar;
using EVSAZO.YeniAdresleme;
using Xunit;

namespace LANRERO.Tests
{
    // Product info: the ÜRÜN BİLGİSİ screen and its STOK screen against the stand-in's views.
    public class UrunBilgisiTests
    {
        // Item 10 (main unit ADET, KOLI = 12 ADET), lot L1, written by the slip and shelf writers the screens use.
        // Warehouse 1 (the user's): in 2 KOLI (slip type 30), out 5 ADET (type 31), a cancelled in of 100 ADET; shelf R1
        // gets the same in and out. Warehouse 2: in 3 ADET (type 1) without lots.
        static void UrunVeHareketler(Sunucu db)
        {
            db.Calistir(@"INSERT INTO LANRERO_001_KATEGORI (ID, KODU, ACIKLAMA, TUR) VALUES (1, 'GD', 'GIDA', 1);
INSERT INTO LANRERO_001_MALZEME (ID, KODU, ACIKLAMASI, KATEGORI_ID, ANABIRIM_ID, SERI_LOT) VALUES (10, 'URN-001', 'ÇAY 1 KG', 1, 100, 1);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (100, 10, 'ADET', 1, 1);
INSERT INTO LANRERO_001_MALZEME_BIRIMI (ID, ITEM_ID, KODU, CARPAN1, CARPAN2) VALUES (101, 10, 'KOLI', 1, 12);
INSERT INTO LANRERO_001_BARKOD (ID, ITEM_ID, BIRIM_ID, BARKOD) VALUES (1, 10, 101, '8690000000028');
INSERT INTO LANRERO_ALANLAR (ID, ACIKLAMASI, AMBAR_ID) VALUES (1, 'A', 1);
INSERT INTO LANRERO_CADDELER (ID, ACIKLAMASI, ALAN_ID) VALUES (1, '01', 1);
INSERT INTO LANRERO_KAPILAR (ID, ACIKLAMASI, CADDE_ID) VALUES (1, '02', 1);
INSERT INTO LANRERO_KATLAR (ID, ACIKLAMASI, KAPI_ID) VALUES (1, '03', 1);
INSERT INTO LANRERO_BOLUMLER (ID, ACIKLAMASI, KAT_ID, BARKOD) VALUES (500, 'R1', 1, 'R1')");
            // 2 KOLI at 12 each puts 24 ADET in warehouse 1.
            Fis(30, 1, 101, 2, "L1");
            Fis(31, 1, 100, 5, "L1");
            Fis(30, 1, 100, 100, "L1");
            // Marks slip ID 3 as cancelled, so its 100 ADET must be left out of every total
            // asserted below.
            db.Calistir("UPDATE LANRERO_001_FBASLIK SET IPTAL_EDEN = 1 WHERE ID = 3");
            Fis(1, 2, 100, 3, null);
            // Shelf R1 (id 500) gets 2 KOLI in, with CARPAN_2 12 and G_C false. The next line
            // takes 5 ADET out with G_C true, leaving 19 on the shelf.
            clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2 { ADRESID = 500, MIKTAR = 2, ITEM_ID = 10, BIRIM_ID = 101, AMBAR_ID = 1, G_C = false, TIP = 30, CARPAN_1 = 1, CARPAN_2 = 12, FSATIR_ID = 1, LOT_NO = "L1", TARIH = DateTime.Now });
            clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2 { ADRESID = 500, MIKTAR = 5, ITEM_ID = 10, BIRIM_ID = 100, AMBAR_ID = 1, G_C = true, TIP = 31, CARPAN_1 = 1, CARPAN_2 = 1, FSATIR_ID = 2, LOT_NO = "L1", TARIH = DateTime.Now });
        }

        // one slip with one line (and its lot) through the slip screens' writer
        static void Fis(int tur, int ambar, int birim, double miktar, string lot)
        {
            // Only a lot-tracked line carries a lot entry. When lot is null the list stays empty
            // and SeriLot is false, as for warehouse 2.
            List<clsSeriLot> lotlar = new List<clsSeriLot>();
            if (lot != null)
                lotlar.Add(new clsSeriLot { LotNo = lot, Miktar = miktar, YuklenecekMiktar = miktar });
            // FIS_NO comes from the type alone, so both type-30 slips share "F30". Asserting the
            // writer's result makes a failed setup stop the test at once.
            Assert.True(clsDepoFisleri.Instance.FisEkle(new clsFisB
            {
                FIS_NO = "F" + tur, TARIH = DateTime.Today, AMBAR_ID1 = ambar, TUR = tur, EKLEYEN_ID = 1, EKLEYEN_TARIHI = DateTime.Today,
                Satirlar = new List<clsSiparisSatir> { new clsSiparisSatir { SATIR_NO = 1, ItemID = 10, BirimID = birim, Miktar = miktar, SeriLot = lot != null, SeriLotlar = lotlar } }
            }));
        }

        static double Miktar(DataGrid grid, int ambar)
        {
            // Single throws if the warehouse has no row or more than one. Column 3 holds the
            // quantity.
            return Convert.ToDouble(((DataTable)grid.DataSource).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == ambar)[3]);
        }

        static void DepoSec(frmUrunBilgisi f, int ambar)
        {
            DataGrid grid = (DataGrid)Ui.Field(f, "dataGrid1");
            DataTable dt = (DataTable)grid.DataSource;
            // Selects column 2 of the warehouse's row, then calls the click handler as a tap
            // would. That reloads the address grid for the selected warehouse.
            grid.CurrentCell = new DataGridCell(dt.Rows.IndexOf(dt.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == ambar)), 2);
            Ui.Invoke(f, "dataGrid1_Click", grid, EventArgs.Empty);
        }

        [Fact]
        public void Barkod_kod_ve_lotla_urun_depo_stoklari_adres_miktarlari_ve_stok_ekrani()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap(adresliDepo: true);
                UrunVeHareketler(db);
                // Picks the terminal type before the form is built. The second test uses Intermec,
                // so both paths are exercised.
                clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Honeywell_S60;
                Ui.Mesajlar.Clear();
                frmUrunBilgisi f = null;
                Ui.Run(() => { f = new frmUrunBilgisi(); f.Show(); });
                Ui.Scan("8690000000028");
                Ui.Run(() =>
                {
                    // The label lists category, product code, main unit and description on
                    // separate lines.
                    Assert.Equal("GIDA\r\nURN-001\r\nADET\r\nÇAY 1 KG", ((Label)Ui.Field(f, "lblBilgisi")).Text);
                    DataGrid depolar = (DataGrid)Ui.Field(f, "dataGrid1"), adresler = (DataGrid)Ui.Field(f, "dataGrid2");
                    // Warehouse 1 holds 24 − 5 = 19.
                    Assert.Equal(19, Miktar(depolar, 1));   // 2 KOLI in, 5 ADET out; the cancelled slip does not count
                    Assert.Equal(3, Miktar(depolar, 2));
                    DepoSec(f, 1);
                    DataTable raflar = (DataTable)adresler.DataSource;
                    Assert.Equal(19, Convert.ToDouble(raflar.Rows[0][0]));
                    Assert.Equal("R1", raflar.Rows[0][1]);
                    // The address joins area, aisle, door, floor and section with " - ".
                    Assert.Equal("A - 01 - 02 - 03 - R1", raflar.Rows[0][2]);
                    DepoSec(f, 2);
                    // Warehouse 2 has no shelf movements, so its address grid is empty.
                    Assert.Equal(0, ((DataTable)adresler.DataSource).Rows.Count);

                    // typed product code, part of it (LIKE '%code%')
                    ((RadioButton)Ui.Field(f, "rdKd")).Checked = true;
                    ((TextBox)Ui.Field(f, "txtUrunBilgisi")).Text = "N-0";
                    // "N-0" matches inside "URN-001".
                    Ui.Invoke(f, "btnAra_Click", null, EventArgs.Empty);
                    Assert.Equal(19, Miktar(depolar, 1));

                    // lot number: the lot's stock per warehouse and per shelf
                    ((RadioButton)Ui.Field(f, "rdSerilot")).Checked = true;
                    ((TextBox)Ui.Field(f, "txtUrunBilgisi")).Text = "L1";
                    // Enter in the text box searches as the button does.
                    Ui.Invoke(f, "txtUrunBilgisi_KeyDown", null, new KeyEventArgs(Keys.Enter));
                    Assert.Equal(19, Miktar(depolar, 1));
                    // The warehouse 2 slip had no lot, so a lot search lists only warehouse 1.
                    Assert.Single(((DataTable)depolar.DataSource).Rows);
                    Assert.Equal(19, Convert.ToDouble(((DataTable)adresler.DataSource).Rows[0][0]));
                });

                // STOK: the product's stock per warehouse; a warehouse row → its lots
                DataTable stok = null, lotlar = null;
                // The timer calls this on the UI thread once the modal stock dialog is visible. It
                // selects warehouse 1, clicks to load its lots, keeps both tables and closes the
                // dialog with OK. Until then the Run below stays blocked inside the menu click.
                Ui.Diyalog = d =>
                {
                    DataGrid depolar = (DataGrid)Ui.Field(d, "dataGrid1");
                    stok = (DataTable)depolar.DataSource;
                    depolar.CurrentCell = new DataGridCell(stok.Rows.IndexOf(stok.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == 1)), 1);
                    Ui.Invoke(d, "dataGrid1_Click", depolar, EventArgs.Empty);
                    lotlar = (DataTable)((DataGrid)Ui.Field(d, "dataGrid2")).DataSource;
                    d.DialogResult = DialogResult.OK;
                };
                // Clearing the callback in finally keeps it from answering dialogs in later tests.
                try { Ui.Run(() => Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty)); }
                finally { Ui.Diyalog = null; }
                // Column 2 of the stock dialog's warehouse grid holds the quantity: 19 for
                // warehouse 1 and 3 for warehouse 2.
                Assert.Equal(19, Convert.ToDouble(stok.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == 1)[2]));
                Assert.Equal(3, Convert.ToDouble(stok.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[0]) == 2)[2]));
                // The lots grid has column 1 as lot number and column 2 as quantity.
                Assert.Equal("L1", ((DataRow)Assert.Single(lotlar.Rows))[1]);
                Assert.Equal(19, Convert.ToDouble(lotlar.Rows[0][2]));
                // The whole run must raise no message box.
                Assert.Empty(Ui.Mesajlar);
                Ui.Run(() => f.Close());
            }
        }

        [Fact]
        public void Urunsuz_stok_bulunamayan_urun_ve_bos_arama()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap();
                UrunVeHareketler(db);
                clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Intermec;
                Ui.Mesajlar.Clear();
                frmUrunBilgisi f = null;
                // Opening stock before any product is found gives the first warning.
                Ui.Run(() => { f = new frmUrunBilgisi(); f.Show(); Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty); });
                // An unknown barcode gives "Ürün bulunamamıştır." and leaves the warehouse grid
                // without a data source.
                Ui.Scan("8690000000099");
                Ui.Run(() =>
                {
                    Assert.Null(((DataGrid)Ui.Field(f, "dataGrid1")).DataSource);
                    Ui.Invoke(f, "menuItem1_Click", null, EventArgs.Empty);   // nothing found leaves no product
                    ((TextBox)Ui.Field(f, "txtUrunBilgisi")).Text = "";
                    // An empty search adds no message, so the expected list holds only three
                    // entries.
                    Ui.Invoke(f, "btnAra_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "Lütfen Ürün Okutunuz!!!", "Ürün bulunamamıştır.", "Lütfen Ürün Okutunuz!!!" }, Ui.Mesajlar);
                Ui.Run(() => f.Close());
            }
        }
    }
}
