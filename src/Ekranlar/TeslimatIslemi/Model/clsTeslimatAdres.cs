/*
 * Holds one address entry as plain data: AdresID, Kodu, Aciklamasi and a decimal Miktar, with no
 * logic.
 */
namespace EVSAZO.Ekranlar.TeslimatIslemi.Model
{
    public class clsAdresKaydi
    {
        public int AdresID { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public decimal Miktar { get; set; }
    }
}
