/*
 * Carries a string ID, an integer CariID and the TeslimatNo, BelgeNo and Cari text fields as one
 * plain record.
 */
namespace EVSAZO.Ekranlar.TeslimatIslemi.Model
{
    public class clsTeslimatB
    {
        public string ID { get; set; }
        public int CariID { get; set; }
        public string TeslimatNo { get; set; }
        public string BelgeNo { get; set; }
        public string Cari { get; set; }
    }
}
