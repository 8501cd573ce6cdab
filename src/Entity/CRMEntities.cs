using System;
using System.Configuration;
using System.Data.Entity;
using System.Linq;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// The CRM database named by the connection string "CRMEntities" in App.config: the servers
    /// and the sellers (CRMCustomer).
    /// </summary>
    public class CRMEntities : DbContext
    {
        static CRMEntities()
        {
            Database.SetInitializer<CRMEntities>(null);
        }

        public CRMEntities()
            : base(new System.Data.SQLite.SQLiteConnection(ConfigurationManager.ConnectionStrings["CRMEntities"].ConnectionString), true)
        {
        }

        public virtual DbSet<CRMServer> CRMServers { get; set; }
        public virtual DbSet<CRMCustomer> CRMCustomers { get; set; }

        /// <summary>
        /// The connection string of the server's invoice database; throws when the server is unknown.
        /// </summary>
        public static string InvoiceConnectionString(Guid CRMServerId)
        {
            using (var crm = new CRMEntities())
            {
                return crm.CRMServers.Where(s => s.CRMServerId == CRMServerId).Select(s => s.ConnectionString).First();
            }
        }
    }
}
