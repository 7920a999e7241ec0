// SQL Server stand-in: a small server on 127.0.0.1 that speaks TDS, so that SqlClient connects
// to it unchanged, and runs each statement on SQLite in one database file.
using System;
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
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0] + ", database " + args[1]);
            while (true)
            {
                var session = new Session(listener.AcceptTcpClient(), database);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
