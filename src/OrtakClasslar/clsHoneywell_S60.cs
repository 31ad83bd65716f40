/*
 * Tracks the one decode component that currently holds the Honeywell scan engine, shared across
 * screens through Instance. A screen registers its new component with barkodAyarlayici and
 * releases it with barkodKapatici.
 */
using HSM.Embedded.Decoding;

namespace EVSAZO.OrtakClasslar
{
    /// <summary>Honeywell tarayıcısı: cihazda tek tarama motoru vardır; yeni ekranın bileşeni açılınca öncekinin bağı bırakılır.</summary>
    public sealed class clsHoneywell_S60
    {
        static readonly object __kilit = new object();
        static clsHoneywell_S60 __ornek;
        public static clsHoneywell_S60 Instance
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                        __ornek = new clsHoneywell_S60();
                    return __ornek;
                }
            }
        }

        DecodeComponent aktifBilesen;

        public void barkodAyarlayici(DecodeComponent barkod)
        {
            // Registering the component that is already held keeps it. A different component
            // causes the previous screen's component to be disposed first.
            if (aktifBilesen != null && aktifBilesen != barkod)
                aktifBilesen.Dispose();
            aktifBilesen = barkod;
        }

        public void barkodKapatici(DecodeComponent barkod)
        {
            barkod.Dispose();
            if (aktifBilesen == barkod)
                aktifBilesen = null;
        }
    }
}
