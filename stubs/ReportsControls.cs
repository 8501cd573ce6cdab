// Stand-in for DevExpress XtraReports (DevExpress.XtraReports.UI): the report and the report
// controls src fills (labels, tables with rows and cells, pictures, barcodes, page breaks), their
// data bindings and the BeforePrint / PrintOnPage events. Templates are read by ReportsLoader.cs,
// laid out by ReportsLayout.cs and written as PDF by ReportsPdf.cs. Units are 1/100 inch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        internal static readonly Font DefaultFont = new Font("Times New Roman", 10F);
        internal readonly List<XRControl> Children = new List<XRControl>();

        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public float LeftF { get; set; }
        public float TopF { get; set; }
        public float WidthF { get; set; }
        public float HeightF { get; set; }
        public Font Font { get; set; } = DefaultFont;
        public Color ForeColor { get; set; } = Color.Black;
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public BorderSide Borders { get; set; } = BorderSide.None;
        public BorderDashStyle BorderDashStyle { get; set; } = BorderDashStyle.Solid;
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();

        /// <summary>Raised each time the control is laid out (for a detail band: once per data
        /// item), after its bindings have been applied.</summary>
        public event PrintEventHandler BeforePrint;

        internal void RaiseBeforePrint() => BeforePrint?.Invoke(this, new PrintEventArgs());

        internal IEnumerable<XRControl> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in Children)
                foreach (var d in c.SelfAndDescendants()) yield return d;
        }
    }

    public class XRLabel : XRControl
    {
        /// <summary>When false, line breaks in Text print as spaces. Text always wraps at the width.</summary>
        public bool Multiline { get; set; }

        /// <summary>Raised for each page the label is on, once the page count is known; the Text
        /// the handler leaves is what that page prints.</summary>
        public event PrintOnPageEventHandler PrintOnPage;

        internal bool HasPrintOnPage => PrintOnPage != null;
        internal void RaisePrintOnPage(int pageIndex, int pageCount) =>
            PrintOnPage?.Invoke(this, new PrintOnPageEventArgs(pageIndex, pageCount));
    }

    public class XRTableCell : XRLabel { }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public XRTableCellCollection Cells { get; }
    }

    public class XRTable : XRControl
    {
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; }

        /// <summary>Inserts an empty row below the given one, with the same height and the same
        /// cells (width, font, colour, alignment, borders), and returns it.</summary>
        public XRTableRow InsertRowBelow(XRTableRow row)
        {
            var copy = new XRTableRow { HeightF = row.HeightF, WidthF = row.WidthF, Font = row.Font };
            foreach (XRTableCell c in row.Cells)
                copy.Children.Add(new XRTableCell
                {
                    WidthF = c.WidthF, HeightF = c.HeightF, Font = c.Font, ForeColor = c.ForeColor, Visible = c.Visible,
                    TextAlignment = c.TextAlignment, Borders = c.Borders, BorderDashStyle = c.BorderDashStyle, Multiline = c.Multiline
                });
            Children.Insert(Children.IndexOf(row) + 1, copy);
            return copy;
        }
    }

    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        readonly XRControl _owner;
        internal XRTableRowCollection(XRControl owner) { _owner = owner; }
        public int Count => _owner.Children.Count;
        public XRTableRow this[int index] => (XRTableRow)_owner.Children[index];
        public IEnumerator<XRTableRow> GetEnumerator() => _owner.Children.Cast<XRTableRow>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        readonly XRControl _owner;
        internal XRTableCellCollection(XRControl owner) { _owner = owner; }
        public int Count => _owner.Children.Count;
        public XRTableCell this[int index] => (XRTableCell)_owner.Children[index];
        /// <summary>The cell of that name, or null.</summary>
        public XRTableCell this[string name] => (XRTableCell)_owner.Children.FirstOrDefault(c => c.Name == name);
        public IEnumerator<XRTableCell> GetEnumerator() => _owner.Children.Cast<XRTableCell>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; } = ImageSizeMode.Normal;
    }

    /// <summary>Prints Text as a QR code filling the square that fits the control's bounds.</summary>
    public class XRBarCode : XRControl { }

    /// <summary>When visible, content of its band from its TopF on starts a new page.</summary>
    public class XRPageBreak : XRControl { }

    /// <summary>Binds a property (only "Text") to a member of the current item of the report's
    /// DataSource. The value is formatted with string.Format(current culture, formatString, value),
    /// or converted to a string when there is no format; null prints as "".</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString;
        }
        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; }
    }

    public class XRBindingCollection : IEnumerable<XRBinding>
    {
        readonly List<XRBinding> _items = new List<XRBinding>();
        public void AddRange(XRBinding[] bindings) => _items.AddRange(bindings);
        public IEnumerator<XRBinding> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount) { PageIndex = pageIndex; PageCount = pageCount; }
        /// <summary>Zero-based.</summary>
        public int PageIndex { get; }
        public int PageCount { get; }
    }

    internal enum BandKind { ReportHeader, PageHeader, Detail, ReportFooter, PageFooter }

    internal sealed class ReportBand : XRControl
    {
        public BandKind Kind;
    }

    public class XtraReport
    {
        internal readonly List<ReportBand> Bands = new List<ReportBand>();
        internal float PageWidth = 827, PageHeight = 1169;
        internal float MarginLeft = 50, MarginTop = 50, MarginRight = 50, MarginBottom = 50;

        public string Name { get; set; }
        /// <summary>An IEnumerable of items whose public properties the bindings read; the detail
        /// band prints once per item (once if DataSource is null).</summary>
        public object DataSource { get; set; }
        public Watermark Watermark { get; } = new Watermark();
        public HorizontalContentSplitting HorizontalContentSplitting { get; set; }
        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();

        /// <summary>Reads a template in the stand-in's XML format (see ReportsLoader.cs).</summary>
        public static XtraReport FromStream(Stream stream, bool loadState) => ReportLoader.Load(stream);

        /// <summary>The first control of that name anywhere in the report, or null.</summary>
        public XRControl FindControl(string name, bool ignoreCase)
        {
            var cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return Bands.SelectMany(b => b.SelfAndDescendants())
                .FirstOrDefault(c => !(c is ReportBand) && string.Equals(c.Name, name, cmp));
        }

        /// <summary>Lays the report out and writes it as a PDF file (overwriting it).</summary>
        public void ExportToPdf(string path)
        {
            using (var fs = new FileStream(path, FileMode.Create)) ReportPdf.Write(this, fs);
        }

        /// <summary>Prints through PrintingSystem to the stand-in printer (a PDF per job).</summary>
        public void Print() => PrintingSystem.Print(Name, s => ReportPdf.Write(this, s));
    }
}
