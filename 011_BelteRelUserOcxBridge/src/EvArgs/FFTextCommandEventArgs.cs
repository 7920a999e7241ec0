/*
 * Passes a text command and its parameter string to event handlers; both are fixed when the event
 * data is created.
 */
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFTextCommandEventArgs : EventArgs
    {
        public FFTextCommandEventArgs(string textCommand, string prms)
        {
            TextCommand = textCommand;
            CommandParameter = prms;
        }
        
        public string TextCommand { get; private set; }

        public string CommandParameter { get; private set; }     
    }
}
