namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// A server of the CRM database. ConnectionString opens that server's invoice database.
    /// </summary>
    public class CRMServer
    {
        public System.Guid CRMServerId { get; set; }
        public string ManagerSite { get; set; }
        public string ConnectionString { get; set; }
    }
}
