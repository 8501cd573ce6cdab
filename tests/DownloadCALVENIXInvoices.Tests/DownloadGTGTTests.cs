/*
 * Runs the download of two invoices of one VAT layout from start to finish. Each test seeds a
 * TestDatabase with a service and two invoices built from the Info and Item dictionaries, signs in
 * through a Window, and downloads a number range with PDF, converted PDF and XML all ticked.
 * Download reads back each invoice's three files by their expected names before deleting the
 * folder. Shows then checks that each PDF holds its own invoice's values and none of the other's
 * identifying ones. The expected amounts are Info's derived totals written with dot thousands
 * separators.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    /// <summary>Downloads of the three VAT layouts (src/MainView.ReportInvoiceOne*.cs) as a user runs them.</summary>
    public class DownloadGTGTTests
    {
        [Fact]
        public void GTGTInvoicesDownloadAsTheirOwnPdfsAndTheSignedXml()
        {
            using (var db = new TestDatabase())
            {
                Guid service = InvoiceData.AddService(db, InvoiceData.GTGT, "GTGT");
                InvoiceData.AddInvoice(db, InvoiceData.GTGT, service, 1, Info("Công ty Bình Minh", 1000000m, "Một triệu một trăm nghìn đồng."), new object[] { Item(1, "Giấy A4", "Ram", 10m, 100000m) }, signedXml: "<HDon><SHDon>1</SHDon><DSCKS>ký số</DSCKS></HDon>");
                InvoiceData.AddInvoice(db, InvoiceData.GTGT, service, 2, Info("Cửa hàng Hoa Mai", 200000m, "Hai trăm hai mươi nghìn đồng."), new object[] { Item(1, "Bút bi xanh", "Cái", 40m, 5000m) });

                var files = Download(db, 1, 2, 1, 2);

                // Info sets totalPay to net times 1.1, so a net of 1000000 prints as 1.100.000 and
                // a net of 200000 as 220.000. Invoice numbers appear as seven digits, as in the
                // file names.
                string[] first = { "0000001", "Bình Minh", "Giấy A4", "1.100.000", "Một triệu một trăm" }, second = { "0000002", "Hoa Mai", "Bút bi xanh", "220.000" };
                Shows(files, 1, first, 2, second);
                // The plain PDF and the converted PDF carry different headings, so each file is
                // checked for its own.
                Assert.Contains("(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)", files[1][0]);
                Assert.Contains("(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)", files[1][1]);
                // Only invoice 1 was given signedXml, and its downloaded XML must equal it
                // exactly, while invoice 2's XML holds just its number.
                Assert.Equal("<HDon><SHDon>1</SHDon><DSCKS>ký số</DSCKS></HDon>", files[1][2]);
                Assert.Equal("<HDon><SHDon>2</SHDon></HDon>", files[2][2]);
            }
        }

        [Fact]
        public void DuocInvoicesShowTheirOwnLotsAndExpiryDates()
        {
            using (var db = new TestDatabase())
            {
                Guid service = InvoiceData.AddService(db, InvoiceData.GTGTDuoc, "GTGTDuoc");
                Guid id = InvoiceData.AddInvoice(db, InvoiceData.GTGTDuoc, service, 3, Info("Nhà thuốc An Khang", 550000m, "Sáu trăm linh năm nghìn đồng."), new object[] { Drug(Item(1, "Paracetamol 500mg", "Hộp", 10m, 25000m), "LO2301", 2027, 6, 30), Drug(Item(2, "Vitamin C 1000mg", "Lọ", 5m, 60000m), "VC7788", 2028, 1, 15) });
                InvoiceData.AddInvoice(db, InvoiceData.GTGTDuoc, service, 4, Info("Bệnh viện Hòa Bình", 360000m, "Ba trăm chín mươi sáu nghìn đồng."), new object[] { Drug(Item(1, "Amoxicillin 250mg", "Vỉ", 30m, 12000m), "AM0042", 2027, 3, 1) });

                var files = Download(db, 3, 4, 3, 4);

                // Expiry dates print as day/month/year with two-digit day and month, so 2027, 6,
                // 30 gives 30/06/2027. The PDF must also show the invoice id as 32 upper-case hex
                // digits without dashes.
                string[] first = { "0000003", "An Khang", "Paracetamol 500mg", "LO2301", "30/06/2027", "Vitamin C 1000mg", "VC7788", "15/01/2028", "605.000", id.ToString("N").ToUpper() };
                string[] second = { "0000004", "Hòa Bình", "Amoxicillin 250mg", "AM0042", "01/03/2027", "396.000" };
                Shows(files, 3, first, 4, second);
            }
        }

        [Fact]
        public void MayBayInvoicesDownloadWithTheirTicketTotalsAndTheCancelledOne()
        {
            using (var db = new TestDatabase())
            {
                Guid service = InvoiceData.AddService(db, InvoiceData.GTGTMayBay, "GTGTMayBay");
                var ticket = Info("Công ty Du lịch Sao Việt", 3000000m, "Ba triệu ba trăm nghìn đồng.");
                ticket["buyerContactPersonName"] = "Nguyễn Văn An";
                // These ticket totals are set on top of Info's. The first invoice must show each
                // of them plus the payable 3.300.000 that comes from a net of 3000000.
                ticket["totalPlanes"] = 2600000m; ticket["totalOther"] = 300000m; ticket["totalService"] = 100000m;
                InvoiceData.AddInvoice(db, InvoiceData.GTGTMayBay, service, 7, ticket, new object[] { Item(1, "Vé HAN-SGN VN213", "Vé", 2m, 1500000m) });
                // Number 8 is cancelled: the cancelled list writes it after the completed one.
                InvoiceData.AddInvoice(db, InvoiceData.GTGTMayBay, service, 8, Info("Trần Thị Bình", 900000m, "Chín trăm chín mươi nghìn đồng."), new object[] { Item(1, "Vé SGN-DAD VJ622", "Vé", 1m, 900000m) }, adjustmentType: 7);

                var files = Download(db, 7, 8, 7, 8);

                string[] first = { "0000007", "Sao Việt", "VN213", "Nguyễn Văn An", "2.600.000", "300.000", "100.000", "3.300.000" }, second = { "0000008", "Trần Thị Bình", "VJ622", "990.000" };
                Shows(files, 7, first, 8, second);
                Assert.Contains("(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)", files[7][0]);
                Assert.Contains("(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)", files[7][1]);
            }
        }

        private static Dictionary<string, object> Drug(Dictionary<string, object> item, string lot, int year, int month, int day)
        {
            item["LotNumber"] = lot;
            item["DueDate"] = new DateTime(year, month, day);
            return item;
        }

        /// <summary>
        /// Matches Info's template code and series with each '/' written as '-', and Download
        /// appends the seven-digit invoice number and a suffix.
        /// </summary>
        private const string Stem = "HoaDon-" + InvoiceData.Seller + "-01GTKT0-001-AA-22E-";

        private static Dictionary<string, object> Info(string buyer, decimal net, string words) => new Dictionary<string, object>
        {
            ["templateCode"] = "01GTKT0/001", ["invoiceSeries"] = "AA/22E", ["sellerLegalName"] = "Công ty Ánh Dương", ["sellerTaxCode"] = InvoiceData.Seller,
            ["sellerAddressLine"] = "12 Lê Lợi, Hà Nội", ["buyerLegalName"] = buyer, ["buyerAddressLine"] = "5 Trần Phú, Đà Nẵng", ["paymentMethodName"] = "TM/CK",
            ["OneVATTaxCode"] = "10", ["totalAmountWithoutVAT"] = net, ["totalAmountVAT"] = net / 10, ["totalPay"] = net * 1.1m, ["totalAmountWithVATInWords"] = words,
        };

        private static Dictionary<string, object> Item(int line, string name, string unit, decimal quantity, decimal price) => new Dictionary<string, object>
        {
            ["lineNumber"] = line, ["itemName"] = name, ["unitName"] = unit, ["Quantities"] = quantity, ["unitPrice"] = price, ["TotalAmountWithoutVat"] = quantity * price,
        };

        /// <summary>Signs in and downloads from..to with PDF, converted PDF and XML ticked; checks the
        /// message and returns, for each of numbers, the text of its [0] PDF, [1] converted PDF, [2] XML.</summary>
        private static Dictionary<int, string[]> Download(TestDatabase db, int from, int to, params int[] numbers)
        {
            // A fresh folder for each call keeps one test's files from satisfying another test's
            // File.Exists checks.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dci-download-" + Guid.NewGuid().ToString("N"))).FullName;
            string[] suffixes = { ".pdf", "-ChuyenDoi.pdf", ".xml" };
            string At(int n, string suffix) => Path.Combine(folder, Stem + n.ToString("D7") + suffix);
            try
            {
                using (var window = new Window())
                {
                    InvoiceData.SignInAndPick(window, db);
                    Assert.Equal("Đã tải xong hóa đơn", InvoiceData.Download(window, folder, from, to, pdf: true, converted: true, xml: true));
                }
                // ToDictionary and ToArray read every file now, inside the try, because the
                // finally deletes the folder as soon as this returns.
                return numbers.ToDictionary(n => n, n => suffixes.Select(s => At(n, s)).Select(path =>
                {
                    Assert.True(File.Exists(path), path);
                    return path.EndsWith(".xml") ? File.ReadAllText(path) : InvoiceData.PdfText(path);
                }).ToArray());
            }
            finally { Directory.Delete(folder, true); }
        }

        /// <summary>Both PDFs of each invoice show all of its texts and none of the other invoice's
        /// first three (number, buyer, item).</summary>
        private static void Shows(Dictionary<int, string[]> files, int a, string[] first, int b, string[] second)
        {
            // Each pair is checked both ways, and Take(2) limits the checks to the two PDFs,
            // leaving the XML out.
            foreach (var (number, own, other) in new[] { (a, first, second), (b, second, first) })
                foreach (string pdf in files[number].Take(2))
                {
                    foreach (string text in own) Assert.Contains(text, pdf);
                    // Only the first three of the other list are checked as absent, since number,
                    // buyer and item identify an invoice, and later values such as amounts need
                    // not be unique.
                    foreach (string text in other.Take(3)) Assert.DoesNotContain(text, pdf);
                }
        }
    }
}
