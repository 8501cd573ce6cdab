namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// A role of the CRM users; Application holds a collection of them and nothing reads their members.
    /// </summary>
    public class UsersCRMRole
    {
    }
}
