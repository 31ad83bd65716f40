/*
 * Checks the PARAM settings round trip: frmParametre saves the connection, reader, port and
 * fast-form values, and the same query the login screen runs reads them back. When nothing has
 * been saved, that query fails with an error text instead.
 */
using System.Data;
using System.Windows.Forms;
using EVSAZO;
using EVSAZO.Parametreler;
using Xunit;

namespace LANRERO.Tests
{
    public class ParametreTests
    {
        // The login screen's own reading of PARAM (frmKullaniciGirisi.Form1_Load).
        static DataTable GirisEkraniOkur(out string hata)
        {
            // The error text comes back through the out parameter; an empty argument array is
            // passed because the query has no parameters.
            return MyConnect.Instance.CeExecuteReaderHatali(clsTools.MyConnect, "SELECT CNN, BARKOD, COM, HIZLI_FRM FROM PARAM", CommandType.Text, out hata, new KomutArgumanlari_[] { });
        }

        [Fact]
        public void Ayar_yokken_giris_ekrani_hata_alir()
        {
            Ui.YerelDosyayiSil();
            string hata;
            DataTable tablo = GirisEkraniOkur(out hata);
            // Without saved settings the call still returns a table, only empty, and reports the
            // failure through hata alone.
            Assert.Equal(0, tablo.Rows.Count);
            Assert.False(string.IsNullOrEmpty(hata));
        }

        [Fact]
        public void Kaydedilen_parametreleri_giris_ekrani_ve_form_geri_okur()
        {
            Ui.YerelDosyayiSil();
            Ui.Mesajlar.Clear();
            Ui.Run(() =>
            {
                frmParametre frm = new frmParametre();
                frm.Show();
                ((TextBox)Ui.Field(frm, "txtBaglanti")).Text = "Data Source=127.0.0.1,14330;User ID=sa;Password=x";
                ((ComboBox)Ui.Field(frm, "cmbBarkodOkuyucu")).SelectedIndex = 1;
                ((TextBox)Ui.Field(frm, "txtCom")).Text = "/dev/pts/3";
                ((CheckBox)Ui.Field(frm, "chkHizliFrm")).Checked = true;
                Ui.Invoke(frm, "mnKaydet_Click", null, null);
            });
            Assert.Contains("Parametreler Kaydedildi.\nProgramı yeniden başlatınız.", Ui.Mesajlar);

            string hata;
            DataTable tablo = GirisEkraniOkur(out hata);
            // After a successful save, hata is the empty string rather than null.
            Assert.Equal("", hata);
            Assert.Equal(1, tablo.Rows.Count);
            Assert.Equal("Data Source=127.0.0.1,14330;User ID=sa;Password=x", tablo.Rows[0][0]);
            // BARKOD stores the combo box index, and index 1 is expected to map to
            // TerminalTipleri.Intermec.
            Assert.Equal(clsTools.TerminalTipleri.Intermec, (clsTools.TerminalTipleri)tablo.Rows[0][1]._ToIntegerR());
            Assert.Equal("/dev/pts/3", tablo.Rows[0][2]);
            Assert.True(tablo.Rows[0][3]._ToBooleanR());

            // A new frmParametre, once shown, is expected to load the saved values back into its
            // controls.
            Ui.Run(() =>
            {
                frmParametre frm = new frmParametre();
                frm.Show();
                Assert.Equal("Data Source=127.0.0.1,14330;User ID=sa;Password=x", ((TextBox)Ui.Field(frm, "txtBaglanti")).Text);
                Assert.Equal(1, ((ComboBox)Ui.Field(frm, "cmbBarkodOkuyucu")).SelectedIndex);
                frm.Close();
            });
        }
    }
}
