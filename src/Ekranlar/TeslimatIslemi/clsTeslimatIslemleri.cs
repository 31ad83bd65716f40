/*
 * Reads and writes order deliveries against per-company tables whose names embed
 * clsTools.User.firmaBilgileri.FirmaKodu, mostly filtered by the current user's depot DEPO_ID.
 * TeslimatSatirlari lists order lines that still have quantity to deliver, and LotBilgisiGetir,
 * LotBilgisiKontrol and AdresKayitlari look up a lot's stock, a pending shipment message for it
 * and its address balances. SevkiyatiKaydet writes a delivery header, its lines, one SERILOT row
 * per chosen lot and, in address-tracked depots, address movements; SevkiyatSil removes all of
 * these again. A staging table, SEVKIYAT_LOTLU_ARA_KAYIT, keeps lot picks keyed by order header
 * ID. Comma-separated ID lists from callers go through IdListesi before being placed in IN
 * clauses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVSAZO.Ekranlar.TeslimatIslemi.Model;

namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    /// <summary>
    /// Reached through Instance and holds no instance fields, so every call takes its company,
    /// depot and user from clsTools.User at the moment it runs.
    /// </summary>
    public class clsTeslimatIslemleri
    {
        /// <summary>
        /// The one shared instance, created on the first read of Instance.
        /// </summary>
        private static clsTeslimatIslemleri __ornek;
        /// <summary>
        /// Lock object used only to guard creation of __ornek.
        /// </summary>
        private static object __kilit = new object();
        public static clsTeslimatIslemleri Instance
        {
            get
            {
                // The lock is taken on every read, so two threads reading Instance at once cannot
                // both find null and each build an instance.
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsTeslimatIslemleri();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// Rebuilds a comma-separated ID list, keeping only pieces that parse as int once spaces
        /// and single quotes are trimmed from their ends. Example: "12, '7',abc" gives "12,7". A
        /// null or empty input is returned unchanged.
        /// </summary>
        private static string IdListesi(string idler)
        {
            if (string.IsNullOrEmpty(idler)) return idler;
            List<string> temiz = new List<string>();
            foreach (string parca in idler.Split(','))
            {
                int deger;
                // The parsed value is written back with ToString, so " 007" becomes "7" and only
                // digits, possibly with a leading minus, reach the SQL text.
                if (int.TryParse(parca.Trim(' ', '\''), out deger)) temiz.Add(deger.ToString());
            }
            return string.Join(",", temiz.ToArray());
        }

        /// <summary>
        /// Siparişlerin teslim edilecek satırlarını getirir.
        /// </summary>
        public List<clsTeslimatS> TeslimatSatirlari(string TeslimatID)
        {
            List<clsTeslimatS> kayitlar = new List<clsTeslimatS>();

            // One row per order line of the given header IDs. Column 8 is the ordered quantity
            // scaled by its unit's CARPAN2/CARPAN1, minus the sum of every FSATIR quantity linked
            // by SIPARIS_SATIR_ID, each scaled by its own unit; ISNULL makes a line with no
            // delivery subtract 0. Example: 10 ordered in a unit with CARPAN1 1 and CARPAN2 12
            // gives 120, and deliveries of 24 and 36 in a 1:1 unit leave 60. Rows are sorted by
            // MZ.KODU, then SS.ID.
            string sorgu = string.Format(@"
            SELECT SB.ID, SB.FIS_NO, SS.ID, SS.BIRIM_ID, SS.ITEM_ID, MZ.SERI_LOT ,MZ.KODU, MZ.ACIKLAMASI, 
                   (SS.MIKTAR * (S_MB.CARPAN2 / S_MB.CARPAN1)) - (SUM(isnull(FS.MIKTAR *  (F_MB.CARPAN2 / F_MB.CARPAN1),0))),
                   ANA_MB.KODU
            FROM LANRERO_{0}_SIPARIS_B SB WITH(NOLOCK) 
                 LEFT OUTER JOIN LANRERO_{0}_SIPARIS_S SS WITH(NOLOCK) 
                        ON SB.ID=SS.BASLIK_ID
                LEFT OUTER JOIN LANRERO_{0}_FSATIR FS WITH(NOLOCK)
                    ON FS.SIPARIS_SATIR_ID=SS.ID
                LEFT OUTER JOIN LANRERO_{0}_MALZEME MZ WITH(NOLOCK)
                    ON SS.ITEM_ID=MZ.ID
                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI  ANA_MB WITH(NOLOCK)
                    ON MZ.ANABIRIM_ID = ANA_MB.ID
                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI  S_MB WITH(NOLOCK)
                    ON  SS.BIRIM_ID = S_MB.ID
                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI  F_MB WITH(NOLOCK)
                    ON FS.BIRIM_ID = F_MB.ID
            WHERE Ss.BASLIK_ID in ({1})
            GROUP BY SB.ID, SB.FIS_NO, SB.TARIH, SS.ID, SS.BIRIM_ID, SS.ITEM_ID, MZ.SERI_LOT, SS.MIKTAR, 
                     MZ.KODU, MZ.ACIKLAMASI, S_MB.CARPAN2, S_MB.CARPAN1, ANA_MB.KODU
            ORDER BY 7, 3
            ", clsTools.User.firmaBilgileri.FirmaKodu, IdListesi(TeslimatID));

            // Row columns are read by position below, so they must stay in the SELECT's order.
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu, CommandType.Text);
            foreach (DataRow row in tablo.Rows)
            {
                // Lines whose remaining quantity is 0 or negative, meaning fully or
                // over-delivered, are left out.
                if (row[8]._ToDecimalR() > 0)
                {

                    // YM starts at 0, and SevkiyatiKaydet writes only lines whose YM has been
                    // raised above 0. Gui is a fresh GUID per load; SevkiyatiKaydet stores it as
                    // GUI_ID and uses it to find the inserted FSATIR row again. M is the remaining
                    // quantity from column 8, and Birim is the code of the item's main unit.
                    kayitlar.Add(new clsTeslimatS()
                    {
                        SiparisBID = row[0]._ToIntegerR(),
                        FisNo = row[1]._ToString(),
                        SiparisSID = row[2]._ToIntegerR(),
                        BirimID = row[3]._ToIntegerR(),
                        UrunID = row[4]._ToIntegerR(),
                        SeriLot = row[5]._ToBooleanR(),
                        Kodu = row[6]._ToString(),
                        Aciklamasi = row[7]._ToString(),
                        M = row[8]._ToDecimalR(),
                        Birim = row[9]._ToString(),
                        YM = 0,
                        Gui = Guid.NewGuid().ToString(),
                        Lotlar = new List<clsTeslimatLotu>()
                    });


                }
            }


            return kayitlar;
        }

        public clsTeslimatLotu LotBilgisiGetir(string lotNo)
        {
            // Stays null when no row matches, so an unknown lot, or one not in the user's depot,
            // yields null.
            clsTeslimatLotu lotBilgisi = null;
            // Sums the main-unit quantity of the lot in the current depot from this company's
            // LOTListesi source, leaving out rows with TUR 12. The lot number is passed as the
            // @LOT_NO parameter. Grouping by item, code, lot and unit means the same lot number
            // under two items yields two rows.
            string sorgu = string.Format(@"SELECT ITEM_ID, KODU, LOT_NO, SUM([ANA MİKTAR]) MKT, [ANA BİRİM] FROM LOTListesi{0} where AMBAR_ID = {1} AND LOT_NO = @LOT_NO AND TUR <> 12 GROUP BY ITEM_ID, KODU, LOT_NO, [ANA BİRİM]"
                                               , clsTools.User.firmaBilgileri.FirmaKodu
                                               , clsTools.User.ambarBilgileri.DEPO_ID);
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu, CommandType.Text, new KomutArgumanlari_() { Parametre = lotNo, ParametreAdi = "@LOT_NO" });
            // Each row overwrites lotBilgisi, so with several rows only the last is returned. The
            // address fields start empty with AdresID 0, and a new Gui is generated.
            foreach (DataRow row in tablo.Rows)
            {
                lotBilgisi = new clsTeslimatLotu()
                {
                    UrunID = row[0]._ToIntegerR(),
                    UrunKodu = row[1]._ToString(),
                    LotNo = row[2]._ToString(),
                    Miktar = row[3]._ToDecimalR(),
                    AdresID = 0,
                    Adres = "",
                    AdresKodu = "",
                    Gui = Guid.NewGuid().ToString()
                };
            }
            return lotBilgisi;
        }

        public string LotBilgisiKontrol(string lotNo)
        {
              // Builds a Turkish sentence naming the lot, the document number and the depot
              // description. It draws on SERILOT rows with TURU 51 whose document header still has
              // TERMINAL_ALINDI = 0.
              string sorgu = string.Format(@"SELECT LT.LOT_NO + ' nolu lot ' + FB.FIS_NO + ' fiş numarası ile ' + AM.ACIKLAMASI + ' ambarından sevk edilmiştir.' FROM LANRERO_{0}_SERILOT AS LT 
                                            LEFT OUTER JOIN LANRERO_{0}_FSATIR AS FS ON FS.ID = LT.SATIR_ID 
                                            LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB ON FB.ID = FS.BASLIK_ID  
                                            LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON FB.AMBAR_ID1 = AM.ID
                                            WHERE LT.LOT_NO = @LOT_NO AND LT.TURU = 51 AND FB.TERMINAL_ALINDI = 0"
                                               , clsTools.User.firmaBilgileri.FirmaKodu
                                               , clsTools.User.ambarBilgileri.DEPO_ID);
              // ExecuteScalar takes the first column of the first row, so only one message is
              // returned even when several documents match.
              return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, sorgu, CommandType.Text, new KomutArgumanlari_() { Parametre = lotNo, ParametreAdi = "@LOT_NO" })._ToString();
        }

        public List<clsAdresKaydi> AdresKayitlari(int itemID, string lotNo)
        {
            List<clsAdresKaydi> adresKayitlari = new List<clsAdresKaydi>();
            // Net balance of the lot per address in the current depot. Each ADRES_SATIRLARI
            // quantity is scaled by CARPAN_2/CARPAN_1 and counted positive when G_C is 0, negative
            // otherwise. HAVING keeps only positive balances. Example: 50 in and 20 out gives 30
            // and is listed, while 10 in and 10 out gives 0 and is dropped.
            string sorgu = string.Format(@"SELECT AD.BOLUM_ID, AD.KODU, AD.AÇIKLAMASI, SUM((MIKTAR * (CARPAN_2 / CARPAN_1)) * (CASE G_C WHEN 0 THEN 1 ELSE -1 END)) MKT FROM LANRERO_{0}_ADRES_SATIRLARI AS ADS 
                                          LEFT OUTER JOIN ADRESLER AS AD ON ADS.ADRESID = AD.BOLUM_ID 
                                          WHERE LOT_NO = @LOT_NO AND ADS.AMBAR_ID = {1}
                                          GROUP BY AD.BOLUM_ID, AD.KODU, AD.AÇIKLAMASI HAVING SUM((MIKTAR * (CARPAN_2 / CARPAN_1)) * (CASE G_C WHEN 0 THEN 1 ELSE -1 END)) > 0"
                                        , clsTools.User.firmaBilgileri.FirmaKodu
                                        , clsTools.User.ambarBilgileri.DEPO_ID);
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, sorgu, CommandType.Text, new KomutArgumanlari_() { Parametre = lotNo, ParametreAdi = "@LOT_NO" });
            foreach (DataRow row in tablo.Rows)
            {
                // AdresID is the BOLUM_ID of the joined ADRESLER row, and Miktar is the net
                // balance from the query.
                adresKayitlari.Add(new clsAdresKaydi()
                {
                    AdresID = row[0]._ToIntegerR(),
                    Kodu = row[1]._ToString(),
                    Aciklamasi = row[2]._ToString(),
                    Miktar = row[3]._ToDecimalR()
                });
            }
            return adresKayitlari;
        }


        /// <summary>
        /// Girilen bilgilere göre belge düzenlenir.
        /// </summary>
        public int SevkiyatiKaydet(clsTeslimatB _teslimat, List<clsTeslimatS> _satirlar)
        {
            // Gets the next document number from the company's sp_FIS_NO_ stored procedure,
            // passing @FIS_TIPI 7 and an empty @FIS_NO.
            string fisNo = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + clsTools.User.firmaBilgileri.FirmaKodu, CommandType.StoredProcedure, new KomutArgumanlari_() { Parametre = 7, ParametreAdi = "@FIS_TIPI" }
                , new KomutArgumanlari_() { Parametre = string.Empty, ParametreAdi = "@FIS_NO" })._ToString();
            // Inserts the header with TUR 7, today's date, the current depot as AMBAR_ID1, the
            // current user as EKLEYEN_ID and GONDEREN_PERSONEL_ID, and TERMINAL_GONDERILDI and
            // TERMINAL_ALINDI both set to 1. SCOPE_IDENTITY returns the new header ID.
            int kayitId = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{0}_FBASLIK (CARI_ID, FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, TUR, MUSTERI_SIPARIS_NO, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, FATURA_ID, KUR_ID, KUR_BILGISI, RAF_ACIK, RAF_ID, RAF_DESC, SATIR_RAF, SAYIM_ID, EK01, EK02, EK03, EK04, EK05, EK06, EK07, EK08, EK09, EK10, EK11, EK12, EK13, EK14, EK15, EK16, EK17, EK18, EK19, EK20, TESLIMAT_ID,VIRMAN_ID, TERMINAL_GONDERILDI, TERMINAL_ALINDI, IS_FATURA, FATURA_IS_GUID, FATURA_NO, ISLEM_DURUMU, SAP_MaliYil, SAP_FicheType1, SAP_FicheType2, GONDEREN_PERSONEL_ID, GONDERI_ZAMANI) 
                                                                              VALUES (@CARI_ID, @FIS_NO, @BELGE_NO, '', CONVERT(DATE, GETDATE()), 0, @AMBAR_ID1, 7, '', CONVERT(DATE, GETDATE()), @EKLEYEN_ID, GETDATE(), 0, 0, 0, 0, 0, 0, CONVERT(DATE, GETDATE()), 0, 1, 1, 0, 0, '', 0, 0, '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', 0,0,1,1, 0, NEWID(), '', 0, YEAR(GETDATE()), '', '', @EKLEYEN_ID, GETDATE());
                                                                                SELECT SCOPE_IDENTITY()",
                                                                                    clsTools.User.firmaBilgileri.FirmaKodu),
                                                                        CommandType.Text, 60,
                                                                        new KomutArgumanlari_() { Parametre = _teslimat.CariID, ParametreAdi = "@CARI_ID" },
                                                                        new KomutArgumanlari_() { Parametre = fisNo, ParametreAdi = "@FIS_NO" },
                                                                        new KomutArgumanlari_() { Parametre = _teslimat.BelgeNo, ParametreAdi = "@BELGE_NO" },
                                                                        new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID1" },
                                                                        new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@EKLEYEN_ID" });
            // A 0 here means no header was created. Nothing else has been written yet, so the
            // method returns without cleanup.
            if (kayitId == 0) return 0;
            List<TransacsionArgumanlari_> transacsionArgumanlari = new List<TransacsionArgumanlari_>();
            // Only lines with YM above 0 become document lines, and they are numbered 1, 2, 3 in
            // list order.
            int satirNo = 1;
            foreach (clsTeslimatS teslimatSatiri in _satirlar.Where(x => x.YM > 0).ToList())
            {
                List<KomutArgumanlari_> komutArgumanlari = new List<KomutArgumanlari_>();
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = kayitId, ParametreAdi = "@BASLIK_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.UrunID, ParametreAdi = "@ITEM_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.SeriLot, ParametreAdi = "@SERI_LOT" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.BirimID, ParametreAdi = "@BIRIM_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.YM, ParametreAdi = "@MIKTAR" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = satirNo++, ParametreAdi = "@SATIR_NO" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.Gui, ParametreAdi = "@GUI_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.SiparisSID, ParametreAdi = "@SIPARIS_SATIR_ID" });
                komutArgumanlari.Add(new KomutArgumanlari_() { Parametre = teslimatSatiri.SiparisBID, ParametreAdi = "@SIPARIS_BASLIK_ID" });
                // Inserts are queued here rather than run, so every FSATIR row goes through one
                // ExecuteNonQuery_WithTransaction call. Each row stores YM as MIKTAR in the order
                // line's unit, with CARPAN1 and CARPAN2 both 1 and an empty LOT_NO. Because
                // SIPARIS_SATIR_ID links it to the order line, TeslimatSatirlari will subtract
                // this quantity from then on.
                transacsionArgumanlari.Add(new TransacsionArgumanlari_()
                {
                    Komut = string.Format(@"INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, AMBAR_ID, SERI_LOT, SATIR_NO, REZERV_TARIHI, ADET_GRAMI, LOT_NO, SATIR_REFERANSI, CARPAN1, CARPAN2, GUI_ID, SATIR_TIP, SAP_RowID, SAP_DocumentNo, SAP_FicheNoItem, SIPARIS_SATIR_ID, SIPARIS_BASLIK_ID) VALUES (@BASLIK_ID, 7, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 0, 0, 0, '', CONVERT(DATE, GETDATE()), @AMBAR_ID, @SERI_LOT, @SATIR_NO, CONVERT(DATE, GETDATE()), 0, '', '', 1, 1, @GUI_ID, 0, 0, '', 0, @SIPARIS_SATIR_ID, @SIPARIS_BASLIK_ID)",
                clsTools.User.firmaBilgileri.FirmaKodu),
                    KomutArgumanDizisi = komutArgumanlari.ToArray()
                });
                komutArgumanlari = null;
            }
            // When the batch fails, the else branch removes the header so no document without
            // lines remains.
            if (MyConnect.Instance.ExecuteNonQuery_WithTransaction(clsTools.YouConnect, transacsionArgumanlari.ToArray()))
            {
                transacsionArgumanlari = null;

                // Second pass over the same YM above 0 lines in the same order. Each lot row below
                // is a separate call outside the earlier transaction.
                foreach (clsTeslimatS siparisSatir in _satirlar.Where(x => x.YM > 0).ToList())
                {
                    int detayId = 0;
                    // satirNo restarts at 1 for each order line and numbers that line's lots into
                    // ACIKLAMA.
                    satirNo = 1;
                    foreach (clsTeslimatLotu lotlarSatir in siparisSatir.Lotlar)
                    {
                        // Finds the inserted FSATIR row by header ID and the line's Gui; the
                        // per-line GUID is what makes this lookup unique.
                        detayId = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"SELECT ID FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = {1} AND GUI_ID = @GUI_ID", clsTools.User.firmaBilgileri.FirmaKodu, kayitId), CommandType.Text, 60, new KomutArgumanlari_() { Parametre = siparisSatir.Gui, ParametreAdi = "@GUI_ID" });
                        // Writes the lot movement with TURU 7, G_C 1 and FIS_KILIT 0, using the
                        // lot's quantity and number with the order line's item and unit.
                        // SCOPE_IDENTITY returns its ID for the address row.
                        int detayLotId = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA,  AMBAR_ID, FIS_KILIT, G_C) VALUES (7, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, @ACIKLAMA, @AMBAR_ID, 0, 1); SELECT SCOPE_IDENTITY()", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, 60, new KomutArgumanlari_() { Parametre = detayId, ParametreAdi = "@SATIR_ID" }, new KomutArgumanlari_() { Parametre = satirNo++, ParametreAdi = "@ACIKLAMA" }, new KomutArgumanlari_() { Parametre = siparisSatir.UrunID, ParametreAdi = "@ITEM_ID" }, new KomutArgumanlari_() { Parametre = siparisSatir.BirimID, ParametreAdi = "@BIRIM_ID" }, new KomutArgumanlari_() { Parametre = lotlarSatir.Miktar, ParametreAdi = "@MIKTAR" }, new KomutArgumanlari_() { Parametre = lotlarSatir.LotNo, ParametreAdi = "@LOT_NO" }, new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" });
                        // A 0 lot ID is treated as failure. The whole document, including lines
                        // and lots already written, is removed and 0 is returned. A line with no
                        // lots writes no SERILOT row and cannot reach this branch.
                        if (detayLotId == 0)
                        {
                            Exception _hata = MyConnect.Instance._hata;
                            SevkiyatSil(kayitId);
                            kayitId = 0;
                            return 0;
                        }
                        else
                        {
                            // Address rows are written only for depots with AdresliTakip. They use
                            // G_C 1, TIP 7 and factors 1/1, so AdresKayitlari counts the lot
                            // quantity as leaving that address.
                            if (clsTools.User.ambarBilgileri.AdresliTakip)
                            {
                                MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(@"insert into LANRERO_{0}_ADRES_SATIRLARI (ADRESID, KISA_ACIKLAMA , UZUN_ACIKLAMA, MIKTAR, ITEM_ID, BIRIM_ID, AMBAR_ID, G_C, TIP, CARPAN_1, CARPAN_2, PERSONEL, TARIH, FSATIR_ID, SIPARIS_SID, LOT_ID, LOT_NO,TALEP_ID,SAYIM_ID) VALUES (@ADRESID, @KISA_ACIKLAMA, @UZUN_ACIKLAMA, @MIKTAR, @ITEM_ID, @BIRIM_ID, @AMBAR_ID, 1, 7, 1, 1, NULL, GETDATE(), @FSATIR_ID, 0, @LOT_ID, @LOT_NO, 0, 0)",
                                clsTools.User.firmaBilgileri.FirmaKodu),
                                        CommandType.Text, 60,
                                        new KomutArgumanlari_() { Parametre = lotlarSatir.AdresID, ParametreAdi = "@ADRESID" },
                                        new KomutArgumanlari_() { Parametre = lotlarSatir.AdresKodu, ParametreAdi = "@KISA_ACIKLAMA" },
                                        new KomutArgumanlari_() { Parametre = lotlarSatir.Adres, ParametreAdi = "@UZUN_ACIKLAMA" },
                                        new KomutArgumanlari_() { Parametre = lotlarSatir.Miktar, ParametreAdi = "@MIKTAR" },
                                        new KomutArgumanlari_() { Parametre = siparisSatir.UrunID, ParametreAdi = "@ITEM_ID" },
                                        new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                                        new KomutArgumanlari_() { Parametre = siparisSatir.BirimID, ParametreAdi = "@BIRIM_ID" },
                                        new KomutArgumanlari_() { Parametre = detayId, ParametreAdi = "@FSATIR_ID" },
                                        new KomutArgumanlari_() { Parametre = detayLotId, ParametreAdi = "@LOT_ID" },
                                        new KomutArgumanlari_() { Parametre = lotlarSatir.LotNo, ParametreAdi = "@LOT_NO" });
                            }
                        }
                    }
                }
                // On success the caller gets the new header ID.
                return kayitId;
            }
            else
            {
                Exception _hata = MyConnect.Instance._hata;

                // The FSATIR batch failed, so the header inserted above is deleted through the
                // same cleanup path.
                SevkiyatSil(kayitId);
                kayitId = 0;
                return 0;
            }
        }

        public void SevkiyatSil(int eklenenID)
        {
            // SERILOT and ADRES_SATIRLARI rows are found through their FSATIR line's BASLIK_ID, so
            // they must be deleted before FSATIR. Once the lines are gone, these joins no longer
            // match anything. The header goes last, and each delete is a separate call.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE ST FROM LANRERO_{0}_SERILOT AS ST LEFT OUTER JOIN LANRERO_{0}_FSATIR AS FS ON ST.SATIR_ID = FS.ID WHERE FS.BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, eklenenID));
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE ST FROM LANRERO_{0}_ADRES_SATIRLARI AS ST LEFT OUTER JOIN LANRERO_{0}_FSATIR AS FS ON ST.FSATIR_ID = FS.ID WHERE FS.BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, eklenenID));
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, eklenenID));
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE FROM LANRERO_{0}_FBASLIK WHERE ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, eklenenID));
        }

        /// <summary>
        /// Hafızaya alınan kayıtları ara tabloya kaydeder.
        /// </summary>
        internal void ArayaKaydet(clsSiparisliTeslimatLotu kayit)
        {
            // Stores one lot pick in the staging table with its order header and line IDs, lot,
            // quantity, address and item. The Gui is what AradanSil later deletes by.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"INSERT INTO LANRERO_{0}_SEVKIYAT_LOTLU_ARA_KAYIT (SiparisBID, SiparisSID, Gui, LotNo, Miktar, AdresID, AdresKodu, Adres, UrunID, UrunKodu) VALUES (@SiparisBID, @SiparisSID, @Gui, @LotNo, @Miktar, @AdresID, @AdresKodu, @Adres, @UrunID, @UrunKodu)", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { ParametreAdi = "@SiparisBID", Parametre = kayit.SiparisBID }, new KomutArgumanlari_() { ParametreAdi = "@SiparisSID", Parametre = kayit.SiparisSID }, new KomutArgumanlari_() { ParametreAdi = "@Gui", Parametre = kayit.Gui }, new KomutArgumanlari_() { ParametreAdi = "@LotNo", Parametre = kayit.LotNo }, new KomutArgumanlari_() { ParametreAdi = "@Miktar", Parametre = kayit.Miktar }, new KomutArgumanlari_() { ParametreAdi = "@AdresID", Parametre = kayit.AdresID }, new KomutArgumanlari_() { ParametreAdi = "@AdresKodu", Parametre = kayit.AdresKodu }, new KomutArgumanlari_() { ParametreAdi = "@Adres", Parametre = kayit.Adres }, new KomutArgumanlari_() { ParametreAdi = "@UrunID", Parametre = kayit.UrunID }, new KomutArgumanlari_() { ParametreAdi = "@UrunKodu", Parametre = kayit.UrunKodu });
        }

        internal void AradanSil(string gui)
        {
            // Removes every staging row carrying this Gui.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE FROM LANRERO_{0}_SEVKIYAT_LOTLU_ARA_KAYIT WHERE Gui = @GUI", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, new KomutArgumanlari_() { ParametreAdi = "@GUI", Parametre = gui });
        }

        /// <summary>
        /// Ara tabloya girilen kayıtları getirir.
        /// </summary>
        internal List<clsSiparisliTeslimatLotu> AradanGetir(string SiparisID)
        {
            List<clsSiparisliTeslimatLotu> kayitlar = new List<clsSiparisliTeslimatLotu>();
            // Loads the staging rows for the given order header IDs, after the list is cleaned by
            // IdListesi.
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect,
                string.Format(@"SELECT SiparisBID, SiparisSID, Gui, LotNo, Miktar, AdresID, AdresKodu, Adres, UrunID, UrunKodu FROM LANRERO_{0}_SEVKIYAT_LOTLU_ARA_KAYIT AS FB WITH(NOLOCK) WHERE SiparisBID IN ({1})"
                                , clsTools.User.firmaBilgileri.FirmaKodu
                                , IdListesi(SiparisID)),
                                 CommandType.Text);
            foreach (DataRow row in tablo.Rows)
            {
                kayitlar.Add(new clsSiparisliTeslimatLotu()
                {
                    SiparisBID = row[0]._ToIntegerR(),
                    SiparisSID = row[1]._ToIntegerR(),
                    Gui = row[2]._ToString(),
                    LotNo = row[3]._ToString(),
                    Miktar = row[4]._ToDecimalR(),
                    AdresID = row[5]._ToIntegerR(),
                    AdresKodu = row[6]._ToString(),
                    Adres = row[7]._ToString(),
                    UrunID = row[8]._ToIntegerR(),
                    UrunKodu = row[9]._ToString()
                });
            }
            return kayitlar;
        }

        //İçeride kayıt var mı
        internal bool HafizadaVarmi(string SiparisID)
        {
            // True when the staging table has at least one row for any of the given order header
            // IDs.
            return MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect,
                string.Format(@"SELECT COUNT(ID) FROM LANRERO_{0}_SEVKIYAT_LOTLU_ARA_KAYIT WHERE SiparisBID IN ({1})",
                                clsTools.User.firmaBilgileri.FirmaKodu,
                                IdListesi(SiparisID)
                               ), CommandType.Text) > 0;
        }

        //İçeriden kayıtlar silinsin
        internal void HafizadanSil(string SiparisID)
        {
            // Clears all staging rows of the given order header IDs in one statement.
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(@"DELETE FROM LANRERO_{0}_SEVKIYAT_LOTLU_ARA_KAYIT WHERE SiparisBID IN ({1})", clsTools.User.firmaBilgileri.FirmaKodu, IdListesi(SiparisID)));
        }
    }
}
