/*
 * Holds one clsTeslimatS line, whose YM value depends on SeriLot. When SeriLot is true, YM is
 * summed from the Lotlar quantities and any assigned value is ignored. Otherwise YM returns the
 * stored value.
 */
using System.Collections.Generic;
using System.Linq;

namespace EVSAZO.Ekranlar.TeslimatIslemi.Model
{
    public class clsTeslimatS
    {
        public int SiparisBID { get; set; }
        public int SiparisSID { get; set; }
        public int UrunID { get; set; }
        public int BirimID { get; set; }
        public bool SeriLot { get; set; }
        public string FisNo { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public decimal M { get; set; }
        decimal _YM;
        public decimal YM
        {
            get
            {
                if (SeriLot)
                {
                    // Lotlar must be non-null here. For example, lots of 2.5 and 3 give 5.5, and
                    // an empty list gives 0.
                    return Lotlar.Sum(x => x.Miktar);
                }
                return _YM;
            }
            // The setter always stores the value, and it becomes visible again once SeriLot is
            // false.
            set { _YM = value; }
        }
        public string Birim { get; set; }
        public string Gui { get; set; }

        public List<clsTeslimatLotu> Lotlar { get; set; }
    }
}
