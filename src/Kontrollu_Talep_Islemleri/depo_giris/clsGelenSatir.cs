/*
 * Describes one incoming document line with its item, unit, multipliers and quantities, plus the
 * lots or addresses its quantity is distributed to. clsTransferGirisi.AmbarTalepGelenSatirlar
 * fills these objects and creates both lists empty.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System.Collections.Generic;
    using System.Linq;

    public class clsGelenSatir
    {
        public string guid { get; set; }

        public int ID { get; set; }

        public int ItemID { get; set; }

        public int BirimID { get; set; }

        public bool LotluMu { get; set; }

        public double Carpan1 { get; set; }

        public double Carpan2 { get; set; }

        public string Kodu { get; set; }

        public string Aciklamasi { get; set; }

        public double GelenMiktar { get; set; }

        public double DagitilanMiktar
        {
            get
            {
                // For lot-tracked lines this counts the lots' approved amounts. Otherwise, stores
                // that track addresses sum the address quantities, and all remaining cases fall
                // back to OnaylananMiktar.
                return LotluMu ? Lotlar.Sum(x => x.OnaylananMiktar) : (clsTools.User.ambarBilgileri.AdresliTakip ? Adresler.Sum(x => x.Miktar) : OnaylananMiktar);
            }
        }

        public double OnaylananMiktar { get; set; }

        public string Birim { get; set; }

        public int TalepS { get; set; }

        public int TalepB { get; set; }

        public List<clsGelenLot> Lotlar { get; set; }

        public List<clsAdresDagitim> Adresler { get; set; }
    }
}
