// Stand-in for the host's BelteRel.clUserOcxWrapper, through which a .NET control in a pane (011's
// FFUserOcx) logs and sets its pane's caption: Init takes the control's key, DoLog and SetCaption print
// the line and the caption under that key.
using System;
using System.Runtime.InteropServices;

namespace BelteRelHost
{
    [ProgId("BelteRel.clUserOcxWrapper")]
    public partial class clUserOcxWrapper
    {
        private string key;

        public void Init(string userOcxGuid) => key = userOcxGuid;
        public void DoLog(string line) => Console.WriteLine("UserOcx " + key + " Log: " + line);
        public void SetCaption(string caption) => Console.WriteLine("UserOcx " + key + " Caption: " + caption);
    }
}
