/*
 * A row for a negative stock warning, holding product, lot and address text; EM is computed as YM
 * minus DM.
 */
namespace EVSAZO.NegatifUyari
{
    public class clsNegatifUyari
    {
        public string UrunKodu { get; set; }
        public string UrunAciklamasi { get; set; }
        public string LotNo { get; set; }
        public double IM { get; set; }
        public double YM { get; set; }
        public double DM { get; set; }
        public double EM { get { return YM - DM; } }
        public string ADRES { get; set; }
    }
}
