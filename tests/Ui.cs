using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// Answers the dialogs a user would answer: while action runs, the first visible form that
    /// match accepts is handed to answer from the modal loop's idle time. A failed check in answer
    /// closes that form and fails the test once action returns.
    /// </summary>
    public static class Ui
    {
        public static void Answer(Action action, Func<Form, bool> match, Action<Form> answer)
        {
            bool answered = false;
            Exception failed = null;
            EventHandler idle = (s, e) =>
            {
                if (answered) return;
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        answered = true;
                        try
                        {
                            answer(f);
                        }
                        catch (Exception error)
                        {
                            failed = error;
                            f.Close();
                        }
                        return;
                    }
                }
            };
            Application.Idle += idle;
            try
            {
                action();
            }
            finally
            {
                Application.Idle -= idle;
            }
            if (failed != null) throw failed;
            Assert.True(answered, "no dialog was shown");
        }

        public static void Answer<F>(Action action, Action<F> answer) where F : Form
        {
            Answer(action, f => f is F, f => answer((F)f));
        }

        /// <summary>
        /// Clicks the message box button that gives result.
        /// </summary>
        public static void AnswerMessageBox(Action action, DialogResult result)
        {
            Answer(action, f => f.GetType().Name.Contains("MessageBox"), f => f.DialogResult = result);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T && match((T)c)) return (T)c;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>
        /// A designer field or private member of the form or control under test.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }
    }
}
