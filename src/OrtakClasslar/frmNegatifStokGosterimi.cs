/*
 * Shows the products that fail a stock check before a save. The caller fills liste and KritikStok
 * before showing the dialog, and Load chooses the title, message and grid layout from KritikStok.
 * The menu handlers end the dialog by setting DialogResult, which the caller reads to decide
 * whether to save.
 */
namespace EVSAZO.OrtakClasslar
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Kayıttan önce stoğu eksiye (KritikStok = false) ya da kritik seviyenin altına (KritikStok = true) düşecek
    /// ürünleri gösterir. Eksi stokta yalnız KAPAT vardır; kritik stokta DEVAM (DialogResult.Yes) kaydı sürdürür.</summary>
    public class frmNegatifStokGosterimi : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnDevam;
        private MenuItem mnKapat;
        private Label lblBilgi;
        private DataGrid dataGrid1;

        public bool KritikStok { get; set; }

        /// <summary>
        /// A null list is shown as an empty grid.
        /// </summary>
        public List<clsNegatif> liste { get; set; }

        public frmNegatifStokGosterimi()
        {
            this.InitializeComponent();
        }

        private void frmNegatifStokGosterimi_Load(object sender, EventArgs e)
        {
            this.Text = this.KritikStok ? "KRİTİK STOK" : "NEGATİF STOK";
            this.lblBilgi.Text = this.KritikStok
                ? "AŞAĞIDAKİ ÜRÜNLER KRİTİK STOK SEVİYESİNİN ALTINA DÜŞECEKTİR.\nDEVAM EDİLSİN Mİ?"
                : "AŞAĞIDAKİ ÜRÜNLERİN DEPO MİKTARI YETERSİZDİR.\nİŞLEM KAYDEDİLEMEZ.";
            // In the negative stock mode DEVAM stays in the menu but is disabled.
            this.mnDevam.Enabled = this.KritikStok;
            DataTable dt = (this.liste ?? new List<clsNegatif>()).ToDataTable();
            this.dataGrid1.DataSource = dt;
            this.dataGrid1.TableStyles.Clear();
            // The table style is rebuilt on every load, with the current mode passed to
            // clsStok.Ornekle.TabloTasarim.
            this.dataGrid1.TableStyles.Add(clsStok.Ornekle.TabloTasarim(dt, this.KritikStok));
        }

        private void mnDevam_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns that
            // value to the caller.
            this.DialogResult = DialogResult.Yes;
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnDevam = new MenuItem();
            this.mnKapat = new MenuItem();
            this.lblBilgi = new Label();
            this.dataGrid1 = new DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnDevam);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            this.mnDevam.Text = "DEVAM";
            this.mnDevam.Click += new EventHandler(this.mnDevam_Click);
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // lblBilgi
            // 
            this.lblBilgi.BackColor = Color.MistyRose;
            this.lblBilgi.Dock = DockStyle.Top;
            this.lblBilgi.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new Size(240, 44);
            this.lblBilgi.TextAlign = ContentAlignment.TopCenter;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.Bisque;
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.TabIndex = 0;
            // 
            // frmNegatifStokGosterimi
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.lblBilgi);
            this.Menu = this.mainMenu1;
            this.Name = "frmNegatifStokGosterimi";
            this.Text = "NEGATİF STOK";
            this.Load += new EventHandler(this.frmNegatifStokGosterimi_Load);
            this.ResumeLayout(false);
        }
    }
}
