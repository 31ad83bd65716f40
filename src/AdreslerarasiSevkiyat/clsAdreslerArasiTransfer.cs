/*
 * Singleton whose only query lists the addresses that hold a given item lot in the user's current
 * warehouse.
 */
using System.Data;

namespace EVSAZO.AdreslerarasiSevkiyat
{
    public sealed class clsAdreslerArasiTransfer
    {
        private static object __kilit = new object();
        private static clsAdreslerArasiTransfer __ornek;
        public static clsAdreslerArasiTransfer Instance
        {
            get
            {
                // The lock makes the lazy creation run once even when threads race on first
                // access.
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsAdreslerArasiTransfer();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>Lotun bu depoda bulunduğu adresler: BOLUM_ID, BARKOD, KODU, AÇIKLAMASI, ana birim cinsinden MİKTAR (yalnız miktarı kalanlar).</summary>
        public DataTable Adresler(int itemID, string lotNo)
        {
            // Rows with G_C 0 add MIKTAR*CARPAN_2/CARPAN_1 and all other rows subtract it: 5 in at
            // CARPAN_2 12, CARPAN_1 1 gives 60, then 2 out gives -24, for a net of 36. Firm code
            // and depot ID are formatted into the SQL text, while item and lot go as parameters,
            // with a null lot sent as an empty string.
            return MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                @"SELECT AD.BOLUM_ID, AD.BARKOD, AD.KODU, AD.AÇIKLAMASI, SUM(CASE ADS.G_C WHEN 0 THEN ADS.MIKTAR * (ADS.CARPAN_2 / ADS.CARPAN_1) ELSE (ADS.MIKTAR * (ADS.CARPAN_2 / ADS.CARPAN_1)) * -1 END) AS [MİKTAR]
                  FROM LANRERO_{0}_ADRES_SATIRLARI AS ADS LEFT OUTER JOIN ADRESLER AS AD ON ADS.ADRESID = AD.BOLUM_ID
                  WHERE ADS.AMBAR_ID = {1} AND ADS.ITEM_ID = @ITEM_ID AND ADS.LOT_NO = @LOT_NO
                  GROUP BY AD.BOLUM_ID, AD.BARKOD, AD.KODU, AD.AÇIKLAMASI
                  HAVING SUM(CASE ADS.G_C WHEN 0 THEN ADS.MIKTAR * (ADS.CARPAN_2 / ADS.CARPAN_1) ELSE (ADS.MIKTAR * (ADS.CARPAN_2 / ADS.CARPAN_1)) * -1 END) > 0
                  ORDER BY AD.KODU", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                new KomutArgumanlari_ { ParametreAdi = "@ITEM_ID", Parametre = itemID },
                new KomutArgumanlari_ { ParametreAdi = "@LOT_NO", Parametre = lotNo ?? string.Empty });
        }
    }
}
