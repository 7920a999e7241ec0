// SQL Server stand-in: the TDS 7.4 tokens and data types that the stand-in reads and writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServer
{
    enum SqlType { Guid, TinyInt, Int, BigInt, Bit, Float, DateTime, NVarChar, NVarCharMax, VarBinaryMax }

    sealed class ResultColumn
    {
        public string Name;
        public SqlType Type;
        public int Length;
        public string BaseTable;
        public string BaseColumn;
        public bool IsKey;

        /// <summary>The TDS type of a column, from its declared type or else from its values.</summary>
        public static ResultColumn For(string name, string declaredType, IEnumerable<object> values)
        {
            var column = new ResultColumn { Name = name };
            string type = (declaredType ?? "").ToLowerInvariant();
            int length = 0;
            int open = type.IndexOf('(');
            if (open > 0)
            {
                int.TryParse(type.Substring(open + 1).TrimEnd(')').Split(',')[0], out length);
                type = type.Substring(0, open).Trim();
            }
            var first = values.FirstOrDefault(v => v != null && !(v is DBNull));
            // This stub sends smallint as a 4-byte int, and decimal, numeric and money as an
            // 8-byte float. Every date and time type, date, time and datetime2 included, goes out
            // as the 8-byte datetime, and char, varchar and text go out as nvarchar. SQL Server
            // sends each of these in its own type, with its own size, precision or scale.
            if (type == "uniqueidentifier") column.Type = SqlType.Guid;
            else if (type == "bigint") column.Type = SqlType.BigInt;
            else if (type == "tinyint") column.Type = SqlType.TinyInt;
            else if (type == "int" || type == "smallint") column.Type = SqlType.Int;
            else if (type == "bit") column.Type = SqlType.Bit;
            else if (type == "float" || type == "real" || type == "decimal" || type == "numeric" || type == "money") column.Type = SqlType.Float;
            else if (type.Contains("date") || type == "time") column.Type = SqlType.DateTime;
            else if (type.Contains("binary") || type == "image") column.Type = SqlType.VarBinaryMax;
            else if (type.Contains("char") || type.Contains("text")) column.Type = SqlType.NVarChar;
            else if (first is long l) column.Type = l >= int.MinValue && l <= int.MaxValue ? SqlType.Int : SqlType.BigInt;
            else if (first is double) column.Type = SqlType.Float;
            else if (first is byte[]) column.Type = SqlType.VarBinaryMax;
            else column.Type = SqlType.NVarChar;

            if (column.Type == SqlType.NVarChar)
            {
                int longest = values.Select(v => v is DBNull || v == null ? 0 : Convert.ToString(v, CultureInfo.InvariantCulture).Length).DefaultIfEmpty(0).Max();
                if (longest > 4000 || (length <= 0 && type != "")) column.Type = SqlType.NVarCharMax;
                else column.Length = Math.Max(1, length > 0 ? Math.Max(length, longest) : 4000);
            }
            return column;
        }
    }

    /// <summary>Builds the payload of a TDS message.</summary>
    sealed class TdsWriter
    {
        readonly MemoryStream _buffer = new MemoryStream();

        public byte[] ToArray() => _buffer.ToArray();
        public void Byte(int value) => _buffer.WriteByte((byte)value);
        public void Bytes(byte[] value) => _buffer.Write(value, 0, value.Length);
        public void UShort(int value) => Bytes(BitConverter.GetBytes((ushort)value));
        public void Int(int value) => Bytes(BitConverter.GetBytes(value));
        public void Long(long value) => Bytes(BitConverter.GetBytes(value));

        public void BVarChar(string value)
        {
            Byte(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void UsVarChar(string value)
        {
            UShort(value.Length);
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        /// <summary>A token whose two-byte length comes before its data.</summary>
        public void Token(byte token, Action<TdsWriter> write)
        {
            var data = new TdsWriter();
            write(data);
            var bytes = data.ToArray();
            Byte(token);
            UShort(bytes.Length);
            Bytes(bytes);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(Tds.EnvChangeToken, w =>
        {
            w.Byte(type);
            w.Byte(newValue.Length);
            w.Bytes(newValue);
            w.Byte(oldValue.Length);
            w.Bytes(oldValue);
        });

        public void EnvChange(byte type, string newValue, string oldValue) => Token(Tds.EnvChangeToken, w =>
        {
            w.Byte(type);
            w.BVarChar(newValue);
            w.BVarChar(oldValue);
        });

        public void Done(byte token, int status, byte command, long count)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(count);
        }

        public void Error(int number, string message) => Token(0xAA, w =>
        {
            w.Int(number);
            w.Byte(1);
            w.Byte(16);
            w.UsVarChar(message);
            w.BVarChar("BelteRel");
            w.BVarChar("");
            w.Int(1);
        });

        public void ColumnMetadata(List<ResultColumn> columns, bool browse)
        {
            Byte(0x81);
            UShort(columns.Count);
            foreach (var column in columns)
            {
                Int(0);
                // Every column is flagged nullable (bit 0x01) in this stub. SQL Server clears that
                // bit for NOT NULL columns.
                int flags = 0x01 | (column.BaseTable != null ? 0x08 : 0);
                UShort(flags);
                switch (column.Type)
                {
                    case SqlType.Guid: Byte(0x24); Byte(16); break;
                    case SqlType.TinyInt: Byte(0x26); Byte(1); break;
                    case SqlType.Int: Byte(0x26); Byte(4); break;
                    case SqlType.BigInt: Byte(0x26); Byte(8); break;
                    case SqlType.Bit: Byte(0x68); Byte(1); break;
                    case SqlType.Float: Byte(0x6D); Byte(8); break;
                    case SqlType.DateTime: Byte(0x6F); Byte(8); break;
                    // All text columns carry the one fixed collation here. SQL Server sends each
                    // column's own collation.
                    case SqlType.NVarChar: Byte(0xE7); UShort(column.Length * 2); Bytes(Tds.Collation); break;
                    case SqlType.NVarCharMax: Byte(0xE7); UShort(0xFFFF); Bytes(Tds.Collation); break;
                    case SqlType.VarBinaryMax: Byte(0xA5); UShort(0xFFFF); break;
                }
                BVarChar(column.Name);
            }
            if (!browse) return;
            var tables = columns.Where(c => c.BaseTable != null).Select(c => c.BaseTable).Distinct().ToList();
            Token(0xA4, w =>
            {
                foreach (var table in tables)
                {
                    w.Byte(1);
                    w.UsVarChar(table);
                }
            });
            Token(0xA5, w =>
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    var column = columns[i];
                    bool differentName = column.BaseColumn != null && column.BaseColumn != column.Name;
                    w.Byte(i + 1);
                    w.Byte(column.BaseTable == null ? 0 : tables.IndexOf(column.BaseTable) + 1);
                    w.Byte((column.BaseTable == null ? 0x04 : 0) | (column.IsKey ? 0x08 : 0) | (differentName ? 0x20 : 0));
                    if (differentName) w.BVarChar(column.BaseColumn);
                }
            });
        }

        public void Row(List<ResultColumn> columns, object[] values)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++) Value(columns[i].Type, values[i]);
        }

        void Value(SqlType type, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type)
            {
                case SqlType.Guid:
                    Guid guid;
                    if (!isNull && value is byte[] raw && raw.Length == 16) guid = new Guid(raw);
                    else if (isNull || !Guid.TryParse(Convert.ToString(value), out guid))
                    {
                        Byte(0);
                        break;
                    }
                    Byte(16);
                    Bytes(guid.ToByteArray());
                    break;
                case SqlType.TinyInt:
                case SqlType.Int:
                case SqlType.BigInt:
                    if (isNull) { Byte(0); break; }
                    long number = Convert.ToInt64(ToDouble(value));
                    if (type == SqlType.TinyInt) { Byte(1); Byte((int)number); }
                    else if (type == SqlType.Int) { Byte(4); Int((int)number); }
                    else { Byte(8); Long(number); }
                    break;
                case SqlType.Bit:
                    if (isNull) { Byte(0); break; }
                    Byte(1);
                    Byte(value is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : ToDouble(value) != 0 ? 1 : 0);
                    break;
                case SqlType.Float:
                    if (isNull) { Byte(0); break; }
                    Byte(8);
                    Bytes(BitConverter.GetBytes(ToDouble(value)));
                    break;
                case SqlType.DateTime:
                    if (isNull || !DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                    {
                        Byte(0);
                        break;
                    }
                    long ticks = (long)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3);
                    int days = (date.Date - Tds.BaseDate).Days;
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    Byte(8);
                    Int(days);
                    Int((int)ticks);
                    break;
                case SqlType.NVarChar:
                    if (isNull) { UShort(0xFFFF); break; }
                    var text = Encoding.Unicode.GetBytes(ToText(value));
                    UShort(text.Length);
                    Bytes(text);
                    break;
                default:
                    if (isNull) { Long(-1); break; }
                    var data = value as byte[] ?? (type == SqlType.VarBinaryMax ? Encoding.UTF8.GetBytes(ToText(value)) : Encoding.Unicode.GetBytes(ToText(value)));
                    Long(data.Length);
                    if (data.Length > 0)
                    {
                        Int(data.Length);
                        Bytes(data);
                    }
                    Int(0);
                    break;
            }
        }

        static string ToText(object value) => value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);

        static double ToDouble(object value)
        {
            if (value is string s)
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Reads the data of a request message.</summary>
    sealed class TdsReader
    {
        readonly byte[] _data;
        public int Position;

        public TdsReader(byte[] data, int position = 0)
        {
            _data = data;
            Position = position;
        }

        public bool AtEnd => Position >= _data.Length;
        public byte Byte() => _data[Position++];
        public ushort UShort() => BitConverter.ToUInt16(Take(2), 0);
        public int Int() => BitConverter.ToInt32(Take(4), 0);
        public long Long() => BitConverter.ToInt64(Take(8), 0);

        public byte[] Take(int count)
        {
            var bytes = new byte[count];
            Array.Copy(_data, Position, bytes, 0, count);
            Position += count;
            return bytes;
        }

        public string Chars(int count) => Encoding.Unicode.GetString(Take(count * 2));
        public string BVarChar() => Chars(Byte());

        /// <summary>Skips ALL_HEADERS (transaction descriptor and the like).</summary>
        public void SkipHeaders()
        {
            // The transaction descriptor and the other headers are skipped unread in this stub.
            // SQL Server uses the transaction descriptor to place the request in its transaction.
            int length = BitConverter.ToInt32(_data, Position);
            Position += length;
        }

        /// <summary>Reads TYPE_INFO and the value of an RPC parameter.</summary>
        public object TypedValue()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: return Byte();
                case 0x32: return Byte() != 0;
                case 0x34: return (short)UShort();
                case 0x38: return Int();
                case 0x7F: return Long();
                case 0x3E: return BitConverter.ToDouble(Take(8), 0);
                case 0x3B: return (double)BitConverter.ToSingle(Take(4), 0);
                case 0x3D: return DateTime8();
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                {
                    Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    if (type == 0x24) return new Guid(Take(16));
                    if (type == 0x68) return Byte() != 0;
                    if (type == 0x6F) return length == 8 ? DateTime8() : Tds.BaseDate.AddDays(UShort()).AddMinutes(UShort());
                    if (type == 0x6E) return length == 8 ? (decimal)(((long)Int() << 32) | (uint)Int()) / 10000m : Int() / 10000m;
                    if (type == 0x6D) return length == 8 ? BitConverter.ToDouble(Take(8), 0) : BitConverter.ToSingle(Take(4), 0);
                    switch (length)
                    {
                        case 1: return Byte();
                        case 2: return (short)UShort();
                        case 4: return Int();
                        default: return Long();
                    }
                }
                case 0x6A: case 0x6C:
                {
                    Byte();
                    Byte();
                    int scale = Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    bool positive = Byte() == 1;
                    var bytes = Take(length - 1);
                    var parts = new int[4];
                    for (int i = 0; i < bytes.Length / 4; i++) parts[i] = BitConverter.ToInt32(bytes, i * 4);
                    return new decimal(parts[0], parts[1], parts[2], !positive, (byte)scale);
                }
                case 0x28:
                {
                    if (Byte() == 0) return null;
                    return new DateTime(1, 1, 1).AddDays(Days3());
                }
                case 0x2A:
                {
                    int scale = Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    var time = Take(length - 3);
                    long units = 0;
                    for (int i = time.Length - 1; i >= 0; i--) units = (units << 8) | time[i];
                    return new DateTime(1, 1, 1).AddDays(Days3()).AddTicks(units * (long)Math.Pow(10, 7 - scale));
                }
                case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
                {
                    int maxLength = UShort();
                    // The five collation bytes are skipped, and single-byte text is then read as
                    // Latin-1 whatever code page that collation names. SQL Server decodes such
                    // text by the collation.
                    if (type == 0xA7 || type == 0xAF || type == 0xE7 || type == 0xEF) Take(5);
                    byte[] bytes;
                    if (maxLength == 0xFFFF) bytes = Plp();
                    else
                    {
                        int length = UShort();
                        bytes = length == 0xFFFF ? null : Take(length);
                    }
                    return Decode(type, bytes);
                }
                case 0x22: case 0x23: case 0x63:
                {
                    Int();
                    if (type != 0x22) Take(5);
                    int length = Int();
                    return length == -1 ? null : Decode(type, Take(length));
                }
                default:
                    // Parameter types not handled above, such as xml or sql_variant, end in an
                    // error in this stub, while SQL Server accepts them.
                    throw new SqlError(8016, "The stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        static object Decode(byte type, byte[] bytes)
        {
            if (bytes == null) return null;
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(bytes);
            if (type == 0xA7 || type == 0xAF || type == 0x23) return Encoding.Latin1.GetString(bytes);
            return bytes;
        }

        int Days3()
        {
            var bytes = Take(3);
            return bytes[0] | (bytes[1] << 8) | (bytes[2] << 16);
        }

        DateTime DateTime8()
        {
            int days = Int();
            uint ticks = (uint)Int();
            return Tds.BaseDate.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            var data = new MemoryStream();
            for (int chunk = Int(); chunk != 0; chunk = Int()) data.Write(Take(chunk), 0, chunk);
            return data.ToArray();
        }
    }

    static class Tds
    {
        /// <summary>Latin1_General, case-insensitive: the server's default collation.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        public const byte EnvChangeToken = 0xE3;
        public const byte CommandSelect = 0xC1;
        public const byte CommandInsert = 0xC3;
        public const byte CommandDelete = 0xC4;
        public const byte CommandUpdate = 0xC5;
    }
}
