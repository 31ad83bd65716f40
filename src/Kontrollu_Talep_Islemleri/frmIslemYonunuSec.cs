/*
 * Modal chooser between transfer and return: each button stores its choice in Secim and sets
 * DialogResult to OK, which closes a form shown with ShowDialog.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Ambarlar arası talep işlemlerinin yönünü sordurur: transfer ya da iade.</summary>
    public class frmIslemYonunuSec : Form
    {
        private Label label1;
        private Button btnTransfer;
        private Button btnIade;

        /// <summary>
        /// Secim holds the enum's default until a button is pressed, so read it only after
        /// ShowDialog returns OK.
        /// </summary>
        public clsKontrolluTalepler.IslemYonu Secim { get; private set; }

        public frmIslemYonunuSec()
        {
            this.InitializeComponent();
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            this.Secim = clsKontrolluTalepler.IslemYonu.AmbarlararasiTransfer;
            this.DialogResult = DialogResult.OK;
        }

        private void btnIade_Click(object sender, EventArgs e)
        {
            this.Secim = clsKontrolluTalepler.IslemYonu.AmbarlararasiIade;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnTransfer = new Button();
            this.btnIade = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label1.Location = new Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 40);
            this.label1.Text = "İŞLEM YÖNÜNÜ SEÇİNİZ";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnTransfer
            // 
            this.btnTransfer.BackColor = Color.LightSkyBlue;
            this.btnTransfer.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnTransfer.Location = new Point(10, 52);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new Size(220, 95);
            this.btnTransfer.TabIndex = 0;
            this.btnTransfer.Text = "AMBARLARARASI\r\nTRANSFER";
            this.btnTransfer.Click += new EventHandler(this.btnTransfer_Click);
            // 
            // btnIade
            // 
            this.btnIade.BackColor = Color.Khaki;
            this.btnIade.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnIade.Location = new Point(10, 157);
            this.btnIade.Name = "btnIade";
            this.btnIade.Size = new Size(220, 95);
            this.btnIade.TabIndex = 1;
            this.btnIade.Text = "AMBARLARARASI\r\nİADE";
            this.btnIade.Click += new EventHandler(this.btnIade_Click);
            // 
            // frmIslemYonunuSec
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnTransfer);
            this.Controls.Add(this.btnIade);
            this.Name = "frmIslemYonunuSec";
            this.Text = "İŞLEM YÖNÜ";
            this.ResumeLayout(false);
        }
    }
}
