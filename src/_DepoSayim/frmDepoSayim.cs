/*
 * Loads the count list from clsDepoSayimlari.Ornekle.Sayimlar when the form loads and again on
 * YENİLE. The grid is styled by column position, so the table must arrive as ID, code, date, time,
 * responsible. BAŞLA reads the ID and code from the current row and passes the LOT İLE SAYIM
 * checkbox on as LotSayimi. The AdresliTakip check is made again on each click, and the list is
 * reloaded once the count screen closes, so the list reflects whatever that screen changed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace EVSAZO._DepoSayim
{
    // DEPO SAYIM SİSTEMİ (KOBİ and ERP menus): the counts open to the user; the chosen one opens in the
    // addressed or the unaddressed count screen, after the user's warehouse.
    public class frmDepoSayim : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem btnBasla;
        private MenuItem btnKapat;
        private Label label1;
        private DataGrid dataGrid1;
        private CheckBox chkLotSayimi;
        private Button btnYenile;

        public frmDepoSayim()
        {
            InitializeComponent();
        }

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
            this.chkLotSayimi = new CheckBox();
            this.btnYenile = new Button();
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
            this.label1.Text = "AÇIK SAYIMLAR";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Location = new Point(0, 16);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 189);
            this.dataGrid1.TabIndex = 0;
            this.chkLotSayimi.Dock = DockStyle.Bottom;
            this.chkLotSayimi.Location = new Point(0, 205);
            this.chkLotSayimi.Name = "chkLotSayimi";
            this.chkLotSayimi.Size = new Size(240, 20);
            this.chkLotSayimi.TabIndex = 1;
            this.chkLotSayimi.Text = "LOT İLE SAYIM";
            this.btnYenile.Dock = DockStyle.Bottom;
            this.btnYenile.Location = new Point(0, 225);
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new Size(240, 43);
            this.btnYenile.TabIndex = 2;
            this.btnYenile.Text = "YENİLE";
            this.btnYenile.Click += new EventHandler(this.btnYenile_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkLotSayimi);
            this.Controls.Add(this.btnYenile);
            this.Menu = this.mainMenu1;
            this.Name = "frmDepoSayim";
            this.Text = "DEPO SAYIM SİSTEMİ";
            this.Load += new EventHandler(this.frmDepoSayim_Load);
            this.ResumeLayout(false);
        }

        private void frmDepoSayim_Load(object sender, EventArgs e)
        {
            VeriGetir();
        }

        private void btnYenile_Click(object sender, EventArgs e)
        {
            VeriGetir();
        }

        private void VeriGetir()
        {
            DataTable tablo = clsDepoSayimlari.Ornekle.Sayimlar();
            dataGrid1.DataSource = tablo;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle dgts = new DataGridTableStyle();
            // The style only applies when MappingName equals the bound table's name.
            dgts.MappingName = tablo.TableName;
            int _sira = 0;
            foreach (DataColumn clmn in tablo.Columns)
            {
                DataGridTextBoxColumn sutun = new DataGridTextBoxColumn();
                // Positions 1 to 4 are shown. Position 0 (the ID) and any column past 4 get width
                // 0, which hides them while keeping them readable.
                switch (_sira)
                {
                    case 1:
                        sutun.Width = 80;
                        sutun.HeaderText = "KODU";
                        break;
                    case 2:
                        sutun.Width = 62;
                        // Dates are shown as two-digit day, two-digit month and four-digit year.
                        sutun.Format = "dd/MM/yyyy";
                        sutun.HeaderText = "TARİH";
                        break;
                    case 3:
                        sutun.Width = 40;
                        sutun.HeaderText = "SAAT";
                        break;
                    case 4:
                        sutun.Width = 90;
                        sutun.HeaderText = "SORUMLU";
                        break;
                    default:
                        sutun.Width = 0;
                        break;
                }
                sutun.MappingName = clmn.ColumnName;
                dgts.GridColumnStyles.Add(sutun);
                _sira++;
            }
            dataGrid1.TableStyles.Add(dgts);
        }

        private void btnBasla_Click(object sender, EventArgs e)
        {
            // Stops here, doing nothing, when GridKontrol returns false.
            if (!dataGrid1.GridKontrol())
                return;
            // Column 0 is the hidden ID and column 1 the code, both taken from the current row.
            int id = dataGrid1.Veri_Getir_Int(0);
            string kodu = dataGrid1.Veri_Getir(1);
            if (clsTools.User.ambarBilgileri.AdresliTakip)
                new AdresliSayim.frmAdresliSayim(id, kodu) { LotSayimi = chkLotSayimi.Checked }.ShowDialog();
            else
                new AdressizSayim.frmAdressizSayim(id, kodu) { LotSayimi = chkLotSayimi.Checked }.ShowDialog();
            // Reloaded after the modal screen closes.
            VeriGetir();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
