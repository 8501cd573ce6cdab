-- CRM database (SQLite), opened through the connection string "CRMEntities" in App.config.
-- Guids are stored as text (the connection strings say BinaryGUID=False), dates as
-- 'yyyy-MM-dd HH:mm:ss'. Each CRMServers row carries the connection string of that server's
-- invoice database (see Invoices.sql), e.g. 'Data Source=|DataDirectory|Invoices.db;BinaryGUID=False'.

CREATE TABLE "CRMServers" (
    "CRMServerId" GUID PRIMARY KEY NOT NULL,
    "ManagerSite" TEXT,
    "ConnectionString" TEXT
);

CREATE TABLE "CRMCustomers" (
    "CRMCustomerId" GUID PRIMARY KEY NOT NULL,
    "ParentId" GUID,
    "UserId" GUID,
    "CRMServerId" GUID,
    "CityProvinceId" GUID,
    "CategoryTaxAuthoritiesId" GUID,
    "UserName" TEXT,
    "TaxAuthorities" TEXT,
    "TaxCodeAuthorities" TEXT,
    "TaxCode" TEXT,
    "NameCustomer" TEXT,
    "AddressTax" TEXT,
    "CityProvince" TEXT,
    "LegalRepresentative" TEXT,
    "Phone" TEXT,
    "Email" TEXT,
    "Fax" TEXT,
    "Website" TEXT,
    "BankName" TEXT,
    "AccountBank" TEXT,
    "InfoOther1" TEXT,
    "InfoOther2" TEXT,
    "InfoOther3" TEXT,
    "InfoOther4" TEXT,
    "Password" TEXT,
    "Note" TEXT,
    "Active" BOOLEAN,
    "Datetime" DATETIME,
    "MenuInvoiceGTGTs" BOOLEAN,
    "MenuInvoiceGTGTOne" BOOLEAN,
    "MenuInvoiceSales" BOOLEAN,
    "MenuDeliveryNotes" BOOLEAN,
    "MenuInvoiceSalesNoTaxs" BOOLEAN,
    "MenuDeliveryNoteAgencys" BOOLEAN
);

