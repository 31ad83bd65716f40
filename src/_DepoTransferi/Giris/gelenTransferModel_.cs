/*
 * A plain data holder for an incoming transfer line, with no behaviour. It carries ids, code, lot
 * and description strings, the sent and received quantities, saved and read flags, and an attached
 * clsSevkiyatvol2 address record.
 */
namespace EVSAZO._DepoTransferi.Giris
{
    public class gelenTransferModel_
    {
        public int ID { get; set; }
        public string Kodu { get; set; }
        public string LotNo { get; set; }
        public string Aciklamasi { get; set; }
        public double Gonderilen { get; set; }
        public double Alinan { get; set; }
        public string Birim { get; set; }
        public string Cari { get; set; }
        public bool KayitEdilmis { get; set; }
        public int SatirID { get; set; }
        public bool Okundu { get; set; }
        public int BirimID { get; set; }
        public YeniAdresleme.clsSevkiyatvol2 AdresKaydi { get; set; }
    }
}
