// Stand-in for Microsoft SQL Server: `mono SqlServer.exe <port> <database-file> [schema-file]` serves one SQLite
// file over TDS on 127.0.0.1:<port>; a file that does not exist yet is created with the schema (default: db/schema.sql
// in a folder above the program).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono SqlServer.exe <port> <database-file> [schema-file]");
                return 2;
            }
            string schema = args.Length > 2 ? args[2] : null;
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); schema == null && d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "db", "schema.sql"))) schema = Path.Combine(d.FullName, "db", "schema.sql");
            Database db;
            TcpListener listener;
            try
            {
                db = new Database(Path.GetFullPath(args[1]), schema);
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client, db).Run) { IsBackground = true }.Start();
            }
        }
    }
}
