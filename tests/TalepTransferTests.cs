using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.Kontrollu_Talep_Islemleri;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris;
using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris.lotlar;
using Xunit;
using static EVSAZO.Kontrollu_Talep_Islemleri.clsKontrolluTalepler;

namespace LANRERO.Tests
{
    // Jobs 6, 7 and 20, inter-warehouse requests: shipping a request out (frmListe → depo_cikis.frmAnaSayfa),
    // receiving the transfer in (frmListe → frmAnaSayfaListele → frmGelenLotlariListele) and the transfer slip
    // printed on the serial printer (a pseudo-terminal).
    public class TalepTransferTests
    {
        // Items: 10 lot-tracked (unit 100 ADET), 11 without lots (unit 110 KOLI = 12 ADET, barcode 8690000000110).
        static void Urunler(Sunucu db)
        {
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
            db.Calistir(@"INSERT INTO LANRERO_001_FBASLIK (FIS_NO, BELGE_NO, TARIH, SAAT, AMBAR_ID1, AMBAR_ID2, TUR, GONDEREN_PERSONEL_ID, GONDERI_ZAMANI, TERMINAL_ALINDI, TALEP_MI) VALUES ('5152000001', 'BLG-1', GETDATE(), 0, 2, 1, 5152, 2, GETDATE(), 0, 1);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2, AMBAR_TALEP_B, AMBAR_TALEP_S) VALUES (1, 2, 51, 10, 100, 8, 1, 1, 1, 1, 3, 7);
INSERT INTO LANRERO_001_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, SERI_LOT, SATIR_NO, CARPAN1, CARPAN2, AMBAR_TALEP_B, AMBAR_TALEP_S) VALUES (1, 2, 51, 11, 110, 2, 0, 2, 1, 12, 3, 8);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (51, 1, 10, 100, 5, 'L1', 2, 1);
INSERT INTO LANRERO_001_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, AMBAR_ID, G_C) VALUES (51, 1, 10, 100, 3, 'L2', 2, 1)");
        }

        static double Deger(Sunucu db, string tsql)
        {
            return Convert.ToDouble(db.Deger(tsql));
        }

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
                Ui.Run(() => new frmAnaSayfaListele("1", "5152000001", "BLG-1", 2, 1, IslemYonu.AmbarlararasiTransfer).ShowDialog()); s.Kontrol();

                Assert.Contains("FİŞİNİZ KAYDEDİLMİŞTİR.", Ui.Mesajlar);
                Assert.Equal(8, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 1 AND TURU = 52 AND AMBAR_ID = 1 AND ITEM_ID = 10"));
                Assert.Equal(2, Deger(db, "SELECT MIKTAR FROM LANRERO_001_FSATIR WHERE BASLIK_ID = 1 AND TURU = 52 AND AMBAR_ID = 1 AND ITEM_ID = 11"));
                Assert.Equal(3, Deger(db, "SELECT MIKTAR FROM LANRERO_001_SERILOT WHERE TURU = 52 AND G_C = 0 AND AMBAR_ID = 1 AND LOT_NO = 'L2'"));
                Assert.Equal(24, Deger(db, "SELECT SUM([BIRIM ADET]) FROM LANRERO_VW_001_STOK WHERE AMBAR_ID = 1 AND ITEM_ID = 11"));
                Assert.Equal(1, Deger(db, "SELECT COUNT(*) FROM LANRERO_001_FBASLIK WHERE ID = 1 AND TERMINAL_ALINDI = 1 AND TALEP_MI = 0 AND KAYDEDILDI = 1 AND TESLIM_ALACAK_PERSONEL_ID = 1"));
            }
        }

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
    // dialog is the topmost one (frmMessagaBox questions are answered by Ui). A step that throws closes the
    // dialogs and fails the test.
    sealed class Senaryo : IDisposable
    {
        readonly Queue<KeyValuePair<Type, Action<Form>>> adimlar = new Queue<KeyValuePair<Type, Action<Form>>>();
        Exception hata;

        public Senaryo()
        {
            Ui.Mesajlar.Clear();
            Ui.SoruCevabi = DialogResult.Yes;
            clsTools.BarkodOkuyucu = clsTools.TerminalTipleri.Honeywell;
            Ui.Diyalog = Sec;
        }

        public Senaryo Adim<T>(Action<T> is_) where T : Form
        {
            adimlar.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => is_((T)f)));
            return this;
        }

        void Sec(Form form)
        {
            Form enUstteki = null;
            foreach (Form f in Application.OpenForms)
                if (f.Visible && f.Modal)
                    enUstteki = f;
            if (form != enUstteki || adimlar.Count == 0 || adimlar.Peek().Key != form.GetType())
                return;
            Action<Form> adim = adimlar.Dequeue().Value;
            form.BeginInvoke(new Action(() =>
            {
                try { adim(form); }
                catch (Exception ex)
                {
                    hata = hata ?? ex;
                    adimlar.Clear();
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

        /// <summary>One scan while a dialog is open: handed to the scanner attached at that moment.</summary>
        public static void Okut(string barkod)
        {
            ScanEngine.ScanInput.Teslim(barkod);
        }

        public void Kontrol()
        {
            if (hata != null)
                throw new Exception("step failed: " + hata.Message, hata);
            Assert.Empty(adimlar);
        }

        public void Dispose()
        {
            Ui.Diyalog = null;
            Ui.Run(() => { foreach (Form f in new List<Form>(EnumerateForms())) f.Close(); });
        }
    }
}
