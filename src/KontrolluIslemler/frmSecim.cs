/*
 * A modal dialog that collects a slip number, a slip date and two check-box flags, then closes
 * itself. After it closes, the caller reads secim to learn which button ended it and reads the
 * other public properties for the entered values. Those properties are filled only by the
 * confirming buttons; cancelling writes nothing but secim = 0.
 */
using System;
using System.Windows.Forms;

namespace EVSAZO.KontrolluIslemler
{
    public partial class frmSecim : Form
    {
        public frmSecim()
        {
            InitializeComponent();
            clsTerminal.FormuOrtala(this);
        }

        /// <summary>
        /// The outcome code, set just before Close: 0 from btnKapat_Click, 1 from btnIrsaliye_Click
        /// and 2 from btnFaturala_Click; it keeps its default of 0 if the form closes any other
        /// way.
        /// </summary>
        public int secim { get; set; }
        public string FisNo { get; set; }
        public bool Varsayilan { get; set; }
        public bool IthalatIhracatIrsaliyesidir { get; set; }
        public DateTime FisTarihi { get; set; }

        private void btnFaturala_Click(object sender, EventArgs e)
        {
            if (FisNoKontrol())
                return;

            secim = 2;
            this.FisNo = txtFisNo.Text;
            this.FisTarihi = dateTimePicker1.Value;
            this.Varsayilan = chkVarsayilan.Checked;

            this.Close();
        }

        /// <summary>
        /// Returns true when the confirm must be blocked. When the default-number box is checked it
        /// never blocks; otherwise it blocks only on a null or empty number, so a number made only
        /// of spaces still passes.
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
            this.FisNo = txtFisNo.Text;
            this.FisTarihi = dateTimePicker1.Value;
            this.Varsayilan = chkVarsayilan.Checked;
            // Only the irsaliye path copies the import/export flag; btnFaturala_Click leaves this
            // property as it was.
            this.IthalatIhracatIrsaliyesidir = chkIthalatIhracat.Checked;
            this.Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            secim = 0;
            this.Close();
        }

        /// <summary>
        /// While the default-number box is checked, the number box is disabled, which matches
        /// FisNoKontrol skipping the empty-number check in that state.
        /// </summary>
        private void chkVarsayilan_CheckStateChanged(object sender, EventArgs e)
        {
            txtFisNo.Enabled = !chkVarsayilan.Checked;
        }
    }
}
