namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using EVSAZO.OrtakClasslar;
    using HSM.Embedded.Decoding;
    using Intermec.DataCollection;
    using Symbol;
    using Symbol.Barcode;

    /// <summary>Adres takibi olan ambarda gelen miktarı raflara dağıtır: raf barkodu okutulur, o rafa konan miktar girilir.
    /// TAMAM dağıtılan adresleri, KAPAT boş listeyi bırakır.</summary>
    public class frmAdreseMiktar : Form
    {
        private MainMenu mainMenu1;
        private MenuItem mnTamam;
        private MenuItem mnKapat;
        private Label label1;
        private TextBox txtRaf;
        private Label lblAdres;
        private Label label2;
        private TextBox txtMiktar;
        private Button btnEkle;
        private DataGrid dataGrid1;
        private BarcodeReader bcr;
        private DecodeComponent Barkod;
        private API myScanSampleAPI = new API();
        private EventHandler myReadNotifyHandler;
        private bool isReaderInitiated;
        private clsAdresDagitim okunanAdres;
        private List<clsAdresDagitim> dagitim = new List<clsAdresDagitim>();

        public List<clsAdresDagitim> Adresler { get; private set; }

        public frmAdreseMiktar()
        {
            this.InitializeComponent();
            this.Adresler = new List<clsAdresDagitim>();
            this.EkranTasarimi();
            this.BarkodReferanslari();
        }

        private void RafGetir(string barkod)
        {
            this.txtRaf.Text = barkod;
            this.okunanAdres = null;
            foreach (DataRow dr in MyConnect.Instance.ExecuteReader(clsTools.YouConnect, "SELECT BOLUM_ID, KODU, [AÇIKLAMASI] FROM ADRESLER WHERE BARKOD = @BARKOD AND AMBAR_ID = @AMBAR_ID",
                new KomutArgumanlari_ { ParametreAdi = "@BARKOD", Parametre = barkod.Trim() },
                new KomutArgumanlari_ { ParametreAdi = "@AMBAR_ID", Parametre = clsTools.User.ambarBilgileri.DEPO_ID }).Rows)
                this.okunanAdres = new clsAdresDagitim { AdresID = dr[0]._ToIntegerR(), KisaAdres = dr[1]._ToString(), UzunAdres = dr[2]._ToString() };
            if (this.okunanAdres == null)
            {
                this.lblAdres.Text = string.Empty;
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Raf barkodu bulunamadı").ShowDialog();
                return;
            }
            this.lblAdres.Text = this.okunanAdres.KisaAdres;
            this.txtMiktar.Focus();
        }

        private void btnEkle_Click(object sender, EventArgs e)
        {
            double miktar = this.txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            if (this.okunanAdres == null)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Önce Raf Barkodunu Okutunuz.").ShowDialog();
                return;
            }
            if (miktar <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "Miktar Bilgisi Hatalıdır.").ShowDialog();
                return;
            }
            this.dagitim.RemoveAll(x => x.AdresID == this.okunanAdres.AdresID);
            this.okunanAdres.Miktar = miktar;
            this.dagitim.Add(this.okunanAdres);
            this.okunanAdres = null;
            this.txtRaf.Text = this.lblAdres.Text = this.txtMiktar.Text = string.Empty;
            this.EkranTasarimi();
        }

        private void EkranTasarimi()
        {
            DataTable dt = this.dagitim.ToDataTable();
            this.dataGrid1.DataSource = dt;
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle { MappingName = dt.TableName };
            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextBoxColumn col = new DataGridTextBoxColumn { MappingName = dc.ColumnName, Width = -1 };
                if (dc.ColumnName == "KisaAdres")
                {
                    col.HeaderText = "ADRES";
                    col.Width = 160;
                }
                else if (dc.ColumnName == "Miktar")
                {
                    col.HeaderText = "MİKTAR";
                    col.Width = 60;
                }
                ts.GridColumnStyles.Add(col);
            }
            this.dataGrid1.TableStyles.Add(ts);
        }

        private void mnTamam_Click(object sender, EventArgs e)
        {
            this.Adresler = this.dagitim;
            this.Close();
        }

        private void mnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void txtRaf_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.RafGetir(this.txtRaf.Text);
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.btnEkle_Click(null, null);
        }

        private void decodeComponent1_DecodeEvent(object sender, HSM.Embedded.Decoding.DecodeAssembly.DecodeEventArgs e)
        {
            if (e.ResultCode == HSM.Embedded.Decoding.DecodeAssembly.ResultCodes.Success)
                this.RafGetir(e.Message);
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            this.RafGetir(bre.strDataBuffer.Replace('\r', ' ').Trim());
        }

        private void myReader_ReadNotify(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(this.myReadNotifyHandler, new object[] { sender, e });
                return;
            }
            ReaderData okunan = this.myScanSampleAPI.Reader.GetNextReaderData();
            if (okunan.Result == Results.SUCCESS)
                this.RafGetir(okunan.Text);
            this.myScanSampleAPI.StartRead(false);
        }

        private void BarkodReferanslari()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                this.Barkod = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(this.Barkod);
                this.Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out this.bcr);
                this.bcr.BarcodeRead += new BarcodeReadEventHandler(this.bcr_BarcodeRead);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (!this.isReaderInitiated)
                    this.isReaderInitiated = this.myScanSampleAPI.InitReader();
                this.myScanSampleAPI.StartRead(false);
                this.myReadNotifyHandler = new EventHandler(this.myReader_ReadNotify);
                this.myScanSampleAPI.AttachReadNotify(this.myReadNotifyHandler);
            }
        }

        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                this.Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(this.decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(this.Barkod);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                this.bcr.BarcodeRead -= new BarcodeReadEventHandler(this.bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(this.bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200 && this.isReaderInitiated)
            {
                this.isReaderInitiated = false;
                this.myScanSampleAPI.DetachReadNotify();
                this.myScanSampleAPI.TermReader();
            }
        }

        private void frmAdreseMiktar_Closing(object sender, CancelEventArgs e)
        {
            this.BarkodKapatici();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mnTamam = new MenuItem();
            this.mnKapat = new MenuItem();
            this.label1 = new Label();
            this.txtRaf = new TextBox();
            this.lblAdres = new Label();
            this.label2 = new Label();
            this.txtMiktar = new TextBox();
            this.btnEkle = new Button();
            this.dataGrid1 = new DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnTamam);
            this.mainMenu1.MenuItems.Add(this.mnKapat);
            this.mnTamam.Text = "TAMAM";
            this.mnTamam.Click += new EventHandler(this.mnTamam_Click);
            this.mnKapat.Text = "KAPAT";
            this.mnKapat.Click += new EventHandler(this.mnKapat_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "RAF";
            // 
            // txtRaf
            // 
            this.txtRaf.Location = new Point(66, 3);
            this.txtRaf.Name = "txtRaf";
            this.txtRaf.Size = new Size(171, 21);
            this.txtRaf.TabIndex = 0;
            this.txtRaf.KeyDown += new KeyEventHandler(this.txtRaf_KeyDown);
            // 
            // lblAdres
            // 
            this.lblAdres.BackColor = Color.LemonChiffon;
            this.lblAdres.Location = new Point(3, 28);
            this.lblAdres.Name = "lblAdres";
            this.lblAdres.Size = new Size(234, 30);
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.label2.Location = new Point(3, 66);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 20);
            this.label2.Text = "MİKTAR";
            // 
            // txtMiktar
            // 
            this.txtMiktar.Location = new Point(66, 63);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new Size(100, 21);
            this.txtMiktar.TabIndex = 1;
            this.txtMiktar.KeyDown += new KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnEkle
            // 
            this.btnEkle.Location = new Point(172, 61);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new Size(65, 25);
            this.btnEkle.TabIndex = 2;
            this.btnEkle.Text = "EKLE";
            this.btnEkle.Click += new EventHandler(this.btnEkle_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.Cyan;
            this.dataGrid1.Location = new Point(0, 92);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(240, 176);
            this.dataGrid1.TabIndex = 3;
            // 
            // frmAdreseMiktar
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtRaf);
            this.Controls.Add(this.lblAdres);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.btnEkle);
            this.Controls.Add(this.dataGrid1);
            this.Menu = this.mainMenu1;
            this.Name = "frmAdreseMiktar";
            this.Text = "ADRESE DAĞITIM";
            this.Closing += new CancelEventHandler(this.frmAdreseMiktar_Closing);
            this.ResumeLayout(false);
        }
    }
}
