/*
 * Attribute that carries a database field's name, its field type and a maximum length; the
 * two-argument constructor leaves the length out.
 */
using System;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// FF-Datenbankattribut
    /// </summary>
    public class ObvaLixAttribute : Attribute
    {
        public string DbField;
        public string DbFieldType;
        public int MaxLength;
        
        public ObvaLixAttribute(string fldartName, string fldartType, int maxLength)
        {
            DbField = fldartName;
            DbFieldType = fldartType;
            MaxLength = maxLength;
        }

        public ObvaLixAttribute(string fldartName, string fldartType)
        {
            DbField = fldartName;
            DbFieldType = fldartType;
            // MaxLength is -1 when no length is passed, so that case can be told apart from any
            // length of zero or more.
            MaxLength = -1;
        }
    }
}
