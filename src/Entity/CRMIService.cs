/*
 * Holds one invoice-type service record: optional Guid fields, template and series names, number
 * counters and ranges, issue, approval and cancel dates, prices, signing status and a copy of
 * seller details as text. Every member is an auto-property with no validation or derived values,
 * so any rule linking fields has to be kept by the code that sets them.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CRMIService
    {
        public System.Guid CRMServiceId { get; set; }
        public Nullable<System.Guid> ParentCustomerId { get; set; }
        public Nullable<System.Guid> InvoiceTypeId { get; set; }

        public string NameInvoiceType { get; set; }
        public string NameTemplate { get; set; }
        public string templateCode { get; set; }
        public string invoiceSeries { get; set; }
        public Nullable<bool> A5 { get; set; }
        /// <summary>
        /// SumNumber, NumberNow and NumberRest are separate nullable ints. Nothing here derives one
        /// from the others, so whoever changes one must update the rest.
        /// </summary>
        public Nullable<int> SumNumber { get; set; }
        public Nullable<int> NumberNow { get; set; }
        public Nullable<int> NumberRest { get; set; }
        public string InvoiceIssueNumber { get; set; }
        public Nullable<System.DateTime> InvoiceIssueDateTL { get; set; }
        public Nullable<System.DateTime> InvoiceIssueDateQD { get; set; }
        public string InvoiceIssueDenominator { get; set; }
        /// <summary>
        /// NumberFrom and NumberTo are stored independently, and nothing here enforces NumberFrom
        /// &lt;= NumberTo.
        /// </summary>
        public Nullable<int> NumberFrom { get; set; }
        public Nullable<int> NumberTo { get; set; }
        public Nullable<bool> ChangeInfo { get; set; }
        public string Status { get; set; }
        public string CNDigitalSigntures { get; set; }
        public Nullable<bool> Active { get; set; }
        /// <summary>
        /// Cancel, CancelDate, CancelMethod and CancelPersion have no rule tying them together, so
        /// Cancel can be true while CancelDate stays null.
        /// </summary>
        public Nullable<bool> Cancel { get; set; }
        public Nullable<System.DateTime> CancelDate { get; set; }
        public string CancelMethod { get; set; }
        public string CancelPersion { get; set; }
        /// <summary>
        /// The price fields and TotalSum are nullable decimals stored as given. TotalSum is not
        /// computed from the other prices in this class.
        /// </summary>
        public Nullable<decimal> PriceDesign { get; set; }
        public Nullable<decimal> PriceInitialization { get; set; }
        public Nullable<decimal> UnitPrice { get; set; }
        public Nullable<decimal> CostOther { get; set; }
        public Nullable<decimal> TotalSum { get; set; }
        public Nullable<System.DateTime> DateApproval { get; set; }
        public Nullable<System.DateTime> DateBegin { get; set; }
        public Nullable<System.DateTime> DateEnd { get; set; }
        public string Specialized { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }

        public Nullable<bool> IsSignTeamplate { get; set; }
        public string IsSignStatus { get; set; }
        public string CRMProductionName { get; set; }
        /// <summary>
        /// The seller fields are plain strings held on this record itself. They keep whatever was
        /// stored here and do not follow any change made elsewhere.
        /// </summary>
        public string sellerTaxCode { get; set; } //Mã số thuế công ty
        public string sellerLegalName { get; set; } // Tên Công ty
        public string sellerTaxAuthorities { get; set; }// Tên cơ quan thuế
        public string sellerAddressTax { get; set; }// Địa chỉ thuế
        public string sellerCityProvince { get; set; } // Tỉnh thành
        public string sellerLegalRepresentative { get; set; }// Người đại diện
        public string sellerPhone { get; set; }      // Số điện thoại
       
        public string sellerEmail { get; set; }
        public string sellerFax { get; set; }
        public string sellerWebsite { get; set; }
        public string sellerBankName { get; set; }
        public string sellerAccountBank { get; set; }
        public string sellerInfoOther1 { get; set; }
        public string sellerInfoOther2 { get; set; }
        public string sellerInfoOther3 { get; set; }
        public string sellerInfoOther4 { get; set; }
    }
}
