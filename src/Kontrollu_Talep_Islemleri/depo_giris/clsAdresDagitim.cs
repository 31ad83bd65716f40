/*
 * Holds one storage address, its short and long labels, and the quantity assigned there.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    public class clsAdresDagitim
    {
        public int AdresID { get; set; }

        public string KisaAdres { get; set; }

        public string UzunAdres { get; set; }

        public double Miktar { get; set; }
    }
}
