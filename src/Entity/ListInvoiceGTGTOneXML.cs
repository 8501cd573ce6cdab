namespace DownloadCALVENIXInvoices.Entity
{
    public class ListInvoiceGTGTOneXML
    {
        public System.Guid InvoiceGTGTOneXMLId { get; set; }
        public System.Guid InvoiceGTGTOneId { get; set; }
        /// <summary>
        /// InvoiceInfo is the JSON of an InvoiceInfo, InvoiceItemInfo the JSON array of the item lines.
        /// </summary>
        public string InvoiceInfo { get; set; }
        public string InvoiceItemInfo { get; set; }
        public string InvoiceXML { get; set; }
        public string InvoiceXMLSign { get; set; }
    }
}
