/*
 * Holds the data classes for one listed or scanned line and for one unit lookup. clsOkunanUrun is
 * filled by the order and request line reads with the line, the item, the unit factors and the
 * remaining quantity, plus lists for the lines and addresses gathered against it. clsBarkodOku
 * carries one material unit row, read by barcode or by unit ID.
 */
using System.Collections.Generic;

namespace EVSAZO.KontrolluIslemler.KABUL
{
    public class clsOkunanUrun
    {
        public int SiparisBaslikID { get; set; }
        public int SiparisSatirID { get; set; }
        public int BirimID { get; set; }
        public int ItemID { get; set; }
        public bool SeriLot { get; set; }

        /// <summary>
        /// Unit conversion pair: a quantity in this unit becomes a base quantity when multiplied by
        /// Carpan2 / Carpan1.
        /// </summary>
        public double Carpan1 { get; set; }
        public double Carpan2 { get; set; }
        public string Kategori { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public string Birim { get; set; }
        public double IM { get; set; }
        public double YM { get; set; }
        public string SipNo { get; set; }
        public string AciklamaEk { get; set; }
        public bool KritikStok { get; set; }
        public string LinkKayitGui { get; set; }


        public List<clsSatirlar> Satirlar { get; set; }
        public List<clsAdresler> Adresler { get; set; }
    }

    public class clsBarkodOku
    {
        public int BIRIMID { get; set; }
        public int ITEMID { get; set; }
        public double CARPAN1 { get; set; }
        public double CARPAN2 { get; set; }
        public string KODU { get; set; }
        public string ACIKLAMASI { get; set; }
        public string BIRIM { get; set; }
        public bool SERILOT { get; set; }
        public string KATEGORI { get; set; }
    }
}
