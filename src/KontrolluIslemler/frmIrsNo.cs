/*
 * Before showing the form, a caller sets irsNo_, which fills the text box. After the form closes,
 * the caller reads Kayit and irsNo_. Kayit stays false unless KAYDET succeeds, and the number kept
 * is the trimmed text, not the raw entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EVSAZO.KontrolluIslemler
{
    /// <summary>
    /// Kaydedilecek irsaliyenin numarası: sp_FIS_NO'nun verdiği numara gelir, kullanıcı değiştirebilir.
    /// KAYDET numarayı irsNo_'ya yazar ve Kayit'i açar; İPTAL gelen numarayı bırakır.
    /// </summary>
    public class frmIrsNo : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem btnKaydet;
        private MenuItem btnIptal;
        private Label label1;
        private TextBox txtIrsNo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.btnKaydet = new MenuItem();
            this.btnIptal = new MenuItem();
            this.label1 = new Label();
            this.txtIrsNo = new TextBox();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnIptal);
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new EventHandler(this.btnKaydet_Click);
            this.btnIptal.Text = "İPTAL";
            this.btnIptal.Click += new EventHandler(this.btnIptal_Click);
            this.label1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label1.Location = new Point(10, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(180, 20);
            this.label1.Text = "İRSALİYE NO";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.txtIrsNo.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.txtIrsNo.Location = new Point(10, 45);
            this.txtIrsNo.Name = "txtIrsNo";
            this.txtIrsNo.Size = new Size(180, 23);
            this.txtIrsNo.TabIndex = 0;
            this.txtIrsNo.TextAlign = HorizontalAlignment.Center;
            this.txtIrsNo.KeyDown += new KeyEventHandler(this.txtIrsNo_KeyDown);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(200, 100);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtIrsNo);
            this.Menu = this.mainMenu1;
            this.Name = "frmIrsNo";
            this.Text = "İRSALİYE NO";
            this.ResumeLayout(false);
        }

        public frmIrsNo()
        {
            InitializeComponent();
            clsTerminal.FormuOrtala(this);
        }

        string _irsNo;

        /// <summary>İrsaliye numarası: açılmadan önce önerilen, KAYDET'ten sonra girilen.</summary>
        public string irsNo_
        {
            get { return _irsNo; }
            // The setter writes both the field and the text box, so the proposed number is visible
            // as soon as the form opens.
            set
            {
                _irsNo = value;
                txtIrsNo.Text = value;
            }
        }

        /// <summary>Kullanıcı numarayı onayladı (KAYDET).</summary>
        public bool Kayit { get; private set; }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only entry shows a warning and keeps the form open, so neither
            // Kayit nor the stored number changes.
            if (txtIrsNo.Text.Trim().Length == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İrsaliye Numarası Boş Geçilemez.").ShowDialog();
                return;
            }
            _irsNo = txtIrsNo.Text.Trim();
            Kayit = true;
            this.Close();
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            Kayit = false;
            this.Close();
        }

        private void txtIrsNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the box takes the same path as KAYDET, including the blank check.
            if (e.KeyCode == Keys.Enter)
                btnKaydet_Click(null, null);
        }
    }
}
