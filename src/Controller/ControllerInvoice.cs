/*
 * Reads invoice data through an InvoicesEntities context built from a CRMServerId, and turns JSON
 * text into option, invoice-info and line-item objects. Every query method opens its own context
 * in a using block and runs its query with ToList or FirstOrDefault before that context is
 * disposed. The class has no fields, so no state carries between calls and they can be made in any
 * order. The list queries come in three families over ListInvoiceGTGTOnes, ListInvoiceGTGTs and
 * ListInvoiceSales. In each family a HoanTat query is paired with a Huy query over the same
 * series, template, seller and optional buyer, narrowed by an inclusive invoice-number range, by
 * the day of DateCreate or by the day of InvoiceIssuedDate. The last group looks up a signed,
 * passive row that points back to a given original invoice id.
 */
using DownloadCALVENIXInvoices.Entity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace DownloadCALVENIXInvoices.Controller
{
    /// <summary>
    /// Every database method takes CRMServerId first and passes it straight to the InvoicesEntities
    /// constructor. None of them uses it in any other way, so it alone decides which context a call
    /// reads from.
    /// </summary>
    public static class ControllerInvoice
    {
        /// <summary>
        /// DS ký hiệu HĐ
        /// </summary>
        public static List<CRMIService> GetListCRMService(Guid CRMServerId, string sellerTaxCode)
        {
            // ToList runs the query inside the using block, before the context is disposed, so the
            // caller gets a filled list. The list is empty rather than null when the seller has no
            // service rows.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The seller tax code must match exactly, and the sort on invoiceSeries is done in
                // SQL, so rows come back grouped in series order rather than in insertion order.
                return model.CRMIServices.Where(i => i.sellerTaxCode == sellerTaxCode)
                  .OrderBy(i => i.invoiceSeries).ToList();

            }
        }

        /// <summary>
        /// Looks up one service row from an id given as text. GetCRMService does the same lookup
        /// when the caller already holds a Guid.
        /// </summary>
        public static CRMIService GetListCRMServiceSeriInvoice(Guid CRMServerId, string _CRMIService_id)
        {
            // Guid.Parse throws on null or on text that is not a GUID, before any context is
            // created, so a malformed id surfaces as an exception rather than as a null result.
            Guid _CRMIServiceIdGuid = System.Guid.Parse(_CRMIService_id);
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // FirstOrDefault yields null when no row has this CRMServiceId, so callers must
                // check the result before using it.
                return model.CRMIServices.FirstOrDefault(c => c.CRMServiceId == _CRMIServiceIdGuid);
            }
        }

        #region Thống kê HĐ - Hóa đơn GTGT
        /// <summary>
        /// [V]Danh sách Hoá đơn
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOne(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {

            // Unlike the HoanTat and Huy lists, this query has no isSign or AdjustmentType test.
            // Unsigned rows, type-7 rows and passive type-3 rows in the range all appear.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Both ends of the number range are inclusive: fromNumber 5 and toNumber 8 return
                // whichever of invoices 5, 6, 7 and 8 exist. When fromNumber is greater than
                // toNumber, no row can pass and the list is empty.
                var res = model.ListInvoiceGTGTOnes.Where(i => i.InvoiceSeries == InvoiceSeries &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.sellerTaxCode == sellerTaxCode &&
                       i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber
                    ).OrderBy(i => i.InvoiceNumber)
                         .ToList();
                // The sort runs in SQL before ToList, so the list is already in ascending
                // InvoiceNumber order when it is returned.
                return res;

            }

        }

        /// <summary>
        /// Returns signed invoices of one series, template and seller in an inclusive number range,
        /// leaving out AdjustmentType 7 and passive AdjustmentType 3. GetListInvoiceOneToNumberHuy
        /// returns exactly those two kinds of rows for the same arguments.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToNumberHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Only rows with isSign true pass, so unsigned rows never appear. The type-7 test
                // runs in SQL and the type-3 test runs after ToList. Worked case with range 10 to
                // 20: a signed type-5 row numbered 12 passes both steps and stays. A signed type-3
                // row numbered 15 with PassiveInvoice true passes SQL but is removed in memory.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                       i.isSign == true &&
                       i.InvoiceSeries == InvoiceSeries &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.sellerTaxCode == sellerTaxCode &&
                       i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                       (i.AdjustmentType != 7)
                       )
                     .OrderBy(i => i.InvoiceNumber)
                     .ToList();
                // Drops rows that are AdjustmentType 3 with PassiveInvoice true. A type-3 row
                // whose PassiveInvoice is false or null stays in the list. Re-sorting keeps the
                // InvoiceNumber order.
                // Never null. When nothing matches, the list is empty.
                return invoices
                 .Where(i =>
                    !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                 ).OrderBy(i => i.InvoiceNumber).ToList();
            }

        }

        /// <summary>
        /// Same as GetListInvoiceOneToNumberHoanTat, with one more condition: BuyerTaxCode must
        /// equal buyerTaxCode.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToNumberBuyerTaxcodeHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The buyer code is compared for equality in SQL, so no partial or prefix match is
                // made. Every other condition is the same as in the seller-only number query.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                       i.isSign == true &&
                       i.InvoiceSeries == InvoiceSeries &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.sellerTaxCode == sellerTaxCode &&
                       i.BuyerTaxCode == buyerTaxCode &&
                       i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                       (i.AdjustmentType != 7)
                       )
                     .OrderBy(i => i.InvoiceNumber)
                     .ToList();
                // Removes AdjustmentType 3 with PassiveInvoice true, so this list and
                // GetListInvoiceOneToNumberBuyerTaxcodeHuy do not share rows.
                // Ordered by InvoiceNumber, and empty rather than null when nothing matches.
                return invoices
                 .Where(i =>
                    !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                 ).OrderBy(i => i.InvoiceNumber).ToList();
            }

        }

        /// <summary>
        /// Returns the signed rows in the range that the HoanTat number query leaves out by
        /// AdjustmentType: type 7, and type 3 with PassiveInvoice true.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToNumberHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // All filtering happens in SQL, so there is no in-memory pass here. A signed
                // type-3 row whose PassiveInvoice is false or null fails the inner test and stays
                // out of this list. Such a row is kept by the HoanTat query instead.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          )
                       .OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Ordered by InvoiceNumber in SQL, and empty rather than null when nothing
                // matches.
                return invoices;
            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceOneToNumberHuy: the same AdjustmentType and
        /// PassiveInvoice test, plus an exact BuyerTaxCode match.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToNumberBuyerTaxcodeHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Worked case with range 1 to 50 and one buyer code: a signed type-7 row numbered
                // 30 for that buyer is returned. The same row for another buyer is not. A signed
                // type-5 row numbered 30 for that buyer is not returned either, because it fails
                // both AdjustmentType branches.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                           i.isSign == true &&
                           i.InvoiceSeries == InvoiceSeries &&
                           i.TemplateCode == InvoiceTemplate &&
                           i.sellerTaxCode == sellerTaxCode &&
                           i.BuyerTaxCode == buyerTaxCode &&
                           i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                           (i.AdjustmentType == 7 ||
                           (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                           )
                               )
                            .OrderBy(i => i.InvoiceNumber)
                           .ToList();

                // Already sorted by InvoiceNumber; the list is empty when nothing matches.
                return invoices;
            }
        }

        /// <summary>
        /// Uses the same exclusion rules as the number-range HoanTat query, but the window is the
        /// calendar day of DateCreate instead of InvoiceNumber.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateCreaterHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // DbFunctions.TruncateTime removes the time of day on both sides inside SQL, so
                // the window is whole days, inclusive at both ends. If from and to are the same
                // day at 09:00, a row created at 23:30 that day still matches, and a row created
                // just after midnight the next day does not.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                           i.isSign == true && i.InvoiceSeries == InvoiceSeries &&
                            i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                           (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                           && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                   ).OrderBy(i => i.InvoiceNumber).ToList();
                // In-memory removal of AdjustmentType 3 with PassiveInvoice true, as in the
                // number-range version.
                // The result is ordered by invoice number, not by creation date.
                return invoices
                .Where(i =>
                     !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                  ).OrderBy(i => i.InvoiceNumber).ToList();
            }
        }

        /// <summary>
        /// Date-of-creation HoanTat list limited further to one buyer through an exact BuyerTaxCode
        /// match.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateBuyerTaxCodeCreaterHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Both the type-7 test and the truncated DateCreate window are done in SQL. Only
                // the passive type-3 exclusion below runs in memory.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                           i.isSign == true && i.InvoiceSeries == InvoiceSeries &&
                            i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                            i.BuyerTaxCode == buyerTaxCode &&
                           (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                           && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                   ).OrderBy(i => i.InvoiceNumber).ToList();
                // Same in-memory exclusion as the other HoanTat lists.
                // Ordered by InvoiceNumber, empty when nothing matches.
                return invoices
                .Where(i =>
                     !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                  ).OrderBy(i => i.InvoiceNumber).ToList();
            }
        }

        /// <summary>
        /// Returns the Huy rows for a DateCreate day window: signed rows that are type 7, or type 3
        /// with PassiveInvoice true.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateCreaterHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The DateCreate window is truncated to whole days as in the HoanTat version, but
                // the rows are ordered by InvoiceNumber, not by date, so the day order of the
                // output can differ from the number order.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Returned as loaded; no in-memory pass is needed because the AdjustmentType test
                // is fully in SQL.
                return invoices;
            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceOneToDateCreaterHuy.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateBuyerTaxCodeCreaterHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Combines the exact BuyerTaxCode match, the whole-day DateCreate window and the
                // type-7 or passive type-3 test, all in one SQL query.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                           i.isSign == true &&
                            i.InvoiceSeries == InvoiceSeries &&
                            i.TemplateCode == InvoiceTemplate &&
                            i.sellerTaxCode == sellerTaxCode &&
                            i.BuyerTaxCode == buyerTaxCode &&
                            (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                            && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                            (i.AdjustmentType == 7 ||
                            (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                            )
                                ).OrderBy(i => i.InvoiceNumber)
                           .ToList();

                return invoices;
            }
        }

        /// <summary>
        /// Filters on the day of InvoiceIssuedDate rather than DateCreate; everything else matches
        /// GetListInvoiceOneToDateCreaterHoanTat.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateExportHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // A row whose InvoiceIssuedDate falls on a different day from its DateCreate can
                // appear in this list but not in the DateCreate list for the same window, or the
                // other way round.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();
                // In-memory removal of AdjustmentType 3 with PassiveInvoice true.
                // Ordered by InvoiceNumber.
                return invoices
               .Where(i =>
                    !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                 ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// InvoiceIssuedDate-window HoanTat list for one buyer.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateExportBuyerHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The buyer match, the whole-day InvoiceIssuedDate window and the type-7 exclusion
                // run in SQL before the in-memory step.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();
                // Same in-memory exclusion as the other HoanTat lists.
                // Ordered by InvoiceNumber.
                return invoices
               .Where(i =>
                    !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                 ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Huy counterpart for an InvoiceIssuedDate window: signed type-7 rows and signed passive
        /// type-3 rows.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateExportHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The issued-date window is inclusive by day through TruncateTime on both the
                // column and the two arguments.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Sorted by InvoiceNumber in SQL, and empty rather than null when nothing matches.
                return invoices;
            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceOneToDateExportHuy.
        /// </summary>
        public static List<ListInvoiceGTGTOne> GetListInvoiceOneToDateBuyerTaxCodeExportHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // For one set of arguments this query and
                // GetListInvoiceOneToDateExportBuyerHoanTat never return the same row, because one
                // requires the very AdjustmentType condition the other removes.
                var invoices = model.ListInvoiceGTGTOnes.Where(i =>
                           i.isSign == true &&
                            i.InvoiceSeries == InvoiceSeries &&
                            i.TemplateCode == InvoiceTemplate &&
                            i.sellerTaxCode == sellerTaxCode &&
                            i.BuyerTaxCode == buyerTaxCode &&
                            (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                            && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                            (i.AdjustmentType == 7 ||
                            (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                            )
                                ).OrderBy(i => i.InvoiceNumber)
                           .ToList();

                // Returned as loaded from SQL.
                return invoices;
            }
        }
        #endregion

        #region Thống kê HĐ - Bán hàng không có thuế
        /// <summary>
        /// Reads ListInvoiceGTGTs and returns ListInvoiceGTGT rows, but filters the same way as the
        /// GTGTOne number-range HoanTat query: signed, inclusive number range, type 7 dropped in
        /// SQL and passive type 3 dropped in memory.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToNumberHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The range is inclusive: fromNumber 100 and toNumber 100 return at most the rows
                // numbered 100 that are signed and not type 7.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                        i.isSign == true && i.InvoiceSeries == InvoiceSeries
                        && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                        i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber && (i.AdjustmentType != 7)
                   ).OrderBy(i => i.InvoiceNumber).ToList();
                // Drops AdjustmentType 3 with PassiveInvoice true. Rows where PassiveInvoice is
                // false or null stay.
                // Ordered by InvoiceNumber.
                return invoices
                   .Where(i =>
                        !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                    ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Same as GetListInvoiceNTSToNumberHoanTat, with one more condition: an exact BuyerTaxCode
        /// match.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToNumberBuyerTaxCodeHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The buyer condition is added to the SQL filter; the rest of the query matches
                // the seller-only version.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                        i.isSign == true && i.InvoiceSeries == InvoiceSeries
                        && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber && (i.AdjustmentType != 7)
                   ).OrderBy(i => i.InvoiceNumber).ToList();
                // Same in-memory exclusion.
                // Ordered by InvoiceNumber.
                return invoices
                   .Where(i =>
                        !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                    ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Huy counterpart on ListInvoiceGTGTs for an inclusive number range: signed rows that are
        /// type 7, or type 3 with PassiveInvoice true.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToNumberHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Both AdjustmentType branches are inside one parenthesised OR, so the signature,
                // series, template, seller and range conditions apply to each branch.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                    i.isSign == true && i.InvoiceSeries == InvoiceSeries
                    && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                    i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                    (
                    i.AdjustmentType == 7 ||
                    (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                    )


                    ).OrderBy(i => i.InvoiceNumber)
                    .ToList();

                // Ordered by InvoiceNumber; empty when nothing matches.
                return invoices;

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceNTSToNumberHuy.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToNumberBuyerTaxCodeHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Worked case: a signed type-3 row with PassiveInvoice true, in range and for the
                // given buyer, is returned here and removed from the buyer HoanTat list for the
                // same arguments.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                        i.isSign == true && i.InvoiceSeries == InvoiceSeries
                        && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                    (
                    i.AdjustmentType == 7 ||
                    (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                    )


                    ).OrderBy(i => i.InvoiceNumber)
                    .ToList();

                // Returned as loaded; no second pass.
                return invoices;

            }
        }

        /// <summary>
        /// ListInvoiceGTGTs HoanTat list for a whole-day DateCreate window.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateCreaterHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // TruncateTime on both sides makes the window whole calendar days, so any time of
                // day on the two arguments has no effect.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                      i.isSign == true && i.InvoiceSeries == InvoiceSeries
                      && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                  ).OrderBy(i => i.InvoiceNumber).ToList();
                // In-memory removal of AdjustmentType 3 with PassiveInvoice true.
                // Ordered by InvoiceNumber.
                return invoices
                      .Where(i =>
                           !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                       ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceNTSToDateCreaterHoanTat.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateCreaterBuyerTaxCodeHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // All conditions except the passive type-3 exclusion are evaluated in SQL.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                      i.isSign == true && i.InvoiceSeries == InvoiceSeries
                      && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                      i.BuyerTaxCode == buyerTaxCode &&
                      (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                  ).OrderBy(i => i.InvoiceNumber).ToList();
                // Same in-memory exclusion.
                // Ordered by InvoiceNumber.
                return invoices
                      .Where(i =>
                           !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                       ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// ListInvoiceGTGTs Huy list for a DateCreate day window: signed type-7 rows and signed
        /// passive type-3 rows.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateCreaterHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // A row with PassiveInvoice null or false and AdjustmentType 3 fails the inner
                // test, so it is absent here and kept by the matching HoanTat query.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Sorted by InvoiceNumber, not by DateCreate.
                return invoices;

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceNTSToDateCreaterHuy.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateCreaterBuyerTaxCodeHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Exact BuyerTaxCode match, whole-day DateCreate window, and the type-7 or passive
                // type-3 test, all in one SQL query.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      i.BuyerTaxCode == buyerTaxCode &&
                      (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Empty rather than null when nothing matches.
                return invoices;

            }
        }

        /// <summary>
        /// ListInvoiceGTGTs HoanTat list filtered on the day of InvoiceIssuedDate rather than
        /// DateCreate.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateExportHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The window is inclusive by whole day on InvoiceIssuedDate; the type-7 exclusion
                // is applied in the same SQL query.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();
                // In-memory removal of AdjustmentType 3 with PassiveInvoice true.
                // Ordered by InvoiceNumber.
                return invoices
                  .Where(i =>
                       !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                   ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceNTSToDateExportHoanTat.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateExportBuyerTaxCodetHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Adds the exact BuyerTaxCode match to the SQL filter; the type-3 step follows in
                // memory.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();

                // Same in-memory exclusion as the other HoanTat lists.
                // Ordered by InvoiceNumber.
                return invoices
                 .Where(i =>
                      !(i.AdjustmentType == 3 && i.PassiveInvoice == true)
                  ).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// ListInvoiceGTGTs Huy list for an InvoiceIssuedDate day window.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateExportHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Signed rows only, and only type 7 or passive type 3, so together with the
                // HoanTat query for the same window the two lists never overlap.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Sorted by InvoiceNumber in SQL.
                return invoices;

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceNTSToDateExportHuy.
        /// </summary>
        public static List<ListInvoiceGTGT> GetListInvoiceNTSToDateExporBuyerTaxCodeHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The whole-day issued-date window, buyer match and AdjustmentType test all run in
                // SQL before ToList.
                var invoices = model.ListInvoiceGTGTs.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      i.BuyerTaxCode == buyerTaxCode &&
                      (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Returned as loaded; empty when nothing matches.
                return invoices;

            }
        }
        #endregion

        #region Thống kê HĐ - Bán hàng
        /// <summary>
        /// Sale-list counterpart of the number-range HoanTat query: it reads ListInvoiceSales and
        /// keeps signed rows in the inclusive range other than AdjustmentType 7.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToNumberHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The SQL step leaves passive type-3 rows in the list, and they are only dropped
                // in the return statement below.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber)
                    .ToList();

                // Removes rows that are AdjustmentType 3 with PassiveInvoice true after loading.
                // Type-3 rows whose PassiveInvoice is false or null remain, and the second OrderBy
                // keeps the list in InvoiceNumber order.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Sale-list Huy query for an inclusive number range: signed rows that are type 7, or type
        /// 3 with PassiveInvoice true.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToNumberHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Worked case with range 1 to 10: a signed type-7 row numbered 4 is returned. An
                // unsigned type-7 row numbered 4 is not, because isSign must be true.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                    i.isSign == true &&
                     i.InvoiceSeries == InvoiceSeries &&
                     i.TemplateCode == InvoiceTemplate &&
                     i.sellerTaxCode == sellerTaxCode &&
                     i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                     (i.AdjustmentType == 7 ||
                     (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                     )
                        )
                      .OrderBy(i => i.InvoiceNumber)
                     .ToList();

                // Ordered by InvoiceNumber in SQL; empty rather than null when nothing matches.
                return InvoiceSales;
                
            }
        }

        /// <summary>
        /// Sale-list HoanTat query for a whole-day DateCreate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateCreaterHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // TruncateTime makes both ends of the DateCreate window whole days, inclusive. The
                // type-7 exclusion is in the same SQL query.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                          i.isSign == true && i.InvoiceSeries == InvoiceSeries
                          && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                          (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                          && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                  ).OrderBy(i => i.InvoiceNumber)
                        .ToList();

                // Same in-memory exclusion as the number-range sale query: passive type-3 rows are
                // dropped and InvoiceNumber order is kept.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Sale-list Huy query for a whole-day DateCreate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateCreaterHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Signed rows that are type 7 or passive type 3, created on a day from the first
                // argument's day through the second's.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                      i.isSign == true &&
                       i.InvoiceSeries == InvoiceSeries &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.sellerTaxCode == sellerTaxCode &&
                       (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                       && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                       (i.AdjustmentType == 7 ||
                       (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                       )
                           ).OrderBy(i => i.InvoiceNumber)
                       .ToList();

                // Sorted by InvoiceNumber, not by creation date.
                return InvoiceSales;
                
            }
        }

        /// <summary>
        /// Sale-list HoanTat query filtered by the day of InvoiceIssuedDate.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateExportHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The issued-date window is truncated to whole days on both sides, so time-of-day
                // values in the arguments have no effect.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();

                // Drops passive type-3 rows after loading, keeping InvoiceNumber order; the result
                // is empty rather than null when nothing is left.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Sale-list Huy query for an InvoiceIssuedDate day window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateExportHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // For the same arguments this list and GetListInvoiceSaleToDateExportHoanTat never
                // share a row, because each keys on the AdjustmentType condition the other
                // removes.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Returned as loaded from SQL.
                return InvoiceSales;
                
            }
        }
        /// <summary>
        /// Buyer-filtered form of GetListInvoiceSaleToNumberHoanTat.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToNumberBuyerTaxCodeHoanTat(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Exact BuyerTaxCode match, inclusive number range and the type-7 exclusion, all
                // in SQL.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber)
                    .ToList();

                // Passive type-3 rows are removed after loading, and the list is re-sorted by
                // InvoiceNumber.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Buyer-filtered form of GetListInvoiceSaleToNumberHuy.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToNumberBuyerTaxCodeHuy(Guid CRMServerId, int fromNumber, int toNumber, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // A row passes only if it is signed, matches the buyer, lies in the range, and is
                // type 7 or passive type 3.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                    i.isSign == true &&
                     i.InvoiceSeries == InvoiceSeries &&
                     i.TemplateCode == InvoiceTemplate &&
                     i.sellerTaxCode == sellerTaxCode &&
                     i.BuyerTaxCode == buyerTaxCode &&
                     i.InvoiceNumber >= fromNumber && i.InvoiceNumber <= toNumber &&
                     (i.AdjustmentType == 7 ||
                     (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                     )
                        )
                      .OrderBy(i => i.InvoiceNumber)
                     .ToList();

                // Empty rather than null when nothing matches.
                return InvoiceSales;

            }
        }

        /// <summary>
        /// Buyer-filtered sale HoanTat query over a whole-day DateCreate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateCreaterBuyerTaxCodeHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The DateCreate window and buyer match run in SQL; the passive type-3 exclusion
                // follows in memory.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                          i.isSign == true &&
                          i.InvoiceSeries == InvoiceSeries
                          && i.TemplateCode == InvoiceTemplate && i.sellerTaxCode == sellerTaxCode &&
                          i.BuyerTaxCode == buyerTaxCode &&
                          (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                          && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) && (i.AdjustmentType != 7)
                  ).OrderBy(i => i.InvoiceNumber)
                        .ToList();

                // Same in-memory exclusion as the other sale HoanTat queries.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Buyer-filtered sale Huy query over a whole-day DateCreate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateCreaterBuyerTaxCodeHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Buyer, day window and AdjustmentType test are evaluated together in one SQL
                // query.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                      i.isSign == true &&
                       i.InvoiceSeries == InvoiceSeries &&
                       i.TemplateCode == InvoiceTemplate &&
                       i.sellerTaxCode == sellerTaxCode &&
                       i.BuyerTaxCode == buyerTaxCode &&
                       (DbFunctions.TruncateTime(i.DateCreate) >= DbFunctions.TruncateTime(_datetimefom)
                       && DbFunctions.TruncateTime(i.DateCreate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                       (i.AdjustmentType == 7 ||
                       (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                       )
                           ).OrderBy(i => i.InvoiceNumber)
                       .ToList();

                // Sorted by InvoiceNumber.
                return InvoiceSales;

            }
        }

        /// <summary>
        /// Buyer-filtered sale HoanTat query over a whole-day InvoiceIssuedDate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateExportBuyerTaxCodeHoanTat(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The issued-date window is inclusive by day; the type-7 exclusion is in SQL and
                // the type-3 exclusion follows in memory.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                        i.isSign == true &&
                        i.InvoiceSeries == InvoiceSeries &&
                        i.TemplateCode == InvoiceTemplate &&
                        i.sellerTaxCode == sellerTaxCode &&
                        i.BuyerTaxCode == buyerTaxCode &&
                        (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                        && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                        (i.AdjustmentType != 7)
                    ).OrderBy(i => i.InvoiceNumber).ToList();

                // Drops passive type-3 rows and keeps InvoiceNumber order.
                return InvoiceSales.Where(i => !(i.AdjustmentType == 3 && i.PassiveInvoice == true)).OrderBy(i => i.InvoiceNumber).ToList();

            }
        }

        /// <summary>
        /// Buyer-filtered sale Huy query over a whole-day InvoiceIssuedDate window.
        /// </summary>
        public static List<ListInvoiceSale> GetListInvoiceSaleToDateExportBuyerTaxCodeHuy(Guid CRMServerId, DateTime _datetimefom, DateTime _datetimeto, string InvoiceTemplate, string InvoiceSeries, string sellerTaxCode, string buyerTaxCode)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Returns only the two kinds of rows the matching HoanTat query removes: type 7,
                // and type 3 with PassiveInvoice true.
                var InvoiceSales = model.ListInvoiceSales.Where(i =>
                     i.isSign == true &&
                      i.InvoiceSeries == InvoiceSeries &&
                      i.TemplateCode == InvoiceTemplate &&
                      i.sellerTaxCode == sellerTaxCode &&
                      i.BuyerTaxCode == buyerTaxCode &&
                      (DbFunctions.TruncateTime(i.InvoiceIssuedDate) >= DbFunctions.TruncateTime(_datetimefom)
                      && DbFunctions.TruncateTime(i.InvoiceIssuedDate) <= DbFunctions.TruncateTime(_datetimeto)) &&
                      (i.AdjustmentType == 7 ||
                      (i.AdjustmentType == 3 && i.PassiveInvoice == true)
                      )
                          ).OrderBy(i => i.InvoiceNumber)
                      .ToList();

                // Empty rather than null when nothing matches.
                return InvoiceSales;

            }
        }
        #endregion


        /// <summary>
        /// Guid-typed form of GetListCRMServiceSeriInvoice: no parsing step, so it cannot throw on
        /// the id's format.
        /// </summary>
        public static CRMIService GetCRMService(Guid CRMServerId, Guid CRMServiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Null when no service row has this CRMServiceId.
                return model.CRMIServices.FirstOrDefault(i => i.CRMServiceId == CRMServiceId);
            }
        }

        


        /// <summary>
        /// Uses Newtonsoft.Json with default settings. Malformed JSON throws an exception derived
        /// from JsonException, and the JSON literal null gives a null result.
        /// </summary>
        public static UsersCRMOption StringtoCRMOptions(string _json)
        {
            return JsonConvert.DeserializeObject<UsersCRMOption>(_json);
        }

        #region Invoice
       
        /// <summary>
        /// The _CRMServiceId argument is compared with CRMTemplateFileId, not with any service id.
        /// The result is null when no template file has that id.
        /// </summary>
        public static CRMITemplateFile GetCRMITemplateFile(Guid CRMServerId, Guid _CRMServiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // The row is read before the context is disposed, so the caller receives a loaded
                // object.
                return model.CRMITemplateFiles.FirstOrDefault(c => c.CRMTemplateFileId == _CRMServiceId);
            }
        }

        /// <summary>
        /// HĐ gtgt
        /// </summary>
        public static ListInvoiceGTGTOneXML GetListInvoiceGTGTOneXML(Guid CRMServerId, Guid _GTGTXMLOne_id)
        {
            // Fetches the XML row for one ListInvoiceGTGTOne invoice. It uses the same short-lived
            // context pattern as the list queries.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Matches on InvoiceGTGTOneId and returns null when no XML row exists for that
                // invoice.
                return model.ListInvoiceGTGTOneXMLs.FirstOrDefault(c => c.InvoiceGTGTOneId == _GTGTXMLOne_id);
            }
        }

        /// <summary>
        /// HĐ không thuế
        /// </summary>
        public static ListInvoiceGTGTsXML GetListInvoiceGTGTsXML(Guid CRMServerId, Guid _GTGTXMLs_id)
        {
            // XML lookup for the ListInvoiceGTGTs family, keyed by InvoiceGTGTId.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Null when no row matches; callers must check for it.
                return model.ListInvoiceGTGTsXMLs.FirstOrDefault(c => c.InvoiceGTGTId == _GTGTXMLs_id);
            }
        }
        /// <summary>
        /// HĐ bán hàng
        /// </summary>
        public static ListInvoiceSalesXML GetListInvoiceSalesXML(Guid CRMServerId, Guid _SalesXMLs_id)
        {
            // XML lookup for the ListInvoiceSales family, keyed by InvoiceSaleId.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Null when no row matches.
                return model.ListInvoiceSalesXMLs.FirstOrDefault(c => c.InvoiceSaleId == _SalesXMLs_id);
            }
        }

        /// <summary>
        /// Default Newtonsoft.Json deserialization: malformed JSON throws, and the literal null
        /// returns null.
        /// </summary>
        public static InvoiceInfo StringtoInvoiceInfo(string _json)
        {
            return JsonConvert.DeserializeObject<InvoiceInfo>(_json);
        }



        /// <summary>
        /// The JSON must be an array. A JSON object throws a serialization exception, and the
        /// literal null gives a null list rather than an empty one.
        /// </summary>
        public static List<InvoiceItemInfo> ListInvoiceItemInfoJsonToList(string _json)
        {
            return JsonConvert.DeserializeObject<List<InvoiceItemInfo>>(_json);
        }

        /// <summary>
        /// Line-item shape in which quantities, prices, percentages and amounts are all strings, so
        /// any arithmetic needs the caller to parse them first. Only InvoiceItemId and lineNumber
        /// are typed.
        /// </summary>
        public class InvoiceItemInfoAdujst1
        {
            public Guid InvoiceItemId { get; set; }

            /// <summary>
            /// Nullable, so a missing or null line number stays null instead of becoming 0.
            /// </summary>
            public int? lineNumber { get; set; }

            public string itemCode { get; set; }

            public string itemName { get; set; }

            public string unitName { get; set; }

            /// <summary>
            /// Quantities, QuantitiesExport and QuantitiesReceive are three separate string fields,
            /// and nothing here ties their values to each other.
            /// </summary>
            public string Quantities { get; set; }

            public string QuantitiesExport { get; set; }

            public string QuantitiesReceive { get; set; }

            public string unitPrice { get; set; }

            public string LotNumber { get; set; }

            public string DueDate { get; set; }

            public string promotion { get; set; }

            /// <summary>
            /// Stored as text; no format or range is checked when it is set or deserialized.
            /// </summary>
            public string discountPercentage { get; set; }

            public string TotalAmount { get; set; }

            public string discountAmount { get; set; }

            /// <summary>
            /// Stored as text like the other VAT fields, so values such as a percentage and a
            /// description are not checked here.
            /// </summary>
            public string vatPercentage { get; set; }

            public string vatDescription { get; set; }

            public string vatAmount { get; set; }

            public string TotalAmountWithoutVat { get; set; }

            public string vatcode { get; set; }

            /// <summary>
            /// Plain string property like the others; no sign or number format is enforced.
            /// </summary>
            public string adjustmentVatAmount { get; set; }
        }
        #endregion
        #region Lấy hóa đơn thay thế khi hóa đơn gốc thay thế bị xóa
        /// <summary>
        /// Finds a signed GTGTOne row with PassiveInvoice true and AdjustmentType 3 that points
        /// back to the given original invoice. The result is null when there is none.
        /// </summary>
        public static ListInvoiceGTGTOne GetInvoiceHasOriginalInvoiceOneIReplacedPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // No OrderBy comes before FirstOrDefault, so if several rows qualify, the query
                // does not fix which one is returned. The passive type-3 condition is the same one
                // the Huy lists include and the HoanTat lists drop.
                return model.ListInvoiceGTGTOnes.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId && c.isSign == true &&
                c.PassiveInvoice == true
                && c.AdjustmentType == 3
                );
            }
        }

        /// <summary>
        /// /{Hóa đơn - Điều chỉnh những hóa đơn bị bị điều chỉnh}
        /// </summary>
        public static ListInvoiceGTGTOne GetInvoiceHasOriginalInvoiceOneAdjustIdPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            // Same lookup as the replacement query, but it accepts AdjustmentType 5 or 9 instead
            // of 3.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {

                // Needs isSign and PassiveInvoice both true, and AdjustmentType 5 or 9. A type-5
                // row with PassiveInvoice false is not found. Without an ordering, the row chosen
                // among several matches is not fixed.
                return model.ListInvoiceGTGTOnes.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId && c.isSign == true &&
                c.PassiveInvoice == true
                && (c.AdjustmentType == 5 || c.AdjustmentType == 9)
                );


            }
        }

        /// <summary>
        /// ListInvoiceGTGTs form of the passive type-3 lookup by OriginalInvoiceId; null when
        /// nothing matches.
        /// </summary>
        public static ListInvoiceGTGT GetInvoiceHasOriginalInvoiceNTSReplaceIdPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Rows with PassiveInvoice null or false fail the test, as in the other passive
                // lookups.
                return model.ListInvoiceGTGTs.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId && c.isSign == true &&
                c.PassiveInvoice == true
                && c.AdjustmentType == 3
                );
            }
        }

        /// <summary>
        /// {NTS-Hóa đơn - Điều chỉnh những hóa đơn bị bị điều chỉnh}
        /// </summary>
        public static ListInvoiceGTGT GetInvoiceHasOriginalInvoiceNTSAdjustIdPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            // ListInvoiceGTGTs form of the passive type-5-or-9 lookup by OriginalInvoiceId.
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {

                // Returns the first matching row in unspecified order, or null when there is none.
                return model.ListInvoiceGTGTs.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId && c.isSign == true &&
                c.PassiveInvoice == true
                && (c.AdjustmentType == 5 || c.AdjustmentType == 9));
            }
        }

        /// <summary>
        /// ListInvoiceSales form of the passive type-3 lookup by OriginalInvoiceId.
        /// </summary>
        public static ListInvoiceSale GetInvoiceHasOriginalInvoiceSalesIReplacedPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // All four conditions must hold; the result is null when no signed, passive type-3
                // row points to that original.
                return model.ListInvoiceSales.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId
                && c.isSign == true
                && c.PassiveInvoice == true
                && c.AdjustmentType == 3);
            }
        }

        /// <summary>
        /// ListInvoiceSales form of the passive type-5-or-9 lookup by OriginalInvoiceId.
        /// </summary>
        public static ListInvoiceSale GetInvoiceHasOriginalInvoiceSalesAdjustIdPassive(Guid CRMServerId, Guid OriginalInvoiceId)
        {
            using (InvoicesEntities model = new InvoicesEntities(CRMServerId))
            {
                // Type 5 and type 9 are accepted alike. Without an ordering, which of several
                // matching rows is returned is not fixed, and the result is null when none match.
                return model.ListInvoiceSales.FirstOrDefault(c => c.OriginalInvoiceId == OriginalInvoiceId
                && c.isSign == true && c.PassiveInvoice == true
                && (c.AdjustmentType == 5 || c.AdjustmentType == 9));
            }
        }
        #endregion
    }
}
