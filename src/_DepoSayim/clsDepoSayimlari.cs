/*
 * Reads and saves a user's warehouse stock counts (DEPOSAYIMB headers, DEPOSAYIMS lines and
 * SERILOT_SAYIMI lot lines) through MyConnect, with table names built from the current user's firm
 * code. A single instance is reached through Ornekle. Sayimlar lists the counts a user may work
 * on. SatirGetir and LottanSatirGetir build new count lines from a barcode or a lot number. The
 * two SayimGetir methods reload what the user has already saved. The two SayimKaydet methods
 * replace the user's saved lines for a header. They do this by flagging the old lines first,
 * inserting the new ones, and then deleting whichever set is no longer wanted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EVSAZO._DepoSayim
{
    /// <summary>
    /// Holds no instance state; every query reads the current user, firm and warehouse from
    /// clsTools.User at call time.
    /// </summary>
    public sealed class clsDepoSayimlari
    {
        private static clsDepoSayimlari __ornek;

        /// <summary>
        /// Lazily creates the single instance under __kilit, so concurrent first calls share one
        /// object.
        /// </summary>
        public static clsDepoSayimlari Ornekle
        {
            get
            {
                lock(__kilit)
                {
                   if(__ornek == null)
                     {
                        __ornek = new clsDepoSayimlari();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// Returns the open (DURUM = 1) counts for the user's warehouse that list the current user
        /// in SAYIM_PERSONELLERI. It excludes counts flagged SAATI_GELMEDEN_SAYILAMASIN whose TARIH
        /// is still in the future.
        /// </summary>
        internal DataTable Sayimlar()
        {
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FB.ID, FB.ACIKLAMA AS [KODU], FB.TARIH AS TARİH, CONVERT(NVARCHAR(20), FB.SAAT) AS SAAT, KC.UNVAN AS SORUMLU, SAATI_GELMEDEN_SAYILAMASIN FROM LANRERO_{1}_DEPOSAYIMB AS FB LEFT OUTER JOIN LANRERO_KULLANICILAR AS KC ON FB.KULLANICI_ID=KC.ID LEFT OUTER JOIN LANRERO_{1}_SAYIM_PERSONELLERI AS SP ON FB.ID = SP.SAYIM_ID WHERE FB.DURUM = 1 AND FB.ID NOT IN (SELECT ID FROM LANRERO_{1}_DEPOSAYIMB WHERE DURUM = 1 AND SAATI_GELMEDEN_SAYILAMASIN = 1 AND TARIH > GETDATE()) AND FB.DEPO_ID = {0} AND SP.KULLANICI_ID = {2}", clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID), CommandType.Text);
           // Column 3 is SAAT, which arrives as text. It is unlocked so the loop below can
           // overwrite each cell with clsTools.SayiyiSaate applied to its integer value.
           dt.Columns[3].ReadOnly = false;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i][3] = clsTools.SayiyiSaate(dt.Rows[i][3]._ToIntegerR());
            }
            return dt;
        }

        /// <summary>
        /// Returns the header's DURUM converted to a boolean; Sayimlar treats DURUM = 1 as the
        /// counts to show.
        /// </summary>
        internal bool SayimKapalimi(int ID)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT DURUM FROM LANRERO_{1}_DEPOSAYIMB WHERE ID = {0}", ID, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text)._ToBooleanR();
        }

        /// <summary>
        /// Looks up a barcode and returns a fresh line with Miktar 0 and an empty lot list. It
        /// returns null when no barcode row matches. If several rows match, each overwrites satir,
        /// so the last one is returned.
        /// </summary>
        internal clsSatirlar SatirGetir(string Barkod)
        {
            clsSatirlar satir = null;
            foreach (DataRow rdz in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MB.ID, KT.ACIKLAMA, MZ.KODU, MZ.ACIKLAMASI, MB2.KODU, MB.KODU, MB.CARPAN1, MB.CARPAN2, MZ.ID, MZ.SERI_LOT FROM LANRERO_{0}_BARKOD AS BR LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON BR.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON BR.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID WHERE BR.BARKOD = @BARKOD", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { Parametre = Barkod, ParametreAdi = "@BARKOD" }).Rows)
            {
                // Column 4 is the material's base-unit code (MB2) and column 5 is the barcode's
                // own unit code (MB), hence AnaBirim before Birim.
                satir = new clsSatirlar() { BirimID = rdz[0]._ToIntegerR(), Kategori = rdz[1]._ToString(), Kodu = rdz[2]._ToString(), Aciklamasi = rdz[3]._ToString(), AnaBirim = rdz[4]._ToString(), Birim = rdz[5]._ToString(), Carpan1 = rdz[6]._ToDoubleR(), Carpan2 = rdz[7]._ToDoubleR(), ID = rdz[8]._ToIntegerR(), SeriLot = rdz[9]._ToBooleanR(), SeriLotSatirlari = new List<LotSayim>(), Miktar = 0 };
            }
            return satir;
        }

        /// <summary>
        /// Builds a line from LotListesi for this lot in the user's warehouse, ignoring TUR 12
        /// rows. Miktar is the summed ANA MİKTAR of one group. It returns null when nothing
        /// matches, and the last group when the lot spans several unit groups.
        /// </summary>
        internal clsSatirlar LottanSatirGetir(string LotNo)
        {
            clsSatirlar satir = null;
            foreach (DataRow rdz in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT SR.[SATIR BİRİM ID], SR.KATEGORİ, SR.KODU, SR.ACIKLAMASI, SR.[ANA BİRİM], SR.BIRIM, MB.CARPAN1, MB.CARPAN2, SR.ITEM_ID, SUM(SR.[ANA MİKTAR]) MKT FROM LotListesi{0} AS SR LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON SR.[SATIR BİRİM ID] = MB.ID WHERE SR.LOT_NO = @LOT_NO AND SR.AMBAR_ID = {1} AND SR.TUR <> 12 GROUP BY SR.[SATIR BİRİM ID], SR.KATEGORİ, SR.KODU, SR.ACIKLAMASI, SR.BIRIM, SR.[ANA BİRİM], MB.CARPAN1, MB.CARPAN2, SR.ITEM_ID", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, new KomutArgumanlari_() { Parametre = LotNo, ParametreAdi = "@LOT_NO" }).Rows)
            {
                satir = new clsSatirlar() { BirimID = rdz[0]._ToIntegerR(), Kategori = rdz[1]._ToString(), Kodu = rdz[2]._ToString(), Aciklamasi = rdz[3]._ToString(), AnaBirim = rdz[4]._ToString(), Birim = rdz[5]._ToString(), Carpan1 = rdz[6]._ToDoubleR(), Carpan2 = rdz[7]._ToDoubleR(), ID = rdz[8]._ToIntegerR(), Miktar = rdz[9]._ToDoubleR(), SeriLot = true, SeriLotSatirlari = new List<LotSayim>() };
                // The single lot entry gets a new Guid, the same summed quantity and SKT set to
                // the current time, and its Birim is the ANA BİRİM column rather than the line's
                // BIRIM.
                satir.SeriLotSatirlari.Add(new LotSayim() { Birim = rdz[4]._ToString(), BirimID = rdz[0]._ToIntegerR(), Carpan1 = rdz[6]._ToDoubleR(), Carpan2 = rdz[7]._ToDoubleR(), Gui = Guid.NewGuid().ToString(), LotNo = LotNo, Miktar = rdz[9]._ToDoubleR(), SKT = DateTime.Now });
            }
            return satir;
        }

        /// <summary>
        /// Sets SIL to TIP on every line this user saved under the header; SayimSil later deletes
        /// by that same SIL value, so the two together decide which set of lines survives a save.
        /// </summary>
        private void KayitOncesi(int ID, int TIP)
        {
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_DEPOSAYIMS SET SIL = {3} WHERE KULLANICI_ID = {2} AND BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID, clsTools.User.ID, TIP), CommandType.Text);
        }

        /// <summary>
        /// Replaces the user's addressed lines for header ID. Old lines are flagged SIL = 1, then
        /// each product of each address is inserted with its lot rows. On success the flagged old
        /// lines are deleted. On any exception the message is logged, lines with SIL = 0 are
        /// deleted and the old lines are reset to SIL = 0, and the method returns false.
        /// </summary>
        internal bool SayimKaydetAdresli(List<clsAdresSatiri> _liste, int ID, string gui)
        {
            KayitOncesi(ID, 1);
            try
            {
                foreach (var item in _liste)
                {
                    foreach (var item2 in item.UrunListesi)
                    {
                        // ADRES_ID carries the address only when the warehouse uses address
                        // tracking; otherwise NULL is stored.
                        object f = (clsTools.User.ambarBilgileri.AdresliTakip == true ? (object)item.AdresID : DBNull.Value);
                        // The batch ends with SELECT SCOPE_IDENTITY(), so INSERT_ID is the new
                        // line's ID that the lot rows below point to.
                        int INSERT_ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, ADRES_ID) VALUES (@BASLIK_ID, @BIRIM_ID, @SAYILAN_M, @KULLANICI_ID, @ADRES_ID); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_(){Parametre=ID,ParametreAdi="@BASLIK_ID"},new KomutArgumanlari_() { Parametre = item2.BirimID,ParametreAdi = "@BIRIM_ID" },new KomutArgumanlari_() { Parametre = item2.Miktar,ParametreAdi = "@SAYILAN_M"},new KomutArgumanlari_() { Parametre = clsTools.User.ID,ParametreAdi = "@KULLANICI_ID"},new KomutArgumanlari_() { Parametre = f,ParametreAdi = "@ADRES_ID"});
                        if (INSERT_ID == 0)
                        {
                            throw new Exception("Satır Kaydedilemedi");
                        }
                        // A line's lot rows go in one transaction per line; the line inserts
                        // themselves are outside it, and the SIL flags are what undo them on
                        // failure.
                        if (item2.SeriLot == true)
                        {
                            List<TransacsionArgumanlari_> liste = new List<TransacsionArgumanlari_>();
                            foreach (var item3 in item2.SeriLotSatirlari)
                            {
                                List<KomutArgumanlari_> komutlistesi = new List<KomutArgumanlari_>();
                                komutlistesi.Add(new KomutArgumanlari_() { Parametre = INSERT_ID, ParametreAdi = "@SAYIM_SATIR_ID" });
                                komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.LotNo, ParametreAdi = "@LOT_NO" });
                                komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.SKT, ParametreAdi = "@SKT" });
                                komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.Miktar, ParametreAdi = "@MIKTAR" });
                                liste.Add(new TransacsionArgumanlari_() { KomtTipi = CommandType.Text, Komut = string.Format("INSERT INTO LANRERO_{0}_SERILOT_SAYIMI (SAYIM_SATIR_ID, MIKTAR, LOT_NO, SKT) VALUES (@SAYIM_SATIR_ID, @MIKTAR, @LOT_NO, @SKT)", clsTools.User.firmaBilgileri.FirmaKodu), KomutArgumanDizisi = komutlistesi.ToArray() });
                            }
                            if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, liste.ToArray()) == false)
                            {
                                throw new Exception("Lot Sayımları Kaydedilemedi");
                            }
                        }
                    }
                }
                // Inserted lines do not set SIL, so deleting SIL = 1 here removes only the lines
                // flagged before this save.
                SayimSil(ID, 1);
                return true;
            }
            catch (Exception ex)
            {
                clsDepoSayimlari.Ornekle.SayimLogu(ID, gui, "Kayıt Hatası: " + ex.Message);
                // Deletes the user's lines with SIL = 0 for this header. Then KayitOncesi(ID, 0)
                // unflags the old lines so they are current again.
                SayimSil(ID, 0);
                KayitOncesi(ID, 0);
                return false;
            }
        }

        /// <summary>
        /// Same flag, insert and clean-up sequence as SayimKaydetAdresli for a flat line list,
        /// always storing ADRES_ID as NULL.
        /// </summary>
        internal bool SayimKaydetAdressiz(List<clsSatirlar> _liste, int ID, string gui)
        {
            KayitOncesi(ID, 1);
            try
            {
                foreach (var item2 in _liste)
                {
                    int INSERT_ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_DEPOSAYIMS (BASLIK_ID, BIRIM_ID, SAYILAN_M, KULLANICI_ID, ADRES_ID) VALUES (@BASLIK_ID, @BIRIM_ID, @SAYILAN_M, @KULLANICI_ID, @ADRES_ID); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_() { Parametre = ID, ParametreAdi = "@BASLIK_ID" }, new KomutArgumanlari_() { Parametre = item2.BirimID, ParametreAdi = "@BIRIM_ID" }, new KomutArgumanlari_() { Parametre = item2.Miktar, ParametreAdi = "@SAYILAN_M" }, new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@KULLANICI_ID" }, new KomutArgumanlari_() { Parametre = DBNull.Value, ParametreAdi = "@ADRES_ID" });
                    if (INSERT_ID == 0)
                    {
                        throw new Exception("Satır Kaydedilemedi");
                    }
                    if (item2.SeriLot == true)
                    {
                        List<TransacsionArgumanlari_> liste = new List<TransacsionArgumanlari_>();
                        foreach (var item3 in item2.SeriLotSatirlari)
                        {
                            List<KomutArgumanlari_> komutlistesi = new List<KomutArgumanlari_>();
                            komutlistesi.Add(new KomutArgumanlari_() { Parametre = INSERT_ID, ParametreAdi = "@SAYIM_SATIR_ID" });
                            komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.LotNo, ParametreAdi = "@LOT_NO" });
                            komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.SKT, ParametreAdi = "@SKT" });
                            komutlistesi.Add(new KomutArgumanlari_() { Parametre = item3.Miktar, ParametreAdi = "@MIKTAR" });
                            liste.Add(new TransacsionArgumanlari_() { KomtTipi = CommandType.Text, Komut = string.Format("INSERT INTO LANRERO_{0}_SERILOT_SAYIMI (SAYIM_SATIR_ID, MIKTAR, LOT_NO, SKT) VALUES (@SAYIM_SATIR_ID, @MIKTAR, @LOT_NO, @SKT)", clsTools.User.firmaBilgileri.FirmaKodu), KomutArgumanDizisi = komutlistesi.ToArray() });
                        }
                        if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, liste.ToArray()) == false)
                        {
                            throw new Exception("Lot Sayımları Kaydedilemedi");
                        }
                    }
                }
                SayimSil(ID, 1);
                return true;
            }
            catch (Exception ex)
            {
                clsDepoSayimlari.Ornekle.SayimLogu(ID, gui, "Kayıt Hatası: " + ex.Message);
                SayimSil(ID, 0);
                KayitOncesi(ID, 0);
                return false;
            }
        }

        /// <summary>
        /// Loads this user's saved lines for the header, then attaches each SERILOT_SAYIMI row to
        /// the line whose ID equals its SAYIM_SATIR_ID.
        /// </summary>
        internal List<clsSatirlar> SayimGetirAdressiz(int ID)
        {
            List<clsSatirlar> liste = new List<clsSatirlar>();
            // The list starts with "0" so the IN clause below is never empty. With no lines, for
            // example, it reads IN (0) rather than the invalid IN ().
            List<string> nesneidleri = new List<string>() { "0" };
            foreach (DataRow rdz in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.BIRIM_ID, KT.ACIKLAMA, MZ.KODU, MZ.ACIKLAMASI, FS.SAYILAN_M, MB.KODU, MB2.KODU, MB.CARPAN1, MB.CARPAN2, FS.ID, MZ.SERI_LOT, FS.GUI FROM LANRERO_{0}_DEPOSAYIMS AS FS LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON MB.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID  LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID WHERE FS.BASLIK_ID = {1} AND FS.KULLANICI_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, ID, clsTools.User.ID), CommandType.Text).Rows)
            {
                nesneidleri.Add(rdz[9].ToString());
                liste.Add(new clsSatirlar() { BirimID = rdz[0]._ToIntegerR(), Kategori = rdz[1]._ToString(), Kodu = rdz[2]._ToString(), Aciklamasi = rdz[3]._ToString(), Miktar = rdz[4]._ToDoubleR(), Birim = rdz[5]._ToString(), AnaBirim = rdz[6]._ToString(), Carpan1 = rdz[7]._ToDoubleR(), Carpan2 = rdz[8]._ToDoubleR(), ID = rdz[9]._ToIntegerR(), SeriLot = rdz[10]._ToBooleanR(),Gui=rdz[11]._ToString(), SeriLotSatirlari = new List<LotSayim>() });
            }
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT SAYIM_SATIR_ID, LOT_NO, MIKTAR, SKT, GUI FROM LANRERO_{0}_SERILOT_SAYIMI WHERE SAYIM_SATIR_ID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", nesneidleri.ToArray())), CommandType.Text).Rows)
            {
                foreach (var item2 in liste.Where(x => x.ID == item[0]._ToIntegerR()).ToList())
                {
                    // Lot entries copy unit name, unit ID and both multipliers from their parent
                    // line, since SERILOT_SAYIMI stores only lot number, quantity, SKT and GUI.
                    item2.SeriLotSatirlari.Add(new LotSayim() { LotNo = item[1]._ToString(), Miktar = item[2]._ToDoubleR(), SKT = item[3]._ToDateTimeR(),Gui=item[4]._ToString(), Birim = item2.Birim, BirimID = item2.BirimID, Carpan1 = item2.Carpan1, Carpan2 = item2.Carpan2 });
                }
            }

            return liste;
        }

        /// <summary>
        /// Joins a BOLUMLER row up through KATLAR, KAPILAR, CADDELER and ALANLAR and joins their
        /// ACIKLAMASI values with " - ". Only areas of the user's warehouse count. With no matching
        /// row, or any NULL part under SQL Server's default NULL concatenation, the scalar carries
        /// no text and the result is whatever _ToString returns for it.
        /// </summary>
        private string RafBilgisi(int RafID)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT AL.ACIKLAMASI + ' - ' + CD.ACIKLAMASI + ' - ' + KP.ACIKLAMASI + ' - ' + KT.ACIKLAMASI + ' - ' + BL.ACIKLAMASI AS ADRES FROM LANRERO_BOLUMLER AS BL LEFT OUTER JOIN LANRERO_KATLAR AS KT ON BL.KAT_ID = KT.ID LEFT OUTER JOIN LANRERO_KAPILAR AS KP ON KT.KAPI_ID = KP.ID LEFT OUTER JOIN LANRERO_CADDELER AS CD ON KP.CADDE_ID = CD.ID LEFT OUTER JOIN LANRERO_ALANLAR AS AL ON CD.ALAN_ID = AL.ID WHERE BL.ID = {0} AND AL.AMBAR_ID = {1}", RafID, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text)._ToString();
        }

        /// <summary>
        /// Loads the same lines as SayimGetirAdressiz but groups them into one clsAdresSatiri per
        /// ADRES_ID, in order of first appearance, then attaches lot rows.
        /// </summary>
        internal List<clsAdresSatiri> SayimGetirAdresli(int ID)
        {
            List<clsAdresSatiri> liste = new List<clsAdresSatiri>();
            List<string> nesneidleri = new List<string>() { "0" };
            foreach (DataRow rdz in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.BIRIM_ID, KT.ACIKLAMA, MZ.KODU, MZ.ACIKLAMASI, FS.SAYILAN_M, MB.KODU, MB2.KODU, MB.CARPAN1, MB.CARPAN2, FS.ID, MZ.SERI_LOT, FS.ADRES_ID, FS.GUI FROM LANRERO_{0}_DEPOSAYIMS AS FS LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON MB.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID  LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 ON MZ.ANABIRIM_ID = MB2.ID WHERE FS.BASLIK_ID = {1} AND FS.KULLANICI_ID = {2}", clsTools.User.firmaBilgileri.FirmaKodu, ID, clsTools.User.ID), CommandType.Text).Rows)
            {
                nesneidleri.Add(rdz[9].ToString());
                // A group is created only when none exists for the address, so each AdresID maps
                // to exactly one group. Each new group gets a fresh Guid and costs one RafBilgisi
                // query.
                if (liste.Where(x => x.AdresID == rdz[11]._ToIntegerR()).ToList().Count == 0)
                {
                    liste.Add(new clsAdresSatiri() { Gui = Guid.NewGuid().ToString(), AdresID = rdz[11]._ToIntegerR(), UrunListesi = new List<clsSatirlar>(), UzunAdres = RafBilgisi(rdz[11]._ToIntegerR()) });
                }
                foreach (var item2 in liste.Where(x => x.AdresID == rdz[11]._ToIntegerR()).ToList())
                {
                    item2.UrunListesi.Add(new clsSatirlar() { BirimID = rdz[0]._ToIntegerR(), Kategori = rdz[1]._ToString(), Kodu = rdz[2]._ToString(), Aciklamasi = rdz[3]._ToString(), Miktar = rdz[4]._ToDoubleR(), Birim = rdz[5]._ToString(), AnaBirim = rdz[6]._ToString(), Carpan1 = rdz[7]._ToDoubleR(), Carpan2 = rdz[8]._ToDoubleR(), ID = rdz[9]._ToIntegerR(), SeriLot = rdz[10]._ToBooleanR(), Gui=rdz[12]._ToString(), SeriLotSatirlari = new List<LotSayim>() });
                }
            }
            foreach (DataRow item in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT SAYIM_SATIR_ID, LOT_NO, MIKTAR, SKT, GUI FROM LANRERO_{0}_SERILOT_SAYIMI WHERE SAYIM_SATIR_ID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", nesneidleri.ToArray())), CommandType.Text).Rows)
            {
                // Lot rows carry no address, so each one is matched by line ID across every
                // group's products.
                foreach (var item2 in liste)
                {
                    foreach (var item3 in item2.UrunListesi.Where(x => x.ID == item[0]._ToIntegerR()).ToList())
                    {
                        item3.SeriLotSatirlari.Add(new LotSayim() { LotNo = item[1]._ToString(), Miktar = item[2]._ToDoubleR(), SKT = item[3]._ToDateTimeR(), Gui=item[4]._ToString(), BirimID = item3.BirimID, Birim = item3.Birim, Carpan1 = item3.Carpan1, Carpan2 = item3.Carpan2 });
                    }
                }
            }

            return liste;
        }

        /// <summary>
        /// Deletes the user's lines for the header whose SIL equals TIP. Their lot rows go first
        /// because the first statement finds them only through the join to those lines. DELETE SS
        /// removes only lot rows; lines without lots join to NULL and are untouched until the
        /// second statement.
        /// </summary>
        private void SayimSil(int ID, int TIP)
        {
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE SS FROM LANRERO_{0}_DEPOSAYIMS AS FS LEFT OUTER JOIN LANRERO_{0}_SERILOT_SAYIMI AS SS ON FS.ID = SS.SAYIM_SATIR_ID WHERE FS.KULLANICI_ID = {2} AND FS.BASLIK_ID = {1} AND FS.SIL = {3}", clsTools.User.firmaBilgileri.FirmaKodu, ID, clsTools.User.ID, TIP), CommandType.Text);
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{0}_DEPOSAYIMS WHERE KULLANICI_ID = {2} AND BASLIK_ID = {1} AND SIL = {3}", clsTools.User.firmaBilgileri.FirmaKodu, ID, clsTools.User.ID, TIP), CommandType.Text);
        }

        /// <summary>
        /// Writes one SAYIM_TAKIBI row stamped with the server's GETDATE(); a null gui or mesaj is
        /// stored as an empty string.
        /// </summary>
        public void SayimLogu(int sayimID, string gui, string mesaj)
        {
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SAYIM_TAKIBI (SAYIM_ID, PERSONEL_ID, GUI_, ZAMAN, MESAJ) VALUES ({1}, {2}, @GUI, GETDATE(), @MESAJ)", clsTools.User.firmaBilgileri.FirmaKodu, sayimID, clsTools.User.ID), CommandType.Text, new KomutArgumanlari_() { Parametre = gui ?? string.Empty, ParametreAdi = "@GUI" }, new KomutArgumanlari_() { Parametre = mesaj ?? string.Empty, ParametreAdi = "@MESAJ" });
        }

        /// <summary>
        /// Static and initialized with the type, so it exists before the first Ornekle call takes
        /// the lock.
        /// </summary>
        private static object __kilit = new object();
    }
}
