/*
 * Shows per-product package totals for a list of read products passed in through the constructor.
 * The list is only stored until the Load handler runs. That handler groups the list by product
 * code and counts packages only when the current warehouse uses address tracking. It then writes
 * the grand total into the label's {0} placeholder and binds the rows with a non-zero count to the
 * grid under fixed column headers. The single working menu item closes the form.
 */
using EVSAZO.KontrolluIslemler.KABUL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EVSAZO.KontrolluIslemler.SEVKIYAT
{
    public partial class frmToplamEkrani : Form
    {
        public frmToplamEkrani(List<clsOkunanUrun> liste)
        {
            InitializeComponent();
            _liste = liste;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Close();
        }
        List<clsOkunanUrun> _liste;
        private class Gosteri
        {
            public string UrunKodu { get; set; }
            public int PaketSayisi { get; set; }
            public string Aciklama { get; set; }
        }
        private void frmToplamEkrani_Load(object sender, EventArgs e)
        {
            List<Gosteri> liste = new List<Gosteri>();
            // The first pass makes one zero-count row per distinct Kodu; when codes repeat, the
            // row keeps the description of the first item with that code.
            foreach (var item in _liste)
            {
                if (!liste.Select(x=>x.UrunKodu).ToList().Contains(item.Kodu))
                {
                    liste.Add(new Gosteri
                    {
                        UrunKodu = item.Kodu,
                        Aciklama = item.Aciklamasi,
                        PaketSayisi = 0
                    });
                }
            }

            // Without address tracking every count stays 0, so the label shows 0 and the grid
            // receives no rows.
            if (clsTools.User.ambarBilgileri.AdresliTakip)
            {
                foreach (var item in _liste)
                {
                    foreach (var item2 in liste.Where(x=>x.UrunKodu==item.Kodu).ToList())
                    {
                        // Starting from the row's current value lets repeated items with the same
                        // code add up: two items coded A with 3 and 2 serial lots give 5.
                        int SatirSayisi = item2.PaketSayisi;
                        foreach (var item3 in item.Adresler)
                        {
                            foreach (var item4 in item3.Satirlar)
                            {
                                SatirSayisi = SatirSayisi + item4.SeriLotlar.Count;
                            }
                        }
                        item2.PaketSayisi = SatirSayisi;
                    }
                }
            }
            // Fills the designer text "TOPLAM PAKET SAYISI\r\n{0}". The placeholder is used up, so
            // this formatting works only once per form instance.
            lblToplamPaketSayisi.Text = string.Format(lblToplamPaketSayisi.Text, liste.Sum(x => x.PaketSayisi));
            DataTable dt = clsTools.ToDataTable<Gosteri>(liste.Where(x => x.PaketSayisi != 0).ToList());
            dataGrid1.DataSource = dt;
            dataGrid1.TableStyles.Clear();
            DataGridTableStyle cs = new DataGridTableStyle();
            cs.MappingName = dt.TableName;
            int ss = 0;
            foreach (DataColumn item in dt.Columns)
            {
                DataGridTextBoxColumn dc = new DataGridTextBoxColumn();
                // Headers are set by position, not name, so they match only while the table's
                // columns come in the order UrunKodu, PaketSayisi, Aciklama.
                if (ss == 0)
                {
                    dc.Width = 100;
                    dc.HeaderText = "KODU";
                }
                else if (ss== 1)
                {
                    dc.Width = 60;
                    dc.HeaderText = "PKT";
                }
                else if (ss == 2)
                {
                    dc.Width = 300;
                    dc.HeaderText = "AÇIKLAMASI";
                }

                dc.MappingName = item.ColumnName;
                cs.GridColumnStyles.Add(dc);
                ss++;
            }
            dataGrid1.TableStyles.Add(cs);
        }
    }
}
