/*
 * Builds and inspects the local SQL Server Compact database that the rest of the program queries
 * through MyConnect.Instance. Ornekle hands out one shared instance. DataBaseOlustur makes the
 * data folder, removes the existing LANRERO.sdf and creates a new database from
 * clsTools.MyConnect. It then calls TablolariOlustur to add the PARAM, CARI, URUN, BARKOD and
 * AMBAR tables and their indexes, and tabloKontrol lists the tables and columns that result.
 */
using System.IO;
using System.Data;
using System.Data.SqlClient;

namespace EVSAZO
{
    #region Veritabanı - sınıfı

    public sealed class clsVeriTabani
    {

        /// <summary>
        /// Created lazily on first access and guarded by __kilit.
        /// </summary>
        private static clsVeriTabani __ornek;
        private static readonly object __kilit = new object();

        /// <summary>
        /// Database sınıfının üretilmiş bir nesne örneği alır veya sınıfın yeni bir nesne örneğini oluşturur.
        /// </summary>
        public static clsVeriTabani Ornekle
        {
            get
            {
                // The null check and the creation both run under the lock, so two threads calling
                // at once cannot each build an instance.
                lock (__kilit)
                {
                    if (__ornek == null)
                    {
                        __ornek = new clsVeriTabani();
                    }

                    return __ornek;
                }
            }
        }

        public bool DataBaseOlustur()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(clsTools.Path + @"\data");

            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            // The old database file is deleted first, so all data it held is lost on each call.
            if (File.Exists(clsTools.Path + @"\data\LANRERO.sdf"))
            {
                File.Delete(clsTools.Path + @"\data\LANRERO.sdf");
            }

            // CreateDatabase writes a new, empty database for this connection string, and the
            // tables are added only afterwards.
            System.Data.SqlServerCe.SqlCeEngine engine = new System.Data.SqlServerCe.SqlCeEngine(clsTools.MyConnect);
            engine.CreateDatabase();
            return TablolariOlustur();
        }

        private bool TablolariOlustur()
        {
            // Statements run one at a time in this order, and each CREATE INDEX comes after the
            // table it refers to, which must already exist.
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE TABLE PARAM (ID int IDENTITY PRIMARY KEY, CNN nvarchar(1000), BARKOD int, COM nvarchar(10), HIZLI_FRM bit)", CommandType.Text);

            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE TABLE CARI(CARI_ID int, KODU nvarchar(50),UNVAN nvarchar(250), BAKIYE float, KARALISTE bit)", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxCARI_KODU ON CARI (KODU)", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxCARI_UNVAN ON CARI (UNVAN)", CommandType.Text);

            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE TABLE URUN (URUNREF int, GRUP nvarchar(25), KODU nvarchar(25), CINSI nvarchar(51))", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxURUN_GRUP ON URUN (GRUP)", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxURUN_CINSI ON URUN (CINSI)", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxURUN_KOD ON URUN (KODU)", CommandType.Text);

            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE TABLE BARKOD (URUNREF int, BIRIM_ID int, BARKOD nvarchar(25), BIRIM_KODU nvarchar(25), CARPAN1 float, CARPAN2 float)", CommandType.Text);
            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE INDEX inxBARKOD_BARKOD ON BARKOD (BARKOD)", CommandType.Text);

            MyConnect.Instance.CeExecuteNonQuery(clsTools.MyConnect, "CREATE TABLE AMBAR (AID int, ACIKLAMA nvarchar(50))", CommandType.Text);

            // Returns true once the last statement has run, and the result of each statement is
            // not examined.
            return true;
        }

        public DataTable tabloKontrol()
        {
            // The left outer join keeps a table that has no columns as one row with a null column
            // name, and rows are sorted by table and then by column.
            return MyConnect.Instance.CeExecuteReader(clsTools.MyConnect, "SELECT tb.TABLE_NAME as name, cl.COLUMN_NAME as name FROM INFORMATION_SCHEMA.TABLES as tb left outer join INFORMATION_SCHEMA.COLUMNS as cl on tb.TABLE_NAME = cl.TABLE_NAME order by tb.TABLE_NAME, cl.COLUMN_NAME", CommandType.Text);
        }

    }
    #endregion

}
