using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the windows that a call opens, as a user would: a WinForms timer on the test's thread
    /// ticks inside their modal loops. A message box is closed and its text kept; any other new form
    /// goes to the handler, which must close it.
    /// </summary>
    static class Ui
    {
        public static List<string> Drive(Action act, Action<Form> handle = null)
        {
            var shown = new List<string>();
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !before.Add(f)) continue;
                    string text = MessageText(f);
                    shown.Add(text ?? f.Text);
                    Form form = f;
                    form.BeginInvoke((Action)(() => { if (text != null || handle == null) form.Close(); else handle(form); }));
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return shown;
        }

        // Mono's MessageBox is a form of its own that keeps its text in a field.
        static string MessageText(Form f)
        {
            if (f.GetType().Name != "MessageBoxForm") return null;
            return f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f)).FirstOrDefault(v => !string.IsNullOrEmpty(v));
        }

        public static void Click(Form form, string menuItem)
        {
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }
    }
}
