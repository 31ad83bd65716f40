/*
 * A fixed-size message dialog whose type picks the title and label color and whether one button or
 * two are shown. The two question types return Yes or No, and the others return OK.
 */
namespace EVSAZO
{
    using System.Drawing;
    using System.Windows.Forms;

    public class frmMessagaBox : Form
    {
        public enum gelisTipi { Hata, Uyari, Bilgilendirme, Soru_YES_NO, Uyari_YES_NO }

        private Label lblMesaj;
        private Button btnEvet;
        private Button btnHayir;

        public frmMessagaBox(gelisTipi tip, string mesaj)
        {
            this.InitializeComponent();
            this.lblMesaj.Text = mesaj;
            bool soru = tip == gelisTipi.Soru_YES_NO || tip == gelisTipi.Uyari_YES_NO;
            this.btnHayir.Visible = soru;
            this.btnEvet.Text = soru ? "EVET" : "TAMAM";
            this.btnEvet.DialogResult = soru ? DialogResult.Yes : DialogResult.OK;
            // Without HAYIR the single button widens to 234, covering both button slots from x 3
            // to 237.
            if (!soru)
                this.btnEvet.Width = 234;
            switch (tip)
            {
                case gelisTipi.Hata:
                    this.Text = "HATA";
                    this.lblMesaj.BackColor = Color.MistyRose;
                    break;
                case gelisTipi.Uyari:
                case gelisTipi.Uyari_YES_NO:
                    this.Text = "UYARI";
                    this.lblMesaj.BackColor = Color.LemonChiffon;
                    break;
                case gelisTipi.Bilgilendirme:
                    this.Text = "BİLGİLENDİRME";
                    this.lblMesaj.BackColor = Color.Honeydew;
                    break;
                // Reached by Soru_YES_NO, because Uyari_YES_NO is handled with the warnings above.
                default:
                    this.Text = "SORU";
                    this.lblMesaj.BackColor = Color.AliceBlue;
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.lblMesaj = new Label();
            this.btnEvet = new Button();
            this.btnHayir = new Button();
            this.SuspendLayout();
            // 
            // lblMesaj
            // 
            this.lblMesaj.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblMesaj.Location = new Point(3, 3);
            this.lblMesaj.Name = "lblMesaj";
            this.lblMesaj.Size = new Size(234, 150);
            this.lblMesaj.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnEvet
            // 
            this.btnEvet.Location = new Point(3, 159);
            this.btnEvet.Name = "btnEvet";
            this.btnEvet.Size = new Size(114, 36);
            this.btnEvet.TabIndex = 0;
            // 
            // btnHayir
            // 
            this.btnHayir.DialogResult = DialogResult.No;
            this.btnHayir.Location = new Point(123, 159);
            this.btnHayir.Name = "btnHayir";
            this.btnHayir.Size = new Size(114, 36);
            this.btnHayir.TabIndex = 1;
            this.btnHayir.Text = "HAYIR";
            // 
            // frmMessagaBox
            // 
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(240, 200);
            this.Controls.Add(this.lblMesaj);
            this.Controls.Add(this.btnEvet);
            this.Controls.Add(this.btnHayir);
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "frmMessagaBox";
            this.ResumeLayout(false);
        }
    }
}
