using BelteRel.Common.Messaging;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;

namespace BelteRel.ISR.MainModule
{
    /// <summary>
    /// Base of the ISR nodes: the typed root, translation through the host's language pack and
    /// logging, which every node hands on to the root.
    /// </summary>
    public abstract class ISRBaseNode : FFNode
    {
        public new ISRRootNode Root()
        {
            return base.Root() as ISRRootNode;
        }

        public new T FindFirst<T>(bool recursive = false, MatchOptionsType matchOption = MatchOptionsType.IsEqual) where T : INode
        {
            return base.FindFirst<T>(recursive, matchOption);
        }

        /// <summary>
        /// A text may carry a note for translators after "%@%"; it is not part of the result.
        /// </summary>
        public string TranslateString(string text)
        {
            var translated = Root().FFApplication.LanguagePack.TranslateStringUnicode(text);
            var noteStart = translated.IndexOf("%@%");
            return noteStart < 0 ? translated : translated.Substring(0, noteStart);
        }

        protected internal virtual void Log(FFLogMsgType logType, string logMessage)
        {
            Root()?.Log(logType, logMessage);
        }

        protected internal virtual void Log(FFLogMsgType logType, string format, params object[] args)
        {
            Root()?.Log(logType, format, args);
        }

        protected internal virtual void Log(FFLogMessage logMessage)
        {
            Root()?.Log(logMessage);
        }
    }
}
