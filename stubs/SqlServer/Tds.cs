// Stand-in for Microsoft SQL Server: one TDS 7.4 session (one TCP connection) as Mono's SqlClient speaks it:
// PRELOGIN, LOGIN7, SQL batches, RPC (sp_executesql and procedures by name), transactions, reset, errors.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one client connection. Run reads each request, and Receive gathers its packets. Run
    /// then hands it by message type to the login, SQL batch, RPC or transaction handler. Each
    /// handler builds TDS tokens with W and answers through Send in packets of the negotiated size,
    /// and Reader parses RPC parameters. The transaction field is shared with Execute, which keeps
    /// the database for as long as a transaction is open.
    /// </summary>
    class Session
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static long transactions;
        readonly TcpClient client;
        readonly Stream stream;
        readonly Database db;
        int packetSize = 4096;
        byte packetId;
        long transaction; // 0: none open

        public Session(TcpClient client, Database db)
        {
            this.client = client;
            this.db = db;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type, status;
                byte[] msg;
                while ((msg = Receive(out type, out status)) != null)
                {
                    // A reset only rolls back the open transaction here, while SQL Server's
                    // connection reset also drops temporary tables and restores session settings.
                    if ((status & 0x08) != 0) EndTransaction(false); // reset connection: a pooled connection starts clean
                    switch (type)
                    {
                        case 0x12: Send(new byte[] { 0, 0, 0x1A, 0, 6, 1, 0, 0x20, 0, 1, 2, 0, 0x21, 0, 1, 3, 0, 0x22, 0, 0, 4, 0, 0x22, 0, 1, 0xFF, 0x0F, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 }); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(msg); break;
                        case 0x03: Rpc(msg); break;
                        case 0x0E: Tm(msg); break;
                        case 0x06: var w = new W(); w.Done(0xFD, 0x20, 0, 0); Send(w.Bytes()); break; // attention
                        default: w = new W(); w.Error(new SqlError(50000, "TDS message type 0x" + type.ToString("X2") + " is not supported here.")); w.Done(0xFD, 2, 0, 0); Send(w.Bytes()); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("session ended: " + e); }
            finally
            {
                EndTransaction(false);
                client.Close();
            }
        }

        byte[] Receive(out byte type, out byte status)
        {
            var body = new MemoryStream();
            var head = new byte[8];
            type = status = 0;
            bool first = true;
            while (true)
            {
                if (!Fill(head, 8)) return null;
                if (first) { type = head[0]; status = head[1]; first = false; }
                int len = (head[2] << 8 | head[3]) - 8;
                var data = new byte[Math.Max(0, len)];
                if (!Fill(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((head[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool Fill(byte[] buf, int n)
        {
            for (int got = 0; got < n;)
            {
                int k = stream.Read(buf, got, n - got);
                if (k <= 0) return false;
                got += k;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int off = 0;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(off + n >= data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[5] = 0x33;
                p[6] = ++packetId;
                Buffer.BlockCopy(data, off, p, 8, n);
                stream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
        }

        /// <summary>
        /// The user name and password are never read and the requested database is not checked, so
        /// every login succeeds, unlike SQL Server, which rejects bad credentials or an unknown
        /// database.
        /// </summary>
        void Login(byte[] m)
        {
            int size = BitConverter.ToInt32(m, 8);
            int dbOff = BitConverter.ToUInt16(m, 68), dbLen = BitConverter.ToUInt16(m, 70);
            string database = dbLen > 0 ? Encoding.Unicode.GetString(m, dbOff, dbLen * 2) : "master";
            var w = new W();
            w.EnvChange(1, database, "master");
            w.Byte(0xE3); w.U16(8); w.Byte(7); w.Byte(5); w.Raw(Collation); w.Byte(0);
            w.Byte(0xAD); w.U16(50); w.Byte(1); w.Raw(new byte[] { 0x74, 0, 0, 4 }); w.BVarchar("Microsoft SQL Server"); w.Raw(new byte[] { 0x0F, 0, 0x07, 0xD0 });
            w.EnvChange(4, size.ToString(), packetSize.ToString());
            w.Done(0xFD, 0, 0, 0);
            Send(w.Bytes());
            if (size >= 512 && size <= 32767) packetSize = size;
        }

        void Batch(byte[] m)
        {
            int start = BitConverter.ToInt32(m, 0);
            string text = Encoding.Unicode.GetString(m, start, m.Length - start);
            var results = new List<Result>();
            var error = Execute(() => db.RunBatch(text, new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase), results));
            var w = new W();
            for (int i = 0; i < results.Count; i++) w.Result(results[i], 0xFD, i < results.Count - 1 || error != null);
            if (error != null) { w.Error(error); w.Done(0xFD, 0x02, 0, 0); }
            else if (results.Count == 0) w.Done(0xFD, 0, 0, 0);
            Send(w.Bytes());
        }

        void Rpc(byte[] m)
        {
            var results = new List<Result>();
            var error = Execute(() =>
            {
                var r = new Reader(m, BitConverter.ToInt32(m, 0));
                int nameLen = r.U16();
                string name = nameLen == 0xFFFF ? null : r.Text(nameLen * 2);
                int procId = name == null ? r.U16() : 0;
                r.U16(); // option flags
                var prms = new List<Param>();
                while (r.Pos < m.Length && m[r.Pos] != 0x80 && m[r.Pos] != 0xFF)
                {
                    string pname = r.Text(r.Byte() * 2);
                    // The status byte, output flag included, is dropped and the reply's return
                    // status is always 0, whereas SQL Server sends back output parameter values
                    // and the procedure's own return value.
                    r.Byte(); // status
                    var p = r.Param();
                    p.Name = pname;
                    prms.Add(p);
                }
                var named = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in prms.Where(x => x.Name != "")) named[p.Name] = p;
                // Only procedure id 10 (sp_executesql) runs by id, while SQL Server also takes its
                // other built-in ids such as sp_prepare. A name loses its schema and database
                // prefixes, so dbo.P and x.P are the same procedure here.
                if (name == null && procId == 10 && prms.Count > 0) db.RunBatch((string)prms[0].Value ?? "", named, results);
                else if (name != null) db.RunProc(name.Replace("[", "").Replace("]", "").Split('.').Last(), named, results);
                else throw new SqlError(2812, "Could not find stored procedure with id " + procId + ".");
            });
            var w = new W();
            foreach (var res in results) w.Result(res, 0xFF, true);
            if (error != null) { w.Error(error); w.Done(0xFF, 0x03, 0, 0); w.Done(0xFE, 0x02, 0, 0); }
            else { w.Byte(0x79); w.I32(0); w.Done(0xFE, 0, 0xE0, 0); }
            Send(w.Bytes());
        }

        void Tm(byte[] m)
        {
            int request = BitConverter.ToUInt16(m, BitConverter.ToInt32(m, 0));
            var w = new W();
            long old = transaction;
            SqlError error = null;
            if (request == 5)
            {
                error = Execute(() =>
                {
                    if (transaction != 0) throw new SqlError(3902, "A transaction is already open on this connection.");
                    db.Exec("BEGIN");
                    transaction = Interlocked.Increment(ref transactions);
                });
                if (error == null) { w.Byte(0xE3); w.U16(11); w.Byte(8); w.Byte(8); w.I64(transaction); w.Byte(0); }
            }
            else if ((request == 7 || request == 8) && transaction != 0)
            {
                error = Execute(() => EndTransaction(request == 7));
                if (error == null) { w.Byte(0xE3); w.U16(11); w.Byte((byte)(request == 7 ? 9 : 10)); w.Byte(0); w.Byte(8); w.I64(old); }
            }
            else error = new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (error != null) { w.Error(error); w.Done(0xFD, 0x02, 0, 0); }
            else w.Done(0xFD, 0, 0, 0);
            Send(w.Bytes());
        }

        void EndTransaction(bool commit)
        {
            if (transaction == 0) return;
            transaction = 0;
            try { db.Exec(commit ? "COMMIT" : "ROLLBACK"); }
            catch (SqliteException) when (!commit) { } // SQLite has rolled it back already
            finally { db.Leave(this); }
        }

        // Runs work while this session has the database; the session keeps it while a transaction is open.
        SqlError Execute(Action work)
        {
            try
            {
                db.Enter(this);
                try { work(); }
                finally { if (transaction == 0) db.Leave(this); }
                return null;
            }
            catch (SqlError e) { return e; }
            catch (Exception e)
            {
                Console.Error.WriteLine("FAILED request: " + e);
                return new SqlError(50000, e.Message);
            }
        }
    }

    // reads the values of an RPC request
    class Reader
    {
        readonly byte[] b;
        public int Pos;
        public Reader(byte[] b, int pos) { this.b = b; Pos = pos; }
        public byte Byte() { return b[Pos++]; }
        public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int I32() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public string Text(int bytes) { Pos += bytes; return Encoding.Unicode.GetString(b, Pos - bytes, bytes); }

        public Param Param()
        {
            byte type = Byte();
            var p = new Param();
            int len;
            switch (type)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: // nvarchar, nchar, varchar, char
                    int max = U16();
                    Pos += 5; // collation
                    p.Type = "nvarchar";
                    // varchar and char text is decoded as code page 1252 whatever the collation
                    // bytes say.
                    var enc = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252);
                    if (max == 0xFFFF)
                    {
                        long total = BitConverter.ToInt64(b, Pos);
                        Pos += 8;
                        if (total == -1) return p;
                        var ms = new MemoryStream();
                        for (int n; (n = I32()) != 0; Pos += n) ms.Write(b, Pos, n);
                        p.Value = enc.GetString(ms.ToArray());
                        return p;
                    }
                    len = U16();
                    if (len != 0xFFFF) { p.Value = enc.GetString(b, Pos, len); Pos += len; }
                    return p;
                case 0x26: // intn
                    int size = Byte();
                    p.Type = size == 8 ? "bigint" : size == 2 ? "smallint" : "int";
                    len = Byte();
                    if (len > 0) p.Value = len == 8 ? BitConverter.ToInt64(b, Pos) : len == 4 ? BitConverter.ToInt32(b, Pos) : len == 2 ? BitConverter.ToInt16(b, Pos) : (object)(int)b[Pos];
                    Pos += len;
                    return p;
                case 0x68: // bitn
                    Byte();
                    p.Type = "bit";
                    len = Byte();
                    if (len > 0) p.Value = b[Pos] != 0;
                    Pos += len;
                    return p;
                case 0x6D: // fltn
                    Byte();
                    p.Type = "float";
                    len = Byte();
                    if (len > 0) p.Value = len == 8 ? BitConverter.ToDouble(b, Pos) : BitConverter.ToSingle(b, Pos);
                    Pos += len;
                    return p;
                case 0x6A: case 0x6C: // decimaln, numericn
                    Byte();
                    byte prec = Byte(), scale = Byte();
                    p.Type = "decimal(" + prec + "," + scale + ")";
                    len = Byte();
                    if (len > 0)
                    {
                        var data = new int[4];
                        for (int i = 0; i < (len - 1) / 4; i++) data[i] = BitConverter.ToInt32(b, Pos + 1 + 4 * i);
                        p.Value = new SqlDecimal(prec, scale, b[Pos] == 1, data).Value;
                    }
                    Pos += len;
                    return p;
                case 0x6F: // datetimn
                    Byte();
                    p.Type = "datetime";
                    len = Byte();
                    if (len == 8) p.Value = new SqlDateTime(BitConverter.ToInt32(b, Pos), BitConverter.ToInt32(b, Pos + 4)).Value;
                    if (len == 4) p.Value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, Pos)).AddMinutes(BitConverter.ToUInt16(b, Pos + 2));
                    Pos += len;
                    return p;
                case 0x2A: case 0x28: // datetime2, date
                    int digits = type == 0x2A ? Byte() : 0;
                    p.Type = "datetime";
                    len = Byte();
                    if (len > 0)
                    {
                        long ticks = 0;
                        for (int i = len - 4; i >= 0 && type == 0x2A; i--) ticks = ticks << 8 | b[Pos + i];
                        int days = b[Pos + len - 3] | b[Pos + len - 2] << 8 | b[Pos + len - 1] << 16;
                        p.Value = new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks * (long)Math.Pow(10, 7 - digits));
                    }
                    Pos += len;
                    return p;
            }
            // Other parameter types, such as varbinary, uniqueidentifier or money, fail here with
            // error 8016, though SQL Server accepts them.
            throw new SqlError(8016, "Parameter type 0x" + type.ToString("X2") + " is not supported here.");
        }
    }

    // writes TDS tokens
    class W
    {
        readonly MemoryStream ms = new MemoryStream();
        public byte[] Bytes() { return ms.ToArray(); }
        public void Byte(byte v) { ms.WriteByte(v); }
        public void Raw(byte[] v) { ms.Write(v, 0, v.Length); }
        public void U16(int v) { Raw(BitConverter.GetBytes((ushort)v)); }
        public void I32(int v) { Raw(BitConverter.GetBytes(v)); }
        public void I64(long v) { Raw(BitConverter.GetBytes(v)); }
        public void BVarchar(string s) { Byte((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void UsVarchar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string now, string old)
        {
            Byte(0xE3); U16(3 + 2 * (now.Length + old.Length)); Byte(type); BVarchar(now); BVarchar(old);
        }

        public void Done(byte token, int status, int curCmd, long count)
        {
            Byte(token); U16(status); U16(curCmd); I64(count);
        }

        public void Error(SqlError e)
        {
            string msg = e.Message.Length > 2000 ? e.Message.Substring(0, 2000) : e.Message;
            Byte(0xAA);
            U16(4 + 1 + 1 + 2 + 2 * msg.Length + 1 + 2 * "SqlServerStandIn".Length + 1 + 4);
            I32(e.Number); Byte(1); Byte(16); UsVarchar(msg); BVarchar("SqlServerStandIn"); BVarchar(""); I32(1);
        }

        public void Result(Result r, byte doneToken, bool more)
        {
            int status = (more ? 1 : 0) | (r.HasCount ? 0x10 : 0);
            if (r.Columns == null) { Done(doneToken, status, r.CurCmd, r.Count); return; }
            Byte(0x81); U16(r.Columns.Count);
            foreach (var c in r.Columns)
            {
                // Every column is flagged nullable with user type 0, whereas SQL Server reports
                // each column's real nullability.
                I32(0); U16(1);
                switch (c.Type)
                {
                    case "int": Raw(new byte[] { 0x26, 4 }); break;
                    case "smallint": Raw(new byte[] { 0x26, 2 }); break;
                    case "bigint": Raw(new byte[] { 0x26, 8 }); break;
                    case "bit": Raw(new byte[] { 0x68, 1 }); break;
                    case "float": Raw(new byte[] { 0x6D, 8 }); break;
                    case "datetime": Raw(new byte[] { 0x6F, 8 }); break;
                    case "nvarchar": Byte(0xE7); U16(8000); Raw(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                    case "nvarchar(max)": Byte(0xE7); U16(0xFFFF); Raw(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                    default: var ps = TSql.DecimalPS(c.Type); Raw(new byte[] { 0x6A, 17, (byte)ps[0], (byte)ps[1] }); break;
                }
                BVarchar(c.Name);
            }
            foreach (var row in r.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < row.Length; i++) Value(r.Columns[i].Type, row[i]);
            }
            Done(doneToken, status, 0xC1, r.Rows.Count);
        }

        void Value(string type, object v)
        {
            if (type == "nvarchar(max)")
            {
                if (v == null) { I64(-1); return; }
                var bytes = Encoding.Unicode.GetBytes((string)v);
                I64(bytes.Length);
                if (bytes.Length > 0) { I32(bytes.Length); Raw(bytes); }
                I32(0);
                return;
            }
            if (type == "nvarchar")
            {
                if (v == null) { U16(0xFFFF); return; }
                var bytes = Encoding.Unicode.GetBytes((string)v);
                U16(bytes.Length); Raw(bytes);
                return;
            }
            if (v == null) { Byte(0); return; }
            switch (type)
            {
                case "int": Byte(4); I32((int)v); return;
                case "smallint": Byte(2); Raw(BitConverter.GetBytes((short)v)); return;
                case "bigint": Byte(8); I64((long)v); return;
                case "bit": Byte(1); Byte((byte)((bool)v ? 1 : 0)); return;
                case "float": Byte(8); Raw(BitConverter.GetBytes((double)v)); return;
                case "datetime": var d = new SqlDateTime((DateTime)v); Byte(8); I32(d.DayTicks); I32(d.TimeTicks); return;
            }
            var sd = (SqlDecimal)v;
            Byte(17); Byte((byte)(sd.IsPositive ? 1 : 0));
            foreach (int x in sd.Data) I32(x);
        }
    }
}
