/*
 * Holds one voucher header with its line items (Satirlar) and header-level extras (Ekstralar), and
 * computes its money totals on every read instead of storing them. Visible lines are summed,
 * extras are netted by their Durum flag, and Kdv is charged per line after the extras have been
 * spread over the lines. Net puts that Kdv on top of the grand total. Both lists must be assigned
 * before any total is read, and integer time fields are shown as text through
 * clsTools.SayiyiSaate.
 */
using EVSAZO.OrtakClasslar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVSAZO.KontrolluIslemler
{
    public class clsFisB
    {
        public int ID
        { get; set; }
        public int CARI_ID
        { get; set; }
        public int SEVKIYAT_ID
        { get; set; }
        public string FIS_NO
        { get; set; }
        public string BELGE_NO
        { get; set; }
        public string ACIKLAMASI
        { get; set; }
        public DateTime TARIH
        { get; set; }
        /// <summary>
        /// SAAT is stored as an integer and only turned into text by SAAT_. The EKLEYEN,
        /// GUNCELLEME, IPTAL and SILME time fields are paired the same way.
        /// </summary>
        public int SAAT
        { get; set; }
        public string SAAT_
        {
            get { return clsTools.SayiyiSaate(SAAT); }
        }
        public int FIRMA_ID1
        { get; set; }
        public int FIRMA_ID2
        { get; set; }
        public int AMBAR_ID1
        { get; set; }
        public int AMBAR_ID2
        { get; set; }
        public int TUR
        { get; set; }
        public string MUSTERI_SIPARIS_NO
        { get; set; }
        public DateTime TESLIM_TARIHI
        { get; set; }
        public int EKLEYEN_ID
        { get; set; }
        public DateTime EKLEYEN_TARIHI
        { get; set; }
        public int EKLEYEN_SAATI
        { get; set; }
        public string EKLEYEN_SAATI_
        {
            get { return clsTools.SayiyiSaate(EKLEYEN_SAATI); }
        }
        public int GUNCELLEYEN_ID
        { get; set; }
        public DateTime GUNCELLEME_TARIHI
        { get; set; }
        public int GUNCELLEME_SAATI
        { get; set; }
        public string GUNCELLEME_SAATI_
        {
            get { return clsTools.SayiyiSaate(GUNCELLEME_SAATI); }
        }
        public int IPTAL_EDEN
        { get; set; }
        public DateTime IPTAL_TARIHI
        { get; set; }
        public int IPTAL_SAATI
        { get; set; }
        public string IPTAL_SAATI_
        {
            get { return clsTools.SayiyiSaate(IPTAL_SAATI); }
        }
        public string IPTAL_NEDENI
        { get; set; }
        public int SILEN_KULLANICI
        { get; set; }
        public DateTime SILME_TARIHI
        { get; set; }
        public int SILME_SAATI
        { get; set; }
        public string SILME_SAATI_
        {
            get { return clsTools.SayiyiSaate(SILME_SAATI); }
        }
        public string SILME_NEDENI
        { get; set; }
        /// <summary>
        /// Only lines with visi set are counted, so a line flagged for deletion drops out of every
        /// total. An empty list gives 0, and a null list makes the query throw.
        /// </summary>
        public double Toplam
        {
            get
            {
                return (from x in Satirlar
                        where x.visi
                        select x.Hesap).Sum();
            }
        }
        /// <summary>
        /// Extras with Durum true are added and those with Durum false are subtracted. For example,
        /// 50 with Durum true and 10 with Durum false give 40.
        /// </summary>
        public double EkstralarToplam
        {
            get
            {
                return (from x in Ekstralar
                        where x.Durum
                        select x.Tutar).Sum()
                         - (from x in Ekstralar
                            where !x.Durum
                            select x.Tutar).Sum();
            }
        }
        public double GenelToplam
        {
            get { return Toplam + EkstralarToplam; }
        }
        /// <summary>
        /// Each visible line's Hesap is first increased by its share of the extras, then its own
        /// KdvOran is applied. With lines of 100 at 18 and 300 at 8, Toplam is 400; with extras of
        /// 40 the bases become 110 and 330, giving 19.8 + 26.4 = 46.2.
        /// </summary>
        public double KdvToplam
        {
            get
            {
                double kdvToplam = 0;
                // This check stops the share calculation from dividing by zero. When Toplam is
                // zero or negative, no Kdv is computed and the result is 0.
                if (Toplam > 0)
                {
                    foreach (var item in Satirlar.Where(x => x.visi))
                    {
                        var satirToplam = item.Hesap;
                        kdvToplam += (satirToplam + satirToplam * EkstralarToplam / Toplam) * item.KdvOran / 100;
                    }
                }
                return kdvToplam;
            }
        }
        /// <summary>
        /// Continuing the example above, GenelToplam 440 plus KdvToplam 46.2 gives a Net of 486.2.
        /// </summary>
        public double Net
        {
            get
            {
                return GenelToplam + KdvToplam;
            }
        }

        public int UretimID
        { get; set; }
        public int KategoriID
        { get; set; }
        public int FaturaID
        { get; set; }
        public string Ek01
        { get; set; }
        public string Ek02
        { get; set; }
        public string Ek03
        { get; set; }
        public string Ek04
        { get; set; }
        public string Ek05
        { get; set; }
        public string Ek06
        { get; set; }
        public string Ek07
        { get; set; }
        public string Ek08
        { get; set; }
        public string Ek09
        { get; set; }
        public string Ek10
        { get; set; }

        public string Ek11
        { get; set; }
        public string Ek12
        { get; set; }
        public string Ek13
        { get; set; }
        public string Ek14
        { get; set; }
        public string Ek15
        { get; set; }
        public string Ek16
        { get; set; }
        public string Ek17
        { get; set; }
        public string Ek18
        { get; set; }
        public string Ek19
        { get; set; }
        public string Ek20
        { get; set; }
        public bool ITH_IHR
        { get; set; }
        public string EXPORTREFNO
        { get; set; }
        public string KOD1
        { get; set; }
        public string PLA_KODU
        { get; set; }

        public string PROJE_KODU
        { get; set; }
        /// <summary>
        /// Satirlar and Ekstralar feed every computed total, and each clsSiparisSatir row's Hesap
        /// drives the amounts.
        /// </summary>
        public List<clsSiparisSatir> Satirlar
        { get; set; }
        public List<clsSEkstrasi> Ekstralar
        { get; set; }
    }
}
