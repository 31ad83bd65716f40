/*
 * Models one order or voucher line. Quantity, unit price and a discount give the net amount Hesap,
 * and the line's Kdv amount and gross Tutar are derived from it. ItemID and visi decide whether
 * the line is saved, deleted or ignored. The header totals read Hesap and KdvOran from here.
 */
using EVSAZO.OrtakClasslar;
using System;
using System.Collections.Generic;

namespace EVSAZO.KontrolluIslemler
{
    public class clsSiparisSatir
    {
        public int ID
        { get; set; }
        public int SIPARIS_SATIR_ID
        { get; set; }
        public int SIPARIS_BASLIK_ID
        { get; set; }
        public int ItemID
        { get; set; }
        public int BirimID
        { get; set; }
        public double YuklenenMiktar
        { get; set; }
        public string Kategori
        { get; set; }
        public string Kodu
        { get; set; }
        public string Aciklamasi
        { get; set; }
        public double Miktar
        { get; set; }
        public string Birim
        { get; set; }
        public double Fiyat
        { get; set; }

        /// <summary>
        /// When true, Indirim is a percentage of Miktar * Fiyat; when false, it is a fixed amount
        /// subtracted from that product.
        /// </summary>
        public bool IndirimCesidi
        { get; set; }
        public double Indirim
        { get; set; }
        public double KdvOran
        { get; set; }
        /// <summary>
        /// This uses the bare Hesap with no share of the header extras, unlike the header's
        /// KdvToplam. The line amounts add up to the header figure only when the extras net to
        /// zero.
        /// </summary>
        public double KdvTutar
        {
            get { return Hesap * KdvOran / 100; }
        }
        public double Tutar
        {
            get { return Hesap * (KdvOran + 100) / 100; }
        }
        public string MusteriStokKodu
        { get; set; }
        public DateTime TeslimTarihi
        { get; set; }
        public bool visi
        { get; set; }
        /// <summary>
        /// A line with ItemID 0 gives an empty action; otherwise visi chooses between the delete
        /// and save labels.
        /// </summary>
        public string Islem
        {
            get
            {
                if (ItemID != 0)
                {
                    if (visi == false)
                        return "Silinecek";
                    else
                        return "Kaydedilecek.";
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// Example: Miktar 3 and Fiyat 40 give 120. An Indirim of 10 leaves 108 as a percentage or
        /// 110 as an amount. With KdvOran 20, the 108 line has a KdvTutar of 21.6 and a Tutar of
        /// 129.6.
        /// </summary>
        public double Hesap
        {
            get
            {
                double sonuc = 0;
                if (IndirimCesidi)
                {
                    sonuc = Miktar * Fiyat - (Miktar * Fiyat) * Indirim / 100;
                }
                else
                {
                    sonuc = Miktar * Fiyat - Indirim;
                }
                return sonuc;
            }
        }
        public string UreticiKodu
        { get; set; }
        public bool SeriLot
        { get; set; }
        public string SL
        {
            get
            {
                if (SeriLot == false)
                    return "";
                else
                    return "SL";
            }
        }
        public int SATIR_NO
        { get; set; }
        public int KonsinyeB_ID
        { get; set; }
        public int KonsinyeS_ID
        { get; set; }
        public double KonsinyeMiktar
        { get; set; }
        public double STHAR_DOVFIAT
        { get; set; }
        public double STHAR_DOVTIP
        { get; set; }
        public List<clsAdresSatiri> Adresler
        { get; set; }
        public List<clsSeriLot> SeriLotlar
        { get; set; }
    }
}
