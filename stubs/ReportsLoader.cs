// Stand-in for DevExpress XtraReports' template loading (XtraReport.FromStream): reads the
// stand-in's own plain XML template format, documented below and in the project README.
//
// <Report Name="HoaDon" PageWidth="827" PageHeight="1169" Margins="50,50,50,50" FontName="Times New Roman" FontSize="10">
//   <Band Kind="PageHeader" Height="120">            Kind: ReportHeader | PageHeader | Detail | ReportFooter | PageFooter
//     <Label Name="xrlbSoValue" Bounds="600,10,200,20" Text="0000000" TextAlignment="MiddleRight" FontStyle="Bold"/>
//     <Picture Name="xrptLogo" Bounds="0,0,100,100" Sizing="ZoomImage" Image="(base64 PNG/JPEG)"/>
//     <BarCode Name="QrCode" Bounds="700,0,100,100"/>
//     <PageBreak Name="pageBreakPagination" Top="110"/>
//   </Band>
//   <Band Kind="Detail" Height="25">
//     <Table Name="xrTableDetail" Bounds="0,0,727,25" Borders="Left,Right,Bottom">
//       <Row Height="25"><Cell Name="xrTableCellSTT" Width="40" TextAlignment="TopCenter"/> ... </Row>
//     </Table>
//   </Band>
// </Report>
//
// Units are 1/100 inch; Bounds is "left,top,width,height" within the band; Margins "left,top,right,bottom".
// Any element may carry Name, Text, Visible. FontName, FontSize (pt), FontStyle (Regular, Bold, Italic,
// Underline, Strikeout, comma-separated), ForeColor (#RRGGBB or a colour name), TextAlignment
// (TopLeft .. BottomRight), Borders (None, Left, Top, Right, Bottom, All, comma-separated),
// BorderDashStyle (Solid, Dash, Dot) and Multiline (true/false) apply to the element and are inherited
// by the elements inside it (Report > Band > Table > Row > Cell). Row Height defaults to the table's
// height shared among its rows; Cell Width defaults to the table's width left over, shared equally.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal static class ReportLoader
    {
        static readonly Dictionary<string, Font> Fonts = new Dictionary<string, Font>();

        public static XtraReport Load(Stream stream)
        {
            XElement root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != "Report")
                throw new InvalidDataException("A report template's root element must be <Report>.");
            var r = new XtraReport { Name = Attr(root, "Name") };
            r.PageWidth = Num(root, "PageWidth", r.PageWidth);
            r.PageHeight = Num(root, "PageHeight", r.PageHeight);
            string m = Attr(root, "Margins");
            if (m != null)
            {
                float[] v = m.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                r.MarginLeft = v[0]; r.MarginTop = v[1]; r.MarginRight = v[2]; r.MarginBottom = v[3];
            }
            foreach (XElement b in root.Elements())
            {
                if (b.Name.LocalName != "Band") throw new InvalidDataException("Unknown element <" + b.Name + "> in <Report>.");
                var band = new ReportBand { Kind = (BandKind)Enum.Parse(typeof(BandKind), Attr(b, "Kind") ?? "Detail"), HeightF = Num(b, "Height", 0) };
                foreach (XElement e in b.Elements()) band.Children.Add(Control(e));
                r.Bands.Add(band);
            }
            return r;
        }

        static XRControl Control(XElement e)
        {
            XRControl c;
            switch (e.Name.LocalName)
            {
                case "Label": c = new XRLabel(); break;
                case "Picture":
                    var p = new XRPictureBox();
                    string img = Attr(e, "Image");
                    if (!string.IsNullOrWhiteSpace(img)) p.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(img.Trim())));
                    if (Attr(e, "Sizing") != null) p.Sizing = (ImageSizeMode)Enum.Parse(typeof(ImageSizeMode), Attr(e, "Sizing"));
                    c = p; break;
                case "BarCode": c = new XRBarCode(); break;
                case "PageBreak": c = new XRPageBreak(); break;
                case "Table": c = new XRTable(); break;
                default: throw new InvalidDataException("Unknown element <" + e.Name + "> in a report template.");
            }
            Common(c, e);
            string bounds = Attr(e, "Bounds");
            if (bounds != null)
            {
                float[] v = bounds.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                c.LeftF = v[0]; c.TopF = v[1]; c.WidthF = v[2]; c.HeightF = v[3];
            }
            c.TopF = Num(e, "Top", c.TopF);
            if (c is XRTable t)
            {
                var rows = e.Elements("Row").ToList();
                foreach (XElement re in rows)
                {
                    var row = new XRTableRow { WidthF = t.WidthF, HeightF = Num(re, "Height", rows.Count == 0 ? 0 : t.HeightF / rows.Count) };
                    Common(row, re);
                    var cells = re.Elements("Cell").ToList();
                    float given = cells.Sum(x => Num(x, "Width", 0));
                    int open = cells.Count(x => Attr(x, "Width") == null);
                    foreach (XElement ce in cells)
                    {
                        var cell = new XRTableCell { HeightF = row.HeightF, WidthF = Num(ce, "Width", open == 0 ? 0 : Math.Max(0, t.WidthF - given) / open) };
                        Common(cell, ce);
                        row.Children.Add(cell);
                    }
                    t.Children.Add(row);
                }
                t.HeightF = t.Children.Sum(x => x.HeightF);
            }
            return c;
        }

        /// <summary>Sets the attributes every control takes, the inherited ones looked up outwards.</summary>
        static void Common(XRControl c, XElement e)
        {
            c.Name = Attr(e, "Name");
            c.Text = Attr(e, "Text") ?? "";
            c.Visible = !string.Equals(Attr(e, "Visible"), "false", StringComparison.OrdinalIgnoreCase);
            string family = Inherited(e, "FontName") ?? "Times New Roman";
            float size = float.Parse(Inherited(e, "FontSize") ?? "10", CultureInfo.InvariantCulture);
            var style = (FontStyle)Enum.Parse(typeof(FontStyle), Inherited(e, "FontStyle") ?? "Regular");
            string key = family + "|" + size.ToString(CultureInfo.InvariantCulture) + "|" + style;
            lock (Fonts)
            {
                if (!Fonts.TryGetValue(key, out Font f)) Fonts[key] = f = new Font(family, size, style);
                c.Font = f;
            }
            string s;
            if ((s = Inherited(e, "ForeColor")) != null) c.ForeColor = ColorTranslator.FromHtml(s);
            if ((s = Inherited(e, "TextAlignment")) != null) c.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), s);
            if ((s = Inherited(e, "Borders")) != null) c.Borders = (BorderSide)Enum.Parse(typeof(BorderSide), s);
            if ((s = Inherited(e, "BorderDashStyle")) != null) c.BorderDashStyle = (BorderDashStyle)Enum.Parse(typeof(BorderDashStyle), s);
            if (c is XRLabel l) l.Multiline = string.Equals(Inherited(e, "Multiline"), "true", StringComparison.OrdinalIgnoreCase);
        }

        static string Attr(XElement e, string name) => e.Attribute(name)?.Value;

        static string Inherited(XElement e, string name) =>
            e.AncestorsAndSelf().Select(x => Attr(x, name)).FirstOrDefault(v => v != null);

        static float Num(XElement e, string name, float fallback) =>
            Attr(e, name) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : fallback;
    }
}
