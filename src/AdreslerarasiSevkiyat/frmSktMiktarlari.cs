/*
 * Shows a table the caller supplies, with lots, expiry dates and quantities, and returns the
 * expiry the user picks. The caller sets Data before showing the form. On load the grid gets one
 * column style per table column. SEÇ and GERİ set Secim so the caller can tell a pick from a
 * cancel once the form has closed.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EVSAZO.AdreslerarasiSevkiyat
{
    /// <summary>Lotun adresteki son kullanma tarihleri ve miktarları; kullanıcı birini seçer.</summary>
    public class frmSktMiktarlari : Form
    {
        public DataTable Data { get; set; }
        /// <summary>
        /// True only after SEÇ accepted a row; Secilen means something only then.
        /// </summary>
        public bool Secim { get; set; }
        public DateTime Secilen { get; set; }

        public frmSktMiktarlari()
        {
            InitializeComponent();
        }

        private void frmSktMiktarlari_Load(object sender, EventArgs e)
        {
            if (Data == null)
                return;
            dataGrid1.DataSource = Data;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            // The style applies only when its MappingName matches the bound table's name.
            ts.MappingName = Data.TableName;
            foreach (DataColumn dc in Data.Columns)
            {
                DataGridTextBoxColumn txtColumn = new DataGridTextBoxColumn();
                txtColumn.MappingName = dc.ColumnName;
                if (dc.ColumnName == "Skt")
                {
                    txtColumn.HeaderText = "SKT";
                    txtColumn.Format = "dd.MM.yyyy";
                    txtColumn.Width = 80;
                }
                else if (dc.ColumnName == "Miktar")
                {
                    txtColumn.HeaderText = "MİKTAR";
                    // Shows the quantity with the user's decimal count, so virgulHane 2 gives
                    // format n2.
                    txtColumn.Format = "n" + clsTools.User.virgulHane;
                    txtColumn.Width = 70;
                }
                else if (dc.ColumnName == "LotNo")
                {
                    txtColumn.HeaderText = "LOT NO";
                    txtColumn.Width = 90;
                }
                else
                    txtColumn.Width = 0;
                ts.GridColumnStyles.Add(txtColumn);
            }
            dataGrid1.TableStyles.Add(ts);
        }

        private void btnSec_Click(object sender, EventArgs e)
        {
            if (clsTools.GridKontrol(dataGrid1))
            {
                // Every Data column got a style in the same order, so the column's index in Data
                // is also its grid column index.
                Secilen = dataGrid1[dataGrid1.CurrentRowIndex, Data.Columns.IndexOf("Skt")]._ToDateTimeR();
                Secim = true;
                Close();
            }
            else
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "SKT SEÇİNİZ.").ShowDialog();
        }

        private void btnGeri_Click(object sender, EventArgs e)
        {
            Secim = false;
            Close();
        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnSec;
        private System.Windows.Forms.MenuItem btnGeri;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid1;

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnSec = new System.Windows.Forms.MenuItem();
            this.btnGeri = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnSec);
            this.mainMenu1.MenuItems.Add(this.btnGeri);
            // 
            // btnSec
            // 
            this.btnSec.Text = "SEÇ";
            this.btnSec.Click += new System.EventHandler(this.btnSec_Click);
            // 
            // btnGeri
            // 
            this.btnGeri.Text = "GERİ";
            this.btnGeri.Click += new System.EventHandler(this.btnGeri_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 20);
            this.label1.Text = "SKT SEÇİNİZ";
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 20);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 248);
            this.dataGrid1.TabIndex = 0;
            // 
            // frmSktMiktarlari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmSktMiktarlari";
            this.Text = "SKT MİKTARLARI";
            this.Load += new System.EventHandler(this.frmSktMiktarlari_Load);
            this.ResumeLayout(false);
        }
    }
}
