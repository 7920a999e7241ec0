/*
 * Wraps a late-bound commands collection so that commands can be run by name. The one-argument
 * constructor only stores the collection. The two-argument constructor also looks up a single
 * entry through the collection's default indexer and wraps it in an FFCommand. Both Execute
 * overloads forward to the collection's Execute member through the late binder and discard any
 * return value.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class FFCommands
    {
        private object m_oCommands;
        /// <summary>
        /// Stays null when the one-argument constructor is used.
        /// </summary>
        private BelteRel.Solution.Classic.Interop.FFCommand m_oCommand;
        public FFCommands(object oCommands)
        {
            this.m_oCommands = RuntimeHelpers.GetObjectValue(oCommands);
        }
        public FFCommands(object oCommands, string sCommand)
        {
            this.m_oCommands = RuntimeHelpers.GetObjectValue(oCommands);
            object[] indexArgs = new object[1];
            indexArgs[0] = sCommand;
            // LateIndexGet uses the string as the collection's default index; if the remote
            // collection rejects the name, the constructor throws before m_oCommand is set.
            object command = NewLateBinding.LateIndexGet(this.m_oCommands, indexArgs, (string[])null);
            this.m_oCommand = new BelteRel.Solution.Classic.Interop.FFCommand(RuntimeHelpers.GetObjectValue(command));
        }
        public void Execute(object sCommandName)
        {
            object oCommands = this.m_oCommands;
            string methodName = "Execute";
            object[] args = new object[1];
            args[0] = RuntimeHelpers.GetObjectValue(sCommandName);
            bool[] copyBack = new bool[1];
            copyBack[0] = true;
            // The final true tells LateCall to ignore the return value, so Execute behaves as a
            // procedure call.
            NewLateBinding.LateCall(oCommands, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack, true);
            if (copyBack[0])
            {
                sCommandName = RuntimeHelpers.GetObjectValue(args[0]);
            }
        }
        public void Execute(object sCommandName, object sCommandParam)
        {
            object oCommands = this.m_oCommands;
            string methodName = "Execute";
            object[] args = new object[2];
            args[0] = RuntimeHelpers.GetObjectValue(sCommandName);
            args[1] = RuntimeHelpers.GetObjectValue(sCommandParam);
            bool[] copyBack = new bool[2];
            copyBack[0] = true;
            copyBack[1] = true;
            NewLateBinding.LateCall(oCommands, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack, true);
            if (copyBack[0])
            {
                sCommandName = RuntimeHelpers.GetObjectValue(args[0]);
            }
            if (copyBack[1])
            {
                sCommandParam = RuntimeHelpers.GetObjectValue(args[1]);
            }
        }
    }
}
