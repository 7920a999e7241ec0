using BelteRel.Common.Messaging;
using BelteRel.Common.Classic;
using System;
using System.Diagnostics;
using Microsoft.VisualBasic;

namespace BelteRel.UserOcxBridge.Adapters
{
    /// <summary>
    /// Wraps the COM helper so add-in code can log and set captions without touching late binding
    /// directly.
    /// </summary>
    public class FFUserOcxAdapter
    {
        /// <summary>
        /// the OCX helper object created from its ProgID
        /// </summary>
        private dynamic _userOcxHelper;

        /// <summary>
        /// Constructor
        /// </summary>
        internal FFUserOcxAdapter(string userOcxGuidKey)
        {
            // If the ProgID is not registered, CreateObject throws.
            _userOcxHelper = Interaction.CreateObject("BelteRel.clUserOcxWrapper");
            // Init must run before any DoLog or SetCaption call reaches the helper.
            _userOcxHelper.Init(userOcxGuidKey);
        }



        /// <summary>
        /// the reference to the OCX helper object
        /// </summary>
        public dynamic OleUserOcxHelper { get { return _userOcxHelper; } }

        public void DoLog(FFLogMsgType logType, string message, params object[] args)
        {
          
            string theMessage;


            // A null params array counts as no arguments, so message is sent as is and its braces
            // are not parsed as format items.
            if ((args ?? new object[0]).Length > 0)
            {
                theMessage = String.Format(message, args);
            }
            else
            {
                theMessage = message;
            }
           

            var theFFMessage = new FFLogMessage(logType, theMessage);
            // The helper receives one pipe-separated line built from the log type and text.
            _userOcxHelper.DoLog(FFLogMessage.BuildDefaultOutput(theFFMessage, "|"));
        }


        /// <summary>
        /// call _userOcxHelper.SetCaption(string)
        /// </summary>
        public void SetCaption(string caption)
        {
            // Caption updates are skipped while a debugger is attached.
            if (!Debugger.IsAttached)
            {
            _userOcxHelper.SetCaption(caption);
            }

        }



    }
}
