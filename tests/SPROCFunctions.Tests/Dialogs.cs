/*
 * Test helpers that reach into forms by reflection: reading private fields, invoking private
 * handlers, pumping the message loop until a condition holds, and answering modal dialogs while an
 * action runs. Every helper must run on the thread that owns the forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace SPROCFunctions.Tests
{
    // Runs code on the test's thread as a user would, answering the modal dialogs it opens: each
    // message box is closed (its caption is recorded) and each file dialog is given fileName.
    static class Dialogs
    {
        public static List<string> Answer(Action action, string fileName = null)
        {
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks through the message loop, and a modal dialog runs its
            // own loop, so the tick still fires while the action is blocked inside ShowDialog or
            // MessageBox.Show.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Dialogs are recognised by their runtime type name; any other open form is
                    // left alone.
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        captions.Add(form.Text);
                        form.Close();
                    }
                    else if (form.GetType().Name == "DialogForm" && fileName != null)
                    {
                        // The file name goes into the first editable combo box, and the button
                        // labelled Open or Save confirms it.
                        form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        form.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                    }
                }
            };
            timer.Start();
            // Disposing the timer in finally stops it from answering dialogs that later code
            // opens, even when the action throws.
            try { action(); }
            finally { timer.Dispose(); }
            return captions;
        }

        public static T Field<T>(object owner, string name)
        {
            // GetField searches only the runtime type, so a misspelt name or a private field
            // declared on a base class yields null and a NullReferenceException here.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        // Lets the window's queued loaders run while the test waits.
        public static void WaitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            // The loop polls every 20 ms for at most 10 seconds, and the final assert fails the
            // test if the condition never became true.
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Xunit.Assert.True(done());
        }

        public static object Call(object owner, string method, params object[] args)
        {
            // The method is matched by the runtime types of the arguments, so no argument may be
            // null, and only non-public instance methods are found.
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);
        }
    }
}
