using System;
using System.Data;

namespace BelteRel.Common.Data
{
    /// <summary>
    /// Reads typed column values: DBNull gives the default, enums are built from their numbers and
    /// other values are converted to the asked type.
    /// </summary>
    public class FFDataReaderAdapter : IDisposable
    {
        private IDataReader _reader;

        public FFDataReaderAdapter(IDataReader reader)
        {
            _reader = reader;
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public T Get<T>(string columnName)
        {
            return Get(columnName, default(T));
        }

        public T Get<T>(string columnName, T defaultValue)
        {
            object value = _reader[columnName];
            if (value == null || value is DBNull) return defaultValue;
            if (value is T) return (T)value;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum) return (T)Enum.ToObject(type, value);
            return (T)Convert.ChangeType(value, type);
        }

        public void Close()
        {
            _reader.Close();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
