/*
 * Runs whole downloads of no-tax and sales invoices through the window and checks every file
 * written. Info and Item build the header and line rows that InvoiceData.AddInvoice stores.
 * DownloadAll runs one download into a fresh temp folder and returns the final message with the
 * sorted file names, and Names builds the expected names in that same order. AssertPdf reads each
 * PDF's text to prove it shows its own invoice and no data from the other invoice. Each test
 * deletes its folder in a finally block, which runs before the window and the database are
 * disposed.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraEditors;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class DownloadNoTaxAndSalesTests
    {
        /// <summary>
        /// File name prefix for this seller, template and series; the invoice number is appended to
        /// it, so invoice 1 gives "...-0000001", which is seven digits only for one-digit numbers.
        /// </summary>
        private const string Stem = "HoaDon-0101234567-01GTKT0-001-AA-22E-000000";

        /// <summary>
        /// Header row with a VAT of zero, so totalPay equals the amount before tax; words is the
        /// spelled-out total, expected verbatim in the PDF.
        /// </summary>
        private static object Info(string buyer, string contact, decimal total, string words) => new
        {
            sellerLegalName = "Công ty Ánh Dương", sellerTaxCode = InvoiceData.Seller, sellerAddressLine = "12 Lý Thường Kiệt, Hà Nội",
            templateCode = "01GTKT0/001", invoiceSeries = "AA/22E", buyerLegalName = buyer, buyerContactPersonName = contact,
            buyerAddressLine = "Số 5 Trần Phú, Đà Nẵng", paymentMethodName = "TM/CK",
            totalAmountWithoutVAT = total, totalAmountVAT = 0m, totalPay = total, totalAmountWithVATInWords = words,
        };

        /// <summary>
        /// Both line totals are quantity times price, e.g. 10 × 25000 = 250000, which the PDF is
        /// expected to show as "250.000"; vatcode is fixed for every line.
        /// </summary>
        private static object Item(int line, string name, string unit, decimal quantity, decimal price) => new
        {
            lineNumber = line, itemName = name, unitName = unit, Quantities = quantity, unitPrice = price,
            TotalAmountWithoutVat = quantity * price, TotalAmount = quantity * price, vatcode = "KCT",
        };

        /// <summary>Downloads PDF, converted PDF and XML into folder; returns the last message and the file names there.</summary>
        private static (string message, string[] files) DownloadAll(Window window, string folder, int from, int to)
        {
            // Asks for all three file kinds at once; the returned text is the download's final
            // message.
            string message = InvoiceData.Download(window, folder, from, to, pdf: true, converted: true, xml: true);
            // Ordinal sorting puts "-ChuyenDoi.pdf" before ".pdf" because '-' sorts before '.',
            // and ".pdf" before ".xml", which is the order Names produces.
            return (message, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray());
        }

        /// <summary>
        /// For each number, the converted PDF, the PDF and the XML, in that order; Names(1, 2)
        /// yields six names.
        /// </summary>
        private static string[] Names(params int[] numbers) =>
            numbers.SelectMany(n => new[] { Stem + n + "-ChuyenDoi.pdf", Stem + n + ".pdf", Stem + n + ".xml" }).ToArray();

        /// <summary>
        /// Every text in shows must appear in the extracted text and none in hides; the hides catch
        /// data from another invoice that reached this file.
        /// </summary>
        private static void AssertPdf(string path, string[] shows, string[] hides)
        {
            string text = InvoiceData.PdfText(path);
            foreach (string s in shows) Assert.Contains(s, text);
            foreach (string s in hides) Assert.DoesNotContain(s, text);
        }

        [Fact]
        public void NoTaxInvoicesOfANumberRangeDownloadAsPdfConvertedPdfAndSignedXml()
        {
            // A new, uniquely named folder, so the exact file list can be compared with no
            // leftovers.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dci-notax-" + Guid.NewGuid().ToString("N"))).FullName;
            using (var db = new TestDatabase())
            using (var window = new Window())
            try
            {
                // Both invoices share this service, and so one template, one series and one file
                // name prefix.
                Guid service = InvoiceData.AddService(db, InvoiceData.NoTax, "NoTax");
                // The signed XML stored with the invoice is expected back unchanged as its .xml
                // file.
                InvoiceData.AddInvoice(db, InvoiceData.NoTax, service, 1, Info("Công ty Bình Minh", "Nguyễn Văn An", 250000m, "Hai trăm năm mươi nghìn đồng."),
                    new[] { Item(1, "Gạo tám thơm", "Kg", 10m, 25000m) }, signedXml: "<HDon><SHDon>1</SHDon><DSCKS>ký 1</DSCKS></HDon>");
                // Two lines: 2 × 60000 = 120000 plus 1 × 5000 = 5000, so the total passed is
                // 125000.
                InvoiceData.AddInvoice(db, InvoiceData.NoTax, service, 2, Info("Cửa hàng Hoa Mai", "Trần Thị Bích", 125000m, "Một trăm hai mươi lăm nghìn đồng."),
                    new[] { Item(1, "Nước mắm Phú Quốc", "Chai", 2m, 60000m), Item(2, "Muối hạt", "Gói", 1m, 5000m) }, signedXml: "<HDon><SHDon>2</SHDon><DSCKS>ký 2</DSCKS></HDon>");
                InvoiceData.SignInAndPick(window, db);

                // The number range 1 to 2 takes both invoices.
                var (message, files) = DownloadAll(window, folder, 1, 2);

                Assert.Equal("Đã tải xong hóa đơn", message);
                // Exactly six files, three per invoice and nothing else.
                Assert.Equal(Names(1, 2), files);
                Assert.Equal("<HDon><SHDon>1</SHDon><DSCKS>ký 1</DSCKS></HDon>", File.ReadAllText(Path.Combine(folder, Stem + "1.xml")));
                Assert.Equal("<HDon><SHDon>2</SHDon><DSCKS>ký 2</DSCKS></HDon>", File.ReadAllText(Path.Combine(folder, Stem + "2.xml")));
                // The plain PDF carries the signing line and must carry neither the converted
                // heading nor anything from invoice 2.
                AssertPdf(Path.Combine(folder, Stem + "1.pdf"),
                    new[] { "0000001", "Công ty Ánh Dương", "Công ty Bình Minh", "Nguyễn Văn An", "Gạo tám thơm", "25.000", "250.000", "Hai trăm năm mươi nghìn đồng.", "Ngày 01 Tháng 12 Năm 2026", "BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ", "Ký ngày: 01/12/2026" },
                    new[] { "Hoa Mai", "Nước mắm", "CHUYỂN ĐỔI" });
                // The converted copy carries its own heading and the converter's signature label.
                AssertPdf(Path.Combine(folder, Stem + "1-ChuyenDoi.pdf"), new[] { "0000001", "Công ty Bình Minh", "Gạo tám thơm", "HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ", "Người chuyển đổi" }, new[] { "Hoa Mai" });
                // "120.000" is the first line's total and "125.000" the invoice total; "0000001"
                // among the hides proves invoice 1's number is absent.
                AssertPdf(Path.Combine(folder, Stem + "2.pdf"),
                    new[] { "0000002", "Cửa hàng Hoa Mai", "Trần Thị Bích", "Nước mắm Phú Quốc", "Muối hạt", "120.000", "125.000", "Một trăm hai mươi lăm nghìn đồng." },
                    new[] { "Bình Minh", "Gạo tám thơm", "0000001" });
                AssertPdf(Path.Combine(folder, Stem + "2-ChuyenDoi.pdf"), new[] { "0000002", "Cửa hàng Hoa Mai", "Muối hạt", "CHUYỂN ĐỔI" }, new[] { "Bình Minh" });
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void SalesInvoicesOfADateRangeDownloadWithTheSignedXmlWhenThereIsOne()
        {
            // Same folder scheme as the first test, with its own prefix.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dci-sales-" + Guid.NewGuid().ToString("N"))).FullName;
            using (var db = new TestDatabase())
            using (var window = new Window())
            try
            {
                Guid service = InvoiceData.AddService(db, InvoiceData.Sales, "Sales");
                // The id is kept because the sales PDF is expected to print it as "MTC:" followed
                // by the id in N format, upper-cased.
                Guid first = InvoiceData.AddInvoice(db, InvoiceData.Sales, service, 1, Info("Công ty Bình Minh", "Nguyễn Văn An", 90000m, "Chín mươi nghìn đồng."),
                    new[] { Item(1, "Bánh mì que", "Cái", 30m, 3000m) }, created: new DateTime(2026, 12, 1, 9, 0, 0), signedXml: "<HDon><SHDon>1</SHDon><DSCKS>ký</DSCKS></HDon>");
                // Without signedXml, the XML written for this invoice has no DSCKS element and its
                // PDF has no "Ký ngày" signing line.
                InvoiceData.AddInvoice(db, InvoiceData.Sales, service, 2, Info("Cửa hàng Hoa Mai", "Trần Thị Bích", 48000m, "Bốn mươi tám nghìn đồng."),
                    new[] { Item(1, "Sữa tươi", "Hộp", 4m, 12000m) }, created: new DateTime(2026, 12, 2, 16, 30, 0));
                // Created at midnight on the day after the range ends, so the date filter must
                // leave it out.
                InvoiceData.AddInvoice(db, InvoiceData.Sales, service, 3, Info("Công ty Sao Mai", "Lê Văn Cường", 10000m, "Mười nghìn đồng."),
                    new[] { Item(1, "Trà xanh", "Chai", 1m, 10000m) }, created: new DateTime(2026, 12, 3, 0, 0, 0));
                InvoiceData.SignInAndPick(window, db);
                // Index 1 selects the date range, so the numbers 1 and 1 passed below don't choose
                // the invoices: both invoices of the two days are written.
                window.Get<RadioGroup>("radioGroup_SelectNumberOrDate").SelectedIndex = 1;
                window.Get<DateEdit>("dateEdit_FromDate").DateTime = new DateTime(2026, 12, 1);
                window.Get<DateEdit>("dateEdit_ToDate").DateTime = new DateTime(2026, 12, 2);

                var (message, files) = DownloadAll(window, folder, 1, 1);

                Assert.Equal("Đã tải xong hóa đơn", message);
                // The line count of the detail table is reset after each invoice's last item.
                Assert.Equal(0, window.Get<int>("linenumber"));
                // Invoice 3 is missing, which shows that the end date covers its own day but not
                // the next.
                Assert.Equal(Names(1, 2), files);
                Assert.Equal("<HDon><SHDon>1</SHDon><DSCKS>ký</DSCKS></HDon>", File.ReadAllText(Path.Combine(folder, Stem + "1.xml")));
                // An XML file is still written for the invoice without a signature, holding the
                // stored XML without the signature element.
                Assert.Equal("<HDon><SHDon>2</SHDon></HDon>", File.ReadAllText(Path.Combine(folder, Stem + "2.xml")));
                // Only the signed invoice shows the signing line and the MTC code built from its
                // id.
                AssertPdf(Path.Combine(folder, Stem + "1.pdf"),
                    new[] { "HÓA ĐƠN BÁN HÀNG", "0000001", "Công ty Bình Minh", "Bánh mì que", "3.000", "90.000", "Chín mươi nghìn đồng.", "Ngày 01 Tháng 12 Năm 2026", "Ký ngày: 01/12/2026", "MTC:" + first.ToString("N").ToUpper() },
                    new[] { "Hoa Mai", "Sữa tươi", "CHUYỂN ĐỔI" });
                AssertPdf(Path.Combine(folder, Stem + "1-ChuyenDoi.pdf"), new[] { "0000001", "Bánh mì que", "HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ" }, new[] { "Sữa tươi" });
                // "12.000" is the unit price and "48.000" is 4 × 12000; the missing "Ký ngày"
                // confirms that this invoice is unsigned.
                AssertPdf(Path.Combine(folder, Stem + "2.pdf"),
                    new[] { "0000002", "Cửa hàng Hoa Mai", "Sữa tươi", "12.000", "48.000", "Bốn mươi tám nghìn đồng.", "Ngày 02 Tháng 12 Năm 2026" },
                    new[] { "Bình Minh", "Bánh mì que", "Ký ngày" });
                AssertPdf(Path.Combine(folder, Stem + "2-ChuyenDoi.pdf"), new[] { "0000002", "Sữa tươi", "CHUYỂN ĐỔI" }, new[] { "Bánh mì que" });
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
