// Stand-in for DevExpress.XtraSplashScreen (not served). A SplashScreenManager made with a parent
// form shows the splash form at once, non-modally on the same UI thread, and closes it
// ClosingDelay ms after the parent's Shown event, or when the parent is disposed (so a parent
// that is never shown leaves no splash behind once disposed). Fade in/out is not reproduced.
using System;
using System.ComponentModel;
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
            splash = (Form)Activator.CreateInstance(splashFormType);
            splash.Show();
            splash.Refresh();
            parent.Shown += OnParentShown;
            parent.Disposed += (s, e) => CloseSplash();
        }

        /// <summary>Milliseconds the splash stays after the parent form is shown.</summary>
        public int ClosingDelay { get; set; }

        private void OnParentShown(object sender, EventArgs e)
        {
            if (ClosingDelay <= 0) { CloseSplash(); return; }
            var timer = new Timer { Interval = ClosingDelay };
            timer.Tick += (s, a) => { timer.Dispose(); CloseSplash(); if (!parent.IsDisposed) parent.Activate(); };
            timer.Start();
        }

        private void CloseSplash()
        {
            var form = splash;
            splash = null;
            if (form != null && !form.IsDisposed) { form.Close(); form.Dispose(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) CloseSplash();
            base.Dispose(disposing);
        }
    }
}
