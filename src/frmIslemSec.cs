/*
 * A modal chooser in which each button stores its direction in Secim and closes the form, so the
 * caller reads Secim after ShowDialog returns.
 */
using System;
using System.Windows.Forms;

namespace EVSAZO
{
    /// <summary>İki yönlü menü işlerinin yön seçimi (depo giriş/çıkış fişi, lotlu ambar transferi, mal kabul ve sevkiyat):
    /// Secim 0 = giriş, 1 = çıkış.</summary>
    public class frmIslemSec : Form
    {
        /// <summary>
        /// Secim starts at 0, the same value as the giriş button.
        /// </summary>
        public int Secim { get; private set; }

        public frmIslemSec()
        {
            InitializeComponent();
        }

        private void btnGiris_Click(object sender, EventArgs e)
        {
            Secim = 0;
            Close();
        }

        private void btnCikis_Click(object sender, EventArgs e)
        {
            Secim = 1;
            Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnGiris;
        private System.Windows.Forms.Button btnCikis;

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
            this.label1 = new System.Windows.Forms.Label();
            this.btnGiris = new System.Windows.Forms.Button();
            this.btnCikis = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 20);
            this.label1.Text = "İŞLEM YÖNÜNÜ SEÇİNİZ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnGiris
            // 
            this.btnGiris.BackColor = System.Drawing.Color.FromArgb(221, 255, 30);
            this.btnGiris.Location = new System.Drawing.Point(20, 60);
            this.btnGiris.Name = "btnGiris";
            this.btnGiris.Size = new System.Drawing.Size(200, 70);
            this.btnGiris.TabIndex = 0;
            this.btnGiris.Text = "GİRİŞ";
            this.btnGiris.Click += new System.EventHandler(this.btnGiris_Click);
            // 
            // btnCikis
            // 
            this.btnCikis.BackColor = System.Drawing.Color.FromArgb(251, 255, 36);
            this.btnCikis.Location = new System.Drawing.Point(20, 150);
            this.btnCikis.Name = "btnCikis";
            this.btnCikis.Size = new System.Drawing.Size(200, 70);
            this.btnCikis.TabIndex = 1;
            this.btnCikis.Text = "ÇIKIŞ";
            this.btnCikis.Click += new System.EventHandler(this.btnCikis_Click);
            // 
            // frmIslemSec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnGiris);
            this.Controls.Add(this.btnCikis);
            this.Name = "frmIslemSec";
            this.Text = "İŞLEM SEÇ";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
