/*
 * Checks clsTerminal.CheckUpdates against a fresh database from Sunucu. With no version rows it
 * returns 0 and "OK". With several rows the highest VERSIYON comes back with that row's NOTLAR.
 * Once the database process is gone, the message is something other than "OK".
 */
using EVSAZO;
using Xunit;

namespace LANRERO.Tests
{
    // The version check frmSecim runs on load (clsTerminal.CheckUpdates).
    public class SurumTests
    {
        [Fact]
        public void Surum_kaydi_yokken_guncelleme_yoktur()
        {
            using (Sunucu db = new Sunucu())
            {
                string notlar = "", mesaj;
                Assert.Equal(0m, clsTerminal.CheckUpdates(ref notlar, out mesaj));
                Assert.Equal("OK", mesaj);
            }
        }

        [Fact]
        public void En_yeni_surum_notlariyla_gelir()
        {
            using (Sunucu db = new Sunucu())
            {
                db.Calistir("INSERT INTO LANRERO_VERSIYONLAR (VERSIYON, NOTLAR, KURULUM_ADRESI) VALUES (1.05, 'eski', 'file:///tmp/a.cab')");
                db.Calistir("INSERT INTO LANRERO_VERSIYONLAR (VERSIYON, NOTLAR, KURULUM_ADRESI) VALUES (2.10, 'Lot ekranı hızlandı', 'file:///tmp/b.cab')");
                string notlar = "", mesaj;
                // 2.10 is higher than 1.05, so both the number and the notes come from the second
                // row.
                Assert.Equal(2.10m, clsTerminal.CheckUpdates(ref notlar, out mesaj));
                Assert.Equal("OK", mesaj);
                Assert.Equal("Lot ekranı hızlandı", notlar);
            }
        }

        [Fact]
        public void Sunucuya_ulasilamazsa_kontrol_hata_mesaji_verir()
        {
            // Disposing at once kills the process, but the saved connection string still names its
            // port, where nothing listens any more.
            using (Sunucu db = new Sunucu())
                clsTools.YouConnect = db.Baglanti;
            string notlar = "", mesaj;
            clsTerminal.CheckUpdates(ref notlar, out mesaj);
            Assert.NotEqual("OK", mesaj);
        }
    }
}
