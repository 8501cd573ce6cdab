/*
 * Record for a payment method, with a code, a display name and an Active flag, tied to optional
 * customer Guids.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CategoryPayment
    {
        public System.Guid CategoryPaymentId { get; set; }
        public Nullable<System.Guid> ParentCustomerId { get; set; }
        public Nullable<System.Guid> UserCustomerId { get; set; }
        public string NameCustomer { get; set; }
        public string Payment { get; set; }
        public string NamePayment { get; set; }
        /// <summary>
        /// Active is nullable, so an unset value is distinct from false.
        /// </summary>
        public Nullable<bool> Active { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    }
}
