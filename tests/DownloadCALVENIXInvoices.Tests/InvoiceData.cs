using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace DownloadCALVENIXInvoices.Tests
{
    /// <summary>
    /// Invoice services, templates and signed invoices in a test database, and the download and
    /// print jobs run from the window as a user runs them.
    /// </summary>
    public static class InvoiceData
    {
        public const string Seller = "0101234567";
        public const string GTGT = "53E98E5C-6428-4EAE-8293-077FCA83D935";
        public const string GTGTDuoc = "4C4AD69A-EC44-4060-97DC-081EB903F3CD";
        public const string GTGTMayBay = "521D0336-1C64-4EE4-B0B3-01138B6E1FF8";
        public const string NoTax = "A25276FF-A474-4072-AAB3-0AE1F800B3C9";
        public const string Sales = "FCD1C345-335D-405D-9F16-BC787FEEF02A";

        /// <summary>Kind names the tables: "GTGTOne", "GTGT" (no-tax) or "Sale".</summary>
        public static string Kind(string invoiceType) => invoiceType == NoTax ? "GTGT" : invoiceType == Sales ? "Sale" : "GTGTOne";

        /// <summary>A service of the seller with the template file Templates/{template}.xml.</summary>
        public static Guid AddService(TestDatabase db, string invoiceType, string template, string code = "01GTKT0/001", string series = "AA/22E")
        {
            var id = Guid.NewGuid();
            WindowTests.AddTemplate(db, Seller, code, series, invoiceType, id);
            byte[] file = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", template + ".xml"));
            db.Insert("Invoices.db", "CRMITemplateFiles", new { CRMTemplateFileId = id, TemplateFile = file, Logo = true, Blurred = true, NumberLine = 8 });
            return id;
        }

        /// <summary>A signed invoice with its XML row: info is the InvoiceInfo, items the item lines.</summary>
        public static Guid AddInvoice(TestDatabase db, string invoiceType, Guid service, int number, object info, object[] items, int adjustmentType = 1, bool? passive = null, DateTime? created = null, string code = "01GTKT0/001", string series = "AA/22E", string signedXml = null)
        {
            string kind = Kind(invoiceType);
            string idColumn = kind == "GTGTOne" ? "InvoiceGTGTOneId" : kind == "GTGT" ? "InvoiceGTGTId" : "InvoiceSaleId";
            var id = Guid.NewGuid();
            var date = created ?? new DateTime(2026, 12, 1, 9, 0, 0);
            db.Insert("Invoices.db", kind == "GTGTOne" ? "ListInvoiceGTGTOnes" : kind == "GTGT" ? "ListInvoiceGTGTs" : "ListInvoiceSales", new Dictionary<string, object>
            {
                [idColumn] = id, ["CRMServiceId"] = service, ["TemplateCode"] = code, ["InvoiceSeries"] = series, ["InvoiceNumber"] = number,
                ["sellerTaxCode"] = Seller, ["isSign"] = true, ["AdjustmentType"] = adjustmentType, ["PassiveInvoice"] = passive,
                ["IsHoldDate"] = false, ["DateCreate"] = date, ["InvoiceIssuedDate"] = date,
            });
            db.Insert("Invoices.db", kind == "GTGTOne" ? "ListInvoiceGTGTOneXMLs" : kind == "GTGT" ? "ListInvoiceGTGTsXMLs" : "ListInvoiceSalesXMLs", new Dictionary<string, object>
            {
                [kind == "GTGTOne" ? "InvoiceGTGTOneXMLId" : kind == "GTGT" ? "InvoiceGTGTXMLId" : "InvoiceSaleXMLId"] = Guid.NewGuid(), [idColumn] = id,
                ["InvoiceInfo"] = JsonConvert.SerializeObject(info), ["InvoiceItemInfo"] = JsonConvert.SerializeObject(items),
                ["InvoiceXML"] = "<HDon><SHDon>" + number + "</SHDon></HDon>", ["InvoiceXMLSign"] = signedXml,
            });
            return id;
        }

        /// <summary>Signs the seller in and picks the service's template, as a user does.</summary>
        public static void SignInAndPick(Window window, TestDatabase db, string code = "01GTKT0/001")
        {
            db.AddUser(Seller, "pw");
            window.SignIn(Seller, "pw");
            Pick(window, code);
        }

        /// <summary>Picks the seller's template with this code, as a user does.</summary>
        public static void Pick(Window window, string code)
        {
            var templates = window.Get<ComboBox>("comboBox_ListTemplateInvoice");
            templates.SelectedIndex = templates.FindStringExact(code);
        }

        /// <summary>Downloads numbers from..to into folder with the file types ticked; returns the message shown.</summary>
        public static string Download(Window window, string folder, int from, int to, bool pdf = true, bool converted = false, bool xml = false)
        {
            window.Get<ButtonEdit>("buttonEdit_Path").Text = folder;
            window.Get<CheckEdit>("checkEdit_DownloadXML").Checked = xml;
            return Run(window, "simpleButton_DownloadInvoice", "backgroundWorker_Download", from, to, pdf, converted);
        }

        /// <summary>Prints numbers from..to, the original and/or the converted copy; returns the message shown.</summary>
        public static string Print(Window window, int from, int to, bool original = true, bool converted = true) =>
            Run(window, "simpleButton_PrintInvoice", "backgroundWorker_Print", from, to, original, converted);

        private static string Run(Window window, string button, string worker, int from, int to, bool pdf, bool converted)
        {
            window.Get<SpinEdit>("spinEdit_FromNumber").Value = from;
            window.Get<SpinEdit>("spinEdit_ToNumber").Value = to;
            window.Get<CheckEdit>("checkEdit_DownloadPdf").Checked = pdf;
            window.Get<CheckEdit>("checkEdit_DownloadPdfConvert").Checked = converted;
            int shown = window.Messages.Count;
            window.Click(button);
            window.WaitFor(worker);
            return window.Messages.Count > shown ? window.Messages[window.Messages.Count - 1] : null;
        }

        /// <summary>The text of a PDF, as pdftotext reads it.</summary>
        public static string PdfText(string path)
        {
            var start = new ProcessStartInfo("pdftotext", $"-layout \"{path}\" -") { RedirectStandardOutput = true, UseShellExecute = false, StandardOutputEncoding = System.Text.Encoding.UTF8 };
            using (var process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
