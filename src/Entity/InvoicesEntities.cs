/*
 * Opens an Entity Framework 6 context over a SQLite invoice database whose connection string is
 * looked up per CRM server. It exposes the invoice, XML, template, service and customer tables as
 * sets. The context owns and disposes its connection, and the model declares each entity's key by
 * hand.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// The invoice database of one CRM server. The connection string is read from that server's
    /// row in the CRM database (CRMEntities).
    /// </summary>
    public class InvoicesEntities : DbContext
    {
        static InvoicesEntities()
        {
            // A null initializer stops EF from creating or checking the schema, so the SQLite file
            // must already contain these tables.
            Database.SetInitializer<InvoicesEntities>(null);
        }

        /// <summary>
        /// contextOwnsConnection is true, so disposing the context also disposes the
        /// SQLiteConnection built here.
        /// </summary>
        public InvoicesEntities(Guid CRMServerId)
            : base(new SQLiteConnection(CRMEntities.InvoiceConnectionString(CRMServerId)), true)
        {
        }

        public virtual DbSet<CRMIService> CRMIServices { get; set; }
        public virtual DbSet<CRMITemplateFile> CRMITemplateFiles { get; set; }
        public virtual DbSet<ListInvoiceGTGTOne> ListInvoiceGTGTOnes { get; set; }
        public virtual DbSet<ListInvoiceGTGT> ListInvoiceGTGTs { get; set; }
        public virtual DbSet<ListInvoiceSale> ListInvoiceSales { get; set; }
        public virtual DbSet<ListInvoiceGTGTOneXML> ListInvoiceGTGTOneXMLs { get; set; }
        public virtual DbSet<ListInvoiceGTGTsXML> ListInvoiceGTGTsXMLs { get; set; }
        public virtual DbSet<ListInvoiceSalesXML> ListInvoiceSalesXMLs { get; set; }
        public virtual DbSet<UsersCRMCustomer> UsersCRMCustomers { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // None of these key names fits EF's Id or class-name-plus-Id convention, so each key
            // must be declared here or model validation fails with no key defined.
            modelBuilder.Entity<CRMIService>().HasKey(i => i.CRMServiceId);
            modelBuilder.Entity<CRMITemplateFile>().HasKey(i => i.CRMTemplateFileId);
            modelBuilder.Entity<ListInvoiceGTGTOne>().HasKey(i => i.InvoiceGTGTOneId);
            modelBuilder.Entity<ListInvoiceGTGT>().HasKey(i => i.InvoiceGTGTId);
            modelBuilder.Entity<ListInvoiceSale>().HasKey(i => i.InvoiceSaleId);
            modelBuilder.Entity<ListInvoiceGTGTOneXML>().HasKey(i => i.InvoiceGTGTOneXMLId);
            modelBuilder.Entity<ListInvoiceGTGTsXML>().HasKey(i => i.InvoiceGTGTXMLId);
            modelBuilder.Entity<ListInvoiceSalesXML>().HasKey(i => i.InvoiceSaleXMLId);
            modelBuilder.Entity<UsersCRMCustomer>().HasKey(i => i.UserId);
        }
    }
}
