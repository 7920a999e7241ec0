/*
 * A list of Detail entries with overloads that either append or upsert by type and name. Add never
 * looks for an existing entry, so it can create duplicates. Each Set finds an entry through
 * FindItem, appends a new one only when none matches, and then overwrites the fields it covers, so
 * repeated calls with the same type and name update one entry. Lookups by name alone match only
 * untyped entries, and Find and both Remove overloads rely on that.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// Calls such as this.Add(d) and this.Remove(detail) reach the List&lt;Detail&gt; members,
    /// since no overload here takes a single Detail.
    /// </summary>
    public class Details : List<Detail>
    {
        /// <summary>
        /// Leaves Type empty and the ranges at their defaults: Von_Num and Bis_Num stay 0 and the
        /// range strings stay null, whereas Set writes -1 and empty strings.
        /// </summary>
        public Detail Add(String name, String value, int maxLength, string must, string quantifier)
        {
            Detail d = new Detail();
            d.Name = name;
            d.Value = value;
            d.MaxLength = maxLength;
            d.Must = must;
            d.Quantifier = quantifier;
            this.Add(d);

            return d;
        }

        /// <summary>
        /// An untyped entry without length limit, must or quantifier.
        /// </summary>
        public Detail Add(String name, String value)
        {
            return this.Add(name, value, 0, null, null);
        }

        /// <summary>
        /// Name, value, range, length, must and quantifier are copied here.
        /// </summary>
        public Detail Add(String name, String value, double von_Num, double bis_Num, string von_Str, string bis_Str, int maxLength, string must, string quantifier)
        {
            return this.Add(name, null, value, null, von_Num, bis_Num, von_Str, bis_Str, maxLength, must, quantifier);
        }

        /// <summary>
        /// Type and LinkId are not set, so the entry stays untyped and FindItem(name) can reach it.
        /// </summary>
        public Detail Add(String name, String FLDART_DSN, String value, string FLDARTOP_DSN, double von_Num, double bis_Num, string von_Str, string bis_Str, int maxLength, string must, string quantifier)
        {
            Detail d = new Detail();
            d.Name = name;
            d.Value = value;
            d.MaxLength = maxLength;
            d.Must = must;
            d.Quantifier = quantifier;
            d.FLDART_DSN = FLDART_DSN;
            d.FLDARTOP_DSN = FLDARTOP_DSN;
            d.Von_Num = von_Num;
            d.Bis_Num = bis_Num;
            d.Von_Str = von_Str;
            d.Bis_Str = bis_Str;
            this.Add(d);

            return d;
        }

        /// <summary>
        /// Resets the ranges to -1 and empty strings. On a reused entry, FLDART_DSN and
        /// FLDARTOP_DSN keep their earlier values.
        /// </summary>
        public Detail Set(string typeName, String name, String value, int maxLength, string must, string quantifier, string linkId)
        {
            Detail detail = this.FindItem(typeName, name);

            if (detail == null)
            {
                detail = new Detail();
                this.Add(detail);
            }

            // The match was case-insensitive, so this also rewrites the casing; an entry named
            // "Price" that is set with "PRICE" becomes "PRICE".
            detail.Type = typeName;
            detail.Name = name;
            detail.Value = value;
            detail.Von_Num = -1;
            detail.Bis_Num = -1;
            detail.Von_Str = string.Empty;
            detail.Bis_Str = string.Empty;
            detail.MaxLength = maxLength;
            detail.Must = must;
            detail.Quantifier = quantifier;
            detail.LinkId = linkId;

            return detail;
        }

        /// <summary>
        /// The upsert above without must, quantifier and link.
        /// </summary>
        public Detail Set(string typeName, String name, String value, int maxLength)
        {
            return this.Set(typeName, name, value, maxLength, null, null, null);
        }

        /// <summary>
        /// Like the upsert above but with explicit ranges; the two DSN fields are still left
        /// untouched on a reused entry.
        /// </summary>
        public Detail Set(string typeName, String name, String value, double von_Num, double bis_Num, string von_Str, string bis_Str, int maxLength, string must, string quantifier, string linkId)
        {
            Detail detail = this.FindItem(typeName, name);

            if (detail == null)
            {
                detail = new Detail();
                this.Add(detail);
            }

            detail.Type = typeName;
            detail.Name = name;
            detail.Value = value;
            detail.Von_Num = von_Num;
            detail.Bis_Num = bis_Num;
            detail.Von_Str = von_Str;
            detail.Bis_Str = bis_Str;
            detail.MaxLength = maxLength;
            detail.Must = must;
            detail.Quantifier = quantifier;
            detail.LinkId = linkId;

            return detail;
        }

        /// <summary>
        /// The range upsert above without length limit, must, quantifier and link.
        /// </summary>
        public Detail Set(string typeName, String name, String value, double von_Num, double bis_Num, string von_Str, string bis_Str)
        {
            return this.Set(typeName, name, value, von_Num, bis_Num, von_Str, bis_Str, 0, null, null, null);
        }

        /// <summary>
        /// Also writes both DSN fields. Overwrite, AD_Detail_Name and the two Value_LCID fields
        /// still keep their earlier values.
        /// </summary>
        public Detail Set(string typeName, String name, String FLDART_DSN, String value, string FLDARTOP_DSN, double von_Num, double bis_Num, string von_Str, string bis_Str, int maxLength, string must, string quantifier, string linkId)
        {
            Detail detail = this.FindItem(typeName, name);

            if (detail == null)
            {
                detail = new Detail();
                this.Add(detail);
            }

            detail.Type = typeName;
            detail.Name = name;
            detail.Value = value;
            detail.Von_Num = von_Num;
            detail.Bis_Num = bis_Num;
            detail.Von_Str = von_Str;
            detail.Bis_Str = bis_Str;
            detail.MaxLength = maxLength;
            detail.Must = must;
            detail.Quantifier = quantifier;
            detail.LinkId = linkId;
            detail.FLDART_DSN = FLDART_DSN;
            detail.FLDARTOP_DSN = FLDARTOP_DSN;

            return detail;
        }

        /// <summary>
        /// A typed entry with the same name is not found here.
        /// </summary>
        public Detail FindItem(String name)
        {
            return this.FindItem(null, name);
        }

        /// <summary>
        /// Linear search that compares names ignoring case and returns the first match or null. An
        /// empty typeName matches only entries without a Type; otherwise Type must match too, so
        /// ("unit","Price") finds Type "UNIT", Name "price". Entries with an empty Name never
        /// match.
        /// </summary>
        public Detail FindItem(string typeName, String name)
        {
            if (String.IsNullOrEmpty(typeName))
            {
                foreach (Detail detail in this)
                {
                    if (!String.IsNullOrEmpty(detail.Name) &&
                        detail.Name.ToUpper() == name.ToUpper() &&
                        String.IsNullOrEmpty(detail.Type)
                       )
                        return detail;
                }
            }
            else
            {
                foreach (Detail detail in this)
                {
                    if (!String.IsNullOrEmpty(detail.Name) &&
                        detail.Name.ToUpper() == name.ToUpper() &&
                        !String.IsNullOrEmpty(detail.Type) &&
                        detail.Type.ToUpper() == typeName.ToUpper()
                       )
                        return detail;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the removed entry's value, or null when nothing matched; null is also returned
        /// when the stored value was null.
        /// </summary>
        public string Remove(String name)
        {
            string value = null;
            Detail detail = this.FindItem(name);

            if (detail != null)
            {
                value = detail.Value;
                this.Remove(detail);
            }
            return value;
        }

        public bool Remove(String name, String value)
        {
            Detail detail = this.FindItem(name);

            // Values compare ignoring case, so a stored "Yes" with value "YES" removes the entry.
            if (detail != null && detail.Value.ToUpper() == value.ToUpper())
            {
                this.Remove(detail);
                return true;
            }
            else
                return false;
        }

        public string Find(string name)
        {
            string value = null;
            Detail detail = this.FindItem(name);

            if (detail != null)
            {
                value = detail.Value;
            }

            return value;
        }

        /// <summary>
        /// Every entry is preceded by a line break, so the text starts with one; a typed entry
        /// reads "Type(unit): Price = 12 (10)".
        /// </summary>
        public string Dump()
        {
            StringBuilder buf = new StringBuilder();

            foreach (Detail detail in this)
            {
                buf.AppendLine();
                if (!string.IsNullOrEmpty(detail.Type))
                    buf.Append("Type(" + detail.Type + "): ");
                buf.Append(detail.Name + " = " + detail.Value + " (" + detail.MaxLength.ToString() + ")");
            }
            return buf.ToString();
        }
    }
}
