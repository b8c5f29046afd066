using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Marathon.Tests
{
    /// <summary>
    /// Drives forms as a user would: pumps their messages, and answers the modal dialogs and
    /// message boxes they open.
    /// </summary>
    internal static class Ui
    {
        public static void PumpUntil(Func<bool> done, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("The form did not get there in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs show, which opens a modal form; answer gets each form that opens above the forms
        /// open before, until show returns. The texts of the message boxes seen are returned.
        /// </summary>
        public static string[] WithDialogs(Action show, Action<Form> answer, System.Collections.Generic.List<string> seen = null)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            seen = seen ?? new System.Collections.Generic.List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            var watch = Stopwatch.StartNew();
            var opened = new System.Collections.Generic.List<Form>();
            Exception failed = null;
            timer.Tick += (s, e) =>
                {
                    // A dialog that waits too long is closed, so the test fails instead of hanging.
                    if (watch.Elapsed.TotalSeconds > 30)
                        foreach (var form in opened.Where(f => f.Visible).Reverse().ToList())
                            Answer(form, DialogResult.Abort);
                    var top = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && f.Visible);
                    if (top == null) return;
                    before.Add(top);
                    opened.Add(top);
                    if (IsMessageBox(top))
                        seen.Add(string.Join(" ", top.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { MessageText(top) })));
                    // Answered outside the timer's tick, so that a message box the answer opens gets
                    // its own answer.
                    // A failed assertion closes the form and fails the test once show returns.
                    top.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                answer(top);
                            }
                            catch (Exception ex)
                            {
                                failed = failed ?? ex;
                                Answer(top, DialogResult.Abort);
                            }
                        }));
                };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                timer.Stop();
            }
            if (failed != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            return seen.ToArray();
        }

        private static string MessageText(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field != null ? Convert.ToString(field.GetValue(box)) : string.Empty;
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Answers every message box with the given answer, and leaves other forms alone.
        /// </summary>
        public static Action<Form> AnswerBoxes(DialogResult result)
        {
            return form =>
                {
                    if (IsMessageBox(form))
                        Answer(form, result);
                };
        }

        /// <summary>
        /// Closes a form with the given answer.
        /// </summary>
        public static void Answer(Form form, DialogResult result)
        {
            form.DialogResult = result;
            form.Close();
        }

        /// <summary>
        /// Clicks the menu item with the given text in a form's main menu, at any depth.
        /// </summary>
        public static void Click(Form form, string text)
        {
            var item = Find(form.Menu.MenuItems.Cast<MenuItem>(), text);
            if (item == null) throw new ArgumentException("No menu item " + text);
            item.PerformClick();
        }

        private static MenuItem Find(System.Collections.Generic.IEnumerable<MenuItem> items, string text)
        {
            foreach (var item in items)
            {
                if (item.Text == text) return item;
                var found = Find(item.MenuItems.Cast<MenuItem>(), text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// A form's control or other field, by the field's name.
        /// </summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        public static string TempFile(string contents)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, contents);
            return path;
        }
    }
}
