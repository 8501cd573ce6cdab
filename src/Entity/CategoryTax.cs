/*
 * Record for a tax category: name, code and a nullable decimal rate, keyed by a Guid.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CategoryTax
    {
        public System.Guid CategoryTaxId { get; set; }
        public string NameTax { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public string Taxcode { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    }
}
