// Stand-in for the Windows CE soft keyboard (Microsoft.WindowsCE.Forms.InputPanel): there is no soft
// keyboard on this machine; the panel only keeps whether the program asked for it.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
