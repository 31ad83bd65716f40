using System;
using System.Collections.Generic;
using System.Linq;

namespace EVSAZO.KontrolluIslemler.KABUL
{
    public class clsKabulIslemleri
    {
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
        public double Miktar { get { return Satirlar.Sum(x => x.YuklenenMiktar); } }
        public int BirimId { get; set; }
        public int UrunID { get; set; }
        public bool gc { get; set; }
        public int AmbarID { get; set; }
        public string Gui { get; set; }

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
        public string BARKOD_NO { get { return LotNo + clsTools.TarihiSayiya(SKT)._ToString(); } }
        public string Gui { get; set; }

        
    }
}
