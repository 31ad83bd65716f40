/*
 * Holds one address movement record; its properties match, name for name, the columns written to
 * ADRES_SATIRLARI in SevkiyatiKaydet plus an ID, and it has no logic.
 */
using System;

namespace EVSAZO.YeniAdresleme
{
    public class clsSevkiyatvol2
    {
        public int ID { get; set; }
        public int ADRESID { get; set; }
        public string KISA_ACIKLAMA { get; set; }
        public string UZUN_ACIKLAMA { get; set; }
        public double MIKTAR { get; set; }
        public int ITEM_ID { get; set; }
        public int BIRIM_ID { get; set; }
        public int AMBAR_ID { get; set; }
        /// <summary>
        /// The queries treat G_C 0 as incoming and any other value as outgoing.
        /// </summary>
        public bool G_C { get; set; }
        public int TIP { get; set; }
        /// <summary>
        /// In AdresKayitlari, MIKTAR is multiplied by CARPAN_2/CARPAN_1 to reach the balance unit.
        /// </summary>
        public double CARPAN_1 { get; set; }
        public double CARPAN_2 { get; set; }
        public int PERSONEL { get; set; }
        public DateTime TARIH { get; set; }
        public int FSATIR_ID { get; set; }
        public int SIPARIS_SID { get; set; }
        public int LOT_ID { get; set; }
        public string LOT_NO { get; set; }
        public int TALEP_ID { get; set; }
        public int SAYIM_ID { get; set; }
    }
}
