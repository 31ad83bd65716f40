/*
 * Read-only dialog that shows the project description passed to its constructor. With the control
 * box hidden, KAPAT is its only way out.
 */
using System;
using System.Windows.Forms;

namespace EVSAZO.DepoFisleri
{
    /// <summary>Depo fişinde seçilen projenin açıklaması (yalnız okunur).</summary>
    public class frmProjeAciklamasi : Form
    {
        public frmProjeAciklamasi(string aciklama)
        {
            InitializeComponent();
            // Set after InitializeComponent, because the text box does not exist before that call.
            txtAciklama.Text = aciklama;
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAciklama;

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
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAciklama = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 20);
            this.label1.Text = "PROJE AÇIKLAMASI";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtAciklama
            // 
            this.txtAciklama.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAciklama.Location = new System.Drawing.Point(0, 20);
            this.txtAciklama.Multiline = true;
            this.txtAciklama.Name = "txtAciklama";
            this.txtAciklama.ReadOnly = true;
            this.txtAciklama.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAciklama.Size = new System.Drawing.Size(240, 248);
            this.txtAciklama.TabIndex = 0;
            // 
            // frmProjeAciklamasi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.txtAciklama);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmProjeAciklamasi";
            this.Text = "PROJE";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
