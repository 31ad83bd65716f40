/*
 * Holds one header-level extra amount; Durum decides whether Tutar is added to or subtracted from
 * the extras total.
 */
namespace EVSAZO.KontrolluIslemler
{
    public class clsSEkstrasi
    {
        public int ID
        { get; set; }
        public int EkstraID
        { get; set; }
        public bool Durum
        { get; set; }
        public string Aciklamasi
        { get; set; }
        public double Tutar
        { get; set; }
    }
}
