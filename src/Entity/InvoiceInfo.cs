/*
 * Holds the header, party details and totals of one invoice as a flat object that the report code
 * copies field by field into labels. Text fields fill the seller and buyer blocks. Nullable
 * decimals carry the per-rate figures for the 0, 5, 10, KC and X groups and the invoice totals. A
 * null amount passed through string.Format becomes empty text.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// The header and totals of an invoice, read from the JSON in the XML row's InvoiceInfo.
    /// </summary>
    public class InvoiceInfo
    {
        public string DiscountNote { get; set; }
        public string OneVATTaxCode { get; set; }
        public string buyerAddressLine { get; set; }
        public string buyerBankAccount { get; set; }
        public string buyerContactPersonName { get; set; }
        public string buyerEmail { get; set; }
        public string buyerInfoOther { get; set; }
        public string buyerLegalName { get; set; }
        public string buyerPhoneNumber { get; set; }
        public string buyerTaxCode { get; set; }
        public string invoiceNote { get; set; }
        public string invoiceSeries { get; set; }
        public string paymentMethodName { get; set; }
        public string sellerAddressLine { get; set; }
        public string sellerBankAccount { get; set; }
        public string sellerBankName { get; set; }
        public string sellerEmail { get; set; }
        public string sellerFax { get; set; }
        public string sellerInfoOther1 { get; set; }
        public string sellerInfoOther2 { get; set; }
        public string sellerInfoOther3 { get; set; }
        public string sellerInfoOther4 { get; set; }
        public string sellerLegalName { get; set; }
        public string sellerPhoneNumber { get; set; }
        public string sellerTaxCode { get; set; }
        public string sellerWebsite { get; set; }
        public string templateCode { get; set; }
        public string totalAmountWithVATInWords { get; set; }
        /// <summary>
        /// Each amount field ends in the rate group it belongs to. In the report, the 0, 5 and 10
        /// groups are matched by vatcode prefixes of the same digits, KC by "/" or "KCT", and X by
        /// "X" or "KKKNT".
        /// </summary>
        public Nullable<decimal> AmountVAT0 { get; set; }
        public Nullable<decimal> AmountVAT10 { get; set; }
        public Nullable<decimal> AmountVAT5 { get; set; }
        /// <summary>
        /// The report never prints AmountVATKC or AmountVATX. It shows a literal "0" for those
        /// groups and only tests these fields for zero or null to print "/" in the adjustment
        /// layout.
        /// </summary>
        public Nullable<decimal> AmountVATKC { get; set; }
        public Nullable<decimal> AmountVATX { get; set; }
        /// <summary>
        /// There is no with-VAT field for the KC group, and the report prints AmountWithoutVATKC in
        /// that group's with-VAT label.
        /// </summary>
        public Nullable<decimal> AmountWithVAT0 { get; set; }
        public Nullable<decimal> AmountWithVAT10 { get; set; }
        public Nullable<decimal> AmountWithVAT5 { get; set; }
        public Nullable<decimal> AmountWithVATX { get; set; }
        public Nullable<decimal> AmountWithoutVAT0 { get; set; }
        public Nullable<decimal> AmountWithoutVAT10 { get; set; }
        public Nullable<decimal> AmountWithoutVAT5 { get; set; }
        public Nullable<decimal> AmountWithoutVATKC { get; set; }
        public Nullable<decimal> AmountWithoutVATX { get; set; }
        public Nullable<decimal> totalAmountVAT { get; set; }
        public Nullable<decimal> totalAmountWithoutVAT { get; set; }
        public Nullable<decimal> totalAmountWithoutVATDiscount { get; set; }
        /// <summary>
        /// A positive totalDiscount adds one summary row to the item list, but only when no item
        /// carries its own discountAmount.
        /// </summary>
        public Nullable<decimal> totalDiscount { get; set; }
        public Nullable<decimal> totalOther { get; set; }
        public Nullable<decimal> totalPay { get; set; }
        public Nullable<decimal> totalPlanes { get; set; }
        public Nullable<decimal> totalService { get; set; }
    }
}
