/*
 * Keeps the current order list in liste and redraws the grid by turning it into a DataTable each
 * time, so grid row numbers match list positions. The selection flag lives on the list objects
 * themselves. Listele refills liste from either the search text or the date range and then
 * redraws. It runs on load, on the list and search buttons, on Enter in the search box, on the
 * sort check box, and after each operation screen closes. Each refill replaces the list, which
 * drops every mark.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EVSAZO.Ekranlar.TeslimatIslemi;
using EVSAZO.Ekranlar.TeslimatIslemi.Model;
using EVSAZO.PratikKontrolluIslemler;

namespace EVSAZO.KontrolluIslemler
{
    /// <summary>
    /// Kullanıcının ambarındaki açık siparişler: 0 = satınalma siparişlerine mal kabul (KABUL.frmAnaForm),
    /// 1 = satış siparişlerinin sevkiyatı (SEVKIYAT.frmAnaForm, lotlu teslimat için frmTeslimatIslemleri).
    /// Satıra dokunmak siparişi seçer / bırakır; aynı cariye ait birden fazla sipariş birlikte işlenebilir.
    /// </summary>
    public class frmKontrolluIslem : Form
    {
        private IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem btnBasla;
        private MenuItem btnTeslimat;
        private MenuItem btnKapat;
        private Panel panel1;
        private DateTimePicker dtBaslangic;
        private DateTimePicker dtBitis;
        private Button btnListele;
        private TextBox txtAra;
        private Button btnAra;
        private CheckBox chkSirala;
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
            this.btnTeslimat = new MenuItem();
            this.btnKapat = new MenuItem();
            this.panel1 = new Panel();
            this.dtBaslangic = new DateTimePicker();
            this.dtBitis = new DateTimePicker();
            this.btnListele = new Button();
            this.txtAra = new TextBox();
            this.btnAra = new Button();
            this.chkSirala = new CheckBox();
            this.dataGrid1 = new DataGrid();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.btnBasla);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            this.btnBasla.Text = "BAŞLA";
            this.btnBasla.Click += new EventHandler(this.btnBasla_Click);
            this.btnTeslimat.Text = "LOTLU TESLİMAT";
            this.btnTeslimat.Click += new EventHandler(this.btnTeslimat_Click);
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new EventHandler(this.btnKapat_Click);
            this.panel1.Controls.Add(this.dtBaslangic);
            this.panel1.Controls.Add(this.dtBitis);
            this.panel1.Controls.Add(this.btnListele);
            this.panel1.Controls.Add(this.txtAra);
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.chkSirala);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(240, 72);
            this.dtBaslangic.Format = DateTimePickerFormat.Short;
            this.dtBaslangic.Location = new Point(3, 3);
            this.dtBaslangic.Name = "dtBaslangic";
            this.dtBaslangic.Size = new Size(88, 22);
            this.dtBitis.Format = DateTimePickerFormat.Short;
            this.dtBitis.Location = new Point(94, 3);
            this.dtBitis.Name = "dtBitis";
            this.dtBitis.Size = new Size(88, 22);
            this.btnListele.Location = new Point(185, 3);
            this.btnListele.Name = "btnListele";
            this.btnListele.Size = new Size(52, 22);
            this.btnListele.Text = "LİSTELE";
            this.btnListele.Click += new EventHandler(this.btnListele_Click);
            this.txtAra.Location = new Point(3, 28);
            this.txtAra.Name = "txtAra";
            this.txtAra.Size = new Size(179, 21);
            this.txtAra.KeyDown += new KeyEventHandler(this.txtAra_KeyDown);
            this.btnAra.Location = new Point(185, 28);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new Size(52, 22);
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new EventHandler(this.btnAra_Click);
            this.chkSirala.Location = new Point(3, 51);
            this.chkSirala.Name = "chkSirala";
            this.chkSirala.Size = new Size(234, 20);
            this.chkSirala.Text = "SİPARİŞ NUMARASINA GÖRE SIRALA";
            this.chkSirala.CheckStateChanged += new EventHandler(this.btnAra_Click);
            this.dataGrid1.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Location = new Point(0, 72);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 196);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.Click += new EventHandler(this.dataGrid1_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "frmKontrolluIslem";
            this.Load += new EventHandler(this.frmKontrolluIslem_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 0 for goods receipt, 1 for shipment. This value picks the order type, the title, the
        /// extra menu item and the target screen.
        /// </summary>
        readonly int _secim;
        List<clsIslemler> liste = new List<clsIslemler>();

        public frmKontrolluIslem(int secim)
        {
            InitializeComponent();
            _secim = secim;
            this.Text = secim == 0 ? "MAL KABUL" : "SİPARİŞ SEVKİYATI";
            if (secim == 1)
                this.mainMenu1.MenuItems.Add(1, this.btnTeslimat);
            // The date filter defaults to the past month up to today.
            dtBaslangic.Value = DateTime.Today.AddMonths(-1);
            dtBitis.Value = DateTime.Today;
        }

        /// <summary>LANRERO_{firma}_SIPARIS_B.TUR: 2 satınalma siparişi, 1 satış siparişi.</summary>
        int SiparisTuru
        {
            get { return _secim == 0 ? 2 : 1; }
        }

        private void frmKontrolluIslem_Load(object sender, EventArgs e)
        {
            Listele();
        }

        void Listele()
        {
            int ambarID = clsTools.User.ambarBilgileri.DEPO_ID;
            // Any search text takes precedence and the dates are ignored. Otherwise the end of the
            // range is moved to the last second of the end day, so an end date of the 10th covers
            // up to 23:59:59 on the 10th.
            liste = txtAra.Text.Trim().Length > 0
                ? PratikKontrolluIslemler.clsKontrolluIslemler.Ornekle.Siparisler_(SiparisTuru, txtAra.Text.Trim(), ambarID, chkSirala.Checked)
                : PratikKontrolluIslemler.clsKontrolluIslemler.Ornekle.Siparisler_(SiparisTuru, dtBaslangic.Value.Date, dtBitis.Value.Date.AddDays(1).AddSeconds(-1), ambarID, chkSirala.Checked);
            EkranTasarimi();
        }

        void EkranTasarimi()
        {
            DataTable tablo = liste.ToDataTable();
            dataGrid1.DataSource = tablo;
            // The style is cleared and rebuilt each time, so the grid shows only the five listed
            // columns of the new table.
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle stil = new DataGridTableStyle();
            stil.MappingName = tablo.TableName;
            // only the columns the user reads: SEÇ (EVET/HAYIR), order number, document number, date, customer
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Sec", HeaderText = "SEÇ", Width = 42 });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "SiparisNo", HeaderText = "SİP NO", Width = 70 });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "BELGE_NO", HeaderText = "BELGE NO", Width = 60 });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Tarih", HeaderText = "TARİH", Width = 65, Format = "dd/MM/yyyy" });
            stil.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Cari", HeaderText = "CARİ", Width = 150 });
            dataGrid1.TableStyles.Add(stil);
        }

        private void dataGrid1_Click(object sender, EventArgs e)
        {
            int satir = dataGrid1.CurrentRowIndex;
            // CurrentRowIndex is -1 when no row is current, and the upper bound keeps the index
            // inside the list.
            if (satir < 0 || satir >= liste.Count)
                return;

            clsIslemler siparis = liste[satir];
            // Marking an order is refused if another marked order belongs to a different customer.
            // Unmarking is always allowed, so all marked orders share one CariID.
            if (!siparis._Sec && liste.Any(x => x._Sec && x.CariID != siparis.CariID))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "FARKLI CARİLERİN SİPARİŞLERİ BİRLİKTE SEÇİLEMEZ.").ShowDialog();
                return;
            }
            siparis._Sec = !siparis._Sec;
            // Rebinding the grid resets its current row, so the clicked row is restored
            // afterwards.
            EkranTasarimi();
            dataGrid1.CurrentRowIndex = satir;
        }

        /// <summary>Seçilen siparişler; seçim yoksa uyarır ve null verir.</summary>
        List<clsIslemler> Secilenler()
        {
            List<clsIslemler> secilenler = liste.Where(x => x._Sec).ToList();
            if (secilenler.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "İŞLEM YAPILACAK SİPARİŞİ SEÇİNİZ.").ShowDialog();
                return null;
            }
            return secilenler;
        }

        static string Birlestir(List<clsIslemler> secilenler, Func<clsIslemler, string> alan)
        {
            // Joins one field of every selected order with commas; for example, IDs 5 and 8 give
            // "5,8".
            return string.Join(",", secilenler.Select(alan).ToArray());
        }

        private void btnBasla_Click(object sender, EventArgs e)
        {
            List<clsIslemler> s = Secilenler();
            if (s == null)
                return;

            string ids = Birlestir(s, x => x.ID.ToString());
            string sipNo = Birlestir(s, x => x.SiparisNo);
            string belgeNo = Birlestir(s, x => x.BELGE_NO);
            // A single Birebir order among the selection is enough to pass true.
            bool birebir = s.Any(x => x.Birebir);
            if (_secim == 0)
                new KABUL.frmAnaForm(ids, sipNo, s[0].CariID, s[0].Cari, belgeNo, birebir).ShowDialog();
            else
                new SEVKIYAT.frmAnaForm(ids, sipNo, s[0].CariID, s[0].Cari, belgeNo, birebir).ShowDialog();
            Listele();
        }

        private void btnTeslimat_Click(object sender, EventArgs e)
        {
            List<clsIslemler> s = Secilenler();
            if (s == null)
                return;

            // The joined IDs, order numbers and document numbers are packed into one delivery
            // header for the lot-based screen.
            new frmTeslimatIslemleri(new clsTeslimatB
            {
                ID = Birlestir(s, x => x.ID.ToString()),
                CariID = s[0].CariID,
                TeslimatNo = Birlestir(s, x => x.SiparisNo),
                BelgeNo = Birlestir(s, x => x.BELGE_NO),
                Cari = s[0].Cari
            }).ShowDialog();
            Listele();
        }

        private void btnListele_Click(object sender, EventArgs e)
        {
            // Clearing the search text makes Listele fall back to the date range.
            txtAra.Text = string.Empty;
            Listele();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            Listele();
        }

        private void txtAra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Listele();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
