/*
 * Shows a list of clsGelenLot items in a grid. The user picks one by typing or scanning its lot
 * number, and the form then records an approved quantity, or addresses, on that item.
 * clsTools.BarkodOkuyucu decides which of three scanner APIs feeds scans in. BarkodReferanslari
 * attaches that scanner and BarkodKapatici detaches it, and LotVarmi runs its dialogs between a
 * detach and a re-attach. liste must be set before Load, because EkranTasarimi rebuilds the grid
 * from it each time. Kayit becomes true only when the user confirms the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using HSM.Embedded.Decoding;
using HSM.Embedded.Decoding.DecodeAssembly;
using DecodeAssembly = HSM.Embedded.Decoding.DecodeAssembly;
using EVSAZO.OrtakClasslar;
using Symbol;
using Symbol.Barcode;

namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris.lotlar
{
    public partial class frmGelenLotlariListele : Form
    {
        #region combonents

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtLotNo;
        private System.Windows.Forms.Button btnAra;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        Intermec.DataCollection.BarcodeReader bcr;
        HSM.Embedded.Decoding.DecodeComponent Barkod;
        /// <summary>
        /// Kept in a field so Invoke can call this same delegate again on the UI thread, and so it
        /// can be attached to myScanSampleAPI.
        /// </summary>
        EventHandler myReadNotifyHandler;
        /// <summary>
        /// Stops InitReader from running again while a reader is already initialized.
        /// BarkodKapatici sets it back to false after TermReader, so the next attach initializes
        /// again.
        /// </summary>
        bool isReaderInitiated;
        API myScanSampleAPI = new API();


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGelenLotlariListele));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAra = new System.Windows.Forms.Button();
            this.txtLotNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Tomato;
            this.panel1.Controls.Add(this.btnAra);
            this.panel1.Controls.Add(this.txtLotNo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 57);
            // 
            // btnAra
            // 
            this.btnAra.BackColor = System.Drawing.Color.SpringGreen;
            this.btnAra.Location = new System.Drawing.Point(170, 22);
            this.btnAra.Name = "btnAra";
            this.btnAra.Size = new System.Drawing.Size(67, 23);
            this.btnAra.TabIndex = 2;
            this.btnAra.Text = "ARA";
            this.btnAra.Click += new System.EventHandler(this.btnAra_Click);
            // 
            // txtLotNo
            // 
            this.txtLotNo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.txtLotNo.Location = new System.Drawing.Point(4, 22);
            this.txtLotNo.Name = "txtLotNo";
            this.txtLotNo.Size = new System.Drawing.Size(159, 23);
            this.txtLotNo.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(89, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 20);
            this.label1.Text = "LOT NO";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.Cyan;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 57);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(240, 211);
            this.dataGrid1.TabIndex = 7;
            this.dataGrid1.Tag = "1";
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
            // frmGelenLotlariListele
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "frmGelenLotlariListele";
            this.Text = "GELEN LOT LİSTESİ";
            this.Load += new System.EventHandler(this.frmGelenLotlariListele_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGelenLotlariListele_Closing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion components
       
        /// <summary>
        /// The grid's source. LotVarmi changes matching items in place, so the same objects carry
        /// the results once the form closes. A null value fails on Load.
        /// </summary>
        public List<clsGelenLot> liste { get; set; }
        /// <summary>
        /// Stays false unless the KAYDET confirmation is answered Yes. KAPAT and every other way of
        /// closing leave it unchanged.
        /// </summary>
        public bool Kayit { get; set; }
        public frmGelenLotlariListele()
        {
            InitializeComponent();
            // The scanner is attached here and detached in Closing, so scans are live for the
            // whole time the form is open.
            BarkodReferanslari();
            
        }


        private void decodeComponent1_DecodeEvent(object sender, DecodeAssembly.DecodeEventArgs e)
        {
            try
            {
                
                // A successful decode passes the raw message straight to LotVarmi, with no
                // trimming, unlike the bcr path.
                if (e.ResultCode == ResultCodes.Success) 
                {
                    LotVarmi(e.Message);
                }
                else
                {
                    if (e.DecodeException != null)
                    {
                       
                        switch (e.DecodeException.ResultCode)
                        {
                            // A timeout plays a sound and reports an error.
                            case DecodeAssembly.ResultCodes.ScanTimeOutExceeded:
                              Barkod.Play(0);
                              new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Scan Timeout Exceeded");
                                break;
                            // A cancelled session is ignored without any message.
                            case DecodeAssembly.ResultCodes.SessionCancelled:                               
                                break;
                            default:
                                Barkod.Play(0);
                                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.DecodeException.Message);
                                break;
                        }
                    }
                    else
                    { new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, e.Exception.Message); }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OKUTMA HATASI");
            }
        }


        private void bcr_BarcodeRead(object sender, Intermec.DataCollection.BarcodeReadEventArgs bre)
        {
            // The carriage return becomes a space and is then trimmed off, so the exact LotNo
            // match still works. For example "L123\r" becomes "L123".
            string barkod = bre.strDataBuffer.Replace('\r', ' ').Trim();
            LotVarmi(barkod);
        }

        private void myReader_ReadNotify(Object Sender, EventArgs e)
        {
            //
            // We use Invoke here to run this code on the window's thread 
            // so that we can manipulate the User Interface (UI). 
            // Invoke forces this code to fire-up the specified EventHandler  
            // using a window message (thread-safe operation). 

            if (this.InvokeRequired)
            {
                // Invoke runs the handler again on the UI thread. The return stops this background
                // call from also handling the same read.
                this.Invoke(myReadNotifyHandler, new Object[] { Sender, e });
                return;
            }

            ReaderData myReaderData;

            // Get the current reader data. 
            myReaderData = myScanSampleAPI.Reader.GetNextReaderData();

            // DATAOVERRUN still carries text, so it is handled like SUCCESS. The only difference
            // is that the read is stopped before it is started again.
            switch ((int)myReaderData.Result)
            {
                case (int)Results.E_READER_DATAOVERRUN:
                case (int)Results.SUCCESS:

                    string barkod = myReaderData.Text; 
                    LotVarmi(barkod);
                    

                    if ((int)myReaderData.Result == (int)Results.E_READER_DATAOVERRUN)
                    {
                        myScanSampleAPI.StopRead();
                    }

                    // Re-enable Read 
                    myScanSampleAPI.StartRead(false);
                    break;

                // No data just re-arms the reader without a message.
                case (int)Results.E_READER_NODATA:
                    // Re-enable Read 
                    myScanSampleAPI.StartRead(false);
                    break;

                default:
                    String sTmp = "Read Failed" + "\n" + "Result = " + myReaderData.Result.ToString();
                    MessageBox.Show(sTmp, "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A communication failure closes the form, and Closing then detaches the
                    // reader.
                    if ((int)myReaderData.Result == (int)Results.E_READER_COMMFAILURE)
                    {
                        MessageBox.Show("PROGRAM KAPANACAKTIR\nFailure", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                    }
                    break;
            }
        }

        private void BarkodReferanslari()
        {
            // If BarkodOkuyucu matches none of the three types, no scanner is attached and only
            // btnAra can look up lots.
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                Barkod = new HSM.Embedded.Decoding.DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(Barkod);
                Barkod.DecodeEvent += new HSM.Embedded.Decoding.DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                clsIntermec.Instance.barkodAyarlayici(out bcr);
                bcr.BarcodeRead += new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                if (isReaderInitiated == false)
                {
                    isReaderInitiated = myScanSampleAPI.InitReader();
                }

                myScanSampleAPI.StartRead(false);
                myReadNotifyHandler = new EventHandler(myReader_ReadNotify);
                myScanSampleAPI.AttachReadNotify(myReadNotifyHandler);
            }
        }

        private void BarkodKapatici()
        {
            if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Honeywell)
            {
                // Removal with a new delegate works because delegates compare equal when they
                // share the target and the method.
                Barkod.DecodeEvent -= new DecodeComponent.DecodeEventHandler(decodeComponent1_DecodeEvent);
                clsHoneywell_S60.Instance.barkodKapatici(Barkod);

            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Intermec)
            {
                bcr.BarcodeRead -= new Intermec.DataCollection.BarcodeReadEventHandler(bcr_BarcodeRead);
                clsIntermec.Instance.barkodKapatici(bcr);
            }
            else if (clsTools.BarkodOkuyucu == clsTools.TerminalTipleri.Motorola_9200)
            {
                // The guard makes sure TermReader runs only after a successful InitReader, and
                // only once.
                if (isReaderInitiated)
                {
                    isReaderInitiated = false;
                    myScanSampleAPI.DetachReadNotify();
                    myScanSampleAPI.DetachStatusNotify();
                    myScanSampleAPI.TermReader();
                }
            }
        }

        private void frmGelenLotlariListele_Load(object sender, EventArgs e)
        {
            EkranTasarimi();
        }

        private void btnAra_Click(object sender, EventArgs e)
        {
            LotVarmi(txtLotNo.Text.Trim());
        }
        

        /// <summary>
        /// The match is exact and case-sensitive. The reader is detached before the modal dialogs
        /// so no scan re-enters this method while one is open. It is re-attached at the end on both
        /// the found and the not-found path.
        /// </summary>
        private void LotVarmi(string lotNo)
        {
            BarkodKapatici();
            if (liste.Where(x => x.LotNo == lotNo).ToList().Count > 0)
            {
                // With address tracking, the addresses from frmAdreseMiktar are stored and
                // OnaylananMiktar is copied from DagitilanMiktar; for example, DagitilanMiktar 10
                // gives OnaylananMiktar 10. If two items share a LotNo, only the first is updated.
                if (clsTools.User.ambarBilgileri.AdresliTakip)
                {
                    frmAdreseMiktar adresFormu = new frmAdreseMiktar();
                    adresFormu.ShowDialog();
                    liste.Where(x => x.LotNo == lotNo).FirstOrDefault().Adresler = adresFormu.Adresler;
                    liste.Where(x => x.LotNo == lotNo).FirstOrDefault().OnaylananMiktar = liste.Where(x => x.LotNo == lotNo).FirstOrDefault().DagitilanMiktar;
                }
                else
                {
                    frmMiktarAl miktarFormu = new frmMiktarAl();
                    miktarFormu.ShowDialog();
                    // A quantity of zero or less leaves OnaylananMiktar as it was, so dismissing
                    // the dialog keeps the earlier value.
                    if (miktarFormu.miktar > 0)
                    {
                        liste.Where(x => x.LotNo == lotNo).FirstOrDefault().OnaylananMiktar = miktarFormu.miktar;
                    }
                }
                // The grid is rebuilt from liste so the changed quantity shows.
                EkranTasarimi();
            }
            else
            { 
                MessageBox.Show("Okutulan Barkod Listede Bulunmamaktadır.", "KULLANICI BİLGİSİ", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }
            BarkodReferanslari();

        }

        /// <summary>
        /// The table style applies only when its MappingName equals the DataTable's name. Columns
        /// are matched by position against the TabloKolonAdlari indexes, so the column order
        /// clsTools.ToDataTable produces decides which header each column gets.
        /// </summary>
        private void EkranTasarimi()
        { 
            DataTable tablo = clsTools.ToDataTable(liste);
            dataGrid1.DataSource = tablo;

            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle tableStylyu = new DataGridTableStyle();
            tableStylyu.MappingName = tablo.TableName;
            int say = 0;
            foreach (DataColumn item in tablo.Columns)
            {
                DataGridTextBoxColumn column = new DataGridTextBoxColumn();
                if (say == (int)clsTools.TabloKolonAdlari.LotNo)
                {
                    column.Width = 100;
                    column.HeaderText = "LOT NO";
                }
                else if (say == (int)clsTools.TabloKolonAdlari.GelenMiktar)
                {
                    column.Width = 60;
                    column.HeaderText = "GELEN MKT";
                }
                else if (say == (int)clsTools.TabloKolonAdlari.DagitilanMiktar)
                {
                    // Under AdresliTakip, DagitilanMiktar gets width 60 and OnaylananMiktar gets
                    // -1. Without it the widths are swapped.
                    column.Width = clsTools.User.ambarBilgileri.AdresliTakip == true ? 60 : -1;
                    column.HeaderText = "DAĞITILAN MKT";
                }
                else if (say == (int)clsTools.TabloKolonAdlari.OnaylananMiktar)
                {
                    column.HeaderText = "ONAYLANAN MKT";
                    column.Width = clsTools.User.ambarBilgileri.AdresliTakip == true ? -1 : 60;
                }
                else if (clsTools.User.LotTakibindeTarihKontroluOlacak == true && say == (int)clsTools.TabloKolonAdlari.SKT)
                {
                    column.HeaderText = "SKT";
                    column.Format = "dd/MM/yyyy";
                    column.Width = 50;
                }
                else
                {
                    // Other columns are still mapped, with width 0, so every table column has a
                    // style.
                    column.Width = 0;
                }

                column.MappingName = item.ColumnName;
                tableStylyu.GridColumnStyles.Add(column);
                say++;
            }

            dataGrid1.TableStyles.Add(tableStylyu);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // Only a Yes answer sets Kayit before closing; any other answer leaves the form open.
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMLER KAYDEDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() == DialogResult.Yes)
            {
                this.Kayit = true;
                this.Close();
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmGelenLotlariListele_Closing(object sender, CancelEventArgs e)
        {
            // Closing runs for every close path (KAPAT, KAYDET, communication failure), so the
            // scanner is always released here.
            BarkodKapatici();
        }
    }
}
