/*
 * Wraps a single scanner Reader: InitReader creates it once, StartRead and StopRead start and
 * cancel a read, one ReadNotify handler at a time is attached, and TermReader tears it all down.
 * Every member except InitReader does nothing while Reader is null.
 */
using System;
using Symbol.Barcode;

namespace EVSAZO
{
    /// <summary>Symbol (Motorola) tarayıcısının okuyucusunu açan, okuma isteğini başlatıp durduran sarmalayıcı.</summary>
    public class API
    {
        EventHandler okumaBildirimi;

        public Reader Reader { get; private set; }

        public bool InitReader()
        {
            if (Reader == null)
                Reader = new Reader();
            return true;
        }

        public void StartRead(bool specialFlag)
        {
            if (Reader != null)
                Reader.Read();
        }

        public void StopRead()
        {
            if (Reader != null)
                Reader.CancelRead();
        }

        public void AttachReadNotify(EventHandler handler)
        {
            if (Reader == null)
                return;
            // Unsubscribing the old handler first keeps repeated attaches from stacking handlers.
            DetachReadNotify();
            okumaBildirimi = handler;
            Reader.ReadNotify += okumaBildirimi;
        }

        public void DetachReadNotify()
        {
            if (Reader != null && okumaBildirimi != null)
                Reader.ReadNotify -= okumaBildirimi;
            okumaBildirimi = null;
        }

        public void DetachStatusNotify()
        {
        }

        public void TermReader()
        {
            if (Reader == null)
                return;
            // Cancel and unsubscribe before Dispose; clearing Reader lets InitReader build a new
            // one.
            StopRead();
            DetachReadNotify();
            Reader.Dispose();
            Reader = null;
        }
    }
}
