// Stand-in for DevExpress XtraReports' document building: lays the report's bands out on pages.
// Page 1 starts with ReportHeader, then every page with PageHeader; Detail repeats once per
// DataSource item (bindings applied, then BeforePrint raised); ReportFooter follows the last item;
// PageFooter sits at the bottom of every page. Labels and table rows grow to fit their wrapped text,
// and controls below a grown one move down. A band that passes the page bottom is cut between
// controls/table rows and goes on on a new page; a visible XRPageBreak starts a new page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>One control as printed at one place: a snapshot of what it prints.</summary>
    internal sealed class PageItem
    {
        public XRControl Source;
        public double X, Y, W, H;
        public string Text;
        public Font Font;
        public Color ForeColor;
        public TextAlignment Align;
        public BorderSide Borders;
        public BorderDashStyle Dash;
        public bool Multiline;

        public PageItem Moved(double dy) { var c = (PageItem)MemberwiseClone(); c.Y += dy; return c; }
    }

    internal sealed class ReportLayout
    {
        const double Eps = 0.01;
        readonly XtraReport _r;
        readonly ReportPdf _pdf;
        readonly List<List<PageItem>> _pages = new List<List<PageItem>>();
        List<PageItem> _page;
        double _y, _contentTop, _bottom;
        object _row;

        ReportLayout(XtraReport r, ReportPdf pdf) { _r = r; _pdf = pdf; }

        public static List<List<PageItem>> Run(XtraReport r, ReportPdf pdf)
        {
            var l = new ReportLayout(r, pdf);
            l.Build();
            return l._pages;
        }

        ReportBand Band(BandKind k) => _r.Bands.FirstOrDefault(b => b.Kind == k);

        void Build()
        {
            var rows = new List<object>();
            if (_r.DataSource is IEnumerable e && !(_r.DataSource is string)) rows.AddRange(e.Cast<object>());
            else rows.Add(_r.DataSource);
            _row = rows.FirstOrDefault();
            var footer = Band(BandKind.PageFooter);
            _bottom = _r.PageHeight - _r.MarginBottom - (footer?.HeightF ?? 0);

            // Only the five band kinds fetched here ever print, so group header and footer bands
            // and detail reports are skipped in this stub, unlike XtraReports, which prints them.
            NewPage(true);
            Flow(Band(BandKind.ReportHeader));
            Flow(Band(BandKind.PageHeader));
            _contentTop = _y;
            foreach (object row in rows) { _row = row; Flow(Band(BandKind.Detail)); }
            Flow(Band(BandKind.ReportFooter));
            FinishPage();
        }

        void NewPage(bool first = false)
        {
            if (!first) FinishPage();
            _page = new List<PageItem>();
            _pages.Add(_page);
            _y = _r.MarginTop;
            if (!first) Flow(Band(BandKind.PageHeader));
            _contentTop = _y;
        }

        void FinishPage()
        {
            var footer = Band(BandKind.PageFooter);
            if (footer == null) return;
            var (items, h, _) = LayoutBand(footer);
            double top = _r.PageHeight - _r.MarginBottom - h;
            _page.AddRange(items.Select(i => i.Moved(top)));
        }

        void Flow(ReportBand band)
        {
            if (band == null || !band.Visible) return;
            var (items, h, breaks) = LayoutBand(band);
            double start = 0;
            foreach (double end in breaks.Where(b => b > 0 && b < h).OrderBy(b => b).Concat(new[] { h }))
            {
                bool last = end == h;
                Place(items.Where(i => i.Y >= start - Eps && (last || i.Y < end - Eps)).Select(i => i.Moved(-start)).ToList(), end - start);
                if (!last) NewPage();
                start = end;
            }
        }

        /// <summary>Puts a band's items (Y relative to the band) at the current position, cutting
        /// them where no item straddles the page bottom.</summary>
        void Place(List<PageItem> items, double h)
        {
            while (true)
            {
                double avail = _bottom - _y;
                if (h <= avail + Eps || (avail <= 1 && _y <= _contentTop + Eps))
                {
                    _page.AddRange(items.Select(i => i.Moved(_y)));
                    _y += h;
                    return;
                }
                double cut = items.SelectMany(i => new[] { i.Y, i.Y + i.H })
                    .Where(c => c > Eps && c <= avail + Eps && !items.Any(i => i.Y < c - Eps && i.Y + i.H > c + Eps))
                    .DefaultIfEmpty(0).Max();
                if (cut <= 0)
                {
                    if (_y > _contentTop + Eps) { NewPage(); continue; }
                    cut = avail;
                }
                _page.AddRange(items.Where(i => i.Y < cut - Eps).Select(i => i.Moved(_y)));
                items = items.Where(i => i.Y >= cut - Eps).Select(i => i.Moved(-cut)).ToList();
                h -= cut;
                NewPage();
            }
        }

        /// <summary>Binds, raises BeforePrint and measures one band; items have Y relative to the band.</summary>
        (List<PageItem> items, double height, List<double> breaks) LayoutBand(ReportBand band)
        {
            var all = band.SelfAndDescendants().Skip(1).ToList();
            foreach (var c in all) Bind(c);
            foreach (var c in all) c.RaiseBeforePrint();

            var items = new List<PageItem>();
            var breaks = new List<double>();
            var done = new List<(double bottom, double moved)>();
            double extra = 0;
            // Only the band's direct visible children and their table cells become printed items.
            // Controls nested in other containers are bound and get BeforePrint but are never
            // placed, unlike XtraReports, which prints a panel's contents.
            foreach (var c in band.Children.Where(c => c.Visible).OrderBy(c => c.TopF).ToList())
            {
                double shift = done.Where(d => d.bottom <= c.TopF + Eps).Select(d => d.moved).DefaultIfEmpty(0).Max();
                double y = c.TopF + shift, h;
                if (c is XRPageBreak) { breaks.Add(y); h = c.HeightF; }
                else if (c is XRTable t) h = LayoutTable(t, y, items);
                else
                {
                    // A label is always grown to fit its wrapped text and never shrunk, and
                    // CanGrow and CanShrink are never consulted, unlike XtraReports, where those
                    // properties decide it.
                    h = c is XRLabel ? Math.Max(c.HeightF, _pdf.TextHeight(c, c.WidthF)) : c.HeightF;
                    items.Add(Item(c, c.LeftF, y, c.WidthF, h));
                }
                double moved = shift + Math.Max(0, h - c.HeightF);
                done.Add((c.TopF + c.HeightF, moved));
                extra = Math.Max(extra, moved);
            }
            double height = Math.Max(band.HeightF + extra, items.Select(i => i.Y + i.H).DefaultIfEmpty(0).Max());
            return (items, height, breaks);
        }

        double LayoutTable(XRTable t, double top, List<PageItem> items)
        {
            double y = top;
            foreach (XRTableRow row in t.Rows)
            {
                if (!row.Visible) continue;
                var cells = row.Cells.Where(c => c.Visible).ToList();
                double h = cells.Select(c => _pdf.TextHeight(c, c.WidthF)).DefaultIfEmpty(0).Max();
                h = Math.Max(h, row.HeightF);
                double x = t.LeftF;
                foreach (XRTableCell c in row.Cells)
                {
                    if (c.Visible) items.Add(Item(c, x, y, c.WidthF, h));
                    x += c.WidthF;
                }
                y += h;
            }
            return y - top;
        }

        static PageItem Item(XRControl c, double x, double y, double w, double h) => new PageItem
        {
            Source = c, X = x, Y = y, W = w, H = h, Text = c.Text, Font = c.Font, ForeColor = c.ForeColor,
            Align = c.TextAlignment, Borders = c.Borders, Dash = c.BorderDashStyle, Multiline = (c as XRLabel)?.Multiline ?? false
        };

        void Bind(XRControl c)
        {
            foreach (XRBinding b in c.DataBindings)
            {
                // Only bindings of the Text property take effect in this stub, while XtraReports
                // also applies bindings to other properties.
                if (_row == null || b.PropertyName != "Text") continue;
                object v = _row;
                foreach (string part in (b.DataMember ?? "").Split('.'))
                    v = v?.GetType().GetProperty(part)?.GetValue(v, null);
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                c.Text = v == null ? "" : string.IsNullOrEmpty(b.FormatString) ? Convert.ToString(v, culture) : string.Format(culture, b.FormatString, v);
            }
        }
    }
}
