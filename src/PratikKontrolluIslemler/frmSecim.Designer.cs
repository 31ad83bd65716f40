namespace EVSAZO.PratikKontrolluIslemler
{
    partial class frmSecim
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnIrsaliye = new System.Windows.Forms.Button();
            this.btnKapat = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFisNo = new System.Windows.Forms.TextBox();
            this.chkVarsayilan = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // btnIrsaliye
            // 
            this.btnIrsaliye.Location = new System.Drawing.Point(15, 128);
            this.btnIrsaliye.Name = "btnIrsaliye";
            this.btnIrsaliye.Size = new System.Drawing.Size(167, 36);
            this.btnIrsaliye.TabIndex = 2;
            this.btnIrsaliye.Text = "İRSALİYELE";
            this.btnIrsaliye.Click += new System.EventHandler(this.btnIrsaliye_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Location = new System.Drawing.Point(15, 170);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(167, 36);
            this.btnKapat.TabIndex = 3;
            this.btnKapat.Text = "İPTAL ET";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(50, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "FİŞ NO";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtFisNo
            // 
            this.txtFisNo.Location = new System.Drawing.Point(50, 75);
            this.txtFisNo.Name = "txtFisNo";
            this.txtFisNo.Size = new System.Drawing.Size(100, 21);
            this.txtFisNo.TabIndex = 0;
            // 
            // chkVarsayilan
            // 
            this.chkVarsayilan.Location = new System.Drawing.Point(1, 102);
            this.chkVarsayilan.Name = "chkVarsayilan";
            this.chkVarsayilan.Size = new System.Drawing.Size(194, 20);
            this.chkVarsayilan.TabIndex = 4;
            this.chkVarsayilan.Text = "VARSAYILAN FİŞ NO GELSİN";
            this.chkVarsayilan.CheckStateChanged += new System.EventHandler(this.chkVarsayilan_CheckStateChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(50, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "FİŞ TARİHİ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(60, 32);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(90, 22);
            this.dateTimePicker1.TabIndex = 7;
            // 
            // frmSecim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(245, 72, 40);
            this.ClientSize = new System.Drawing.Size(200, 220);
            this.ControlBox = false;
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.chkVarsayilan);
            this.Controls.Add(this.txtFisNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnKapat);
            this.Controls.Add(this.btnIrsaliye);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSecim";
            this.Text = "KAYIT SEÇİMİ";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnIrsaliye;
        private System.Windows.Forms.Button btnKapat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFisNo;
        private System.Windows.Forms.CheckBox chkVarsayilan;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
    }
}
