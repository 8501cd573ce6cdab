// Stand-in for DevExpress.XtraSplashScreen (not served). A SplashScreenManager made with a parent
// form shows the splash form at once on a thread of its own, so it paints while the parent is
// being built, and closes it ClosingDelay ms after the parent's Shown event, or when the parent is
// disposed (so a parent that is never shown leaves no splash behind once disposed). Fade in/out
// is not reproduced.
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreen : XtraForm
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
        }

        /// <summary>Commands sent to the splash; the base ignores them.</summary>
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    public class SplashScreenManager : Component
    {
        private readonly Form parent;
        private Form splash;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            parent = parentForm;
            var shown = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                var form = (Form)Activator.CreateInstance(splashFormType);
                form.Shown += (s, e) => shown.Set();
                splash = form;
                Application.Run(form);
                shown.Set();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne(5000);
            parent.Shown += OnParentShown;
            parent.Disposed += (s, e) => CloseSplash();
        }

        /// <summary>Milliseconds the splash stays after the parent form is shown.</summary>
        public int ClosingDelay { get; set; }

        private void OnParentShown(object sender, EventArgs e)
        {
            if (ClosingDelay <= 0) { CloseSplash(); return; }
            var timer = new System.Windows.Forms.Timer { Interval = ClosingDelay };
            timer.Tick += (s, a) => { timer.Dispose(); CloseSplash(); if (!parent.IsDisposed) parent.Activate(); };
            timer.Start();
        }

        private void CloseSplash()
        {
            var form = splash;
            splash = null;
            if (form != null && form.IsHandleCreated && !form.IsDisposed) form.BeginInvoke((Action)form.Close);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseSplash();
            base.Dispose(disposing);
        }
    }
}
