using System;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// The seller's display options, stored as JSON in the invoice's CRMOptions: how many decimals
    /// each kind of amount shows.
    /// </summary>
    public class UsersCRMOption
    {
        public Nullable<int> DecimalQuantities { get; set; }
        public Nullable<int> DecimalPrice { get; set; }
        public Nullable<int> DecimalAmount { get; set; }
        public Nullable<int> DecimalDiscount { get; set; }
        public Nullable<int> DecimalTaxGTGT { get; set; }
        public Nullable<int> DecimalTotalAmount { get; set; }
        public Nullable<int> DecimalService { get; set; }
        public Nullable<int> DecmalOther { get; set; }
        public Nullable<int> DecmalPlanes { get; set; }
        public Nullable<int> DecmalTotalPay { get; set; }
    }
}
