// Stand-in for the handheld terminal's scan engine (shared by the Honeywell, Intermec and Symbol stand-ins).
// No barcode is made up: each line the program reads on its standard input is one scan. It is delivered
// on the UI thread of the reader that is attached at that moment (the one attached last); with no reader
// attached, the line is dropped.
using System;
using System.Collections.Generic;
using System.Threading;

namespace ScanEngine
{
    internal static class ScanInput
    {
        class Okuyucu
        {
            public object Sahip;
            public Action<string> Teslim;
            public SynchronizationContext Baglam;
        }

        static readonly object kilit = new object();
        static readonly List<Okuyucu> bagliOkuyucular = new List<Okuyucu>();
        static Thread dinleyici;

        internal static void Bagla(object sahip, Action<string> teslim)
        {
            lock (kilit)
            {
                Coz(sahip);
                bagliOkuyucular.Add(new Okuyucu { Sahip = sahip, Teslim = teslim, Baglam = SynchronizationContext.Current });
                if (dinleyici == null)
                {
                    dinleyici = new Thread(Dinle) { IsBackground = true, Name = "scan-input" };
                    dinleyici.Start();
                }
            }
        }

        internal static void Coz(object sahip)
        {
            lock (kilit)
                bagliOkuyucular.RemoveAll(o => o.Sahip == sahip);
        }

        static void Dinle()
        {
            string satir;
            while ((satir = Console.In.ReadLine()) != null)
                Teslim(satir.Trim());
        }

        internal static void Teslim(string barkod)
        {
            Okuyucu hedef;
            lock (kilit)
                hedef = bagliOkuyucular.Count > 0 ? bagliOkuyucular[bagliOkuyucular.Count - 1] : null;
            if (hedef == null || barkod.Length == 0)
                return;
            if (hedef.Baglam != null)
                hedef.Baglam.Post(_ => hedef.Teslim(barkod), null);
            else
                hedef.Teslim(barkod);
        }
    }
}
