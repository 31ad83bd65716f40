/*
 * Plain data records for lot lines. clsTeslimatLotu carries product, lot, quantity, address and
 * SiparisSID fields, and clsSiparisliTeslimatLotu inherits all of them and adds SiparisBID.
 */
namespace EVSAZO.Ekranlar.TeslimatIslemi.Model
{
    public class clsTeslimatLotu
    {
        public int AdresID { get; set; }
        public int UrunID { get; set; }
        public string UrunKodu { get; set; }
        public string LotNo { get; set; }
        public decimal Miktar { get; set; }
        public string Adres { get; set; }
        public string AdresKodu { get; set; }
        public string Gui { get; set; }
        public int SiparisSID { get; set; }
    }

    public class clsSiparisliTeslimatLotu : clsTeslimatLotu
    {
        public int SiparisBID { get; set; }
    }
}
