// Stand-in for DevExpress XtraReports' PDF export and page rendering: writes the pages that
// ReportsLayout.cs lays out with PdfSharpCore (Unicode fonts embedded, so Vietnamese prints), after
// raising PrintOnPage with the page count: texts, borders, pictures, QR codes and the watermark.
// A font family that is not installed is replaced by DejaVu Serif (Times-like names) or DejaVu Sans.
// PdfSharpCore's font subsetting keeps only one level of a composite glyph's components, and
// DejaVu builds many Vietnamese letters (e.g. "ố", "ị" in Serif) from composites of composites,
// whose marks then go missing: so each font, the first time it is used in a document, also draws
// (off the page) the accents and accented letters those nested components come from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using QRCoder;

namespace DevExpress.XtraReports.UI
{
    internal sealed class ReportPdf
    {
        const double K = 0.72;          // points per report unit (1/100 inch)
        const double PadX = 2, PadY = 1; // text padding inside a control, report units
        static readonly PdfSharpCore.Utils.FontResolver Fonts = new PdfSharpCore.Utils.FontResolver { NullIfFontNotFound = true };
        static readonly XPdfFontOptions Unicode = new XPdfFontOptions(PdfFontEncoding.Unicode);

        readonly XGraphics _measure;
        readonly Dictionary<Font, XFont> _fonts = new Dictionary<Font, XFont>();
        readonly Dictionary<Image, XImage> _images = new Dictionary<Image, XImage>();
        readonly HashSet<XFont> _primed = new HashSet<XFont>();
        const string Accents = "\u0300\u0301\u0302\u0303\u0304\u0305\u0306\u0307\u0308\u0309\u031B\u0323"
            + "\u02C6\u02C7\u02D8\u02D9\u02DA\u02DB\u02DC\u02DD"
            + "ÁÀÂÃÉÈÊÍÌÓÒÔÕÚÙÝáàâãéèêíìóòôõúùýĂăĔĕƠơƯư";

        ReportPdf(XGraphics measure) { _measure = measure; }

        public static void Write(XtraReport r, Stream output)
        {
            double pw = r.PageWidth * K, ph = r.PageHeight * K;
            using (var measure = XGraphics.CreateMeasureContext(new XSize(pw, ph), XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                var pdf = new ReportPdf(measure);
                var pages = ReportLayout.Run(r, pdf);
                for (int i = 0; i < pages.Count; i++)
                    foreach (var it in pages[i].Where(x => x.Source is XRLabel l && l.HasPrintOnPage))
                    {
                        var label = (XRLabel)it.Source;
                        label.Text = it.Text;
                        label.RaisePrintOnPage(i, pages.Count);
                        it.Text = label.Text;
                    }
                var doc = new PdfDocument();
                doc.Info.Title = r.Name ?? "";
                for (int i = 0; i < pages.Count; i++)
                {
                    PdfPage page = doc.AddPage();
                    page.Width = XUnit.FromPoint(pw);
                    page.Height = XUnit.FromPoint(ph);
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        bool wm = r.Watermark.OnPage(i + 1);
                        if (wm && r.Watermark.ShowBehind) pdf.DrawWatermark(g, r.Watermark, pw, ph);
                        foreach (var it in pages[i]) pdf.DrawItem(g, it);
                        if (wm && !r.Watermark.ShowBehind) pdf.DrawWatermark(g, r.Watermark, pw, ph);
                    }
                }
                doc.Save(output, false);
            }
        }

        XFont ToXFont(Font f)
        {
            if (_fonts.TryGetValue(f, out XFont x)) return x;
            string family = f.OriginalFontName ?? f.Name;
            if (Fonts.ResolveTypeface(family, f.Bold, f.Italic) == null)
                family = family.IndexOf("Times", StringComparison.OrdinalIgnoreCase) >= 0 || family.IndexOf("Serif", StringComparison.OrdinalIgnoreCase) >= 0
                    ? "DejaVu Serif" : "DejaVu Sans";
            var style = (f.Bold ? XFontStyle.Bold : 0) | (f.Italic ? XFontStyle.Italic : 0)
                | (f.Underline ? XFontStyle.Underline : 0) | (f.Strikeout ? XFontStyle.Strikeout : 0);
            return _fonts[f] = new XFont(family, f.SizeInPoints, style, Unicode);
        }

        XFont Use(XGraphics g, Font f)
        {
            XFont x = ToXFont(f);
            if (_primed.Add(x)) g.DrawString(Accents, x, XBrushes.Black, -10000, -10000);
            return x;
        }

        /// <summary>Height in report units that the control's text needs at that width.</summary>
        public double TextHeight(XRControl c, double width)
        {
            if (string.IsNullOrEmpty(c.Text)) return 0;
            XFont f = ToXFont(c.Font);
            return Wrap(c.Text, f, (width - 2 * PadX) * K, (c as XRLabel)?.Multiline ?? false).Count * f.GetHeight() / K + 2 * PadY;
        }

        List<string> Wrap(string text, XFont f, double width, bool multiline)
        {
            text = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
            if (!multiline) text = text.Replace('\n', ' ');
            double W(string s) => _measure.MeasureString(s, f).Width;
            var lines = new List<string>();
            foreach (string para in text.Split('\n'))
            {
                string line = "";
                foreach (string word in para.Split(' '))
                {
                    string next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && W(next) > width) { lines.Add(line); line = word; }
                    else line = next;
                    while (line.Length > 1 && W(line) > width)
                    {
                        int n = line.Length - 1;
                        while (n > 1 && W(line.Substring(0, n)) > width) n--;
                        lines.Add(line.Substring(0, n));
                        line = line.Substring(n);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        void DrawItem(XGraphics g, PageItem it)
        {
            var rc = new XRect(it.X * K, it.Y * K, it.W * K, it.H * K);
            if (it.Source is XRPictureBox p) { if (p.Image != null) DrawImage(g, p.Image, rc, p.Sizing); }
            else if (it.Source is XRBarCode) DrawQr(g, it.Text, rc);
            else DrawText(g, it, rc);
            if (it.Borders == BorderSide.None) return;
            // Borders are always drawn black at 0.75 point, so BorderColor and BorderWidth, which
            // XtraReports honours, play no part here. No background color is painted either, since
            // PageItem carries none.
            var pen = new XPen(XColors.Black, 0.75)
            {
                DashStyle = it.Dash == BorderDashStyle.Dot ? XDashStyle.Dot : it.Dash == BorderDashStyle.Dash ? XDashStyle.Dash : XDashStyle.Solid
            };
            if ((it.Borders & BorderSide.Left) != 0) g.DrawLine(pen, rc.Left, rc.Top, rc.Left, rc.Bottom);
            if ((it.Borders & BorderSide.Top) != 0) g.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Top);
            if ((it.Borders & BorderSide.Right) != 0) g.DrawLine(pen, rc.Right, rc.Top, rc.Right, rc.Bottom);
            if ((it.Borders & BorderSide.Bottom) != 0) g.DrawLine(pen, rc.Left, rc.Bottom, rc.Right, rc.Bottom);
        }

        void DrawText(XGraphics g, PageItem it, XRect rc)
        {
            if (string.IsNullOrEmpty(it.Text)) return;
            XFont f = Use(g, it.Font);
            var lines = Wrap(it.Text, f, rc.Width - 2 * PadX * K, it.Multiline);
            double lh = f.GetHeight(), total = lines.Count * lh;
            string a = it.Align.ToString();
            double y = a.StartsWith("Top") ? rc.Top + PadY * K
                : a.StartsWith("Middle") ? rc.Top + (rc.Height - total) / 2 : rc.Bottom - PadY * K - total;
            // Justified alignments end in neither Left nor Center, so this stub prints them
            // right-aligned, while XtraReports justifies them.
            XStringFormat fmt = a.EndsWith("Left") ? XStringFormats.TopLeft : a.EndsWith("Center") ? XStringFormats.TopCenter : XStringFormats.TopRight;
            var brush = new XSolidBrush(XColor.FromArgb(it.ForeColor.A, it.ForeColor.R, it.ForeColor.G, it.ForeColor.B));
            foreach (string line in lines)
            {
                g.DrawString(line, f, brush, new XRect(rc.Left + PadX * K, y, rc.Width - 2 * PadX * K, lh), fmt);
                y += lh;
            }
        }

        void DrawImage(XGraphics g, Image img, XRect rc, ImageSizeMode sizing)
        {
            if (!_images.TryGetValue(img, out XImage x))
            {
                var ms = new MemoryStream();
                img.Save(ms, ImageFormat.Png);
                byte[] png = ms.ToArray();
                _images[img] = x = XImage.FromStream(() => new MemoryStream(png));
            }
            double iw = img.Width * 72.0 / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96);
            double ih = img.Height * 72.0 / (img.VerticalResolution > 0 ? img.VerticalResolution : 96);
            if (sizing == ImageSizeMode.StretchImage) { g.DrawImage(x, rc); return; }
            if (sizing == ImageSizeMode.ZoomImage)
            {
                double s = Math.Min(rc.Width / iw, rc.Height / ih);
                g.DrawImage(x, rc.X + (rc.Width - iw * s) / 2, rc.Y + (rc.Height - ih * s) / 2, iw * s, ih * s);
                return;
            }
            // Any sizing mode other than stretch and zoom draws the image at its natural size from
            // the top-left corner, clipped to the control. XtraReports does that only for Normal
            // and treats CenterImage, Squeeze and Tile differently.
            XGraphicsState st = g.Save();
            g.IntersectClip(rc);
            g.DrawImage(x, rc.X, rc.Y, iw, ih);
            g.Restore(st);
        }

        void DrawQr(XGraphics g, string text, XRect rc)
        {
            if (string.IsNullOrEmpty(text)) return;
            List<System.Collections.BitArray> m;
            using (var gen = new QRCodeGenerator())
                m = gen.CreateQrCode(text, QRCodeGenerator.ECCLevel.M, true, false, QRCodeGenerator.EciMode.Default, -1).ModuleMatrix;
            double side = Math.Min(rc.Width, rc.Height), cell = side / m.Count;
            double x0 = rc.X + (rc.Width - side) / 2, y0 = rc.Y + (rc.Height - side) / 2;
            for (int r = 0; r < m.Count; r++)
                for (int c = 0; c < m.Count; c++)
                {
                    if (!m[r][c]) continue;
                    int run = 1;
                    while (c + run < m.Count && m[r][c + run]) run++;
                    g.DrawRectangle(XBrushes.Black, x0 + c * cell, y0 + r * cell, run * cell + 0.05, cell + 0.05);
                    c += run - 1;
                }
        }

        void DrawWatermark(XGraphics g, Watermark w, double pw, double ph)
        {
            if (w.Image != null) DrawImage(g, w.Image, new XRect(0, 0, pw, ph), ImageSizeMode.ZoomImage);
            if (string.IsNullOrEmpty(w.Text)) return;
            int alpha = Math.Max(0, Math.Min(255, 255 - w.TextTransparency)) * w.ForeColor.A / 255;
            var brush = new XSolidBrush(XColor.FromArgb(alpha, w.ForeColor.R, w.ForeColor.G, w.ForeColor.B));
            XGraphicsState st = g.Save();
            if (w.TextDirection == DirectionMode.ForwardDiagonal)
                g.RotateAtTransform(-Math.Atan2(ph, pw) * 180 / Math.PI, new XPoint(pw / 2, ph / 2));
            g.DrawString(w.Text, Use(g, w.Font), brush, new XRect(0, 0, pw, ph), XStringFormats.Center);
            g.Restore(st);
        }
    }
}
