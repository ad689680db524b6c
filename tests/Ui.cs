/*
 * Drives WinForms controls in a real window from test code, running the message loop after each
 * action so that layout, painting and event handlers finish before the test checks anything.
 * Window shows a form and Host docks a control into it. Find and All locate controls by name or
 * type, which Click and Raise then act on. Window, Host, Click and Raise each end with a Pump.
 * AnswerFileDialog must be called before the action that opens a modal file dialog, because its
 * timer ticks inside that dialog's own message loop.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Cognex.InSight.Controls.Display;

namespace Cognex.AlignmentSDK.Tests
{
    /// <summary>Drives the controls in a real window as a user would.</summary>
    internal static class Ui
    {
        internal static Form Window()
        {
            var form = new Form { Width = 1000, Height = 600 };
            form.Show();
            Pump();
            return form;
        }

        /// <summary>Adds the control once the window shows, as the example does.</summary>
        internal static T Host<T>(Form form, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            Pump();
            return control;
        }

        /// <summary>
        /// The do-while checks the deadline after the body, so DoEvents runs at least once even for
        /// zero milliseconds; the default 50 ms gives roughly ten 5 ms rounds.
        /// </summary>
        internal static void Pump(int milliseconds = 50)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            while (DateTime.Now < end);
        }

        internal static void Until(Func<bool> done)
        {
            // Until gives up silently after ten seconds, so the caller must check the condition
            // again afterwards.
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
                Pump(10);
        }

        /// <summary>The control of that name nearest to the parent, so a sub display's own toolbar is not taken.</summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // The search is breadth first, one nesting level at a time, so a match near the parent
            // wins over a deeper control with the same name.
            var level = parent.Controls.Cast<Control>().ToList();
            while (level.Count > 0)
            {
                var found = level.OfType<T>().FirstOrDefault(c => c.Name == name);
                if (found != null)
                    return found;
                level = level.SelectMany(c => c.Controls.Cast<Control>()).ToList();
            }
            throw new ArgumentException("No control " + name);
        }

        internal static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
            Pump();
        }

        internal static CvsInSightDisplay Inner(Control display)
        {
            return All<CvsInSightDisplay>(display).First();
        }

        internal static System.Collections.Generic.IEnumerable<T> All<T>(Control parent) where T : Control
        {
            // This walk is depth first and yields a parent before its descendants, so Inner gets
            // the outermost display and throws if there is none.
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (var inner in All<T>(child))
                    yield return inner;
            }
        }

        /// <summary>Raises a mouse event ("OnMouseDown", "OnMouseMove", ...) or OnClick on a control.</summary>
        internal static void Raise(Control control, string method, double x = 0, double y = 0)
        {
            // The protected Control methods are found by reflection.
            var handler = typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            // Coordinates go through Math.Round, which rounds halves to even, so 2.5 becomes 2.
            object args = method == "OnClick" ? EventArgs.Empty : (object)new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x), (int)Math.Round(y), 0);
            handler.Invoke(control, new[] { args });
            Pump();
        }

        /// <summary>Answers the next file dialog with a file name and the filter at index.</summary>
        internal static void AnswerFileDialog(string fileName, int filterIndex = 0)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog is taken to be the first modal open form with a ComboBox as a direct
                // child.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.OfType<ComboBox>().Any());
                if (dialog == null)
                    return;
                timer.Stop();
                // Comparing exact types leaves out subclasses of ComboBox.
                var combos = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                // The filter box is recognised by text such as "(*", and the first other box gets
                // the file name.
                var filter = combos.First(c => c.Text.Contains("(*"));
                filter.SelectedIndex = filterIndex;
                combos.First(c => c != filter).Text = fileName;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
            timer.Start();
        }
    }
}
