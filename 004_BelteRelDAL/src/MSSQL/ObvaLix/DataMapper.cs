/*
 * Converts between DataRow column values and plain .NET values in both directions. The MapTo
 * methods turn DBNull into a default and otherwise unbox, convert or parse. The Map overloads turn
 * values that mean "nothing" (Guid.Empty, null or empty strings and arrays, DateTime.MinValue or
 * MaxValue, a missing key object) into DBNull. Numbers and booleans are written as themselves, so
 * 0 and false reach the database as values.
 */
using System;
using BelteRel.DataObjects;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
	public static class DataMapper
	{
        
        #region Get-Methods

        public static float MapToSingle(object field)
        {
            // Convert.ToSingle accepts any convertible type. MapToInt, MapToLong and MapToDouble
            // unbox instead, so they throw InvalidCastException unless the value has exactly their
            // type.
            return field == DBNull.Value ? 0.0f : Convert.ToSingle(field);
        }

        public static Guid MapToGuid(object field)
        {
            // Only MapToString also accepts a null reference; here null fails the unboxing cast.
            return field == DBNull.Value ? Guid.Empty : (Guid)field;
        }

        public static string MapToString(object field)
        {
            return (field == null || field == DBNull.Value ? string.Empty : field.ToString());
        }

        public static DateTime MapToDateTime(object field, DateTime defaultValue)
        {
            return field == DBNull.Value ? defaultValue : (DateTime)field;
        }

        public static DateTime MapToDateTime(object field)
        {
            // The fallback is DateTime.Now at the moment of the call, in local time.
            return MapToDateTime(field, System.DateTime.Now);
        }

        /// <summary>
        /// DBNull gives false. Text that bool.TryParse accepts, in any case, gives its value;
        /// otherwise only "1" gives true, so "0", "2" or "yes" all give false.
        /// </summary>
        public static bool MapToBool(object field)
        {
            bool erg;
            if (field == DBNull.Value)
            {
                return false;
            }
            else
            {
                if (bool.TryParse(field.ToString(), out erg))
                {
                    return erg;
                }
                else
                    if (field.ToString() == "1")
                    {
                        return true;
                    }
            }
            return false;
        }

        public static int MapToInt(object field)
        {
            return field == DBNull.Value ? 0 : (int)field;
        }

        public static long MapToLong(object field)
        {
            return field == DBNull.Value ? 0 : (long)field;
        }

        public static double MapToDouble(object field)
        {
            return field == DBNull.Value ? 0.0d : (double)field;
        }

        public static byte[] MapToByteArray(object field)
        {
            return field == DBNull.Value ? null : (byte[])field; 
        }
	    #endregion
	#region Set-Methods
        #region Base   

        public static object Map(Guid value)
        {
            return value == Guid.Empty ? DBNull.Value : (object)value;
        }

        public static object Map(IPrimaryKey value)
        {
            // A null object and an object whose key is Guid.Empty both become DBNull.
            return value == null || value.DSN == Guid.Empty ? DBNull.Value : (object)value.DSN;
        }

        #endregion

        #region Extended


        // Maps strings without length limit
        public static object Map(string value)
        {
            if (string.IsNullOrEmpty(value))
                return DBNull.Value;
            return value;
        }

        public static object Map(string value, int fieldSize)
        {
            if (string.IsNullOrEmpty(value))
                return DBNull.Value;

            // Longer text keeps its first fieldSize characters; a negative fieldSize makes
            // Substring throw.
            if (value.Length > fieldSize)
                return value.Substring(0,fieldSize);

            return value;
        }

        #region DateTime Overloads

        public static object Map(DateTime value)
        {
            return value == DateTime.MinValue || value == DateTime.MaxValue ? DBNull.Value : (object)value;
        }
        #endregion

        #region Numeric Overloads

        public static object Map(double value)
        {
            return value;
        }

        public static object Map(bool value)
        {
            // Stored as the ints 1 and 0; an int column read back gives "1", which MapToBool maps
            // to true.
            return value ? 1 : 0;
        }

        public static object Map(int value)
        {
            return value;
        }

        public static object Map(long value)
        {
            return value;
        }
        #endregion

        #region BinaryData
        public static object Map(byte[] value)
        {
            // A zero-length array is also written as NULL, so MapToByteArray reads it back as
            // null, not as an empty array.
            if (value == null)
                return DBNull.Value;
            if (value.Length == 0)
                return DBNull.Value;
                        
            return value;
        }
        #endregion

        #endregion

        #endregion
     

	}
}
