/*
 * Runs a lot-counting screen for one item: the user scans or types a lot number and a quantity,
 * and can also give an expiry date when date control is on, then adds the entry to a list that the
 * caller reads back through Liste and Kapat. The constructor loads the item's units into the combo
 * and arms whichever barcode reader clsTools.BarkodOkuyucu selects. Each successful scan fills the
 * lot field, moves focus to the quantity box and re-arms the reader. The grid is rebuilt from
 * Liste after every add or delete. KAYDET sets Kapat to true and KAPAT sets it to false, and
 * closing the form releases the scanner.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using HSM.Embedded.Decoding.DecodeAssembly;
using HSM.Embedded.Hardware.Sound;

using EVSAZO.OrtakClasslar;
using Intermec.DataCollection;

using Symbol.Barcode;
using Symbol;

namespace EVSAZO._DepoSayim
{
  public class frmLotSayim : Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtLotNo;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.TextBox txtMiktar;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.Button btnLotEkle;
    private System.Windows.Forms.DataGrid dataGrid1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.LinkLabel lblSecilenSatiriSil;
    private System.Windows.Forms.DateTimePicker dtSkt;
    private System.Windows.Forms.Label lblSkt;
    private System.Windows.Forms.ComboBox cmbBirim;
    private System.Windows.Forms.Label label5;
    /// <summary>
    /// Intermec reader instance; it is replaced with a new one each time the reader is re-armed
    /// after a scan.
    /// </summary>
    private Intermec.DataCollection.BarcodeReader bcr;
    /// <summary>
    /// Honeywell decoder instance; BarkodReferanslari creates a new one on every arming.
    /// </summary>
    private HSM.Embedded.Decoding.DecodeComponent Barkod;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLotSayim));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.txtLotNo = new System.Windows.Forms.TextBox();
      this.txtMiktar = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.cmbBirim = new System.Windows.Forms.ComboBox();
      this.dtSkt = new System.Windows.Forms.DateTimePicker();
      this.btnLotEkle = new System.Windows.Forms.Button();
      this.label5 = new System.Windows.Forms.Label();
      this.lblSkt = new System.Windows.Forms.Label();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.dataGrid1 = new System.Windows.Forms.DataGrid();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lblSecilenSatiriSil = new System.Windows.Forms.LinkLabel();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.menuItem1);
      this.mainMenu1.MenuItems.Add(this.menuItem2);
      // 
      // menuItem1
      // 
      this.menuItem1.Text = "KAYDET";
      this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Text = "KAPAT";
      this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
      // 
      // label1
      // 
      this.label1.Dock = System.Windows.Forms.DockStyle.Top;
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(240, 68);
      this.label1.Text = "ÜRÜN BİLGİSİ\r\n---------------------------\r\n{0}";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(3, 68);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(234, 20);
      this.label2.Text = "LOT NUMARASI";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // txtLotNo
      // 
      this.txtLotNo.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
      this.txtLotNo.Location = new System.Drawing.Point(31, 91);
      this.txtLotNo.Name = "txtLotNo";
      this.txtLotNo.Size = new System.Drawing.Size(178, 21);
      this.txtLotNo.TabIndex = 0;
      this.txtLotNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLotNo_KeyDown);
      // 
      // txtMiktar
      // 
      this.txtMiktar.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
      this.txtMiktar.Location = new System.Drawing.Point(126, 154);
      this.txtMiktar.Name = "txtMiktar";
      this.txtMiktar.Size = new System.Drawing.Size(83, 21);
      this.txtMiktar.TabIndex = 2;
      this.txtMiktar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMiktar_KeyDown);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(126, 131);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(83, 20);
      this.label3.Text = "LOT MİKTARI";
      this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
      this.tabPage1.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
      this.tabPage1.Controls.Add(this.cmbBirim);
      this.tabPage1.Controls.Add(this.dtSkt);
      this.tabPage1.Controls.Add(this.btnLotEkle);
      this.tabPage1.Controls.Add(this.label1);
      this.tabPage1.Controls.Add(this.txtMiktar);
      this.tabPage1.Controls.Add(this.label2);
      this.tabPage1.Controls.Add(this.label5);
      this.tabPage1.Controls.Add(this.lblSkt);
      this.tabPage1.Controls.Add(this.label3);
      this.tabPage1.Controls.Add(this.txtLotNo);
      this.tabPage1.Location = new System.Drawing.Point(0, 0);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Size = new System.Drawing.Size(240, 245);
      this.tabPage1.Text = "LOT BİLGİLERİ";
      // 
      // cmbBirim
      // 
      this.cmbBirim.DisplayMember = "KODU";
      this.cmbBirim.Enabled = false;
      this.cmbBirim.Location = new System.Drawing.Point(94, 181);
      this.cmbBirim.Name = "cmbBirim";
      this.cmbBirim.Size = new System.Drawing.Size(115, 22);
      this.cmbBirim.TabIndex = 17;
      this.cmbBirim.ValueMember = "ID";
      // 
      // dtSkt
      // 
      this.dtSkt.CustomFormat = "dd/MM/yyyy";
      this.dtSkt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtSkt.Location = new System.Drawing.Point(31, 153);
      this.dtSkt.Name = "dtSkt";
      this.dtSkt.Size = new System.Drawing.Size(89, 22);
      this.dtSkt.TabIndex = 1;
      // 
      // btnLotEkle
      // 
      this.btnLotEkle.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.btnLotEkle.Location = new System.Drawing.Point(0, 212);
      this.btnLotEkle.Name = "btnLotEkle";
      this.btnLotEkle.Size = new System.Drawing.Size(240, 33);
      this.btnLotEkle.TabIndex = 3;
      this.btnLotEkle.Text = "LOT EKLE";
      this.btnLotEkle.Click += new System.EventHandler(this.btnLotEkle_Click);
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(31, 183);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(57, 20);
      this.label5.Text = "BİRİM";
      // 
      // lblSkt
      // 
      this.lblSkt.Location = new System.Drawing.Point(31, 131);
      this.lblSkt.Name = "lblSkt";
      this.lblSkt.Size = new System.Drawing.Size(89, 20);
      this.lblSkt.Text = "SKT";
      this.lblSkt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.dataGrid1);
      this.tabPage2.Controls.Add(this.panel1);
      this.tabPage2.Location = new System.Drawing.Point(0, 0);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Size = new System.Drawing.Size(240, 245);
      this.tabPage2.Text = "LOT SATIRLARI";
      // 
      // dataGrid1
      // 
      this.dataGrid1.BackgroundColor = System.Drawing.Color.Goldenrod;
      this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGrid1.Location = new System.Drawing.Point(0, 37);
      this.dataGrid1.Name = "dataGrid1";
      this.dataGrid1.Size = new System.Drawing.Size(240, 208);
      this.dataGrid1.TabIndex = 0;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.FromArgb(251, 255, 36);
      this.panel1.Controls.Add(this.lblSecilenSatiriSil);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(240, 37);
      // 
      // lblSecilenSatiriSil
      // 
      this.lblSecilenSatiriSil.Location = new System.Drawing.Point(7, 10);
      this.lblSecilenSatiriSil.Name = "lblSecilenSatiriSil";
      this.lblSecilenSatiriSil.Size = new System.Drawing.Size(226, 17);
      this.lblSecilenSatiriSil.TabIndex = 0;
      this.lblSecilenSatiriSil.Text = "SEÇİLEN SATIRI SİL";
      this.lblSecilenSatiriSil.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.lblSecilenSatiriSil.Click += new System.EventHandler(this.lblSecilenSatiriSil_Click);
      // 
      // frmLotSayim
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.Color.FromArgb(141, 185, 239);
      this.ClientSize = new System.Drawing.Size(240, 268);
      this.ControlBox = false;
      this.Controls.Add(this.tabControl1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mainMenu1;
      this.Name = "frmLotSayim";
      this.Text = "LOT SAYIM";
      this.Load += new System.EventHandler(this.frmLotSayim_Load);
      this.Closed += new System.EventHandler(this.frmLotSayim_Closed);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage2.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Scanner wrapper used only on the Motorola_9200 path.
    /// </summary>
    API myScanSampleAPI = new API();

    /// <summary>
    /// urunBilgisi fills the {0} placeholder in label1, and seciliBirimID preselects the unit. The
    /// unit combo is disabled in the designer, so this preselected unit is the one every new row
    /// gets.
    /// </summary>
    public frmLotSayim(string urunBilgisi, int itemID, int seciliBirimID)
    {
      InitializeComponent();

      BarkodReferanslari();

      this.label1.Text = string.Format(this.label1.Text, urunBilgisi);
      // The column order ID, KODU, CARPAN1, CARPAN2 matters because btnLotEkle_Click reads the
      // selected row by position drv[0] to drv[3]. The table name is built from the company code.
      this.cmbBirim.DataSource = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT ID, KODU, CARPAN1, CARPAN2 FROM LANRERO_{0}_MALZEME_BIRIMI WHERE ITEM_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, itemID));
      this.cmbBirim.SelectedValue = seciliBirimID;
      // Shows the expiry date only when lot tracking uses date control; the grid's SKT column
      // follows the same flag.
      this.lblSkt.Visible = this.dtSkt.Visible = clsTools.User.LotTakibindeTarihKontroluOlacak;
    }

    #region BARKOD REFERANSLARI VE KAPATICILARI

    /// <summary>
    /// Honeywell result handler. On success it closes the decoder before writing the lot number,
    /// then builds and subscribes a fresh decoder. A timeout or any other decode error plays the
    /// error sound and opens a message form, while a cancelled scan is ignored.
    /// </summary>
    void decodeComponent1_DecodeEvent(object sender, DecodeEventArgs e)
    {
      try
      {
        if (e.ResultCode == ResultCodes.NoError)
        {
          clsHoneywell_S60.Instance.barkodKapatici(this.Barkod);
          txtLotNo.Text = e.Message;
          txtMiktar.Focus();
          BarkodReferanslari();
        }
        else if (e.DecodeException != null)
        {
          switch (e.DecodeException.ResultCode)
          {
            case ResultCodes.ScanTimeout:
              Barkod.Play(SoundTypes.Error);
              new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
              break;
            case ResultCodes.ScanCanceled:
              break;
            default:
              Barkod.Play(SoundTypes.Error);
              new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
              break;
          }
        }
        else
          new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message);
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message, "OKUTMA HATASI");
      }
    }

    /// <summary>
    /// Intermec handler: closes the reader, turns carriage returns into spaces and trims, so
    /// "LOT12\r" becomes "LOT12". It then gets a new reader and subscribes this handler to it
    /// again.
    /// </summary>
    void bcr_BarcodeRead(object sender, BarcodeReadEventArgs bre)
    {
      clsIntermec.Instance.barkodKapatici(bcr);

      string barcodeBuffer = bre.strDataBuffer;
      string buffer = barcodeBuffer.Replace('\r', ' ').Trim();

      txtLotNo.Text = buffer;
      txtMiktar.Focus();
      clsIntermec.Instance.barkodAyarlayici(out bcr);
      bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
    }

    /// <summary>
    /// Guards InitReader and TermReader so the Motorola reader is started and terminated at most
    /// once per arming cycle.
    /// </summary>
    bool isReaderInitiated;
    private EventHandler myReadNotifyHandler;

    void myReader_ReadNotify(object Sender, EventArgs e)
    {
      // The notification can arrive off the UI thread, so the call is re-posted through Invoke
      // with the same handler before any control is touched.
      if (this.InvokeRequired)
      {
        this.Invoke(myReadNotifyHandler, new object[] { Sender, e });
        return;
      }

      ReaderData myReaderData = myScanSampleAPI.Reader.GetNextReaderData();
      switch (myReaderData.Result)
      {
        // A device failure or a read timeout only restarts the read, so scanning keeps going
        // without user action.
        case Symbol.Results.E_SCN_DEVICEFAILURE:
          {
            myScanSampleAPI.StopRead();
            myScanSampleAPI.StartRead(false);
            break;
          }

        case Symbol.Results.CANCELED:
          {
            break;
          }

        case Symbol.Results.SUCCESS:
          {
            string strData = myReaderData.Text;

            // Releases the reader, which clears isReaderInitiated, so the following
            // BarkodReferanslari call initializes it again and reattaches the notify handler.
            BarkodKapatici();
            txtLotNo.Text = strData;
            txtMiktar.Focus();
            BarkodReferanslari();
            myScanSampleAPI.StartRead(false);

            break;
          }

        case Symbol.Results.E_SCN_READTIMEOUT:
          {
            myScanSampleAPI.StartRead(false);
            break;
          }

        default:
          {
            string strResult = "Read Failed\nResult = " + myReaderData.Result.ToString();
            MessageBox.Show(strResult, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

            // An incompatible-read result closes the form after the message; any other failure
            // just reports and continues.
            if (myReaderData.Result == Results.E_SCN_READINCOMPATIBLE)
            {
              MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
              this.Close();
            }
            break;
          }
      }
    }

    /// <summary>
    /// Arms the scanner for the configured terminal type. Other terminal types arm nothing, so only
    /// manual entry works for them.
    /// </summary>
    void BarkodReferanslari()
    {
      switch (clsTools.BarkodOkuyucu)
      {
        case clsTools.TerminalTipleri.Honeywell_S60:
          {
            Barkod = new HSM.Embedded.Decoding.DecodeComponent();
            clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
            Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            break;
          }
        case clsTools.TerminalTipleri.Intermec:
          {
            clsIntermec.Instance.barkodAyarlayici(out bcr);
            bcr.BarcodeRead += new BarcodeReadEventHandler(bcr_BarcodeRead);
            break;
          }
        case clsTools.TerminalTipleri.Motorola_9200:
          {
            if (!isReaderInitiated)
            {
              // Initialize the reader
              isReaderInitiated = myScanSampleAPI.InitReader();
            }

            myScanSampleAPI.StartRead(false);

            myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
            myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);

            break;
          }
      }
    }

    /// <summary>
    /// Undoes BarkodReferanslari. Unsubscribing with a new delegate works because delegates compare
    /// equal by target and method.
    /// </summary>
    void BarkodKapatici()
    {
      switch (clsTools.BarkodOkuyucu)
      {
        case clsTools.TerminalTipleri.Honeywell_S60:
          {
            Barkod.DecodeEvent -= new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            clsHoneywell_S60.Instance.barkodKapatici(Barkod);
            break;
          }
        case clsTools.TerminalTipleri.Intermec:
          {
            bcr.BarcodeRead -= new BarcodeReadEventHandler(bcr_BarcodeRead);
            clsIntermec.Instance.barkodKapatici(bcr);
            break;
          }
        case clsTools.TerminalTipleri.Motorola_9200:
          {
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
    }

    #endregion

    #region EVENTLAR

    /// <summary>
    /// A caller may set this before showing the form to continue an existing count; Load creates an
    /// empty list if it is still null.
    /// </summary>
    public List<LotSayim> Liste { get; set; }
    /// <summary>
    /// True only when the form was closed with KAYDET.
    /// </summary>
    public bool Kapat { get; set; }

    private void btnLotEkle_Click(object sender, EventArgs e)
    {
      if (string.IsNullOrEmpty(txtLotNo.Text.Trim()))
      {
        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "LOT NUMARASI GİRİLMEMİŞTİR!!!").ShowDialog();
        return;
      }
      // The alternate decimal character is replaced with the main one before parsing. A quantity
      // of zero or less is rejected.
      if (txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR() <= 0)
      {
        new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "LOT MİKTARI GİRİLMEMİŞTİR!!!").ShowDialog();
        return;
      }
 
      // Matching is an exact, case-sensitive comparison on the untrimmed text. Every matching row
      // is changed: with an existing 5 and an entered 3, Yes leaves 3 and No leaves 8.
      if (Liste.Where(x => x.LotNo == txtLotNo.Text).ToList().Count > 0)
      {
        if (new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari_YES_NO, "OKUTULAN LOT LİSTEDE BULUNMAKTADIR. LOT MİKTARINI GÜNCELLEMEK İÇİN EVET'E ÜSTÜNE EKLEMEK İÇİN HAYIR'A TIKLAYIN.").ShowDialog() == DialogResult.Yes)
        {
          foreach (LotSayim item in Liste.Where(x => x.LotNo == txtLotNo.Text).ToList())
            item.Miktar = txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
        }
        else
        {
          foreach (LotSayim item in Liste.Where(x => x.LotNo == txtLotNo.Text).ToList())
            item.Miktar += txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR();
        }
      }
      else
      {
        // A new row takes its unit ID, code and both multipliers from the combo's selected row;
        // the expiry date is taken even when its picker is hidden.
        DataRowView drv = cmbBirim.SelectedItem as DataRowView;

        Liste.Add(new LotSayim
          {
            LotNo = txtLotNo.Text,
            Miktar = txtMiktar.Text.Replace(clsTools.YanChar, clsTools.AnaChar)._ToDoubleR(),
            SKT = dtSkt.Value._ToDateTimeOnly(),
            BirimID = drv[0]._ToIntegerR(),
            Birim = drv[1]._ToString(),
            Carpan1 = drv[2]._ToDoubleR(),
            Carpan2 = drv[3]._ToDoubleR(),
            Gui = Guid.NewGuid().ToString()
          });
      }

      txtLotNo.Text = txtMiktar.Text = string.Empty;

      // Redraws the grid from the whole list and returns focus to the lot field for the next scan.
      EkranTasarimi(Liste.ToDataTable());
      txtLotNo.Focus();
    }

    /// <summary>
    /// Rebinds the grid and rebuilds its column styles on every call. Only the columns at positions
    /// 3 to 6 of the generated table are visible; all others get width 0.
    /// </summary>
    void EkranTasarimi(DataTable _dt)
    {
      dataGrid1.DataSource = _dt;
      dataGrid1.TableStyles.Clear();
      DataGridTableStyle dtSty = new DataGridTableStyle();
      // The style applies only when MappingName equals the bound table's name.
      dtSty.MappingName = _dt.TableName;
      int i = 0;
      foreach (DataColumn dc in _dt.Columns)
      {
        #region KOLONLAR

        DataGridTextBoxColumn clmn = new DataGridTextBoxColumn();
        if (i == 3)
        {
          clmn.HeaderText = "LOT NO";
          clmn.Width = 150;
        }
        else if (i == 4)
        {
          clmn.HeaderText = "MİKTAR";
          clmn.Width = 60;
        }
        else if (i == 5)
        {
          clmn.HeaderText = "BİRİM";
          clmn.Width = 60;
        }
        else if (i == 6)
        {
          // The SKT column is shown only under date control, matching the picker's visibility.
          if (clsTools.User.LotTakibindeTarihKontroluOlacak)
          {
            clmn.HeaderText = "SKT";
            clmn.Width = 61;
            clmn.Format = "dd/MM/yyyy";
          }
          else 
            clmn.Width = 0;
        }
        else
        {
          clmn.Width = 0;
        }

        clmn.MappingName = dc.ColumnName;
        dtSty.GridColumnStyles.Add(clmn);

        i++;

        #endregion
      }

      dataGrid1.TableStyles.Add(dtSty);
    }
    /// <summary>
    /// The current grid row number is used as an index into Liste; this holds because the grid is
    /// always rebuilt from Liste in list order.
    /// </summary>
    private void lblSecilenSatiriSil_Click(object sender, EventArgs e)
    {
      if (Liste.Count > 0)
      {

        Liste.RemoveAt(this.dataGrid1.CurrentCell.RowNumber);
        EkranTasarimi(Liste.ToDataTable());
      }
    }
    private void frmLotSayim_Load(object sender, EventArgs e)
    {
      if (Liste == null)
        Liste = new List<LotSayim>();

      EkranTasarimi(Liste.ToDataTable());

      txtLotNo.Focus();
    }
    /// <summary>
    /// Releases whichever scanner is armed, whether the form was closed by KAYDET or KAPAT.
    /// </summary>
    private void frmLotSayim_Closed(object sender, EventArgs e)
    {
      BarkodKapatici();
    }
    private void menuItem1_Click(object sender, EventArgs e)
    {
      Kapat = true;
      this.Close();
    }
    private void menuItem2_Click(object sender, EventArgs e)
    {
      Kapat = false;
      this.Close();
    }
    /// <summary>
    /// Enter in the quantity box acts as the LOT EKLE button.
    /// </summary>
    private void txtMiktar_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        btnLotEkle_Click(null, null);
      }
    }
    /// <summary>
    /// Enter in the lot field, which a scan does not send here, moves focus on to the quantity box.
    /// </summary>
    private void txtLotNo_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        txtMiktar.Focus();
      }
    }
    #endregion
  }
}
