/*
 * Reads and closes the receiving side of lot-tracked warehouse transfers for the logged-in user's
 * company and warehouse. The company code from clsTools.User is put into every table name, so each
 * query targets that company's own tables. A screen first lists pending transfers, optionally
 * filtered by a scanned lot. It then loads a chosen header's lot lines together with how much of
 * each has already been received, and finally marks the header as received with TransferOnay. All
 * access goes through the single shared Instance.
 */
using System.Collections.Generic;
using System.Data;
using EVSAZO;
using EVSAZO._DepoTransferi.Giris;

namespace LANRITIA.Ekranlar.AmbarTransfer.Giris
{
    /// <summary>Lotlu ambar transferinin alan tarafı: bu ambara gönderilmiş, henüz kabul edilmemiş transfer fişleri (FBASLIK TUR 5152, TALEP_MI = 0).</summary>
    public sealed class clsAmbarTransferGiris
    {
        /// <summary>
        /// Lock object shared by every Instance read.
        /// </summary>
        private static object __kilit = new object();
        private static clsAmbarTransferGiris __ornek;
        public static clsAmbarTransferGiris Instance
        {
            get
            {
                lock (__kilit)
                {
                    // The lock is taken on every read, not only the first one, so two threads
                    // cannot both see null and create separate instances.
                    if (__ornek == null)
                    {
                        __ornek = new clsAmbarTransferGiris();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// In this template, {0} is the company code used in table names and {1} is the receiving
        /// warehouse id, matched against AMBAR_ID2. {2} is an extra AND clause, left empty for the
        /// unfiltered list. Headers already taken at the terminal, cancelled or deleted are left
        /// out. AMBAR_ID1 is joined to show the sending depot.
        /// </summary>
        const string GelenlerSorgusu = @"SELECT FB.ID, FB.FIS_NO AS [FİŞ NO], AM.ACIKLAMASI AS DEPO, KL.UNVAN AS PERSONEL, FB.TARIH AS [TARİH]
              FROM LANRERO_{0}_FBASLIK AS FB
              LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON FB.AMBAR_ID1 = AM.ID
              LEFT OUTER JOIN LANRERO_KULLANICILAR AS KL ON FB.GONDEREN_PERSONEL_ID = KL.ID
              WHERE FB.TUR = 5152 AND FB.TALEP_MI = 0 AND FB.TERMINAL_ALINDI = 0 AND FB.AMBAR_ID2 = {1}
              AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL {2}
              ORDER BY FB.ID";

        /// <summary>ID, FİŞ NO, DEPO (gönderen), PERSONEL (gönderen), TARİH.</summary>
        public DataTable GelenTransferler()
        {
            // Passes an empty {2}, so every pending transfer to this warehouse is returned,
            // ordered by ID.
            return MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(GelenlerSorgusu,
                clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, ""), CommandType.Text);
        }

        /// <summary>Okutulan lotu içeren gelen transferler.</summary>
        public DataTable GelenTransferler(string lotNo)
        {
            // The lot number is sent as the @LOT_NO parameter rather than placed in the SQL text,
            // and a null lot becomes an empty string. Only headers that have a TURU 51 line with a
            // SERILOT row for that lot remain.
            return MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(GelenlerSorgusu,
                clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID,
                string.Format("AND FB.ID IN (SELECT FS.BASLIK_ID FROM LANRERO_{0}_FSATIR AS FS INNER JOIN LANRERO_{0}_SERILOT AS SL ON SL.SATIR_ID = FS.ID WHERE FS.TURU = 51 AND SL.LOT_NO = @LOT_NO)", clsTools.User.firmaBilgileri.FirmaKodu)),
                CommandType.Text, new KomutArgumanlari_() { Parametre = lotNo ?? string.Empty, ParametreAdi = "@LOT_NO" });
        }

        /// <summary>Fişin gönderilen lotları (FSATIR/SERILOT TURU 51); bu ambarda daha önce alınıp yazılmış olanlar (TURU 52) KayitEdilmis gelir.</summary>
        public List<gelenTransferModel_> GelenTransferSatirlari(int baslikID)
        {
            List<gelenTransferModel_> satirlar = new List<gelenTransferModel_>();
            // The positional reads below depend on this column order. Index 5 is the unit code,
            // index 6 is the customer description, and index 9 is the TURU 52 quantity summed over
            // the same header and lot.
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                @"SELECT SL.ID, MZ.KODU, SL.LOT_NO, MZ.ACIKLAMASI, SL.MIKTAR, MB.KODU, CR.ACIKLAMASI, FS.ID, SL.BIRIM_ID,
                         (SELECT SUM(S2.MIKTAR) FROM LANRERO_{0}_SERILOT AS S2 INNER JOIN LANRERO_{0}_FSATIR AS F2 ON S2.SATIR_ID = F2.ID
                          WHERE F2.BASLIK_ID = FS.BASLIK_ID AND F2.TURU = 52 AND S2.LOT_NO = SL.LOT_NO) AS ALINAN
                  FROM LANRERO_{0}_FSATIR AS FS
                  INNER JOIN LANRERO_{0}_SERILOT AS SL ON SL.SATIR_ID = FS.ID
                  LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID
                  LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON SL.BIRIM_ID = MB.ID
                  LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR ON SL.CARI_ID = CR.ID
                  WHERE FS.BASLIK_ID = @BASLIK_ID AND FS.TURU = 51
                  ORDER BY FS.SATIR_NO, SL.ID", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                new KomutArgumanlari_() { Parametre = baslikID, ParametreAdi = "@BASLIK_ID" }).Rows)
            {
                // A lot already received under TURU 52 starts with both KayitEdilmis and Okundu
                // true. For example, 10 sent and 4 received gives Gonderilen 10, Alinan 4 and both
                // flags set.
                double alinan = row[9]._ToDoubleR();
                satirlar.Add(new gelenTransferModel_()
                {
                    ID = row[0]._ToIntegerR(),
                    Kodu = row[1]._ToString(),
                    LotNo = row[2]._ToString(),
                    Aciklamasi = row[3]._ToString(),
                    Gonderilen = row[4]._ToDoubleR(),
                    Alinan = alinan,
                    Birim = row[5]._ToString(),
                    Cari = row[6]._ToString(),
                    SatirID = row[7]._ToIntegerR(),
                    BirimID = row[8]._ToIntegerR(),
                    KayitEdilmis = alinan > 0,
                    Okundu = alinan > 0
                });
            }
            return satirlar;
        }

        /// <summary>Transferi kabul edilmiş olarak kapatır: teslim alan personel ve alınma zamanı yazılır.</summary>
        public void TransferOnay(int baslikID, List<gelenTransferModel_> satirlar)
        {
            // Updates only the header row. Setting TERMINAL_ALINDI = 1 removes the transfer from
            // both GelenTransferler lists, and the current user and the database server's clock
            // are recorded as receiver and time.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(
                "UPDATE LANRERO_{0}_FBASLIK SET TERMINAL_ALINDI = 1, TESLIM_ALACAK_PERSONEL_ID = @PERSONEL, ALINMA_ZAMANI = GETDATE() WHERE ID = @ID",
                clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL" },
                new KomutArgumanlari_() { Parametre = baslikID, ParametreAdi = "@ID" });
        }
    }
}
