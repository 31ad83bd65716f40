/*
 * Opens the main selection screen and the KOBİ and ERP menus, clicks their items, and collects the
 * type names of the forms each click shows. Ac assigns a lambda to Ui.Diyalog that records each
 * new form once and cancels it, and resets Ui.Diyalog to null in finally. The tests then compare
 * the collected names and the message texts with what each menu item should open or say.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.Duzenleme;
using EVSAZO.Duzenleme.ERP;
using EVSAZO.Duzenleme.KOBI;
using Xunit;

namespace LANRERO.Tests
{
    // The main menu behind the login, the KOBİ and ERP menus.
    public class MenuTests
    {
        static void Tikla(object form, string kontrol)
        {
            // Menu items are clicked with PerformClick; anything else, such as the labels used as
            // tiles, gets the protected Control.OnClick called by reflection, which raises its
            // Click event.
            object nesne = Ui.Field(form, kontrol);
            if (nesne is MenuItem)
                ((MenuItem)nesne).PerformClick();
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(nesne, new object[] { EventArgs.Empty });
        }

        // Clicks each item and collects the screens they open (each is closed as soon as it shows).
        static List<string> Ac(Func<Form> menu, params string[] ogeler)
        {
            List<string> acilanlar = new List<string>();
            HashSet<Form> gorulen = new HashSet<Form>();
            // Each form passed to Ui.Diyalog is recorded once by type name and given
            // DialogResult.Cancel; the HashSet keeps a form reported twice from being listed
            // twice.
            Ui.Diyalog = f => { if (gorulen.Add(f)) { acilanlar.Add(f.GetType().Name); f.DialogResult = DialogResult.Cancel; } };
            try
            {
                Ui.Run(() =>
                {
                    Form frm = menu();
                    frm.Show();
                    foreach (string oge in ogeler)
                        Tikla(frm, oge);
                    // The menu form is closed inside the same Ui.Run as its clicks.
                    frm.Close();
                });
            }
            finally
            {
                // Reset in finally, so the recording lambda never outlives this call, even when a
                // click throws.
                Ui.Diyalog = null;
            }
            return acilanlar;
        }

        [Fact]
        public void Ana_menu_surumu_gosterir_ERP_lisans_tipine_takilir_KOBI_menusunu_acar()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap();
                // Cleared so that the licence message checked below can only come from this menu.
                Ui.Mesajlar.Clear();
                string surum = null;
                List<string> acilanlar = Ac(() =>
                {
                    frmSecim secim = new frmSecim();
                    // The text is read in Load, before any click can change it.
                    secim.Load += (s, e) => surum = ((Label)Ui.Field(secim, "btnVersiyonuYenile")).Text;
                    return secim;
                }, "btnERP", "btnVersiyonuYenile", "label2");
                Assert.StartsWith("Güncel Sürüm: ", surum);
                Assert.Contains("Lisans İçeriğiniz Bu Menüyü Kapsamıyor.", Ui.Mesajlar);
                Assert.Equal(new[] { "frmKobi" }, acilanlar);

                // A newer version: a tap on the version tile's text offers the update (declined here).
                db.Calistir("INSERT INTO LANRERO_VERSIYONLAR (VERSIYON, NOTLAR, KURULUM_ADRESI) VALUES (9.50, 'Yeni ekran', 'file:///tmp/yok.cab')");
                Ui.Mesajlar.Clear();
                Ui.SoruCevabi = DialogResult.No;
                try { Ac(() => new frmSecim(), "btnVersiyonuYenile"); }
                finally { Ui.SoruCevabi = DialogResult.Yes; }
                Assert.Equal(new[] { "YENİ VERİSYON ÖZELLİKLERİ\nYeni ekran" }, Ui.Mesajlar);
            }
        }

        [Fact]
        public void KOBI_ve_ERP_menuleri_her_ogeyi_kendi_ekranina_acar()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap(adresliDepo: true);
                List<string> kobi = Ac(() => new frmKobi(), "label5", "label11", "label4", "label1",
                    "label6", "label3", "label10", "label7", "btnhelp");
                // Contains, not equality, so neither the order in which screens open nor any extra
                // forms affect the check.
                foreach (string ekran in new[] { "frmUrunBilgisi", "frmDepoSayim", "frmAdreslerarasiTransfer", "frmIslemSec", "frmDepoGiris",
                    "frmKontrolluIslem", "frmSevkiyatModulu", "frmIslemYonunuSec", "frmIslemTipiSec", "frmListe", "frmGelenTransferler", "frmYardim" })
                    Assert.Contains(ekran, kobi);

                List<string> erp = Ac(() => new frmErp(), "label5", "label11", "label6", "label9",
                    "label8", "label10", "label7", "btnYardim");
                foreach (string ekran in new[] { "frmUrunBilgisi", "frmDepoSayim", "frmAdreslerarasiTransfer", "frmKontrolluIslem",
                    "frmIslemYonunuSec", "frmIslemTipiSec", "frmListe", "frmSevkiyatModulu", "frmYardim" })
                    Assert.Contains(ekran, erp);
                // Exactly two of the clicked ERP items are expected to open frmKontrolluIslem.
                Assert.Equal(2, erp.FindAll(e => e == "frmKontrolluIslem").Count);
            }
        }
    }
}
