using System;

namespace BelteRel.ISR.MainModule.Event.Args
{
    /// <summary>
    /// Provides data for a <see cref="BelteRel.ISR.MainModule.ISRTestText"/>. It is used where stating as to whether ISRTestText is correct or not. The class is used to send some additional messages.
    /// </summary>
    public class ISRTestTextEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BelteRel.ISR.MainModule.Event.Args.ISRTestTextEventArgs"/> and sets the parameter message into qualified parameter.
        /// </summary>
        /// <param name="message">The message text.</param>
        public ISRTestTextEventArgs(string message)
        {
            // The message is fixed when the event is raised, and the private setter keeps handlers
            // from replacing it, so every subscriber reads the same text.
            Message = message;
        }
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message as a text.
        /// </value>
        public string Message { get; private set; }
    }
}
