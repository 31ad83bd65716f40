/*
 * Holds the one open Intermec BarcodeReader across screens. barkodAyarlayici creates a new reader
 * for each caller, and barkodKapatici releases one.
 */
using Intermec.DataCollection;

namespace EVSAZO.OrtakClasslar
{
    /// <summary>Intermec tarayıcısı: okuyucuyu açar ve kapatır; cihazda aynı anda tek okuyucu açık kalır.</summary>
    public sealed class clsIntermec
    {
        static readonly object __kilit = new object();
        static clsIntermec __ornek;
        public static clsIntermec Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsIntermec();
                    return __ornek;
                }
            }
        }

        BarcodeReader aktifOkuyucu;

        public void barkodAyarlayici(out BarcodeReader okuyucu)
        {
            // Any reader still held is disposed before the new one is created, even one that
            // another screen is using.
            if (aktifOkuyucu != null)
                aktifOkuyucu.Dispose();
            okuyucu = aktifOkuyucu = new BarcodeReader();
        }

        public void barkodKapatici(BarcodeReader okuyucu)
        {
            okuyucu.Dispose();
            // The holder is cleared only on a match, so closing a reader that was already replaced
            // leaves the newer one registered.
            if (aktifOkuyucu == okuyucu)
                aktifOkuyucu = null;
        }
    }
}
