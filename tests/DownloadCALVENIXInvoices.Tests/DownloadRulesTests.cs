/*
 * Checks the messages with which a download refuses a request, and what a cancelled download
 * leaves in the folder. Each call in the first test breaks one rule and expects its exact message
 * back. The second test sets the per-run quota through its label, then cancels from a progress
 * handler on the download worker.
 */
using System;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraEditors;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class DownloadRulesTests
    {
        /// <summary>
        /// Minimal header and one line, enough to build an invoice file; shared by every invoice
        /// the second test adds.
        /// </summary>
        private static readonly object Buyer = new { buyerLegalName = "Công ty Bình Minh", sellerLegalName = "Công ty Ánh Dương", totalPay = 110000m };
        private static readonly object[] Items = { new { lineNumber = 1, itemName = "Giấy A4", unitName = "Ram", Quantities = 1m, unitPrice = 100000m, TotalAmount = 100000m } };

        [Fact]
        public void DownloadRefusesABadRequestWithItsMessage()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                // A service but no invoice, so an otherwise valid request finds nothing.
                InvoiceData.AddService(db, InvoiceData.GTGT, "GTGT");
                // A second template with no invoice type, picked later to make the run throw.
                WindowTests.AddTemplate(db, InvoiceData.Seller, "02GTTT0/002", "BB/22E", invoiceType: null);
                InvoiceData.SignInAndPick(window, db);
                string folder = Path.GetTempPath();

                // A blank path counts as no folder chosen.
                Assert.Equal("Vui lòng chọn nơi lưu hóa đơn", InvoiceData.Download(window, " ", 1, 2));
                // Zero as the first number is refused.
                Assert.Equal("Số hóa đơn phải lớn hơn 0", InvoiceData.Download(window, folder, 0, 2));
                Assert.Equal("Giá trị Từ số phải nhỏ hoặc bằng giá trị Đến số", InvoiceData.Download(window, folder, 3, 2));
                // With pdf off and the other kinds left at their defaults, no file kind is chosen.
                Assert.Equal("Vui lòng chọn loại file cần tải", InvoiceData.Download(window, folder, 1, 2, pdf: false));
                // Every check passes, but no invoice exists in the range.
                Assert.Equal("Không tìm thấy hóa đơn nào cần tải", InvoiceData.Download(window, folder, 1, 2));
                // A service with no invoice type ends the work with an exception, whose text is shown.
                InvoiceData.Pick(window, "02GTTT0/002");
                Assert.Contains("InvalidOperationException", InvoiceData.Download(window, folder, 1, 2));

                window.Get<RadioGroup>("radioGroup_SelectNumberOrDate").SelectedIndex = 1;
                window.Get<DateEdit>("dateEdit_FromDate").DateTime = new DateTime(2026, 12, 2);
                window.Get<DateEdit>("dateEdit_ToDate").DateTime = new DateTime(2026, 12, 1);
                // In date mode the dates are checked; here the start date lies one day after the
                // end date.
                Assert.Equal("Từ ngày phải nhỏ hơn hoặc bằng đến ngày", InvoiceData.Download(window, folder, 1, 2));
            }
        }

        [Fact]
        public void DownloadOfMoreThanTheQuotaIsRefusedAndCancelStopsARun()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                Guid service = InvoiceData.AddService(db, InvoiceData.GTGT, "GTGT");
                for (int number = 1; number <= 3; number++) InvoiceData.AddInvoice(db, InvoiceData.GTGT, service, number, Buyer, Items);
                InvoiceData.SignInAndPick(window, db);
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
                try
                {
                    // The quota is read from this label, so 2 makes a run of three invoices one
                    // too many.
                    window.Get<System.Windows.Forms.Label>("label_AmountNumberDownload").Text = "2";
                    // Refused before anything is written, as the empty folder shows.
                    Assert.Equal("Số lượng hóa đơn tải 1 lần vượt mức quy định", InvoiceData.Download(window, folder, 1, 3));
                    Assert.Empty(Directory.GetFiles(folder));

                    // Cancel as the first invoice starts: it is finished, the others are not written.
                    window.Get<BackgroundWorker>("backgroundWorker_Download").ProgressChanged += (s, e) =>
                    {
                        // Fires on the first per-invoice progress message, so cancellation is
                        // requested while that invoice is being written.
                        if (e.UserState.ToString().StartsWith("Đang tải HoaDon")) window.Click("simpleButton_CancelAction");
                    };
                    // The range 1 to 2 stays within the quota of 2.
                    Assert.Equal("Đã hủy tải hóa đơn", InvoiceData.Download(window, folder, 1, 2));
                    // Only the first invoice's PDF exists; with the default options only the PDF
                    // kind is written.
                    Assert.Equal(new[] { "HoaDon-0101234567-01GTKT0-001-AA-22E-0000001.pdf" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
                }
                finally { Directory.Delete(folder, true); }
            }
        }
    }
}
