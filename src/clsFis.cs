/*
 * Plain data holders for a document header and its lines: the lookups in the other class create
 * the lines, and FisEkle reads both when saving.
 */
using System;
using System.Collections.Generic;

public class clsFisB  
    {
        public int ID { get; set;}
        public string FIS_NO { get; set;}
        public string BELGE_NO { get; set;}
        public string ACIKLAMASI { get; set;}
        public DateTime TARIH { get; set;}
        public int SAAT { get; set;}
        public int AMBAR_ID1 { get; set;}
        public int TUR { get; set;}
        public int EKLEYEN_ID { get; set;}
        public DateTime EKLEYEN_TARIHI { get; set; }
        public  int EKLEYEN_SAATI { get; set;}
        /// <summary>
        /// Values above zero are saved as the header's category; zero or below is saved as NULL.
        /// </summary>
        public int PROJE_ID { get; set;}

        public List<clsSiparisSatir> Satirlar { get; set; }
    }
        public class clsSiparisSatir
    {
        public int ID { get; set; }
        /// <summary>
        /// Lot rows find their saved line by this number, so it must be unique within one document.
        /// </summary>
        public int SATIR_NO { get; set; }
        /// <summary>
        /// Zero means no address and is saved as NULL.
        /// </summary>
        public int  AdresID { get; set; }
        public int ItemID { get; set; }
        public int BirimID { get; set; }
        public bool SeriLot { get; set; }
        public string Kategori { get; set; }
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public double Miktar { get; set; }
        public string Birim { get; set; }
        public string UzunAdres { get; set; }
        public double KritikStok { get; set; }
        public double Carpan1 { get; set; }
        public double Carpan2 { get; set; }
        public List<EVSAZO.OrtakClasslar.clsSeriLot> SeriLotlar { get; set; }
    }
