// Stand-in for DevExpress.XtraBars, XtraBars.Navigation and XtraLayout (not served): MainView
// declares and names one object of each but never shows them, so they only hold their settings.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class TabFormPage
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }
}

namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlElement
    {
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool GroupBordersVisible { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
