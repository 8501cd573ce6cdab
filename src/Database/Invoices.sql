-- Invoice database of one CRM server (SQLite). Guids are stored as text (BinaryGUID=False),
-- dates as 'yyyy-MM-dd HH:mm:ss', booleans as 0/1.
-- UsersCRMCustomers: UserName is the seller's tax code. Password is Base64 of the byte 0x00, a
-- 16-byte salt and the 32-byte PBKDF2 key of the password (HMAC-SHA1, 1000 iterations, that salt).
-- Invoice rows: isSign 1 for signed invoices; AdjustmentType 7 (cancelled) and 3 with
-- PassiveInvoice 1 (replaced) count as cancelled. The XML rows hold InvoiceInfo (JSON object) and
-- InvoiceItemInfo (JSON array of the item lines), InvoiceXML and the signed InvoiceXMLSign.
-- CRMITemplateFiles: CRMTemplateFileId is the CRMServiceId of the service whose template it is;
-- TemplateFile holds the report template (see README).

CREATE TABLE "CRMIServices" (
    "CRMServiceId" GUID PRIMARY KEY NOT NULL,
    "ParentCustomerId" GUID,
    "InvoiceTypeId" GUID,
    "NameInvoiceType" TEXT,
    "NameTemplate" TEXT,
    "templateCode" TEXT,
    "invoiceSeries" TEXT,
    "A5" BOOLEAN,
    "SumNumber" INTEGER,
    "NumberNow" INTEGER,
    "NumberRest" INTEGER,
    "InvoiceIssueNumber" TEXT,
    "InvoiceIssueDateTL" DATETIME,
    "InvoiceIssueDateQD" DATETIME,
    "InvoiceIssueDenominator" TEXT,
    "NumberFrom" INTEGER,
    "NumberTo" INTEGER,
    "ChangeInfo" BOOLEAN,
    "Status" TEXT,
    "CNDigitalSigntures" TEXT,
    "Active" BOOLEAN,
    "Cancel" BOOLEAN,
    "CancelDate" DATETIME,
    "CancelMethod" TEXT,
    "CancelPersion" TEXT,
    "PriceDesign" DECIMAL,
    "PriceInitialization" DECIMAL,
    "UnitPrice" DECIMAL,
    "CostOther" DECIMAL,
    "TotalSum" DECIMAL,
    "DateApproval" DATETIME,
    "DateBegin" DATETIME,
    "DateEnd" DATETIME,
    "Specialized" TEXT,
    "Datetime" DATETIME,
    "IsSignTeamplate" BOOLEAN,
    "IsSignStatus" TEXT,
    "CRMProductionName" TEXT,
    "sellerTaxCode" TEXT,
    "sellerLegalName" TEXT,
    "sellerTaxAuthorities" TEXT,
    "sellerAddressTax" TEXT,
    "sellerCityProvince" TEXT,
    "sellerLegalRepresentative" TEXT,
    "sellerPhone" TEXT,
    "sellerEmail" TEXT,
    "sellerFax" TEXT,
    "sellerWebsite" TEXT,
    "sellerBankName" TEXT,
    "sellerAccountBank" TEXT,
    "sellerInfoOther1" TEXT,
    "sellerInfoOther2" TEXT,
    "sellerInfoOther3" TEXT,
    "sellerInfoOther4" TEXT
);

CREATE TABLE "CRMITemplateFiles" (
    "CRMTemplateFileId" GUID PRIMARY KEY NOT NULL,
    "TemplateFile" BLOB,
    "LogoFile" TEXT,
    "PatternBlurredFile" TEXT,
    "PatternFile" TEXT,
    "BlurredFile" TEXT,
    "XML" TEXT,
    "NumberLine" INTEGER,
    "A5" BOOLEAN,
    "Logo" BOOLEAN,
    "Blurred" BOOLEAN,
    "PdfSigned" BLOB,
    "IsSign" BOOLEAN,
    "Datetime" DATETIME
);

CREATE TABLE "ListInvoiceGTGTOnes" (
    "InvoiceGTGTOneId" GUID PRIMARY KEY NOT NULL,
    "CRMServiceId" GUID,
    "OriginalInvoiceId" GUID,
    "TemplateCode" TEXT,
    "InvoiceSeries" TEXT,
    "InvoiceNumber" INTEGER,
    "sellerTaxCode" TEXT,
    "BuyerTaxCode" TEXT,
    "DateCreate" DATETIME,
    "InvoiceIssuedDate" DATETIME,
    "DateInvoiceConvert" DATETIME,
    "IsHoldDate" BOOLEAN,
    "isSign" BOOLEAN,
    "AdjustmentType" INTEGER,
    "StyleAdjust" INTEGER,
    "PassiveInvoice" BOOLEAN,
    "additionalReferenceDesc" TEXT,
    "CNDigitalSigntures" TEXT,
    "SignUSBTokenV" TEXT,
    "CRMOptions" TEXT
);

CREATE TABLE "ListInvoiceGTGTs" (
    "InvoiceGTGTId" GUID PRIMARY KEY NOT NULL,
    "CRMServiceId" GUID,
    "OriginalInvoiceId" GUID,
    "TemplateCode" TEXT,
    "InvoiceSeries" TEXT,
    "InvoiceNumber" INTEGER,
    "sellerTaxCode" TEXT,
    "BuyerTaxCode" TEXT,
    "DateCreate" DATETIME,
    "InvoiceIssuedDate" DATETIME,
    "DateInvoiceConvert" DATETIME,
    "IsHoldDate" BOOLEAN,
    "isSign" BOOLEAN,
    "AdjustmentType" INTEGER,
    "StyleAdjust" INTEGER,
    "PassiveInvoice" BOOLEAN,
    "additionalReferenceDesc" TEXT,
    "CNDigitalSigntures" TEXT,
    "CRMOptions" TEXT
);

CREATE TABLE "ListInvoiceSales" (
    "InvoiceSaleId" GUID PRIMARY KEY NOT NULL,
    "CRMServiceId" GUID,
    "OriginalInvoiceId" GUID,
    "TemplateCode" TEXT,
    "InvoiceSeries" TEXT,
    "InvoiceNumber" INTEGER,
    "sellerTaxCode" TEXT,
    "BuyerTaxCode" TEXT,
    "DateCreate" DATETIME,
    "InvoiceIssuedDate" DATETIME,
    "DateInvoiceConvert" DATETIME,
    "IsHoldDate" BOOLEAN,
    "isSign" BOOLEAN,
    "AdjustmentType" INTEGER,
    "StyleAdjust" INTEGER,
    "PassiveInvoice" BOOLEAN,
    "additionalReferenceDesc" TEXT,
    "CNDigitalSigntures" TEXT,
    "SignUSBTokenV" TEXT,
    "CRMOptions" TEXT
);

CREATE TABLE "ListInvoiceGTGTOneXMLs" (
    "InvoiceGTGTOneXMLId" GUID PRIMARY KEY NOT NULL,
    "InvoiceGTGTOneId" GUID,
    "InvoiceInfo" TEXT,
    "InvoiceItemInfo" TEXT,
    "InvoiceXML" TEXT,
    "InvoiceXMLSign" TEXT
);

CREATE TABLE "ListInvoiceGTGTsXMLs" (
    "InvoiceGTGTXMLId" GUID PRIMARY KEY NOT NULL,
    "InvoiceGTGTId" GUID,
    "InvoiceInfo" TEXT,
    "InvoiceItemInfo" TEXT,
    "InvoiceXML" TEXT,
    "InvoiceXMLSign" TEXT
);

CREATE TABLE "ListInvoiceSalesXMLs" (
    "InvoiceSaleXMLId" GUID PRIMARY KEY NOT NULL,
    "InvoiceSaleId" GUID,
    "InvoiceInfo" TEXT,
    "InvoiceItemInfo" TEXT,
    "InvoiceXML" TEXT,
    "InvoiceXMLSign" TEXT
);

CREATE TABLE "UsersCRMCustomers" (
    "UserId" GUID PRIMARY KEY NOT NULL,
    "UserName" TEXT,
    "NameCustomer" TEXT,
    "Password" TEXT,
    "Active" BOOLEAN,
    "IsLockedOut" BOOLEAN,
    "PasswordFailuresSinceLastSuccess" INTEGER,
    "LastPasswordFailureDate" DATETIME,
    "LastLockoutDate" DATETIME,
    "LastLoginDate" DATETIME,
    "LastActivityDate" DATETIME
);

