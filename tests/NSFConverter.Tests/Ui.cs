/*
 * Reads and calls non-public members of forms by reflection and runs the Windows Forms message
 * loop. This lets tests drive forms as a user would and answer modal dialogs without blocking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace NSFConverter.Tests
{
    /// <summary>Reaches a form's controls and pumps its messages, as a user's clicks would.</summary>
    static class Ui
    {
        /// <summary>
        /// Climbs five directory levels from the test output folder to stubs/samples.
        /// </summary>
        public static string Sample(string name) => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/samples", name));

        /// <summary>
        /// Looks up instance fields whether public or not, so a form's private control fields can
        /// be reached.
        /// </summary>
        public static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Only non-public handlers are found; each is called with a null sender and empty
        /// EventArgs.
        /// </summary>
        public static void Call(object owner, string method) =>
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });

        public static void Pump(Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // DoEvents lets timers and queued UI work run. The condition is checked once more
            // after the loop, so a success that comes in late still passes.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert(done(), "timed out");
        }

        /// <summary>Runs the action; each modal window it opens is answered (closed by default) and its title and texts kept.</summary>
        public static List<string> Dialogs(Action action, Action<Form> answer = null)
        {
            var seen = new List<string>();
            // Forms already open, such as the main form, are never reported.
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (_, e) =>
            {
                // Ticks fire only while messages are pumped, for example inside ShowDialog or
                // Pump. The list is copied because answering a form closes it.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f) && f.Modal).ToList())
                {
                    // Each entry holds the type name, the title and every non-public string field,
                    // so tests can match on message text.
                    seen.Add(f.GetType().Name + "|" + f.Text + "|" + string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
                    (answer ?? (x => x.Close()))(f);
                }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); }
            return seen;
        }

        static void Assert(bool ok, string message) { if (!ok) throw new TimeoutException(message); }
    }
}
