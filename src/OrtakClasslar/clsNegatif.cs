/*
 * Holds a product's code, description and three quantities; O_G is computed as D_M minus I_M, for
 * example 10 − 4 = 6.
 */
using System.Windows.Forms;

namespace EVSAZO.OrtakClasslar
{
    public class clsNegatif
    {
        public string Kodu { get; set; }
        public string Aciklamasi { get; set; }
        public double D_M { get; set; }
        public double I_M { get; set; }
        public double K_M { get; set; }
        public double O_G { get { return D_M - I_M; } }
    }
}
