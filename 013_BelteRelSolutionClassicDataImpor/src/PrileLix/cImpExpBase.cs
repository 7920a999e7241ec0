/*
 * Collects log messages in memory for import and export runs and writes them to four files that
 * share one path and base name. SetLogFile must come first: it derives the .log, .err, .warn and
 * .notfound paths, deletes old files of those names and starts an empty buffer. DoLog buffers each
 * message, writing warnings to the .warn file and exception details to the .err file right away.
 * DoWriteLog then appends the buffered text to the .log file and empties the buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using File = System.IO.File;

namespace BelteRel.Solution.Classic.DataImport.PrileLix
{
    public class cImpExpBase
    {
        public string FFPath;
        public string FFUser;
        public string FFUserPass;

        private string _errFilename;
        private string _warnFilename;
        private string _notFoundFilename;
        private string _logFilename;
        private StringBuilder _logBuffer;

        public cImpExpBase()
        {
        }

        public string ErrFilename
        {
            get
            {
                return _errFilename;
            }
        }
        public string WarnFilename
        {
            get
            {
                return _warnFilename;
            }
        }

        public string NotFoundFilename
        {
            get
            {
                return _notFoundFilename;
            }
        }

        public string LogFilename
        {
            get
            {
                return _logFilename;
            }
        }

        public void SetLogFile(string logPath, string logFilename)
        {
            _logBuffer = new StringBuilder();
            // Parts are joined with a backslash, so logPath "imp" and name "run1" give
            // "imp\run1.log".
            _logFilename = logPath + "\\" + logFilename + ".log";
            _errFilename = logPath + "\\" + logFilename + ".err";
            _warnFilename = logPath + "\\" + logFilename + ".warn";
            _notFoundFilename = logPath + "\\" + logFilename + ".notfound";

            // The .log, .err and .warn writers append, so without these deletions the output of
            // earlier runs would pile up.
            if (File.Exists(_logFilename))
            {
                File.Delete(_logFilename);
            }

            if (File.Exists(_errFilename))
            {
                File.Delete(_errFilename);
            }

            if (File.Exists(_warnFilename))
            {
                File.Delete(_warnFilename);
            }


            if (File.Exists(_notFoundFilename))
            {
                File.Delete(_notFoundFilename);
            }
        }

        public void DoLog(string Message)
        {
            DoLog(Message, null);
        }

        public void DoLog(Exception exception)
        {
            DoLog(null, exception);
        }

        private void DoLog(string Message, Exception exception)
        {

            if (exception != null)
            {
                // An exception replaces any message: the buffer gets only its short text, and the
                // .err file gets the full ToString with each "--->" moved onto a new line.
                Message = ">>>> Fehler: " + exception.Message;
                if (!string.IsNullOrEmpty(_errFilename))
                {
                    StreamWriter sw = new StreamWriter(_errFilename, true, GenericXmlFile<FFImport>.EncodingDefault);
                    string msg = ">>>> Fehler: " + exception.ToString();
                    msg = msg.Replace("--->", "\r\n--->");
                    sw.WriteLine(msg);
                    sw.Close();
                }
            }

            // Before SetLogFile no buffer exists, so the message is dropped.
            if (_logBuffer == null)
            {
                return;
            }

            // A message with the FFImport.WARNING prefix goes to the .warn file and also to the
            // buffer.
            if (!string.IsNullOrEmpty(Message) && Message.StartsWith(FFImport.WARNING))
            {
                StreamWriter sw = new StreamWriter(_warnFilename, true, GenericXmlFile<FFImport>.EncodingDefault);
                sw.WriteLine(Message);
                sw.Close();
            }

            _logBuffer.AppendLine(Message);
        }

        public void DoWriteLog()
        {
            if (!string.IsNullOrEmpty(_logFilename))
            {
                StreamWriter sw = new StreamWriter(_logFilename, true, GenericXmlFile<FFImport>.EncodingDefault);
                sw.Write(_logBuffer.ToString());
                sw.Close();
            }
            // The fresh buffer means the next call writes each message only once.
            _logBuffer = new StringBuilder();
        }

        public void DoLogNotFound(SortedList<string, string> col)
        {
            if (col == null)
            {
                return;
            }

            if (col.Count == 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(_notFoundFilename))
            {
                return;
            }

            // Opened with append false, so this replaces the file and writes the keys in
            // SortedList order, one per line. An empty or null list leaves the file untouched.
            StreamWriter sw = new StreamWriter(_notFoundFilename, false, GenericXmlFile<FFImport>.EncodingDefault);

            foreach (string key in col.Keys)
            {
                sw.WriteLine(key);
            }
            sw.Close();
        }
    }
}
