// Stand-in for SQL Server Compact (System.Data.SqlServerCe), the terminal's local settings file:
// only the members the program calls, handing the work on to SQLite through Mono.Data.Sqlite.
// The Windows-style Data Source (...\data\LANRERO.sdf) is mapped to the same path on this machine;
// like SQL Server Compact, a connection to a missing file fails and CreateDatabase makes a new one.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Maps the SQL Server Compact classes onto SQLite. The engine and the connection take the file
    /// path from Data Source, and commands rewrite identity columns to INTEGER. Calistir wraps each
    /// SQLite failure in SqlCeException, so callers catch a single exception type.
    /// </summary>
    public class SqlCeException : Exception
    {
        public SqlCeException(string message, Exception inner) : base(message, inner)
        {
            Source = "SQL Server Compact ADO.NET Data Provider";
        }
    }

    public class SqlCeEngine
    {
        readonly string dosya;

        public SqlCeEngine(string connectionString)
        {
            dosya = SqlCeConnection.DosyaYolu(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(dosya))
                throw new SqlCeException("The database file already exists. [ " + dosya + " ]", null);
            SqliteConnection.CreateFile(dosya);
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Baglanti;
        readonly string dosya;

        public SqlCeConnection(string connectionString)
        {
            dosya = DosyaYolu(connectionString);
            Baglanti = new SqliteConnection("Data Source=" + dosya);
        }

        internal static string DosyaYolu(string connectionString)
        {
            DbConnectionStringBuilder ayarlar = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object kaynak;
            if (!ayarlar.TryGetValue("Data Source", out kaynak))
                throw new SqlCeException("The connection string has no Data Source.", null);
            // Backslashes become slashes so the Windows-style path opens here, while SQL Server
            // Compact uses the path as given.
            return kaynak.ToString().Replace('\\', '/');
        }

        public ConnectionState State { get { return Baglanti.State; } }

        public void Open()
        {
            if (!File.Exists(dosya))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + dosya + " ]", null);
            SqlCeCommand.Calistir(() => { Baglanti.Open(); return 0; });
        }

        public void Close()
        {
            Baglanti.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(SqlCeCommand.Calistir(() => Baglanti.BeginTransaction()));
        }

        public void Dispose()
        {
            Baglanti.Dispose();
        }
    }

    public class SqlCeTransaction
    {
        internal readonly SqliteTransaction Islem;

        internal SqlCeTransaction(SqliteTransaction islem)
        {
            Islem = islem;
        }

        public void Commit()
        {
            SqlCeCommand.Calistir(() => { Islem.Commit(); return 0; });
        }

        public void Rollback()
        {
            SqlCeCommand.Calistir(() => { Islem.Rollback(); return 0; });
        }
    }

    public class SqlCeCommand : IDisposable
    {
        // SQL Server Compact's "int IDENTITY" key is SQLite's rowid key.
        static readonly Regex kimlik = new Regex(@"\bint\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", RegexOptions.IgnoreCase);
        readonly SqliteCommand komut;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            // The IDENTITY seed and increment are dropped in the rewrite, so keys do not follow
            // the declared seed and step as they do in SQL Server Compact.
            komut = new SqliteCommand(kimlik.Replace(commandText, "INTEGER"), connection.Baglanti);
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection)
        {
            komut.Transaction = transaction.Islem;
        }

        /// <summary>
        /// CommandType is stored but never read, so TableDirect has no effect, unlike SQL Server
        /// Compact, which opens the named table.
        /// </summary>
        public CommandType CommandType { get; set; }

        public SqliteParameterCollection Parameters { get { return komut.Parameters; } }

        public int ExecuteNonQuery()
        {
            return Calistir(() => komut.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return Calistir(() => komut.ExecuteScalar());
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(Calistir(() => komut.ExecuteReader()));
        }

        public void Dispose()
        {
            komut.Dispose();
        }

        internal static T Calistir<T>(Func<T> islem)
        {
            try
            {
                return islem();
            }
            catch (SqlCeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }
    }

    public class SqlCeDataReader : DbDataReader
    {
        readonly DbDataReader okuyucu;

        internal SqlCeDataReader(DbDataReader okuyucu)
        {
            this.okuyucu = okuyucu;
        }

        public override object this[int ordinal] { get { return okuyucu[ordinal]; } }
        public override object this[string name] { get { return okuyucu[name]; } }
        public override int Depth { get { return okuyucu.Depth; } }
        public override int FieldCount { get { return okuyucu.FieldCount; } }
        public override bool HasRows { get { return okuyucu.HasRows; } }
        public override bool IsClosed { get { return okuyucu.IsClosed; } }
        public override int RecordsAffected { get { return okuyucu.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return okuyucu.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return okuyucu.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return okuyucu.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return okuyucu.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return okuyucu.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return okuyucu.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return okuyucu.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return okuyucu.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return okuyucu.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return okuyucu.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return okuyucu.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return okuyucu.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return okuyucu.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return okuyucu.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return okuyucu.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return okuyucu.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return okuyucu.GetName(ordinal); }
        public override int GetOrdinal(string name) { return okuyucu.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return okuyucu.GetSchemaTable(); }
        public override string GetString(int ordinal) { return okuyucu.GetString(ordinal); }
        public override object GetValue(int ordinal) { return okuyucu.GetValue(ordinal); }
        public override int GetValues(object[] values) { return okuyucu.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return okuyucu.IsDBNull(ordinal); }
        public override bool NextResult() { return okuyucu.NextResult(); }
        public override bool Read() { return okuyucu.Read(); }
        public override void Close() { okuyucu.Close(); }
    }
}
