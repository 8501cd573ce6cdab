/*
 * Record for a currency, with its name, unit and a nullable default flag, tied to optional
 * customer Guids.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CategoryCurrency
    {
        public System.Guid CagtergoryCurrencyId { get; set; }
        public Nullable<System.Guid> ParentCustomerId { get; set; }
        public Nullable<System.Guid> UserCustomerId { get; set; }
        /// <summary>
        /// NameCustomer is a nullable Guid here, so it cannot hold text.
        /// </summary>
        public Nullable<System.Guid> NameCustomer { get; set; }
        public string NameCurrency { get; set; }
        public string UnitCurrency { get; set; }
        public Nullable<bool> DefaultCurrency { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    }
}
