/*
 * Extends the text-command event arguments with a publicly settable result text, which stays null
 * until assigned.
 */
namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFExtendedTextCommandEventArgs : FFTextCommandEventArgs
    {
        public FFExtendedTextCommandEventArgs(string textCommand, string prms) : base(textCommand, prms) { }
        
        public string ResultText { get; set; }

    }
}
