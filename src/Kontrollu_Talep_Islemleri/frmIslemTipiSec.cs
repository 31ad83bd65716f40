/*
 * Modal chooser between sending and receiving: each button stores its choice in Secim and sets
 * DialogResult to OK, which closes a form shown with ShowDialog.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Ambarlar arası talep işlemlerinin tipini sordurur: talebin gönderilmesi (çıkış) ya da gelenin alınması (giriş).</summary>
    public class frmIslemTipiSec : Form
    {
        private Label label1;
        private Button btnCikis;
        private Button btnGiris;

        /// <summary>
        /// Secim holds the enum's default until a button is pressed, so read it only after
        /// ShowDialog returns OK.
        /// </summary>
        public clsKontrolluTalepler.IslemTipi Secim { get; private set; }

        public frmIslemTipiSec()
        {
            this.InitializeComponent();
        }

        private void btnCikis_Click(object sender, EventArgs e)
        {
            this.Secim = clsKontrolluTalepler.IslemTipi.Cikis;
            this.DialogResult = DialogResult.OK;
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            this.Secim = clsKontrolluTalepler.IslemTipi.Giris;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnCikis = new Button();
            this.btnGiris = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label1.Location = new Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 40);
            this.label1.Text = "İŞLEM TİPİNİ SEÇİNİZ";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnCikis
            // 
            this.btnCikis.BackColor = Color.LightSkyBlue;
            this.btnCikis.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnCikis.Location = new Point(10, 52);
            this.btnCikis.Name = "btnCikis";
            this.btnCikis.Size = new Size(220, 95);
            this.btnCikis.TabIndex = 0;
            this.btnCikis.Text = "ÇIKIŞ\r\n(GÖNDERİM)";
            this.btnCikis.Click += new EventHandler(this.btnCikis_Click);
            // 
            // btnGiris
            // 
            this.btnGiris.BackColor = Color.Khaki;
            this.btnGiris.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnGiris.Location = new Point(10, 157);
            this.btnGiris.Name = "btnGiris";
            this.btnGiris.Size = new Size(220, 95);
            this.btnGiris.TabIndex = 1;
            this.btnGiris.Text = "GİRİŞ\r\n(KABUL)";
            this.btnGiris.Click += new EventHandler(this.btnGiris_Click);
            // 
            // frmIslemTipiSec
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCikis);
            this.Controls.Add(this.btnGiris);
            this.Name = "frmIslemTipiSec";
            this.Text = "İŞLEM TİPİ";
            this.ResumeLayout(false);
        }
    }
}
