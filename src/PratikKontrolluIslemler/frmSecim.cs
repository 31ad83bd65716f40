/*
 * Collects a slip date and slip number and leaves them in public properties for the caller to read
 * after the form closes. The confirm button sets secim to 1 and copies the inputs only after the
 * number check passes. The cancel button sets secim to 0 and copies nothing.
 */
using System;
using System.Windows.Forms;

namespace EVSAZO.PratikKontrolluIslemler
{
    public partial class frmSecim : Form
    {
        public frmSecim()
        {
            InitializeComponent();
            clsTerminal.FormuOrtala(this);
        }
        public int secim { get; set; }
        public string FisNo { get; set; }
        public bool Varsayilan { get; set; }
        public DateTime FisTarihi { get; set; }

        /// <summary>
        /// Returns true when the dialog must stay open. That happens only when the default-number
        /// box is unchecked and the number box is empty, and the user is warned first.
        /// </summary>
        bool FisNoKontrol()
        {
            if (chkVarsayilan.Checked)
                return false;
            if (string.IsNullOrEmpty(txtFisNo.Text))
            {
                MessageBox.Show("Fiş Numrası Boş Geçilemez.");
                return true;
            }
            return false;
        }
        private void btnIrsaliye_Click(object sender, EventArgs e)
        {
            if (FisNoKontrol())
                return;
            secim = 1;
            FisNo = txtFisNo.Text;
            FisTarihi = dateTimePicker1.Value;
            Varsayilan = chkVarsayilan.Checked;
            Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            secim = 0;
            this.Close();
        }

        private void chkVarsayilan_CheckStateChanged(object sender, EventArgs e)
        {
            txtFisNo.Enabled = !chkVarsayilan.Checked;
        }
    }
}
