/*
 * Wraps one late-bound command object and exposes its Checked and Text properties as typed
 * members. Each get or set goes straight to the wrapped object through the Visual Basic late
 * binder, and nothing is cached here.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class FFCommand
    {
        private object m_oCommand;
        public bool Checked
        {
            get
            {
                // The getter converts the remote value with Visual Basic rules, so a value that
                // cannot be read as a Boolean throws InvalidCastException on read.
                return Conversions.ToBoolean(NewLateBinding.LateGet(this.m_oCommand, (Type)null, "Checked", new object[0], (string[])null, (Type[])null, (bool[])null));
            }
            set
            {
                object oCommand = this.m_oCommand;
                string propertyName = "Checked";
                object[] args = new object[1];
                args[0] = value;
                NewLateBinding.LateSet(oCommand, (Type)null, propertyName, args, (string[])null, (Type[])null);
            }
        }
        public string Text
        {
            get
            {
                return Conversions.ToString(NewLateBinding.LateGet(this.m_oCommand, (Type)null, "Text", new object[0], (string[])null, (Type[])null, (bool[])null));
            }
            set
            {
                object oCommand = this.m_oCommand;
                string propertyName = "Text";
                object[] args = new object[1];
                args[0] = value;
                NewLateBinding.LateSet(oCommand, (Type)null, propertyName, args, (string[])null, (Type[])null);
            }
        }
        public FFCommand(object oCommand)
        {
            // The constructor accepts null, and in that case every later property access fails in
            // the late binder.
            this.m_oCommand = RuntimeHelpers.GetObjectValue(oCommand);
        }
    }
}
