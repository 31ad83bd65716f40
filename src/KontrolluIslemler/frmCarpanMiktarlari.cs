/*
 * Takes a unit ID and a quantity through the constructor and, on load, runs one query that joins
 * the unit table to itself on the product. The unit row with that ID is the source, and every unit
 * of the same product becomes a result row. The result is bound to the grid through a rebuilt
 * table style that gives each column a fixed width and formats the quantity column.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EVSAZO.KontrolluIslemler
{
    /// <summary>Bir birimdeki miktarın ürünün diğer birimlerindeki karşılıkları (MALZEME_BIRIMI çarpanlarıyla).</summary>
    public class frmCarpanMiktarlari : Form
    {
        readonly int _birimID;
        readonly double _miktar;

        public frmCarpanMiktarlari(int birimID, double miktar)
        {
            _birimID = birimID;
            _miktar = miktar;
            InitializeComponent();
        }

        private void frmCarpanMiktarlari_Load(object sender, EventArgs e)
        {
            // Each row is converted through the CARPAN2/CARPAN1 ratios. With a source ratio of
            // 12/1 and a quantity of 3, a 1/1 unit gets 3*12/1 = 36 and a 24/1 unit gets 36/24 =
            // 1.5. The firm code goes into the table name as text, while the quantity and unit ID
            // go in as parameters. Rows are sorted by ratio, so the smallest unit comes first.
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(
                @"SELECT MB.KODU AS [BİRİM], @MIKTAR * (KB.CARPAN2 / KB.CARPAN1) / (MB.CARPAN2 / MB.CARPAN1) AS [MİKTAR]
                  FROM LANRERO_{0}_MALZEME_BIRIMI AS KB INNER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON KB.ITEM_ID = MB.ITEM_ID
                  WHERE KB.ID = @BIRIM_ID ORDER BY MB.CARPAN2 / MB.CARPAN1", clsTools.User.firmaBilgileri.FirmaKodu), CommandType.Text,
                new KomutArgumanlari_() { Parametre = _miktar, ParametreAdi = "@MIKTAR" },
                new KomutArgumanlari_() { Parametre = _birimID, ParametreAdi = "@BIRIM_ID" });

            dataGrid1.DataSource = tablo;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = tablo.TableName;
            foreach (DataColumn dc in tablo.Columns)
            {
                DataGridTextBoxColumn txtColumn = new DataGridTextBoxColumn();
                txtColumn.MappingName = dc.ColumnName;
                txtColumn.HeaderText = dc.ColumnName;
                txtColumn.Width = 110;
                // Ordinal 1 is the MİKTAR column, and "n" followed by the user's decimal count
                // sets how many decimal places it shows.
                if (dc.Ordinal == 1)
                    txtColumn.Format = "n" + clsTools.User.virgulHane;
                ts.GridColumnStyles.Add(txtColumn);
            }
            dataGrid1.TableStyles.Add(ts);
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnKapat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid1;

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnKapat = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            // 
            // mnKapat
            // 
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new System.EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 20);
            this.label1.Text = "BİRİMLERE GÖRE MİKTARLAR";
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
            // frmCarpanMiktarlari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmCarpanMiktarlari";
            this.Text = "ÇARPAN MİKTARLARI";
            this.Load += new System.EventHandler(this.frmCarpanMiktarlari_Load);
            this.ResumeLayout(false);
        }
    }
}
