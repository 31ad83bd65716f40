// Stand-in for the serial slip printer's port (System.IO.Ports.SerialPort, used by clsYazdir): Mono's own
// SerialPort cannot open a pseudo-terminal (its Open sets DTR through the TIOCMGET ioctl, which Linux ptys
// refuse with ENOTTY). This one writes to the device file PARAM.COM names, e.g. one end of
// `socat -d -d pty,raw,echo=0 pty,raw,echo=0`; what the program prints is read on the other end.
// Only the members the program calls; text goes out in ASCII with "\n" as the line end, as SerialPort's.
using System.Text;

namespace System.IO.Ports
{
    public class SerialPort : IDisposable
    {
        FileStream akis;

        public SerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            if (portName == null)
                throw new ArgumentNullException("portName");
            if (portName.Trim().Length == 0)
                throw new ArgumentException("The PortName cannot be empty.", "portName");
            PortName = portName;
        }

        public string PortName { get; private set; }

        public Handshake Handshake { get; set; }

        public bool IsOpen { get { return akis != null; } }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("Port is already open");
            akis = new FileStream(PortName, FileMode.Open, FileAccess.Write);
        }

        public void WriteLine(string text)
        {
            if (!IsOpen)
                throw new InvalidOperationException("Specified port is not open.");
            byte[] baytlar = Encoding.ASCII.GetBytes(text + "\n");
            akis.Write(baytlar, 0, baytlar.Length);
            akis.Flush();
        }

        public void Close()
        {
            if (akis != null)
                akis.Dispose();
            akis = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
