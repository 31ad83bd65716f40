namespace EVSAZO.Kontrollu_Talep_Islemleri.depo_giris
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using EVSAZO.Kontrollu_Talep_Islemleri.depo_giris.lotlar;
    using EVSAZO.YeniAdresleme;

    /// <summary>Kullanıcının ambarına gönderilen talep transferinin satırlarını kabul eder: lotlu satırın lotları
    /// frmGelenLotlariListele'de, lotsuz satır raflara (frmAdreseMiktar) ya da miktar olarak (frmMiktarAl) onaylanır;
    /// KAYDET giriş satırlarını (TURU 52 / 23) yazar ve transferi alındı olarak işaretler.</summary>
    public class frmAnaSayfaListele : Form
    {
        private MainMenu mainMenu1;
        private MenuItem btnKaydet;
        private MenuItem btnKapat;
        private Label lblBilgi;
        private DataGrid dataGrid1;
        private Button btnSatirKabul;
        private readonly int _fisID;
        private readonly int _gonderenAmbar;
        private readonly int _alanAmbar;
        private readonly clsKontrolluTalepler.IslemYonu _yon;
        private List<clsGelenSatir> satirlar = new List<clsGelenSatir>();

        public frmAnaSayfaListele(string id, string fisNo, string belgeNo, int gonderenAmbar, int alanAmbar, clsKontrolluTalepler.IslemYonu yon)
        {
            this.InitializeComponent();
            this._fisID = id._ToIntegerR();
            this._gonderenAmbar = gonderenAmbar;
            this._alanAmbar = alanAmbar;
            this._yon = yon;
            this.lblBilgi.Text = string.Format("FİŞ NO : {0}\r\nBELGE NO : {1}\r\nGÖNDEREN : {2}", fisNo, belgeNo,
                MyConnect.Instance.ExecuteScalar(clsTools.YouConnect, "SELECT '(' + KODU + ') ' + ACIKLAMASI FROM LANRERO_AMBARLAR WHERE ID = @ID",
                    new KomutArgumanlari_ { ParametreAdi = "@ID", Parametre = gonderenAmbar })._ToString());
        }

        private int CikisTuru { get { return this._yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 51 : 22; } }

        private int GirisTuru { get { return this._yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis ? 52 : 23; } }

        private void frmAnaSayfaListele_Load(object sender, EventArgs e)
        {
            this.satirlar = clsTransferGirisi.Instance.AmbarTalepGelenSatirlar(this._fisID._ToString(), this.CikisTuru);
            this.EkranTasarimi();
        }

        private void EkranTasarimi()
        {
            DataTable dt = this.satirlar.ToDataTable();
            this.dataGrid1.DataSource = dt;
            this.dataGrid1.TableStyles.Clear();
            DataGridTableStyle ts = new DataGridTableStyle { MappingName = dt.TableName };
            foreach (DataColumn dc in dt.Columns)
            {
                DataGridTextBoxColumn col = new DataGridTextBoxColumn { MappingName = dc.ColumnName, Width = -1 };
                switch (dc.ColumnName)
                {
                    case "Kodu": col.HeaderText = "KODU"; col.Width = 60; break;
                    case "Aciklamasi": col.HeaderText = "AÇIKLAMASI"; col.Width = 100; break;
                    case "Birim": col.HeaderText = "BİRİM"; col.Width = 40; break;
                    case "GelenMiktar": col.HeaderText = "GM"; col.Width = 40; break;
                    case "DagitilanMiktar": col.HeaderText = "KM"; col.Width = 40; break;
                }
                ts.GridColumnStyles.Add(col);
            }
            this.dataGrid1.TableStyles.Add(ts);
        }

        private void btnSatirKabul_Click(object sender, EventArgs e)
        {
            if (!this.dataGrid1.GridKontrol())
                return;
            clsGelenSatir satir = this.satirlar[this.dataGrid1.CurrentRowIndex];
            if (satir.LotluMu)
            {
                List<clsGelenLot> lotlar = satir.Lotlar.Select(x => new clsGelenLot { guid = x.guid, LotNo = x.LotNo, GelenMiktar = x.GelenMiktar, OnaylananMiktar = x.OnaylananMiktar, Barkod = x.Barkod, Skt = x.Skt, Adresler = x.Adresler.ToList() }).ToList();
                frmGelenLotlariListele frm = new frmGelenLotlariListele { liste = lotlar };
                frm.ShowDialog();
                if (frm.Kayit)
                    satir.Lotlar = lotlar;
            }
            else if (clsTools.User.ambarBilgileri.AdresliTakip)
            {
                frmAdreseMiktar frm = new frmAdreseMiktar();
                frm.ShowDialog();
                if (frm.Adresler.Count > 0)
                    satir.Adresler = frm.Adresler;
            }
            else
            {
                frmMiktarAl frm = new frmMiktarAl();
                frm.ShowDialog();
                if (frm.miktar > 0)
                    satir.OnaylananMiktar = frm.miktar;
            }
            this.EkranTasarimi();
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            if (this.satirlar.Count == 0)
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, "Fiş Boş Kaydedilemez!").ShowDialog();
                return;
            }
            if (this.satirlar.Any(x => Math.Abs(x.DagitilanMiktar - x.GelenMiktar) > 0.000001))
            {
                new frmMessagaBox(frmMessagaBox.gelisTipi.Uyari, "GELEN MİKTARLARIN TAMAMI KABUL EDİLMEDEN\nFİŞ KAYDEDİLEMEZ.").ShowDialog();
                return;
            }
            if (new frmMessagaBox(frmMessagaBox.gelisTipi.Soru_YES_NO, "İŞLEMİNİZ KAYDEDİLECEKTİR.\nONAYLIYOR MUSUNUZ?").ShowDialog() != DialogResult.Yes)
                return;

            string firma = clsTools.User.firmaBilgileri.FirmaKodu;
            int satirNo = 1;
            foreach (clsGelenSatir satir in this.satirlar)
            {
                int satirID = MyConnect.Instance.ExecuteScalar_Int(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_FSATIR (BASLIK_ID, AMBAR_ID, TURU, ITEM_ID, BIRIM_ID, MIKTAR, YUKLENEN_MIKTAR, BIRIM_FIYAT, INDIRIM_TURU, INDIRIM, KDV_ORAN, KDV_TUTAR, TUTAR, MUSTERI_STOK_KODU, TESLIM_TARIHI, SERI_LOT, SATIR_NO, CANCELLED, REZERV_TARIHI, LOT_NO, ADET_GRAMI, SATIR_REFERANSI, CARPAN1, CARPAN2, FIS_KILIT, AMBAR_TALEP_B, AMBAR_TALEP_S) VALUES (@BASLIK_ID, @AMBAR_ID, {1}, @ITEM_ID, @BIRIM_ID, @MIKTAR, 0, 0, 0, 0, 18, 0, 0, '', GETDATE(), @SERI_LOT, @SATIR_NO, 0, GETDATE(), '', 0, '', @CARPAN1, @CARPAN2, 0, @AMBAR_TALEP_B, @AMBAR_TALEP_S); SELECT SCOPE_IDENTITY()", firma, this.GirisTuru), CommandType.Text, 60,
                    new KomutArgumanlari_ { ParametreAdi = "@BASLIK_ID", Parametre = this._fisID },
                    new KomutArgumanlari_ { ParametreAdi = "@AMBAR_ID", Parametre = this._alanAmbar },
                    new KomutArgumanlari_ { ParametreAdi = "@ITEM_ID", Parametre = satir.ItemID },
                    new KomutArgumanlari_ { ParametreAdi = "@BIRIM_ID", Parametre = satir.BirimID },
                    new KomutArgumanlari_ { ParametreAdi = "@MIKTAR", Parametre = satir.DagitilanMiktar },
                    new KomutArgumanlari_ { ParametreAdi = "@SERI_LOT", Parametre = satir.LotluMu },
                    new KomutArgumanlari_ { ParametreAdi = "@SATIR_NO", Parametre = satirNo++ },
                    new KomutArgumanlari_ { ParametreAdi = "@CARPAN1", Parametre = satir.Carpan1 },
                    new KomutArgumanlari_ { ParametreAdi = "@CARPAN2", Parametre = satir.Carpan2 },
                    new KomutArgumanlari_ { ParametreAdi = "@AMBAR_TALEP_B", Parametre = satir.TalepB },
                    new KomutArgumanlari_ { ParametreAdi = "@AMBAR_TALEP_S", Parametre = satir.TalepS });
                if (satir.LotluMu)
                {
                    foreach (clsGelenLot lot in satir.Lotlar.Where(x => x.OnaylananMiktar > 0))
                    {
                        object skt = DBNull.Value;
                        if (clsTools.User.LotTakibindeTarihKontroluOlacak)
                            skt = lot.Skt == DateTime.MinValue ? DateTime.Now : lot.Skt;
                        MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("INSERT INTO LANRERO_{0}_SERILOT (TURU, SATIR_ID, ITEM_ID, BIRIM_ID, MIKTAR, LOT_NO, ACIKLAMA, SKT, AMBAR_ID, PERSONEL_ID, FIS_KILIT, G_C) VALUES (@TURU, @SATIR_ID, @ITEM_ID, @BIRIM_ID, @MIKTAR, @LOT_NO, '', @SKT, @AMBAR_ID, @PERSONEL_ID, 0, 0)", firma), CommandType.Text,
                            new KomutArgumanlari_ { ParametreAdi = "@TURU", Parametre = this.GirisTuru },
                            new KomutArgumanlari_ { ParametreAdi = "@SATIR_ID", Parametre = satirID },
                            new KomutArgumanlari_ { ParametreAdi = "@ITEM_ID", Parametre = satir.ItemID },
                            new KomutArgumanlari_ { ParametreAdi = "@BIRIM_ID", Parametre = satir.BirimID },
                            new KomutArgumanlari_ { ParametreAdi = "@MIKTAR", Parametre = lot.OnaylananMiktar },
                            new KomutArgumanlari_ { ParametreAdi = "@LOT_NO", Parametre = lot.LotNo },
                            new KomutArgumanlari_ { ParametreAdi = "@SKT", Parametre = skt },
                            new KomutArgumanlari_ { ParametreAdi = "@AMBAR_ID", Parametre = this._alanAmbar },
                            new KomutArgumanlari_ { ParametreAdi = "@PERSONEL_ID", Parametre = clsTools.User.ID });
                        foreach (clsAdresDagitim adres in lot.Adresler)
                            this.AdresHareketi(satir, satirID, adres, lot.LotNo);
                    }
                }
                else
                {
                    foreach (clsAdresDagitim adres in satir.Adresler)
                        this.AdresHareketi(satir, satirID, adres, "");
                }
            }
            MyConnect.Instance.ExecuteNonQuery(clsTools.YouConnect, string.Format("UPDATE LANRERO_{0}_FBASLIK SET TALEP_MI = 0, TERMINAL_ALINDI = 1, ALINMA_ZAMANI = GETDATE(), TESLIM_ALACAK_PERSONEL_ID = {1}, KAYDEDILDI = 1 WHERE ID = @ID", firma, clsTools.User.ID), CommandType.Text,
                new KomutArgumanlari_ { ParametreAdi = "@ID", Parametre = this._fisID });
            if (this._yon == clsKontrolluTalepler.IslemYonu.Depo_Cikis)
            {
                string cevap = clsYazdir.Ornekle.FisYazdir(this._fisID, 0, 0);
                if (cevap != "OK")
                    new frmMessagaBox(frmMessagaBox.gelisTipi.Hata, cevap).ShowDialog();
            }
            new frmMessagaBox(frmMessagaBox.gelisTipi.Bilgilendirme, "FİŞİNİZ KAYDEDİLMİŞTİR.").ShowDialog();
            this.Close();
        }

        private void AdresHareketi(clsGelenSatir satir, int satirID, clsAdresDagitim adres, string lotNo)
        {
            clsSevkiyatYonetimiVol2.Instance.SevkiyatKaydet(new clsSevkiyatvol2
            {
                ADRESID = adres.AdresID,
                KISA_ACIKLAMA = adres.KisaAdres,
                UZUN_ACIKLAMA = adres.UzunAdres,
                MIKTAR = adres.Miktar,
                ITEM_ID = satir.ItemID,
                BIRIM_ID = satir.BirimID,
                AMBAR_ID = this._alanAmbar,
                G_C = false,
                CARPAN_1 = satir.Carpan1,
                CARPAN_2 = satir.Carpan2,
                PERSONEL = clsTools.User.ID,
                LOT_NO = lotNo,
                LOT_ID = 0,
                FSATIR_ID = satirID,
                TARIH = DateTime.Now,
                TIP = this.GirisTuru
            });
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.btnKaydet = new MenuItem();
            this.btnKapat = new MenuItem();
            this.lblBilgi = new Label();
            this.dataGrid1 = new DataGrid();
            this.btnSatirKabul = new Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.btnKaydet);
            this.mainMenu1.MenuItems.Add(this.btnKapat);
            this.btnKaydet.Text = "KAYDET";
            this.btnKaydet.Click += new EventHandler(this.btnKaydet_Click);
            this.btnKapat.Text = "KAPAT";
            this.btnKapat.Click += new EventHandler(this.btnKapat_Click);
            // 
            // lblBilgi
            // 
            this.lblBilgi.BackColor = Color.Tomato;
            this.lblBilgi.Dock = DockStyle.Top;
            this.lblBilgi.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.lblBilgi.Name = "lblBilgi";
            this.lblBilgi.Size = new Size(240, 44);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = Color.Cyan;
            this.dataGrid1.Dock = DockStyle.Fill;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.TabIndex = 0;
            // 
            // btnSatirKabul
            // 
            this.btnSatirKabul.Dock = DockStyle.Bottom;
            this.btnSatirKabul.Name = "btnSatirKabul";
            this.btnSatirKabul.Size = new Size(240, 36);
            this.btnSatirKabul.TabIndex = 1;
            this.btnSatirKabul.Text = "SEÇİLEN SATIRI KABUL ET";
            this.btnSatirKabul.Click += new EventHandler(this.btnSatirKabul_Click);
            // 
            // frmAnaSayfaListele
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.lblBilgi);
            this.Controls.Add(this.btnSatirKabul);
            this.Menu = this.mainMenu1;
            this.Name = "frmAnaSayfaListele";
            this.Text = "GELEN TRANSFER";
            this.Load += new EventHandler(this.frmAnaSayfaListele_Load);
            this.ResumeLayout(false);
        }
    }
}
