/*
 * A small dialog takes a positive quantity and leaves it in miktar when it closes. The caller
 * reads miktar after ShowDialog returns, and 0 means the user pressed KAPAT.
 */
namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Adres takibi olmayan ambarda gelen satırın ya da lotun onaylanan miktarını alır; vazgeçilirse miktar 0 kalır.</summary>
    public class frmMiktarAl : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnTamam;
        private MenuItem mnKapat;
        private Label label1;
        private TextBox txtMiktar;

        public double miktar { get; private set; }

        public frmMiktarAl()
        {
            this.InitializeComponent();
        }

        private void mnTamam_Click(object sender, EventArgs e)
        {
            // clsTools.YanChar is swapped for clsTools.AnaChar before parsing, so the entry
            // converts whichever of the two characters was typed.
            double girilen = this.txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            // On zero or a negative value the form stays open with a warning, and miktar keeps its
            // earlier value.
            if (girilen <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Miktar Bilgisi Hatalıdır.").ShowDialog();
                return;
            }
            this.miktar = girilen;
            this.Close();
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.miktar = 0;
            this.Close();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.mnTamam_Click(null, null);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnTamam = new MenuItem();
            this.mnKapat = new MenuItem();
            this.label1 = new Label();
            this.txtMiktar = new TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnTamam);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            this.mnTamam.Text = "TAMAM";
            this.mnTamam.Click += new EventHandler(this.mnTamam_Click);
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label1.Location = new Point(3, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(234, 20);
            this.label1.Text = "ONAYLANAN MİKTAR";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // txtMiktar
            // 
            this.txtMiktar.BackColor = Color.FromArgb(128, 255, 255);
            this.txtMiktar.Font = new Font("Tahoma", 20F, FontStyle.Regular);
            this.txtMiktar.Location = new Point(45, 70);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new Size(150, 39);
            this.txtMiktar.TabIndex = 0;
            this.txtMiktar.KeyDown += new KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // frmMiktarAl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMiktar);
            this.Menu = this.mainMenu1;
            this.Name = "frmMiktarAl";
            this.Text = "MİKTAR";
            this.ResumeLayout(false);
        }
    }
}
