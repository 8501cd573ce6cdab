/*
 * Fills a DevExpress invoice report from stored data for one invoice record. GetDataInvoiceOneDuoc
 * gets the template file and the invoice's serialized header and item data through
 * ControllerInvoice. It loads the template into the form's report field and writes seller, buyer,
 * QR, totals, signature and status text into controls it finds by name; most missing controls are
 * skipped. Real items, plus rows made from the discount, other-cost, service and note values,
 * become the report's DataSource and set CountItem. The method reads the form's _checkPDF and
 * _checkPDFConvert flags, changes fields on the record it is given, and attaches the page-info and
 * detail-table print handlers that run when the report is rendered.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using DownloadCALVENIXInvoices.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Builds the report for one invoice without returning anything. The result goes into the
        /// form's report field and CountItem. _invoiceGTGTOne supplies the record-level values
        /// (number, dates, signed state, adjustment type). _CRMServerId is passed to every
        /// ControllerInvoice lookup, and _CRMIService supplies fallback signer names. The record is
        /// changed in place. DateCreate may be overwritten, and a null InvoiceIssuedDate or
        /// InvoiceNumber may be set to DateTime.Now or 0, so the caller sees those values after the
        /// call.
        /// </summary>
        private void GetDataInvoiceOneDuoc(ListInvoiceGTGTOne _invoiceGTGTOne, Guid _CRMServerId, CRMIService _CRMIService)
        {
            CultureInfo cul = new CultureInfo("vi-VN");
            UsersCRMOption UsersCRMOption = null;
            // When CRMOptions is present it is parsed into the option object whose Decimal*
            // members later set decimal precision. When it is null, UsersCRMOption stays null and
            // every numeric field below uses fixed patterns such as "{0:#,0.##}" instead.
            if (_invoiceGTGTOne.CRMOptions != null)
            {
                UsersCRMOption = ControllerInvoice.StringtoCRMOptions(_invoiceGTGTOne.CRMOptions);
            }
            // The explicit cast throws when CRMServiceId is null, so a record must carry a service
            // id before this method can build anything.
            Guid CRMServiceId = (Guid)_invoiceGTGTOne.CRMServiceId;
            string day = _invoiceGTGTOne.InvoiceIssuedDate.ToString();
            CRMITemplateFile crmitemplateFile;
            // The template lookup is keyed by both server and service. A null result skips the
            // entire block below, so report and CountItem keep whatever they held before this
            // call.
            crmitemplateFile = ControllerInvoice.GetCRMITemplateFile(_CRMServerId, CRMServiceId);
            ListInvoiceGTGTOneXML listInvoiceGTGTOneXML;
            // listInvoiceGTGTOneXML is dereferenced on the next line without a check, so a row
            // must exist for this InvoiceGTGTOneId. Its two string members hold the header data
            // and the item list, which are parsed separately.
            listInvoiceGTGTOneXML = ControllerInvoice.GetListInvoiceGTGTOneXML(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
            InvoiceInfo invoiceInfo;
            invoiceInfo = ControllerInvoice.StringtoInvoiceInfo(listInvoiceGTGTOneXML.InvoiceInfo);
            List<InvoiceItemInfo> listInvoiceItemInfo;
            // This list is later bound to the report. Rows for discount, other cost, service and
            // note are appended to it, in that order, after the items parsed here.
            listInvoiceItemInfo = ControllerInvoice.ListInvoiceItemInfoJsonToList(listInvoiceGTGTOneXML.InvoiceItemInfo);
            // Filled only when AdjustmentType is 5 and StyleAdjust is 1 or 2. In that case each
            // item becomes a row of preformatted strings. In every other case the list stays empty
            // and is never bound.
            List<ControllerInvoice.InvoiceItemInfoAdujst1> listInvoiceItemInfoAdjust = new List<ControllerInvoice.InvoiceItemInfoAdujst1>();
            if (crmitemplateFile != null)
            {
                // FromStream with loadState true restores the saved layout into a new XtraReport,
                // which replaces the form's report field. Every lookup below searches this fresh
                // instance, so the two handlers attached near the end are added once per call and
                // do not pile up on one report.
                using (MemoryStream ms = new MemoryStream(crmitemplateFile.TemplateFile))
                {
                    report = DevExpress.XtraReports.UI.XtraReport.FromStream(ms, true);

                    // FindControl with true also searches nested containers. The cast expects the
                    // named control to be an XRLabel: a control of another type throws
                    // InvalidCastException, and a missing one yields null, which the guard skips.
                    XRLabel xrlbMauSoValue = (XRLabel)report.FindControl("xrlbMauSoValue", true);
                    if (xrlbMauSoValue != null)
                    {
                        xrlbMauSoValue.Text = invoiceInfo.templateCode;
                    }

                    // Template code and series come from the parsed header, not from the record.
                    // The same values feed the QR text further down, so the label and the QR code
                    // always match.
                    XRLabel xrlbKyHieuValue = (XRLabel)report.FindControl("xrlbKyHieuValue", true);
                    if (xrlbKyHieuValue != null)
                    {
                        xrlbKyHieuValue.Text = invoiceInfo.invoiceSeries;
                    }

                    XRLabel xrlbSoValue = (XRLabel)report.FindControl("xrlbSoValue", true);
                    if (xrlbSoValue != null)
                    {
                        // The number is padded to seven digits by "D7", so 42 prints "0000042".
                        // When InvoiceNumber is null, the template's own text is left in the
                        // label.
                        if (_invoiceGTGTOne.InvoiceNumber != null)
                        {
                            xrlbSoValue.Text = ((int)_invoiceGTGTOne.InvoiceNumber).ToString("D7");
                        }
                    }

                    // The logo is loaded only when the template's Logo flag is false. LogoFile is
                    // decoded from Base64 into an image and stretched to the box. This sits
                    // outside any try block, so invalid Base64 throws FormatException and stops
                    // the whole build.
                    if (!(bool)crmitemplateFile.Logo)
                    {
                        XRPictureBox xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            xrptLogo.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(crmitemplateFile.LogoFile)));
                            xrptLogo.Sizing = ImageSizeMode.StretchImage;
                        }
                    }
                    else
                    {
                        // When the Logo flag is true, any image the saved template carried in this
                        // box is removed.
                        XRPictureBox xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            xrptLogo.Image = null;
                        }
                    }
                    // Ảnh mờ
                    if (!(bool)crmitemplateFile.Blurred)
                    {
                        // Follows the same pattern as the logo. A false Blurred flag decodes
                        // PatternBlurredFile as the page watermark image, and true removes it. The
                        // status text watermark set near the end goes on this same Watermark
                        // object, so an image and a text can appear together.
                        report.Watermark.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(crmitemplateFile.PatternBlurredFile)));
                    }
                    else
                    {
                        report.Watermark.Image = null;
                    }

                    if (!string.IsNullOrEmpty(_invoiceGTGTOne.SignUSBTokenV) && _invoiceGTGTOne.SignUSBTokenV == "V2")
                    {

                    }
                    else
                    {
                        // Unless SignUSBTokenV is exactly "V2", DateCreate on the caller's record
                        // is overwritten with InvoiceIssuedDate. Both branches of the date labels
                        // below then print the issued date whatever IsHoldDate says. Only "V2"
                        // records keep a separate creation date.
                        _invoiceGTGTOne.DateCreate = _invoiceGTGTOne.InvoiceIssuedDate;
                    }

                    //Ngày hóa đơn VI
                    try
                    {
                        // The whole date block is wrapped in a try with an empty catch. Any
                        // failure, such as a control with this name that is not an XRLabel, leaves
                        // the template text in place and does not stop the build.
                        XRLabel xrlbDate = (XRLabel)report.FindControl("xrlbDate", true);
                        if (xrlbDate != null)
                        {
                            // IsHoldDate equal to true selects InvoiceIssuedDate. False or null
                            // selects DateCreate. In either branch a null date falls back to the
                            // current time, so an invoice without a date shows the day it was
                            // rendered.
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                {
                                    // The three placeholders format the same argument: {0:dd} and
                                    // {0:MM} give two-digit day and month, so a day of 5 prints
                                    // "05", and {0:yyyy} gives the four-digit year.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate);
                                }
                                else
                                {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", System.DateTime.Now);
                                }
                            }
                            else
                            {
                                if (_invoiceGTGTOne.DateCreate != null)
                                {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.DateCreate);
                                }
                                else
                                {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", System.DateTime.Now);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Ngày EN
                    try
                    {
                        // The English label's wording depends on whether the template's current
                        // text contains the lowercase "date". The test is ordinal and
                        // case-sensitive, so a template showing only "Date" gets the "(day)"
                        // wording. Date selection follows the same rules as the Vietnamese label,
                        // and this block also swallows any exception.
                        XRLabel xrlbDateEN = (XRLabel)report.FindControl("xrlbDateEN", true);
                        if (xrlbDateEN != null)
                        {
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                {
                                    // The template text is read before being replaced. Running
                                    // this method again on the same report would therefore test
                                    // the text written here, not the template's text, but each
                                    // call loads a fresh report.
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate);
                                    }
                                    
                                }
                                else
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", System.DateTime.Now);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", System.DateTime.Now);
                                    }                                    
                                }
                            }
                            else
                            {
                                // This branch is reached when IsHoldDate is not true. Because
                                // DateCreate was overwritten earlier for records that are not
                                // "V2", it normally prints the same day as the held-date branch.
                                if (_invoiceGTGTOne.DateCreate != null)
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate);
                                    }
                                }
                                else
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", System.DateTime.Now);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", System.DateTime.Now);
                                    }    
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Seller name, tax code and address are written whenever their label exists,
                    // even if the value is null or empty. The contact fields that follow are
                    // written only when non-null and non-empty; otherwise the template's
                    // placeholder text stays.
                    XRLabel xrlbCompanyName = (XRLabel)report.FindControl("xrlbCompanyName", true);
                    if (xrlbCompanyName != null)
                    {
                        xrlbCompanyName.Text = invoiceInfo.sellerLegalName;
                    }

                    XRLabel xrlbCompanyTaxValue = (XRLabel)report.FindControl("xrlbCompanyTaxValue", true);
                    if (xrlbCompanyTaxValue != null)
                    {
                        xrlbCompanyTaxValue.Text = invoiceInfo.sellerTaxCode;
                    }

                    XRLabel xrlbCompanyAddressValue = (XRLabel)report.FindControl("xrlbCompanyAddressValue", true);
                    if (xrlbCompanyAddressValue != null)
                    {
                        xrlbCompanyAddressValue.Text = invoiceInfo.sellerAddressLine;
                    }
                    // Email, phone, fax and website all use the two-part test. An empty value
                    // counts as missing just like null, so a blank field never hides the template
                    // text.
                    if (invoiceInfo.sellerEmail != "" && invoiceInfo.sellerEmail != null)
                    {
                        XRLabel xrlbEmail = (XRLabel)report.FindControl("xrlbEmail", true);
                        if (xrlbEmail != null)
                        {
                            xrlbEmail.Text = invoiceInfo.sellerEmail;
                        }
                    }
                    
                    if (invoiceInfo.sellerPhoneNumber != "" && invoiceInfo.sellerPhoneNumber != null)
                    {
                        XRLabel xrlbCompanyPhoneValue = (XRLabel)report.FindControl("xrlbCompanyPhoneValue", true);
                        if (xrlbCompanyPhoneValue != null)
                        {
                            xrlbCompanyPhoneValue.Text = invoiceInfo.sellerPhoneNumber;
                        }
                    }
                    if (invoiceInfo.sellerFax != "" && invoiceInfo.sellerFax != null)
                    {
                        XRLabel xrlbCompanyFaxValue = (XRLabel)report.FindControl("xrlbCompanyFaxValue", true);
                        if (xrlbCompanyFaxValue != null)
                        {
                            xrlbCompanyFaxValue.Text = invoiceInfo.sellerFax;
                        }
                    }
                    if (invoiceInfo.sellerWebsite != "" && invoiceInfo.sellerWebsite != null)
                    {
                        XRLabel xrlbWebsite = (XRLabel)report.FindControl("xrlbWebsite", true);
                        if (xrlbWebsite != null)
                        {
                            xrlbWebsite.Text = invoiceInfo.sellerWebsite;
                        }
                    }
                    
                    // The label is set when either part is non-null. A null operand joins as an
                    // empty string, so account "123" with no bank name prints "123 " with a
                    // trailing space, and a bank name alone gets a leading space.
                    if (invoiceInfo.sellerBankAccount != null || invoiceInfo.sellerBankName != null)
                    {
                        XRLabel xrlbCompanyAccountValue = (XRLabel)report.FindControl("xrlbCompanyAccountValue", true);
                        if (xrlbCompanyAccountValue != null)
                        {
                            xrlbCompanyAccountValue.Text = invoiceInfo.sellerBankAccount + " " + invoiceInfo.sellerBankName;
                        }
                    }
                    // Each extra seller field has its own try with an empty catch, so a failure in
                    // one does not skip the others. Unlike the contact fields, only null is
                    // tested, so an empty string still replaces the template text.
                    try
                    {
                        if (invoiceInfo.sellerInfoOther1 != null)
                        {
                            XRLabel xrlbSellerInfoOther1 = (XRLabel)report.FindControl("xrlbSellerInfoOther1", true);
                            if (xrlbSellerInfoOther1 != null)
                            {
                                xrlbSellerInfoOther1.Text = invoiceInfo.sellerInfoOther1;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                   
                    try
                    {
                        if (invoiceInfo.sellerInfoOther2 != null)
                        {
                            XRLabel xrlbSellerInfoOther2 = (XRLabel)report.FindControl("xrlbSellerInfoOther2", true);
                            if (xrlbSellerInfoOther2 != null)
                            {
                                xrlbSellerInfoOther2.Text = invoiceInfo.sellerInfoOther2;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                   
                    try
                    {
                        if (invoiceInfo.sellerInfoOther3 != null)
                        {
                            XRLabel xrlbSellerInfoOther3 = (XRLabel)report.FindControl("xrlbSellerInfoOther3", true);
                            if (xrlbSellerInfoOther3 != null)
                            {
                                xrlbSellerInfoOther3.Text = invoiceInfo.sellerInfoOther3;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    
                    try
                    {
                        if (invoiceInfo.sellerInfoOther4 != null)
                        {
                            XRLabel xrlbSellerInfoOther4 = (XRLabel)report.FindControl("xrlbSellerInfoOther4", true);
                            if (xrlbSellerInfoOther4 != null)
                            {
                                xrlbSellerInfoOther4.Text = invoiceInfo.sellerInfoOther4;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                   
                    // Buyer fields are tested for null only. An empty string still overwrites the
                    // placeholder, unlike the seller contact fields, which leave empty values out.
                    if (invoiceInfo.buyerContactPersonName != null)
                    {
                        XRLabel xrlbConsumerValue = (XRLabel)report.FindControl("xrlbConsumerValue", true);
                        if (xrlbConsumerValue != null)
                        {
                            xrlbConsumerValue.Text = invoiceInfo.buyerContactPersonName;
                        }
                    }
                    if (invoiceInfo.buyerLegalName != null)
                    {
                        XRLabel xrlbCusNameValue = (XRLabel)report.FindControl("xrlbCusNameValue", true);
                        if (xrlbCusNameValue != null)
                        {
                            xrlbCusNameValue.Text = invoiceInfo.buyerLegalName;
                        }
                    }
                    if (invoiceInfo.buyerTaxCode != null)
                    {
                        XRLabel xrlbCusTaxValue = (XRLabel)report.FindControl("xrlbCusTaxValue", true);
                        if (xrlbCusTaxValue != null)
                        {
                            xrlbCusTaxValue.Text = invoiceInfo.buyerTaxCode;
                        }
                    }
                   
                    if (invoiceInfo.buyerAddressLine != null)
                    {
                        XRLabel xrlbCusAddressValue = (XRLabel)report.FindControl("xrlbCusAddressValue", true);
                        if (xrlbCusAddressValue != null)
                        {
                            xrlbCusAddressValue.Text = invoiceInfo.buyerAddressLine;
                        }
                    }
                    
                    if (invoiceInfo.buyerPhoneNumber != null)
                    {
                        XRLabel xrlbCusPhoneValue = (XRLabel)report.FindControl("xrlbCusPhoneValue", true);
                        if (xrlbCusPhoneValue != null)
                        {
                            xrlbCusPhoneValue.Text = invoiceInfo.buyerPhoneNumber;
                        }
                    }
                    if (invoiceInfo.buyerEmail != null)
                    {
                        XRLabel xrlbCusEmailValue = (XRLabel)report.FindControl("xrlbCusEmailValue", true);
                        if (xrlbCusEmailValue != null)
                        {
                            xrlbCusEmailValue.Text = invoiceInfo.buyerEmail;
                        }
                    }
                    if (invoiceInfo.paymentMethodName != null)
                    {
                        XRLabel xrlbCusPayValue = (XRLabel)report.FindControl("xrlbCusPayValue", true);
                        if (xrlbCusPayValue != null)
                        {
                            xrlbCusPayValue.Text = invoiceInfo.paymentMethodName;
                        }
                    }
                    if (invoiceInfo.buyerBankAccount != null)
                    {
                        XRLabel xrlbCusAccountValue = (XRLabel)report.FindControl("xrlbCusAccountValue", true);
                        if (xrlbCusAccountValue != null)
                        {
                            xrlbCusAccountValue.Text = invoiceInfo.buyerBankAccount;
                        }
                    }
                    if (invoiceInfo.buyerInfoOther != null)
                    {
                        // This control is looked up by the bare name "buyerInfoOther", without the
                        // xrlb prefix the other labels use. A template must use exactly that name
                        // for the value to appear.
                        XRLabel buyerInfoOther = (XRLabel)report.FindControl("buyerInfoOther", true);
                        if (buyerInfoOther != null)
                        {
                            buyerInfoOther.Text = invoiceInfo.buyerInfoOther;
                        }
                    }
                   
                    // The QR text is built only when the template has a control named "QrCode".
                    // Inside this block a null InvoiceIssuedDate on the caller's record becomes
                    // DateTime.Now and a null InvoiceNumber becomes 0. The casts in the string
                    // below need both to have a value.
                    XRBarCode xrBarCode = (XRBarCode)report.FindControl("QrCode", true);
                    if (xrBarCode != null)
                    {
                        if (_invoiceGTGTOne.InvoiceIssuedDate == null)
                        {
                            _invoiceGTGTOne.InvoiceIssuedDate = DateTime.Now;
                        }
                        if (_invoiceGTGTOne.InvoiceNumber == null)
                        {
                            _invoiceGTGTOne.InvoiceNumber = 0;
                        }
                        // Fields are joined by ";" in a fixed order: seller tax code, template
                        // code, series, seven-digit number, total pay, VAT amount and issue date
                        // as dd/MM/yyyy. Signed records also get "|" and the record id from
                        // ToString("N"), which is 32 hex digits without hyphens, upper-cased.
                        // Separators come from CurrentCulture, not from the unused vi-VN culture
                        // created at the top.
                        if (!Convert.ToBoolean(_invoiceGTGTOne.isSign))
                        {
                            if (UsersCRMOption != null)
                            {
                                // The value returned by generatedecimailFotmat is passed as the
                                // whole composite format string, with the amount as argument {0}.
                                // The decimal count therefore comes from the option value given to
                                // it. Without options, the branch below uses "{0:#,0.##}", so
                                // 1234567.5 prints "1,234,567.5" under an English culture.
                                xrBarCode.Text = "MST Người bán  : " + invoiceInfo.sellerTaxCode + ";Mẫu số : " + invoiceInfo.templateCode
                            + ";Ký hiệu : " + invoiceInfo.invoiceSeries + ";Số : " + ((int)_invoiceGTGTOne.InvoiceNumber).ToString("D7") + ";Tổng tiền TT : " + string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay) + ";Số tiền thuế : " + string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT) + ";Ngày : " + ((DateTime)_invoiceGTGTOne.InvoiceIssuedDate).ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                xrBarCode.Text = "MST Người bán  : " + invoiceInfo.sellerTaxCode + ";Mẫu số : " + invoiceInfo.templateCode
                            + ";Ký hiệu : " + invoiceInfo.invoiceSeries + ";Số : " + ((int)_invoiceGTGTOne.InvoiceNumber).ToString("D7") + ";Tổng tiền TT : " + string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalPay) + ";Số tiền thuế : " + string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalAmountVAT) + ";Ngày : " + ((DateTime)_invoiceGTGTOne.InvoiceIssuedDate).ToString("dd/MM/yyyy");
                            }                            
                        }
                        else
                        {
                            if (UsersCRMOption != null)
                            {
                                xrBarCode.Text = "MST Người bán  : " + invoiceInfo.sellerTaxCode + ";Mẫu số : " + invoiceInfo.templateCode
                                + ";Ký hiệu : " + invoiceInfo.invoiceSeries + ";Số : " + ((int)_invoiceGTGTOne.InvoiceNumber).ToString("D7") + ";Tổng tiền TT : " + string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay) + ";Số tiền thuế : " + string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT) + ";Ngày : " + ((DateTime)_invoiceGTGTOne.InvoiceIssuedDate).ToString("dd/MM/yyyy") + "|Mã tra cứu : " + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                            else
                            {
                                xrBarCode.Text = "MST Người bán  : " + invoiceInfo.sellerTaxCode + ";Mẫu số : " + invoiceInfo.templateCode
                                + ";Ký hiệu : " + invoiceInfo.invoiceSeries + ";Số : " + ((int)_invoiceGTGTOne.InvoiceNumber).ToString("D7") + ";Tổng tiền TT : " + string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalPay) + ";Số tiền thuế : " + string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalAmountVAT) + ";Ngày : " + ((DateTime)_invoiceGTGTOne.InvoiceIssuedDate).ToString("dd/MM/yyyy") + "|Mã tra cứu : " + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                        }
                    }
                   
                    // Hiding the page break removes the forced break the template places at this
                    // point, so the detail rows flow onto the following pages normally.
                    XRPageBreak pageBreakPagination = (XRPageBreak)report.FindControl("pageBreakPagination", true);
                    if (pageBreakPagination != null)
                    {
                        pageBreakPagination.Visible = false;
                    }
                    // A discount row is added only for a strictly positive total, so zero or a
                    // negative value adds nothing. It is named after DiscountNote when that is
                    // non-empty, and gets a fixed label otherwise. The row sets only a new Guid, a
                    // name and TotalAmountWithoutVat; quantity, price, tax and line number keep
                    // their defaults.
                    if (invoiceInfo.totalDiscount > 0)
                    {
                        InvoiceItemInfo invoiceItemInfo = new InvoiceItemInfo();
                        invoiceItemInfo.InvoiceItemId = Guid.NewGuid();
                        if (invoiceInfo.DiscountNote != "" && invoiceInfo.DiscountNote != null)
                        {
                            invoiceItemInfo.itemName = invoiceInfo.DiscountNote;
                            invoiceItemInfo.TotalAmountWithoutVat = invoiceInfo.totalDiscount;
                        }
                        else
                        {
                            invoiceItemInfo.itemName = "Chiết khấu";
                            invoiceItemInfo.TotalAmountWithoutVat = invoiceInfo.totalDiscount;
                        }                        
                        listInvoiceItemInfo.Add(invoiceItemInfo);
                    }
                    // Other cost and service fee follow the same positive-only rule with fixed
                    // names, and are appended after the discount row.
                    if (invoiceInfo.totalOther > 0)
                    {
                        InvoiceItemInfo invoiceItemInfo = new InvoiceItemInfo();
                        invoiceItemInfo.InvoiceItemId = Guid.NewGuid();
                        invoiceItemInfo.itemName = "Chi phí khác";
                        invoiceItemInfo.TotalAmountWithoutVat = invoiceInfo.totalOther;
                        listInvoiceItemInfo.Add(invoiceItemInfo);
                    }
                    if (invoiceInfo.totalService > 0)
                    {
                        InvoiceItemInfo invoiceItemInfo = new InvoiceItemInfo();
                        invoiceItemInfo.InvoiceItemId = Guid.NewGuid();
                        invoiceItemInfo.itemName = "Phí dịch vụ";
                        invoiceItemInfo.TotalAmountWithoutVat = invoiceInfo.totalService;
                        listInvoiceItemInfo.Add(invoiceItemInfo);
                    }
                    // A non-empty note is appended last as a row with only a name, wrapped in
                    // parentheses, so "abc" becomes "(abc)".
                    if (invoiceInfo.invoiceNote != "" && invoiceInfo.invoiceNote != null)
                    {
                        InvoiceItemInfo invoiceItemInfo = new InvoiceItemInfo();
                        invoiceItemInfo.InvoiceItemId = Guid.NewGuid();
                        invoiceItemInfo.itemName = "(" + invoiceInfo.invoiceNote + ")";
                        listInvoiceItemInfo.Add(invoiceItemInfo);
                    }
                    // Điều chỉnh tăng, giảm
                    if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2))
                    {
                        // Every row, including the added discount, cost, service and note rows, is
                        // converted to display strings. A null, empty or zero value becomes "/",
                        // so a discount row carrying only an amount shows "/" in the quantity,
                        // price and VAT columns.
                        foreach (var item in listInvoiceItemInfo)
                        {
                            ControllerInvoice.InvoiceItemInfoAdujst1 itemRow = new ControllerInvoice.InvoiceItemInfoAdujst1();
                            itemRow.InvoiceItemId = item.InvoiceItemId;
                            itemRow.lineNumber = item.lineNumber;
                            itemRow.itemName = item.itemName;
                            // Unit name, lot number, VAT code and item code are copied as text.
                            // Only a null or empty value is replaced by "/".
                            if (item.unitName == null || item.unitName == "")
                            {
                                itemRow.unitName = "/";
                            }
                            else
                            {
                                itemRow.unitName = item.unitName;
                            }
                            // A DueDate equal to default(DateTime) counts as missing just like
                            // null, so an unset date prints "/" and not the minimum date value.
                            // Any other date is fixed here as dd/MM/yyyy text.
                            if (item.DueDate == null || item.DueDate == new DateTime())
                            {
                                itemRow.DueDate = "/";
                            }
                            else
                            {
                                itemRow.DueDate = string.Format("{0:dd/MM/yyyy}", item.DueDate);
                            }
                            if (string.IsNullOrEmpty(item.LotNumber))
                            {
                                itemRow.LotNumber = "/";
                            }
                            else
                            {
                                itemRow.LotNumber = item.LotNumber;
                            }
                            // A quantity of zero prints "/" and not "0". Otherwise
                            // DecimalQuantities sets the precision, or up to four decimals without
                            // options, so 2.5 prints "2.5" and 3 prints "3".
                            if (item.Quantities == null || item.Quantities == 0)
                            {
                                itemRow.Quantities = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.Quantities = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalQuantities)), item.Quantities);
                                }
                                else
                                {
                                    itemRow.Quantities = string.Format(CultureInfo.CurrentCulture, "{0:#,0.####}", item.Quantities);
                                }
                            }
                            // Unit price follows the quantity rules: zero gives "/", DecimalPrice
                            // sets the precision when options exist, and otherwise up to four
                            // decimals are shown.
                            if (item.unitPrice == null || item.unitPrice == 0)
                            {
                                itemRow.unitPrice = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.unitPrice = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalPrice)), item.unitPrice);
                                }
                                else
                                {
                                    itemRow.unitPrice = string.Format(CultureInfo.CurrentCulture, "{0:#,0.####}", item.unitPrice);
                                }
                            }
                            // Both percentage columns ignore UsersCRMOption and use "{0:#,0.##}"
                            // in every case, so 10 prints "10" and 8.5 prints "8.5". Zero prints
                            // "/".
                            if (item.vatPercentage == null || item.vatPercentage == 0)
                            {
                                itemRow.vatPercentage = "/";
                            }
                            else
                            {
                                itemRow.vatPercentage = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatPercentage);
                            }
                            // The amount before tax uses DecimalAmount, the same setting as the
                            // amount column binding further down, so adjustment and normal
                            // invoices show the same precision.
                            if (item.TotalAmountWithoutVat == null || item.TotalAmountWithoutVat == 0)
                            {
                                itemRow.TotalAmountWithoutVat = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.TotalAmountWithoutVat = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalAmount)), item.TotalAmountWithoutVat);
                                }
                                else
                                {
                                    itemRow.TotalAmountWithoutVat = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmountWithoutVat);
                                }
                            }
                            if (item.discountPercentage == null || item.discountPercentage == 0)
                            {
                                itemRow.discountPercentage = "/";
                            }
                            else
                            {
                                itemRow.discountPercentage = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountPercentage);
                            }
                            // Discount amount, line total and VAT amount each use their own
                            // Decimal* setting, or up to two decimals without options. A zero
                            // value in any of them prints "/".
                            if (item.discountAmount == null || item.discountAmount == 0)
                            {
                                itemRow.discountAmount = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.discountAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalDiscount)), item.discountAmount);
                                }
                                else
                                {
                                    itemRow.discountAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountAmount);
                                }
                            }
                            if (item.TotalAmount == null || item.TotalAmount == 0)
                            {
                                itemRow.TotalAmount = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.TotalAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTotalAmount)), item.TotalAmount);
                                }
                                else
                                {
                                    itemRow.TotalAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmount);
                                }
                            }
                            // VAT amount uses DecimalTaxGTGT, the same setting as the QR text and
                            // the VAT total label, so changing that one option changes all three.
                            if (item.vatAmount == null || item.vatAmount == 0)
                            {
                                itemRow.vatAmount = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    itemRow.vatAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTaxGTGT)), item.vatAmount);
                                }
                                else
                                {
                                    itemRow.vatAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatAmount);
                                }
                            }
                            if (item.vatcode == null || item.vatcode == "")
                            {
                                itemRow.vatcode = "/";
                            }
                            else
                            {
                                itemRow.vatcode = item.vatcode;
                            }
                            if (item.itemCode == null || item.itemCode == "")
                            {
                                itemRow.itemCode = "/";
                            }
                            else
                            {
                                itemRow.itemCode = item.itemCode;
                            }
                            listInvoiceItemInfoAdjust.Add(itemRow);
                        }
                        // CountItem counts every bound row, including the added discount, cost,
                        // service and note rows, not just the real goods lines.
                        report.DataSource = listInvoiceItemInfoAdjust;
                        CountItem = listInvoiceItemInfoAdjust.Count;
                    }
                    // KHÔNG PHẢI DIEU CHINH
                    else
                    {
                        // The raw item objects are bound here. Their numbers and dates are
                        // formatted by the patterns on the cell bindings below, not turned into
                        // strings in advance.
                        report.DataSource = listInvoiceItemInfo;
                        CountItem = listInvoiceItemInfo.Count;
                    }
                    // Chức năng report cho phép ngắn cách trang nếu hóa đơn quá dài
                    report.HorizontalContentSplitting = HorizontalContentSplitting.Smart;
                    // Hiển thị chi tiết hàng hóa trên 3 cột stt, tên hàng hóa, đơn vị tính lên thành cột

                    XRTableCell xrTableCellSTT = (XRTableCell)report.FindControl("xrTableCellSTT", true);
                    // These cells are used without a null check, so the template must contain each
                    // named cell; a missing one throws NullReferenceException. Each binding has a
                    // null data source, so it reads the named member from each row of the report's
                    // DataSource.
                    xrTableCellSTT.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "lineNumber") });

                   
                    XRTableCell xrTableCellProduction = (XRTableCell)report.FindControl("xrTableCellProduction", true);
                    xrTableCellProduction.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "itemName") });
                    

                    XRTableCell xrTableCellUnitName = (XRTableCell)report.FindControl("xrTableCellUnitName", true);
                    xrTableCellUnitName.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitName") });
                    

                    XRTableCell xrTableCellLotNumber = (XRTableCell)report.FindControl("xrTableCellLotNumber", true);
                    xrTableCellLotNumber.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "LotNumber") });
                    

                    XRTableCell xrTableCellDueDate = (XRTableCell)report.FindControl("xrTableCellDueDate", true);
                    // The "{0:dd/MM/yyyy}" pattern formats a DateTime in the raw list. In the
                    // adjustment list DueDate is already a string, which is not IFormattable, so
                    // the pattern leaves it unchanged. The same holds for the numeric patterns
                    // bound below.
                    xrTableCellDueDate.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DueDate", "{0:dd/MM/yyyy}") });
                   
                    // Định dạng 3 bang so

                    if (UsersCRMOption != null)
                    {
                        // With options, the three numeric columns take their decimals from
                        // DecimalQuantities, DecimalPrice and DecimalAmount. Without options,
                        // quantity and price show up to four decimals and the amount up to two.
                        // For example, 1234.56789 shows "1,234.5679" as a quantity and "1,234.57"
                        // as an amount under an English culture.
                        XRTableCell xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantities", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalQuantities))) });

                        XRTableCell xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitPrice", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalPrice))) });

                        XRTableCell xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalAmountWithoutVat", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalAmount))) });
                    }
                    else
                    {
                        XRTableCell xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantities", "{0:#,0.####}") });

                        XRTableCell xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitPrice", "{0:#,0.####}") });

                        XRTableCell xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalAmountWithoutVat", "{0:#,0.##}") });
                    }
                        
                    // The tax code from the header is written as is. In the adjustment case an
                    // empty or null code becomes "/", and a non-empty code is written again
                    // unchanged.
                    XRLabel xrTaxOne = (XRLabel)report.FindControl("xrTaxOne", true);
                    if (xrTaxOne != null)
                    {
                        xrTaxOne.Text = invoiceInfo.OneVATTaxCode;
                        // Nếu là điều chinh tăng, giảm check xem có chọn không chịu thuế hay không , nếu có set lại hiển thị lên xác nhận
                        if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2))
                        {
                            if (invoiceInfo.OneVATTaxCode == "" || invoiceInfo.OneVATTaxCode == null)
                            {
                                xrTaxOne.Text = "/";
                            }
                            else
                            {
                                xrTaxOne.Text = invoiceInfo.OneVATTaxCode;
                            }
                        }
                    }

                    XRLabel totalAmountVAT = (XRLabel)report.FindControl("totalAmountVAT", true);                   
                    if (totalAmountVAT != null)
                    {
                        // A tax code of "/" or "X" is printed in place of the VAT figure.
                        // Otherwise the VAT total uses DecimalTaxGTGT, or whole units without
                        // options, so 1234.6 prints "1,235".
                        if (invoiceInfo.OneVATTaxCode == "/" || invoiceInfo.OneVATTaxCode == "X")
                        {
                            totalAmountVAT.Text = invoiceInfo.OneVATTaxCode;
                        }
                        else
                        {
                            if (UsersCRMOption != null)
                            {
                                totalAmountVAT.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT);
                            }
                            else
                            {
                                totalAmountVAT.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountVAT);
                            }
                        }                       
                        // Nếu là điều chinh tăng, giảm check xem có chọn không chịu thuế hay không , nếu có set lại hiển thị lên xác nhận
                        if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)) 
                        {
                            // In the adjustment case a null or zero VAT total prints "/" before
                            // the tax code is tested. Code "X" with zero VAT therefore shows "/"
                            // here but "X" on a normal invoice.
                            if (invoiceInfo.totalAmountVAT == null || invoiceInfo.totalAmountVAT == 0)
                            {
                                totalAmountVAT.Text = "/";
                            }
                            else
                            {
                                if (invoiceInfo.OneVATTaxCode == "/" || invoiceInfo.OneVATTaxCode == "X")
                                {
                                    totalAmountVAT.Text = invoiceInfo.OneVATTaxCode;
                                }
                                else
                                {
                                    if (UsersCRMOption != null)
                                    {
                                        totalAmountVAT.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT);
                                    }
                                    else
                                    {
                                        totalAmountVAT.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountVAT);
                                    }
                                }
                            }                            
                        }
                    }

                    // The amount before tax uses DecimalTotalAmount, or whole units without
                    // options. The adjustment case differs only in printing "/" for null or zero,
                    // so 0 prints "0" normally and "/" for an adjustment.
                    XRLabel totalAmountWithoutVAT = (XRLabel)report.FindControl("totalAmountWithoutVAT", true);                    
                    if (totalAmountWithoutVAT != null)
                    {
                        if (UsersCRMOption != null)
                        {
                            totalAmountWithoutVAT.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTotalAmount)), invoiceInfo.totalAmountWithoutVAT);
                        }
                        else
                        {
                            totalAmountWithoutVAT.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountWithoutVAT);
                        }                       
                        // Nếu là điều chinh tăng, giảm check xem có chọn không chịu thuế hay không , nếu có set lại hiển thị lên xác nhận
                        if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2))
                        {
                            if (invoiceInfo.totalAmountWithoutVAT == null || invoiceInfo.totalAmountWithoutVAT == 0)
                            {
                                totalAmountWithoutVAT.Text = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    totalAmountWithoutVAT.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecimalTotalAmount)), invoiceInfo.totalAmountWithoutVAT);
                                }
                                else
                                {
                                    totalAmountWithoutVAT.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountWithoutVAT);
                                }
                            }                            
                        }
                    }

                    // Total payable uses DecmalTotalPay, the same setting as the QR total, so both
                    // agree when options exist. Without options the label rounds to whole units
                    // while the QR keeps up to two decimals: 1000.5 prints "1,001" here and
                    // "1,000.5" in the QR text.
                    XRLabel totalPay = (XRLabel)report.FindControl("totalPay", true);
                    if (totalPay != null)
                    {
                        if (UsersCRMOption != null)
                        {
                            totalPay.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay);
                        }
                        else
                        {
                            totalPay.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalPay);
                        }                        
                        // Nếu là điều chinh tăng, giảm check xem có chọn không chịu thuế hay không , nếu có set lại hiển thị lên xác nhận
                        if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2))
                        {
                            if (invoiceInfo.totalPay == null || invoiceInfo.totalPay == 0)
                            {
                                totalPay.Text = "/";
                            }
                            else
                            {
                                if (UsersCRMOption != null)
                                {
                                    totalPay.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(UsersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay);
                                }
                                else
                                {
                                    totalPay.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalPay);
                                }
                            }                              
                        }
                    }

                    // In the adjustment case a null or empty amount in words, or exactly "Không
                    // đồng.", is replaced by "/". Any other wording is kept, including the same
                    // phrase with different spacing or punctuation.
                    XRLabel xrlbFinalAmountText = (XRLabel)report.FindControl("xrlbFinalAmountText", true);
                    if (xrlbFinalAmountText != null)
                    {
                        xrlbFinalAmountText.Text = invoiceInfo.totalAmountWithVATInWords;
                        // Nếu là điều chinh tăng, giảm check xem có chọn không chịu thuế hay không , nếu có set lại hiển thị lên xác nhận
                        if (_invoiceGTGTOne.AdjustmentType == 5 && (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2))
                        {
                            if (invoiceInfo.totalAmountWithVATInWords == null || invoiceInfo.totalAmountWithVATInWords == "" || invoiceInfo.totalAmountWithVATInWords == "Không đồng.")
                            {
                                xrlbFinalAmountText.Text = "/";
                            }
                            else
                            {
                                xrlbFinalAmountText.Text = invoiceInfo.totalAmountWithVATInWords;
                            }                            
                        }
                    }

                    // PageInfo must exist, because the lookup result is used without a check.
                    // _pageinfo_PrintOnPage runs while pages are rendered, not during this method.
                    XRLabel xrPageNo = (XRLabel)report.FindControl("PageInfo", true);
                    xrPageNo.PrintOnPage += _pageinfo_PrintOnPage;

                    XRLabel xrlNguoiChuyenDoi = (XRLabel)report.FindControl("xrlNguoiChuyenDoi", true);
                    if (xrlNguoiChuyenDoi != null)
                    {
                        // _checkPDF hides this label and _checkPDFConvert shows it. Both tests run
                        // in order, so when both flags are set the later one wins and the label is
                        // visible. When neither is set, the template's visibility stays.
                        if (_checkPDF)
                            xrlNguoiChuyenDoi.Visible = false;
                        if (_checkPDFConvert)
                            xrlNguoiChuyenDoi.Visible = true;
                    }

                    XRLabel xrlConvert = (XRLabel)report.FindControl("xrlConvert", true);
                    if (xrlConvert != null)
                    {
                        if (_checkPDF)
                            xrlConvert.Visible = false;
                        if (_checkPDFConvert)
                            xrlConvert.Visible = true;
                    }

                    XRLabel xrlKyGhiRoHoTen = (XRLabel)report.FindControl("xrlKyGhiRoHoTen", true);
                    if (xrlKyGhiRoHoTen != null)
                    {
                        if (_checkPDF)
                            xrlKyGhiRoHoTen.Visible = false;
                        if (_checkPDFConvert)
                            xrlKyGhiRoHoTen.Visible = true;
                    }

                    XRLabel xrlSiginFullName = (XRLabel)report.FindControl("xrlSiginFullName", true);
                    if (xrlSiginFullName != null)
                    {
                        if (_checkPDF)
                            xrlSiginFullName.Visible = false;
                        if (_checkPDFConvert)
                            xrlSiginFullName.Visible = true;
                    }

                    XRLabel xrlbHChuyendoi = (XRLabel)report.FindControl("xrlbHChuyendoi", true);
                    if (xrlbHChuyendoi != null)
                    {
                        // The same order applies to the heading text: with both flags set, the
                        // converted-invoice text assigned second is the one printed.
                        if (_checkPDF)
                            xrlbHChuyendoi.Text = "(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)";
                        if (_checkPDFConvert)
                            xrlbHChuyendoi.Text = "(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)";
                    }

                    XRLabel xrlbChuyenDoiDate = (XRLabel)report.FindControl("xrlbChuyenDoiDate", true);
                    if (xrlbChuyenDoiDate != null)
                    {
                        if (_checkPDF)
                            xrlbChuyenDoiDate.Visible = false;
                        // The conversion date is shown only when _checkPDFConvert is set. It uses
                        // DateInvoiceConvert, or the current time when that is null.
                        if (_checkPDFConvert)
                        {
                            xrlbChuyenDoiDate.Visible = true;
                            if (_invoiceGTGTOne.DateInvoiceConvert != null)
                            {
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", _invoiceGTGTOne.DateInvoiceConvert);
                            }
                            else
                            {
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", System.DateTime.Now);
                            }                           
                        }
                    }



                    // KÝ
                    if (Convert.ToBoolean(_invoiceGTGTOne.isSign))
                    {
                        // This block runs only for signed records. The stamp image comes from the
                        // embedded Resources.sign and is stretched to its box.
                        XRPictureBox pictureBox_imageSign = (XRPictureBox)report.FindControl("pictureBox_imageSign", true);
                        if (pictureBox_imageSign != null)
                        {
                            pictureBox_imageSign.Image = Resources.sign;
                            pictureBox_imageSign.Sizing = ImageSizeMode.StretchImage;
                        }

                        // Bo mau
                        System.Windows.Media.Color customColor = System.Windows.Media.Color.FromRgb(70, 70, 240);
                        // WPF's Color.FromRgb sets alpha to 255, so copying A, R, G and B gives an
                        // opaque System.Drawing color with red 70, green 70 and blue 240. All four
                        // signature labels below use this color.
                        var systemColor = System.Drawing.Color.FromArgb(customColor.A, customColor.R, customColor.G, customColor.B);

                        // Chu được ký
                        XRLabel signby = (XRLabel)report.FindControl("signby", true);
                        if (signby != null)
                        {
                            // Each signature label gets a fixed text, a new Times New Roman font,
                            // the shared color and centered alignment. These override whatever the
                            // template set for them.
                            signby.Text = "Ðã được ký điện tử bởi";
                            signby.Font = new System.Drawing.Font("Times New Roman", 11, (System.Drawing.FontStyle.Bold));
                            signby.ForeColor = systemColor;
                            signby.TextAlignment = TextAlignment.MiddleCenter;
                        }
                        //Chu ki EN
                        XRLabel signbyen = (XRLabel)report.FindControl("signbyen", true);
                        if (signbyen != null)
                        {
                            signbyen.Text = "(Signed digitally by)";
                            signbyen.Font = new System.Drawing.Font("Times New Roman", 9, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic));
                            signbyen.ForeColor = systemColor;
                            signbyen.TextAlignment = TextAlignment.MiddleCenter;
                        }
                        //Ten nguoi ky
                        XRLabel CNDigitalSigntures = (XRLabel)report.FindControl("CNDigitalSigntures", true);
                        if (CNDigitalSigntures != null)
                        {
                            // The signer name is chosen in order: the record's CNDigitalSigntures,
                            // then the service's, then the service's sellerLegalName. An empty
                            // string counts as missing at the first two steps.
                            if (!string.IsNullOrEmpty(_invoiceGTGTOne.CNDigitalSigntures))
                            {
                                CNDigitalSigntures.Text = _invoiceGTGTOne.CNDigitalSigntures;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(_CRMIService.CNDigitalSigntures))
                                {
                                    CNDigitalSigntures.Text = _CRMIService.CNDigitalSigntures;
                                }
                                else
                                {
                                    CNDigitalSigntures.Text = _CRMIService.sellerLegalName;
                                }
                            }
                            CNDigitalSigntures.Font = new System.Drawing.Font("Times New Roman", 11, (System.Drawing.FontStyle.Bold));
                            CNDigitalSigntures.ForeColor = systemColor;
                            CNDigitalSigntures.TextAlignment = TextAlignment.MiddleCenter;
                        }
                        //Nguoi ky ngay thang
                        DateTime signDate = (DateTime)_invoiceGTGTOne.InvoiceIssuedDate;
                        // The date printed here is signDate, cast from InvoiceIssuedDate, which
                        // must have a value at this point. The QR block above sets DateTime.Now
                        // only when InvoiceIssuedDate was null and a QrCode control exists.
                        XRLabel DateSign = (XRLabel)report.FindControl("DateSign", true);
                        if (DateSign != null)
                        {
                            DateSign.Text = "Ký ngày: " + string.Format("{0:dd/MM/yyyy}", signDate);
                            DateSign.Font = new System.Drawing.Font("Times New Roman", 9, (System.Drawing.FontStyle.Bold));
                            DateSign.ForeColor = systemColor;
                            DateSign.TextAlignment = TextAlignment.MiddleCenter;
                        }
                        //Ma xac thuc
                        XRLabel xrMaXacThuc = (XRLabel)report.FindControl("xrMaXacThuc", true);
                        if (xrMaXacThuc != null)
                        {
                            // The UrlSearch app setting must exist, because calling ToString on
                            // the null returned for a missing key throws. The lookup code uses the
                            // same upper-cased "N" id as the signed QR text.
                            xrMaXacThuc.Text = "Tra cứu hóa đơn điện tử tại trang web " + ConfigurationManager.AppSettings["UrlSearch"].ToString() + " - MTC:" + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                        }
                    }

                    // Thông tin
                    XRLabel InvoiceDesc = (XRLabel)report.FindControl("InvoiceDesc", true);
                    if (InvoiceDesc != null)
                    {
                        // AdjustmentType 0 or 1 clears the description. Any other type shows
                        // additionalReferenceDesc. Types 3, 5 and 9 replace it with a sentence
                        // about the linked invoice when the lookup finds one.
                        if (_invoiceGTGTOne.AdjustmentType != 1 && _invoiceGTGTOne.AdjustmentType != 0)
                        {
                            InvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                            // Load lien hóa đơn điều chinh (NEU LA HOA DON THAY THE)
                            if (_invoiceGTGTOne.AdjustmentType == 3)
                            {
                                ListInvoiceGTGTOne publishInvoiceGTGTOneLinkInvoice = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneIReplacedPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (publishInvoiceGTGTOneLinkInvoice != null)
                                {
                                    // The linked series is split into its first character and the
                                    // next six, so "1ABCDEF" gives "1" and "ABCDEF". A series
                                    // shorter than seven characters throws
                                    // ArgumentOutOfRangeException, and the linked record needs a
                                    // non-null InvoiceNumber for the int cast.
                                    InvoiceDesc.Text = "Thay thế cho hóa đơn ký hiệu mẫu số: " + publishInvoiceGTGTOneLinkInvoice.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + publishInvoiceGTGTOneLinkInvoice.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + ((int)publishInvoiceGTGTOneLinkInvoice.InvoiceNumber).ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", publishInvoiceGTGTOneLinkInvoice.DateCreate);
                                }
                                else
                                {
                                    InvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                            else if (_invoiceGTGTOne.AdjustmentType == 5 || _invoiceGTGTOne.AdjustmentType == 9)
                            {
                                // Types 5 and 9 use the adjustment lookup instead of the
                                // replacement lookup. They build the same sentence with a
                                // different opening phrase, and fall back to
                                // additionalReferenceDesc when nothing is found.
                                ListInvoiceGTGTOne publishInvoiceGTGTOneLinkInvoice = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneAdjustIdPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (publishInvoiceGTGTOneLinkInvoice != null)
                                {
                                    InvoiceDesc.Text = "Điều chỉnh cho hóa đơn ký hiệu mẫu số: " + publishInvoiceGTGTOneLinkInvoice.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + publishInvoiceGTGTOneLinkInvoice.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + ((int)publishInvoiceGTGTOneLinkInvoice.InvoiceNumber).ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", publishInvoiceGTGTOneLinkInvoice.DateCreate);
                                }
                                else
                                {
                                    InvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                        }
                        else
                        {
                            InvoiceDesc.Text = "";
                        }
                    }
                    // Xu ly tieu de
                    if (_invoiceGTGTOne.AdjustmentType == 7)
                    {
                        // AdjustmentType 7 gets a red diagonal 45-point text watermark drawn
                        // behind the content. TextTransparency 50 is on DevExpress's 0 to 255
                        // scale, so the text stays clearly visible. It sits alongside any
                        // watermark image set earlier.
                        report.Watermark.Text = "ĐÃ HỦY";
                        report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        report.Watermark.Font = new Font("Verdana", 45F, FontStyle.Bold);
                        report.Watermark.ForeColor = Color.Red;
                        report.Watermark.TextTransparency = 50;
                        report.Watermark.ShowBehind = true;
                        report.Watermark.PageRange = "All";
                    }
                    else if (_invoiceGTGTOne.AdjustmentType == 3 && _invoiceGTGTOne.PassiveInvoice == true)
                    {
                        // The second text needs both type 3 and PassiveInvoice equal to true. A
                        // type 3 record with PassiveInvoice false or null gets no text watermark,
                        // because "== true" fails for null.
                        report.Watermark.Text = "BỊ THAY THẾ";
                        report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        report.Watermark.Font = new Font("Verdana", 45F, FontStyle.Bold);
                        report.Watermark.ForeColor = Color.Red;
                        report.Watermark.TextTransparency = 50;
                        report.Watermark.ShowBehind = true;
                        report.Watermark.PageRange = "All";
                    }
                    // xrTableDetail must exist, because the result is used without a check.
                    // _xrTableDetail_BeforePrint is attached last and fires when the table prints,
                    // after all bindings, texts and DataSource above are in place.
                    XRTable xrTableDetail = (XRTable)report.FindControl("xrTableDetail", true);
                    xrTableDetail.BeforePrint += _xrTableDetail_BeforePrint;
                }
            }
        }
    }
}
