/*
 * Writes and deletes address-line movements in the firm-specific ADRES_SATIRLARI table on the
 * server, and reads an address's code and description. clsAdres carries just the short and the
 * long address text returned by AdresGetir. Callers use the Instance singleton, which is created
 * lazily on first access. The firm code from clsTools.User is put into the table name on every
 * call, so the user and firm must already be set before any method runs.
 */
using System.Data;

namespace EVSAZO.YeniAdresleme
{
    public class clsAdres
    {
        /// <summary>
        /// Filled from the KODU column.
        /// </summary>
        public string KisaAdres { get; set; }
        /// <summary>
        /// Filled from the AÇIKLAMASI column.
        /// </summary>
        public string UzunAdres { get; set; }
    }

    /// <summary>Adres satırı hareketleri: bir adrese giren (G_C = false) veya adresten çıkan (G_C = true) miktar.</summary>
    public sealed class clsSevkiyatYonetimiVol2
    {
        /// <summary>
        /// Lock object guarding creation of the single instance.
        /// </summary>
        static readonly object __kilit = new object();
        static clsSevkiyatYonetimiVol2 __ornek;
        public static clsSevkiyatYonetimiVol2 Instance
        {
            get
            {
                // The lock is taken on every read, not just the first, so two threads can never
                // create separate instances.
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsSevkiyatYonetimiVol2();
                    return __ornek;
                }
            }
        }

        /// <summary>Hareketi yazar (lotun son kullanma tarihi lot kaydından gelir) ve kaydın ID'sini verir; yazılamazsa 0.</summary>
        public int SevkiyatKaydet(clsSevkiyatvol2 kayit)
        {
            // The INSERT and SELECT SCOPE_IDENTITY() run as one batch, so the identity returned
            // belongs to this insert. SKT takes the largest SKT found in SERILOT for the same item
            // and lot number, and is NULL when there is none. Null text fields are sent as empty
            // strings, so a missing LOT_NO matches only lots whose number is empty.
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                @"INSERT INTO LANRERO_{0}_ADRES_SATIRLARI (ADRESID, KISA_ACIKLAMA, UZUN_ACIKLAMA, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, PERSONEL, TARIH, FSATIR_ID, SIPARIS_SID, LOT_ID, LOT_NO, TALEP_ID, SAYIM_ID, SKT)
                  VALUES (@ADRESID, @KISA_ACIKLAMA, @UZUN_ACIKLAMA, @MIKTAR, @ITEM_ID, @BIRIM_ID, @AMBAR_ID, @G_C, @TIP, @CARPAN_1, @CARPAN_2, @PERSONEL, @TARIH, @FSATIR_ID, @SIPARIS_SID, @LOT_ID, @LOT_NO, @TALEP_ID, @SAYIM_ID,
                          (SELECT MAX(SKT) FROM LANRERO_{0}_SERILOT WHERE ITEM_ID = @ITEM_ID AND LOT_NO = @LOT_NO));
                  SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                new KomutArgumanlari_ { ParametreAdi = "@ADRESID", Parametre = kayit.ADRESID },
                new KomutArgumanlari_ { ParametreAdi = "@KISA_ACIKLAMA", Parametre = kayit.KISA_ACIKLAMA ?? "" },
                new KomutArgumanlari_ { ParametreAdi = "@UZUN_ACIKLAMA", Parametre = kayit.UZUN_ACIKLAMA ?? "" },
                new KomutArgumanlari_ { ParametreAdi = "@MIKTAR", Parametre = kayit.MIKTAR },
                new KomutArgumanlari_ { ParametreAdi = "@ITEM_ID", Parametre = kayit.ITEM_ID },
                new KomutArgumanlari_ { ParametreAdi = "@BIRIM_ID", Parametre = kayit.BIRIM_ID },
                new KomutArgumanlari_ { ParametreAdi = "@AMBAR_ID", Parametre = kayit.AMBAR_ID },
                new KomutArgumanlari_ { ParametreAdi = "@G_C", Parametre = kayit.G_C },
                new KomutArgumanlari_ { ParametreAdi = "@TIP", Parametre = kayit.TIP },
                new KomutArgumanlari_ { ParametreAdi = "@CARPAN_1", Parametre = kayit.CARPAN_1 },
                new KomutArgumanlari_ { ParametreAdi = "@CARPAN_2", Parametre = kayit.CARPAN_2 },
                new KomutArgumanlari_ { ParametreAdi = "@PERSONEL", Parametre = kayit.PERSONEL },
                new KomutArgumanlari_ { ParametreAdi = "@TARIH", Parametre = kayit.TARIH },
                new KomutArgumanlari_ { ParametreAdi = "@FSATIR_ID", Parametre = kayit.FSATIR_ID },
                new KomutArgumanlari_ { ParametreAdi = "@SIPARIS_SID", Parametre = kayit.SIPARIS_SID },
                new KomutArgumanlari_ { ParametreAdi = "@LOT_ID", Parametre = kayit.LOT_ID },
                new KomutArgumanlari_ { ParametreAdi = "@LOT_NO", Parametre = kayit.LOT_NO ?? "" },
                new KomutArgumanlari_ { ParametreAdi = "@TALEP_ID", Parametre = kayit.TALEP_ID },
                new KomutArgumanlari_ { ParametreAdi = "@SAYIM_ID", Parametre = kayit.SAYIM_ID });
        }

        /// <summary>
        /// Deletes by the row ID returned from SevkiyatKaydet. An ID that does not exist removes
        /// nothing, and no result is returned.
        /// </summary>
        public void SevkiyatSil(int ID)
        {
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{0}_ADRES_SATIRLARI WHERE ID = @ID", clsTools.User.firmaBilgileri.FirmaKodu),
                new KomutArgumanlari_ { ParametreAdi = "@ID", Parametre = ID });
        }

        public clsAdres AdresGetir(int adresID)
        {
            clsAdres adres = new clsAdres();
            // Matches on BOLUM_ID, not ID, in the unprefixed ADRESLER table. If several rows
            // match, the last one read wins. If none match, both properties stay null.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, "SELECT KODU, [AÇIKLAMASI] FROM ADRESLER WHERE BOLUM_ID = @ID",
                new KomutArgumanlari_ { ParametreAdi = "@ID", Parametre = adresID }).Rows)
            {
                adres.KisaAdres = dr[0]._ToString();
                adres.UzunAdres = dr[1]._ToString();
            }
            return adres;
        }
    }
}
