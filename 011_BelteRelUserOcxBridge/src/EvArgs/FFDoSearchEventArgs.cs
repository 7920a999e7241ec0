/*
 * Carries a search pattern and flag to event handlers, which may return a SQL filter by setting
 * SqlWhere.
 */
using System;

using BelteRel.UserOcxBridge.Enums;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFDoSearchEventArgs : EventArgs
    {
        internal FFDoSearchEventArgs(string searchPattern, short searchFlag)
        {
            this.searchPattern = searchPattern;
            // The short is cast without a check, so a number outside GSuchType's members is kept
            // as is.
            this.searchFlag = (GSuchType)searchFlag;
            this.SqlWhere = String.Empty;
        }


        public string searchPattern { get; private set; }

        public GSuchType searchFlag { get; private set; }

        public string SqlWhere { get; set; }

    }
}
