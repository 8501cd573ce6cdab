// Stand-in for DevExpress.XtraTab (not served): XtraTabControl is a WinForms TabControl and
// XtraTabPage a TabPage. Page images are held, not drawn.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage pendingSelection;

        /// <summary>The designer may name the selected page before adding it; it is selected once added.</summary>
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { if (value == null || TabPages.Contains(value)) SelectedTab = value; else pendingSelection = value; }
        }

        public PageAppearance AppearancePage { get; } = new PageAppearance();

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == pendingSelection) { pendingSelection = null; SelectedTab = (TabPage)e.Control; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        public ButtonImageOptions ImageOptions { get; } = new ButtonImageOptions();
    }
}
