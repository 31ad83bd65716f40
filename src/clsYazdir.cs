/*
 * Builds plain-text slips for a warehouse transfer or a sales order from database rows and sends
 * them to a serial printer. Callers reach one shared instance through Ornekle. FisYazdir opens the
 * port named by clsTools.Com and picks AmbarTransfer or SatisSiparisi by its nereden argument. It
 * passes the text through Turkceyecevir, writes it and closes the port. Failures in port setup,
 * opening or closing come back as message strings, while failures while building or writing the
 * text are rethrown after the port is closed.
 */
using System;
using System.IO.Ports;

namespace EVSAZO
{
    class clsYazdir
    {
        /// <summary>
        /// Lock object that guards the lazy creation of __ornek, so concurrent first calls to
        /// Ornekle still share one instance.
        /// </summary>
        static object __kilit = new object();
        private static clsYazdir __ornek;
        /// <summary>
        /// Every call takes the lock, even after the instance exists, before returning the single
        /// shared object.
        /// </summary>
        public static clsYazdir Ornekle
        {
            get
            {
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsYazdir();
                    }
                    return __ornek;
                }
            }
        }
        /// <summary>
        /// nereden 0 prints a warehouse transfer using _GC, and 1 prints a sales order that ignores
        /// _GC. Any other value opens and closes the port without writing and still returns "OK".
        /// </summary>
        public string FisYazdir(int ID, int nereden, int _GC)
        {
            SerialPort Port;
            try
            {
                // 9600 baud, no parity, 8 data bits, one stop bit. If the constructor rejects
                // clsTools.Com, the message is returned rather than thrown.
                Port = new SerialPort(clsTools.Com, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                Port.Handshake = Handshake.None;
            }
            catch (Exception ex)
            {
                return "Mobil yazıcı portu tanımlı değil! Sebep:" + ex.Message;
            }
            try
            {
                if (!Port.IsOpen) Port.Open();
            }
            catch (Exception ex)
            {
                return "Mobil yazıcı portu açılamadı! Sebep:" + ex.Message;
            }
            try
            {
                if (nereden == 0)
                    Port.WriteLine(Turkceyecevir(AmbarTransfer(ID, _GC)));
                else if (nereden == 1)  //satis 
                    Port.WriteLine(Turkceyecevir(SatisSiparisi(ID)));
            }
            catch
            {
                // Closing before the bare rethrow keeps a failed query or write from leaving the
                // port open, and the original exception and stack trace reach the caller.
                if (Port.IsOpen) Port.Close();
                throw;
            }
            try
            {
                if (Port.IsOpen) Port.Close();
            }
            catch (Exception ex)
            {
                return "Yazıcı portu kapatılırken bir sorun oluştu. Sebep:" + ex.Message;
            }
            return "OK";
        }
        /// <summary>
        /// Builds a slip 47 characters wide. G_C 0 prints the receiving time and the receiving
        /// staff name (column 5); any other value prints the sending time and the sending staff
        /// name (column 6).
        /// </summary>
        string AmbarTransfer(int ID, int G_C)
        {
            string metin = "-----------------------------------------------\n";
            string onaylayan1 = "";
            string onaylayan2 = "";
            // Header columns are read by position: 0 slip number, 1 date, 2 integer time, 3 source
            // warehouse, 4 target warehouse, 5 receiving staff, 6 sending staff, 7 receive time, 8
            // send time. Firm-specific tables carry the firm code in their names, while the
            // warehouse and user tables are shared.
            System.Data.DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FIS_NO, TARIH, SAAT, AM1.ACIKLAMASI, AM2.ACIKLAMASI, KL2.UNVAN, KL1.UNVAN, FB.ALINMA_ZAMANI, FB.GONDERI_ZAMANI FROM LANRERO_{0}_FBASLIK AS FB LEFT OUTER JOIN LANRERO_AMBARLAR AM1 ON FB.AMBAR_ID1 = AM1.ID LEFT OUTER JOIN LANRERO_AMBARLAR AS AM2 ON FB.AMBAR_ID2=AM2.ID LEFT OUTER JOIN LANRERO_KULLANICILAR AS KL1 ON FB.GONDEREN_PERSONEL_ID = KL1.ID LEFT OUTER JOIN LANRERO_KULLANICILAR AS KL2 ON FB.TESLIM_ALACAK_PERSONEL_ID = KL2.ID WHERE FB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID));
            // Filtered by ID, so normally one row. With no row the header and column titles are
            // skipped and both staff names stay empty.
            for (int i = 0; i < tablo.Rows.Count; i++)
            {
                metin += string.Format("FİŞ NO        : {0}\n", ((object)tablo.Rows[i][0]).ToString().ToUpper());
                metin += string.Format("TARİH         : {0} - {1}\n", tablo.Rows[i][1]._ToDateTimeR().ToString("dd/MM/yyyy"), clsTools.SayiyiSaate(tablo.Rows[i][2]._ToIntegerR()));
                metin += string.Format("TRANSFER      : {0} ==> {1}\n", ((object)tablo.Rows[i][3]).ToString().ToUpper(), ((object)tablo.Rows[i][4]).ToString().ToUpper());
                // Both labels are 14 characters, so the colon lines up with the other header rows.
                metin += string.Format("{0}: {1}\n", G_C == 0 ? "ALINMA ZAMANI " : "GÖNDERİ ZAMANI", G_C == 0 ? tablo.Rows[i][7]._ToDateTimeR().ToString("dd/MM/yyyy HH:mm") : tablo.Rows[i][8]._ToDateTimeR().ToString("dd/MM/yyyy HH:mm"));
                onaylayan1 = ((object)tablo.Rows[i][5]).ToString();
                onaylayan2 = ((object)tablo.Rows[i][6]).ToString();
                metin += "URUN ADI                          ADET   BIRIM \n";
                metin += "-------------------------------- ------ -------\n";
            }
            System.Data.DataTable tablo1 = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MZ.ACIKLAMASI, FS.MIKTAR, MB.KODU FROM LANRERO_{0}_FSATIR AS FS LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID WHERE BASLIK_ID = {1} AND FS.TURU = 51", clsTools.User.firmaBilgileri.FirmaKodu, ID));
            // Padding and then cutting gives fixed widths: a name becomes exactly 32 characters
            // and the quantity 7. For example, "VIDA" gains 28 spaces, and a 50-character name
            // keeps only its first 32.
            for (int i = 0; i < tablo1.Rows.Count; i++)
                metin += string.Format("{0} {1} {2}\n", ((object)tablo1.Rows[i][0]).ToString().PadRight(40, ' ').Substring(0, 32), tablo1.Rows[i][1]._ToString().PadRight(10, ' ').Substring(0, 7), tablo1.Rows[i][2]._ToString());
            metin += "-----------------------------------------------\n";
            metin += "-----------------------------------------------\n";
            metin += G_C == 0 ? "-------------TESLİM ALAN PERSONEL--------------\n" : "---------------GÖNDEREN PERSONEL---------------\n";
            // Centers the name on a 47-character line. A 13-character name gives (47-13)/2 = 17
            // dashes per side. A name longer than 47 makes yer negative, so the string constructor
            // throws, and FisYazdir rethrows after closing the port.
            int yer = (47 - (G_C == 0 ? onaylayan1 : onaylayan2).Length) / 2;
            metin += G_C == 0 ? string.Format("{0}{1}{2}\n", new string('-', yer), onaylayan1, new string('-', yer)) : string.Format("{0}{1}{2}\n", new string('-', yer), onaylayan2, new string('-', yer));
            metin += "-----------------------------------------------\n";
            metin += "-------------------  İMZA  --------------------\n";
            metin += "------|                                 |------\n";
            metin += "------|                                 |------\n";
            metin += "------|                                 |------\n";
            metin += "------|                                 |------\n";
            metin += "------|                                 |------\n";
            metin += "-----------------------------------------------\n";
            // Two blank lines, then the escape byte 0x1B followed by 'm', sent as a printer
            // control sequence at the end of the slip.
            metin += "\n\n\x1b" + "m";
            return metin;
        }
        /// <summary>
        /// Maps Turkish letters to ASCII lookalikes one character at a time.
        /// </summary>
        string Turkceyecevir(string deger)
        {
            deger = deger.Replace('Ğ', 'G');
            deger = deger.Replace('Ş', 'S');
            deger = deger.Replace('Ü', 'U');
            deger = deger.Replace('İ', 'I');
            deger = deger.Replace('Ö', 'O');
            deger = deger.Replace('Ç', 'C');
            deger = deger.Replace('ğ', 'g');
            deger = deger.Replace('ş', 's');
            deger = deger.Replace('ü', 'u');
            deger = deger.Replace('ı', 'i');
            deger = deger.Replace('ö', 'o');
            deger = deger.Replace('ç', 'c');
            deger = deger.Replace('ç', 'c');
            deger = deger.Replace('ü', 'u');
            deger = deger.Replace('ö', 'o');
            deger = deger.Replace('Ç', 'C');
            deger = deger.Replace('Ü', 'U');
            deger = deger.Replace('Ö', 'O');
            // Runs after the letter mapping so that every \n the builders emit is sent to the
            // printer as CR LF.
            deger = deger.Replace("\n", "\r\n");
            return deger;
        }
        /// <summary>
        /// Unlike the transfer slip, the line query here has no TURU filter. Header columns are 0
        /// slip number, 1 date, 2 time, 3 warehouse, 4 customer account.
        /// </summary>
        string SatisSiparisi(int ID)
        {
            string metin = "-----------------------------------------------\n";

            System.Data.DataTable tablo = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT FIS_NO, TARIH, SAAT, AM1.ACIKLAMASI, CR.ACIKLAMASI FROM LANRERO_{0}_SIPARIS_B AS FB LEFT OUTER JOIN LANRERO_AMBARLAR AM1 ON FB.AMBAR_ID = AM1.ID LEFT OUTER JOIN LANRERO_{0}_CARILER AS CR ON FB.CARI_ID = CR.ID WHERE FB.ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID));

            for (int i = 0; i < tablo.Rows.Count; i++)
            {

                metin += string.Format("FİŞ NO    : {0}\n", ((object)tablo.Rows[i][0]).ToString().ToUpper());
                metin += string.Format("TARİH     : {0} - {1}\n", tablo.Rows[i][1]._ToDateTimeR().ToString("dd/MM/yyyy"), clsTools.SayiyiSaate(tablo.Rows[i][2]._ToIntegerR()));
                metin += string.Format("CARİ      : {0}\n", tablo.Rows[i][4]._ToString().ToUpper());
                metin += string.Format("AMBAR     : {0}\n", ((object)tablo.Rows[i][3]).ToString().ToUpper());
                metin += "URUN ADI              MKT   BRM   FYT    TUTAR \n";
                metin += "-------------------- ----- ----- ----- --------\n";
            }
            System.Data.DataTable tablo1 = MyConnect.Instance.ExecuteReader(clsTools.YouConnect, string.Format("SELECT MZ.ACIKLAMASI, FS.MIKTAR, MB.KODU, FS.BIRIM_FIYAT, FS.TUTAR FROM LANRERO_{0}_SIPARIS_S AS FS LEFT OUTER JOIN LANRERO_{0}_MALZEME AS MZ ON FS.ITEM_ID = MZ.ID LEFT OUTER JOIN LANRERO_{0}_MALZEME_BIRIMI AS MB ON FS.BIRIM_ID = MB.ID WHERE BASLIK_ID = {1}", clsTools.User.firmaBilgileri.FirmaKodu, ID));
            for (int i = 0; i < tablo1.Rows.Count; i++)
                metin += string.Format("{0} {1} {2} {3} {4}\n", ((object)tablo1.Rows[i][0]).ToString().PadRight(30, ' ').Substring(0, 21), tablo1.Rows[i][1]._ToString().PadRight(10, ' ').Substring(0, 6), tablo1.Rows[i][2]._ToString().PadRight(10, ' ').Substring(0, 6), tablo1.Rows[i][3]._ToDoubleR().ToString("n").PadRight(6, ' '), tablo1.Rows[i][4]._ToDoubleR().ToString("n").PadRight(6, ' '));
            metin += "-----------------------------------------------\n";
            metin += "\n\n\x1b" + "m";
            return metin;
        }
    }
}
