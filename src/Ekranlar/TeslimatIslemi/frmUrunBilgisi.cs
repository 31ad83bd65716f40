/*
 * Shows one delivery line's lot details, takes a delivery quantity and reports the result to the
 * caller through its public properties. The quantity box starts disabled and becomes editable only
 * after the picture button is clicked. A confirmed cancel zeroes the quantity, clears the done
 * flag and closes the form.
 */
using EVSAZO.Ekranlar.TeslimatIslemi.Model;
using System;
using System.Windows.Forms;

namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    public partial class frmUrunBilgisi : Form
    {
        public frmUrunBilgisi()
        {
            InitializeComponent();
        }

        public clsTeslimatS _teslimatSatirBilgisi { get; set; }
        public decimal _sevkiyatMiktar { get; set; }
        public bool _islemYapildi { get; set; }
        private void frmUrunBilgisi_Load(object sender, EventArgs e)
        {
            txtMiktar.Focus();
            txtMiktar.SelectAll();
        }
        private void mnKaydet_Click(object sender, EventArgs e)
        {
            clsExtension._StringToDecimal(txtMiktar.Text);
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            // Asks for yes/no confirmation first; on No the form stays open and the properties
            // keep their values.
            frmMessagaBox cMessage=new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO,"İşleminiz iptal edilecektir.\nOnaylıyor musunuz?");
            if (cMessage.ShowDialog() == DialogResult.Yes)
            {
                _sevkiyatMiktar = 0;
                _islemYapildi = false;
                this.Close();
            }
        }

        private void txtMiktar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (clsExtension._ToIntegerR(e.KeyChar) == 8)
            {
                e.Handled = false;
            }
            else
            {
                // Typing is limited to digits, control keys and clsTools.AnaChar; any other
                // character is dropped by marking the event handled.
                if ((Char.IsControl(e.KeyChar) == false) && (Char.IsDigit(e.KeyChar) == false) && e.KeyChar != clsTools.AnaChar)
                {
                    e.Handled = true;
                }

            }

        }

        private void btnKilicAc_Click(object sender, EventArgs e)
        {
            txtMiktar.Enabled = true;
            txtMiktar.Focus();
            txtMiktar.SelectAll();

        }
    }
}
