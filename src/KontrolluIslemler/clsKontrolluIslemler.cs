/*
 * Reads records from tables whose names carry the current company code and turns each returned
 * DataRow into clsIslemler, clsSatirlar or clsOkunan objects for code in the same assembly. Every
 * query takes its table prefix from clsTools.User.firmaBilgileri.FirmaKodu, so clsTools.User must
 * be set before any method runs. Siparisler_ lists SIPARIS_B headers. Satirlar and
 * SevkiyatSatirlari list the lines under given headers and return only lines whose remaining
 * quantity in IM is above zero. The two SatirGetir overloads each resolve one unit record, by
 * barcode prefix or by unit ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVSAZO.PratikKontrolluIslemler;

namespace EVSAZO.KontrolluIslemler
{
    public sealed class clsKontrolluIslemler
    {
        /// <summary>
        /// Created on first use and only read or written inside the lock in Ornekle.
        /// </summary>
        static clsKontrolluIslemler __ornek;
        /// <summary>
        /// Guards creation of __ornek, so several threads making the first call at once still get a
        /// single instance.
        /// </summary>
        private static object __kilit = new object();
        /// <summary>
        /// Returns the shared instance and creates it on first access. The lock is taken on every
        /// access, not only the first.
        /// </summary>
        public static clsKontrolluIslemler Ornekle
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsKontrolluIslemler();
                    }

                    return __ornek;
                }
            }
        }

        internal List<clsIslemler> Siparisler_(int Turu, DateTime _dt1, DateTime _dt2, int AmbarID)
        {
            List<clsIslemler> Liste = new List<clsIslemler>();

            // Holds the header IDs from the first query. Contains scans it linearly for each
            // header row of the second query.
            List<int> Liste2 = new List<int>();

            MyConnect cn = MyConnect.Instance;
            // The dates are passed as SQL parameters. AmbarID, Turu, the company code and the user
            // ID are formatted straight into the text.
            foreach (DataRow item in cn.ExecuteReader(clsTools.YouConnect,
                string.Format("SELECT BASLIK_ID FROM LANRERO_{2}_SIPARIS_S AS FS LEFT OUTER JOIN LANRERO_{2}_SIPARIS_B AS FB ON FS.BASLIK_ID = FB.ID WHERE FB.AMBAR_ID = {0} AND FB.TUR = {1} AND FB.TARIH BETWEEN @dt1 AND @dt2 GROUP BY BASLIK_ID, DEPO_PERSONELI HAVING SUM(MIKTAR - YUKLENEN_MIKTAR) > 0 AND DEPO_PERSONELI = {3}", AmbarID, Turu, clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID), CommandType.Text, new KomutArgumanlari_()
            {
                Parametre = _dt1,
                ParametreAdi = "@dt1"
            }, new KomutArgumanlari_()
            {
                Parametre = _dt2,
                ParametreAdi = "@dt2"
            }).Rows)
            {
                Liste2.Add(item[0]._ToIntegerR());
            }

            // The last column becomes 'R' when REZERVE_AYIR is nonzero and '-' when it is zero.
            // CARILER is left-joined, so headers with no matching CARILER row are still read.
            foreach (DataRow item in cn.ExecuteReader(clsTools.YouConnect,
                string.Format("SELECT FB.ID, FB.FIS_NO, FB.TARIH, CR.ACIKLAMASI, BIREBIR, FB.CARI_ID, CASE REZERVE_AYIR WHEN 0 THEN '-' ELSE 'R' END R FROM LANRERO_{2}_SIPARIS_B AS FB LEFT OUTER JOIN LANRERO_{2}_CARILER AS CR ON FB.CARI_ID = CR.ID WHERE FB.AMBAR_ID = {0} AND FB.TUR = {1} AND FB.TARIH BETWEEN @dt1 AND @dt2 AND DEPO_PERSONELI = {3}", AmbarID, Turu, clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID), CommandType.Text, new KomutArgumanlari_()
                {
                    Parametre = _dt1,
                    ParametreAdi = "@dt1"
                }, new KomutArgumanlari_()
                {
                    Parametre = _dt2,
                    ParametreAdi = "@dt2"
                }).Rows)
            {
                // Skips headers with no remaining quantity on their lines.
                if (Liste2.Contains(item[0]._ToIntegerR()))
                {
                    Liste.Add(new clsIslemler()
                    {
                        ID = item[0]._ToIntegerR(),
                        SiparisNo = item[1]._ToString(),
                        Tarih = item[2]._ToDateTimeR(),
                        Cari = item[3]._ToString(),
                        Birebir = item[4]._ToBooleanR(),
                        CariID = item[5]._ToIntegerR(),
                        R = item[6]._ToString()
                    });
                }
            }
            Liste2 = null;
            return Liste;
        }

        /// <summary>
        /// ID is a comma-separated list of header IDs. All their SIPARIS_S lines are read. Each
        /// line's IM is then reduced by the MIKTAR already recorded against it in FSATIR, and only
        /// lines whose IM stays above zero are returned. Example: MIKTAR 10 with FSATIR rows of 4
        /// and 3 leaves IM 3, so the line is kept; 4 and 6 leave 0, so it is dropped.
        /// </summary>
        internal List<clsSatirlar> Satirlar(string ID)
        {
            List<string> ids = new List<string>();
            List<clsSatirlar> Liste = new List<clsSatirlar>();
            // Splits on commas, trims each piece and keeps only pieces that parse as int, so "12,
            // 7,abc" becomes "12,7". A null ID is handled as an empty string.
            string guvenliIDler = string.Join(",", (ID ?? "").Split(',').Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }).ToArray());
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.ID, FS.ITEM_ID, FS.BIRIM_ID, MZ.KODU, MZ.ACIKLAMASI, FS.MIKTAR, MB.KODU, MZ.SERI_LOT, BASLIK_ID, MUSTERI_STOK_KODU, BIRIM_FIYAT, KDV, KDV_ORAN, STHAR_DOVFIAT, STHAR_DOVTIP, REZERVE_AYRILACAK_MKT, REZERV_SIPARIS_SATIR_ID FROM LANRERO_{1}_SIPARIS_S AS FS LEFT OUTER JOIN LANRERO_{1}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID WHERE BASLIK_ID IN ({0})", guvenliIDler, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text).Rows)
            {
                // Line IDs kept as text for the IN list of the FSATIR query below.
                ids.Add(item[0]._ToString());
                // Each line gets its own empty SeriLotlar, Adresler and Paletler lists, so callers
                // can add entries without creating them first.
                Liste.Add(new clsSatirlar()
                {
                    ID = item[0]._ToIntegerR(),
                    ItemID = item[1]._ToIntegerR(),
                    BirimID = item[2]._ToIntegerR(),
                    Kodu = item[3]._ToString(),
                    Aciklamasi = item[4]._ToString(),
                    IM = item[5]._ToDoubleR(),
                    Birim = item[6]._ToString(),
                    Serilot = item[7]._ToBooleanR(),
                    BaslikID = item[8]._ToIntegerR(),
                    YM = 0,
                    MusteriStokKodu = item[9]._ToString(),
                    BIRIM_FIYAT = item[10]._ToDoubleR(),
                    KDV = item[11]._ToDoubleR(),
                    KDV_ORAN = item[12]._ToDoubleR(),
                    STHAR_DOVFIAT = item[13]._ToDoubleR(),
                    STHAR_DOVTIP = item[14]._ToDoubleR(),
                    REZERVE_AYRILACAK_MKT = item[15]._ToDoubleR(),
                    REZERV_SIPARIS_SATIR_ID = item[16]._ToIntegerR(),
                    SeriLotlar = new List<OrtakClasslar.clsSeriLot>(),
                    Adresler = new List<OrtakClasslar.clsAdresSatiri>(),
                    Paletler = new List<clsOkutulanlar>()
                });
            }

            // Sums FSATIR.MIKTAR per SIPARIS_SATIR_ID. A line with no FSATIR rows yields no result
            // row here and keeps its full MIKTAR as IM.
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT SIPARIS_SATIR_ID, SUM(MIKTAR) FROM LANRERO_{0}_FSATIR WHERE SIPARIS_SATIR_ID IN ({1}) GROUP BY SIPARIS_SATIR_ID", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", ids.ToArray())), CommandType.Text).Rows)
            {
                // Matches lines by ID. ToList takes the matches before their quantities are
                // changed.
                foreach (clsSatirlar item2 in Liste.Where(x => x.ID == item[0]._ToIntegerR()).ToList())
                {
                    item2.IM -= item[1]._ToDoubleR();
                }
            }
            // Returns only lines with a positive remaining quantity; zero or negative results are
            // left out.
            return Liste.Where(x => x.IM > 0).ToList();
        }

        /// <summary>
        /// Reads the SEVKIYAT_S lines whose BID equals ID. IM is MIKTAR minus OKUTULAN_M, with a
        /// null OKUTULAN_M counted as zero: 8 and null give 8, while 8 and 8 give 0 and the line is
        /// filtered out. The returned ID comes from SIPARIS_S_ID and BaslikID from SIPARIS_B_ID.
        /// The line's own ID goes to SevkiyatSatirID.
        /// </summary>
        internal List<clsSatirlar> SevkiyatSatirlari(int ID)
        {
            List<clsSatirlar> Liste = new List<clsSatirlar>();
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.SIPARIS_S_ID, FS.ITEM_ID, FS.BIRIM_ID, MZ.KODU, MZ.ACIKLAMASI, FS.MIKTAR - ISNULL(FS.OKUTULAN_M, 0), MB.KODU, MZ.SERI_LOT, FS.SIPARIS_B_ID, FS.ID FROM LANRERO_{1}_SEVKIYAT_S AS FS LEFT OUTER JOIN LANRERO_{1}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID WHERE FS.BID = {0}", ID, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text).Rows)
            {
                Liste.Add(new clsSatirlar()
                {
                    ID = item[0]._ToIntegerR(),
                    ItemID = item[1]._ToIntegerR(),
                    BirimID = item[2]._ToIntegerR(),
                    Kodu = item[3]._ToString(),
                    Aciklamasi = item[4]._ToString(),
                    IM = item[5]._ToDoubleR(),
                    Birim = item[6]._ToString(),
                    Serilot = item[7]._ToBooleanR(),
                    BaslikID = item[8]._ToIntegerR(),
                    SevkiyatSatirID = item[9]._ToIntegerR(),
                    YM = 0,
                    MusteriStokKodu = "",
                    SeriLotlar = new List<OrtakClasslar.clsSeriLot>(),
                    Adresler = new List<OrtakClasslar.clsAdresSatiri>(),
                    Paletler = new List<clsOkutulanlar>()
                });
            }

            // Same positive-quantity filter as in Satirlar.
            return Liste.Where(x => x.IM > 0).ToList();
        }

        /// <summary>
        /// Looks up unit data by barcode prefix: BARKOD LIKE the given text followed by '%', so
        /// "869" matches every barcode that starts with 869. A null Barkod becomes an empty string,
        /// which gives the pattern '%' alone.
        /// </summary>
        internal clsOkunan SatirGetir(string Barkod)
        {
            clsOkunan Liste = null;
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MB.ID, MB.ITEM_ID, MB.CARPAN1, MB.CARPAN2, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.SERI_LOT, KT.ACIKLAMA, MB2.KODU FROM LANRERO_{0}_BARKOD AS BR LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON BR.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON BR.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE BR.BARKOD LIKE @barkod + '%'", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_()
            {
                Parametre = Barkod ?? "",
                ParametreAdi = "@barkod"
            }).Rows)
            {
                // Each matching row replaces the previous object, so when several barcodes match,
                // the last row read is returned. Birim is the KODU of the barcode's unit, and
                // AnaBirim is the KODU of the unit named by the item's ANABIRIM_ID.
                Liste = new clsOkunan()
                {
                    BirimID = item[0]._ToIntegerR(),
                    ItemID = item[1]._ToIntegerR(),
                    Carpan1 = item[2]._ToDoubleR(),
                    Carpan2 = item[3]._ToDoubleR(),
                    Kodu = item[4]._ToString(),
                    Aciklamasi = item[5]._ToString(),
                    Birim = item[6]._ToString(),
                    SeriLot = item[7]._ToBooleanR(),
                    Kategori = item[8]._ToString(),
                    AnaBirim = item[9]._ToString(),
                    SeriLotlar = new List<OrtakClasslar.clsSeriLot>(),
                    Adresler = new List<OrtakClasslar.clsAdresSatiri>(),
                    YM = 0
                };
            }
            // Null when no barcode matched, so callers must check the result before using it.
            return Liste;
        }

        /// <summary>
        /// Fills the same fields as the barcode overload but matches MALZEME_BIRIMI.ID exactly. The
        /// last row read wins, and null is returned when no row is found.
        /// </summary>
        internal clsOkunan SatirGetir(int birimID)
        {
            clsOkunan Liste = null;
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MB.ID, MB.ITEM_ID, MB.CARPAN1, MB.CARPAN2, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.SERI_LOT, KT.ACIKLAMA, MB2.KODU FROM LANRERO_{0}_MALZEME_BIRIMI AS MB LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON MB.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE MB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, birimID), CommandType.Text).Rows)
            {
                Liste = new clsOkunan()
                {
                    BirimID = item[0]._ToIntegerR(),
                    ItemID = item[1]._ToIntegerR(),
                    Carpan1 = item[2]._ToDoubleR(),
                    Carpan2 = item[3]._ToDoubleR(),
                    Kodu = item[4]._ToString(),
                    Aciklamasi = item[5]._ToString(),
                    Birim = item[6]._ToString(),
                    SeriLot = item[7]._ToBooleanR(),
                    Kategori = item[8]._ToString(),
                    AnaBirim = item[9]._ToString(),
                    SeriLotlar = new List<OrtakClasslar.clsSeriLot>(),
                    Adresler = new List<OrtakClasslar.clsAdresSatiri>(),
                    YM = 0
                };
            }
            // Null when birimID matched no unit record.
            return Liste;
        }
    }
}
