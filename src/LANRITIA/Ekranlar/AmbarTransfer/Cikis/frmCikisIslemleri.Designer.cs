namespace LANRITIA.Ekranlar.AmbarTransfer.Cikis
{
    partial class frmCikisIslemleri
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnKaydet;
        private System.Windows.Forms.MenuItem mnKapat;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbAmbar;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.LinkLabel lblSatirSil;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblParca;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnKaydet = new System.Windows.Forms.MenuItem();
            this.mnKapat = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbAmbar = new System.Windows.Forms.ComboBox();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.lblSatirSil = new System.Windows.Forms.LinkLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblParca = new System.Windows.Forms.Label();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnKaydet);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            // 
            // mnKaydet
            // 
            this.mnKaydet.Text = "KAYDET";
            this.mnKaydet.Click += new System.EventHandler(this.mnKaydet_Click);
            // 
            // mnKapat
            // 
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new System.EventHandler(this.mnKapat_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtLotNo);
            this.panel1.Controls.Add(this.cmbAmbar);
            this.panel1.Controls.Add(this.lblSatirSil);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.lblBilgi);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblParca);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 268);
            // 
            // cmbAmbar
            // 
            this.cmbAmbar.Location = new System.Drawing.Point(72, 3);
            this.cmbAmbar.Name = "cmbAmbar";
            this.cmbAmbar.Size = new System.Drawing.Size(165, 22);
            this.cmbAmbar.TabIndex = 32;
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(165, 233);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 21);
            this.btnAra.TabIndex = 28;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtLotNo
            // 
            this.txtLotNo.Location = new System.Drawing.Point(4, 233);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(194, 21);
            this.txtLotNo.TabIndex = 1;
            // 
            // lblSatirSil
            // 
            this.lblSatirSil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSatirSil.Location = new System.Drawing.Point(157, 28);
            this.lblSatirSil.Name = "lblSatirSil";
            this.lblSatirSil.Size = new System.Drawing.Size(80, 14);
            this.lblSatirSil.TabIndex = 24;
            this.lblSatirSil.Text = "SEÇİLENİ SİL";
            this.lblSatirSil.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblSatirSil.Click += new System.EventHandler(this.lblSatirSil_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGrid1);
            this.panel2.Location = new System.Drawing.Point(3, 45);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 182);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 0);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(234, 182);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // lblBilgi
            // 
            this.lblBilgi.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblBilgi.ForeColor = System.Drawing.Color.Red;
            this.lblBilgi.Location = new System.Drawing.Point(3, 254);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(234, 14);
            this.lblBilgi.Text = "LOT BARKODUNU OKUTUNUZ";
            this.lblBilgi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 14);
            this.label2.Text = "SEVK DEPO";
            // 
            // lblParca
            // 
            this.lblParca.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblParca.Location = new System.Drawing.Point(6, 28);
            this.lblParca.Name = "lblParca";
            this.lblParca.Size = new System.Drawing.Size(145, 14);
            this.lblParca.Text = "PARÇA: {0}";
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAPAT";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAYDET";
            // 
            // frmCikisIslemleri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.Name = "frmCikisIslemleri";
            this.Text = "DEPO ÇIKIŞ";
            this.Load += new System.EventHandler(this.frmCikisIslemleri_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmCikisIslemleri_Closing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
