/*
 * Plain data holders for a warehouse count, with no logic of their own. An address line carries a
 * list of counted product lines, and each product line can carry its own list of serial or lot
 * count lines. Every list property starts out null until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace EVSAZO._DepoSayim
{
    public class clsAdresSatiri
    {
        public int AdresID { get; set; }
        public string UzunAdres { get; set; }
        public string Gui { get; set; }
        public List<clsSatirlar> UrunListesi{ get; set; }
    }

    public class clsSatirlar
    {
        public int BirimID { get; set; }
        public string Kategori { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public double Miktar { get; set; }
        public string Birim { get; set; }
        public string AnaBirim { get; set; }
        public double Carpan1 { get; set; }
        public double Carpan2 { get; set; }
        public int ID { get; set; }
        public bool SeriLot { get; set; }
        public string Gui { get; set; }
        public List<LotSayim> SeriLotSatirlari { get; set; }
    }

    public class LotSayim
    {
        public int BirimID { get; set; }
        public double Carpan1 { get; set; }
        public double Carpan2 { get; set; }
        public string LotNo { get; set; }
        public double Miktar { get; set; }
        public string Birim { get; set; }
        /// <summary>
        /// SKT holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime SKT { get; set; }
        public string Gui { get; set; }
    }
}
