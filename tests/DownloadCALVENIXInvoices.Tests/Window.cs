using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DownloadCALVENIXInvoices.Tests
{
    /// <summary>
    /// MainView as Program builds it, shown, with its private controls, fields and handlers
    /// reached by name. Message boxes that the window shows are recorded and answered with Answer,
    /// so that no box is left open.
    /// </summary>
    public sealed class Window : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly Timer answerer = new Timer { Interval = 50 };
        public readonly MainView View;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;

        public Window()
        {
            answerer.Tick += (s, e) => AnswerOpenBoxes();
            answerer.Start();
            View = new MainView();
            View.Show();
            // The splash closes a moment after the window is shown.
            for (int i = 0; i < 100 && Application.OpenForms.Count > 1; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        public T Get<T>(string name) => (T)typeof(MainView).GetField(name, Private).GetValue(View);

        public object Call(string method, params object[] args) => typeof(MainView).GetMethod(method, Private).Invoke(View, args);

        public void Click(string button) => Get<Button>(button).PerformClick();

        /// <summary>Pumps messages until the worker is done and its completion handler has run.</summary>
        public void WaitFor(string worker)
        {
            var w = Get<BackgroundWorker>(worker);
            var until = DateTime.Now.AddSeconds(60);
            while (w.IsBusy && DateTime.Now < until) Application.DoEvents();
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            if (w.IsBusy) throw new TimeoutException(worker);
        }

        /// <summary>Signs in through the Check button as a user would.</summary>
        public void SignIn(string taxCode, string password)
        {
            Get<Control>("textEdit_MST").Text = taxCode;
            Get<Control>("textEdit_Password").Text = password;
            Click("simpleButton_Check");
            WaitFor("backgroundWorker_Check");
        }

        private void AnswerOpenBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Messages.Add(MessageText(box));
                box.DialogResult = Answer;
            }
        }

        private static string MessageText(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", Private);
            return field != null ? (string)field.GetValue(box) : box.Text;
        }

        public void Dispose()
        {
            answerer.Stop();
            if (!View.IsDisposed)
            {
                View.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), View, "MainView_FormClosing");
                View.Dispose();
            }
            answerer.Dispose();
        }
    }
}
