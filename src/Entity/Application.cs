/*
 * Data record for an application, keyed by a Guid, that reaches its role and customer-user entries
 * through two collections.
 */
using System;
using System.Collections.Generic;

namespace DownloadCALVENIXInvoices.Entity
{
    public class Application
    {
        public Application()
        {
            // Both collections start as empty sets, so a new instance can be added to without a
            // null check.
            this.UsersCRMRoles = new HashSet<UsersCRMRole>();
            this.UsersCRMCustomers = new HashSet<UsersCRMCustomer>();
        }
        public System.Guid ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationDescription { get; set; }
        public virtual ICollection<UsersCRMRole> UsersCRMRoles { get; set; }      
        public virtual ICollection<UsersCRMCustomer> UsersCRMCustomers { get; set; }
    }
}
