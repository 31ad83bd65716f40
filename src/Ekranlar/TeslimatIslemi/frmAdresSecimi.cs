/*
 * Lists candidate addresses for a lot and exposes the chosen one through secilen. The constructor
 * turns the list into a table for the grid and keeps the list itself, and a picked row maps back
 * to the list by its index. Double-tapping the grid runs the same handler as SEÇ, which is the
 * only place the form calls Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EVSAZO.Ekranlar.TeslimatIslemi.Model;

namespace EVSAZO.Ekranlar.TeslimatIslemi
{
    /// <summary>
    /// Okutulan lot birden fazla adreste bulunduğunda lotun alınacağı adres seçilir (satıra çift dokunmak veya SEÇ).
    /// Seçim yapılmadan kapanmaz: teslimat satırı seçilen adresle yazılır.
    /// </summary>
    public class frmAdresSecimi : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem btnSec;
        private Label label1;
        private DataGrid dataGrid1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.btnSec = new MenuItem();
            this.label1 = new Label();
            this.dataGrid1 = new DataGrid();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.btnSec);
            this.btnSec.Text = "SEÇ";
            this.btnSec.Click += new EventHandler(this.btnSec_Click);
            this.label1.Dock = DockStyle.Top;
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(240, 20);
            this.label1.Text = "LOTUN ALINACAĞI ADRESİ SEÇİNİZ";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Location = new Point(0, 20);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 248);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.DoubleClick += new EventHandler(this.btnSec_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresSecimi";
            this.Text = "ADRES SEÇİMİ";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Kept in the same order as the grid rows, so CurrentRowIndex indexes straight into it.
        /// </summary>
        readonly List<clsAdresKaydi> _adresler;

        public frmAdresSecimi(List<clsAdresKaydi> adresler)
        {
            InitializeComponent();
            _adresler = adresler;

            DataTable tablo = adresler.ToDataTable();
            dataGrid1.DataSource = tablo;
            DataGridTableStyle stil = new DataGridTableStyle();
            // The style binds only when its MappingName equals the name of the table ToDataTable
            // produced.
            stil.MappingName = tablo.TableName;
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Kodu", HeaderText = "ADRES", Width = 70 });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Aciklamasi", HeaderText = "AÇIKLAMASI", Width = 110 });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Miktar", HeaderText = "MİKTAR", Width = 50 });
            dataGrid1.TableStyles.Add(stil);
        }

        /// <summary>Seçilen adres.</summary>
        public clsAdresKaydi secilen { get; private set; }

        private void btnSec_Click(object sender, EventArgs e)
        {
            int satir = dataGrid1.CurrentRowIndex;
            // A negative index or one at or past the list's end means there is no usable row; the
            // upper bound also covers an empty list.
            if (satir < 0 || satir >= _adresler.Count)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "ADRES SEÇİNİZ.").ShowDialog();
                return;
            }
            secilen = _adresler[satir];
            this.Close();
        }
    }
}
