/*
 * Carries one lot entry between the lot entry screen and its callers. It holds the lot number,
 * quantity and unit, expiry date (SKT), a Gui that the entry screen fills with a new GUID, and
 * address lines.
 */
using System;
using System.Collections.Generic;

namespace EVSAZO.OrtakClasslar
{
    public class clsSeriLot
    {
        public int ID { get; set; }
        public string LotNo { get; set; }
        public string Aciklama { get; set; }
        public double Miktar { get; set; }
        public double YuklenecekMiktar { get; set; }
        public bool Durum { get; set; }
        public string Birim { get; set; }
        public int BirimID { get; set; }
        public string FisNo { get; set; }
        public DateTime Tarih { get; set; }
        public DateTime SKT { get; set; }
        public string Gui { get; set; }
        public int YOK { get; set; }
        public List<clsAdresSatiri> Adresler { get; set; }
    }
}
