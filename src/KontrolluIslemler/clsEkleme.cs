/*
 * Builds fiş numbers, writes fiş records and reads SIPARIS records, all through one shared
 * instance reached via Ornekle. YeniFisNo returns a number from a company-level stored procedure
 * or, when templates exist, joins template segments that sablonGetir loads, raising counters as it
 * goes. FisEkle writes a header, then its qualifying lines with unit multipliers and serial/lot
 * entries, then non-zero extras, and sets the header's KAYDEDILDI flag last. SiparisGetir loads a
 * SIPARIS header, its extras and its lines into one clsSiparis. Most table names embed the current
 * user's FirmaKodu, so queries go to that company's tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EVSAZO.KontrolluIslemler
{
    /// <summary>
    /// Every query goes through MyConnect.Instance with the clsTools.YouConnect connection, and the
    /// current user's firm settings come from clsTools.User.
    /// </summary>
    public sealed class clsEkleme
    {
        /// <summary>
        /// Hands back the single shared instance, creating it on the first call; every later call
        /// returns the same object.
        /// </summary>
        public static clsEkleme Ornekle
        {
            get
            {
                // The lock makes the null check and the creation one step, so two threads calling
                // at once for the first time cannot each build an instance.
                lock (__kilit)
                    if (__ornek == null) { __ornek = new clsEkleme(); return __ornek; }
                    else return __ornek;
            }
        }

        #region MetotlarımZ
        /// <summary>
        /// Maps the requested type onto the type whose numbering it shares, then either asks the
        /// stored procedure for a number or builds one from that type's template segments.
        /// </summary>
        internal string YeniFisNo(int TUR)
        {
            string fisNo = string.Empty;
            // The switch only rewrites aliases: 14 becomes 04, and 15 or 16 become 08. Listed
            // values and any unlisted value keep their number because there is no default. For
            // example, TUR 15 becomes 08, so it looks up and advances the same template as type
            // 08.
            switch (TUR)
            {
                case 00:
                case 01:
                case 02:
                case 03:
                case 05:
                case 06:
                case 07:
                case 09:
                case 10:
                case 11:
                case 12:
                case 13:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 1819:
                case 5152:
                    break;
                case 04:
                case 14:
                    TUR = 04;
                    break;
                case 08:
                case 15:
                case 16:
                    TUR = 08;
                    break;
            }

            #region Numara şablonu tanımlı değilse firma seviyesindeki sp çalıştırılır, tanımlıysa fiş no şablondan üretilir.
            // The count of template rows for this firm and type picks the path; zero means no
            // template exists and the stored procedure decides the number.
            if (MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                "SELECT COUNT(ID) FROM LANRERO_NUMARA_SABLONU WHERE FIRMA_ID = {0} AND FIS_NO = {1}",
                clsTools.User.firmaBilgileri.FirmaID, TUR)) == 0)
            {
                // The procedure name is built from the firm code, so each company needs its own
                // sp_FIS_NO_ procedure. It gets the type as @FIS_TIPI and an empty @FIS_NO, and
                // its scalar result is returned as text.
                return clsExtension._ToString(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu, CommandType.StoredProcedure
                                        , new KomutArgumanlari_() { Parametre = TUR, ParametreAdi = "@FIS_TIPI" }
                                        , new KomutArgumanlari_() { Parametre = string.Empty, ParametreAdi = "@FIS_NO" }
                                         ));
            }
            else
            {
                fisNo = "";
                // Segments come back with SIRA set to their 0-based position in the database's
                // SIRA order, so the OrderBy keeps that order.
                List<clsSablon> sablonlar = sablonGetir(clsTools.User.firmaBilgileri.FirmaID, TUR);
                foreach (clsSablon s in sablonlar.OrderBy(x => x.SIRA).ToList())
                {
                    // Only counter segments touch the database. The UPDATE adds 1 to the stored
                    // VERI, treating NULL as 0, and OUTPUT DELETED.VERI returns the value from
                    // before the increment. If the row holds 41, it becomes 42 and s.VERI is set
                    // to "41".
                    if (s.ARTACAK)
                        s.VERI = clsExtension._ToString(MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("UPDATE LANRERO_NUMARA_SABLONU SET VERI = ISNULL(VERI, 0) + 1 OUTPUT DELETED.VERI WHERE ID = {0}", s.ID), CommandType.Text));
                    // Segments are concatenated in order; ORNEK is read after VERI has been
                    // refreshed, so a counter segment's text is taken after its update.
                    fisNo += s.ORNEK;
                }
                // With templates present, the result is only the joined segment texts; the stored
                // procedure is not called.
                return fisNo;
            }
            #endregion
        }
        /// <summary>
        /// Loads every template segment for one firm and fiş type. An empty list comes back when no
        /// rows match.
        /// </summary>
        internal List<clsSablon> sablonGetir(int firmaID, int fisNo)
        {
            List<clsSablon> tumListe = new List<clsSablon>();
            // SIRA is taken from this running counter, not from the SIRA column, so the values are
            // always 0, 1, 2 and so on, whatever gaps the stored order numbers have.
            int sira = 0;
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ID, UZUNLUK, M_S, BOSLUK, ARTACAK, BOSLUK_YONU, VERI FROM LANRERO_NUMARA_SABLONU WHERE FIRMA_ID = {0} AND FIS_NO = {1} ORDER BY SIRA", firmaID, fisNo)).Rows)
            {
                // BOSLUK is read through Convert.ToChar on a string, which throws unless the
                // column text has exactly one character.
                tumListe.Add(new clsSablon
                {
                    SIRA = sira++,
                    ID = clsExtension._ToIntegerR(row[0]),
                    UZUNLUK = clsExtension._ToIntegerR(row[1]),
                    M_S = clsExtension._ToIntegerR(row[2]),
                    BOSLUK = Convert.ToChar(clsExtension._ToString(row[3])),
                    ARTACAK = clsExtension._ToBooleanR(row[4]),
                    BOSLUK_YON = clsExtension._ToIntegerR(row[5]),
                    VERI = clsExtension._ToString(row[6])
                });
            }
            // The list is in the SQL ORDER BY SIRA order.
            return tumListe;
        }
        /// <summary>
        /// Saves a full fiş in four steps and returns false only when the header insert yields no
        /// identity. If any step throws, the KAYDEDILDI update at the end is not reached and the
        /// header keeps the flag unset. On success, gelen.ID and the ID of each saved line are
        /// filled in.
        /// </summary>
        internal bool FisEkle(clsFisB gelen)
        {
            #region FİŞ BAŞLIĞI KAYIT
            // Text fields and dates travel as parameters, while SAAT, AMBAR_ID1, TUR, EKLEYEN_ID,
            // EKLEYEN_SAATI and the totals are formatted straight into the SQL. Commas in the
            // totals are turned into dots so a comma-decimal culture still yields SQL numbers; for
            // example, 1234,5 becomes 1234.5. CARI_ID, KategoriID and SEVKIYAT_ID at 0 or below
            // are sent as NULL, REZERV_TARIHI repeats TARIH, and TERMINAL is fixed at 1.
            // SCOPE_IDENTITY returns the new header ID.
            gelen.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{14}_FBASLIK
                    (CARI_ID, SEVKIYAT_ID, FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM
                    , EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI
                    , KATEGORI_ID, FATURA_ID, EK01, EK02, EK03, EK04, EK05, EK06, EK07, EK08, EK09, EK10, EK11, EK12, EK13, EK14, EK15, EK16, EK17, EK18, EK19, EK20, ITH_IHR
                    , N_EXPORTREFNO, N_KOD1, N_PLA_KODU, N_PROJE_KODU,TERMINAL)
                VALUES (@CARI_ID, @SEVKIYAT_ID, @FIS_NO, @BELGE_NO, @ACIKLAMASI, @TARIH, {3}, {4}, {5}, @MUSTERI_SIPARIS_NO, @TESLIM_TARIHI, {7}, @EKLEYEN_TARIHI, {8}, {9}, {10}, {11}, {12}
                    , {13}, @REZERV_TARIHI
                    , @KATEGORI_ID, @FATURA_ID, @EK01, @EK02, @EK03, @EK04, @EK05, @EK06, @EK07, @EK08, @EK09, @EK10, @EK11, @EK12, @EK13, @EK14, @EK15, @EK16, @EK17, @EK18, @EK19, @EK20, @ITH_IHR
                    , @EXPORTREFNO, @KOD1, @PLA_KODU, @PROJE_KODU,@TERMINAL); SELECT SCOPE_IDENTITY()",
                    gelen.FIS_NO, gelen.BELGE_NO, gelen.ACIKLAMASI,  gelen.SAAT, gelen.AMBAR_ID1, gelen.TUR, gelen.MUSTERI_SIPARIS_NO, gelen.EKLEYEN_ID, gelen.EKLEYEN_SAATI,
                    gelen.Toplam.ToString().Replace(',', '.'), gelen.EkstralarToplam.ToString().Replace(',', '.'), gelen.GenelToplam.ToString().Replace(',', '.'), gelen.KdvToplam.ToString().Replace(',', '.'), gelen.Net.ToString().Replace(',', '.'), clsTools.User.firmaBilgileri.FirmaKodu),
                    CommandType.Text, 60, new KomutArgumanlari_() { Parametre = gelen.EXPORTREFNO, ParametreAdi = "@EXPORTREFNO" }
                    , new KomutArgumanlari_() { Parametre = gelen.KOD1, ParametreAdi = "@KOD1" }
                    , new KomutArgumanlari_() { Parametre = gelen.PLA_KODU, ParametreAdi = "@PLA_KODU" }
                    , new KomutArgumanlari_() { Parametre = gelen.PROJE_KODU, ParametreAdi = "@PROJE_KODU" }
                    , new KomutArgumanlari_() { Parametre = gelen.CARI_ID > 0 ? (object)gelen.CARI_ID : DBNull.Value, ParametreAdi = "@CARI_ID" }
                    , new KomutArgumanlari_() { Parametre = gelen.KategoriID > 0 ? (object)gelen.KategoriID : DBNull.Value, ParametreAdi = "@KATEGORI_ID" }
                    , new KomutArgumanlari_() { Parametre = gelen.SEVKIYAT_ID > 0 ? (object)gelen.SEVKIYAT_ID : DBNull.Value, ParametreAdi = "@SEVKIYAT_ID" }
                    , new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@TARIH" }
                    , new KomutArgumanlari_() { Parametre = gelen.TESLIM_TARIHI, ParametreAdi = "@TESLIM_TARIHI" }
                    , new KomutArgumanlari_() { Parametre = gelen.TARIH, ParametreAdi = "@REZERV_TARIHI" }
                    , new KomutArgumanlari_() { Parametre = gelen.EKLEYEN_TARIHI, ParametreAdi = "@EKLEYEN_TARIHI" }
                    , new KomutArgumanlari_() { Parametre = gelen.FaturaID, ParametreAdi = "@FATURA_ID" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek01), ParametreAdi = "@EK01" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek02), ParametreAdi = "@EK02" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek03), ParametreAdi = "@EK03" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek04), ParametreAdi = "@EK04" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek05), ParametreAdi = "@EK05" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek06), ParametreAdi = "@EK06" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek07), ParametreAdi = "@EK07" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek08), ParametreAdi = "@EK08" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek09), ParametreAdi = "@EK09" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek10), ParametreAdi = "@EK10" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek11), ParametreAdi = "@EK11" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek12), ParametreAdi = "@EK12" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek13), ParametreAdi = "@EK13" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek14), ParametreAdi = "@EK14" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek15), ParametreAdi = "@EK15" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek16), ParametreAdi = "@EK16" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek17), ParametreAdi = "@EK17" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek18), ParametreAdi = "@EK18" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek19), ParametreAdi = "@EK19" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.Ek20), ParametreAdi = "@EK20" }
                    , new KomutArgumanlari_() { Parametre = gelen.ITH_IHR, ParametreAdi = "@ITH_IHR" }
                    , new KomutArgumanlari_() { Parametre = 1, ParametreAdi = "@TERMINAL" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.FIS_NO), ParametreAdi = "@FIS_NO" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.BELGE_NO), ParametreAdi = "@BELGE_NO" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.ACIKLAMASI), ParametreAdi = "@ACIKLAMASI" }
                    , new KomutArgumanlari_() { Parametre = clsExtension._ToString(gelen.MUSTERI_SIPARIS_NO), ParametreAdi = "@MUSTERI_SIPARIS_NO" }
                    );

            // A zero ID means no header row ID came back, so the method stops before any line, lot
            // or extra is written.
            if (gelen.ID == 0) return false;
            #endregion

            #region FİŞ SATIR KAYIT

            // Only lines with an item, visi set and a positive quantity are saved; hidden, empty
            // or zero-quantity lines are skipped. ToList takes a snapshot before the loop starts
            // writing IDs back into the rows.
            foreach (var siparisSatir in gelen.Satirlar.Where(x => x.ItemID != 0 && x.visi && x.Miktar > 0).ToList())
            {
                List<KomutArgumanlari_> satirParametreleri = new List<KomutArgumanlari_>();
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = gelen.ID, ParametreAdi = "@BASLIK_ID" });
                // Zero references to SIPARIS or KONSINYE rows are stored as NULL rather than 0,
                // for both line and header IDs.
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.SIPARIS_SATIR_ID == 0 ? DBNull.Value : (object)siparisSatir.SIPARIS_SATIR_ID, ParametreAdi = "@SIPARIS_SATIR_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.SIPARIS_BASLIK_ID == 0 ? DBNull.Value : (object)siparisSatir.SIPARIS_BASLIK_ID, ParametreAdi = "@SIPARIS_BASLIK_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.KonsinyeS_ID == 0 ? DBNull.Value : (object)siparisSatir.KonsinyeS_ID, ParametreAdi = "@KONSINYE_SATIR_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.KonsinyeB_ID == 0 ? DBNull.Value : (object)siparisSatir.KonsinyeB_ID, ParametreAdi = "@KONSINYE_BASLIK_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = gelen.TUR, ParametreAdi = "@TURU" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.ItemID, ParametreAdi = "@ITEM_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = gelen.AMBAR_ID1, ParametreAdi = "@AMBAR_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.BirimID, ParametreAdi = "@BIRIM_ID" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.Miktar, ParametreAdi = "@MIKTAR" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.Fiyat, ParametreAdi = "@BIRIM_FIYAT" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.IndirimCesidi, ParametreAdi = "@INDIRIM_TURU" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.Indirim, ParametreAdi = "@INDIRIM" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.KdvOran, ParametreAdi = "@KDV_ORAN" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.KdvTutar, ParametreAdi = "@KDV_TUTAR" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.Tutar, ParametreAdi = "@TUTAR" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.MusteriStokKodu, ParametreAdi = "@MUSTERI_STOK_KODU" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.TeslimTarihi, ParametreAdi = "@TESLIM_TARIHI" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.SeriLot, ParametreAdi = "@SERI_LOT" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.SATIR_NO, ParametreAdi = "@SATIR_NO" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.STHAR_DOVFIAT, ParametreAdi = "@STHAR_DOVFIAT" });
                satirParametreleri.Add(new KomutArgumanlari_() { Parametre = siparisSatir.STHAR_DOVTIP, ParametreAdi = "@STHAR_DOVTIP" });

                // Reads the two multipliers of the chosen unit and adds them as @CARPAN1 and
                // @CARPAN2. The insert below references both parameters, so BirimID needs a
                // matching unit row.
                foreach (DataRow brimBilgi in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                    "SELECT CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, siparisSatir.BirimID), CommandType.Text).Rows)
                {
                    satirParametreleri.Add(new KomutArgumanlari_() { Parametre = clsExtension._ToDoubleR(brimBilgi[0]), ParametreAdi = "@CARPAN1" });
                    satirParametreleri.Add(new KomutArgumanlari_() { Parametre = clsExtension._ToDoubleR(brimBilgi[1]), ParametreAdi = "@CARPAN2" });
                }

                // YUKLENEN_MIKTAR always starts at 0. The new line ID is written back into the row
                // because the serial/lot records below link to it through SATIR_ID.
                siparisSatir.ID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"
                        INSERT INTO LANRERO_{0}_FSATIR
                    (BASLIK_ID, SIPARIS_SATIR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU
                    , TESLIM_TARIHI, AMBAR_ID, SERI_LOT, SATIR_NO, KONSINYE_SATIR_ID, KONSINYE_BASLIK_ID, SIPARIS_BASLIK_ID, CARPAN1, CARPAN2, STHAR_DOVFIAT, STHAR_DOVTIP)
                    VALUES (@BASLIK_ID, @SIPARIS_SATIR_ID, @TURU, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, @BIRIM_FIYAT, @INDIRIM_TURU, @INDIRIM, @KDV_ORAN, @KDV_TUTAR, @TUTAR, @MUSTERI_STOK_KODU
                    , @TESLIM_TARIHI, @AMBAR_ID, @SERI_LOT, @SATIR_NO, @KONSINYE_SATIR_ID, @KONSINYE_BASLIK_ID, @SIPARIS_BASLIK_ID, @CARPAN1, @CARPAN2, @STHAR_DOVFIAT, @STHAR_DOVTIP); SELECT SCOPE_IDENTITY()",clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60,satirParametreleri.ToArray());

                // A null list is replaced with an empty one, so the Count check does not hit null
                // and the caller afterwards sees an empty list instead of null.
                if (siparisSatir.SeriLotlar == null)
                    siparisSatir.SeriLotlar = new List<OrtakClasslar.clsSeriLot>();
                if (siparisSatir.SeriLotlar.Count > 0)
                {
                    #region SERI_LOT KAYIT
                    bool gelenSiparisMi;
                    // Types 01, 02, 03, 09, 19, 20, 23, 24, 26, 29 and 30 store G_C as false and
                    // take the quantity from item.Miktar. Every other type stores true and uses
                    // YuklenecekMiktar. For example, TUR 5152 is not in the list, so it gets true.
                    if ((gelen.TUR == 01 || gelen.TUR == 02 || gelen.TUR == 03 || gelen.TUR == 09 || gelen.TUR == 19 || gelen.TUR == 20 || gelen.TUR == 23 || gelen.TUR == 24 || gelen.TUR == 26 || gelen.TUR == 29) || gelen.TUR == 30)
                        gelenSiparisMi = false;
                    else gelenSiparisMi = true;

                    foreach (OrtakClasslar.clsSeriLot item in siparisSatir.SeriLotlar)
                    {
                        // The expiry date is stored only when the user's
                        // LotTakibindeTarihKontroluOlacak setting is on; otherwise SKT is written
                        // as NULL.
                        object skt = clsTools.User.LotTakibindeTarihKontroluOlacak ? (object)item.SKT : DBNull.Value;
                        // Each lot of the line gets its own row with FIS_KILIT fixed at 0. TURU
                        // keeps the fiş type except that 5152 is stored as 51, and PERSONEL_ID
                        // records the current user.
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{0}_SERILOT 
                                (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) 
                               VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @SKT, @AMBAR_ID, @PERSONEL_ID, 0, @G_C)",
                               clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text
                               , new KomutArgumanlari_() { Parametre = gelen.TUR == 5152 ? 51 : gelen.TUR, ParametreAdi = "@TURU" }
                               , new KomutArgumanlari_() { Parametre = siparisSatir.ID, ParametreAdi = "@SATIR_ID" }
                               , new KomutArgumanlari_() { Parametre = siparisSatir.ItemID, ParametreAdi = "@ITEM_ID" }
                               , new KomutArgumanlari_() { Parametre = siparisSatir.BirimID, ParametreAdi = "@BIRIM_ID" }
                               , new KomutArgumanlari_() { Parametre = gelenSiparisMi ? item.YuklenecekMiktar : item.Miktar, ParametreAdi = "@MIKTAR" }
                               , new KomutArgumanlari_() { Parametre = item.LotNo, ParametreAdi = "@LOT_NO" }
                               , new KomutArgumanlari_() { Parametre = item.Aciklama, ParametreAdi = "@ACIKLAMA" }
                               , new KomutArgumanlari_() { Parametre = skt, ParametreAdi = "@SKT" }
                               , new KomutArgumanlari_() { Parametre = gelen.AMBAR_ID1, ParametreAdi = "@AMBAR_ID" }
                               , new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" }
                               , new KomutArgumanlari_() { Parametre = gelenSiparisMi, ParametreAdi = "@G_C" }
                               );
                    }

                    #endregion
                }
            }

            #endregion

            #region EKSTRALAR KAYIT

            // Extras are saved only when Tutar is non-zero, so negative amounts are written too.
            // Each one is tied to the header through FIS_ID.
            foreach (var ekstra in gelen.Ekstralar.Where(x => (x.Tutar != 0)).ToList())
            {
                List<KomutArgumanlari_> ekstraPrm = new List<KomutArgumanlari_>();
                ekstraPrm.Add(new KomutArgumanlari_() { Parametre = gelen.ID, ParametreAdi = "@FIS_ID" });
                ekstraPrm.Add(new KomutArgumanlari_() { Parametre = ekstra.EkstraID, ParametreAdi = "@EKSTRA_ID" });
                ekstraPrm.Add(new KomutArgumanlari_() { Parametre = ekstra.Tutar, ParametreAdi = "@TUTAR" });
                ekstraPrm.Add(new KomutArgumanlari_() { Parametre = ekstra.Durum, ParametreAdi = "@DURUM" });

                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_EKSTRALAR (FIS_ID, EKSTRA_ID, TUTAR, DURUM) VALUES (@FIS_ID, @EKSTRA_ID, @TUTAR, @DURUM)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, ekstraPrm.ToArray());


            }

            #endregion

            // The flag is set only after the header, lines, lots and extras have been inserted, so
            // a header carries KAYDEDILDI = 1 only when every earlier step finished.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, "UPDATE LANRERO_" + clsTools.User.firmaBilgileri.FirmaKodu + "_FBASLIK SET KAYDEDILDI = 1 WHERE ID = " + gelen.ID);

            return true;
        }
        /// <summary>
        /// Builds a clsSiparis from its header row, then fills its extras and lines in two more
        /// queries. If no header row matches, siparis stays null, and it comes back null only when
        /// no extra or line rows exist for that ID either, since both later loops add to its lists.
        /// </summary>
        internal clsSiparis SiparisGetir(int ID)
        {
            clsSiparis siparis = null;
            // A header row creates the object with empty Ekstralar and Satirlar lists, which the
            // next two queries fill.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT CARI_ID, FIS_NO, ACIKLAMASI, SEVKIYAT_ID, BELGE_NO, TARIH, SAAT, AMBAR_ID, MUSTERI_SIPARIS_NO,TESLIM_TARIHI, GECERLILIK_SURESI, TUR, KATEGORI_ID FROM LANRERO_{1}_SIPARIS_B WHERE ID = {0}", ID, clsTools.User.firmaBilgileri.FirmaKodu)).Rows)
            {
                siparis = new clsSiparis
                {
                    ID = ID,
                    CariID = clsExtension._ToIntegerR(dr[00]),
                    FisKodu = clsExtension._ToString(dr[01]),
                    Aciklamasi = clsExtension._ToString(dr[02]),
                    SevkiyatID = clsExtension._ToIntegerR(dr[03]),
                    BelgeNo = clsExtension._ToString(dr[04]),
                    Tarih = clsExtension._ToDateTimeR(dr[05]),
                    Saat = clsExtension._ToIntegerR(dr[06]),
                    AmbarID = clsExtension._ToIntegerR(dr[07]),
                    MusteriSiparisNo = clsExtension._ToString(dr[08]),
                    TeslimTarihi = clsExtension._ToDateTimeR(dr[09]),
                    GecerlilikSuresi = clsExtension._ToIntegerR(dr[10]),
                    Tur = clsExtension._ToIntegerR(dr[11]),
                    KategoriID = clsExtension._ToIntegerR(dr[12]),
                    Ekstralar = new List<clsSEkstrasi>(),
                    Satirlar = new List<clsSiparisSatir>()
                };
            }

            // The description comes from the joined extra definition; the LEFT JOIN keeps extra
            // rows whose definition is missing.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT FB.ID, EKSTRA_ID, FS.ACIKLAMASI, TUTAR, FB.DURUM FROM LANRERO_{0}_S_EKSTRALAR AS FB 
                LEFT JOIN LANRERO_{0}_EKSTRA AS FS ON FB.EKSTRA_ID = FS.ID WHERE FIS_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID)).Rows)
            {
                siparis.Ekstralar.Add(new clsSEkstrasi
                {
                    ID = clsExtension._ToIntegerR(dr[00]),
                    EkstraID = clsExtension._ToIntegerR(dr[01]),
                    Aciklamasi = clsExtension._ToString(dr[02]),
                    Tutar = clsExtension._ToDoubleR(dr[03]),
                    Durum = clsExtension._ToBooleanR(dr[04])
                });
            }

            // Each line is joined to its material, unit and material category for codes and
            // descriptions; the LEFT JOINs keep lines even when one of those rows is absent.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT FS.ID, FS.ITEM_ID, FS.BIRIM_ID, MB.KODU, MZ.KODU, MZ.ACIKLAMASI, FS.MIKTAR, FS.BIRIM_FIYAT
                , FS.INDIRIM_TURU, FS.INDIRIM, FS.KDV_ORAN, FS.MUSTERI_STOK_KODU, FS.TESLIM_TARIHI, KT.KODU, MZ.URETICIKODU
                FROM LANRERO_{1}_SIPARIS_S AS FS 
                LEFT JOIN LANRERO_{1}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID 
                LEFT JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID 
                LEFT JOIN LANRERO_{1}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID 
                WHERE FS.BASLIK_ID = {0}", ID, clsTools.User.firmaBilgileri.FirmaKodu)).Rows)
            {
                // Loaded lines start with YuklenenMiktar 0 and visi true, so each one with an item
                // and a positive quantity meets FisEkle's line filter.
                siparis.Satirlar.Add(new clsSiparisSatir
                {
                    ID = clsExtension._ToIntegerR(dr[00]),
                    ItemID = clsExtension._ToIntegerR(dr[01]),
                    BirimID = clsExtension._ToIntegerR(dr[02]),
                    Birim = clsExtension._ToString(dr[03]),
                    Kodu = clsExtension._ToString(dr[04]),
                    Aciklamasi = clsExtension._ToString(dr[05]),
                    Miktar = clsExtension._ToDoubleR(dr[06]),
                    Fiyat = clsExtension._ToDoubleR(dr[07]),
                    IndirimCesidi = clsExtension._ToBooleanR(dr[08]),
                    Indirim = clsExtension._ToDoubleR(dr[09]),
                    KdvOran = clsExtension._ToDoubleR(dr[10]),
                    MusteriStokKodu = clsExtension._ToString(dr[11]),
                    TeslimTarihi = clsExtension._ToDateTimeR(dr[12]),
                    Kategori = clsExtension._ToString(dr[13]),
                    UreticiKodu = clsExtension._ToString(dr[14]),
                    YuklenenMiktar = 0,
                    visi = true
                });
            }

            // The header ID passed in is copied onto the result rather than read back from the
            // database.
            return siparis;
        }
        #endregion

        #region ÖrnekDeğişkenlerim
        /// <summary>
        /// Holds the shared instance; it stays null until Ornekle is first read.
        /// </summary>
        private static clsEkleme __ornek = null;
        /// <summary>
        /// Lock object that serializes the first creation in Ornekle.
        /// </summary>
        private static object __kilit = new object();
        #endregion
    }
}
