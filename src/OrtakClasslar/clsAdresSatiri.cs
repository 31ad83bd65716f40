/*
 * Holds one address line, with its ID, short and long address text, a quantity, warehouse and unit
 * IDs, a G_C flag and its serial/lot lines.
 */
using System.Collections.Generic;

namespace EVSAZO.OrtakClasslar
{
    public class clsAdresSatiri
    {
        public int AdresID { get; set; }
        public string KisaAdres { get; set; }
        public string UzunAdres { get; set; }
        public double Miktar { get; set; }
        public int AmbarID { get; set; }
        public bool G_C { get; set; }
        public int BirimID { get; set; }
        public List<clsSeriLot> SeriLotSatirlari { get; set; }
    }
}
