/*
 * Reads and writes per-firm slip records through MyConnect, building each table name from
 * clsTools.User.firmaBilgileri.FirmaKodu and filtering by the current user's depot
 * (clsTools.User.ambarBilgileri.DEPO_ID). FisEkle is the main write path: it inserts one FBASLIK
 * header, reads back its new ID, inserts the qualifying FSATIR lines as one batch through
 * ExecuteNonQuery_WithTransaction, then adds SERILOT rows for lines that carry lots, and finally
 * sets KAYDEDILDI on the header. If the line batch fails, it deletes that header's lines and the
 * header itself. The lookup methods (UrunGetir overloads, UrunGetirKodaGore, BarkodVarMi, UrunID,
 * LotBilgileri, AdresVarMi_) feed item, lot and address data to callers. All of them read
 * clsTools.User and clsTools.YouConnect at call time, so these must be set before any method runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVSAZO.OrtakClasslar;

namespace EVSAZO.DepoFisleri
{
    /// <summary>
    /// Holds no instance state of its own; every method reads the shared clsTools.User values on
    /// each call, so one instance serves any user or firm that clsTools currently holds.
    /// </summary>
    public sealed class clsDepoFisleri
    {
        /// <summary>
        /// Lock object used only by Instance to guard the lazy creation of __ornek.
        /// </summary>
        private static object __kilit = new Object();
        private static clsDepoFisleri __ornek;

        /// <summary>
        /// The lock is taken on every get, not only the first, so concurrent callers wait on one
        /// another; the first call creates the single instance and later calls return that same
        /// object.
        /// </summary>
        public static clsDepoFisleri Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsDepoFisleri();
                    }
                    return __ornek;
                }
            }
        }

        internal string FisNo(int TUR)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu, CommandType.StoredProcedure, new KomutArgumanlari_()
            {
                Parametre = TUR,
                ParametreAdi = "@FIS_TIPI"
            }, new KomutArgumanlari_()
            {
                Parametre = String.Empty,
                ParametreAdi = "@FIS_NO"
            })._ToString();
        }

        /// <summary>
        /// Builds a new list on each call. G_C equal to 0 yields types 1, 2 and 30; any other
        /// value, including negatives, yields 5, 6 and 31. So 30 and 31 are the only pair here that
        /// FisEkle treats differently for lot quantity (30 is in its G_C=false set, 31 is not).
        /// </summary>
        internal List<clsFisler> FisTipleri(int G_C)
        {
            List<clsFisler> rfsl = new List<clsFisler>();

            if (G_C == 0)
            {
                rfsl.Add(new clsFisler()
                {
                    FisTipi = 1,
                    Aciklama = "DEVİR FİŞİ"
                });

                rfsl.Add(new clsFisler()
                {
                    FisTipi = 2,
                    Aciklama = "ÜRETİM FİŞİ"
                });

                rfsl.Add(new clsFisler()
                {
                    FisTipi = 30,
                    Aciklama = "DEPO GİRİŞ FİŞİ"
                });
            }
            else
            {
                rfsl.Add(new clsFisler()
                {
                    FisTipi = 5,
                    Aciklama = "FİRE FİŞİ"
                });

                rfsl.Add(new clsFisler()
                {
                    FisTipi = 6,
                    Aciklama = "SARF FİŞİ"
                });

                rfsl.Add(new clsFisler()
                {
                    FisTipi = 31,
                    Aciklama = "DEPO ÇIKIŞ FİŞİ"
                });
            }
            return rfsl;
        }

        /// <summary>
        /// Returns ID, AMBAR, TARİH, FİŞ NO and BELGE NO for headers of the given TUR in the user's
        /// depot whose TARIH lies between the two dates inclusive (BETWEEN), skipping rows with
        /// IPTAL_EDEN or SILEN_KULLANICI set. Because of the LEFT OUTER JOIN, a header whose
        /// AMBAR_ID1 has no LANRERO_AMBARLAR row still appears, with a null AMBAR.
        /// </summary>
        internal DataTable FisListesi(DateTime _dt1, DateTime _dt2, int turu)
        {
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT FB.ID, AM.ACIKLAMASI AS [AMBAR], FB.TARIH AS TARİH, FB.FIS_NO AS [FİŞ NO], FB.BELGE_NO AS [BELGE NO] FROM LANRERO_{2}_FBASLIK AS FB LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON FB.AMBAR_ID1 = AM.ID WHERE FB.AMBAR_ID1 = {0} AND FB.TUR = {1} AND FB.TARIH BETWEEN @DT1 AND @DT2 AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL", clsTools.User.ambarBilgileri.DEPO_ID, turu, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { Parametre = _dt1, ParametreAdi = "@DT1" }, new KomutArgumanlari_() { Parametre = _dt2, ParametreAdi = "@DT2" });
            // Column index 1 is AMBAR; it is made writable so callers can assign values into that
            // column of the returned table, while the other columns keep whatever ReadOnly setting
            // the load gave them.
            dt.Columns[1].ReadOnly = false;
            return dt;
        }

        /// <summary>
        /// Returns ID, KODU and ACIKLAMA of the firm's KATEGORI rows with TUR = 2, sorted by KODU;
        /// no depot filter is applied.
        /// </summary>
        internal DataTable ProjeKodlari()
        {
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ID, KODU, ACIKLAMA FROM LANRERO_{0}_KATEGORI WHERE TUR = 2 ORDER BY KODU", clsTools.User.firmaBilgileri.FirmaKodu));
            return dt;
        }

        /// <summary>
        /// Order matters: header first (its ID is the BASLIK_ID of every line), then the line
        /// batch, then lots (which need each line's FSATIR ID), then the KAYDEDILDI flag. Returns
        /// true only after the flag update runs; on success gelen.ID holds the new header ID.
        /// </summary>
        internal bool FisEkle(clsFisB gelen)
        {
            // A PROJE_ID of 0 or below is stored as NULL in KATEGORI_ID rather than as a number.
            object kat_id = gelen.PROJE_ID > 0 ? (object)gelen.PROJE_ID : DBNull.Value;
            // The INSERT and SELECT SCOPE_IDENTITY() run in one batch so the identity read is the
            // header just inserted. gelen.TARIH fills TARIH, TESLIM_TARIHI and REZERV_TARIHI;
            // MUSTERI_SIPARIS_NO is empty, the five total columns start at 0 and TERMINAL is fixed
            // at 1.
            gelen.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, KATEGORI_ID,TERMINAL) VALUES (@FIS_NO, @BELGE_NO, @ACIKLAMASI, @TARIH, @SAAT, @AMBAR_ID1, @TUR, '', @TESLIM_TARIHI, @EKLEYEN_ID, @EKLEYEN_TARIHI, @EKLEYEN_SAATI, 0, 0, 0, 0, 0, @REZERV_TARIHI, @KATEGORI_ID,@TERMINAL); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.FIS_NO,
                                        ParametreAdi = "@FIS_NO"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.BELGE_NO,
                                        ParametreAdi = "@BELGE_NO"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.ACIKLAMASI,
                                        ParametreAdi = "@ACIKLAMASI"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.TARIH,
                                        ParametreAdi = "@TARIH"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.SAAT,
                                        ParametreAdi = "@SAAT"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.AMBAR_ID1,
                                        ParametreAdi = "@AMBAR_ID1"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.TUR,
                                        ParametreAdi = "@TUR"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.TARIH,
                                        ParametreAdi = "@TESLIM_TARIHI"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.EKLEYEN_ID,
                                        ParametreAdi = "@EKLEYEN_ID"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.EKLEYEN_TARIHI,
                                        ParametreAdi = "@EKLEYEN_TARIHI"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.EKLEYEN_SAATI,
                                        ParametreAdi = "@EKLEYEN_SAATI"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = gelen.TARIH,
                                        ParametreAdi = "@REZERV_TARIHI"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = kat_id,
                                        ParametreAdi = "@KATEGORI_ID"
                                    },
                                    new KomutArgumanlari_() {
                                        Parametre = 1,
                                        ParametreAdi = "@TERMINAL"
                                    });

            // A zero ID stops the method before any line is written, so no rollback is needed on
            // this path.
            if (gelen.ID == 0)
            {
                return false;
            }

            List<TransacsionArgumanlari_> list = new List<TransacsionArgumanlari_>();
            // Only lines with a non-zero ItemID and a Miktar above 0 become FSATIR rows. For
            // example, a line with Miktar 0 or ItemID 0 is left out without any error. ToList
            // fixes the filtered set before the loop runs.
            foreach (var item in gelen.Satirlar.Where(x => x.ItemID != 0 && x.Miktar > 0).ToList<clsSiparisSatir>())
            {
                List<KomutArgumanlari_> sat = new List<KomutArgumanlari_>();
                sat.Add(new KomutArgumanlari_() { Parametre = gelen.ID, ParametreAdi = "@BASLIK_ID" });
                sat.Add(new KomutArgumanlari_() { Parametre = gelen.TUR, ParametreAdi = "@TURU" });
                sat.Add(new KomutArgumanlari_() { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" });
                sat.Add(new KomutArgumanlari_() { Parametre = item.BirimID, ParametreAdi = "@BIRIM_ID" });
                sat.Add(new KomutArgumanlari_() { Parametre = item.Miktar, ParametreAdi = "@MIKTAR" });
                sat.Add(new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@TESLIM_TARIHI" });
                sat.Add(new KomutArgumanlari_() { Parametre = gelen.AMBAR_ID1, ParametreAdi = "@AMBAR_ID" });
                sat.Add(new KomutArgumanlari_() { Parametre = item.SeriLot, ParametreAdi = "@SERI_LOT" });
                sat.Add(new KomutArgumanlari_() { Parametre = item.SATIR_NO, ParametreAdi = "@SATIR_NO" });
                // An AdresID of 0 is written as NULL, not as the number 0.
                if (item.AdresID == 0)
                {
                    sat.Add(new KomutArgumanlari_() { Parametre = DBNull.Value, ParametreAdi = "@ADRES_ID" });
                }
                else
                {
                    sat.Add(new KomutArgumanlari_() { Parametre = item.AdresID, ParametreAdi = "@ADRES_ID" });
                }
                sat.Add(new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@REZERV_TARIHI" });

                // Each line gets its own INSERT text and parameter array. All are collected and
                // passed together to ExecuteNonQuery_WithTransaction. Quantity-related columns
                // such as YUKLENEN_MIKTAR, BIRIM_FIYAT, KDV and TUTAR start at 0, and each line
                // uses the header's TARIH and AMBAR_ID1.
                list.Add(new TransacsionArgumanlari_()
                {
                    KomtTipi = CommandType.Text,
                    Komut = string.Format(@"INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, AMBAR_ID, SERI_LOT, SATIR_NO, ADRES_ID, REZERV_TARIHI) VALUES (@BASLIK_ID, @TURU, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 0, 0, 0, '', @TESLIM_TARIHI, @AMBAR_ID, @SERI_LOT, @SATIR_NO, @ADRES_ID, @REZERV_TARIHI)", clsTools.User.firmaBilgileri.FirmaKodu),
                    KomutArgumanDizisi = sat.ToArray()
                });
                sat = null;
            }

            // The branch below runs only when the line batch reports success; lot rows are never
            // written for a header whose lines failed.
            if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, list.ToArray()))
            {
                list = null;
                list = new List<TransacsionArgumanlari_>();
                // A new, empty list is built but lot rows below are inserted one call at a time
                // with ExecuteNonQuery, outside the earlier transaction.
                foreach (var item in gelen.Satirlar.Where(x => x.SeriLotlar.Count > 0).ToList())
                {
                    if (item.SeriLotlar == null)
                    {
                        item.SeriLotlar = new List<clsSeriLot>();
                    }
                    foreach (var lt in item.SeriLotlar)
                    {
                        // Looks up the FSATIR ID by header ID and SATIR_NO, so SATIR_NO must
                        // identify one line within the header for the lot to attach to the right
                        // row. The lookup runs once per lot, giving the same result for every lot
                        // of one line.
                        var rrt = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{2}_FSATIR WHERE BASLIK_ID = {0} AND SATIR_NO = {1}", gelen.ID.ToString(), item.SATIR_NO, clsTools.User.firmaBilgileri.FirmaKodu));
                        bool tur = false;

                        // tur becomes the G_C value stored with the lot and also picks the
                        // quantity. For example, TUR 30 (in the list) gives tur = false and stores
                        // lt.Miktar, while TUR 31 (not in the list) gives tur = true and stores
                        // lt.YuklenecekMiktar.
                        if (gelen.TUR == 1 || gelen.TUR == 2 || gelen.TUR == 3 || gelen.TUR == 9 || gelen.TUR == 19 || gelen.TUR == 20 || gelen.TUR == 23 || gelen.TUR == 24 || gelen.TUR == 26 || gelen.TUR == 29 || gelen.TUR == 30)
                        {
                            tur = false;
                        }
                        else
                        {
                            tur = true;
                        }

                        // The expiry date lt.SKT is stored only when the user setting
                        // LotTakibindeTarihKontroluOlacak is on; otherwise SKT is NULL even if the
                        // lot has a date.
                        object skt = clsTools.User.LotTakibindeTarihKontroluOlacak ? (object)lt.SKT : DBNull.Value;
                        
                        // TURU is stored as 51 when the header TUR is 5152 and as the header TUR
                        // otherwise. AMBAR_ID here comes from the user's depot, not from
                        // gelen.AMBAR_ID1, and PERSONEL_ID is the current user's ID. FIS_KILIT
                        // always starts at 0.
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, @G_C)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text
                                                         , new KomutArgumanlari_() { Parametre = gelen.TUR == 5152 ? 51 : gelen.TUR, ParametreAdi = "@TURU" }
                                                         , new KomutArgumanlari_() { Parametre = rrt, ParametreAdi = "@SATIR_ID" }
                                                         , new KomutArgumanlari_() { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" }
                                                         , new KomutArgumanlari_() { Parametre = item.BirimID, ParametreAdi = "@BIRIM_ID" }
                                                         , new KomutArgumanlari_() { Parametre = tur ? lt.YuklenecekMiktar : lt.Miktar, ParametreAdi = "@MIKTAR" }
                                                         , new KomutArgumanlari_() { Parametre = lt.LotNo, ParametreAdi = "@LOT_NO" }
                                                         , new KomutArgumanlari_() { Parametre = lt.Aciklama._ToString(), ParametreAdi = "@ACIKLAMA" }
                                                         , new KomutArgumanlari_() { Parametre = skt, ParametreAdi = "@SKT" }
                                                         , new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" }
                                                         , new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" }
                                                         , new KomutArgumanlari_() { Parametre = tur, ParametreAdi = "@G_C" });
                    }
                }
                
                // KAYDEDILDI is set only after every lot insert has been attempted, and then the
                // method returns true.
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET KAYDEDILDI = 1 WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, gelen.ID));
                return true;
            }
            else
            {
                // Lines are deleted before the header, so no FSATIR row is left pointing at a
                // missing BASLIK_ID; the method then returns false.
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{1}_FSATIR WHERE BASLIK_ID = {0}", gelen.ID, clsTools.User.firmaBilgileri.FirmaKodu));
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{1}_FBASLIK WHERE ID = {0}", gelen.ID, clsTools.User.firmaBilgileri.FirmaKodu));
                return false;
            }
        }

        /// <summary>
        /// Finds items whose barcode starts with the given text (LIKE prefix match); a null
        /// argument is sent as an empty string. The unit comes from the barcode's BIRIM_ID, so
        /// BirimID is the unit tied to that barcode. Each row builds a new object that replaces the
        /// last, so the result comes from the final row read; with no match it returns null.
        /// </summary>
        internal clsSiparisSatir UrunGetir(string barkod)
        {
            clsSiparisSatir rSATR = null;
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2
                                                                                                FROM LANRERO_{0}_MALZEME AS MZ 
                                                                                                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ID = MB.ITEM_ID 
                                                                                                LEFT OUTER JOIN LANRERO_{0}_BARKOD AS BR ON BR.BIRIM_ID = MB.ID 
                                                                                                LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
                                                                                                WHERE BR.BARKOD LIKE (@BARKOD + '%')", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" });

            foreach (DataRow row in dt.Rows)
            {
                rSATR = new clsSiparisSatir();
                rSATR.ItemID = row[0]._ToIntegerR();
                rSATR.BirimID = row[1]._ToIntegerR();
                rSATR.SeriLot = row[2]._ToBooleanR();
                rSATR.Kategori = row[3].ToString();
                rSATR.Kodu = row[4]._ToString();
                rSATR.Aciklamasi = row[5].ToString();
                rSATR.Birim = row[6].ToString();
                // Critical stock is read with a second query for this item in the user's depot
                // only when the item's KRITIK_STOK flag is true; otherwise it is 0.
                rSATR.KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}", row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu))._ToDoubleR() : 0;
                rSATR.Carpan1 = row[8]._ToDoubleR();
                rSATR.Carpan2 = row[9]._ToDoubleR();
                // Starts with an empty lot list, so FisEkle's SeriLotlar.Count check works on
                // lines built from this result.
                rSATR.SeriLotlar = new List<OrtakClasslar.clsSeriLot>();
            }
            return rSATR;
        }

        /// <summary>
        /// Looks up by item ID and takes the unit from MZ.ANABIRIM_ID, so BirimID is the item's
        /// main unit rather than a barcode's unit. The same last-row-wins and null-on-no-match
        /// rules as the barcode version apply.
        /// </summary>
        internal clsSiparisSatir UrunGetir(int itemID)
        {
            clsSiparisSatir rSATR = null;
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2
                                                                                                FROM LANRERO_{1}_MALZEME AS MZ 
                                                                                                LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID 
                                                                                                LEFT OUTER JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
                                                                                                WHERE MZ.ID = {0}", itemID, clsTools.User.firmaBilgileri.FirmaKodu));

            foreach (DataRow row in dt.Rows)
            {
                rSATR = new clsSiparisSatir();
                rSATR.ItemID = row[0]._ToIntegerR();
                rSATR.BirimID = row[1]._ToIntegerR();
                rSATR.SeriLot = row[2]._ToBooleanR();
                rSATR.Kategori = row[3].ToString();
                rSATR.Kodu = row[4]._ToString();
                rSATR.Aciklamasi = row[5].ToString();
                rSATR.Birim = row[6].ToString();
                // The critical stock value here goes through _ToFloatR, while the barcode overload
                // uses _ToDoubleR.
                rSATR.KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}", row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu))._ToFloatR() : 0;
                rSATR.Carpan1 = row[8]._ToDoubleR();
                rSATR.Carpan2 = row[9]._ToDoubleR();
                rSATR.SeriLotlar = new List<OrtakClasslar.clsSeriLot>();
            }
            return rSATR;
        }

        internal clsSiparisSatir UrunGetirKodaGore(string itemKod)
        {
            clsSiparisSatir rSATR = null;
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2
                                                                                                FROM LANRERO_{0}_MALZEME AS MZ 
                                                                                                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID 
                                                                                                LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
                                                                                                WHERE MZ.KODU = @KODU", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { Parametre = itemKod ?? string.Empty, ParametreAdi = "@KODU" });

            foreach (DataRow row in dt.Rows)
            {
                rSATR = new clsSiparisSatir();
                rSATR.ItemID = row[0]._ToIntegerR();
                rSATR.BirimID = row[1]._ToIntegerR();
                rSATR.SeriLot = row[2]._ToBooleanR();
                rSATR.Kategori = row[3].ToString();
                rSATR.Kodu = row[4]._ToString();
                rSATR.Aciklamasi = row[5].ToString();
                rSATR.Birim = row[6].ToString();
                rSATR.KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}", row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu))._ToFloatR() : 0;
                rSATR.Carpan1 = row[8]._ToDoubleR();
                rSATR.Carpan2 = row[9]._ToDoubleR();
                rSATR.SeriLotlar = new List<OrtakClasslar.clsSeriLot>();
            }
            return rSATR;
        }

        /// <summary>
        /// Counts barcodes that start with the given text and returns true when the count is above
        /// 0; a prefix that fits several barcodes still gives true.
        /// </summary>
        internal bool BarkodVarMi(string barkod)
        {
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT COUNT(ID) FROM LANRERO_{0}_BARKOD WHERE BARKOD LIKE (@BARKOD + '%')", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" }) > 0;
        }

        /// <summary>
        /// Returns the ID of the item whose KODU equals the argument exactly; what comes back when
        /// no row matches depends on ExecuteScalar_Int.
        /// </summary>
        internal int UrunID(string Kodu)
        {
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{0}_MALZEME WHERE KODU = @KODU", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_() { Parametre = Kodu ?? string.Empty, ParametreAdi = "@KODU" });
        }

        /// <summary>
        /// Returns at most one SERILOT row in the user's depot whose BARKOD_NO starts with the
        /// given text. With no ORDER BY, which matching row is chosen is up to the database.
        /// </summary>
        internal DataTable LotBilgileri(string Barkod,int a)
        {
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT TOP 1 ID,SATIR_ID,ITEM_ID,BIRIM_ID,MIKTAR,SKT,LOT_NO FROM LANRERO_{0}_SERILOT WHERE AMBAR_ID={1} AND  BARKOD_NO like @BARKOD + '%' ", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, new KomutArgumanlari_() { Parametre = Barkod ?? string.Empty, ParametreAdi = "@BARKOD" });
            return dt;
        }

        /// <summary>
        /// Reads from ADRESLER, which, unlike the other tables here, has no firm prefix. Returns
        /// every address in the user's depot whose BARKOD starts with the given text, so an empty
        /// table means no match.
        /// </summary>
        internal DataTable AdresVarMi_(string barkod, string AA)
        {
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT BOLUM_ID, KODU, AÇIKLAMASI FROM ADRESLER WHERE AMBAR_ID = {0} AND BARKOD LIKE @BARKOD + '%'", clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" });
            
            return dt;
        }
    }
}
