/*
 * Checks that a scan reaches a reader only while that reader is listening. The first test drives
 * the API wrapper through init, a read request and termination, and expects only the scan made
 * during the request. The second opens one reader, then another, and expects scans to go to
 * whichever was opened last, returning to the first once the second closes.
 */
using System;
using System.Collections.Generic;
using EVSAZO;
using EVSAZO.OrtakClasslar;
using HSM.Embedded.Decoding;
using Intermec.DataCollection;
using Symbol;
using Symbol.Barcode;
using Xunit;

namespace LANRERO.Tests
{
    public class TarayiciTests
    {
        [Fact]
        public void Symbol_okuyucusu_okuma_istegi_varken_satiri_alir()
        {
            API api = new API();
            List<string> okunanlar = new List<string>();
            Ui.Run(() =>
            {
                api.InitReader();
                // Each notify pulls the next reader data and keeps its text only when the result
                // is SUCCESS.
                api.AttachReadNotify((s, e) => { ReaderData veri = api.Reader.GetNextReaderData(); if (veri.Result == Results.SUCCESS) okunanlar.Add(veri.Text); });
            });
            // Scanned after init but before StartRead, so it must not be collected.
            Ui.Scan("8690000000011");
            Ui.Run(() => api.StartRead(false));
            Ui.Scan("8690000000028");
            Ui.Run(() => api.TermReader());
            // Sent after TermReader and expected to be lost.
            Ui.Scan("8690000000035");
            Assert.Equal(new[] { "8690000000028" }, okunanlar);
        }

        [Fact]
        public void Yeni_ekranin_okuyucusu_acilinca_oncekine_satir_gitmez()
        {
            List<string> eski = new List<string>(), yeni = new List<string>();
            BarcodeReader okuyucu = null;
            DecodeComponent bilesen = null;
            Ui.Run(() =>
            {
                clsIntermec.Instance.barkodAyarlayici(out okuyucu);
                // The buffer carries a carriage return; replacing it and trimming leaves the bare
                // code.
                okuyucu.BarcodeRead += (s, e) => eski.Add(e.strDataBuffer.Replace('\r', ' ').Trim());
            });
            Ui.Scan("A1");
            Ui.Run(() =>
            {
                bilesen = new DecodeComponent();
                clsHoneywell_S60.Instance.barkodAyarlayici(bilesen);
                bilesen.DecodeEvent += (s, e) => yeni.Add(e.Message);
            });
            Ui.Scan("B2");
            Ui.Run(() => clsHoneywell_S60.Instance.barkodKapatici(bilesen));
            // Comes after the second component is closed, so it lands in the first reader's list
            // again.
            Ui.Scan("C3");
            Ui.Run(() => clsIntermec.Instance.barkodKapatici(okuyucu));
            Assert.Equal(new[] { "A1", "C3" }, eski);
            Assert.Equal(new[] { "B2" }, yeni);
        }
    }
}
