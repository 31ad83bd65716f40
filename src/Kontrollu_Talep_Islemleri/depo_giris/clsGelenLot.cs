/*
 * Describes one incoming lot of a line: its lot number, expiry date, barcode, received and
 * approved quantities, and the addresses it is spread over.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class clsGelenLot
    {
        public string guid { get; set; }

        public string LotNo { get; set; }

        public double GelenMiktar { get; set; }

        public double DagitilanMiktar
        {
            get
            {
                // Totals the address quantities; it throws if Adresler is null, because LINQ Sum
                // rejects a null source.
                return Adresler.Sum(x => x.Miktar);
            }
        }

        public double OnaylananMiktar { get; set; }

        public string Barkod { get; set; }

        public DateTime Skt { get; set; }

        public List<clsAdresDagitim> Adresler { get; set; }
    }
}
