namespace DownloadCALVENIXInvoices.Entity
{
    public class UsersCRMRole
    {
        public System.Guid RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
