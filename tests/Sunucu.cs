// Test helper: starts the SQL Server stand-in on a free port with a fresh database file (the project's
// schema, no rows), points the program at it, and puts the rows a test needs into it.
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EVSAZO;

namespace LANRERO.Tests
{
    /// <summary>
    /// Owns one SqlServer.exe child process and its database file for one test. The constructor
    /// overwrites the program-wide clsTools.YouConnect, so the most recent instance is the one
    /// program code connects to.
    /// </summary>
    sealed class Sunucu : IDisposable
    {
        readonly Process surec;
        readonly string dosya;
        public readonly string Baglanti;

        public Sunucu()
        {
            // Port 0 makes the OS choose a free loopback port; the listener is stopped at once so
            // the child can bind that number.
            TcpListener bos = new TcpListener(IPAddress.Loopback, 0);
            bos.Start();
            int port = ((IPEndPoint)bos.LocalEndpoint).Port;
            bos.Stop();
            // A new GUID per instance keeps each test's database file apart in the temp folder.
            dosya = Path.Combine(Path.GetTempPath(), "lanrero-test-" + Guid.NewGuid().ToString("N") + ".db");
            string klasor = Path.GetDirectoryName(typeof(Sunucu).Assembly.Location);
            surec = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(klasor, "SqlServer.exe"), port, dosya))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the child's first output line; end of output or a line not starting
            // with "listening" means it never became ready.
            string satir = surec.StandardOutput.ReadLine();
            if (satir == null || !satir.StartsWith("listening"))
                throw new InvalidOperationException("SQL Server stand-in did not start");
            // The 5-second Connect Timeout bounds how long a call waits once the process is gone.
            Baglanti = string.Format("Data Source=127.0.0.1,{0};Initial Catalog=LANRERO;User ID=sa;Password=x;Connect Timeout=5;", port);
            clsTools.YouConnect = Baglanti;
        }

        /// <summary>Runs T-SQL on the stand-in directly (test data).</summary>
        public void Calistir(string tsql)
        {
            // Each call opens its own connection, so every batch is a separate round trip and
            // several semicolon-separated statements run in one ExecuteNonQuery.
            using (SqlConnection baglanti = new SqlConnection(Baglanti))
            using (SqlCommand komut = new SqlCommand(tsql, baglanti))
            {
                baglanti.Open();
                komut.ExecuteNonQuery();
            }
        }

        public object Deger(string tsql)
        {
            using (SqlConnection baglanti = new SqlConnection(Baglanti))
            using (SqlCommand komut = new SqlCommand(tsql, baglanti))
            {
                baglanti.Open();
                // ExecuteScalar returns the first column of the first row, or null when the query
                // yields no rows.
                return komut.ExecuteScalar();
            }
        }

        /// <summary>Firm 001, warehouse 1 (addressed or not), user 1 "depo"/"123"; then the login code runs.</summary>
        public void GirisYap(bool adresliDepo = false)
        {
            Calistir("INSERT INTO LANRERO_FIRMALAR (ID, KODU, FIRMA_UNVANI) VALUES (1, '001', 'DENEME FİRMASI')");
            // Warehouse 2 is the other end of every transfer the tests build; the user row's
            // DEPO_ID 1 makes warehouse 1 the user's own.
            Calistir("INSERT INTO LANRERO_AMBARLAR (ID, KODU, ACIKLAMASI, FIRMA_ID, ADRESLEMELI_TAKIP) VALUES (1, 'MRK', 'MERKEZ DEPO', 1, " + (adresliDepo ? 1 : 0) + ")");
            Calistir("INSERT INTO LANRERO_AMBARLAR (ID, KODU, ACIKLAMASI, FIRMA_ID, ADRESLEMELI_TAKIP) VALUES (2, 'SUB', 'ŞUBE DEPO', 1, 0)");
            Calistir("INSERT INTO LANRERO_KULLANICILAR (ID, KULLANICI_ADI, SIFRESI, UNVAN, DURUMU, FIRMA_ID, DEPO_ID, TURU) VALUES (1, 'depo', '123', 'DEPO SORUMLUSU', 1, 1, 1, 1)");
            Calistir("INSERT INTO LANRERO_GENEL_PARAMETRELER (VIRGULDENSONRAHANE, NEGATIF_STOK_KONTROLU, LOT_TAKIBINDE_TARIH_KONTROLU_OLACAK) VALUES (2, 0, 0)");
            // Login runs only after the rows it reads exist; a false result throws so no screen
            // opens.
            if (!EVSAZO.Kullanici.clsKullanicilar.Ornekle.sistemLogin("depo", "123"))
                throw new InvalidOperationException("login failed");
        }

        public void Dispose()
        {
            // Clearing the pools closes idle connections before the process they point at is
            // killed.
            SqlConnection.ClearAllPools();
            if (!surec.HasExited)
                surec.Kill();
            // Waiting for exit before deleting lets the process release the database file.
            surec.WaitForExit();
            if (File.Exists(dosya))
                File.Delete(dosya);
        }
    }
}
