/*
 * Row picker shown when one scanned product matches several order or request lines. The caller
 * passes the candidate lines and sets TalepMi before showing the form. Load switches the prompt
 * and the first column header between request and order wording, then binds the list as a table.
 */
namespace EVSAZO.KontrolluIslemler.KABUL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>Okutulan ürün birden çok sipariş (TalepMi: talep) satırına uyduğunda satırı seçtirir;
    /// secilenSatir seçilen satırın SiparisSatirID'si, vazgeçilirse 0.</summary>
    public class frmCiftSiparis : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnSec;
        private MenuItem mnKapat;
        private Label label1;
        private DataGrid dataGrid1;
        /// <summary>
        /// Kept next to the grid's table so that the current row index can reach the original line
        /// object.
        /// </summary>
        private readonly List<clsOkunanUrun> satirlar;

        public bool TalepMi { get; set; }

        /// <summary>
        /// Stays 0 until a line is picked.
        /// </summary>
        public int secilenSatir { get; private set; }

        public frmCiftSiparis(List<clsOkunanUrun> satirlar)
        {
            this.InitializeComponent();
            this.satirlar = satirlar;
        }

        private void frmCiftSiparis_Load(object sender, EventArgs e)
        {
            // TalepMi is read here, so it must be set before the form is shown.
            this.label1.Text = this.TalepMi ? "ÜRÜNÜN GÖNDERİLECEĞİ TALEP SATIRINI SEÇİNİZ" : "ÜRÜNÜN YÜKLENECEĞİ SİPARİŞ SATIRINI SEÇİNİZ";
            DataTable dt = this.satirlar.ToDataTable();
            this.dataGrid1.DataSource = dt;
            // Clearing first leaves exactly one style for the table.
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle { MappingName = dt.TableName };
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "SipNo", HeaderText = this.TalepMi ? "TALEP NO" : "SİPARİŞ NO", Width = 55 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Kodu", HeaderText = "KODU", Width = 45 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Aciklamasi", HeaderText = "AÇIKLAMASI", Width = 60 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Birim", HeaderText = "BİRİM", Width = 30 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "IM", HeaderText = "İM", Width = 25 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "YM", HeaderText = "YM", Width = 25 });
            this.dataGrid1.TableStyles.Add(ts);
        }

        private void mnSec_Click(object sender, EventArgs e)
        {
            // When GridKontrol returns false, SEÇ does nothing and the form stays open.
            if (!this.dataGrid1.GridKontrol())
                return;
            // The grid row index is used directly as the list index.
            this.secilenSatir = this.satirlar[this.dataGrid1.CurrentRowIndex].SiparisSatirID;
            this.Close();
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.secilenSatir = 0;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnSec = new MenuItem();
            this.mnKapat = new MenuItem();
            this.label1 = new Label();
            this.dataGrid1 = new DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnSec);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            this.mnSec.Text = "SEÇ";
            this.mnSec.Click += new EventHandler(this.mnSec_Click);
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.LemonChiffon;
            this.label1.Dock = DockStyle.Top;
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.label1.Name = "label1";
            this.label1.Size = new Size(240, 32);
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.Bisque;
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.TabIndex = 0;
            // 
            // frmCiftSiparis
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmCiftSiparis";
            this.Text = "SATIR SEÇİMİ";
            this.Load += new EventHandler(this.frmCiftSiparis_Load);
            this.ResumeLayout(false);
        }
    }
}
