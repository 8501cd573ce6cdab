/*
 * Record for a supply or service item: code, name, price, lot, due date, tax rate and code, and
 * unit, with an IsService flag, tied to customer Guids.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CategorySupply
    {       
        public System.Guid CategorySuppliesId { get; set; }
        /// <summary>
        /// ParentCustomerId is a non-nullable Guid, so when it is never set it holds Guid.Empty
        /// rather than null.
        /// </summary>
        public System.Guid ParentCustomerId { get; set; }
        public Nullable<System.Guid> UserCustomerId { get; set; }
        public Nullable<System.Guid> SuppliesCategoryTaxId { get; set; }
        public string NameCustomer { get; set; }
        public string CodeSupplies { get; set; }
        public string NameSupplies { get; set; }
        public Nullable<decimal> Price { get; set; }
        public string LotNumber { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        /// <summary>
        /// Tax and TaxCode are stored beside SuppliesCategoryTaxId, and this class does not keep
        /// them matched.
        /// </summary>
        public Nullable<decimal> Tax { get; set; }
        public string TaxCode { get; set; }
        public string Unit { get; set; }
        public Nullable<bool> IsService { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Note { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }   

    }
}
