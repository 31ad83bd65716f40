/*
 * Writes the sending side of a lot-based warehouse transfer and adjusts warehouse reserve rows.
 * LotBilgisiGetir looks up a lot and its stock in the user's warehouse, converted into the lot's
 * unit. AmbarTransferFisEkle turns a list of such lots into one header with one FSATIR and one
 * SERILOT row per lot, and removes everything through FisiSil if a line fails. The two reserve
 * methods either subtract from the sender's reserve or open reserve rows at a target warehouse,
 * both in the base unit computed by AnaMiktar. Every statement takes the company code, and where
 * needed DEPO_ID, from clsTools.User.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EVSAZO;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;

namespace LANRITIA.Ekranlar.AmbarTransfer.Cikis
{
    /// <summary>Lotlu ambar transferinin gönderen tarafı: transfer fişi (FBASLIK TUR 5152, FSATIR/SERILOT TURU 51) ve ambar rezerv kayıtları.</summary>
    public sealed class clsAmbarTransferCikis
    {
        /// <summary>
        /// Single lazily created instance; the lock makes the null check and the creation one step,
        /// so concurrent first calls get the same object.
        /// </summary>
        private static object __kilit = new object();
        private static clsAmbarTransferCikis __ornek;
        public static clsAmbarTransferCikis Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsAmbarTransferCikis();
                    }
                    return __ornek;
                }
            }
        }

        /// <summary>Lotun ürün bilgisi ve bu ambardaki miktarı (lotun giriş birimi cinsinden); lot yoksa UrunID = 0.</summary>
        public clsSevkiyatLotlari_ LotBilgisiGetir(string lotNo)
        {
            // Every lookup gets a fresh Gui, and LotNo starts as the input, so a lot that is not
            // found still carries the number that was asked for.
            clsSevkiyatLotlari_ kayit = new clsSevkiyatLotlari_() { LotNo = lotNo, Gui = Guid.NewGuid().ToString() };
            // A null lot number is sent as an empty string; this one parameter object serves both
            // queries below.
            KomutArgumanlari_ lot = new KomutArgumanlari_() { Parametre = lotNo ?? string.Empty, ParametreAdi = "@LOT_NO" };

            // TOP 1 with ORDER BY SL.ID picks the lowest-ID SERILOT row for the lot, so the loop
            // body runs at most once. The left joins keep that row even when the material, unit or
            // account row is missing.
            foreach (DataRow row in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                @"SELECT TOP 1 SL.ITEM_ID, SL.BIRIM_ID, MZ.KODU, SL.LOT_NO, MZ.ACIKLAMASI, MB.KODU, CR.ACIKLAMASI, MB.CARPAN1, MB.CARPAN2, SL.CARI_ID, SL.SATICI_KOD
                  FROM LANRERO_{0}_SERILOT AS SL
                  LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON SL.ITEM_ID = MZ.ID
                  LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON SL.BIRIM_ID = MB.ID
                  LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR ON SL.CARI_ID = CR.ID
                  WHERE SL.LOT_NO = @LOT_NO ORDER BY SL.ID", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text, lot).Rows)
            {
                // Columns are read by position, so this order has to follow the SELECT list.
                kayit.UrunID = row[0]._ToIntegerR();
                kayit.BirimID = row[1]._ToIntegerR();
                kayit.Kodu = row[2]._ToString();
                kayit.LotNo = row[3]._ToString();
                kayit.Aciklamasi = row[4]._ToString();
                kayit.Birim = row[5]._ToString();
                kayit.CariBilgisi = row[6]._ToString();
                kayit.Carpan1 = row[7]._ToDecimalR();
                kayit.Carpan2 = row[8]._ToDecimalR();
                kayit.CariID = row[9]._ToIntegerR();
                kayit.SaticiKodu = row[10]._ToString();
            }

            // Stock is queried only when the lot was found.
            if (kayit.UrunID > 0)
            {
                // Sums the base-unit quantity of the lot in the user's warehouse from this
                // company's LotListesi source.
                decimal anaMiktar = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format(
                    "SELECT SUM([ANA MİKTAR]) FROM LotListesi{0} WHERE LOT_NO = @LOT_NO AND AMBAR_ID = {1}",
                    clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text, lot)._ToDecimalR();
                // The base quantity is turned into the lot's unit. With 120 in base, Carpan1 1 and
                // Carpan2 12, the result is 120 × 1 / 12 = 10; a Carpan2 of zero or less leaves
                // the base quantity as it is.
                kayit.Miktar = kayit.Carpan2 > 0 ? anaMiktar * kayit.Carpan1 / kayit.Carpan2 : anaMiktar;
            }
            return kayit;
        }

        /// <summary>Lotları hedef ambara gönderen transfer fişini yazar; sonuc fişin ID'si (yazılamazsa 0), dönen metin kullanıcıya gösterilir.</summary>
        public string AmbarTransferFisEkle(List<clsSevkiyatLotlari_> lotlar, int hedefAmbarID, out int sonuc)
        {
            // sonuc is cleared first so every early return reports 0.
            sonuc = 0;
            if (lotlar == null || lotlar.Count == 0)
                return "Fiş Boş Kaydedilemez!";

            string firma = clsTools.User.firmaBilgileri.FirmaKodu;
            // The next document number comes from the company's sp_FIS_NO stored procedure for
            // document type 5152, which is also the header TUR below.
            string fisNo = MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "sp_FIS_NO_" + firma, CommandType.StoredProcedure,
                new KomutArgumanlari_() { Parametre = 5152, ParametreAdi = "@FIS_TIPI" },
                new KomutArgumanlari_() { Parametre = string.Empty, ParametreAdi = "@FIS_NO" })._ToString();

            // The header names the user's warehouse as AMBAR_ID1 and the target as AMBAR_ID2, and
            // is marked sent from the terminal and saved. TERMINAL_ALINDI starts at 0
            // (frmAnaSayfaListele sets it to 1 when receiving), and SCOPE_IDENTITY returns the new
            // ID.
            int baslikID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                @"INSERT INTO LANRERO_{0}_FBASLIK (FIS_NO, BELGE_NO, ACIKLAMASI, TARIH, SAAT, AMBAR_ID1, AMBAR_ID2, TUR, TESLIM_TARIHI, EKLEYEN_ID, EKLEYEN_TARIHI, EKLEYEN_SAATI, TOPLAM, EKSTRALAR_TOPLAMI, GENEL_TOPLAM, KDV_TUTAR, NET_, REZERV_TARIHI, TERMINAL, TERMINAL_GONDERILDI, GONDEREN_PERSONEL_ID, GONDERI_ZAMANI, TERMINAL_ALINDI, TALEP_MI, KAYDEDILDI)
                  VALUES (@FIS_NO, '', '', GETDATE(), @SAAT, @AMBAR_ID1, @AMBAR_ID2, 5152, GETDATE(), @PERSONEL, GETDATE(), @SAAT, 0, 0, 0, 0, 0, GETDATE(), 1, 1, @PERSONEL, GETDATE(), 0, 0, 1); SELECT SCOPE_IDENTITY()", firma),
                CommandType.Text, 60,
                new KomutArgumanlari_() { Parametre = fisNo, ParametreAdi = "@FIS_NO" },
                new KomutArgumanlari_() { Parametre = clsTools.SaatiSayiya(DateTime.Now.Hour, DateTime.Now.Minute, 0), ParametreAdi = "@SAAT" },
                new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID1" },
                new KomutArgumanlari_() { Parametre = hedefAmbarID, ParametreAdi = "@AMBAR_ID2" },
                new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL" });
            // A zero ID means the header was not written; no lines exist yet, so there is nothing
            // to delete.
            if (baslikID == 0)
                return "TRANSFER FİŞİ KAYDEDİLEMEDİ.";

            int satirNo = 1;
            foreach (clsSevkiyatLotlari_ lot in lotlar)
            {
                // One line per lot with TURU 51 and SERI_LOT 1, holding the quantity in the lot's
                // unit; a lot without a Gui gets a new GUID.
                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format(
                    @"INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, TURU, SATIR_NO, AMBAR_ID, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, REZERV_TARIHI, SERI_LOT, CANCELLED, LOT_NO, CARPAN1, CARPAN2, GUI_ID, SATIR_TIP)
                      VALUES (@BASLIK_ID, 51, @SATIR_NO, @AMBAR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 0, 0, 0, '', GETDATE(), GETDATE(), 1, 0, @LOT_NO, @CARPAN1, @CARPAN2, @GUI_ID, 0); SELECT SCOPE_IDENTITY()", firma),
                    CommandType.Text, 60,
                    new KomutArgumanlari_() { Parametre = baslikID, ParametreAdi = "@BASLIK_ID" },
                    new KomutArgumanlari_() { Parametre = satirNo++, ParametreAdi = "@SATIR_NO" },
                    new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                    new KomutArgumanlari_() { Parametre = lot.UrunID, ParametreAdi = "@ITEM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.BirimID, ParametreAdi = "@BIRIM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.Miktar, ParametreAdi = "@MIKTAR" },
                    new KomutArgumanlari_() { Parametre = lot.LotNo ?? string.Empty, ParametreAdi = "@LOT_NO" },
                    new KomutArgumanlari_() { Parametre = lot.Carpan1, ParametreAdi = "@CARPAN1" },
                    new KomutArgumanlari_() { Parametre = lot.Carpan2, ParametreAdi = "@CARPAN2" },
                    new KomutArgumanlari_() { Parametre = lot.Gui ?? Guid.NewGuid().ToString(), ParametreAdi = "@GUI_ID" });

                // The SERILOT insert runs only if the line got an ID, because || stops at satirID
                // == 0. It copies the line's quantity and lot number, writes G_C 1, and carries
                // the account and seller code read by LotBilgisiGetir.
                if (satirID == 0 || !MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(
                    @"INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C, CARI_ID, SATICI_KOD)
                      VALUES (51, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, '', @AMBAR_ID, @PERSONEL_ID, 0, 1, @CARI_ID, @SATICI_KOD)", firma),
                    CommandType.Text,
                    new KomutArgumanlari_() { Parametre = satirID, ParametreAdi = "@SATIR_ID" },
                    new KomutArgumanlari_() { Parametre = lot.UrunID, ParametreAdi = "@ITEM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.BirimID, ParametreAdi = "@BIRIM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.Miktar, ParametreAdi = "@MIKTAR" },
                    new KomutArgumanlari_() { Parametre = lot.LotNo ?? string.Empty, ParametreAdi = "@LOT_NO" },
                    new KomutArgumanlari_() { Parametre = clsTools.User.ambarBilgileri.DEPO_ID, ParametreAdi = "@AMBAR_ID" },
                    new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" },
                    new KomutArgumanlari_() { Parametre = lot.CariID, ParametreAdi = "@CARI_ID" },
                    new KomutArgumanlari_() { Parametre = lot.SaticiKodu ?? string.Empty, ParametreAdi = "@SATICI_KOD" }))
                {
                    // On either failure the whole document is removed so no partial transfer is
                    // left, and sonuc stays 0.
                    FisiSil(baslikID);
                    return "TRANSFER FİŞİ KAYDEDİLEMEDİ.";
                }
            }

            // Only a fully written document sets sonuc.
            sonuc = baslikID;
            return string.Format("{0} NOLU TRANSFER FİŞİ KAYDEDİLDİ.", fisNo);
        }

        /// <summary>
        /// Deletes a header with everything under it, children first. SERILOT rows are found
        /// through their FSATIR lines, so they have to go before FSATIR is deleted, and the header
        /// goes last.
        /// </summary>
        void FisiSil(int baslikID)
        {
            string firma = clsTools.User.firmaBilgileri.FirmaKodu;
            KomutArgumanlari_ id = new KomutArgumanlari_() { Parametre = baslikID, ParametreAdi = "@ID" };
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{0}_SERILOT WHERE SATIR_ID IN (SELECT ID FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = @ID)", firma), CommandType.Text, id);
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{0}_FSATIR WHERE BASLIK_ID = @ID", firma), CommandType.Text, id);
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("DELETE FROM LANRERO_{0}_FBASLIK WHERE ID = @ID", firma), CommandType.Text, id);
        }

        /// <summary>
        /// Inverse of the conversion in LotBilgisiGetir: 10 in the lot's unit with Carpan1 1 and
        /// Carpan2 12 gives 10 × 12 / 1 = 120 in base. A Carpan1 of zero or less returns Miktar
        /// unchanged.
        /// </summary>
        static decimal AnaMiktar(clsSevkiyatLotlari_ lot)
        {
            return lot.Carpan1 > 0 ? lot.Miktar * lot.Carpan2 / lot.Carpan1 : lot.Miktar;
        }

        /// <summary>Bu ambardan çıkan lotların miktarlarını (ana birim) ambarın rezerv kayıtlarından düşer.</summary>
        public void RezervKaydindanMiktarlariDus(List<clsSevkiyatLotlari_> lotlar)
        {
            // Each lot subtracts its base quantity from every reserve row of this warehouse with
            // the same item and lot number. If no row matches, nothing changes; if the same lot
            // appears twice in the list, it is subtracted twice.
            foreach (clsSevkiyatLotlari_ lot in lotlar)
            {
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(
                    "UPDATE LANRERO_{0}_AMBAR_REZERV SET MIKTAR = MIKTAR - @MIKTAR WHERE AMBAR_ID = {1} AND ITEM_ID = @ITEM_ID AND LOT_NO = @LOT_NO",
                    clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID), CommandType.Text,
                    new KomutArgumanlari_() { Parametre = AnaMiktar(lot), ParametreAdi = "@MIKTAR" },
                    new KomutArgumanlari_() { Parametre = lot.UrunID, ParametreAdi = "@ITEM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.LotNo ?? string.Empty, ParametreAdi = "@LOT_NO" });
            }
        }

        /// <summary>Ambara gelen, depo stoğu olmayan (müşteriye ayrılmış) lotlar için o ambarda rezerv kaydı açar (miktar ana birim cinsinden).</summary>
        public void YeniAmbarRezervKaydiAc(List<clsSevkiyatLotlari_> lotlar, int ambarID)
        {
            // Each lot inserts a new reserve row at ambarID, even when one already exists for the
            // same item and lot; PERSONEL_ID is the current user.
            foreach (clsSevkiyatLotlari_ lot in lotlar)
            {
                MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format(
                    @"INSERT INTO LANRERO_{0}_AMBAR_REZERV (AMBAR_ID, ITEM_ID, BIRIM_ID, LOT_NO, MIKTAR, CARI_ID, SATICI_KOD, PERSONEL_ID, TARIH)
                      VALUES (@AMBAR_ID, @ITEM_ID, @BIRIM_ID, @LOT_NO, @MIKTAR, @CARI_ID, @SATICI_KOD, @PERSONEL_ID, GETDATE())", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                    new KomutArgumanlari_() { Parametre = ambarID, ParametreAdi = "@AMBAR_ID" },
                    new KomutArgumanlari_() { Parametre = lot.UrunID, ParametreAdi = "@ITEM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.BirimID, ParametreAdi = "@BIRIM_ID" },
                    new KomutArgumanlari_() { Parametre = lot.LotNo ?? string.Empty, ParametreAdi = "@LOT_NO" },
                    new KomutArgumanlari_() { Parametre = AnaMiktar(lot), ParametreAdi = "@MIKTAR" },
                    new KomutArgumanlari_() { Parametre = lot.CariID, ParametreAdi = "@CARI_ID" },
                    new KomutArgumanlari_() { Parametre = lot.SaticiKodu ?? string.Empty, ParametreAdi = "@SATICI_KOD" },
                    new KomutArgumanlari_() { Parametre = clsTools.User.ID, ParametreAdi = "@PERSONEL_ID" });
            }
        }
    }
}
