/*
 * Writes messages to the Windows event log under a fixed source in the Application log, and
 * creates that source on first use if it does not exist. Exception builds one text entry and
 * passes it to Error. The entry holds the exception, optional state from an ISRRootNode, and the
 * source and stack trace of both the exception and its direct inner exception. The level helpers
 * differ only in the entry type they hand to Write. The connection string in a report goes through
 * HidePassword first, so its password entries are not written.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BelteRel.ISR.MainModule.Logging
{
    public static class EventLogger
    {
        private static string _source = "BelteRel Selection";
        private static string _log = "Application";

        public static void Exception(Exception ex)
        {
            Exception(ex, null);
        }

        /// <summary>
        /// Root is optional, and when it is null the root-state block is left out. Only one level
        /// of InnerException is reported, so deeper inner exceptions are not followed.
        /// </summary>
        public static void Exception(Exception ex, ISRRootNode root)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(ex.Message);
            sb.AppendLine();
            if (root != null)
            {
                sb.AppendLine("ConectionString: " + HidePassword(root.AdoNetConnectionString));
                sb.AppendLine("ChildsCount: " + root.ChildsCount);
                sb.AppendLine("CurrentUserDsn: " + root.Settings.CurrentUserDsn.ToString());
                sb.AppendLine("CurrentAddressDsn: " + root.CurrentAddressDsn.ToString());
                sb.AppendLine("CurrentEstateDsn: " + root.CurrentEstateDsn.ToString());
                sb.AppendLine("CurrentInquiryDsn: " + root.CurrentInquiryDsn.ToString());
                sb.AppendLine("BelteRelPath: " + root.BelteRelPath);
                sb.AppendLine("SelectionKind: " + root.SelectionKind.ToString());
                sb.AppendLine("ViewKind: " + root.ViewKind.ToString());
            }
            sb.AppendLine();

            sb.AppendLine("Quelle: " + ex.Source);
            sb.AppendLine();
            sb.AppendLine(ex.StackTrace);

            if (ex.InnerException != null)
            {
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine("InnerException:");
                sb.AppendLine(ex.InnerException.Message);
                sb.AppendLine();

                sb.AppendLine("Quelle: " + ex.InnerException.Source);
                sb.AppendLine();
                sb.AppendLine(ex.InnerException.StackTrace);
            }
            EventLogger.Error(sb.ToString());
        }

        /// <summary>
        /// Parses the string as key=value pairs and drops the Password and Pwd entries. For
        /// example, a string holding Server and Pwd comes back with only the Server entry. Null or
        /// empty input is returned unchanged. A string the builder cannot parse yields an empty
        /// string, so nothing from it reaches the log.
        /// </summary>
        private static string HidePassword(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }
            try
            {
                System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                builder.Remove("Password");
                builder.Remove("Pwd");
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        public static void Error(string message)
        {
            Write(message, EventLogEntryType.Error);
        }

        public static void Warning(string message)
        {
            Write(message, EventLogEntryType.Warning);
        }

        public static void Information(string message)
        {
            Write(message, EventLogEntryType.Information);
        }

        public static void SuccessAudit(string message)
        {
            Write(message, EventLogEntryType.SuccessAudit);
        }

        public static void FailureAudit(string message)
        {
            Write(message, EventLogEntryType.FailureAudit);
        }

        /// <summary>
        /// Checks for the source on every call before writing the entry.
        /// </summary>
        private static void Write(string message, EventLogEntryType type)
        {
            if (!System.Diagnostics.EventLog.SourceExists(_source))
            {
                System.Diagnostics.EventLog.CreateEventSource(_source, _log);
            }

            System.Diagnostics.EventLog.WriteEntry(_source, message, type);
        }
    }
}
