/*
 * Shows one scanned shipment lot and lets the operator confirm how much of it to take. The caller
 * sets _sevkiyatLotu before showing the form, and Load fills the labels from it. When KAYDET
 * accepts a quantity, that quantity is written into the lot's Miktar and _islemYapildi becomes
 * true. The caller reads both after the form closes. KAPAT and rejected entries leave Miktar as it
 * was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EVSAZO;
using LANRITIA.Ekranlar.AmbarTransfer.Cikis.Model;

namespace LANRITIA.Ekranlar.AmbarTransfer.Cikis
{
    /// <summary>Okutulan lotun bilgisi ve miktarı: KAYDET lotu (girilen miktarla) alır, KAPAT almadan kapanır.</summary>
    public class frmOkutulanLotBilgisi : Form
    {
        /// <summary>
        /// Must be set before the form loads, because Load reads it without a check. KAYDET writes
        /// the accepted quantity back into this same object.
        /// </summary>
        public clsSevkiyatLotlari_ _sevkiyatLotu { get; set; }
        /// <summary>
        /// True only after KAYDET has accepted a quantity. KAPAT sets it to false, and the caller
        /// checks it once the form is closed.
        /// </summary>
        public bool _islemYapildi { get; set; }

        public frmOkutulanLotBilgisi()
        {
            InitializeComponent();
            clsTerminal.FormuOrtala(this);
        }

        private void frmOkutulanLotBilgisi_Load(object sender, EventArgs e)
        {
            lblBilgiler.Text = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}", _sevkiyatLotu.Kodu, _sevkiyatLotu.Aciklamasi, _sevkiyatLotu.LotNo, _sevkiyatLotu.Birim, _sevkiyatLotu.CariBilgisi);
            txtMiktar.Text = _sevkiyatLotu.Miktar._ToDoubleR().ToString();
            txtMiktar.SelectAll();
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // The accepted range is 0 < miktar <= the lot's Miktar. For example, with a lot of 12,
            // entering 5 saves 5, while entering 0 or 15 shows a warning and keeps the form open.
            decimal miktar = txtMiktar.Text._StringToDecimal();
            if (miktar <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Miktar Bilgisi Hatalıdır.").ShowDialog();
                return;
            }
            if (miktar > _sevkiyatLotu.Miktar)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Lot Miktarından Fazla Giremezsiniz.").ShowDialog();
                return;
            }
            _sevkiyatLotu.Miktar = miktar;
            _islemYapildi = true;
            Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            _islemYapildi = false;
            Close();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the quantity box runs the same checks as KAYDET, so the quantity can be
            // confirmed without touching the button.
            if (e.KeyCode == Keys.Enter)
                btnKaydet_Click(null, null);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblBilgiler;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.Button btnKaydet;
        private System.Windows.Forms.Button btnKapat;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblBilgiler = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.btnKaydet = new System.Windows.Forms.Button();
            this.btnKapat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 92);
            this.label1.Text = "KODU\r\nAÇIKLAMASI\r\nLOT NO\r\nBİRİM\r\nMÜŞTERİ";
            // 
            // lblBilgiler
            // 
            this.lblBilgiler.Location = new System.Drawing.Point(90, 6);
            this.lblBilgiler.Name = "lblBilgiler";
            this.lblBilgiler.Size = new System.Drawing.Size(127, 92);
            this.lblBilgiler.Text = ":\r\n:\r\n:\r\n:\r\n:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(60, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 18);
            this.label2.Text = "MİKTAR";
            // 
            // txtMiktar
            // 
            this.txtMiktar.BackColor = System.Drawing.Color.FromArgb(128, 255, 255);
            this.txtMiktar.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtMiktar.Location = new System.Drawing.Point(60, 126);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(100, 39);
            this.txtMiktar.TabIndex = 0;
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnKaydet
            // 
            this.btnKaydet.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnKaydet.Location = new System.Drawing.Point(113, 171);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(81, 38);
            this.btnKaydet.TabIndex = 2;
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnKapat.Location = new System.Drawing.Point(26, 171);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(81, 38);
            this.btnKapat.TabIndex = 1;
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // frmOkutulanLotBilgisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(200, 255, 0);
            this.ClientSize = new System.Drawing.Size(220, 220);
            this.ControlBox = false;
            this.Controls.Add(this.btnKapat);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblBilgiler);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmOkutulanLotBilgisi";
            this.Text = "OKUTULAN LOT";
            this.Load += new System.EventHandler(this.frmOkutulanLotBilgisi_Load);
            this.ResumeLayout(false);
        }
    }
}
