/*
 * Loads the incoming lines of one or more request headers for the current firm, then attaches
 * their lot records, returning line objects ready for distribution. A single shared instance,
 * created lazily under a lock, serves the loader. The ID string is reduced to integers before it
 * enters the SQL text. The line query runs first, and its line IDs drive the lot query, so lots
 * can only attach to lines already loaded.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public sealed class clsTransferGirisi
    {
        private static clsTransferGirisi _Instance = null;
        /// <summary>
        /// Lock guarding first creation, so concurrent callers all receive the same instance.
        /// </summary>
        private static object locki_ = new object();

        public static clsTransferGirisi Instance
        {
            get
            {
                lock (clsTransferGirisi.locki_)
                {
                    if (clsTransferGirisi._Instance == null)
                        clsTransferGirisi._Instance = new clsTransferGirisi();
                    return clsTransferGirisi._Instance;
                }
            }
        }

        /// <summary>
        /// ID is a comma-separated list of header IDs, and Nerden filters FS.TURU. The result is
        /// empty when no ID parses or no line matches.
        /// </summary>
        internal List<clsGelenSatir> AmbarTalepGelenSatirlar(string ID, int Nerden)
        {
            List<string> list = new List<string>();
            List<clsGelenSatir> clsGelenSatirList = new List<clsGelenSatir>();
            List<string> baslikIdList = new List<string>();
            // A null ID becomes an empty string. Each part is trimmed, kept only if it parses, and
            // rewritten from the int, so "12, x,7" yields 12 and 7.
            foreach (string part in (ID ?? string.Empty).Split(','))
            {
                int parsed;
                if (int.TryParse(part.Trim(), out parsed))
                    baslikIdList.Add(parsed.ToString());
            }
            if (baslikIdList.Count == 0)
                return clsGelenSatirList;
            // Table names carry the firm code in {0}, {1} is the parsed header ID list and {2} the
            // Nerden value. Column order matters because the rows below are read by position.
            string Cmd_text = string.Format("SELECT  MZ.ID, " +
                                                    "FS.BIRIM_ID, " +
                                                    "MZ.KODU, " +
                                                    "MZ.ACIKLAMASI, " +
                                                    "MZ.SERI_LOT, " +
                                                    "MB.KODU, " +
                                                    "FS.MIKTAR, " +
                                                    "FS.CARPAN1, " +
                                                    "FS.CARPAN2, " +
                                                    "FS.ID, " +
                                                    "FS.AMBAR_TALEP_S, " +
                                                    "FS.AMBAR_TALEP_B " +
                                            "FROM " +
                                                    "LANRERO_{0}_FSATIR FS " +
                                                    "LEFT OUTER JOIN LANRERO_{0}_FBASLIK FB ON FB.ID=FS.BASLIK_ID " +
                                                    "LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID " +
                                                    "LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID " +
                                            "WHERE FS.BASLIK_ID in ({1}) AND FS.TURU={2} ", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", baslikIdList.ToArray()), Nerden);

            // Each row becomes a line with a new guid and empty lot and address lists, so callers
            // can add to them without null checks.
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, Cmd_text, CommandType.Text, new KomutArgumanlari_[0]).Rows)
            {
                // Line IDs from column 9 are collected to build the lot query's IN list.
                list.Add(clsExtension._ToString(row[9]));
                clsGelenSatirList.Add(new clsGelenSatir()
                {
                    ItemID = clsExtension._ToIntegerR(row[0]),
                    BirimID = clsExtension._ToIntegerR(row[1]),
                    Kodu = clsExtension._ToString(row[2]),
                    Aciklamasi = clsExtension._ToString(row[3]),
                    LotluMu = clsExtension._ToBooleanR(row[4]),
                    Birim = clsExtension._ToString(row[5]),
                    GelenMiktar = clsExtension._ToDoubleR(row[6]),
                    Carpan1 = clsExtension._ToDoubleR(row[7]),
                    Carpan2 = clsExtension._ToDoubleR(row[8]),
                    ID = clsExtension._ToIntegerR(row[9]),
                    TalepS = clsExtension._ToIntegerR(row[10]),
                    TalepB = clsExtension._ToIntegerR(row[11]),
                    guid = Guid.NewGuid().ToString(),
                    Lotlar = new List<clsGelenLot>(),
                    Adresler = new List<clsAdresDagitim>()
                });
            }

            // Skipping the lot query when no lines came back avoids an empty IN () clause.
            if (list.Count == 0)
                return clsGelenSatirList;
            foreach (DataRow current in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("select SATIR_ID, LOT_NO, MIKTAR, SKT FROM LANRERO_{0}_SERILOT WHERE SATIR_ID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", list.ToArray())), CommandType.Text, new KomutArgumanlari_[0]).Rows)
            {
                // Each lot row is attached to the first loaded line with the same ID, and First
                // throws if none matches. Each lot gets a fresh guid, while OnaylananMiktar and
                // Barkod keep their default values.
                clsGelenSatirList.Where(x => x.ID == clsExtension._ToIntegerR(current[0]))
                                 .First().Lotlar.Add(new clsGelenLot()
                                 {
                                     LotNo = clsExtension._ToString(current[1]),
                                     GelenMiktar = clsExtension._ToDoubleR(current[2]),
                                     Skt = clsExtension._ToDateTimeR(current[3]),
                                     guid = Guid.NewGuid().ToString(),
                                     Adresler = new List<clsAdresDagitim>()
                                 });
            }
            return clsGelenSatirList;
        }
    }
}
