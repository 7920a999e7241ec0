// SQL Server stand-in: a small server on 127.0.0.1 that speaks TDS, so that SqlClient connects
// to it unchanged, and runs each statement on SQLite: database BelteRel in the given file, any
// other database name in its own file <name>.db beside it, made empty on first use.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer <port> <database file> [<schema.sql for a new file>]");
                return 2;
            }
            var database = new Database(args[1], args.Length > 2 ? args[2] : null);
            var others = new ConcurrentDictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
            string folder = Path.GetDirectoryName(Path.GetFullPath(args[1]));
            Func<string, Database> databaseOf = name => name.Equals("BelteRel", StringComparison.OrdinalIgnoreCase) ? database
                : others.GetOrAdd(name, _ => new Database(Path.Combine(folder, name + ".db"), null));
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", database " + args[1]);
            while (true)
            {
                var session = new Session(listener.AcceptTcpClient(), databaseOf);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
