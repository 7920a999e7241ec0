/*
 * Log message model: each message records its type, its text and the local time it was created. It
 * can format itself as one line, and FFLogMsgEventArgs carries it to listeners.
 */
using System;

namespace BelteRel.Common.Messaging
{
    public enum FFLogMsgType { Debug, Warning, Error }

    public class FFLogMessage
    {
        public FFLogMessage(FFLogMsgType logMsgType, string message)
        {
            LogMsgType = logMsgType;
            Message = message;
            // The time is taken when the message is built, not when it is written out.
            TimeStamp = DateTime.Now;
        }

        public FFLogMsgType LogMsgType { get; private set; }
        public string Message { get; private set; }
        public DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Time, type and text of the message, joined by separator.
        /// </summary>
        public static string BuildDefaultOutput(FFLogMessage logMessage, string separator)
        {
            // With separator " | " this gives e.g. "14:03:07.250 | Warning | text"; the type is
            // written by its enum name.
            return String.Join(separator, logMessage.TimeStamp.ToString("HH:mm:ss.fff"), logMessage.LogMsgType, logMessage.Message);
        }

        public string BuildDefaultOutput(string separator)
        {
            return BuildDefaultOutput(this, separator);
        }
    }

    public class FFLogMsgEventArgs : EventArgs
    {
        public FFLogMsgEventArgs(FFLogMessage logMessage)
        {
            LogMessage = logMessage;
        }

        public FFLogMessage LogMessage { get; private set; }
    }
}
