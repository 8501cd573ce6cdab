/*
 * Calls the ControllerInvoice list queries directly against rows inserted into the test invoice
 * database. The helper writes one-invoice rows with a fixed series and seller. Each test adds rows
 * that differ in one field, so the expected result shows which fields a query filters on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DownloadCALVENIXInvoices.Controller;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class InvoiceQueryTests
    {
        /// <summary>
        /// Inserts into ListInvoiceGTGTOnes; number, adjustment type, passive flag, signing,
        /// template and creation time vary per call, and created defaults to one fixed morning.
        /// </summary>
        private static void AddInvoice(TestDatabase db, int number, int adjustmentType, bool? passive = null, bool signed = true, string template = "01GTKT0/001", DateTime? created = null)
        {
            db.Insert("Invoices.db", "ListInvoiceGTGTOnes", new { InvoiceGTGTOneId = Guid.NewGuid(), TemplateCode = template, InvoiceSeries = "AA/22E", sellerTaxCode = "0101", InvoiceNumber = number, isSign = signed, AdjustmentType = adjustmentType, PassiveInvoice = passive, DateCreate = created ?? new DateTime(2026, 12, 1, 9, 0, 0) });
        }

        [Fact]
        public void CompletedAndCancelledListsSplitTheSignedRowsOfANumberRange()
        {
            using (var db = new TestDatabase())
            {
                // Rows 1 to 4 are signed and in range; 5 is unsigned, 6 has another template and 9
                // lies outside 1 to 8, so those three appear in neither list.
                AddInvoice(db, 1, 1);
                // Adjustment type 7 goes to the cancelled list.
                AddInvoice(db, 2, 7);
                // With adjustment type 3 the passive flag decides: true means cancelled and false
                // means completed.
                AddInvoice(db, 3, 3, passive: true);
                AddInvoice(db, 4, 3, passive: false);
                AddInvoice(db, 5, 1, signed: false);
                AddInvoice(db, 6, 1, template: "02GTTT0/001");
                AddInvoice(db, 9, 1);

                // Both queries get the same range, template, series and seller, so they differ
                // only in how they split the rows.
                var completed = ControllerInvoice.GetListInvoiceOneToNumberHoanTat(db.ServerId, 1, 8, "01GTKT0/001", "AA/22E", "0101");
                var cancelled = ControllerInvoice.GetListInvoiceOneToNumberHuy(db.ServerId, 1, 8, "01GTKT0/001", "AA/22E", "0101");

                // Rows come back in number order; int? is used because InvoiceNumber is nullable.
                Assert.Equal(new int?[] { 1, 4 }, completed.Select(i => i.InvoiceNumber));
                Assert.Equal(new int?[] { 2, 3 }, cancelled.Select(i => i.InvoiceNumber));
            }
        }

        [Fact]
        public void IssueDateListsOfOneBuyerKeepToTheSeriesAndTemplate()
        {
            using (var db = new TestDatabase())
            {
                // A dictionary is used because the id column name differs between the two tables,
                // which an anonymous type can't express. Each table gets three rows: 1 matches
                // both template and series, 2 has another series, 3 has another template.
                foreach (string table in new[] { "ListInvoiceGTGTs", "ListInvoiceSales" })
                    foreach (var (number, template, series) in new[] { (1, "01GTKT0/001", "AA/22E"), (2, "01GTKT0/001", "BB/22E"), (3, "02GTTT0/001", "AA/22E") })
                        db.Insert("Invoices.db", table, new Dictionary<string, object> { [table == "ListInvoiceGTGTs" ? "InvoiceGTGTId" : "InvoiceSaleId"] = Guid.NewGuid(), ["TemplateCode"] = template, ["InvoiceSeries"] = series, ["sellerTaxCode"] = "0101", ["BuyerTaxCode"] = "0909", ["InvoiceNumber"] = number, ["isSign"] = true, ["AdjustmentType"] = 1, ["InvoiceIssuedDate"] = new DateTime(2026, 12, 1, 9, 0, 0) });
                var day = new DateTime(2026, 12, 1);

                // Both queries also filter on seller and buyer tax code, which all rows share.
                var noTax = ControllerInvoice.GetListInvoiceNTSToDateExportBuyerTaxCodetHoanTat(db.ServerId, day, day, "01GTKT0/001", "AA/22E", "0101", "0909");
                var sales = ControllerInvoice.GetListInvoiceSaleToDateExportBuyerTaxCodeHoanTat(db.ServerId, day, day, "01GTKT0/001", "AA/22E", "0101", "0909");

                Assert.Equal(new int?[] { 1 }, noTax.Select(i => i.InvoiceNumber));
                Assert.Equal(new int?[] { 1 }, sales.Select(i => i.InvoiceNumber));
            }
        }

        [Fact]
        public void DateRangeIncludesTheWholeLastDay()
        {
            using (var db = new TestDatabase())
            {
                // One minute before the first day begins: excluded.
                AddInvoice(db, 1, 1, created: new DateTime(2026, 11, 30, 23, 59, 0));
                // Midnight of the first day: included, so the time of the start value is ignored.
                AddInvoice(db, 2, 1, created: new DateTime(2026, 12, 1, 0, 0, 0));
                // One minute before the last day ends: included, although the end passed is a
                // morning time.
                AddInvoice(db, 3, 1, created: new DateTime(2026, 12, 2, 23, 59, 0));
                // One minute after the last day ends: excluded.
                AddInvoice(db, 4, 1, created: new DateTime(2026, 12, 3, 0, 1, 0));

                // Both ends carry a time of day, which proves the range is widened to whole days.
                var list = ControllerInvoice.GetListInvoiceOneToDateCreaterHoanTat(db.ServerId, new DateTime(2026, 12, 1, 15, 0, 0), new DateTime(2026, 12, 2, 8, 0, 0), "01GTKT0/001", "AA/22E", "0101");

                Assert.Equal(new int?[] { 2, 3 }, list.Select(i => i.InvoiceNumber));
            }
        }
    }
}
