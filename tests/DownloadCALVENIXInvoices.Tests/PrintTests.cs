/*
 * Checks printing through the window, where each print job lands as a file in the "printed" folder
 * beside the test binaries. TwoInvoices stores two GTGT invoices with one line each. One test
 * counts and reads the jobs; the other checks refusals, an error and cancellation. Each test
 * deletes the folder first so only its own jobs are counted.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Folder where print jobs appear; the tests only read and delete it.
        /// </summary>
        private static readonly string Printer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed");

        /// <summary>
        /// The invoices differ in buyer and item, so each job's text shows which invoice it came
        /// from; returns the shared service id.
        /// </summary>
        private static Guid TwoInvoices(TestDatabase db)
        {
            Guid service = InvoiceData.AddService(db, InvoiceData.GTGT, "GTGT");
            InvoiceData.AddInvoice(db, InvoiceData.GTGT, service, 1, new { buyerLegalName = "Công ty Bình Minh", totalPay = 110000m }, new object[] { new { lineNumber = 1, itemName = "Giấy A4", Quantities = 1m, unitPrice = 100000m, TotalAmount = 100000m } });
            InvoiceData.AddInvoice(db, InvoiceData.GTGT, service, 2, new { buyerLegalName = "Cửa hàng Hoa Mai", totalPay = 220000m }, new object[] { new { lineNumber = 1, itemName = "Bút bi xanh", Quantities = 2m, unitPrice = 100000m, TotalAmount = 200000m } });
            return service;
        }

        [Fact]
        public void PrintSendsOneJobPerInvoiceAndCopy()
        {
            if (Directory.Exists(Printer)) Directory.Delete(Printer, true);
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                TwoInvoices(db);
                InvoiceData.SignInAndPick(window, db);

                // With the defaults, numbers 1 to 2 print both the original and the converted
                // copy.
                Assert.Equal("Đã chuyển dữ liệu hóa đơn hoàn tất vào máy in", InvoiceData.Print(window, 1, 2));

                var jobs = Directory.GetFiles(Printer).OrderBy(f => f).ToArray();
                // Two invoices times two kinds gives four jobs.
                Assert.Equal(4, jobs.Length);
                // Sorted by path, each invoice's original comes just before its converted copy, so
                // indexes 0 and 2 are originals and 1 and 3 are converted copies.
                Assert.Contains("HoaDon-0101234567-01GTKT0-001-AA-22E-0000001", jobs[0]);
                Assert.Contains("HoaDon-0101234567-01GTKT0-001-AA-22E-0000001-ChuyenDoi", jobs[1]);
                Assert.Contains("HoaDon-0101234567-01GTKT0-001-AA-22E-0000002-ChuyenDoi", jobs[3]);
                // The originals of invoice 1 and invoice 2.
                string first = InvoiceData.PdfText(jobs[0]), second = InvoiceData.PdfText(jobs[2]);
                Assert.Contains("Bình Minh", first);
                Assert.DoesNotContain("Hoa Mai", first);
                Assert.Contains("Bút bi xanh", second);
            }
        }

        [Fact]
        public void PrintRefusesABadRequestAndCancelStopsARun()
        {
            if (Directory.Exists(Printer)) Directory.Delete(Printer, true);
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                TwoInvoices(db);
                WindowTests.AddTemplate(db, InvoiceData.Seller, "02GTTT0/002", "BB/22E", invoiceType: null);
                InvoiceData.SignInAndPick(window, db);

                // A start above the end is refused.
                Assert.Equal("Giá trị Từ số phải nhỏ hoặc bằng giá trị Đến số", InvoiceData.Print(window, 2, 1));
                Assert.Equal("Vui lòng chọn loại file cần in", InvoiceData.Print(window, 1, 2, original: false, converted: false));
                // No invoice has a number from 5 to 9.
                Assert.Equal("Không tìm thấy HĐ nào cần in", InvoiceData.Print(window, 5, 9));
                // None of the refusals created the printer folder.
                Assert.False(Directory.Exists(Printer));
                // A service with no invoice type ends the work with an exception, whose text is shown.
                InvoiceData.Pick(window, "02GTTT0/002");
                Assert.Contains("InvalidOperationException", InvoiceData.Print(window, 1, 2));
                // Back to the good template so the cancelled run finds invoices.
                InvoiceData.Pick(window, "01GTKT0/001");

                window.Get<BackgroundWorker>("backgroundWorker_Print").ProgressChanged += (s, e) =>
                {
                    // Cancels on the first progress message of the run.
                    if (e.UserState.ToString().StartsWith("Đang chuyển dữ liệu")) window.Click("simpleButton_CancelAction");
                };
                // Only originals are printed, so one job per invoice; the cancel leaves a single
                // job.
                Assert.Equal("Đã hủy in hóa đơn", InvoiceData.Print(window, 1, 2, converted: false));
                Assert.Single(Directory.GetFiles(Printer));
            }
        }
    }
}
