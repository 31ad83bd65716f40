/*
 * Static settings and helpers shared across the program: the logged-in user, connection strings,
 * the reader type, decimal separator characters, list-to-table conversion, compact integer
 * encodings of time and date, and readers for the current DataGrid row. The DataGrid readers
 * expect a current row, which GridKontrol checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using EVSAZO.Kullanici;

namespace EVSAZO
{
    public static class clsTools
    {
        public enum TerminalTipleri
        {
            Motorola_9200 = 0,
            Intermec = 1,
            /// <summary>
            /// All Honeywell variant names share the value 2, so any of them compares equal to
            /// Honeywell and parses to the same reader type.
            /// </summary>
            Honeywell = 2, Honeywell_S60 = 2, HONEYWELL_S60 = 2, Honeywell_70e = 2, Honeywell_SRLT_60 = 2, Honeywell_S60_9002 = 2,
            Honeywell_Dolphin_6100 = 2, Honey_S60 = 2, HoneWell = 2, Handheld = 2, HSM = 2
        }

        /// <summary>
        /// Explicit values: LotNo 1, GelenMiktar 2, DagitilanMiktar 3, OnaylananMiktar 4 and SKT 6.
        /// No name has the value 5.
        /// </summary>
        public enum TabloKolonAdlari { LotNo = 1, GelenMiktar, DagitilanMiktar, OnaylananMiktar, SKT = 6 }

        public static clsUser User { get; set; }
        public static string YouConnect { get; set; }
        public static TerminalTipleri BarkodOkuyucu { get; set; }
        public static string Com { get; set; }
        public static bool HizliFrm { get; set; }

        public static string Path
        {
            get { return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public static string MyConnect
        {
            // Points to data\LANRERO.sdf beside the running assembly; this is the file that
            // clsHafizaIslemi works on.
            get { return "Data Source=" + Path + @"\data\LANRERO.sdf"; }
        }

        /// <summary>Kullanıcı adı yerine yazıldığında bağlantı parametreleri ekranını açan anahtar kelime.</summary>
        public static string DbConfig
        {
            get { return "LANRERO_PARAM"; }
        }

        public static char AnaChar
        {
            // The first character of the current culture's decimal separator. YanChar is the other
            // one of comma and period, so ',' here gives '.' there.
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]; }
        }

        public static char YanChar
        {
            get { return AnaChar == ',' ? '.' : ','; }
        }

        /// <summary>
        /// Makes one column per public instance property, with Nullable types unwrapped to their
        /// underlying type. Null property values are stored as DBNull. An empty list gives a table
        /// with columns and no rows.
        /// </summary>
        public static DataTable ToDataTable<T>(this List<T> liste)
        {
            DataTable tablo = new DataTable(typeof(T).Name);
            PropertyInfo[] ozellikler = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo ozellik in ozellikler)
                tablo.Columns.Add(ozellik.Name, Nullable.GetUnderlyingType(ozellik.PropertyType) ?? ozellik.PropertyType);
            foreach (T kayit in liste)
            {
                DataRow satir = tablo.NewRow();
                foreach (PropertyInfo ozellik in ozellikler)
                    satir[ozellik.Name] = ozellik.GetValue(kayit, null) ?? DBNull.Value;
                tablo.Rows.Add(satir);
            }
            return tablo;
        }

        /// <summary>SSDDss biçiminde saklanan saati "SS:DD" olarak verir.</summary>
        public static string SayiyiSaate(int sayi)
        {
            // 143059 gives 14 and 30, so the result is "14:30". The seconds are dropped.
            return string.Format("{0:00}:{1:00}", sayi / 10000, sayi / 100 % 100);
        }

        public static int SaatiSayiya(int saat, int dakika, int saniye)
        {
            // The reverse packing: 14, 30 and 59 give 143059.
            return saat * 10000 + dakika * 100 + saniye;
        }

        public static int TarihiSayiya(DateTime tarih)
        {
            // Packs a date as an eight-digit year, month and day number, so later dates give
            // larger numbers.
            return tarih.Year * 10000 + tarih.Month * 100 + tarih.Day;
        }

        public static bool GridKontrol(this DataGrid grid)
        {
            // The checks run left to right, so the BindingContext is indexed only when a
            // DataSource exists and a row is selected.
            return grid.BindingContext != null && grid.DataSource != null && grid.CurrentRowIndex > -1
                && grid.BindingContext[grid.DataSource, grid.DataMember].Count > 0;
        }

        public static string Veri_Getir(this DataGrid grid, int kolon)
        {
            // Reads the cell at the current row. CurrentRowIndex is only known to be valid after
            // GridKontrol returns true.
            return grid[grid.CurrentRowIndex, kolon]._ToString();
        }

        public static string Veri_Getir_String(this DataGrid grid, int kolon)
        {
            return grid.Veri_Getir(kolon);
        }

        public static int Veri_Getir_Int(this DataGrid grid, int kolon)
        {
            return grid[grid.CurrentRowIndex, kolon]._ToIntegerR();
        }

        public static double Veri_Getir_Double(this DataGrid grid, int kolon)
        {
            return grid[grid.CurrentRowIndex, kolon]._ToDoubleR();
        }

        public static DateTime Veri_Getir_DateTime(this DataGrid grid, int kolon)
        {
            return grid[grid.CurrentRowIndex, kolon]._ToDateTimeR();
        }
    }
}
