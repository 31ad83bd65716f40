/*
 * Lists the shipment plans of the user's warehouse from the server, newest ID first, and opens
 * frmSevkiyatIslemi for the plan selected in the grid. The firm code picks the firm-specific plan
 * and customer tables, and DEPO_ID limits the list to the user's warehouse. Only the description
 * and the customer are visible, while the hidden ID column is still read when a plan is started.
 * The list is queried again after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EVSAZO.SevkiyatModulu
{
    public class frmSevkiyatModulu : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem btnBasla;
        private MenuItem btnKapat;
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
            this.btnBasla = new MenuItem();
            this.btnKapat = new MenuItem();
            this.label1 = new Label();
            this.dataGrid1 = new DataGrid();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.btnBasla);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            this.btnBasla.Text = "BAŞLA";
            this.btnBasla.Click += new EventHandler(this.btnBasla_Click);
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new EventHandler(this.btnKapat_Click);
            this.label1.Dock = DockStyle.Top;
            this.label1.Font = new Font("Tahoma", 8f, FontStyle.Bold);
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(240, 16);
            this.label1.Text = "SEVKİYAT PLANLARI";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Location = new Point(0, 16);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 252);
            this.dataGrid1.TabIndex = 0;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmSevkiyatModulu";
            this.Text = "SİPARİŞ SEVKİYAT MODULÜ";
            this.Load += new EventHandler(this.frmSevkiyatModulu_Load);
            this.ResumeLayout(false);
        }

        public frmSevkiyatModulu()
        {
            InitializeComponent();
        }

        private void frmSevkiyatModulu_Load(object sender, EventArgs e)
        {
            PlanlariGetir();
        }

        private void PlanlariGetir()
        {
            // The LEFT OUTER JOIN keeps plans with no matching customer, and for those the built
            // "(KODU) ACIKLAMASI" label comes out empty. The column order ID, ACIKLAMASI, CARI is
            // what the style loop below relies on.
            DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT SB.ID, SB.ACIKLAMASI, '(' + CR.KODU + ') ' + CR.ACIKLAMASI AS CARI FROM LANRERO_{0}_SEVKIYAT_B AS SB LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR ON SB.CARI_ID = CR.ID WHERE SB.AMBAR_ID = {1} ORDER BY SB.ID DESC", clsTools.User.firmaBilgileri.FirmaKodu, clsTools.User.ambarBilgileri.DEPO_ID));
            dataGrid1.DataSource = tablo;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle stil = new DataGridTableStyle();
            // The style only applies when MappingName equals the bound table's name.
            stil.MappingName = tablo.TableName;
            int sira = 0;
            foreach (DataColumn kolon in tablo.Columns)
            {
                DataGridTextBoxColumn sutun = new DataGridTextBoxColumn();
                if (sira == 1)
                {
                    sutun.Width = 110;
                    sutun.HeaderText = "AÇIKLAMASI";
                }
                else if (sira == 2)
                {
                    sutun.Width = 200;
                    sutun.HeaderText = "CARİ";
                }
                else
                    sutun.Width = 0;
                sutun.MappingName = kolon.ColumnName;
                stil.GridColumnStyles.Add(sutun);
                sira++;
            }
            dataGrid1.TableStyles.Add(stil);
        }

        private void btnBasla_Click(object sender, EventArgs e)
        {
            // Does nothing when no table is bound or the bound table has no rows.
            if (dataGrid1.DataSource == null || dataGrid1.BindingContext[dataGrid1.DataSource].Count <= 0)
                return;

            // Column 0 of the current row is the hidden plan ID.
            new frmSevkiyatIslemi(dataGrid1[dataGrid1.CurrentCell.RowNumber, 0]._ToIntegerR()).ShowDialog();
            // Reloaded after the dialog closes.
            PlanlariGetir();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
