/*
 * Holds one row of the invoice list that the report renders. Its InvoiceGTGTId also locates the
 * invoice's stored XML row, and AdjustmentType and StyleAdjust steer the report's layout.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class ListInvoiceGTGT
    {
        public System.Guid InvoiceGTGTId { get; set; }
        public Nullable<System.Guid> CRMServiceId { get; set; }
        public Nullable<System.Guid> OriginalInvoiceId { get; set; }
        public string TemplateCode { get; set; }
        public string InvoiceSeries { get; set; }
        public Nullable<int> InvoiceNumber { get; set; }
        public string sellerTaxCode { get; set; }
        public string BuyerTaxCode { get; set; }
        public Nullable<System.DateTime> DateCreate { get; set; }
        public Nullable<System.DateTime> InvoiceIssuedDate { get; set; }
        public Nullable<System.DateTime> DateInvoiceConvert { get; set; }
        public Nullable<bool> IsHoldDate { get; set; }
        public Nullable<bool> isSign { get; set; }
        /// <summary>
        /// In the report, 3 gets replacement text, 5 and 9 get adjustment text, 7 gets a cancelled
        /// watermark, and 0 or 1 clear the reference description.
        /// </summary>
        public Nullable<int> AdjustmentType { get; set; }
        public Nullable<int> StyleAdjust { get; set; }
        public Nullable<bool> PassiveInvoice { get; set; }
        public string additionalReferenceDesc { get; set; }
        public string CNDigitalSigntures { get; set; }
        public string CRMOptions { get; set; }
    }
}
