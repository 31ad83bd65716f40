// Stand-in for Microsoft SQL Server: runs T-SQL batches and stored procedures on one SQLite file
// (through Mono.Data.Sqlite) and turns the answers into SQL Server-typed result sets.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    class Param
    {
        public string Name;
        public string Type;
        public object Value;
    }

    class Column
    {
        public string Name;
        public string Type;
    }

    class Result
    {
        public List<Column> Columns; // null: no result set, only a DONE
        public List<object[]> Rows;
        public byte CurCmd;
        public long Count;
        public bool HasCount;
    }

    class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    // UPPER as SQL Server does it on nvarchar (SQLite's own upper() leaves non-ASCII letters as they are)
    [SqliteFunction(Name = "UPPER", Arguments = 1, FuncType = FunctionType.Scalar)]
    class Upper : SqliteFunction
    {
        public override object Invoke(object[] args) { var s = args[0] as string; return s != null ? s.ToUpperInvariant() : args[0]; }
    }

    // LIKE as SQL Server's case-insensitive collation does it, also for non-ASCII letters (ş matches Ş), with [ ] sets
    [SqliteFunction(Name = "LIKE", Arguments = 2, FuncType = FunctionType.Scalar)]
    class Like : SqliteFunction
    {
        readonly Dictionary<string, Regex> patterns = new Dictionary<string, Regex>();

        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull) return null;
            string p = System.Convert.ToString(args[0], CultureInfo.InvariantCulture);
            Regex r;
            if (!patterns.TryGetValue(p, out r))
            {
                var sb = new StringBuilder("^");
                for (int i = 0; i < p.Length; i++)
                {
                    int close = p[i] == '[' ? p.IndexOf(']', i + 2) : -1;
                    if (close > 0) { sb.Append('[').Append(p.Substring(i + 1, close - i - 1).Replace("\\", "\\\\")).Append(']'); i = close; }
                    else sb.Append(p[i] == '%' ? ".*" : p[i] == '_' ? "." : Regex.Escape(p[i].ToString()));
                }
                patterns[p] = r = new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
            }
            return r.IsMatch(System.Convert.ToString(args[1], CultureInfo.InvariantCulture)) ? 1L : 0L;
        }
    }

    class Database : ISchema
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly SqliteConnection db;
        readonly object gate = new object();
        object owner;
        Dictionary<string, List<Column>> objects = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> procs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Database(string path, string schemaFile)
        {
            bool fresh = !File.Exists(path);
            if (fresh && (schemaFile == null || !File.Exists(schemaFile))) throw new Exception("no schema file to create " + path + " from (looked for db/schema.sql)");
            SqliteFunction.RegisterFunction(typeof(Upper));
            SqliteFunction.RegisterFunction(typeof(Like));
            db = new SqliteConnection("Data Source=" + path);
            db.Open();
            Exec("CREATE TABLE IF NOT EXISTS __tsql (name TEXT PRIMARY KEY COLLATE NOCASE, tsql TEXT)");
            Reload();
            if (!fresh) return;
            var batch = new List<string>();
            foreach (var line in File.ReadAllLines(schemaFile).Concat(new[] { "GO" }))
            {
                if (!line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { batch.Add(line); continue; }
                try { RunBatch(string.Join("\n", batch), new Dictionary<string, Param>(), new List<Result>()); }
                catch (SqlError) { } // already on standard error
                batch.Clear();
            }
        }

        // One session at a time works on the file: for one request, or from BEGIN to COMMIT/ROLLBACK.
        public void Enter(object who)
        {
            lock (gate)
            {
                // Waits at most 20 seconds and then throws 1222; SQL Server by default
                // (LOCK_TIMEOUT -1) waits without limit and lets sessions work side by side under
                // row locks, whereas here a single owner holds the whole file.
                var until = DateTime.UtcNow.AddSeconds(20);
                while (owner != null && owner != who)
                {
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(gate, left) && owner != null)
                        throw new SqlError(1222, "Lock request time out period exceeded.");
                }
                owner = who;
            }
        }

        public void Leave(object who)
        {
            lock (gate)
            {
                if (owner != who) return;
                owner = null;
                Monitor.PulseAll(gate);
            }
        }

        public void Exec(string sql)
        {
            using (var c = new SqliteCommand(sql, db)) c.ExecuteNonQuery();
        }

        // table and view columns with their SQL Server types; views' computed columns typed from their T-SQL
        void Reload()
        {
            objects = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
            procs.Clear();
            var tsql = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var names = new List<string[]>();
            using (var c = new SqliteCommand("SELECT name, tsql FROM __tsql", db))
            using (var r = c.ExecuteReader())
                while (r.Read()) tsql[r.GetString(0)] = r.GetString(1);
            using (var c = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%' AND name <> '__tsql' ORDER BY rowid", db))
            using (var r = c.ExecuteReader())
                while (r.Read()) names.Add(new[] { r.GetString(0), r.GetString(1) });
            foreach (var n in names)
            {
                var cols = new List<Column>();
                using (var c = new SqliteCommand("PRAGMA table_info([" + n[0] + "])", db))
                using (var r = c.ExecuteReader())
                    while (r.Read()) cols.Add(new Column { Name = r.GetString(1), Type = TSql.DeclaredType(r.IsDBNull(2) ? null : r.GetString(2)) });
                string text;
                if (n[1] == "view" && tsql.TryGetValue(n[0], out text))
                {
                    var t = TSql.Tokenize(text);
                    TSql.Clean(t);
                    var items = new TSql.Statement(t, this, p => null).Items;
                    if (items != null && items.Count == cols.Count)
                        for (int i = 0; i < cols.Count; i++) if (cols[i].Type == null) cols[i].Type = items[i].Type;
                }
                objects[n[0]] = cols;
            }
            foreach (var p in tsql) if (!objects.ContainsKey(p.Key)) procs[p.Key] = p.Value;
        }

        public string ColumnType(string obj, string column)
        {
            List<Column> cols;
            if (!objects.TryGetValue(obj, out cols)) return null;
            var c = cols.FirstOrDefault(x => string.Equals(x.Name, column, StringComparison.OrdinalIgnoreCase));
            return c == null ? null : c.Type;
        }

        public void RunBatch(string text, Dictionary<string, Param> prms, List<Result> results)
        {
            var t = TSql.Tokenize(text);
            TSql.Clean(t);
            foreach (var st in TSql.Split(t)) if (!Run(text, st, prms, results)) break;
        }

        public void RunProc(string name, Dictionary<string, Param> args, List<Result> results)
        {
            string text;
            if (!procs.TryGetValue(name, out text)) throw Fail(name, null, new SqlError(2812, "Could not find stored procedure '" + name + "'."));
            var t = TSql.Tokenize(text);
            TSql.Clean(t);
            var prms = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
            int i = 3, depth = 0;
            for (; i < t.Count && !(depth == 0 && t[i].Is("AS")); i++)
            {
                if (t[i].Is("(")) depth++;
                if (t[i].Is(")")) depth--;
                if (t[i].Kind != K.Param) continue;
                var p = new Param { Name = t[i].Text, Type = TSql.TypeName(t, i + 1, t.Count) };
                Param given;
                for (int j = i + 1; j + 1 < t.Count && t[j].Kind != K.Param && !t[j].Is("AS"); j++)
                    if (t[j].Is("=")) p.Value = Literal(t[j + 1].Is("-") && j + 2 < t.Count ? "-" + t[j + 2].Text : t[j + 1].Text, t[j + 1]);
                // Arguments the procedure does not declare are dropped, and declared parameters
                // with no default that get no argument stay null, where SQL Server raises errors
                // 8145 and 201. An argument that will not convert keeps its own value and type
                // instead of failing as SQL Server would.
                if (args.TryGetValue(p.Name, out given))
                {
                    try { p.Value = Convert(given.Value, p.Type ?? given.Type); }
                    catch (Exception) { p.Value = given.Value; p.Type = given.Type; }
                }
                prms[p.Name] = p;
            }
            var body = t.Skip(i + 1).ToList();
            while (body.Count > 0 && body[body.Count - 1].Is(";")) body.RemoveAt(body.Count - 1);
            if (body.Count > 1 && body[0].Is("BEGIN") && body[body.Count - 1].Is("END")) body = body.Skip(1).Take(body.Count - 2).ToList();
            foreach (var st in TSql.Split(body)) if (!Run(text, st, prms, results)) break;
        }

        static object Literal(string text, Tok tok)
        {
            if (tok.Kind == K.Str) return tok.Name.Replace("''", "'");
            long l;
            if (long.TryParse(text, NumberStyles.Integer, Inv, out l)) return l;
            double d;
            return double.TryParse(text, NumberStyles.Float, Inv, out d) ? (object)d : null;
        }

        SqlError Fail(string tsql, string sql, SqlError e)
        {
            Console.Error.WriteLine("FAILED T-SQL: " + tsql + (sql != null ? "\n  as SQLite: " + sql : "") + "\n  error: " + e.Message);
            return e;
        }

        // Runs one statement; false when it was RETURN.
        bool Run(string text, List<Tok> st, Dictionary<string, Param> prms, List<Result> results)
        {
            string verb = st[0].Up;
            var last = st[st.Count - 1];
            string original = text.Substring(st[0].Pos, last.Pos + last.Text.Length - st[0].Pos);
            // Every session option is skipped, so SET NOCOUNT ON has no effect here: INSERT,
            // UPDATE and DELETE still report their row counts, which SQL Server would stop
            // sending.
            if (verb == "SET" && st.Count > 1 && st[1].Kind == K.Word) return true; // SET NOCOUNT ON and other session options
            if (verb == "RETURN") return false;
            if (verb == "DECLARE" || verb == "SET")
                throw Fail(original, null, new SqlError(50000, "variables (DECLARE, SET @x) are not supported by this stand-in: a procedure holds plain statements"));
            bool create = verb == "CREATE" && st.Count > 2;
            if (create && (st[1].Is("PROCEDURE") || st[1].Is("PROC")))
            {
                Store(st[2].Name, original);
                return true;
            }
            int output = st.FindIndex(x => x.Is("OUTPUT")), where = st.FindIndex(x => x.Is("WHERE"));
            if (verb == "UPDATE" && output > 0 && where > output)
            {   // UPDATE ... OUTPUT DELETED.x ... WHERE: the rows' old values, read just before the update in the same batch
                Func<int, int> at = i => st[i].Pos - st[0].Pos;
                // Unlike SQL Server, where OUTPUT belongs to the one UPDATE, the old values are
                // read by a separate SELECT first, so the read and the write are two statements.
                string select = "SELECT " + original.Substring(at(output + 1), at(where) - at(output + 1)).Replace("DELETED.", "") + " FROM " + st[1].Text + " " + original.Substring(at(where));
                string update = original.Substring(0, at(output)) + original.Substring(at(where));
                RunBatch(select, prms, results);
                RunBatch(update, prms, results);
                return true;
            }
            var s = new TSql.Statement(st, this, n => { Param p; return prms.TryGetValue(n, out p) ? p.Type : null; });
            try
            {
                using (var cmd = new SqliteCommand(s.Sql, db))
                {
                    foreach (var n in s.Params)
                    {
                        Param p;
                        cmd.Parameters.Add(new SqliteParameter(n, prms.TryGetValue(n, out p) ? Bind(p.Value) : DBNull.Value));
                    }
                    using (var r = cmd.ExecuteReader())
                    {
                        if (r.FieldCount > 0) results.Add(Read(r, s.Items));
                        else
                        {
                            byte cur = (byte)(verb == "INSERT" ? 0xC3 : verb == "UPDATE" ? 0xC5 : verb == "DELETE" ? 0xC4 : 0);
                            results.Add(new Result { CurCmd = cur, HasCount = cur != 0, Count = Math.Max(0, r.RecordsAffected) });
                        }
                    }
                }
            }
            catch (SqliteException e)
            {
                string msg = e.Message.Replace("SQLite error", "").Trim();
                // Only these six kinds of SQLite message get a SQL Server error number; any other
                // failure comes back as 50000 with SQLite's own text.
                int number = msg.Contains("no such table") ? 208 : msg.Contains("no such column") ? 207 : msg.Contains("syntax error") ? 102
                    : msg.Contains("UNIQUE constraint") ? 2627 : msg.Contains("NOT NULL constraint") ? 515 : msg.Contains("no such function") ? 195 : 50000;
                throw Fail(original, s.Sql, new SqlError(number, msg));
            }
            if (create && st[1].Is("VIEW")) Store(st[2].Name, original);
            if (create || verb == "DROP" || verb == "ALTER") Reload();
            return true;
        }

        void Store(string name, string tsql)
        {
            using (var c = new SqliteCommand("INSERT OR REPLACE INTO __tsql (name, tsql) VALUES (@n, @t)", db))
            {
                c.Parameters.Add(new SqliteParameter("@n", name));
                c.Parameters.Add(new SqliteParameter("@t", tsql));
                c.ExecuteNonQuery();
            }
            Reload();
        }

        static object Bind(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is DateTime) return Date((DateTime)v);
            if (v is decimal)
            {
                var d = (decimal)v;
                try { if ((decimal)(double)d == d) return (double)d; } catch (OverflowException) { }
                return d.ToString(Inv);
            }
            if (v is int || v is short || v is byte) return System.Convert.ToInt64(v);
            return v;
        }

        public static string Date(DateTime d)
        {
            return d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", Inv);
        }

        // the value as SQLite holds it: null, string, long, double or byte[]
        static object Raw(SqliteDataReader r, int i, bool textFirst)
        {
            if (r.IsDBNull(i)) return null;
            if (textFirst) try { return r.GetString(i); } catch (InvalidCastException) { }
            try { return r.GetInt64(i); } catch (InvalidCastException) { }
            try { return r.GetDouble(i); } catch (InvalidCastException) { }
            try { return r.GetString(i); } catch (InvalidCastException) { }
            return r.GetValue(i);
        }

        Result Read(SqliteDataReader r, List<Item> items)
        {
            int n = r.FieldCount;
            bool useItems = items != null && items.Count == n && !items.Any(x => x.Star);
            var cols = new List<Column>();
            for (int i = 0; i < n; i++)
            {
                var c = new Column { Name = r.GetName(i) };
                if (useItems)
                {
                    c.Type = items[i].Type;
                    if (items[i].Alias == null && !items[i].ColumnRef) c.Name = "";
                }
                if (c.Type == null) c.Type = TSql.DeclaredType(r.GetDataTypeName(i));
                cols.Add(c);
            }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = Raw(r, i, cols[i].Type == null || TSql.IsString(cols[i].Type) || cols[i].Type == "datetime");
                rows.Add(row);
            }
            for (int i = 0; i < n; i++) Normalize(cols[i], rows, i);
            return new Result { Columns = cols, Rows = rows, CurCmd = 0xC1, Count = rows.Count, HasCount = true };
        }

        // Gives the column a type (from its values when nothing else told it) and converts its values to that type.
        static void Normalize(Column c, List<object[]> rows, int i)
        {
            if (c.Type == null)
            {
                var v = rows.Select(x => x[i]).FirstOrDefault(x => x != null);
                c.Type = v is long ? (rows.All(x => x[i] == null || x[i] is long && (long)x[i] == (int)(long)x[i]) ? "int" : "bigint") : v is double ? "float" : "nvarchar";
            }
            var values = new object[rows.Count];
            try
            {
                for (int k = 0; k < rows.Count; k++) values[k] = Convert(rows[k][i], c.Type);
                if (c.Type.StartsWith("decimal", StringComparison.Ordinal))
                {
                    int[] ps = TSql.DecimalPS(c.Type);
                    int digits = values.Where(x => x != null).Select(x => Math.Abs(Math.Truncate((decimal)x)).ToString(Inv).Length).DefaultIfEmpty(1).Max();
                    // The precision grows to fit the widest integer part, up to 38: decimal(5,2)
                    // holding 12345.6 gives 5 + 2 = 7 and becomes decimal(7,2), a value SQL Server
                    // could not hold in decimal(5,2) at all.
                    int p = Math.Min(38, Math.Max(ps[0], digits + ps[1]));
                    c.Type = "decimal(" + p + "," + ps[1] + ")";
                    for (int k = 0; k < values.Length; k++)
                        if (values[k] != null) values[k] = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)values[k]), p, ps[1]);
                }
            }
            catch (Exception)
            {
                // A column whose values do not all convert to its type goes out as nvarchar,
                // whereas a SQL Server column cannot hold such mixed values.
                c.Type = "nvarchar";
                for (int k = 0; k < rows.Count; k++) values[k] = Convert(rows[k][i], c.Type);
            }
            if (c.Type == "nvarchar" && values.Any(x => x != null && ((string)x).Length > 4000)) c.Type = "nvarchar(max)";
            for (int k = 0; k < rows.Count; k++) rows[k][i] = values[k];
        }

        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss" };

        // A value (as SQLite or the client gave it) as the .NET value of a SQL Server type.
        static object Convert(object v, string type)
        {
            if (v == null) return null;
            if (v is double && (type == "int" || type == "smallint" || type == "bigint")) v = Math.Truncate((double)v);
            switch (type)
            {
                case "int": return System.Convert.ToInt32(v, Inv);
                case "smallint": return System.Convert.ToInt16(v, Inv);
                case "bigint": return System.Convert.ToInt64(v, Inv);
                case "float": return System.Convert.ToDouble(v, Inv);
                case "bit":
                    var s = v as string;
                    if (s != null) return s.Trim() == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? true
                        : s.Trim() == "0" || s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? false : (object)bool.Parse(s);
                    return System.Convert.ToDouble(v, Inv) != 0;
                case "datetime":
                    if (v is DateTime) return new SqlDateTime((DateTime)v).Value;
                    return new SqlDateTime(DateTime.ParseExact(((string)v).Trim(), DateFormats, Inv, DateTimeStyles.None)).Value;
            }
            if (type.StartsWith("decimal", StringComparison.Ordinal))
            {
                decimal d = v is string ? decimal.Parse((string)v, NumberStyles.Float, Inv) : System.Convert.ToDecimal(v, Inv);
                return Math.Round(d, TSql.DecimalPS(type)[1], MidpointRounding.AwayFromZero);
            }
            if (v is double) return ((double)v).ToString("R", Inv);
            if (v is DateTime) return Date((DateTime)v);
            if (v is byte[]) return "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
            return System.Convert.ToString(v, Inv);
        }
    }
}
