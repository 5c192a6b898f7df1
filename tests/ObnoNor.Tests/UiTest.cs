using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ObnoNor.Tests
{
    /// <summary>
    /// Runs forms on a UI thread of their own, as Application.Run does for the program, and
    /// answers the message boxes they show, keeping their texts.
    /// </summary>
    internal static class UiTest
    {
        public static readonly List<string> MessageBoxes = new List<string>();

        /// <summary>
        /// Paras.config beside the exe, which is where the program reads it.
        /// </summary>
        public static string ParasConfig
        {
            get { return System.IO.Path.Combine(Application.StartupPath, "Paras.config"); }
        }

        /// <summary>
        /// Puts the shipped Paras.config back and forgets the message boxes seen so far.
        /// </summary>
        public static void ResetConfig()
        {
            System.IO.File.Copy(System.IO.Path.Combine(Application.StartupPath, "Paras.shipped.config"), ParasConfig, true);
            lock (MessageBoxes)
            {
                MessageBoxes.Clear();
            }
        }

        public static T Show<T>(Func<T> create) where T : Form
        {
            T form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                form = create();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            if (!shown.WaitOne(30000))
            {
                throw new TimeoutException(typeof(T).Name + " was not shown");
            }
            return form;
        }

        /// <summary>
        /// A private field of the form, such as one of its controls.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Runs a private handler of the form on its UI thread without waiting, as a click does.
        /// </summary>
        public static void Click(Form form, string handler)
        {
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            form.BeginInvoke(new MethodInvoker(() => method.Invoke(form, new object[] { form, EventArgs.Empty })));
        }

        /// <summary>
        /// Waits for an open form of type T, such as a dialog a handler showed.
        /// </summary>
        public static T WaitForForm<T>() where T : Form
        {
            T found = null;
            // The form is listed once its window exists, before its Load handler has run, and
            // Mono's window mapping may pump a call sent to it before Load too. Mono's Form says
            // when Load has run; elsewhere a call through its message loop stands in for that.
            PropertyInfo loaded = typeof(Form).GetProperty("IsLoaded", BindingFlags.Instance | BindingFlags.NonPublic);
            WaitFor(() => (found = OpenForms().OfType<T>().FirstOrDefault()) != null && (loaded == null || (bool)loaded.GetValue(found)));
            if (loaded == null)
            {
                Do(found, () => { });
            }
            return found;
        }

        public static void Do(Form form, Action action)
        {
            form.Invoke(action);
        }

        public static TResult Get<TResult>(Form form, Func<TResult> func)
        {
            return (TResult)form.Invoke(func);
        }

        /// <summary>
        /// Waits until condition holds, answering message boxes meanwhile.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                AnswerMessageBoxes();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// Whether a message box "caption: text" has been answered.
        /// </summary>
        public static bool Seen(string messageBox)
        {
            lock (MessageBoxes)
            {
                return MessageBoxes.Contains(messageBox);
            }
        }

        /// <summary>
        /// Closes every open message box and records "caption: text".
        /// </summary>
        public static void AnswerMessageBoxes()
        {
            foreach (Form box in OpenForms())
            {
                if (box.GetType().Name != "MessageBoxForm" || box.IsDisposed)
                {
                    continue;
                }
                FieldInfo textField = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                string text = textField == null ? string.Empty : (string)textField.GetValue(box);
                try
                {
                    box.Invoke(new MethodInvoker(() => { box.Close(); }));
                    lock (MessageBoxes)
                    {
                        MessageBoxes.Add(box.Text + ": " + text);
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            try
            {
                foreach (Form f in Application.OpenForms)
                {
                    forms.Add(f);
                }
            }
            catch (InvalidOperationException)
            {
            }
            return forms;
        }
    }
}
