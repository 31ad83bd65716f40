/*
 * Holds an order header with its lines and extras, and works out its amounts on demand from those
 * two lists. The rules match the voucher header: visible lines are summed, extras are netted by
 * Durum, Kdv is taken per line after the extras are spread, and Net adds GenelToplam and
 * KdvToplam. Nothing is cached, so every read walks the lists again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVSAZO.KontrolluIslemler
{
    public class clsSiparis
    {
        public int ID
        { get; set; }
        public int CariID
        { get; set; }
        public int SevkiyatID
        { get; set; }
        public string FisKodu
        { get; set; }
        public string BelgeNo
        { get; set; }
        public string Aciklamasi
        { get; set; }
        public DateTime Tarih
        { get; set; }
        public int Saat
        { get; set; }
        public int GecerlilikSuresi
        { get; set; }
        public int AmbarID
        { get; set; }
        public int Tur
        { get; set; }
        public string MusteriSiparisNo
        { get; set; }
        public DateTime TeslimTarihi
        { get; set; }
        public int EkleyenID
        { get; set; }
        public DateTime EkleyenTarih
        { get; set; }
        public int EklenmeSaati
        { get; set; }
        public int GuncelleyenID
        { get; set; }
        public DateTime GuncellenenTarih
        { get; set; }
        public int GuncellenenSaati
        { get; set; }
        /// <summary>
        /// Lines with visi false are left out. Satirlar must not be null when this is read.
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
        /// Durum true adds Tutar and Durum false subtracts it; an empty list gives 0.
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
        /// Each line takes the share satirToplam / Toplam of the extras, so a line holding a
        /// quarter of Toplam takes a quarter of the extras before KdvOran is applied. The Toplam
        /// &gt; 0 check avoids dividing by zero and otherwise gives 0. Toplam and EkstralarToplam
        /// are evaluated again for every line.
        /// </summary>
        public double KdvToplam
        {
            get
            {
                double kdvToplam = 0;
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

        public double Net
        {
            get
            {
                return GenelToplam + KdvToplam;
            }
        }
        public int KategoriID
        { get; set; }
        public List<clsSiparisSatir> Satirlar
        { get; set; }
        public List<clsSEkstrasi> Ekstralar
        { get; set; }
    }
}
