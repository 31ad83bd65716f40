/*
 * Defines the row types for order headers, order lines and scanned items, and a single shared
 * query class that fills them from per-company SQL tables whose names embed
 * clsTools.User.firmaBilgileri.FirmaKodu. The Siparisler_ overloads return headers that still have
 * at least one line with quantity left to process. Satirlar takes header IDs as a comma-separated
 * string, matching the ID values those headers carry, and returns their lines with the remaining
 * quantity in IM. SatirGetir resolves a barcode or a unit ID to one item/unit record. Every query
 * reads the current user from clsTools.User at call time, and the shared instance itself keeps no
 * data between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EVSAZO.OrtakClasslar;

namespace EVSAZO.PratikKontrolluIslemler
{
    /// <summary>
    /// One order header as built by every Siparisler_ overload, with fields mapped from columns ID,
    /// FIS_NO, TARIH, ACIKLAMASI, BIREBIR, CARI_ID and BELGE_NO; _Sec and R are not set by those
    /// methods.
    /// </summary>
    public class clsIslemler
    {
        public int ID { get; set; }

        public bool _Sec { get; set; }

        public int CariID { get; set; }

        public bool Birebir { get; set; }

        /// <summary>
        /// Derived on every read: "EVET" when _Sec is true, "HAYIR" when it is false.
        /// </summary>
        public string Sec
        {
            get
            {
                return !_Sec ? "HAYIR" : "EVET";
            }
        }

        public string SiparisNo { get; set; }

        public string BELGE_NO { get; set; }

        public DateTime Tarih { get; set; }

        public string Cari { get; set; }

        public string R { get; set; }
    }

    /// <summary>
    /// One order line as built by Satirlar, which fills the identity, item, unit and quantity
    /// fields, sets YM to 0 and gives each of the three lists a new empty instance; the price, tax,
    /// reserve and SevkiyatSatirID fields are left at their defaults there.
    /// </summary>
    public class clsSatirlar
    {
        public int ID { get; set; }

        public int ItemID { get; set; }

        public int BirimID { get; set; }

        public string Kodu { get; set; }

        public string Aciklamasi { get; set; }

        /// <summary>
        /// Satirlar loads the line's MIKTAR here and then subtracts the summed slip quantities, so
        /// it holds the quantity still open; e.g. 10 ordered and 4 on slips gives 6.
        /// </summary>
        public double IM { get; set; }

        public double YM { get; set; }

        public string Birim { get; set; }

        public bool Serilot { get; set; }

        public int BaslikID { get; set; }

        public List<clsSeriLot> SeriLotlar { get; set; }

        public List<clsAdresSatiri> Adresler { get; set; }

        public List<clsOkutulanlar> Paletler { get; set; }

        public string MusteriStokKodu { get; set; }

        public double BIRIM_FIYAT { get; set; }

        public double KDV { get; set; }

        public double KDV_ORAN { get; set; }

        public double STHAR_DOVFIAT { get; set; }

        public double STHAR_DOVTIP { get; set; }

        public double REZERVE_AYRILACAK_MKT { get; set; }

        public int REZERV_SIPARIS_SATIR_ID { get; set; }

        public int SevkiyatSatirID { get; set; }
    }

    /// <summary>
    /// Element type of clsSatirlar.Paletler; Satirlar only creates the empty list, and nothing in
    /// this class adds items to it.
    /// </summary>
    public class clsOkutulanlar
    {
        public int ID { get; set; }

        public string PaletNo { get; set; }

        public int Miktar { get; set; }
    }

    /// <summary>
    /// Item/unit record returned by SatirGetir; both overloads fill the same fields from the same
    /// column order and start YM at 0 with empty SeriLotlar and Adresler lists.
    /// </summary>
    public class clsOkunan
    {
        public int BirimID { get; set; }

        public int ItemID { get; set; }

        /// <summary>
        /// Copied from CARPAN1 and CARPAN2 of the looked-up unit row.
        /// </summary>
        public double Carpan1 { get; set; }

        public double Carpan2 { get; set; }

        public double YM { get; set; }

        public string Kategori { get; set; }

        public string Kodu { get; set; }

        public string Aciklamasi { get; set; }

        public string Birim { get; set; }

        public bool SeriLot { get; set; }

        /// <summary>
        /// Code of the unit referenced by the item's ANABIRIM_ID, while Birim is the code of the
        /// looked-up unit itself, so the two differ whenever that unit is not the item's main unit.
        /// </summary>
        public string AnaBirim { get; set; }

        public List<clsAdresSatiri> Adresler { get; set; }

        public List<clsSeriLot> SeriLotlar { get; set; }
    }

    /// <summary>
    /// Shared query class reached through Ornekle; it has no instance fields, so every method
    /// builds its result from the database and clsTools.User alone.
    /// </summary>
    public sealed class clsKontrolluIslemler
    {
        private static readonly Object __kilit = new object();

        private static clsKontrolluIslemler __ornek;

        public static clsKontrolluIslemler Ornekle
        {
            get
            {
                // The lock is taken on every read, not just the first, so two threads cannot both
                // see null and each create an instance.
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsKontrolluIslemler();

                    return __ornek;
                }
            }
        }

        /// <summary>
        /// Two queries. The first finds header IDs with at least one open line; the second loads
        /// display data for every header of this depot, type, date range and user. Only headers
        /// present in both results are kept, and the second query's sort order is preserved.
        /// </summary>
        internal List<clsIslemler> Siparisler_(int Turu, DateTime _dt1, DateTime _dt2, int AmbarID, bool sirala)
        {
            List<clsIslemler> _liste = new List<clsIslemler>();

            List<int> _siparisIDLeri = new List<int>();
            // The IRS block sums, per order line, the quantities on slips of TUR 3 or 7 at this
            // depot that are neither deleted nor cancelled. A line is open when its MIKTAR exceeds
            // that sum, with no slips counting as 0: ordered 10 with slips of 4 and 6 gives 10 >
            // 10, false, so closed; with only the 4 it is open. Headers closed by hand, deleted or
            // cancelled are excluded.
            string _kmt = string.Format("WITH IRS AS " +
                                        "(SELECT FS.SIPARIS_SATIR_ID, SUM(FS.MIKTAR) MKT FROM LANRERO_{0}_FBASLIK AS FB WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_FSATIR FS WITH(NOLOCK) ON  FB.ID=FS.BASLIK_ID WHERE FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FS.SIPARIS_SATIR_ID IS NOT NULL AND FB.TUR IN (3, 7) AND FS.AMBAR_ID = {1} GROUP BY FS.SIPARIS_SATIR_ID) " +
                                        "SELECT DISTINCT FS.BASLIK_ID FROM LANRERO_{0}_SIPARIS_S AS FS WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_SIPARIS_B AS FB WITH(NOLOCK) ON FS.BASLIK_ID = FB.ID " +
                                        "LEFT OUTER JOIN IRS SS ON  SS.SIPARIS_SATIR_ID=FS.ID WHERE FB.MANUEL_KAPAT = 0 AND FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FB.AMBAR_ID = {1} AND FB.TUR = {2} AND DEPO_PERSONELI = {3} AND FB.TARIH BETWEEN @dt1 AND @dt2 " +
                                        " AND FS.MIKTAR>ISNULL(SS.MKT, 0)", clsTools.User.firmaBilgileri.FirmaKodu, AmbarID, Turu, clsTools.User.ID);
            // The dates go in as @dt1/@dt2 parameters, and BETWEEN includes both ends of the
            // range.
            DataTable _dtx = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text,
                new KomutArgumanlari_
                {
                    Parametre = _dt1,
                    ParametreAdi = "@dt1"
                },
                new KomutArgumanlari_
                {
                    Parametre = _dt2,
                    ParametreAdi = "@dt2"
                });

            foreach (DataRow _dr in _dtx.Rows)
            {
                _siparisIDLeri.Add(_dr[0]._ToIntegerR());
            }

            // This query carries none of the open-line or closure conditions; the Contains check
            // below is what limits the result to the headers found by the first query.
            _kmt = string.Format("SELECT FB.ID, FB.FIS_NO, FB.TARIH, CR.ACIKLAMASI, BIREBIR, FB.CARI_ID, FB.BELGE_NO FROM LANRERO_{2}_SIPARIS_B AS FB WITH(NOLOCK) " +
                                        "LEFT OUTER JOIN LANRERO_{2}_CARILER AS CR WITH(NOLOCK) ON FB.CARI_ID = CR.ID WHERE FB.AMBAR_ID = {0} " +
                                        "AND FB.TUR = {1} AND FB.TARIH BETWEEN @dt1 AND @dt2 AND DEPO_PERSONELI = {3}",
                                        AmbarID, Turu, clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ID);

            // Ordinal sort: column 2 is FIS_NO and column 7 is BELGE_NO.
            _kmt += " ORDER BY " + (sirala ? "2" : "7");

            _dtx = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text,
                new KomutArgumanlari_
                {
                    Parametre = _dt1,
                    ParametreAdi = "@dt1"
                },
                new KomutArgumanlari_
                {
                    Parametre = _dt2,
                    ParametreAdi = "@dt2"
                });

            foreach (DataRow _dr in _dtx.Rows)
            {
                // A linear search of the ID list, run once for each header row.
                if (_siparisIDLeri.Contains(_dr[0]._ToIntegerR()))
                    _liste.Add(new clsIslemler()
                    {
                        ID = _dr[0]._ToIntegerR(),
                        SiparisNo = _dr[1]._ToString(),
                        Tarih = _dr[2]._ToDateTimeR(),
                        Cari = _dr[3]._ToString(),
                        Birebir = _dr[4]._ToBooleanR(),
                        CariID = _dr[5]._ToIntegerR(),
                        BELGE_NO = _dr[6]._ToString()
                    });
            }

            _siparisIDLeri = null;

            return _liste;
        }

        /// <summary>
        /// Search overload: instead of a date range, a header qualifies when BELGE_NO or FIS_NO
        /// contains any space-separated token of arama. A null arama throws at the first Split.
        /// </summary>
        internal List<clsIslemler> Siparisler_(int Turu, string arama, int AmbarID, bool sirala)
        {
            string _ara = string.Empty;
            List<KomutArgumanlari_> _argumanlar = new List<KomutArgumanlari_>();
            _argumanlar.Add(new KomutArgumanlari_ { Parametre = arama, ParametreAdi = "@arama" });

            // Each token gets its own parameter @arama0, @arama1, and so on. For "A12 B7" the
            // condition becomes the BELGE_NO and FIS_NO LIKE tests on @arama0, then OR, then the
            // same tests on @arama1. An empty token, from an empty arama or from two spaces in a
            // row, yields LIKE '%%', which matches any non-null value.
            for (int i = 0; i < arama.Split(' ').Length; i++)
            {
                _ara += string.Format("FB.BELGE_NO LIKE '%' + @arama{0} + '%' OR FB.FIS_NO LIKE '%' + @arama{0} + '%'", i);
                _argumanlar.Add(new KomutArgumanlari_ { Parametre = arama.Split(' ')[i], ParametreAdi = "@arama" + i });

                if (arama.Split(' ').Length - 1 != i)
                    _ara += " OR ";
            }

            List<clsIslemler> _liste = new List<clsIslemler>();
            List<string> _irsSiparisIDLeri = new List<string>();
            // The token conditions are wrapped in parentheses so that their ORs stay inside the
            // AND chain of the other filters. The open-line test is the same as in the date
            // overload.
            string _kmt = string.Format("WITH IRS AS " +
                                        "(SELECT FS.SIPARIS_SATIR_ID, SUM(FS.MIKTAR) MKT FROM LANRERO_{0}_FBASLIK AS FB WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_FSATIR FS WITH(NOLOCK) ON  FB.ID=FS.BASLIK_ID WHERE FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FS.SIPARIS_SATIR_ID IS NOT NULL AND FB.TUR IN (3, 7) AND FS.AMBAR_ID = {1} GROUP BY FS.SIPARIS_SATIR_ID) " +
                                        "SELECT DISTINCT FS.BASLIK_ID FROM LANRERO_{0}_SIPARIS_S AS FS WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_SIPARIS_B AS FB WITH(NOLOCK) ON FS.BASLIK_ID = FB.ID " +
                                        "LEFT OUTER JOIN IRS SS ON  SS.SIPARIS_SATIR_ID=FS.ID WHERE FB.MANUEL_KAPAT = 0 AND FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FB.AMBAR_ID = {1} AND FB.TUR = {2} AND DEPO_PERSONELI = {3} AND ({4}) " +
                                        "AND FS.MIKTAR>ISNULL(SS.MKT, 0)", clsTools.User.firmaBilgileri.FirmaKodu, AmbarID, Turu, clsTools.User.ID, _ara);

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text,
                                    _argumanlar.ToArray())
                                    .Rows)
            {
                // IDs are kept as strings so they can be joined directly into the IN list below.
                _irsSiparisIDLeri.Add(_dr[0]._ToString());
            }

            // Returning here when nothing matched avoids sending an IN clause with an empty list.
            if (_irsSiparisIDLeri.Count == 0)
                return _liste;

            // The first query has already applied the depot, type, user and search filters, so
            // this query selects by ID alone.
            _kmt = string.Format("SELECT FB.ID, FB.FIS_NO, FB.TARIH, CR.ACIKLAMASI, BIREBIR, FB.CARI_ID, FB.BELGE_NO FROM LANRERO_{0}_SIPARIS_B AS FB WITH(NOLOCK) " +
                                        "LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR WITH(NOLOCK) ON FB.CARI_ID = CR.ID WHERE FB.ID IN ({1})",
                                        clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", _irsSiparisIDLeri.ToArray()));

            _kmt += " ORDER BY " + (sirala ? "2" : "7");

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text).
                                    Rows)
            {
                _liste.Add(new clsIslemler()
                {
                    ID = _dr[0]._ToIntegerR(),
                    SiparisNo = _dr[1]._ToString(),
                    Tarih = _dr[2]._ToDateTimeR(),
                    Cari = _dr[3]._ToString(),
                    Birebir = _dr[4]._ToBooleanR(),
                    CariID = _dr[5]._ToIntegerR(),
                    BELGE_NO = _dr[6]._ToString()
                });
            }

            _irsSiparisIDLeri = null;

            return _liste;
        }

        /// <summary>
        /// Same two-step open-order lookup with TUR fixed at 1, the depot taken from
        /// clsTools.User.ambarBilgileri.DEPO_ID, and no date or text filter. Neither query takes
        /// parameters.
        /// </summary>
        internal List<clsIslemler> Siparisler_()
        {
            List<clsIslemler> _liste = new List<clsIslemler>();

            List<int> _siparisIDLeri = new List<int>();
            string _kmt = string.Format("WITH IRS AS " +
                                        "(SELECT FS.SIPARIS_SATIR_ID, SUM(FS.MIKTAR) MKT FROM LANRERO_{0}_FBASLIK AS FB WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_FSATIR FS WITH(NOLOCK) ON  FB.ID=FS.BASLIK_ID WHERE FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FS.SIPARIS_SATIR_ID IS NOT NULL AND FB.TUR IN (3, 7) AND FS.AMBAR_ID = {1} GROUP BY FS.SIPARIS_SATIR_ID) " +
                                        "SELECT DISTINCT FS.BASLIK_ID FROM LANRERO_{0}_SIPARIS_S AS FS WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_SIPARIS_B AS FB WITH(NOLOCK) ON FS.BASLIK_ID = FB.ID " +
                                        "LEFT OUTER JOIN IRS SS ON  SS.SIPARIS_SATIR_ID=FS.ID WHERE FB.MANUEL_KAPAT = 0 AND FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FB.AMBAR_ID = {1} AND FB.TUR = 1 AND DEPO_PERSONELI = {2}" +
                                        " AND FS.MIKTAR>ISNULL(SS.MKT, 0)", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.ID);



            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text).
                                        Rows)
            {
                _siparisIDLeri.Add(_dr[0]._ToIntegerR());
            }


            _kmt = string.Format("SELECT FB.ID, FB.FIS_NO, FB.TARIH, CR.ACIKLAMASI, BIREBIR, FB.CARI_ID, FB.BELGE_NO FROM LANRERO_{0}_SIPARIS_B AS FB WITH(NOLOCK) " +
                                        "LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR WITH(NOLOCK) ON FB.CARI_ID = CR.ID WHERE FB.AMBAR_ID = {1} " +
                                        "AND FB.TUR = 1 AND DEPO_PERSONELI = {2}",
                                        clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID, clsTools.User.ID);

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, _kmt, CommandType.Text).
                                        Rows)
            {
                if (_siparisIDLeri.Contains(_dr[0]._ToIntegerR()))
                    _liste.Add(new clsIslemler()
                    {
                        ID = _dr[0]._ToIntegerR(),
                        SiparisNo = _dr[1]._ToString(),
                        Tarih = _dr[2]._ToDateTimeR(),
                        Cari = _dr[3]._ToString(),
                        Birebir = _dr[4]._ToBooleanR(),
                        CariID = _dr[5]._ToIntegerR(),
                        BELGE_NO = _dr[6]._ToString()
                    });
            }

            _siparisIDLeri = null;

            return _liste;
        }

        internal List<clsSatirlar> Satirlar(string ID)
        {
            List<string> _whereItems = new List<string>();
            List<clsSatirlar> _satirlar = new List<clsSatirlar>();
            // Splits on commas, trims each part and keeps only parts that parse as int; e.g. " 5,
            // x,7" becomes "5,7". A null ID is treated as an empty string.
            string _idler = string.Join(",", (ID ?? string.Empty).Split(',')
                                                .Select(s => s.Trim())
                                                .Where(s => { int n; return int.TryParse(s, out n); })
                                                .ToArray());

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.ID, FS.ITEM_ID, FS.BIRIM_ID, MZ.KODU, MZ.ACIKLAMASI, FS.MIKTAR, MB.KODU, " +
                                                                                                        "MZ.SERI_LOT, BASLIK_ID FROM LANRERO_{1}_SIPARIS_S AS FS WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{1}_MALZEME AS MZ WITH(NOLOCK) ON " +
                                                                                                        "FS.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{1}_MALZEME_BIRIMI AS MB WITH(NOLOCK) ON FS.BIRIM_ID = MB.ID WHERE BASLIK_ID " +
                                                                                                        "IN ({0}) ", _idler, clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text).
                                                                                                        Rows)
            {
                // Line IDs are collected as strings to build the IN list of the slip-quantity
                // query.
                _whereItems.Add(_dr[0]._ToString());

                _satirlar.Add(new clsSatirlar()
                {
                    ID = _dr[0]._ToIntegerR(),
                    ItemID = _dr[1]._ToIntegerR(),
                    BirimID = _dr[2]._ToIntegerR(),
                    Kodu = _dr[3]._ToString(),
                    Aciklamasi = _dr[4]._ToString(),
                    IM = _dr[5]._ToDoubleR(),
                    Birim = _dr[6]._ToString(),
                    Serilot = _dr[7]._ToBooleanR(),
                    BaslikID = _dr[8]._ToIntegerR(),
                    YM = 0,
                    SeriLotlar = new List<clsSeriLot>(),
                    Adresler = new List<clsAdresSatiri>(),
                    Paletler = new List<clsOkutulanlar>()
                });

            }

            // Unlike the IRS block in Siparisler_, this sum has no TUR or AMBAR_ID filter, so
            // every non-deleted, non-cancelled slip line that references an order line reduces its
            // IM.
            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FS.SIPARIS_SATIR_ID, SUM(FS.MIKTAR) FROM LANRERO_{0}_FSATIR AS FS WITH(NOLOCK) LEFT OUTER JOIN LANRERO_{0}_FBASLIK AS FB WITH(NOLOCK) ON FB.ID = FS.BASLIK_ID " +
                                                        "WHERE FB.SILEN_KULLANICI IS NULL AND FB.IPTAL_EDEN IS NULL AND FS.SIPARIS_SATIR_ID IN ({1}) " +
                                                        "GROUP BY FS.SIPARIS_SATIR_ID", clsTools.User.firmaBilgileri.FirmaKodu, string.Join(",", _whereItems.ToArray())), CommandType.Text)
                                                        .Rows)
            {
                int siparis = _dr[0]._ToIntegerR();
                double imiktar = _dr[1]._ToDoubleR();

                // The summed slip quantity is subtracted from every loaded line that has this
                // order line ID.
                foreach (var item in _satirlar.Where(x => x.ID == siparis).ToList())
                {
                    item.IM -= imiktar;
                }
            }

            // Lines that are fully processed or over-processed (IM of 0 or less) are dropped; e.g.
            // 10 ordered and 10 on slips is left out.
            return _satirlar.Where(x => x.IM > 0).ToList();
        }

        internal clsOkunan SatirGetir(string Barkod)
        {
            clsOkunan okunan = null;

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MB.ID, MB.ITEM_ID, MB.CARPAN1, MB.CARPAN2, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.SERI_LOT, KT.ACIKLAMA, MB2.KODU FROM LANRERO_{0}_BARKOD AS BR WITH(NOLOCK) " +
                                                                                                    "LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB WITH(NOLOCK) ON " +
                                                                                                    "BR.BIRIM_ID = MB.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ WITH(NOLOCK) ON BR.ITEM_ID = MZ.ID " +
                                                                                                    "LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 WITH(NOLOCK) ON MZ.ANABIRIM_ID = MB2.ID " +
                                                                                                    "LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT WITH(NOLOCK) ON MZ.KATEGORI_ID = KT.ID " +
                                                                                                    "WHERE BR.BARKOD LIKE @barkod + '%'", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                                                                                                    new KomutArgumanlari_ { Parametre = Barkod ?? string.Empty, ParametreAdi = "@barkod" })
                                                                                                    .Rows)
            {
                okunan = new clsOkunan()
                {
                    BirimID = _dr[0]._ToIntegerR(),
                    ItemID = _dr[1]._ToIntegerR(),
                    Carpan1 = _dr[2]._ToDoubleR(),
                    Carpan2 = _dr[3]._ToDoubleR(),
                    Kodu = _dr[4]._ToString(),
                    Aciklamasi = _dr[5]._ToString(),
                    Birim = _dr[6]._ToString(),
                    SeriLot = _dr[7]._ToBooleanR(),
                    Kategori = _dr[8]._ToString(),
                    AnaBirim = _dr[9]._ToString(),

                    SeriLotlar = new List<clsSeriLot>(),
                    Adresler = new List<clsAdresSatiri>(),
                    YM = 0
                };
            }

            return okunan;
        }

        /// <summary>
        /// Same record as the barcode overload, but looked up directly by MALZEME_BIRIMI.ID. The
        /// integer is formatted into the SQL text, and the method returns null when no unit row
        /// exists.
        /// </summary>
        internal clsOkunan SatirGetir(int birimID)
        {
            clsOkunan okunan = null;

            foreach (DataRow _dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MB.ID, MB.ITEM_ID, MB.CARPAN1, MB.CARPAN2, MZ.KODU, MZ.ACIKLAMASI, MB.KODU, MZ.SERI_LOT, KT.ACIKLAMA, MB2.KODU FROM LANRERO_{0}_MALZEME_BIRIMI AS MB WITH(NOLOCK) " +
                                                                                                    "LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ WITH(NOLOCK) ON " +
                                                                                                    "MB.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB2 WITH(NOLOCK) ON MZ.ANABIRIM_ID = MB2.ID " +
                                                                                                    "LEFT OUTER JOIN LANRERO_{0}_KATEGORI AS KT WITH(NOLOCK) ON MZ.KATEGORI_ID = KT.ID " +
                                                                                                    "WHERE MB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, birimID), CommandType.Text)
                                                                                                    .Rows)
            {
                // Same column-to-field mapping as in the barcode overload.
                okunan = new clsOkunan()
                {
                    BirimID = _dr[0]._ToIntegerR(),
                    ItemID = _dr[1]._ToIntegerR(),
                    Carpan1 = _dr[2]._ToDoubleR(),
                    Carpan2 = _dr[3]._ToDoubleR(),
                    Kodu = _dr[4]._ToString(),
                    Aciklamasi = _dr[5]._ToString(),
                    Birim = _dr[6]._ToString(),
                    SeriLot = _dr[7]._ToBooleanR(),
                    Kategori = _dr[8]._ToString(),
                    AnaBirim = _dr[9]._ToString(),

                    SeriLotlar = new List<clsSeriLot>(),
                    Adresler = new List<clsAdresSatiri>(),
                    YM = 0
                };
            }

            return okunan;
        }
    }
}
