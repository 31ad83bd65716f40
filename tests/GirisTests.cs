/*
 * Logs in through clsKullanicilar and checks what the login leaves on clsTools.User, how
 * sistemLogin treats a wrong password, an inactive user and a user of another type, and the
 * terminal licence comparison made at login. Each test works inside its own Sunucu, which its
 * using block disposes.
 */
using System.Data;
using EVSAZO;
using EVSAZO.Kullanici;
using Xunit;

namespace LANRERO.Tests
{
    // Login: the login screen's own code (clsKullanicilar) against the SQL Server stand-in.
    public class GirisTests
    {
        [Fact]
        public void Kullanici_firma_depo_ve_genel_parametrelerle_girer()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap(adresliDepo: true);
                // After GirisYap(adresliDepo: true), user 1 is expected to be active, with firm
                // 001, warehouse MRK with AdresliTakip on, and two warehouses in AmbarListesi.
                Assert.Equal(1, clsTools.User.ID);
                Assert.True(clsTools.User.Durumu);
                Assert.Equal("DEPO SORUMLUSU", clsTools.User.Unvan);
                Assert.Equal("001", clsTools.User.firmaBilgileri.FirmaKodu);
                Assert.Equal("MRK", clsTools.User.ambarBilgileri.Kodu);
                Assert.True(clsTools.User.ambarBilgileri.AdresliTakip);
                Assert.Equal(2, clsTools.User.AmbarListesi.Count);
                Assert.Equal(2, clsTools.User.virgulHane);

                // a badge scan carries the user's ID
                DataTable kart = clsKullanicilar.Ornekle.KullaniciGetir(1);
                // Columns 0 and 1 of the first row: "depo" is the same name that sistemLogin is
                // given in the next test.
                Assert.Equal("depo", kart.Rows[0][0]);
                Assert.Equal("123", kart.Rows[0][1]);
            }
        }

        [Fact]
        public void Yanlis_sifre_engelli_kullanici_ve_baska_turdeki_kullanici()
        {
            using (Sunucu db = new Sunucu())
            {
                db.GirisYap();
                Assert.False(clsKullanicilar.Ornekle.sistemLogin("depo", "yanlis"));
                db.Calistir("INSERT INTO LANRERO_KULLANICILAR (ID, KULLANICI_ADI, SIFRESI, DURUMU, FIRMA_ID, DEPO_ID, TURU) VALUES (2, 'pasif', '1', 0, 1, 1, 1)");
                // sistemLogin returns true for a user saved with DURUMU 0; the inactive state only
                // shows afterwards as clsTools.User.Durumu being false.
                Assert.True(clsKullanicilar.Ornekle.sistemLogin("pasif", "1"));
                Assert.False(clsTools.User.Durumu);
                db.Calistir("INSERT INTO LANRERO_KULLANICILAR (ID, KULLANICI_ADI, SIFRESI, DURUMU, FIRMA_ID, DEPO_ID, TURU) VALUES (3, 'merkez', '1', 1, 1, 1, 2)");
                // A correct password still fails for TURU 2, while the TURU 1 user above got in.
                Assert.False(clsKullanicilar.Ornekle.sistemLogin("merkez", "1"));
            }
        }

        [Fact]
        public void Lisans_kaydi_yokken_terminal_lisansi_yetersizdir()
        {
            using (Sunucu db = new Sunucu())
            {
                // the login's licence queries (frmKullaniciGirisi.LisanIslemleri): other terminals < licence count
                string cihaz = clsTerminal.DeviceName().Substring(10, 20);
                int digerTerminaller = MyConnect.Instance.ExecuteScalar_Int(db.Baglanti, "SELECT COUNT(ID) FROM LANRERO_EL_TERMINAL WHERE TerminalBilgi<>@bilgi",
                    CommandType.Text, 60, new KomutArgumanlari_ { Parametre = cihaz, ParametreAdi = "@bilgi" });
                int lisans = MyConnect.Instance.ExecuteScalar_Int(db.Baglanti, "SELECT ELTER FROM LANRERO_LICENCE", CommandType.Text, 60);
                // With no LANRERO_LICENCE row, the count of other terminals must not be below the
                // licence figure, so the check reads as too few licences.
                Assert.False(digerTerminaller < lisans);
            }
        }
    }
}
