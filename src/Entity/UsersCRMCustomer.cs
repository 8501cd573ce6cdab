using System;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// A seller's sign-in account in the invoice database. UserName is the seller's tax code and
    /// Password the hash that SecurityCrypto.VerifyHashedPassword checks.
    /// </summary>
    public class UsersCRMCustomer
    {
        public System.Guid UserId { get; set; }
        public string UserName { get; set; }
        public string NameCustomer { get; set; }
        public string Password { get; set; }
        public Nullable<bool> Active { get; set; }
        public bool IsLockedOut { get; set; }
        public int PasswordFailuresSinceLastSuccess { get; set; }
        public Nullable<System.DateTime> LastPasswordFailureDate { get; set; }
        public Nullable<System.DateTime> LastLockoutDate { get; set; }
        public Nullable<System.DateTime> LastLoginDate { get; set; }
        public Nullable<System.DateTime> LastActivityDate { get; set; }
    }
}
