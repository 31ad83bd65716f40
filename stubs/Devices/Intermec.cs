// Stand-in for the Intermec data-collection SDK (Intermec.DataCollection): only the members the program
// calls. A BarcodeReader is attached to the scan engine while a BarcodeRead handler is on it; each scan
// (a line on standard input, see ScanInput) raises BarcodeRead with the text in strDataBuffer.
using System;
using System.ComponentModel;

namespace Intermec.DataCollection
{
    public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs bre);

    public class BarcodeReadEventArgs : EventArgs
    {
        public BarcodeReadEventArgs(string data)
        {
            strDataBuffer = data;
        }

        public string strDataBuffer { get; private set; }
    }

    public class BarcodeReader : Component
    {
        BarcodeReadEventHandler barcodeRead;

        public event BarcodeReadEventHandler BarcodeRead
        {
            add
            {
                barcodeRead += value;
                ScanEngine.ScanInput.Bagla(this, barkod => Okundu(barkod));
            }
            remove
            {
                barcodeRead -= value;
                if (barcodeRead == null)
                    ScanEngine.ScanInput.Coz(this);
            }
        }

        void Okundu(string barkod)
        {
            BarcodeReadEventHandler handler = barcodeRead;
            if (handler != null)
                handler(this, new BarcodeReadEventArgs(barkod + "\r"));
        }

        protected override void Dispose(bool disposing)
        {
            ScanEngine.ScanInput.Coz(this);
            barcodeRead = null;
            base.Dispose(disposing);
        }
    }
}
