/*
 * The contract a user control offers its host: setup from a GUID string, message and mode
 * notifications, a tab adapter, a remote read, search and list filling, and string commands. The
 * shorts passed to OM and hModus match the constructor parameters of FFOMEventArgs and
 * FFHModusEventArgs.
 */
using BelteRel.UserOcxBridge.Enums;

namespace BelteRel.UserOcxBridge.Interfaces
{
    public interface IFFUserOcx
    {    
        void Init(string userOcxGuid);
        void OM(short getmsg, short p, object sstr, bool cancel);
        void hModus(short newModus);

        IFFTabAdapter SSTab { get; }
        void ClearForm();
        void Form_Activate();
        int HWnd { get; }
        bool NetControl { get; }

        /// <summary>
        /// Takes the table name and DSN as strings, the same inputs FFRemoteReadEventArgs parses.
        /// </summary>
        string pRemote_Read(string strTbl, string strDsn);

        string DoSearch(string suche = null, short sucheFlag = 0);
        void LisMainFill(string sql);

        void ExecuteCommand(string command);
        void ExecuteCommandWithParam(string command, string commandParameter);
        string ExecuteCommandWithResult(string command, string commandParameter);
    }

    
}
