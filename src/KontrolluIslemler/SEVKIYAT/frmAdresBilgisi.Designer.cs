namespace EVSAZO.KontrolluIslemler.SEVKIYAT
{
    partial class frmAdresBilgisi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdresBilgisi));
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblKat = new System.Windows.Forms.Label();
            this.lblKapi = new System.Windows.Forms.Label();
            this.lblCadde = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblAlan = new System.Windows.Forms.Label();
            this.lblBolum = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRafOnayla = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRaf = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtBarkod = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mainMenu2 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(57, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(12, 20);
            this.label13.Text = ":";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(57, 142);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(12, 20);
            this.label14.Text = ":";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(57, 122);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(12, 20);
            this.label15.Text = ":";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(57, 102);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(12, 20);
            this.label16.Text = ":";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(57, 82);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(12, 20);
            this.label17.Text = ":";
            // 
            // lblKat
            // 
            this.lblKat.Location = new System.Drawing.Point(75, 142);
            this.lblKat.Name = "lblKat";
            this.lblKat.Size = new System.Drawing.Size(148, 20);
            this.lblKat.Text = "-------------";
            // 
            // lblKapi
            // 
            this.lblKapi.Location = new System.Drawing.Point(75, 122);
            this.lblKapi.Name = "lblKapi";
            this.lblKapi.Size = new System.Drawing.Size(148, 20);
            this.lblKapi.Text = "-------------";
            // 
            // lblCadde
            // 
            this.lblCadde.Location = new System.Drawing.Point(75, 102);
            this.lblCadde.Name = "lblCadde";
            this.lblCadde.Size = new System.Drawing.Size(148, 20);
            this.lblCadde.Text = "-------------";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 268);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "ADRES BİLGİSİ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.NavajoWhite;
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.lblKat);
            this.panel1.Controls.Add(this.lblKapi);
            this.panel1.Controls.Add(this.lblCadde);
            this.panel1.Controls.Add(this.lblAlan);
            this.panel1.Controls.Add(this.lblBolum);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnRafOnayla);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtRaf);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 245);
            // 
            // lblAlan
            // 
            this.lblAlan.Location = new System.Drawing.Point(75, 82);
            this.lblAlan.Name = "lblAlan";
            this.lblAlan.Size = new System.Drawing.Size(148, 20);
            this.lblAlan.Text = "-------------";
            // 
            // lblBolum
            // 
            this.lblBolum.Location = new System.Drawing.Point(75, 162);
            this.lblBolum.Name = "lblBolum";
            this.lblBolum.Size = new System.Drawing.Size(148, 20);
            this.lblBolum.Text = "-------------";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 162);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 20);
            this.label11.Text = "BÖLÜM";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 142);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 20);
            this.label6.Text = "KAT";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 20);
            this.label4.Text = "KAPI";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 20);
            this.label3.Text = "CADDE";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 20);
            this.label2.Text = "ALAN";
            // 
            // btnRafOnayla
            // 
            this.btnRafOnayla.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnRafOnayla.Location = new System.Drawing.Point(0, 216);
            this.btnRafOnayla.Name = "btnRafOnayla";
            this.btnRafOnayla.Size = new System.Drawing.Size(240, 29);
            this.btnRafOnayla.TabIndex = 1;
            this.btnRafOnayla.Text = "RAFI ONAYLA";
            this.btnRafOnayla.Click += new System.EventHandler(this.btnRafOnayla_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(16, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(199, 27);
            this.label5.Text = "RAF BARKODU";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtRaf
            // 
            this.txtRaf.BackColor = System.Drawing.Color.Gold;
            this.txtRaf.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtRaf.Location = new System.Drawing.Point(18, 34);
            this.txtRaf.Name = "txtRaf";
            this.txtRaf.Size = new System.Drawing.Size(205, 32);
            this.txtRaf.TabIndex = 0;
            this.txtRaf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRaf_KeyDown);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(240, 245);
            this.tabPage2.Text = "SATIRLAR";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Teal;
            this.panel2.Controls.Add(this.dataGrid1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.lblBilgi);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 245);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Yellow;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 39);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 163);
            this.dataGrid1.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnAra);
            this.panel3.Controls.Add(this.txtBarkod);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 202);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 43);
            // 
            // btnAra
            // 
            this.btnAra.Location = new System.Drawing.Point(165, 17);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(72, 21);
            this.btnAra.TabIndex = 8;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtBarkod
            // 
            this.txtBarkod.Location = new System.Drawing.Point(7, 17);
            this.txtBarkod.Name = "txtBarkod";
            this.txtBarkod.Size = new System.Drawing.Size(176, 21);
            this.txtBarkod.TabIndex = 10;
            this.txtBarkod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarkod_KeyDown);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(7, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(134, 20);
            this.label7.Text = "Ürün Barkodu";
            // 
            // lblBilgi
            // 
            this.lblBilgi.BackColor = System.Drawing.Color.Lime;
            this.lblBilgi.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBilgi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBilgi.ForeColor = System.Drawing.Color.Maroon;
            this.lblBilgi.Location = new System.Drawing.Point(0, 22);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(240, 17);
            this.lblBilgi.Text = "ÜRÜN BARKODU OKUTUNUZ";
            this.lblBilgi.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Lime;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 22);
            this.label1.Text = "SATIRLAR";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "KAYDET";
            // 
            // mainMenu2
            // 
            this.mainMenu2.MenuItems.Add(this.menuItem1);
            this.mainMenu2.MenuItems.Add(this.menuItem2);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "KAPAT";
            // 
            // btnKaydet
            // 
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            // 
            // frmAdresBilgisi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmAdresBilgisi";
            this.Text = "ADRES BİLGİSİ";
            this.Load += new System.EventHandler(this.frmAdresBilgisi_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAdresBilgisi_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblKat;
        private System.Windows.Forms.Label lblKapi;
        private System.Windows.Forms.Label lblCadde;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblAlan;
        private System.Windows.Forms.Label lblBolum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRafOnayla;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtRaf;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MainMenu mainMenu2;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.MenuItem btnKaydet;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.TextBox txtBarkod;
        private System.Windows.Forms.Label label7;
    }
}
