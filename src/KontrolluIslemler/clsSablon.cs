/*
 * Describes one segment of a code template and builds a preview of it. VERI is kept as text, or
 * parsed and optionally incremented when M_S is 1, and is then padded to UZUNLUK with the BOSLUK
 * character.
 */
namespace EVSAZO.KontrolluIslemler
{
    class clsSablon
    {
        public int ID
        { get; set; }
        public int SIRA
        { get; set; }
        public int M_S
        { get; set; }
        public int BOSLUK_YON
        { get; set; }
        public bool ARTACAK
        { get; set; }
        public string VERI
        { get; set; }
        /// <summary>
        /// TURU shows "SAYI" for every nonzero M_S, but ORNEK parses and increments only when M_S
        /// is exactly 1.
        /// </summary>
        public string TURU
        {
            get
            {
                if ((M_S == 0))
                    return "METİN";
                else
                    return "SAYI";
            }
        }
        public int UZUNLUK
        { get; set; }
        public char BOSLUK
        { get; set; }
        public string BOSLUK_YONU
        {
            get
            {
                if ((BOSLUK_YON == 0))
                    return "SAĞDAN-SOLA";
                else
                    return "SOLDAN-SAĞA";
            }
        }

        public string ARTACAK_MI
        {
            get
            {
                if (ARTACAK == false)
                    return "HAYAT";
                else
                    return "EVET";
            }
        }

        /// <summary>
        /// Example: VERI "41" with M_S 1, ARTACAK true, UZUNLUK 5, BOSLUK '0' and BOSLUK_YON 1
        /// becomes "42" and is padded left to "00042". Padding never truncates, so a longer value
        /// stays longer than UZUNLUK. A negative UZUNLUK makes the pad call throw, and so does a
        /// null VERI when M_S is not 1.
        /// </summary>
        public string ORNEK
        {
            get
            {

                string sonuc = VERI;
                if ((M_S == 1))
                {
                    int sayi = clsExtension._ToIntegerR(sonuc);
                    if ((ARTACAK == false))
                    {
                        sayi = sayi;
                    }
                    else
                    {
                        sayi = (sayi + 1);
                    }
                    sonuc = sayi.ToString();
                }

                if ((BOSLUK_YON == 1))
                {
                    sonuc = sonuc.PadLeft(UZUNLUK, BOSLUK);
                }
                else
                {
                    sonuc = sonuc.PadRight(UZUNLUK, BOSLUK);
                }
                return sonuc;

            }

        }
    }
}
