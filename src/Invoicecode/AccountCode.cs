namespace DownloadCALVENIXInvoices.Invoicecode
{
    /// <summary>
    /// The sign-in statuses that SecurityMembership.ValidateUser gives by these names.
    /// </summary>
    public enum AccountCode
    {
        no_user,
        user_is_lock,
        user_is_active
    }
}
