/*
 * Shows the local PARAM settings (server connection text, barcode reader, printer COM port and the
 * fast-form flag) and saves them back. On load, every row that PARAM returns is copied into the
 * controls in turn, so the last row read is the one shown. Saving first makes sure the local .sdf
 * file exists. It then replaces the whole table with a single row built from the controls, in one
 * transaction call. The barcode reader is stored as a combo index, not as text, so the item order
 * set in the constructor is what gives a stored number its meaning.
 */
namespace EVSAZO.Parametreler
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>Yerel PARAM tablosundaki bağlantı ve cihaz parametrelerini gösterir ve kaydeder.</summary>
    public class frmParametre : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnKaydet;
        private MenuItem mnKapat;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtBaglanti;
        private ComboBox cmbBarkodOkuyucu;
        private TextBox txtCom;
        private CheckBox chkHizliFrm;

        public frmParametre()
        {
            this.InitializeComponent();
            // The stored BARKOD value is the position in this list (0, 1 or 2). Reordering or
            // inserting items changes which reader an existing saved row selects.
            this.cmbBarkodOkuyucu.Items.AddRange(new object[] { "MOTOROLA (SYMBOL)", "INTERMEC", "HONEYWELL" });
            // This default is kept when PARAM has no rows, because the load loop then never runs.
            this.cmbBarkodOkuyucu.SelectedIndex = 0;
        }

        private void frmParametre_Load(object sender, EventArgs e)
        {
            string hata;
            foreach (DataRow dr in MyConnect.Instance.CeExecuteReaderHatali(clsTools.MyConnect, "SELECT CNN, BARKOD, COM, HIZLI_FRM FROM PARAM", CommandType.Text, out hata, new KomutArgumanlari_[] { }).Rows)
            {
                this.txtBaglanti.Text = dr[0]._ToString();
                // The saved index is mapped back onto the item order fixed in the constructor.
                this.cmbBarkodOkuyucu.SelectedIndex = dr[1]._ToIntegerR();
                this.txtCom.Text = dr[2]._ToString();
                this.chkHizliFrm.Checked = dr[3]._ToBooleanR();
            }
        }

        private void mnKaydet_Click(object sender, EventArgs e)
        {
            // DataBaseOlustur is called only when the data\LANRERO.sdf file under clsTools.Path is
            // absent, and it runs before anything is written.
            if (!File.Exists(clsTools.Path + @"\data\LANRERO.sdf"))
                clsVeriTabani.Ornekle.DataBaseOlustur();

            // DELETE then INSERT is sent as one transaction call, so PARAM is left holding just
            // the row built from the controls. Text fields are trimmed. The bool that comes back
            // picks the message below.
            bool kaydedildi = MyConnect.Instance.CeExecuteNonQuery_WithTransaction(clsTools.MyConnect, new TransacsionArgumanlari_[] {
                new TransacsionArgumanlari_ { KomtTipi = CommandType.Text, Komut = "DELETE FROM PARAM", KomutArgumanDizisi = new KomutArgumanlari_[] { } },
                new TransacsionArgumanlari_ { KomtTipi = CommandType.Text, Komut = "INSERT INTO PARAM (CNN, BARKOD, COM, HIZLI_FRM) VALUES (@CNN, @BARKOD, @COM, @HIZLI_FRM)",
                    KomutArgumanDizisi = new KomutArgumanlari_[] {
                        new KomutArgumanlari_ { ParametreAdi = "@CNN", Parametre = this.txtBaglanti.Text.Trim() },
                        new KomutArgumanlari_ { ParametreAdi = "@BARKOD", Parametre = this.cmbBarkodOkuyucu.SelectedIndex },
                        new KomutArgumanlari_ { ParametreAdi = "@COM", Parametre = this.txtCom.Text.Trim() },
                        new KomutArgumanlari_ { ParametreAdi = "@HIZLI_FRM", Parametre = this.chkHizliFrm.Checked } } } });

            // The form closes only after a successful save. On failure it stays open with the
            // entered values so the user can try again.
            if (kaydedildi)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "Parametreler Kaydedildi.\nProgramı yeniden başlatınız.").ShowDialog();
                this.Close();
            }
            else
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Parametreler Kaydedilemedi.").ShowDialog();
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnKaydet = new MenuItem();
            this.mnKapat = new MenuItem();
            this.label1 = new Label();
            this.txtBaglanti = new TextBox();
            this.label2 = new Label();
            this.cmbBarkodOkuyucu = new ComboBox();
            this.label3 = new Label();
            this.txtCom = new TextBox();
            this.chkHizliFrm = new CheckBox();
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
            this.mnKaydet.Click += new EventHandler(this.mnKaydet_Click);
            // 
            // mnKapat
            // 
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label1.Location = new Point(3, 4);
            this.label1.Size = new Size(234, 18);
            this.label1.Text = "SUNUCU BAĞLANTISI";
            // 
            // txtBaglanti
            // 
            this.txtBaglanti.Location = new Point(3, 24);
            this.txtBaglanti.Multiline = true;
            this.txtBaglanti.Name = "txtBaglanti";
            this.txtBaglanti.Size = new Size(234, 80);
            this.txtBaglanti.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label2.Location = new Point(3, 110);
            this.label2.Size = new Size(234, 18);
            this.label2.Text = "BARKOD OKUYUCU";
            // 
            // cmbBarkodOkuyucu
            // 
            this.cmbBarkodOkuyucu.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBarkodOkuyucu.Location = new Point(3, 130);
            this.cmbBarkodOkuyucu.Name = "cmbBarkodOkuyucu";
            this.cmbBarkodOkuyucu.Size = new Size(234, 22);
            this.cmbBarkodOkuyucu.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label3.Location = new Point(3, 160);
            this.label3.Size = new Size(80, 18);
            this.label3.Text = "YAZICI COM";
            // 
            // txtCom
            // 
            this.txtCom.Location = new Point(89, 158);
            this.txtCom.Name = "txtCom";
            this.txtCom.Size = new Size(148, 21);
            this.txtCom.TabIndex = 2;
            // 
            // chkHizliFrm
            // 
            this.chkHizliFrm.Location = new Point(3, 188);
            this.chkHizliFrm.Name = "chkHizliFrm";
            this.chkHizliFrm.Size = new Size(234, 20);
            this.chkHizliFrm.TabIndex = 3;
            this.chkHizliFrm.Text = "HIZLI FORM";
            // 
            // frmParametre
            // 
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBaglanti);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbBarkodOkuyucu);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCom);
            this.Controls.Add(this.chkHizliFrm);
            this.Menu = this.mainMenu1;
            this.Name = "frmParametre";
            this.Text = "PARAMETRELER";
            this.Load += new EventHandler(this.frmParametre_Load);
            this.ResumeLayout(false);
        }
    }
}
