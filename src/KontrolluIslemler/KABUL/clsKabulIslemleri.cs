/*
 * Reads warehouse data for the receiving, shipment, request and depot slip screens through one
 * lazily created shared instance, and defines the classes those screens fill. Each query targets
 * tables whose names embed the current user's firm code, and stock queries filter by the user's
 * depot. Unit lookups go through BirimOku, which returns the first matching row as a clsBarkodOku,
 * and LotGetir uses one to turn stored base quantities into the requested unit. Order and request
 * line reads share Satirlar, which subtracts quantities already posted on slips that are neither
 * cancelled nor deleted, and keeps only lines with something left.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EVSAZO.KontrolluIslemler.KABUL
{
    /// <summary>Mal kabul, sevkiyat, talep ve depo fişi ekranlarının ortak okumaları: okutulan ürün ve birimi,
    /// sipariş ve talep satırları, depodaki, adresteki ve lottaki miktarlar.</summary>
    public sealed class clsKabulIslemler
    {
        /// <summary>
        /// Lock object for creating the single instance, so concurrent first calls create only one.
        /// </summary>
        private static object __kilit = new Object();
        private static clsKabulIslemler __ornek;

        /// <summary>
        /// Every read takes the lock, not only the first; once the instance exists it is just
        /// returned.
        /// </summary>
        public static clsKabulIslemler Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsKabulIslemler();
                    return __ornek;
                }
            }
        }

        /// <summary>
        /// Read on each use, so table names follow the firm of the user logged in when the query
        /// runs, not when the instance was created.
        /// </summary>
        string FirmaKodu { get { return clsTools.User.firmaBilgileri.FirmaKodu; } }

        /// <summary>
        /// Builds the unit-plus-material query around the caller's WHERE clause and returns only
        /// the first row; an empty result gives null. The category comes from a left join, so a
        /// material without a category still matches.
        /// </summary>
        clsBarkodOku BirimOku(string kosul, params KomutArgumanlari_[] argumanlar)
        {
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT MB.ID, MB.ITEM_ID, MB.CARPAN1, MB.CARPAN2, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.SERI_LOT, KT.ACIKLAMA
                FROM LANRERO_{0}_MALZEME_BIRIMI AS MB INNER JOIN LANRERO_{0}_MALZEME AS MZ ON MB.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID
                WHERE {1}", FirmaKodu, kosul), CommandType.Text, argumanlar).Rows)
            {
                // Returning inside the loop stops at the first row; the query has no ORDER BY, so
                // when several units match, which one comes back is not fixed.
                return new clsBarkodOku
                {
                    BIRIMID = dr[0]._ToIntegerR(),
                    ITEMID = dr[1]._ToIntegerR(),
                    CARPAN1 = dr[2]._ToDoubleR(),
                    CARPAN2 = dr[3]._ToDoubleR(),
                    KODU = dr[4]._ToString(),
                    ACIKLAMASI = dr[5]._ToString(),
                    BIRIM = dr[6]._ToString(),
                    SERILOT = dr[7]._ToBooleanR(),
                    KATEGORI = dr[8]._ToString()
                };
            }
            return null;
        }

        /// <summary>Okutulan barkodun ürün birimi; barkod tanımlı değilse null (çağıranlar o zaman lot numarası olarak arar).</summary>
        public clsBarkodOku urunGetir(string barkod)
        {
            // Matches barcodes that start with the scanned text, so a partial scan can match
            // several units; a null barcode is sent as an empty string rather than a null
            // parameter.
            return BirimOku(string.Format("MB.ID IN (SELECT BIRIM_ID FROM LANRERO_{0}_BARKOD WHERE BARKOD LIKE @BARKOD + '%')", FirmaKodu),
                new KomutArgumanlari_ { Parametre = barkod ?? string.Empty, ParametreAdi = "@BARKOD" });
        }

        public clsBarkodOku urunBirimGetir(int birimID)
        {
            // birimID is an int, so it is written straight into the clause.
            return BirimOku("MB.ID = " + birimID);
        }

        /// <summary>Ürün kritik stok takibinde mi (kaydederken depo miktarı kritik miktarla karşılaştırılır).</summary>
        public bool KritikStokMu(int itemID)
        {
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT KRITIK_STOK FROM LANRERO_{0}_MALZEME WHERE ID = {1}", FirmaKodu, itemID))._ToBooleanR();
        }

        public string AmbarGetir(int ambarID)
        {
            // Formats the depot as "(code) description" for display.
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT '(' + KODU + ') ' + ACIKLAMASI FROM LANRERO_AMBARLAR WHERE ID = {0}", ambarID))._ToString();
        }

        /// <summary>Ürünün bu adreste (bölümde) kalan miktarı var mı.</summary>
        public bool AdresteUrunVarMi(int itemID, int bolumID)
        {
            // Sums open (DURUM = 0) address movements in base quantity: rows with G_C = 0 add
            // MIKTAR*CARPAN_2/CARPAN_1 and all others subtract it. Example: 10 in at a ratio of 12
            // and 60 out at a ratio of 1 give 120 - 60 = 60, which is above 0, so the result is
            // true.
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT SUM(CASE G_C WHEN 0 THEN MIKTAR * CARPAN_2 / CARPAN_1 ELSE MIKTAR * CARPAN_2 / CARPAN_1 * -1 END) FROM LANRERO_{0}_ADRES_SATIRLARI WHERE ADRESID = {1} AND ITEM_ID = {2} AND AMBAR_ID = {3} AND DURUM = 0",
                FirmaKodu, bolumID, itemID, clsTools.User.ambarBilgileri.DEPO_ID))._ToDoubleR() > 0;
        }

        /// <summary>Okutulan lotun depodaki (bolumID &gt; 0 ise o adresteki) kalan miktarı, birimID biriminde; lot yoksa boş liste.</summary>
        public List<clsSeriLotlar> LotGetir(string lotNo, int itemID, int bolumID, int birimID)
        {
            List<clsSeriLotlar> lotlar = new List<clsSeriLotlar>();
            // The target unit supplies the conversion ratio and the unit name; an unknown unit ID
            // returns an empty list without querying lots.
            clsBarkodOku birim = urunBirimGetir(birimID);
            if (birim == null)
                return lotlar;
            // With an address, that address's movements are summed as in AdresteUrunVarMi; without
            // one, base quantities come from the firm's LotListesi view. Both branches end in AND
            // or WHERE so the shared item, depot and lot filter can be appended; {3} is used only
            // by the address branch.
            string sorgu = bolumID > 0
                ? "SELECT LOT_NO, SKT, SUM(CASE G_C WHEN 0 THEN MIKTAR * CARPAN_2 / CARPAN_1 ELSE MIKTAR * CARPAN_2 / CARPAN_1 * -1 END) FROM LANRERO_{0}_ADRES_SATIRLARI WHERE ADRESID = {3} AND DURUM = 0 AND "
                : "SELECT LOT_NO, SKT, SUM([ANA MİKTAR]) FROM LotListesi{0} WHERE ";
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(sorgu + "ITEM_ID = {1} AND AMBAR_ID = {2} AND LOT_NO = @LOT_NO GROUP BY LOT_NO, SKT",
                FirmaKodu, itemID, clsTools.User.ambarBilgileri.DEPO_ID, bolumID), CommandType.Text, new KomutArgumanlari_ { Parametre = lotNo ?? string.Empty, ParametreAdi = "@LOT_NO" }).Rows)
            {
                // Converts base quantity to the target unit: 120 base with CARPAN2 = 12 and
                // CARPAN1 = 1 gives 120 / 12 = 10.
                double miktar = dr[2]._ToDoubleR() / (birim.CARPAN2 / birim.CARPAN1);
                // Lots that are used up or negative are left out; the amount to load starts at the
                // whole remaining quantity, and each entry gets a fresh Gui.
                if (miktar > 0)
                    lotlar.Add(new clsSeriLotlar { LotNo = dr[0]._ToString(), SKT = dr[1]._ToDateTimeR(), Miktar = miktar, YuklenecekMiktar = miktar, Birim = birim.BIRIM, BirimID = birimID, Tarih = DateTime.Now, Gui = Guid.NewGuid().ToString() });
            }
            return lotlar;
        }

        /// <summary>Ürünün depodaki miktarı, birimID biriminde.</summary>
        public double MiktarGetir(int itemID, int birimID)
        {
            // Sums stock view rows other than type 12 for the user's depot and divides by the
            // unit's CARPAN2/CARPAN1 ratio. ISNULL makes an item with no rows give 0, but an
            // unknown birimID makes the subquery null and so the whole result null.
            return MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, string.Format("SELECT ISNULL(SUM([BIRIM ADET]), 0) / (SELECT CARPAN2 / CARPAN1 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ID = {3}) FROM LANRERO_VW_{0}_STOK WHERE TURU <> 12 AND AMBAR_ID = {1} AND ITEM_ID = {2}",
                FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, itemID, birimID))._ToDoubleR();
        }

        /// <summary>Seçilen siparişlerin (virgülle ayrılmış ID'ler) henüz karşılanmamış satırları; IM = kalan miktar.</summary>
        public List<clsOkunanUrun> SipSatirlar(string ids)
        {
            // Order lines compare SS.MIKTAR with the slip lines linked through SIPARIS_SATIR_ID,
            // with no extra slip type filter.
            return Satirlar("SIPARIS_S", "SIPARIS_B", "SS.MIKTAR", "SIPARIS_SATIR_ID", "", ids);
        }

        /// <summary>Seçilen ambarlar arası taleplerin henüz gönderilmemiş satırları; IM = kalan miktar.</summary>
        public List<clsOkunanUrun> TalepSatirlar(string ids)
        {
            // Request lines use the requested quantity, and only slip lines of types 51 and 22
            // count as already sent.
            return Satirlar("AMBARLARARASI_TALEP_S", "AMBARLARARASI_TALEP_B", "SS.ISTENEN_MIKTAR", "AMBAR_TALEP_S", " AND FS.TURU IN (51, 22)", ids);
        }

        /// <summary>
        /// Table and column names go into the SQL as text, so callers pass fixed names; a non-empty
        /// fisKosulu must begin with a space and AND.
        /// </summary>
        List<clsOkunanUrun> Satirlar(string satirTablosu, string baslikTablosu, string miktar, string fisSatiri, string fisKosulu, string ids)
        {
            // Keeps only the comma-separated entries that parse as int, so " 5, x,7" becomes
            // "5,7".
            string idler = string.Join(",", (ids ?? "").Split(',').Select(x => x.Trim()).Where(x => { int n; return int.TryParse(x, out n); }).ToArray());
            List<clsOkunanUrun> liste = new List<clsOkunanUrun>();
            // Remaining quantity is the line quantity minus the sum of linked slip lines whose
            // header is neither cancelled nor deleted, with ISNULL turning no such lines into 0.
            // Example: ordered 100, with 30 and 20 posted, gives 50.
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT SS.ID, SS.BASLIK_ID, SS.ITEM_ID, SS.BIRIM_ID, MZ.SERI_LOT, MB.CARPAN1, MB.CARPAN2, KT.ACIKLAMA, MZ.KODU, MZ.ACIKLAMASI, MB.KODU,
                {3} - ISNULL((SELECT SUM(FS.MIKTAR) FROM LANRERO_{0}_FSATIR AS FS LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB ON FS.BASLIK_ID = FB.ID WHERE FS.{4} = SS.ID AND FB.IPTAL_EDEN IS NULL AND FB.SILEN_KULLANICI IS NULL{5}), 0), SB.FIS_NO, MZ.KRITIK_STOK
                FROM LANRERO_{0}_{1} AS SS LEFT OUTER JOIN LANRERO_{0}_{2} AS SB ON SS.BASLIK_ID = SB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON SS.ITEM_ID = MZ.ID
                LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON SS.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT ON MZ.KATEGORI_ID = KT.ID
                WHERE SS.BASLIK_ID IN ({6}) ORDER BY SS.BASLIK_ID, SS.ID", FirmaKodu, satirTablosu, baslikTablosu, miktar, fisSatiri, fisKosulu, idler), CommandType.Text).Rows)
            {
                // Lines that are fully or over met are dropped: 100 ordered with 100 posted gives
                // 0 and is skipped.
                if (dr[11]._ToDoubleR() <= 0)
                    continue;
                // The child lists start empty so screens can add to them without null checks; rows
                // arrive in header order, then line ID order.
                liste.Add(new clsOkunanUrun
                {
                    SiparisSatirID = dr[0]._ToIntegerR(),
                    SiparisBaslikID = dr[1]._ToIntegerR(),
                    ItemID = dr[2]._ToIntegerR(),
                    BirimID = dr[3]._ToIntegerR(),
                    SeriLot = dr[4]._ToBooleanR(),
                    Carpan1 = dr[5]._ToDoubleR(),
                    Carpan2 = dr[6]._ToDoubleR(),
                    Kategori = dr[7]._ToString(),
                    Kodu = dr[8]._ToString(),
                    Aciklamasi = dr[9]._ToString(),
                    Birim = dr[10]._ToString(),
                    IM = dr[11]._ToDoubleR(),
                    YM = 0,
                    SipNo = dr[12]._ToString(),
                    KritikStok = dr[13]._ToBooleanR(),
                    AciklamaEk = "",
                    Satirlar = new List<clsSatirlar>(),
                    Adresler = new List<clsAdresler>()
                });
            }
            return liste;
        }
    }

    public class clsBaslik
    {
        public int ID { get; set; }
        public string FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public List<clsAdresler> Adresler { get; set; }
    }

    public class clsAdresler
    {
        public int AdresID { get; set; }
        public string KisaAdres { get; set; }
        public string UzunAdres { get; set; }
        /// <summary>
        /// Computed on each read as the sum of YuklenenMiktar over Satirlar; Satirlar must be set
        /// before this is read, or Sum throws.
        /// </summary>
        public double Miktar { get { return Satirlar.Sum(x => x.YuklenenMiktar); } }
        public int BirimId { get; set; }
        public int UrunID { get; set; }
        public bool gc { get; set; }
        public int AmbarID { get; set; }
        public string Gui { get; set; }
        public bool Durum { get; set; }

        public List<clsSatirlar> Satirlar { get; set; }
    }

    public class clsSatirlar
    {
        public int ID { get; set; }
        public int Item_ID { get; set; }
        public int Birim_Id { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public double IstenilenMiktar { get; set; }
        public double YuklenenMiktar { get; set; }
        public string Birim { get; set; }
        public bool Serilot { get; set; }
        public int BaslikID { get; set; }
        public int SecilenSatir { get; set; }
        public string Gui { get; set; }

        public List<clsSeriLotlar> SeriLotlar { get; set; }
    }

    public class clsSeriLotlar
    {
        public int ID { get; set; }
        public int GIRIS_ID { get; set; }
        public string LotNo { get; set; }
        public string Aciklama { get; set; }
        public double Miktar { get; set; }
        public double YuklenecekMiktar { get; set; }
        public bool Durum { get; set; }
        public string Birim { get; set; }
        public string FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public int BirimID { get; set; }
        public DateTime SKT { get; set; }
        /// <summary>
        /// Built from the lot number followed by SKT as converted by clsTools.TarihiSayiya, so the
        /// same lot with a different SKT gives a different barcode.
        /// </summary>
        public string BARKOD_NO { get { return LotNo + clsTools.TarihiSayiya(SKT)._ToString(); } }
        public string Gui { get; set; }

        
    }
}
