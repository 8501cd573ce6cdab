/*
 * Holds one customer record: a Guid key, several optional Guid fields, tax, contact and bank
 * details as text, a password string and nullable flags. Every member is a plain auto-property
 * with no checks, so any value, null included, is stored as given. Code that reads the Nullable
 * fields must decide for itself what an unset value means.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CRMCustomer
    {
        public System.Guid CRMCustomerId { get; set; }
        /// <summary>
        /// These Guid fields are Nullable, so a customer record can exist with any of them unset.
        /// </summary>
        public Nullable<System.Guid> ParentId { get; set; }
        public Nullable<System.Guid> UserId { get; set; }
        public Nullable<System.Guid> CRMServerId { get; set; }
        public Nullable<System.Guid> CityProvinceId { get; set; }       
        public Nullable<System.Guid> CategoryTaxAuthoritiesId { get; set; }

        public string UserName { get; set; }
        /// <summary>
        /// TaxAuthorities and TaxCodeAuthorities are text kept beside the optional
        /// CategoryTaxAuthoritiesId Guid, and nothing in this class keeps the two in step.
        /// </summary>
        public string TaxAuthorities { get; set; }
        public string TaxCodeAuthorities { get; set; }
        public string TaxCode { get; set; }
        public string NameCustomer { get; set; }
        public string AddressTax { get; set; }
        public string CityProvince { get; set; }
        public string LegalRepresentative { get; set; }
        public string Phone { get; set; }     
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Website { get; set; }
        public string BankName { get; set; }
        public string AccountBank { get; set; }
        public string InfoOther1 { get; set; }
        public string InfoOther2 { get; set; }
        public string InfoOther3 { get; set; }
        public string InfoOther4 { get; set; }
        public string Password { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Active and the Menu flags are three-state: true, false or null. A test such as "!= true"
        /// treats null the same as false.
        /// </summary>
        public Nullable<bool> Active { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
        public Nullable<bool> MenuInvoiceGTGTs { get; set; }
        public Nullable<bool> MenuInvoiceGTGTOne { get; set; }
        public Nullable<bool> MenuInvoiceSales { get; set; }
        public Nullable<bool> MenuDeliveryNotes { get; set; }
        public Nullable<bool> MenuInvoiceSalesNoTaxs { get; set; }
        public Nullable<bool> MenuDeliveryNoteAgencys { get; set; }
    }
}
