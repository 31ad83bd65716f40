/*
 * Collects lot entries for one product unit. The operator scans or types a lot number, enters its
 * quantity and, when the user setting calls for it, an expiry date. Each entry is merged into
 * liste and the grid is redrawn. The caller passes Birim, BirimID, Miktar and optionally an
 * existing liste, then reads liste after the form closes. The scanner for the terminal type in
 * clsTools.BarkodOkuyucu is set up in the constructor, released and set up again after every
 * successful read, and released for good when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;
using Intermec.DataCollection;
using Symbol.Barcode;
using EVSAZO.OrtakClasslar;

namespace EVSAZO.OrtakSayfalar
{
    /// <summary>Lot takipli bir ürün biriminin lotları: lot numarası okutulur ya da yazılır, miktarı (ve SKT'si) girilir.
    /// Gelen liste (daha önce girilen lotlar) düzenlenir; KAYDET ile liste, KAPAT ile null döner (değişiklik yok).</summary>
    public class frmSeriLotSecimi : Form
    {
        public string Birim { get; set; }
        public int BirimID { get; set; }
        /// <summary>İstenen miktar (sipariş satırı); yalnız bilgi olarak gösterilir.</summary>
        public double Miktar { get; set; }
        /// <summary>
        /// Load replaces a null list with an empty one. KAPAT sets it to null so the caller can
        /// tell a cancel from a save.
        /// </summary>
        public List<clsSeriLot> liste { get; set; }

        public frmSeriLotSecimi()
        {
            InitializeComponent();
            BarkodReferanslari();
            // The SKT inputs appear only when the user's setting requires date checks. When they
            // are hidden, new lots still take the picker's current value.
            lblSkt.Visible = dtSkt.Visible = clsTools.User.LotTakibindeTarihKontroluOlacak;
        }

        private void frmSeriLotSecimi_Load(object sender, EventArgs e)
        {
            if (liste == null)
                liste = new List<clsSeriLot>();
            // lblBilgi.Text starts as the designer's {0}/{1} template, and this line fills in the
            // unit and the requested quantity. Virgul hane sets the number of decimals; with 2, a
            // quantity of 5 is shown with two decimals.
            lblBilgi.Text = string.Format(lblBilgi.Text, Birim, Miktar.ToString("N" + clsTools.User.virgulHane));
            EkranTasarimi();
            txtLotNo.Focus();
        }

        private void btnLotEkle_Click(object sender, EventArgs e)
        {
            // Replacing YanChar with AnaChar before parsing lets the text be read with either
            // character.
            double miktar = txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
            if (string.IsNullOrEmpty(txtLotNo.Text.Trim()))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "LOT NUMARASI GİRİLMEMİŞTİR!!!").ShowDialog();
                return;
            }
            if (miktar <= 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "LOT MİKTARI GİRİLMEMİŞTİR!!!").ShowDialog();
                return;
            }

            // Lots are matched by exact trimmed number. A repeated lot adds to the existing
            // quantity and sets YuklenecekMiktar to the new total, while its first SKT is kept.
            // For example, lot A with 3 and then lot A with 2 gives one row of 5.
            clsSeriLot lot = liste.FirstOrDefault(x => x.LotNo == txtLotNo.Text.Trim());
            if (lot != null)
                lot.YuklenecekMiktar = lot.Miktar += miktar;
            else
                liste.Add(new clsSeriLot
                {
                    LotNo = txtLotNo.Text.Trim(),
                    Miktar = miktar,
                    YuklenecekMiktar = miktar,
                    SKT = dtSkt.Value.Date,
                    Birim = Birim,
                    BirimID = BirimID,
                    Aciklama = "",
                    FisNo = "",
                    Tarih = DateTime.Now,
                    Gui = Guid.NewGuid().ToString()
                });

            txtLotNo.Text = txtMiktar.Text = string.Empty;
            EkranTasarimi();
            txtLotNo.Focus();
        }

        void EkranTasarimi()
        {
            // The grid is bound to a new table built from liste on every call. Only LotNo, Miktar
            // and, when the setting asks for it, SKT get columns.
            DataTable dt = clsTools.ToDataTable(liste);
            dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle();
            ts.MappingName = dt.TableName;
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "LotNo", HeaderText = "LOT NO", Width = 100 });
            ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "Miktar", HeaderText = "MİKTAR", Width = 60 });
            if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                ts.GridColumnStyles.Add(new DataGridTextBoxColumn { MappingName = "SKT", HeaderText = "SKT", Width = 61, Format = "dd/MM/yyyy" });
            dataGrid1.TableStyles.Add(ts);
        }

        private void lblSecilenSatiriSil_Click(object sender, EventArgs e)
        {
            // The grid's current row index is used directly as the liste index, which relies on
            // the table rows following liste's order.
            if (clsTools.GridKontrol(dataGrid1))
            {
                liste.RemoveAt(dataGrid1.CurrentRowIndex);
                EkranTasarimi();
            }
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            liste = null;
            Close();
        }

        private void txtLotNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the lot box moves to the quantity box, and Enter there adds the lot. Scan,
            // type a quantity and press Enter is the whole loop.
            if (e.KeyCode == Keys.Enter)
                txtMiktar.Focus();
        }

        private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnLotEkle_Click(null, null);
        }

        private void frmSeriLotSecimi_Closed(object sender, EventArgs e)
        {
            // Releasing the scanner here frees the shared reader for the next screen.
            BarkodKapatici();
        }

        #region BARKOD

        /// <summary>
        /// Only the fields for the active terminal type are used: bcr for Intermec, Barkod for
        /// Honeywell, and the API, handler and flag for Motorola_9200.
        /// </summary>
        private BarcodeReader bcr;
        private DecodeComponent Barkod;
        API myScanSampleAPI = new API();
        private EventHandler myReadNotifyHandler;
        private bool isReaderInitiated;

        void LotOkundu(string lotNo)
        {
            // The scanner is released before the form is updated and set up again afterwards, so
            // each successful read ends with new handlers registered.
            BarkodKapatici();
            txtLotNo.Text = lotNo;
            txtMiktar.Focus();
            BarkodReferanslari();
        }

        private void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
        {
            try
            {
                // Only a successful decode fills the lot box. A decode error also plays the error
                // sound, and any other failure shows its exception message. Exceptions raised
                // while handling the result are shown in a plain message box.
                if (e.ResultCode == ResultCodes.Success)
                    LotOkundu(e.Message);
                else if (e.DecodeException != null)
                {
                    Barkod.Play(SoundTypes.Error);
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message).ShowDialog();
                }
                else
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message).ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }

        private void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
        {
            // Carriage returns in the scanned data become spaces and are then trimmed from the
            // ends.
            LotOkundu(bre.strDataBuffer.Replace('\r', ' ').Trim());
        }

        void myReader_ReadNotify(object Sender, EventArgs e)
        {
            // When called off the UI thread, the handler sends itself through Invoke with the same
            // arguments so the rest runs on the form's thread.
            if (this.InvokeRequired)
            {
                this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
                return;
            }
            ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
            // After a good read, reading is started again. A timeout or device failure stops and
            // restarts reading, and any other result leaves the reader as it is.
            if (myReaderData.Result == Symbol.Results.SUCCESS)
            {
                LotOkundu(myReaderData.Text);
                myScanSampleAPI.StartRead(false);
            }
            else if (myReaderData.Result == Symbol.Results.E_SCN_READTIMEOUT || myReaderData.Result == Symbol.Results.E_SCN_DEVICEFAILURE)
            {
                myScanSampleAPI.StopRead();
                myScanSampleAPI.StartRead(false);
            }
        }

        void BarkodReferanslari()
        {
            // Only the terminal type named in clsTools.BarkodOkuyucu is set up. Any other value
            // sets up no scanner, and the lot must be typed.
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    Barkod = new DecodeComponent();
                    clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                    Barkod.DecodeEvent += new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    // The shared holder disposes any earlier reader and returns a new one through
                    // bcr.
                    clsIntermec.Instance.barkodAyarlayici(out bcr);
                    bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // The InitReader result is stored, so a failed init is tried again on the next
                    // call.
                    if (!isReaderInitiated)
                        isReaderInitiated = myScanSampleAPI.InitReader();
                    myScanSampleAPI.StartRead(false);
                    myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                    myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
                    break;
            }
        }

        void BarkodKapatici()
        {
            switch (clsTools.BarkodOkuyucu)
            {
                case clsTools.TerminalTipleri.Honeywell_S60:
                    // Unsubscribing with a new delegate for the same method removes the earlier
                    // subscription, because delegates compare by target and method.
                    Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                    clsHoneywell_S60.Instance.barkodKapatici(Barkod);
                    break;
                case clsTools.TerminalTipleri.Intermec:
                    bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
                    clsIntermec.Instance.barkodKapatici(bcr);
                    break;
                case clsTools.TerminalTipleri.Motorola_9200:
                    // Teardown is skipped if the reader was never initialised. The flag is cleared
                    // first, so a second call does nothing.
                    if (isReaderInitiated)
                    {
                        isReaderInitiated = false;
                        myScanSampleAPI.DetachReadNotify();
                        myScanSampleAPI.DetachStatusNotify();
                        myScanSampleAPI.TermReader();
                    }
                    break;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem btnKaydet;
        private System.Windows.Forms.MenuItem btnKapat;
        private System.Windows.Forms.Label lblBilgi;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Label lblSkt;
        private System.Windows.Forms.DateTimePicker dtSkt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMiktar;
        private System.Windows.Forms.Button btnLotEkle;
        private System.Windows.Forms.LinkLabel lblSecilenSatiriSil;
        private System.Windows.Forms.DataGrid dataGrid1;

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
            this.btnKaydet = new System.Windows.Forms.MenuItem();
            this.btnKapat = new System.Windows.Forms.MenuItem();
            this.lblBilgi = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.lblSkt = new System.Windows.Forms.Label();
            this.dtSkt = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMiktar = new System.Windows.Forms.TextBox();
            this.btnLotEkle = new System.Windows.Forms.Button();
            this.lblSecilenSatiriSil = new System.Windows.Forms.LinkLabel();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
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
            // lblBilgi
            // 
            this.lblBilgi.Location = new System.Drawing.Point(3, 0);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new System.Drawing.Size(234, 32);
            this.lblBilgi.Text = "BİRİM : {0}\r\nİSTENEN MİKTAR : {1}";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 16);
            this.label2.Text = "LOT NUMARASI";
            // 
            // txtLotNo
            // 
            this.txtLotNo.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.txtLotNo.Location = new System.Drawing.Point(3, 50);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(234, 21);
            this.txtLotNo.TabIndex = 0;
            this.txtLotNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLotNo_KeyDown);
            // 
            // lblSkt
            // 
            this.lblSkt.Location = new System.Drawing.Point(3, 74);
            this.lblSkt.Name = "lblSkt";
            this.lblSkt.Size = new System.Drawing.Size(110, 16);
            this.lblSkt.Text = "SKT";
            // 
            // dtSkt
            // 
            this.dtSkt.CustomFormat = "dd/MM/yyyy";
            this.dtSkt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtSkt.Location = new System.Drawing.Point(3, 90);
            this.dtSkt.Name = "dtSkt";
            this.dtSkt.Size = new System.Drawing.Size(110, 22);
            this.dtSkt.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(120, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 16);
            this.label3.Text = "LOT MİKTARI";
            // 
            // txtMiktar
            // 
            this.txtMiktar.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.txtMiktar.Location = new System.Drawing.Point(120, 90);
            this.txtMiktar.Name = "txtMiktar";
            this.txtMiktar.Size = new System.Drawing.Size(117, 21);
            this.txtMiktar.TabIndex = 2;
            this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
            // 
            // btnLotEkle
            // 
            this.btnLotEkle.Location = new System.Drawing.Point(3, 116);
            this.btnLotEkle.Name = "btnLotEkle";
            this.btnLotEkle.Size = new System.Drawing.Size(140, 24);
            this.btnLotEkle.TabIndex = 3;
            this.btnLotEkle.Text = "LOT EKLE";
            this.btnLotEkle.Click += new System.EventHandler(this.btnLotEkle_Click);
            // 
            // lblSecilenSatiriSil
            // 
            this.lblSecilenSatiriSil.Location = new System.Drawing.Point(150, 120);
            this.lblSecilenSatiriSil.Name = "lblSecilenSatiriSil";
            this.lblSecilenSatiriSil.Size = new System.Drawing.Size(87, 16);
            this.lblSecilenSatiriSil.TabIndex = 4;
            this.lblSecilenSatiriSil.Text = "SATIRI SİL";
            this.lblSecilenSatiriSil.Click += new System.EventHandler(this.lblSecilenSatiriSil_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Goldenrod;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGrid1.Location = new System.Drawing.Point(0, 144);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 124);
            this.dataGrid1.TabIndex = 5;
            // 
            // frmSeriLotSecimi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblBilgi);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtLotNo);
            this.Controls.Add(this.lblSkt);
            this.Controls.Add(this.dtSkt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMiktar);
            this.Controls.Add(this.btnLotEkle);
            this.Controls.Add(this.lblSecilenSatiriSil);
            this.Controls.Add(this.dataGrid1);
            this.Menu = this.mainMenu1;
            this.Name = "frmSeriLotSecimi";
            this.Text = "SERİ LOT SEÇİMİ";
            this.Load += new System.EventHandler(this.frmSeriLotSecimi_Load);
            this.Closed += new System.EventHandler(this.frmSeriLotSecimi_Closed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
