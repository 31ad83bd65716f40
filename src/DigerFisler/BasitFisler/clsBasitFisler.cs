/*
 * Reads and writes simple stock documents made of a header table, a line table and a serial/lot
 * table, with every table name built from the current user's company code. The work runs through
 * one shared instance and a connection helper. FisEkle saves in stages: it inserts the header and
 * reads back its new ID, inserts the lines in one transaction, then writes the serial/lot rows one
 * at a time and marks the header as saved. If the line transaction fails, it deletes the header
 * and its lines instead. Four product lookups (by barcode, item ID, unit ID or code) fill the same
 * line object. Other members list documents and project codes, and check barcodes, lots and
 * addresses within the user's depot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EVSAZO.OrtakClasslar;
using System.Linq;

namespace EVSAZO.DigerFisler.BasitFisler
{
    /// <summary>
    /// Sealed, and used through the lazily created shared instance below; it keeps no per-call
    /// state of its own.
    /// </summary>
    public sealed class clsBasitFisler
    {


        /// <summary>
        /// Lock that serializes first-time creation, so concurrent first calls to Ornekle get the
        /// same instance.
        /// </summary>
        private static object __kilit = new object();
        private static clsBasitFisler __ornek;
        public static clsBasitFisler Ornekle
        {
            get
            {
                // The null check sits inside the lock, so two threads cannot both see null and
                // each build an instance.
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsBasitFisler();
                    }
                    return __ornek;
                }
            }
        }

        internal string YeniFisNo(int TUR)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu, CommandType.StoredProcedure,
                new KomutArgumanlari_[] 
                {
                    new KomutArgumanlari_(){Parametre = TUR , ParametreAdi="@FIS_TIPI"},
                    new KomutArgumanlari_(){Parametre = string.Empty, ParametreAdi="@FIS_NO"},
                }
                )._ToString();        
        }

        /// <summary>
        /// Returns headers of type turu in the user's depot dated between _dt1 and _dt2, both ends
        /// included, leaving out cancelled and deleted ones. The depot and type go into the SQL
        /// text; the dates are parameters. The columns come out in this order: ID, depot
        /// description, date, document number, reference number.
        /// </summary>
        internal DataTable FisListesi( DateTime _dt1, DateTime _dt2,int turu) 
        {
            DataTable Tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FB.ID, AM.ACIKLAMASI AS [AMBAR], FB.TARIH AS TARİH," +
                    " FB.FIS_NO AS [FİŞ NO], FB.BELGE_NO AS [BELGE NO] FROM LANRERO_{2}_FBASLIK AS FB LEFT OUTER JOIN LANRERO_AMBARLAR AS AM" +
                    " ON FB.AMBAR_ID1 = AM.ID WHERE FB.AMBAR_ID1 = {0} AND FB.TUR = {1} AND" +
                    " FB.TARIH BETWEEN @DT1 AND @DT2 AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL",
                    clsTools.User.ambarBilgileri.DEPO_ID, turu, clsTools.User.firmaBilgileri.FirmaKodu ), CommandType.Text,
                    new KomutArgumanlari_[]
                    { 
                        new KomutArgumanlari_(){Parametre=_dt1, ParametreAdi="@DT1"},
                        new KomutArgumanlari_(){Parametre=_dt2, ParametreAdi="@DT2"},
                    }
                );
            // Index 1 is the depot description because of the SELECT order, so reordering the
            // selected columns changes which column becomes editable.
            Tablo.Columns[1].ReadOnly = false;
            return Tablo;
        }
        /// <summary>
        /// Category rows with TUR = 2, sorted by code. FisEkle writes a project ID into the same
        /// KATEGORI_ID column of the header.
        /// </summary>
        internal DataTable ProjeKodlari()
        {
            return MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ID, KODU, ACIKLAMA FROM LANRERO_{0}_KATEGORI WHERE TUR = 2 ORDER BY KODU",clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,new KomutArgumanlari_[] { });
        }

        /// <summary>
        /// Returns true only when the header insert returns a non-zero ID and the line transaction
        /// succeeds. gelen.Satirlar must not be null, and gelen.ID is overwritten with the new
        /// header ID.
        /// </summary>
        internal bool FisEkle(clsFisB gelen)
        {
            object _PROJE_ID;
            // A project ID of zero or below is stored as NULL, so the header then references no
            // category.
            if (gelen.PROJE_ID > 0)
            {
                _PROJE_ID = gelen.PROJE_ID;
            }
            else
            {
                _PROJE_ID = DBNull.Value;
            }

            // The header goes in with all totals at 0, an empty customer order number and TERMINAL
            // fixed to 1. TARIH also fills the delivery and reservation dates. SCOPE_IDENTITY in
            // the same batch returns the new row's ID, which the line and lot steps then use.
            gelen.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1," +
                " TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI," +
                " GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, KATEGORI_ID,TERMINAL) VALUES (@FIS_NO, @BELGE_NO, @ACIKLAMASI, @TARIH, @SAAT, @AMBAR_ID1," +
                " @TUR, '', @TESLIM_TARIHI, @EKLEYEN_ID, @EKLEYEN_TARIHI, @EKLEYEN_SAATI, 0, 0, 0, 0, 0, @REZERV_TARIHI, @KATEGORI_ID,@TERMINAL); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu),
                CommandType.Text, 60, new KomutArgumanlari_[]{
                new KomutArgumanlari_(){Parametre= gelen.FIS_NO, ParametreAdi="@FIS_NO"},
                new KomutArgumanlari_(){Parametre= gelen.BELGE_NO, ParametreAdi="@BELGE_NO"},
                new KomutArgumanlari_(){Parametre= gelen.ACIKLAMASI, ParametreAdi="@ACIKLAMASI"},
                new KomutArgumanlari_(){Parametre= gelen.TARIH, ParametreAdi="@TARIH"},
                new KomutArgumanlari_(){Parametre= gelen.SAAT, ParametreAdi="@SAAT"},
                new KomutArgumanlari_(){Parametre= gelen.AMBAR_ID1, ParametreAdi="@AMBAR_ID1"},
                new KomutArgumanlari_(){Parametre= gelen.TUR, ParametreAdi="@TUR"},
                new KomutArgumanlari_(){Parametre= gelen.TARIH, ParametreAdi="@TESLIM_TARIHI"},
                new KomutArgumanlari_(){Parametre= gelen.EKLEYEN_ID, ParametreAdi="@EKLEYEN_ID"},
                new KomutArgumanlari_(){Parametre= gelen.EKLEYEN_TARIHI, ParametreAdi="@EKLEYEN_TARIHI"},
                new KomutArgumanlari_(){Parametre= gelen.EKLEYEN_SAATI, ParametreAdi="@EKLEYEN_SAATI"},
                new KomutArgumanlari_(){Parametre= gelen.TARIH, ParametreAdi="@REZERV_TARIHI"},
                new KomutArgumanlari_(){Parametre= _PROJE_ID, ParametreAdi="@KATEGORI_ID"},
                new KomutArgumanlari_(){Parametre= 1, ParametreAdi="@TERMINAL"}
                });


            // An ID of 0 means no identity came back, so no lines or lots are written.
            if (gelen.ID == 0) { return false; }

            // One command per qualifying line, run together in a single transaction call.
            List<TransacsionArgumanlari_> BasitBaslik = new List<TransacsionArgumanlari_>();
            // Lines with ItemID 0 or a quantity of 0 or less are skipped. For example, a scanned
            // line left at quantity 0 produces no row.
            foreach (clsSiparisSatir item in gelen.Satirlar.Where(x => ((x.ItemID != 0) && (x.Miktar > 0))).ToList())
            {
                List<KomutArgumanlari_> satirlar = new List<KomutArgumanlari_>();
                satirlar.Add(new KomutArgumanlari_() { Parametre = gelen.ID, ParametreAdi = "@BASLIK_ID" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = gelen.TUR, ParametreAdi = "@TURU" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = item.ItemID, ParametreAdi = "@ITEM_ID" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = item.BirimID, ParametreAdi = "@BIRIM_ID" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = item.Miktar, ParametreAdi = "@MIKTAR" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@TESLIM_TARIHI" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = gelen.AMBAR_ID1, ParametreAdi = "@AMBAR_ID" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = item.SeriLot, ParametreAdi = "@SERI_LOT" });
                satirlar.Add(new KomutArgumanlari_() { Parametre = item.SATIR_NO, ParametreAdi = "@SATIR_NO" });
                // An address ID of 0 is stored as NULL rather than as a reference to address 0.
                if (item.AdresID == 0)
                {
                    satirlar.Add(new KomutArgumanlari_() { Parametre = DBNull.Value, ParametreAdi = "@ADRES_ID" });
                }
                else
                {
                    satirlar.Add(new KomutArgumanlari_() { Parametre = item.AdresID, ParametreAdi = "@ADRES_ID" });
                }
                satirlar.Add(new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@REZERV_TARIHI" });

                // Price, discount, tax and loaded-quantity columns start at 0. Depot and dates
                // come from the header, and SATIR_NO is what the lot step later uses to find this
                // row again.
                BasitBaslik.Add(new TransacsionArgumanlari_() { KomtTipi = CommandType.Text, Komut = string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, TURU, ITEM_ID, BIRIM_ID," +
                    " MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU," +
                    " TESLIM_TARIHI, AMBAR_ID, SERI_LOT, SATIR_NO, ADRES_ID, REZERV_TARIHI) VALUES (@BASLIK_ID, @TURU, @ITEM_ID, @BIRIM_ID," +
                    " @MIKTAR, 0, 0, 0, 0, 0, 0, 0, '', @TESLIM_TARIHI, @AMBAR_ID, @SERI_LOT, @SATIR_NO, @ADRES_ID, @REZERV_TARIHI)",clsTools.User.firmaBilgileri.FirmaKodu), KomutArgumanDizisi = satirlar.ToArray() });
            }

            // The delete branch below runs only when this call returns false.
            if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, BasitBaslik.ToArray()))
            {
                BasitBaslik = null;
                BasitBaslik = new List<TransacsionArgumanlari_>();

                // Walks gelen.Satirlar again, this time filtering only on whether a line has
                // serial/lot entries. Each lot is tied to its line through SATIR_NO, so SATIR_NO
                // must be unique within one document.
                List<clsSiparisSatir> src = gelen.Satirlar.Where(x => x.SeriLotlar.Count > 0).ToList();
                foreach (clsSiparisSatir Item in src)
                {
                    if (Item.SeriLotlar == null) { Item.SeriLotlar = new List<clsSeriLot>(); }
                    foreach (clsSeriLot lot in Item.SeriLotlar)
                    {
                        // Reads the saved line's ID by header ID and SATIR_NO; this runs once for
                        // each lot, not once for each line.
                        int SatirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{2}_FSATIR WHERE BASLIK_ID = {0} AND SATIR_NO = {1}", gelen.ID, Item.SATIR_NO, clsTools.User.firmaBilgileri.FirmaKodu));
                        bool _G_C;
                        // The listed type codes set the flag to false and every other code sets it
                        // to true. It chooses the lot quantity written below and is also stored in
                        // G_C. For example, TUR 2 writes lot.Miktar, while TUR 4 writes
                        // lot.YuklenecekMiktar.
                        if (gelen.TUR == 1 || gelen.TUR == 2 || gelen.TUR == 3 || gelen.TUR == 9 || gelen.TUR == 19 || gelen.TUR == 20 || gelen.TUR == 23 || gelen.TUR == 24 || gelen.TUR == 26 || gelen.TUR == 29 || gelen.TUR == 30)
                        {
                            _G_C = false;

                        }
                        else
                        {
                            _G_C = true;
                        }

                        object _SKT;
                        // The expiry date is stored only when the user setting asks for date
                        // checks on lots; otherwise it is NULL.
                        if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                        {
                            _SKT = lot.SKT;
                        }
                        else 
                        {
                            _SKT = DBNull.Value;
                        }      


                        // Each lot is inserted as its own command, outside the line transaction.
                        // TUR 5152 is written as 51 and any other type is written unchanged. Depot
                        // and personnel come from the current user, not from the header's
                        // AMBAR_ID1, and FIS_KILIT starts at 0.
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, @G_C)",clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_[]{
                            new KomutArgumanlari_(){Parametre= (gelen.TUR == 5152? 51:gelen.TUR), ParametreAdi="@TURU"},
                            new KomutArgumanlari_(){Parametre= SatirID, ParametreAdi="@SATIR_ID"},
                            new KomutArgumanlari_(){Parametre= Item.ItemID, ParametreAdi="@ITEM_ID"},
                            new KomutArgumanlari_(){Parametre= Item.BirimID, ParametreAdi="@BIRIM_ID"},
                            new KomutArgumanlari_(){Parametre= (_G_C?lot.YuklenecekMiktar:lot.Miktar), ParametreAdi="@MIKTAR"},
                            new KomutArgumanlari_(){Parametre= lot.LotNo, ParametreAdi="@LOT_NO"},
                            new KomutArgumanlari_(){Parametre= lot.Aciklama._ToString(), ParametreAdi="@ACIKLAMA"},
                            new KomutArgumanlari_(){Parametre= _SKT, ParametreAdi="@SKT"},
                            new KomutArgumanlari_(){Parametre= clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi="@AMBAR_ID"},
                            new KomutArgumanlari_(){Parametre= clsTools.User.ID, ParametreAdi="@PERSONEL_ID"},
                            new KomutArgumanlari_(){Parametre= _G_C, ParametreAdi="@G_C"}
                            });
                    }
                }

                // The saved flag is set only after the lot loop has finished.
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET KAYDEDILDI = 1 WHERE ID = {1}",clsTools.User.firmaBilgileri.FirmaKodu, gelen.ID));

                return true;
            }
            else
            {
                // Lines are deleted before their header, using the ID obtained from the header
                // insert.
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{1}_FSATIR WHERE BASLIK_ID = {0}", gelen.ID, clsTools.User.firmaBilgileri.FirmaKodu));
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{1}_FBASLIK WHERE ID = {0}", gelen.ID, clsTools.User.firmaBilgileri.FirmaKodu));
                return false;
            }
        }

        /// <summary>
        /// Matches barcodes by prefix through barcode, unit and item. Each returned row replaces
        /// the previous result, so the last row wins and null means no match. A null or empty
        /// barcode matches every barcode. Critical stock is read only when the item's flag is set,
        /// with one extra query for each row.
        /// </summary>
        internal clsSiparisSatir UrunGetir(string barkod)
        {
            clsSiparisSatir satirChib = null;
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, 
                string.Format("SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{0}_MALZEME AS MZ LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ID = MB.ITEM_ID LEFT OUTER JOIN LANRERO_{0}_BARKOD AS BR ON BR.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE BR.BARKOD LIKE (@BARKOD + '%')", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" } }).Rows)
            {
                satirChib = new clsSiparisSatir()
                {
                    ItemID = row[0]._ToIntegerR(),
                    BirimID = row[1]._ToIntegerR(),
                    SeriLot = row[2]._ToBooleanR(),
                    Kategori = row[3].ToString(),
                    Kodu = row[4]._ToString(),
                    Aciklamasi = row[5].ToString(),
                    Birim = row[6].ToString(),
                    KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}",
                        row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu))._ToDoubleR() : 0,
                    Carpan1 = row[8]._ToDoubleR(),
                    Carpan2 = row[9]._ToDoubleR(),
                    SeriLotlar = new List<clsSeriLot>()
                };
            }
            return satirChib;
        }

        /// <summary>
        /// Joins only the item's main unit, so BirimID and Birim describe that unit. The item ID is
        /// formatted into the SQL text, and the result is null when the item does not exist.
        /// </summary>
        internal clsSiparisSatir UrunGetir(int itemID)
        {
            clsSiparisSatir satirChib = null;
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{1}_MALZEME AS MZ LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE MZ.ID = {0}", itemID,clsTools.User.firmaBilgileri.FirmaKodu)).Rows)
            {
                satirChib = new clsSiparisSatir()
                {
                    ItemID = row[0]._ToIntegerR(),
                    BirimID = row[1]._ToIntegerR(),
                    SeriLot = row[2]._ToBooleanR(),
                    Kategori = row[3].ToString(),
                    Kodu = row[4]._ToString(),
                    Aciklamasi = row[5].ToString(),
                    Birim = row[6].ToString(),
                    KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}",
                        row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID,clsTools.User.firmaBilgileri.FirmaKodu))._ToFloatR() : 0,
                    Carpan1 = row[8]._ToDoubleR(),
                    Carpan2 = row[9]._ToDoubleR(),
                    SeriLotlar = new List<clsSeriLot>()
                };
            }
            return satirChib;
        }

        /// <summary>
        /// Joins all units of the item and keeps the one with the requested ID, so the returned
        /// BirimID equals birimID when a match exists.
        /// </summary>
        internal clsSiparisSatir UrunBirimGetir(int birimID)
        {
            clsSiparisSatir satirChib = null;
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{1}_MALZEME AS MZ LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON MZ.ID = MB.ITEM_ID LEFT OUTER JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE MB.ID = {0}", birimID, clsTools.User.firmaBilgileri.FirmaKodu)).Rows)
            {
                satirChib = new clsSiparisSatir()
                {
                    ItemID = row[0]._ToIntegerR(),
                    BirimID = row[1]._ToIntegerR(),
                    SeriLot = row[2]._ToBooleanR(),
                    Kategori = row[3].ToString(),
                    Kodu = row[4]._ToString(),
                    Aciklamasi = row[5].ToString(),
                    Birim = row[6].ToString(),
                    KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}",
                        row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID,clsTools.User.firmaBilgileri.FirmaKodu))._ToFloatR() : 0,
                    Carpan1 = row[8]._ToDoubleR(),
                    Carpan2 = row[9]._ToDoubleR(),
                    SeriLotlar = new List<clsSeriLot>()
                };
            }
            return satirChib;
        }

        /// <summary>
        /// Exact match on item code, joined to the main unit as in the item-ID lookup; a null code
        /// is searched as an empty string.
        /// </summary>
        internal clsSiparisSatir UrunGetirKodaGore(string itemKod)
        {
            clsSiparisSatir satirChib = null;
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MZ.ID, MB.ID, MZ.SERI_LOT, KT.KODU, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.KRITIK_STOK, MB.CARPAN1, MB.CARPAN2 FROM LANRERO_{0}_MALZEME AS MZ LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID WHERE MZ.KODU = @KODU", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = itemKod ?? string.Empty, ParametreAdi = "@KODU" } }).Rows)
            {
                satirChib = new clsSiparisSatir()
                {
                    ItemID = row[0]._ToIntegerR(),
                    BirimID = row[1]._ToIntegerR(),
                    SeriLot = row[2]._ToBooleanR(),
                    Kategori = row[3].ToString(),
                    Kodu = row[4]._ToString(),
                    Aciklamasi = row[5].ToString(),
                    Birim = row[6].ToString(),
                    KritikStok = row[7]._ToBooleanR() ? MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT MIKTAR FROM LANRERO_{2}_KRITIK_STOK WHERE ITEM_ID = {0} AND AMBAR_ID = {1}",
                        row[0]._ToIntegerR(), clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu))._ToFloatR() : 0,
                    Carpan1 = row[8]._ToDoubleR(),
                    Carpan2 = row[9]._ToDoubleR(),
                    SeriLotlar = new List<clsSeriLot>()
                };
            }
            return satirChib;
        }

        /// <summary>
        /// True when at least one barcode starts with the given text. An empty or null barcode
        /// counts every row, so it returns true whenever any barcode exists.
        /// </summary>
        internal bool BarkodVarMi(string barkod)
        {
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT COUNT(ID) FROM LANRERO_{0}_BARKOD WHERE BARKOD LIKE (@BARKOD + '%')", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" } }) > 0;
        }

        /// <summary>
        /// Item ID for an exact code match; a null code is searched as an empty string.
        /// </summary>
        internal int UrunID(string Kodu)
        {
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("SELECT ID FROM LANRERO_{0}_MALZEME WHERE KODU = @KODU", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,
                new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = Kodu ?? string.Empty, ParametreAdi = "@KODU" } });
        }


 /// <summary>
 /// Returns at most one serial/lot row in the user's depot whose BARKOD_NO starts with the barcode.
 /// With no ORDER BY, the query does not determine which of several matching rows is returned.
 /// </summary>
 internal DataTable LotBilgileri(string Barkod,int a)
        {

            DataTable Tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT TOP 1 ID,SATIR_ID,ITEM_ID,BIRIM_ID,MIKTAR,SKT,LOT_NO FROM LANRERO_{0}_SERILOT WHERE AMBAR_ID={1} AND  BARKOD_NO like @BARKOD + '%' ", clsTools.User.firmaBilgileri.FirmaKodu,clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = Barkod ?? string.Empty, ParametreAdi = "@BARKOD" } });

            return Tablo;
        }

        /// <summary>
        /// Address rows in the user's depot whose barcode starts with the given text; unlike the
        /// other tables, ADRESLER has no company-code prefix.
        /// </summary>
        internal DataTable AdresVarMi_(string barkod,string AA)
        {
            DataTable Tablo;
                Tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT BOLUM_ID, KODU, AÇIKLAMASI FROM ADRESLER WHERE AMBAR_ID = {0} AND BARKOD LIKE @BARKOD + '%'", clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                    new KomutArgumanlari_[] { new KomutArgumanlari_() { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" } });
            return Tablo;
        }
    }
}
