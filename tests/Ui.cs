using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace BelsaVel.KeyCodes.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: on a UI thread of their own, acting on dialogs
    /// as they open, reading controls and clicking menu items.
    /// </summary>
    static class Ui
    {
        static Exception failure;

        /// <summary>
        /// Runs the body on a new STA thread, in a fresh copy of the shipped templates as the
        /// working directory, and rethrows what failed in it or in a dialog handler.
        /// </summary>
        public static void Run(Action body)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "messages")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            Environment.CurrentDirectory = dir;
            failure = null;
            Thread t = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = failure ?? e; }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Dispose();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            if (!t.Join(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The UI thread did not finish.");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Runs act on the next visible form of that type name, in its modal loop.</summary>
        public static void When(string typeName, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name != typeName || !f.Visible)
                        continue;
                    timer.Dispose();
                    try { act(f); }
                    catch (Exception ex) { failure = failure ?? ex; Answer(DialogResult.No); f.Close(); }
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box; the returned call gives the text it showed.</summary>
        public static Func<string> Answer(DialogResult result)
        {
            string text = null;
            When("MessageBoxForm", f =>
            {
                text = Get<string>(f, "msgbox_text");
                f.DialogResult = result;
            });
            return () => text;
        }

        public static T Get<T>(object o, string field)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, field);
        }

        /// <summary>Clicks a menu item of the form, from the main menu or a menu strip.</summary>
        public static void Click(object form, string item)
        {
            object mi = Get<object>(form, item);
            if (mi is MenuItem)
                ((MenuItem)mi).PerformClick();
            else
                ((ToolStripItem)mi).PerformClick();
        }

        public static Form1 MainWindow()
        {
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }
    }
}
