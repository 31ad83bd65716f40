/*
 * Keeps an interrupted job's scanned addresses, line records and lots in three local tables,
 * through a single shared instance. ADRES_KAYIT rows are keyed by order line ID and address GUI.
 * SATIR_KAYIT rows point to an address through ADRES_GUI. LOT_KAYIT rows point to a line record
 * through SATIR_GUI. Every delete removes lots first, while the SATIR_KAYIT rows that lead to them
 * still exist, then line records, then addresses.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVSAZO.KontrolluIslemler.KABUL;

namespace EVSAZO
{
    /// <summary>Yarım kalan sevkiyat / kabul işleminin terminaldeki hafızası: okutulan adresler, satırlar ve lotlar
    /// yerel SQL Server Compact dosyasında (clsTools.MyConnect) sipariş satırı ID'sine bağlı tutulur; ekran yeniden
    /// açıldığında geri okunur, kayıt ya da vazgeçince silinir. Tablolar ilk kullanımda açılır.</summary>
    public sealed class clsHafizaIslemi
    {
        static readonly object __kilit = new object();
        static clsHafizaIslemi __ornek;
        /// <summary>
        /// Creation is lazy and under a lock, so the constructor and its CREATE TABLE statements
        /// run at most once per process, however many threads ask at once.
        /// </summary>
        public static clsHafizaIslemi Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsHafizaIslemi();
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// The results of the three CREATE TABLE commands are discarded, so construction goes on
        /// whatever they return.
        /// </summary>
        clsHafizaIslemi()
        {
            Calistir("CREATE TABLE ADRES_KAYIT (ADRES_ID int, KISA_ADRES nvarchar(250), UZUN_ADRES nvarchar(500), SATIR_ID int, BIRIM_ID int, GC bit, GUI nvarchar(50))");
            Calistir("CREATE TABLE SATIR_KAYIT (ADRES_GUI nvarchar(50), SATIR_ID int, BIRIM_ID int, BIRIM nvarchar(50), KODU nvarchar(50), ACIKLAMASI nvarchar(250), ISTENILEN float, YUKLENEN float, GUI nvarchar(50))");
            Calistir("CREATE TABLE LOT_KAYIT (SATIR_GUI nvarchar(50), LOT_NO nvarchar(50), ACIKLAMA nvarchar(250), MIKTAR float, YUKLENECEK float, DURUM bit, BIRIM_ID int, BIRIM nvarchar(50), SKT datetime, GUI nvarchar(50))");
        }

        bool Calistir(string komut, params KomutArgumanlari_[] argumanlar)
        {
            return MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, komut, CommandType.Text, argumanlar);
        }

        DataTable Getir(string komut, params KomutArgumanlari_[] argumanlar)
        {
            return MyConnect.Instance.CeExecuteReader(clsTools.MyConnect, komut, CommandType.Text, argumanlar);
        }

        /// <summary>
        /// Builds the text of an SQL IN list. Each ID goes through _ToIntegerR before joining, so
        /// ["12", "7"] becomes "12,7". An empty list becomes "0", which keeps the query valid as
        /// "IN (0)".
        /// </summary>
        static string Liste(List<string> satirIDleri)
        {
            return string.Join(",", satirIDleri.Select(x => x._ToIntegerR().ToString()).DefaultIfEmpty("0").ToArray());
        }

        static KomutArgumanlari_ Arguman(string ad, object deger)
        {
            // A null value becomes an empty string, so every parameter has a value and null text
            // fields are stored as "".
            return new KomutArgumanlari_ { ParametreAdi = ad, Parametre = deger ?? "" };
        }

        public void adresKayit(clsAdresler adres, int satirID)
        {
            // The address GUI saved here is the key that SATIR_KAYIT.ADRES_GUI and the
            // single-address overload of adresKayitSil use.
            Calistir("INSERT INTO ADRES_KAYIT (ADRES_ID, KISA_ADRES, UZUN_ADRES, SATIR_ID, BIRIM_ID, GC, GUI) VALUES (@ADRES_ID, @KISA_ADRES, @UZUN_ADRES, @SATIR_ID, @BIRIM_ID, @GC, @GUI)",
                Arguman("@ADRES_ID", adres.AdresID), Arguman("@KISA_ADRES", adres.KisaAdres), Arguman("@UZUN_ADRES", adres.UzunAdres), Arguman("@SATIR_ID", satirID),
                Arguman("@BIRIM_ID", adres.BirimId), Arguman("@GC", adres.gc), Arguman("@GUI", adres.Gui));
        }

        /// <summary>Satırın bütün adreslerini, o adreslerdeki satır ve lot kayıtlarıyla siler.</summary>
        public void adresKayitSil(int satirID)
        {
            // The lots are deleted first because they are found through the GUIs of the
            // SATIR_KAYIT rows deleted on the next line. The condition ADRES_GUI <> '' limits this
            // to line records tied to an address, so line records saved with an empty address GUI
            // survive.
            lotKayitlariniSil("SATIR_ID = @SATIR_ID AND ADRES_GUI <> ''", Arguman("@SATIR_ID", satirID));
            Calistir("DELETE FROM SATIR_KAYIT WHERE SATIR_ID = @SATIR_ID AND ADRES_GUI <> ''", Arguman("@SATIR_ID", satirID));
            Calistir("DELETE FROM ADRES_KAYIT WHERE SATIR_ID = @SATIR_ID", Arguman("@SATIR_ID", satirID));
        }

        /// <summary>Satırın tek bir adresini (adres GUI'si), o adresteki satır ve lot kayıtlarıyla siler.</summary>
        public void adresKayitSil(int satirID, string adresGui)
        {
            // The same lots-then-lines-then-address order as the overload above, limited to one
            // address GUI.
            lotKayitlariniSil("SATIR_ID = @SATIR_ID AND ADRES_GUI = @ADRES_GUI", Arguman("@SATIR_ID", satirID), Arguman("@ADRES_GUI", adresGui));
            Calistir("DELETE FROM SATIR_KAYIT WHERE SATIR_ID = @SATIR_ID AND ADRES_GUI = @ADRES_GUI", Arguman("@SATIR_ID", satirID), Arguman("@ADRES_GUI", adresGui));
            Calistir("DELETE FROM ADRES_KAYIT WHERE SATIR_ID = @SATIR_ID AND GUI = @ADRES_GUI", Arguman("@SATIR_ID", satirID), Arguman("@ADRES_GUI", adresGui));
        }

        /// <summary>Sütunlar: ADRES_ID, KISA_ADRES, UZUN_ADRES, SATIR_ID, BIRIM_ID, GC, GUI.</summary>
        public DataTable adresKayitlariGetir(List<string> satirIDleri)
        {
            return Getir("SELECT ADRES_ID, KISA_ADRES, UZUN_ADRES, SATIR_ID, BIRIM_ID, GC, GUI FROM ADRES_KAYIT WHERE SATIR_ID IN (" + Liste(satirIDleri) + ")");
        }

        public void satirKayit(clsSatirlar satir, string adresGui)
        {
            // adresGui may be null or empty (Arguman stores null as ""). Such rows are the ones
            // that the all-address overload of adresKayitSil leaves in place.
            Calistir("INSERT INTO SATIR_KAYIT (ADRES_GUI, SATIR_ID, BIRIM_ID, BIRIM, KODU, ACIKLAMASI, ISTENILEN, YUKLENEN, GUI) VALUES (@ADRES_GUI, @SATIR_ID, @BIRIM_ID, @BIRIM, @KODU, @ACIKLAMASI, @ISTENILEN, @YUKLENEN, @GUI)",
                Arguman("@ADRES_GUI", adresGui), Arguman("@SATIR_ID", satir.ID), Arguman("@BIRIM_ID", satir.Birim_Id), Arguman("@BIRIM", satir.Birim), Arguman("@KODU", satir.Kodu),
                Arguman("@ACIKLAMASI", satir.Aciklamasi), Arguman("@ISTENILEN", satir.IstenilenMiktar), Arguman("@YUKLENEN", satir.YuklenenMiktar), Arguman("@GUI", satir.Gui));
        }

        /// <summary>Satırın bütün satır kayıtlarını lotlarıyla siler.</summary>
        public void satirKayitSil(int satirID)
        {
            // Removes every line record of the order line, with or without an address, together
            // with its lots. ADRES_KAYIT is left untouched.
            lotKayitlariniSil("SATIR_ID = @SATIR_ID", Arguman("@SATIR_ID", satirID));
            Calistir("DELETE FROM SATIR_KAYIT WHERE SATIR_ID = @SATIR_ID", Arguman("@SATIR_ID", satirID));
        }

        public bool satirKayitVarMi(List<string> satirIDleri)
        {
            // COUNT(*) yields one row, so the result is true only when that count is above zero.
            // An empty ID list counts rows with SATIR_ID 0.
            return Getir("SELECT COUNT(*) FROM SATIR_KAYIT WHERE SATIR_ID IN (" + Liste(satirIDleri) + ")").Rows.Cast<DataRow>().Any(x => x[0]._ToIntegerR() > 0);
        }

        /// <summary>Sütunlar: ADRES_GUI, SATIR_ID, BIRIM_ID, BIRIM, KODU, ACIKLAMASI, ISTENILEN, YUKLENEN, GUI.</summary>
        public DataTable satirKayitlariGetir(List<string> satirIDleri)
        {
            return Getir("SELECT ADRES_GUI, SATIR_ID, BIRIM_ID, BIRIM, KODU, ACIKLAMASI, ISTENILEN, YUKLENEN, GUI FROM SATIR_KAYIT WHERE SATIR_ID IN (" + Liste(satirIDleri) + ")");
        }

        public void lotKayit(List<clsSeriLotlar> lotlar, string satirGui)
        {
            // A null list inserts nothing. Each lot is a separate INSERT under the same satirGui.
            foreach (clsSeriLotlar lot in lotlar ?? new List<clsSeriLotlar>())
                Calistir("INSERT INTO LOT_KAYIT (SATIR_GUI, LOT_NO, ACIKLAMA, MIKTAR, YUKLENECEK, DURUM, BIRIM_ID, BIRIM, SKT, GUI) VALUES (@SATIR_GUI, @LOT_NO, @ACIKLAMA, @MIKTAR, @YUKLENECEK, @DURUM, @BIRIM_ID, @BIRIM, @SKT, @GUI)",
                    Arguman("@SATIR_GUI", satirGui), Arguman("@LOT_NO", lot.LotNo), Arguman("@ACIKLAMA", lot.Aciklama), Arguman("@MIKTAR", lot.Miktar), Arguman("@YUKLENECEK", lot.YuklenecekMiktar),
                    Arguman("@DURUM", lot.Durum), Arguman("@BIRIM_ID", lot.BirimID), Arguman("@BIRIM", lot.Birim), Arguman("@SKT", lot.SKT), Arguman("@GUI", lot.Gui));
        }

        public void lotKayitSil(string satirGui)
        {
            // Removes every lot of one line record, matched by that record's GUI.
            Calistir("DELETE FROM LOT_KAYIT WHERE SATIR_GUI = @SATIR_GUI", Arguman("@SATIR_GUI", satirGui));
        }

        /// <summary>Sütunlar: LOT_NO, ACIKLAMA, MIKTAR, YUKLENECEK, DURUM, BIRIM_ID, BIRIM, SKT, GUI.</summary>
        public DataTable lotKayitlariGetir(string satirGui)
        {
            return Getir("SELECT LOT_NO, ACIKLAMA, MIKTAR, YUKLENECEK, DURUM, BIRIM_ID, BIRIM, SKT, GUI FROM LOT_KAYIT WHERE SATIR_GUI = @SATIR_GUI", Arguman("@SATIR_GUI", satirGui));
        }

        void lotKayitlariniSil(string satirKosulu, params KomutArgumanlari_[] argumanlar)
        {
            // satirKosulu is pasted into the SQL, and its parameters travel in argumanlar. Each
            // matching SATIR_KAYIT GUI leads to one DELETE on LOT_KAYIT.
            foreach (DataRow dr in Getir("SELECT GUI FROM SATIR_KAYIT WHERE " + satirKosulu, argumanlar).Rows)
                lotKayitSil(dr[0]._ToString());
        }
    }
}
