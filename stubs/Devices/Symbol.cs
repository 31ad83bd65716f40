// Stand-in for the Symbol/Motorola EMDK (Symbol, Symbol.Barcode): only the members the program calls.
// A Reader is attached to the scan engine while a ReadNotify handler is on it. A scan (a line on standard
// input, see ScanInput) completes the pending read request (Read) and raises ReadNotify; the program then
// takes it with GetNextReaderData. With no read pending, the scan is not taken, as on the device.
using System;
using System.Collections.Generic;

namespace Symbol
{
    // The names the EMDK variants give their results; SUCCESS is 0.
    public enum Results
    {
        SUCCESS = 0, CANCELED, FAILURE, E_FAILURE, E_GENERAL, E_DEVICE_UNAVAILABLE, E_SERVICE_DEAD,
        E_READER_ALREADY_ENABLED, E_READER_BUSY, E_READER_COMMFAILURE, E_READER_DATAOVERRUN, E_READER_NODATA,
        E_READER_NOT_ENABLED, E_READER_NOT_READY, E_SCANNER_NOT_ENABLED, E_SCN_CANCELED, E_SCN_CODEPARAM_NA,
        E_SCN_DECODEPENDING, E_SCN_DEVICEFAILURE, E_SCN_HWERROR, E_SCN_NOREADER, E_SCN_NOTSUPPORTED,
        E_SCN_READERBLOCKED, E_SCN_READINCOMPATIBLE, E_SCN_READNOTSUCCESSFUL, E_SCN_READTIMEOUT,
        FAILURE_CANCELED_SCANNING, FAILURE_CANCELED_WAITING_FOR_TRIGGER, FAILURE_DATABASE_MODIFIED,
        FAILURE_NOT_ENABLED, N_E_READ_TIMEOUT, N_E_TOO_MANY_SYMBOLS, READER_HARDWARE_ERROR, READER_NO_DATA_AVAIALBLE
    }
}

namespace Symbol.Barcode
{
    public class ReaderData
    {
        public ReaderData(Results result, string text)
        {
            Result = result;
            Text = text;
        }

        public Results Result { get; private set; }
        public string Text { get; private set; }
    }

    public class Reader : IDisposable
    {
        readonly Queue<ReaderData> okunanlar = new Queue<ReaderData>();
        EventHandler readNotify;
        bool okumaBekliyor;

        public event EventHandler ReadNotify
        {
            add
            {
                readNotify += value;
                ScanEngine.ScanInput.Bagla(this, barkod => Okundu(barkod));
            }
            remove
            {
                readNotify -= value;
                if (readNotify == null)
                    ScanEngine.ScanInput.Coz(this);
            }
        }

        public void Read()
        {
            okumaBekliyor = true;
        }

        public void CancelRead()
        {
            okumaBekliyor = false;
        }

        public ReaderData GetNextReaderData()
        {
            return okunanlar.Count > 0 ? okunanlar.Dequeue() : new ReaderData(Results.E_READER_NODATA, null);
        }

        void Okundu(string barkod)
        {
            if (!okumaBekliyor)
                return;
            okumaBekliyor = false;
            okunanlar.Enqueue(new ReaderData(Results.SUCCESS, barkod));
            EventHandler handler = readNotify;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            ScanEngine.ScanInput.Coz(this);
            readNotify = null;
        }
    }
}
