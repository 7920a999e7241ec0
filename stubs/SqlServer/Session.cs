// SQL Server stand-in: one client connection, from PRELOGIN and LOGIN7 to batches, RPC calls
// (sp_executesql) and transaction requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    sealed class Session
    {
        const byte PreLogin = 0x12, Login = 0x10, Batch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionRequest = 0x0E;
        const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

        readonly TcpClient _client;
        readonly Func<string, Database> _databaseOf;
        Stream _stream;
        Executor _executor;
        int _packetSize = 4096;
        long _transactionId;

        public Session(TcpClient client, Func<string, Database> databaseOf)
        {
            _client = client;
            _databaseOf = databaseOf;
        }

        public void Run()
        {
            try
            {
                _stream = _client.GetStream();
                while (true)
                {
                    byte[] message = ReadMessage(out byte type, out byte status);
                    if (message == null) break;
                    // The reset flag only rolls back and clears FMTONLY and browse mode. SQL
                    // Server's connection reset also drops the session's temporary tables and
                    // restores its other SET options.
                    if ((status & 0x08) != 0) _executor?.Reset();
                    switch (type)
                    {
                        case PreLogin: AnswerPreLogin(); break;
                        case Login: AnswerLogin(message); break;
                        case Batch: RunBatch(message); break;
                        case Rpc: RunRpc(message); break;
                        case TransactionRequest: RunTransactionRequest(message); break;
                        // Nothing is cancelled, because a statement runs to its end before the
                        // next message is read. The DONE with the attention bit only acknowledges
                        // the request, where SQL Server stops the running request.
                        case Attention:
                            var done = new TdsWriter();
                            done.Done(0xFD, DoneAttention, 0, 0);
                            Send(done);
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                _executor?.Dispose();
                _client.Close();
            }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var message = new MemoryStream();
            type = 0;
            status = 0;
            while (true)
            {
                var header = ReadExactly(8);
                if (header == null) return null;
                if (message.Length == 0)
                {
                    type = header[0];
                    status = header[1];
                }
                int length = (header[2] << 8) | header[3];
                var body = ReadExactly(length - 8);
                if (body == null) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }

        void Send(TdsWriter payload, byte type = 0x04)
        {
            var data = payload.ToArray();
            int chunk = _packetSize - 8;
            byte packetId = 1;
            for (int offset = 0; offset == 0 || offset < data.Length; offset += chunk)
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
            }
            _stream.Flush();
        }

        /// <summary>Version 15.0, no encryption: the login follows in clear.</summary>
        void AnswerPreLogin()
        {
            var options = new (byte Token, byte[] Data)[]
            {
                (0x00, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (0x01, new byte[] { 0x02 }),
                (0x02, new byte[] { 0x00 }),
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),
            };
            var writer = new TdsWriter();
            int offset = options.Length * 5 + 1;
            foreach (var option in options)
            {
                writer.Byte(option.Token);
                writer.Byte(offset >> 8);
                writer.Byte(offset);
                writer.Byte(option.Data.Length >> 8);
                writer.Byte(option.Data.Length);
                offset += option.Data.Length;
            }
            writer.Byte(0xFF);
            foreach (var option in options) writer.Bytes(option.Data);
            Send(writer);
        }

        /// <summary>Takes any login; the database named in it is the one served (BelteRel if none).</summary>
        void AnswerLogin(byte[] message)
        {
            var login = new TdsReader(message);
            int requestedPacketSize = BitConverter.ToInt32(message, 8);
            int databaseOffset = BitConverter.ToUInt16(message, 68);
            int databaseLength = BitConverter.ToUInt16(message, 70);
            login.Position = databaseOffset;
            string database = login.Chars(databaseLength);
            if (database == "") database = "BelteRel";

            _executor = new Executor(_databaseOf(database));
            var writer = new TdsWriter();
            writer.EnvChange(1, database, "master");
            writer.EnvChange(7, Tds.Collation, new byte[0]);
            writer.Token(0xAD, w =>
            {
                w.Byte(1);
                w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                w.BVarChar("Microsoft SQL Server");
                w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            if (requestedPacketSize >= 512 && requestedPacketSize <= 32767)
            {
                writer.EnvChange(4, requestedPacketSize.ToString(), _packetSize.ToString());
                _packetSize = requestedPacketSize;
            }
            writer.Done(0xFD, 0, 0, 0);
            Send(writer);
        }

        void RunBatch(byte[] message)
        {
            var reader = new TdsReader(message);
            reader.SkipHeaders();
            string sql = Encoding.Unicode.GetString(message, reader.Position, message.Length - reader.Position);
            var writer = new TdsWriter();
            Execute(writer, sql, new Dictionary<string, object>(), 0xFD);
            Send(writer);
        }

        /// <summary>sp_executesql: the statement, the declarations, then the parameter values.</summary>
        void RunRpc(byte[] message)
        {
            var reader = new TdsReader(message);
            reader.SkipHeaders();
            int nameLength = reader.UShort();
            bool isExecuteSql = nameLength == 0xFFFF ? reader.UShort() == 10
                : reader.Chars(nameLength).EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase);
            reader.UShort();
            var writer = new TdsWriter();
            var arguments = new List<KeyValuePair<string, object>>();
            try
            {
                while (!reader.AtEnd)
                {
                    string name = reader.BVarChar();
                    reader.Byte();
                    arguments.Add(new KeyValuePair<string, object>(name, reader.TypedValue()));
                }
                if (!isExecuteSql || arguments.Count == 0)
                    throw new SqlError(2812, "The stand-in runs no stored procedure but sp_executesql.");
            }
            catch (SqlError e)
            {
                writer.Error(e.Number, e.Message);
                writer.Done(0xFE, DoneError, 0, 0);
                Send(writer);
                return;
            }
            var parameters = new Dictionary<string, object>();
            for (int i = 2; i < arguments.Count; i++) parameters[arguments[i].Key] = arguments[i].Value;
            // SET options inside sp_executesql end with it, as SqlClient's schema queries expect.
            bool fmtOnly = _executor.FmtOnly, browse = _executor.Browse;
            bool failed = !Execute(writer, (string)arguments[0].Value, parameters, 0xFF);
            _executor.FmtOnly = fmtOnly;
            _executor.Browse = browse;
            writer.Byte(0x79);
            writer.Int(failed ? 1 : 0);
            writer.Done(0xFE, failed ? DoneError : 0, 0, 0);
            Send(writer);
        }

        /// <summary>Writes each statement's results and DONE token; an error ends the batch.</summary>
        bool Execute(TdsWriter writer, string sql, Dictionary<string, object> parameters, byte doneToken)
        {
            int final = doneToken == 0xFD ? 0 : DoneMore;
            Outcome pending = null;
            try
            {
                _executor.Run(sql, parameters, outcome =>
                {
                    if (pending != null) Done(writer, doneToken, DoneMore, pending);
                    if (outcome.Columns != null)
                    {
                        writer.ColumnMetadata(outcome.Columns, _executor.Browse);
                        foreach (var row in outcome.Rows) writer.Row(outcome.Columns, row);
                    }
                    pending = outcome;
                });
                Done(writer, doneToken, final, pending ?? new Outcome());
                return true;
            }
            catch (SqlError e)
            {
                if (pending != null) Done(writer, doneToken, DoneMore, pending);
                writer.Error(e.Number, e.Message);
                writer.Done(doneToken, DoneError | final, 0, 0);
                return false;
            }
        }

        static void Done(TdsWriter writer, byte token, int status, Outcome outcome) =>
            writer.Done(token, status | (outcome.Count.HasValue ? DoneCount : 0), outcome.Command, outcome.Count ?? 0);

        /// <summary>Begin, commit and rollback of the SqlTransaction.</summary>
        void RunTransactionRequest(byte[] message)
        {
            var reader = new TdsReader(message);
            reader.SkipHeaders();
            int request = reader.UShort();
            var writer = new TdsWriter();
            var descriptor = BitConverter.GetBytes(_transactionId);
            // Only begin (5), commit (7) and rollback (8) act. Any other request, such as a save
            // point, just gets DONE here, where SQL Server carries it out. The isolation level and
            // name sent with a begin are not read.
            if (request == 5)
            {
                _executor.Begin();
                writer.EnvChange(8, BitConverter.GetBytes(++_transactionId), new byte[0]);
            }
            else if (request == 7)
            {
                _executor.Commit();
                writer.EnvChange(9, new byte[0], descriptor);
            }
            else if (request == 8)
            {
                _executor.Rollback();
                writer.EnvChange(10, new byte[0], descriptor);
            }
            writer.Done(0xFD, 0, 0, 0);
            Send(writer);
        }
    }
}
