using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BelteRel.Tests
{
    /// <summary>A job's windows under Xvfb: its modal dialogs answered from Application.Idle, and what it prints.</summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Runs the job; on each idle turn, answer gets each modal form still open and closes it. Messages
        /// that an earlier job's windows left queued are handled first, so that they cannot end this job's
        /// message loop.
        /// </summary>
        public static void Answer(Action job, Action<Form> answer)
        {
            Application.DoEvents();
            // Mono raises Idle on every thread's message loop (007's progress window has its own); answer on the job's only.
            Thread thread = Thread.CurrentThread;
            EventHandler idle = (s, e) =>
            {
                if (Thread.CurrentThread != thread) return;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList()) answer(form);
            };
            Application.Idle += idle;
            try { job(); }
            finally { Application.Idle -= idle; }
        }

        public static T Answer<T>(Func<T> job, Action<Form> answer)
        {
            T result = default;
            Answer(() => { result = job(); }, answer);
            return result;
        }

        /// <summary>The text of a message box.</summary>
        public static string MessageText(Form box) => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);

        /// <summary>What was printed (by the host stand-in's panes, say) while the action ran.</summary>
        public static string Output(Action action)
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }
    }
}
