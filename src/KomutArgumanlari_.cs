/*
 * Plain holders for one named command parameter and for a command with its type, text and
 * parameter array.
 */
using System.Data;

namespace EVSAZO
{
    public class KomutArgumanlari_
    {
        public string ParametreAdi { get; set; }
        public object Parametre { get; set; }
    }

    public class TransacsionArgumanlari_
    {
        public CommandType KomtTipi { get; set; }
        public string Komut { get; set; }
        public KomutArgumanlari_[] KomutArgumanDizisi { get; set; }
    }
}
