using System.Collections.Generic;
using System.Linq;
using DownloadCALVENIXInvoices.Entity;

namespace DownloadCALVENIXInvoices.Controller
{
    /// <summary>
    /// Queries over the CRM database. Each list is read inside the using block.
    /// </summary>
    public static class ControllerCRM
    {
        /// <summary>
        /// The servers the window offers, ordered by their site name.
        /// </summary>
        public static List<CRMServer> CRMServer()
        {
            using (CRMEntities model = new CRMEntities())
            {
                return model.CRMServers.OrderBy(s => s.ManagerSite).ToList();
            }
        }

        /// <summary>
        /// The seller with this tax code, or null when there is none.
        /// </summary>
        public static CRMCustomer CRMCustomer(string taxCode)
        {
            using (CRMEntities model = new CRMEntities())
            {
                return model.CRMCustomers.FirstOrDefault(c => c.TaxCode == taxCode);
            }
        }
    }
}
