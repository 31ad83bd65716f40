/*
 * Plain data holder for one lot line: item and unit IDs, code, lot number, description, decimal
 * quantity and unit text, two decimal multipliers, and a counterparty ID with its text, plus Gui
 * and SaticiKodu strings.
 */
namespace LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model
{
    public class clsSevkiyatLotlari_
    {
        public int UrunID { get; set; }

        public int BirimID { get; set; }

        public string Kodu { get; set; }

        public string LotNo { get; set; }

        public string Aciklamasi { get; set; }

        public decimal Miktar { get; set; }

        public string Birim { get; set; }

        public string CariBilgisi { get; set; }

        public string Gui { get; set; }

        public decimal Carpan1 { get; set; }

        public decimal Carpan2 { get; set; }

        public int CariID { get; set; }

        public string SaticiKodu { get; set; }
    }
}
