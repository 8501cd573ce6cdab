/*
 * Record for a tax authority: code, name, address, phone and province as text, keyed by a Guid and
 * tied to optional customer Guids, with a nullable timestamp.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CategoryTaxAuthority
    {
        public System.Guid CategoryTaxAuthoritiesId { get; set; }
        public Nullable<System.Guid> ParentCustomerId { get; set; }
        public Nullable<System.Guid> UserCustomerId { get; set; }
        public string NameCustomer { get; set; }
        /// <summary>
        /// Every authority field is free text with no format checks.
        /// </summary>
        public string TaxCodeAuthorities { get; set; }
        public string NameTaxAuthorities { get; set; }
        public string AddressTaxAuthorities { get; set; }
        public string PhoneTaxAuthorities { get; set; }       
        public string CityProvince { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    }
}
