/*
 * Shows, for one item ID, the firm's stock per warehouse in the top grid and the lot totals for
 * the chosen warehouse in the bottom grid. Load fills the top grid and then calls the click
 * handler directly, so the lot grid is filled for the current row without a tap. Each later click
 * re-queries lots for the warehouse ID in hidden column 0 of the selected row. Both grids are
 * styled by TabloTasarim, which expects the column order ID, name, quantity, unit.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EVSAZO._UrunBilgisi
{
    /// <summary>Ürün bilgisi ekranının STOK menüsü: okutulan ürünün depo stokları ve seçilen depodaki lot miktarları (ana birimde).</summary>
    public class frmStokMiktarlari : Form
    {
        /// <summary>
        /// Item ID set by the constructor. It is only read in Load and the click handler, both of
        /// which run after the constructor.
        /// </summary>
        private int ID;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.DataGrid dataGrid2;

        public frmStokMiktarlari(int ID)
        {
            InitializeComponent();
            this.ID = ID;
        }

        private void frmStokMiktarlari_Load(object sender, EventArgs e)
        {
            // Sums BIRIM ADET per warehouse, with MB.KODU as the item's main unit. Because the
            // FIRMA_ID test sits on the outer-joined AM, stock rows with no matching warehouse are
            // dropped rather than kept with empty columns.
            DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT AM.ID, UPPER('(' + AM.KODU + ') ' + AM.ACIKLAMASI), SUM(ST.[BIRIM ADET]), MB.KODU FROM LANRERO_VW_{0}_STOK AS ST LEFT OUTER JOIN LANRERO_AMBARLAR AS AM ON ST.AMBAR_ID = AM.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON ST.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON MZ.ANABIRIM_ID = MB.ID WHERE AM.FIRMA_ID = {1} AND ST.ITEM_ID = {2} GROUP BY AM.ID, AM.KODU, AM.ACIKLAMASI, MB.KODU"
                , clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.firmaBilgileri.FirmaID, ID), CommandType.Text);
            TabloTasarim(dataGrid1, dt, "DEPO BİLGİSİ");

            // Called only when there are rows, so the lot grid is not queried for an empty
            // warehouse list.
            if (dt.Rows.Count > 0)
                dataGrid1_Click(null, null);
        }

        private void dataGrid1_Click(object sender, EventArgs e)
        {
            if (dataGrid1.DataSource != null)
                if (dataGrid1.BindingContext[dataGrid1.DataSource].Count > 0)
                {
                    // HAVING leaves out lots whose net total is zero: a lot with +10 and −10 does
                    // not appear. Rows with TUR 12 are left out of the sums.
                    DataTable dt = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format(@"SELECT AMBAR_ID, LOT_NO, SUM([ANA MİKTAR]), [ANA BİRİM] FROM LotListesi{0} WHERE AMBAR_ID = {1} AND ITEM_ID = {2} AND TUR <> 12 GROUP BY AMBAR_ID, LOT_NO, [ANA BİRİM] HAVING SUM([ANA MİKTAR]) <> 0"
                        , clsTools.User.firmaBilgileri.FirmaKodu, dataGrid1[dataGrid1.CurrentCell.RowNumber, 0]._ToIntegerR(), ID), CommandType.Text);
                    TabloTasarim(dataGrid2, dt, "LOT NO");
                }
        }

        private void TabloTasarim(DataGrid grid, DataTable dt, string baslik)
        {
            grid.DataSource = dt;
            grid.TableStyles.Clear();

            DataGridTableStyle tableStyle1 = new DataGridTableStyle();
            tableStyle1.MappingName = dt.TableName;

            int sayac = 0;
            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextBoxColumn col = new DataGridTextBoxColumn();
                // Position 1 gets the caller's header, 2 the quantity and 3 the unit. Position 0
                // and any column past 3 get width 0, which hides them.
                if (sayac == 1)
                {
                    col.HeaderText = baslik;
                    col.Width = 120;
                }
                else if (sayac == 2)
                {
                    col.HeaderText = "MİKTAR";
                    // With virgulHane 2 the format is "n2", so 1234.5 shows with thousands
                    // grouping and two decimals, using the current culture's separators.
                    col.Format = "n" + clsTools.User.virgulHane;
                    col.Width = 60;
                }
                else if (sayac == 3)
                {
                    col.HeaderText = "BİRİM";
                    col.Width = 40;
                }
                else
                    col.Width = 0;

                col.MappingName = dc.ColumnName;
                tableStyle1.GridColumnStyles.Add(col);
                sayac++;
            }

            grid.TableStyles.Add(tableStyle1);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAPAT";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 134);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.Click += new System.EventHandler(this.dataGrid1_Click);
            // 
            // dataGrid2
            // 
            this.dataGrid2.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid2.Location = new System.Drawing.Point(0, 134);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.Size = new System.Drawing.Size(240, 134);
            this.dataGrid2.TabIndex = 1;
            // 
            // frmStokMiktarlari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid2);
            this.Controls.Add(this.dataGrid1);
            this.Menu = this.mainMenu1;
            this.Name = "frmStokMiktarlari";
            this.Text = "STOK MİKTARLARI";
            this.Load += new System.EventHandler(this.frmStokMiktarlari_Load);
            this.ResumeLayout(false);

        }
    }
}
