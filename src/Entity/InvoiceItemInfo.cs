/*
 * Holds one invoice line as parsed from JSON. The report binds its cells by these property names,
 * so renaming lineNumber, itemName, unitName, vatcode, Quantities, unitPrice, TotalAmount or
 * discountAmount breaks those bindings. The vatcode prefix decides which rate group the line falls
 * into.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// One item line of an invoice, read from the JSON array in the XML row's InvoiceItemInfo.
    /// </summary>
    public class InvoiceItemInfo
    {
        /// <summary>
        /// Summary rows built by the report get a fresh Guid here and leave most other fields null.
        /// </summary>
        public Guid InvoiceItemId { get; set; }
        public Nullable<int> lineNumber { get; set; }
        public string itemCode { get; set; }
        public string itemName { get; set; }
        public string unitName { get; set; }
        public Nullable<decimal> Quantities { get; set; }
        public Nullable<decimal> unitPrice { get; set; }
        public string LotNumber { get; set; }
        public Nullable<DateTime> DueDate { get; set; }
        public Nullable<decimal> discountPercentage { get; set; }
        public Nullable<decimal> discountAmount { get; set; }
        public Nullable<decimal> TotalAmountWithoutVat { get; set; }
        public Nullable<decimal> vatPercentage { get; set; }
        public Nullable<decimal> vatAmount { get; set; }
        public Nullable<decimal> TotalAmount { get; set; }
        public string vatcode { get; set; }
        public Nullable<int> StyleAdjust { get; set; }
    }
}
