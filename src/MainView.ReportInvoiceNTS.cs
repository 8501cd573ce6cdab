/*
 * Fills a DevExpress report, loaded from a per-server, per-service template, with one invoice.
 * ControllerInvoice supplies the template bytes and the stored XML row, whose InvoiceInfo and
 * InvoiceItemInfo JSON become the header object and the item list. That list gains summary rows
 * and is normalised, optionally turned into pre-formatted string rows, and bound as the report's
 * data source before the rate-group and total labels are set from the header. Results land in the
 * form's shared report field and CountItem. The _checkPDF and _checkPDFConvert flags steer the
 * conversion block. Two print handlers are attached to each newly loaded report.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DownloadCALVENIXInvoices.Controller;
using Label = DevExpress.XtraReports.UI.XRLabel;
using DataTable = System.Data.DataTable;
using Newtonsoft.Json;
using System.Data;
using WinForms = System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using DownloadCALVENIXInvoices.Entity;
using System.Windows.Media;

#endregion

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : XtraForm
    {
        /// <summary>
        /// Renders one invoice into the report field from its stored template. It fills the header,
        /// the line items, the per-rate totals, the QR text, the signature block and the
        /// watermarks, and it sets CountItem to the number of bound rows. The report is rebuilt
        /// from the template bytes on each call, so labels that append to template text
        /// (xrMaXacThuc) gain the suffix only once per render.
        /// </summary>
        private void GetDataInvoiceNTS(Entity.ListInvoiceGTGT _invoiceGTGTs, Guid _CRMServerId, CRMIService _CRMIService)
        {
            var vnFormatInfo = new System.Globalization.CultureInfo("vi-VN");
            // userCRMOption stays null when the invoice has no CRMOptions. Every amount then falls
            // back to the fixed format strings used in the else branches.
            UsersCRMOption userCRMOption = null;
            // Any non-null CRMOptions string, including an empty one, is handed to the parser.
            // Only null skips it.
            if(_invoiceGTGTs.CRMOptions!=null)
            {
                userCRMOption = ControllerInvoice.StringtoCRMOptions(_invoiceGTGTs.CRMOptions);
            }
          
            // .Value throws InvalidOperationException when CRMServiceId is null, so the invoice
            // must carry a service id.
            Guid CRMServiceId = _invoiceGTGTs.CRMServiceId.Value;
            string invoiceIssuedDate = _invoiceGTGTs.InvoiceIssuedDate.ToString();
            // With no template for this server and service, nothing further is done and the report
            // field keeps its previous contents. The data fetches above still run.
            var _CRMTemplate = ControllerInvoice.GetCRMITemplateFile(_CRMServerId, CRMServiceId);
            // The XML row is fetched and parsed before the template check, and the next line
            // dereferences it without a null check. An invoice with no stored XML row therefore
            // throws NullReferenceException even when no template exists.
            var _ListInvoiceGTGTsXML = ControllerInvoice.GetListInvoiceGTGTsXML(_CRMServerId, _invoiceGTGTs.InvoiceGTGTId);
            InvoiceInfo _Invoice = ControllerInvoice.StringtoInvoiceInfo(_ListInvoiceGTGTsXML.InvoiceInfo);
            // The returned list must be non-null, because the summary steps below add to it and
            // query it without checks.
            List<InvoiceItemInfo> _InvoiceItems = ControllerInvoice.ListInvoiceItemInfoJsonToList(_ListInvoiceGTGTsXML.InvoiceItemInfo);
            // This list is filled only in the adjustment layout (types 5 or 9 with StyleAdjust 1
            // or 2). Otherwise it stays empty and is never bound.
            List<ControllerInvoice.InvoiceItemInfoAdujst1> _InvoiceItemAdjust = new List<ControllerInvoice.InvoiceItemInfoAdujst1>();
            if (_CRMTemplate != null)
            {
                // Every read of the template happens inside this using block. The report object
                // built from it outlives the block in the shared report field.
                using (MemoryStream stream = new MemoryStream(_CRMTemplate.TemplateFile))
                {
                    // Assigning the shared field replaces any report from an earlier call. The
                    // handlers and bindings added below therefore belong only to this invoice's
                    // report.
                    report = XtraReport.FromStream(stream, true);
                    // FindControl with true also searches nested bands and containers. The direct
                    // cast lets a missing control through as null, which the check below handles.
                    // A control of another type under this name throws InvalidCastException, and
                    // outside a try that stops the render.
                    Label xrlbMauSoValue = (Label)report.FindControl("xrlbMauSoValue", true);
                    if (xrlbMauSoValue != null)
                    {
                        // Template code and series are written whenever their labels exist, even
                        // when the value is null. The buyer fields further down are written only
                        // when non-null.
                        xrlbMauSoValue.Text = _Invoice.templateCode;
                    }
                    Label xrlbKyHieuValue = (Label)report.FindControl("xrlbKyHieuValue", true);
                    if (xrlbKyHieuValue != null)
                    {
                        xrlbKyHieuValue.Text = _Invoice.invoiceSeries;
                    }
                    // When InvoiceNumber has no value, the number label keeps its template text.
                    var xrlbSoValue = (Label)report.FindControl("xrlbSoValue", true);
                    if (xrlbSoValue != null && _invoiceGTGTs.InvoiceNumber.HasValue)
                    {
                        // "D7" left-pads to seven digits, so 42 prints as "0000042".
                        xrlbSoValue.Text = _invoiceGTGTs.InvoiceNumber.Value.ToString("D7");
                    }
                    // When Logo is false the picture box gets the base64 LogoFile; when it is true
                    // the picture is cleared. A LogoFile that is not valid base64 throws
                    // FormatException, and because nothing catches it the render stops.
                    if (!_CRMTemplate.Logo.Value)
                    {
                        // The logo and watermark branches read the nullable Logo and Blurred flags
                        // through .Value, so both must be stored on the template record or
                        // InvalidOperationException is thrown.
                        var xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            // The MemoryStream is not wrapped in a using, because a GDI+ image
                            // read with Image.FromStream needs its stream to stay open while the
                            // image is in use.
                            xrptLogo.Image = Image.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(_CRMTemplate.LogoFile)));
                            // StretchImage scales the logo to fill the whole box and does not keep
                            // its aspect ratio.
                            xrptLogo.Sizing = ImageSizeMode.StretchImage;
                        }
                    }
                    else {
                        var xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            // Setting null also removes any logo image that was saved inside the
                            // template itself.
                            xrptLogo.Image = null;
                        }
                    }
                    // When Blurred is false, PatternBlurredFile is decoded as the background
                    // watermark image; when it is true the image is cleared. A decode failure is
                    // not caught here.
                    if (!_CRMTemplate.Blurred.Value)
                    {
                        // Both Blurred branches assign the image, so a watermark image saved in
                        // the template is always replaced here, either by the decoded file or by
                        // null.
                        report.Watermark.Image = Image.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(_CRMTemplate.PatternBlurredFile)));
                    }
                    else {
                        report.Watermark.Image = null;
                    }
                    // Any failure while setting the date is swallowed, and the template's own date
                    // text stays.
                    try
                    {
                        // This try covers only the Vietnamese date label. Any exception here, such
                        // as a wrong-typed control named xrlbDate, leaves that label with its
                        // template text and lets the render continue.
                        Label xrlbDate = (Label)report.FindControl("xrlbDate", true);
                        if (xrlbDate != null)
                        {

                            // Held-date invoices show the issued date, and the others show the
                            // creation date. Either one falls back to the current time when
                            // missing.
                            if (_invoiceGTGTs.IsHoldDate == true)
                            {
                                if (_invoiceGTGTs.InvoiceIssuedDate.HasValue)
                                {
                                    // dd and MM pad to two digits, so day 5 of month 3 prints as
                                    // "Ngày 05 Tháng 03 Năm" followed by the four-digit year and a
                                    // trailing space.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTs.InvoiceIssuedDate.Value);
                                }
                                else {
                                    // DateTime.Now is the local clock of the rendering machine, so
                                    // re-rendering an invoice without a stored date on another day
                                    // shows a different date.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
                                }
                            }
                            else
                            {
                                // IsHoldDate must be exactly true to use the issued date. Null or
                                // false both select DateCreate.
                                if (_invoiceGTGTs.DateCreate.HasValue)
                                {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTs.DateCreate.Value);
                                }
                                else {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        // The bilingual date label makes the same issued-versus-created choice,
                        // with the same fallback to now, as xrlbDate. It has its own try, so a
                        // failure affects only this label.
                        Label xrlbDateEN = (Label)report.FindControl("xrlbDateEN", true);
                        if (xrlbDateEN != null)
                        {
                            if (_invoiceGTGTs.IsHoldDate == true)
                            {
                                if (_invoiceGTGTs.InvoiceIssuedDate.HasValue)
                                {
                                    // The "(date)" or "(day)" wording follows the template's
                                    // existing text, so this check must read Text before it is
                                    // overwritten.
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTs.InvoiceIssuedDate.Value);
                                    }
                                    else {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTs.InvoiceIssuedDate.Value);
                                    }
                                }
                                else {
                                    // Contains is case-sensitive. A template text that has "Date"
                                    // but not "date" gets the "(day)" wording.
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                    else {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }

                                }
                            }
                            else
                            {
                                if (_invoiceGTGTs.DateCreate.HasValue)
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTs.DateCreate.Value);
                                    }
                                    else {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTs.DateCreate.Value);
                                    }
                                }
                                else {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                    else {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Seller name, tax code and address are copied whenever their labels exist,
                    // nulls included. The contact fields after them are copied only when
                    // non-empty.
                    Label xrlbCompanyName = (Label)report.FindControl("xrlbCompanyName", true);
                    if (xrlbCompanyName != null)
                    {
                        xrlbCompanyName.Text = _Invoice.sellerLegalName;
                    }
                    var xrlbCompanyTaxValue = (Label)report.FindControl("xrlbCompanyTaxValue", true);
                    if (xrlbCompanyTaxValue != null)
                    {
                        xrlbCompanyTaxValue.Text = _Invoice.sellerTaxCode;
                    }
                    var xrlbCompanyAddressValue = (Label)report.FindControl("xrlbCompanyAddressValue", true);
                    if (xrlbCompanyAddressValue != null)
                    {
                        xrlbCompanyAddressValue.Text = _Invoice.sellerAddressLine;
                    }
                    // Null and empty both leave the template's email text in place, and the same
                    // test guards phone, fax and website.
                    if (_Invoice.sellerEmail != "" && _Invoice.sellerEmail != null)
                    {

                        var xrlbEmail = (Label)report.FindControl("xrlbEmail", true);
                        if (xrlbEmail != null)
                        {
                            xrlbEmail.Text = _Invoice.sellerEmail;
                        }
                    }
                    if (_Invoice.sellerPhoneNumber != "" && _Invoice.sellerPhoneNumber != null)
                    {

                        var xrlbCompanyPhoneValue = (Label)report.FindControl("xrlbCompanyPhoneValue", true);
                        if (xrlbCompanyPhoneValue != null)
                        {
                            xrlbCompanyPhoneValue.Text = _Invoice.sellerPhoneNumber;
                        }
                    }
                    if (_Invoice.sellerFax != "" && _Invoice.sellerFax != null)
                    {
                        var xrlbCompanyFaxValue = (Label)report.FindControl("xrlbCompanyFaxValue", true);
                        if (xrlbCompanyFaxValue != null)
                        {
                            xrlbCompanyFaxValue.Text = _Invoice.sellerFax;
                        }
                    }
                    if (_Invoice.sellerWebsite != "" && _Invoice.sellerWebsite != null)
                    {
                        var xrlbWebsite = (Label)report.FindControl("xrlbWebsite", true);
                        if (xrlbWebsite != null)
                        {
                            xrlbWebsite.Text = _Invoice.sellerWebsite;
                        }
                    }
                    // Only null is tested here, so an empty account string still replaces the
                    // template text, with a space and the bank name after it.
                    if (_Invoice.sellerBankAccount != null)
                    {
                        var xrlbCompanyAccountValue = (Label)report.FindControl("xrlbCompanyAccountValue", true);
                        if (xrlbCompanyAccountValue != null)
                        {
                            // The bank name is appended after a space, so a null bank name leaves
                            // a trailing space.
                            xrlbCompanyAccountValue.Text = _Invoice.sellerBankAccount + " " + _Invoice.sellerBankName;
                        }
                    }
                    // Each seller extra field has its own try, so a control of the wrong type (an
                    // InvalidCastException on the Label cast) skips only that field. The fields
                    // without a try abort the render on the same error.
                    try
                    {
                        if (_Invoice.sellerInfoOther1 != null)
                        {
                            var xrlbSellerInfoOther1 = (Label)report.FindControl("xrlbSellerInfoOther1", true);
                            if (xrlbSellerInfoOther1 != null)
                            {
                                xrlbSellerInfoOther1.Text = _Invoice.sellerInfoOther1;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (_Invoice.sellerInfoOther2 != null)
                        {
                            var xrlbSellerInfoOther2 = (Label)report.FindControl("xrlbSellerInfoOther2", true);
                            if (xrlbSellerInfoOther2 != null)
                            {
                                xrlbSellerInfoOther2.Text = _Invoice.sellerInfoOther2;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (_Invoice.sellerInfoOther3 != null || _Invoice.sellerInfoOther3 != null)
                        {
                            // This control is looked up under the name "sellerInfoOther3", without
                            // the xrlb prefix used by the neighbouring fields.
                            var xrlbSellerInfoOther3 = (Label)report.FindControl("sellerInfoOther3", true);
                            if (xrlbSellerInfoOther3 != null)
                            {
                                xrlbSellerInfoOther3.Text = _Invoice.sellerInfoOther3;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        if (_Invoice.sellerInfoOther4 != null)
                        {
                            var xrlbSellerInfoOther4 = (Label)report.FindControl("xrlbSellerInfoOther4", true);
                            if (xrlbSellerInfoOther4 != null)
                            {
                                xrlbSellerInfoOther4.Text = _Invoice.sellerInfoOther4;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Buyer fields are written only when non-null, so a null value leaves the
                    // template's text in place.
                    if (_Invoice.buyerContactPersonName != null)
                    {
                        var xrlbConsumerValue = (Label)report.FindControl("xrlbConsumerValue", true);
                        if (xrlbConsumerValue != null)
                        {
                            xrlbConsumerValue.Text = _Invoice.buyerContactPersonName;
                        }
                    }
                    if (_Invoice.buyerLegalName != null)
                    {
                        var xrlbCusNameValue = (Label)report.FindControl("xrlbCusNameValue", true);
                        if (xrlbCusNameValue != null)
                        {
                            xrlbCusNameValue.Text = _Invoice.buyerLegalName;
                        }
                    }
                    if (_Invoice.buyerTaxCode != null)
                    {
                        var xrlbCusTaxValue = (Label)report.FindControl("xrlbCusTaxValue", true);
                        if (xrlbCusTaxValue != null)
                        {
                            xrlbCusTaxValue.Text = _Invoice.buyerTaxCode;
                        }
                    }
                    if (_Invoice.buyerAddressLine != null)
                    {
                        var xrlbCusAddressValue = (Label)report.FindControl("xrlbCusAddressValue", true);
                        if (xrlbCusAddressValue != null)
                        {
                            xrlbCusAddressValue.Text = _Invoice.buyerAddressLine;
                        }
                    }
                    if (_Invoice.buyerPhoneNumber != null)
                    {
                        var xrlbCusPhoneValue = (Label)report.FindControl("xrlbCusPhoneValue", true);
                        if (xrlbCusPhoneValue != null)
                        {
                            xrlbCusPhoneValue.Text = _Invoice.buyerPhoneNumber;
                        }
                    }
                    if (_Invoice.buyerEmail != null)
                    {
                        var xrlbCusEmailValue = (Label)report.FindControl("xrlbCusEmailValue", true);
                        if (xrlbCusEmailValue != null)
                        {
                            xrlbCusEmailValue.Text = _Invoice.buyerEmail;
                        }
                    }
                    // Payment method follows the buyer rule of testing only for null. An empty
                    // name therefore blanks the template's text instead of keeping it.
                    if (_Invoice.paymentMethodName != null)
                    {
                        var xrlbCusPayValue = (Label)report.FindControl("xrlbCusPayValue", true);
                        if (xrlbCusPayValue != null)
                        {
                            xrlbCusPayValue.Text = _Invoice.paymentMethodName;
                        }
                    }
                    if (_Invoice.buyerBankAccount != null)
                    {
                        var xrlbCusAccountValue = (Label)report.FindControl("xrlbCusAccountValue", true);
                        if (xrlbCusAccountValue != null)
                        {
                            xrlbCusAccountValue.Text = _Invoice.buyerBankAccount;
                        }
                    }
                    if (_Invoice.buyerInfoOther != null)
                    {
                        // This control is looked up under the name "buyerInfoOther".
                        var xrlbLinkValue = (Label)report.FindControl("buyerInfoOther", true);
                        if (xrlbLinkValue != null)
                        {
                            xrlbLinkValue.Text = _Invoice.buyerInfoOther;
                        }
                    }

                    // The QR text is built only when the template has a barcode named QrCode. The
                    // cast to XRBarCode sits outside any try, so a control of another type with
                    // that name stops the render.
                    var xrLblQRcode = (XRBarCode)report.FindControl("QrCode", true);
                    if (xrLblQRcode != null)
                    {
                        // This step writes back into the caller's entity. A missing issued date
                        // becomes now and a missing number becomes 0, and those values persist
                        // after the method returns. The sign block below reads
                        // InvoiceIssuedDate.Value, so it has a value there only if it was stored
                        // or filled in here.
                        if (!_invoiceGTGTs.InvoiceIssuedDate.HasValue)
                            _invoiceGTGTs.InvoiceIssuedDate = DateTime.Now;

                        if (!_invoiceGTGTs.InvoiceNumber.HasValue)
                        {
                            _invoiceGTGTs.InvoiceNumber = 0;

                        }
                        // A null isSign counts as unsigned. A signed invoice's QR text adds "|Mã
                        // tra cứu : " plus the invoice id as 32 upper-case hex digits with no
                        // hyphens ("N" format).
                        if (!Convert.ToBoolean(_invoiceGTGTs.isSign))
                        {
                            // With user options, the two amounts take their decimals from
                            // DecmalTotalPay and DecimalTaxGTGT. Each is converted with
                            // Convert.ToInt32 and turned into a format string by
                            // InvoiceUtils.generatedecimailFotmat. The tax code, template, series,
                            // number and date parts are the same in every branch.
                            if (userCRMOption != null)
                            {
                                // InvoiceNumber.Value is safe here because the step above fills a
                                // missing number, which then prints as "0000000". In "dd/MM/yyyy"
                                // passed to ToString, each '/' is the current culture's date
                                // separator, so the date uses that separator rather than a fixed
                                // slash.
                                xrLblQRcode.Text = "MST Người bán  : " + _Invoice.sellerTaxCode + ";Mẫu số : " + _Invoice.templateCode + ";Ký hiệu : " + _Invoice.invoiceSeries + ";Số : " + _invoiceGTGTs.InvoiceNumber.Value.ToString("D7") + ";Tổng tiền TT : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecmalTotalPay)), _Invoice.totalPay) + ";Số tiền thuế : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.totalAmountVAT) + ";Ngày : " + _invoiceGTGTs.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                            else {
                                // Without user options, amounts use "{0:#,0.##}" with the
                                // machine's current culture. For example, 1234567.5 prints as
                                // "1,234,567.5" under en-US and as "1.234.567,5" under vi-VN.
                                // Fields in the QR text are separated by ';'.
                                xrLblQRcode.Text = "MST Người bán  : " + _Invoice.sellerTaxCode + ";Mẫu số : " + _Invoice.templateCode + ";Ký hiệu : " + _Invoice.invoiceSeries + ";Số : " + _invoiceGTGTs.InvoiceNumber.Value.ToString("D7") + ";Tổng tiền TT : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.totalPay) + ";Số tiền thuế : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.totalAmountVAT) + ";Ngày : " + _invoiceGTGTs.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                        }
                        else {
                            if (userCRMOption != null)
                            {
                                xrLblQRcode.Text = "MST Người bán  : " + _Invoice.sellerTaxCode + ";Mẫu số : " + _Invoice.templateCode + ";Ký hiệu : " + _Invoice.invoiceSeries + ";Số : " + _invoiceGTGTs.InvoiceNumber.Value.ToString("D7") + ";Tổng tiền TT : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecmalTotalPay)), _Invoice.totalPay) + ";Số tiền thuế : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.totalAmountVAT) + ";Ngày : " + _invoiceGTGTs.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") + "|Mã tra cứu : " + _invoiceGTGTs.InvoiceGTGTId.ToString("N").ToUpper();
                            }
                            else {
                                xrLblQRcode.Text = "MST Người bán  : " + _Invoice.sellerTaxCode + ";Mẫu số : " + _Invoice.templateCode + ";Ký hiệu : " + _Invoice.invoiceSeries + ";Số : " + _invoiceGTGTs.InvoiceNumber.Value.ToString("D7") + ";Tổng tiền TT : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.totalPay) + ";Số tiền thuế : " + string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.totalAmountVAT) + ";Ngày : " + _invoiceGTGTs.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") + "|Mã tra cứu : " + _invoiceGTGTs.InvoiceGTGTId.ToString("N").ToUpper();
                            }
                        }
                    }

                    // The pagination page break is hidden whenever the template contains it.
                    var pageBreakPagination = (XRPageBreak)report.FindControl("pageBreakPagination", true);
                    if (pageBreakPagination != null)
                    {
                        pageBreakPagination.Visible = false;
                    }

                    // A single discount row is appended only when the invoice has a total discount
                    // and no item carries its own discountAmount. This keeps a discount from
                    // appearing both per line and as a summary row. Convert.ToDecimal turns a null
                    // discountAmount into 0.
                    if (_Invoice.totalDiscount > 0 && !_InvoiceItems.Where(i => Convert.ToDecimal(i.discountAmount) > 0).Any())
                    {
                        // Reached only for a non-null, positive totalDiscount, because a lifted
                        // comparison with null is false. The row carries the discount as a
                        // positive figure, not negated: a totalDiscount of 50000 gives 50000 in
                        // both amount fields. It has no lineNumber, quantity or price.
                        InvoiceItemInfo _DisCount = new InvoiceItemInfo();
                        _DisCount.InvoiceItemId = Guid.NewGuid();
                        // A non-empty DiscountNote becomes the row's name, and otherwise the fixed
                        // "Chiết khấu" is used. The amounts are the same in both branches.
                        if (_Invoice.DiscountNote != "" && _Invoice.DiscountNote != null)
                        {
                            _DisCount.itemName = _Invoice.DiscountNote;
                            _DisCount.TotalAmountWithoutVat = _Invoice.totalDiscount;
                            _DisCount.TotalAmount = _Invoice.totalDiscount;
                        }
                        else
                        {
                            _DisCount.itemName = "Chiết khấu";
                            _DisCount.TotalAmountWithoutVat = _Invoice.totalDiscount;
                            _DisCount.TotalAmount = _Invoice.totalDiscount;
                        }
                        _InvoiceItems.Add(_DisCount);
                    }

                    // A negative other cost is kept only for adjustment types 5 and 9, as the
                    // service row below does.
                    if (_Invoice.totalOther > 0 || (_Invoice.totalOther < 0 && ((_invoiceGTGTs.AdjustmentType == 5) || _invoiceGTGTs.AdjustmentType == 9)))
                    {
                        // A null totalOther fails both tests and adds nothing. For example,
                        // totalOther -200 adds a -200 row when AdjustmentType is 5 or 9 and
                        // nothing for type 1, while totalOther 300 adds a 300 row for any type.
                        InvoiceItemInfo _DisCount = new InvoiceItemInfo();
                        _DisCount.InvoiceItemId = Guid.NewGuid();
                        _DisCount.itemName = "Chi phí khác";
                        _DisCount.TotalAmountWithoutVat = _Invoice.totalOther;
                        _DisCount.TotalAmount = _Invoice.totalOther;
                        _InvoiceItems.Add(_DisCount);
                    }
                    // Negative service totals are kept only for adjustment types 5 and 9, so a
                    // downward adjustment still shows its service row. For other types only a
                    // positive total adds the row.
                    if (_Invoice.totalService > 0 || (_Invoice.totalService < 0 && ((_invoiceGTGTs.AdjustmentType == 5) || _invoiceGTGTs.AdjustmentType == 9)))
                    {
                        InvoiceItemInfo _DisCount = new InvoiceItemInfo();
                        _DisCount.InvoiceItemId = Guid.NewGuid();
                        _DisCount.itemName = "Chi phí dịch vụ";
                        _DisCount.TotalAmountWithoutVat = _Invoice.totalService;
                        _DisCount.TotalAmount = _Invoice.totalService;
                        _InvoiceItems.Add(_DisCount);
                    }
                    // The note becomes a text-only row wrapped in parentheses, with no amounts.
                    // Every appended row gets a fresh id and an empty vatcode.
                    if (_Invoice.invoiceNote != "" && _Invoice.invoiceNote != null)
                    {
                        InvoiceItemInfo _DisCount = new InvoiceItemInfo();
                        _DisCount.InvoiceItemId = Guid.NewGuid();
                        _DisCount.itemName = "(" + _Invoice.invoiceNote + ")";
                        _InvoiceItems.Add(_DisCount);
                    }
                    // This has to run after the summary rows are appended and before the
                    // adjustment conversion, which reads TotalAmount. Rows with no discount (0 or
                    // null) take their pre-VAT amount as TotalAmount. Rows with a discount keep
                    // the TotalAmount that came from the service.
                    foreach (var item in _InvoiceItems)
                    {
                        // The null test is written separately because a lifted == between null and
                        // 0 is false.
                        if (item.discountAmount == 0 || item.discountAmount == null)
                        {
                            // This changes the parsed item objects themselves. The note row has a
                            // null TotalAmountWithoutVat, so its TotalAmount stays null. A
                            // discount summary row of 50000 keeps TotalAmount 50000, since both
                            // fields were already equal.
                            item.TotalAmount = item.TotalAmountWithoutVat;
                        }
                    }
                    // Only adjustment types 5 and 9 with StyleAdjust 1 or 2 bind the string rows
                    // built below, where every zero, null or empty value prints as "/". All other
                    // invoices bind the raw items and leave formatting to the cell bindings.
                    if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                    {
                        // A null AdjustmentType or StyleAdjust equals none of the compared values,
                        // so such an invoice binds the raw items.
                        if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                        {
                            foreach (var item in _InvoiceItems)
                            {
                                // Each raw item, summary rows included, gets exactly one string
                                // row in the same order. The bound row count therefore equals
                                // _InvoiceItems.Count.
                                ControllerInvoice.InvoiceItemInfoAdujst1 _InvoiceItemAdjust1 = new ControllerInvoice.InvoiceItemInfoAdujst1();
                                // Id, line number and name are copied unchanged and never become
                                // "/". A null itemName stays null even in this layout.
                                _InvoiceItemAdjust1.InvoiceItemId = item.InvoiceItemId;
                                _InvoiceItemAdjust1.lineNumber = item.lineNumber;
                                _InvoiceItemAdjust1.itemName = item.itemName;
                                // In this layout every empty, null or zero cell prints "/" instead
                                // of a blank or a zero.
                                if (item.unitName == null || item.unitName == "")
                                {
                                    _InvoiceItemAdjust1.unitName = "/";
                                }
                                else {

                                    _InvoiceItemAdjust1.unitName = item.unitName;
                                }
                                // Zero and null quantities become "/". A negative quantity keeps
                                // its minus sign, so -2 prints as "-2".
                                if (item.Quantities == 0 || item.Quantities == null)
                                {
                                    _InvoiceItemAdjust1.Quantities = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        // DecimalQuantities sets the decimals here, through the
                                        // same generatedecimailFotmat helper used for every
                                        // option-driven amount in this method.
                                        _InvoiceItemAdjust1.Quantities = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalQuantities)), item.Quantities);
                                    }
                                    else {
                                        // Quantities and prices keep up to four decimals. 2.5
                                        // prints as "2.5" and 1234.56789 as "1,234.5679" under
                                        // en-US.
                                        _InvoiceItemAdjust1.Quantities = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.####}", item.Quantities);
                                    }
                                }
                                // Unit price follows the same pattern: "/" for zero or null,
                                // DecimalPrice when options exist, and otherwise four decimals, so
                                // 12.34567 prints as "12.3457" under en-US.
                                if (item.unitPrice == 0 || item.unitPrice == null)
                                {
                                    _InvoiceItemAdjust1.unitPrice = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        _InvoiceItemAdjust1.unitPrice = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalPrice)), item.unitPrice);
                                    }
                                    else {
                                        _InvoiceItemAdjust1.unitPrice = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.####}", item.unitPrice);
                                    }
                                }
                                // The VAT percentage always uses the fixed "#,0.##" format, even
                                // when user options exist, so 10 prints as "10" and 8.5 as "8.5".
                                if (item.vatPercentage == 0 || item.vatPercentage == null)
                                {
                                    _InvoiceItemAdjust1.vatPercentage = "/";
                                }
                                else {
                                    _InvoiceItemAdjust1.vatPercentage = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatPercentage);
                                }
                                // A zero or null pre-VAT amount prints "/" and skips the
                                // provisional TotalAmount copy. The TotalAmount step further down
                                // still sets that cell.
                                if (item.TotalAmountWithoutVat == 0 || item.TotalAmountWithoutVat == null)
                                {
                                    _InvoiceItemAdjust1.TotalAmountWithoutVat = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        _InvoiceItemAdjust1.TotalAmountWithoutVat = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalAmount)), item.TotalAmountWithoutVat);
                                        // For rows with no discount this copy is provisional. The
                                        // TotalAmount step further down replaces it whenever
                                        // item.TotalAmount is non-zero. After the loop above,
                                        // TotalAmount equals the pre-VAT amount, so the final text
                                        // is the same figure formatted with DecimalTotalAmount
                                        // instead of DecimalAmount.
                                        if (item.discountAmount == 0 || item.discountAmount == null)
                                        {
                                            _InvoiceItemAdjust1.TotalAmount = _InvoiceItemAdjust1.TotalAmountWithoutVat;
                                        }
                                    }
                                    else {
                                        // Without options the pre-VAT amount keeps up to two
                                        // decimals, so 1500.756 prints as "1,500.76" under en-US.
                                        _InvoiceItemAdjust1.TotalAmountWithoutVat = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmountWithoutVat);
                                        if (item.discountAmount == 0 || item.discountAmount == null)
                                        {
                                            _InvoiceItemAdjust1.TotalAmount = _InvoiceItemAdjust1.TotalAmountWithoutVat;
                                        }
                                    }
                                }
                                // Discount percentage, like VAT percentage, ignores user options
                                // and keeps up to two decimals, so 7.126 prints as "7.13".
                                if (item.discountPercentage == 0 || item.discountPercentage == null)
                                {
                                    _InvoiceItemAdjust1.discountPercentage = "/";
                                }
                                else {
                                    _InvoiceItemAdjust1.discountPercentage = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountPercentage);
                                }
                                // Any non-zero discountAmount, negative included, counts as a
                                // discount. Such rows show a formatted discount and keep the
                                // TotalAmount that came from the service.
                                if (item.discountAmount == 0 || item.discountAmount == null)
                                {
                                    _InvoiceItemAdjust1.discountAmount = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        _InvoiceItemAdjust1.discountAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalDiscount)), item.discountAmount);
                                    }
                                    else {
                                        _InvoiceItemAdjust1.discountAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountAmount);
                                    }
                                }
                                // This step sets the final TotalAmount text, overriding the copy
                                // made in the pre-VAT step.
                                if (item.TotalAmount == 0 || item.TotalAmount == null)
                                {
                                    // A zero or null TotalAmount prints "/" even when the pre-VAT
                                    // step had copied text into this cell. The note row, whose
                                    // TotalAmount is null, ends up with "/" here.
                                    _InvoiceItemAdjust1.TotalAmount = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        _InvoiceItemAdjust1.TotalAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), item.TotalAmount);
                                    }
                                    else {
                                        _InvoiceItemAdjust1.TotalAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmount);
                                    }
                                }
                                // With options, the line VAT amount uses DecimalTaxGTGT, the same
                                // setting used for the tax figure in the QR text.
                                if (item.vatAmount == 0 || item.vatAmount == null)
                                {
                                    _InvoiceItemAdjust1.vatAmount = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        _InvoiceItemAdjust1.vatAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), item.vatAmount);
                                    }
                                    else {
                                        _InvoiceItemAdjust1.vatAmount = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatAmount);
                                    }
                                }
                                // The "/" placeholder exists only in the string row. The
                                // rate-group checks below read _InvoiceItems, where the vatcode is
                                // still empty, so the placeholder never switches on the group
                                // matched by a leading "/".
                                if (item.vatcode == null || item.vatcode == "")
                                {
                                    _InvoiceItemAdjust1.vatcode = "/";
                                }
                                else {
                                    _InvoiceItemAdjust1.vatcode = item.vatcode;
                                }
                                if (item.itemCode == null || item.itemCode == "")
                                {
                                    _InvoiceItemAdjust1.itemCode = "/";
                                }
                                else {
                                    _InvoiceItemAdjust1.itemCode = item.itemCode;
                                }
                                _InvoiceItemAdjust.Add(_InvoiceItemAdjust1);
                            }
                            // CountItem counts the bound rows, and that count includes the
                            // appended discount, cost and note rows.
                            report.DataSource = _InvoiceItemAdjust;
                            CountItem = _InvoiceItemAdjust.Count;
                        }
                        else {
                            // Adjustment invoices with any other StyleAdjust bind the raw items.
                            // Their zero values go through the numeric format strings instead of
                            // becoming "/".
                            report.DataSource = _InvoiceItems;
                            CountItem = _InvoiceItems.Count;
                        }

                    }
                    else {
                        // Every non-adjustment invoice binds the raw item list, including the
                        // appended discount, cost and note rows.
                        report.DataSource = _InvoiceItems;
                        CountItem = _InvoiceItems.Count;
                    }
                    // Smart splitting lets a table wider than the page split at column boundaries
                    // instead of cutting through cells.
                    report.HorizontalContentSplitting = HorizontalContentSplitting.Smart;
                    // These cells are cast and used without a null check, so the template must
                    // contain every one of them. A missing cell throws NullReferenceException and
                    // the whole render fails. The bindings run after DataSource is set and cover
                    // both the raw item list and the pre-formatted string rows.
                    var xrTableCellSTT = (XRTableCell)report.FindControl("xrTableCellSTT", true);
                    xrTableCellSTT.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                    // With a null data source, each XRBinding reads from the report's DataSource.
                    // The named property must therefore exist on whichever row type was bound
                    // above, and both row types declare the ones bound here.
                    xrTableCellSTT.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "lineNumber") });

                    var xrTableCellProduction = (XRTableCell)report.FindControl("xrTableCellProduction", true);
                    // Multiline lets a long item name, or the parenthesised note row, run over
                    // more than one line in the cell.
                    xrTableCellProduction.Multiline = true;
                    xrTableCellProduction.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "itemName") });

                    var xrTableCellUnitName = (XRTableCell)report.FindControl("xrTableCellUnitName", true);
                    xrTableCellUnitName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                    xrTableCellUnitName.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitName") });

                    var xrTableCellVat = (XRTableCell)report.FindControl("xrTableCellVat", true);
                    xrTableCellVat.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                    // The VAT cell shows the row's vatcode as stored. In the adjustment layout an
                    // empty code shows as "/".
                    xrTableCellVat.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "vatcode") });

                    // The format strings in these bindings apply only to numeric values. The
                    // adjustment rows carry strings, and a string ignores a format specifier, so
                    // values such as "/" or already formatted amounts print unchanged.
                    if (userCRMOption != null)
                    {
                        var xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        xrTableCellQuantities.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        // The quantity and price cells use the same DecimalQuantities and
                        // DecimalPrice settings as the string rows, so raw and formatted layouts
                        // agree on those columns.
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantities", (InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalQuantities)))) });

                        var xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitPrice", (InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalPrice)))) });

                        var xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        xrTableCellAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        // This cell is bound to TotalAmount but formatted with DecimalAmount. For
                        // raw items with options, the line total therefore uses the pre-VAT
                        // decimal setting, while the string rows used DecimalTotalAmount.
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalAmount", (InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalAmount)))) });

                        var tableCellDiscountAmount = (XRTableCell)report.FindControl("tableCellDiscountAmount", true);
                        tableCellDiscountAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        tableCellDiscountAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "discountAmount", (InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalDiscount)))) });
                    }
                    else
                    {
                        var xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        xrTableCellQuantities.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        // The fallback formats match the string rows: up to four decimals for
                        // quantity and price, and two for amount and discount.
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantities", "{0:#,0.####}") });

                        var xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "unitPrice", "{0:#,0.####}") });

                        var xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        xrTableCellAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalAmount", "{0:#,0.##}") });

                        var tableCellDiscountAmount = (XRTableCell)report.FindControl("tableCellDiscountAmount", true);
                        tableCellDiscountAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                        tableCellDiscountAmount.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "discountAmount", "{0:#,0.##}") });
                    }
                    // Each rate-group label shows the invoice's stored figure only when at least
                    // one row's vatcode starts with the group's prefix; otherwise it shows "/".
                    // The appended summary rows have no vatcode, so they never switch a group on.
                    // "0" and "10" cannot collide, because "10" does not start with "0".
                    var xrlbAmountWithoutVATKC = (Label)report.FindControl("AmountWithoutVATKC", true);
                    if (xrlbAmountWithoutVATKC != null)
                    {
                        // A vatcode starting with "/" or "KCT" puts a row in this group. For
                        // example, "KCT" matches, while a code "K" matches no group.
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("/") || Convert.ToString(i.vatcode).StartsWith("KCT"))).Any())
                        {
                            if (userCRMOption != null)
                            {
                                // This group's pre-VAT figure uses DecimalTaxGTGT, while the 0, 5
                                // and 10 groups format theirs with DecimalTotalAmount.
                                xrlbAmountWithoutVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithoutVATKC);
                            }
                            else {
                                xrlbAmountWithoutVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVATKC);
                            }
                        }
                        else
                        {
                            xrlbAmountWithoutVATKC.Text = "/";
                        }
                        // For adjustment types 5 and 9 with StyleAdjust 1 or 2, a zero or null
                        // figure is forced to "/". This must run after the default text is set so
                        // that it overrides it.
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVATKC == 0 || _Invoice.AmountWithoutVATKC == null)
                                {
                                    xrlbAmountWithoutVATKC.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountWithoutVATX = (Label)report.FindControl("AmountWithoutVATX", true);
                    if (xrlbAmountWithoutVATX != null)
                    {
                        // The X group is matched by a vatcode starting with "X" or "KKKNT", and
                        // its pre-VAT figure is formatted the same way as the KC group's.
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("X") || Convert.ToString(i.vatcode).StartsWith("KKKNT"))).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithoutVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithoutVATX);
                            }
                            else {
                                xrlbAmountWithoutVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVATX);
                            }
                        }
                        else
                        {
                            xrlbAmountWithoutVATX.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVATX == 0 || _Invoice.AmountWithoutVATX == null)
                                {
                                    xrlbAmountWithoutVATX.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountWithoutVAT0 = (Label)report.FindControl("AmountWithoutVAT0", true);
                    if (xrlbAmountWithoutVAT0 != null)
                    {
                        // The 0 group formats its pre-VAT figure with DecimalTotalAmount when
                        // options exist, and otherwise with up to two decimals.
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("0")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithoutVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.AmountWithoutVAT0);
                            }
                            else {
                                xrlbAmountWithoutVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVAT0);
                            }
                            
                        }
                        else
                        {
                            xrlbAmountWithoutVAT0.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVAT0 == 0 || _Invoice.AmountWithoutVAT0 == null)
                                {
                                    xrlbAmountWithoutVAT0.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountWithoutVAT5 = (Label)report.FindControl("AmountWithoutVAT5", true);
                    if (xrlbAmountWithoutVAT5 != null)
                    {
                        // A vatcode of "5", or any longer code starting with "5", puts a row in
                        // this group.
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("5")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithoutVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.AmountWithoutVAT5);
                            }
                            else {
                                xrlbAmountWithoutVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVAT5);
                            }
                        }
                        else
                        {
                            xrlbAmountWithoutVAT5.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVAT5 == 0 || _Invoice.AmountWithoutVAT5 == null)
                                {
                                    xrlbAmountWithoutVAT5.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountWithoutVAT10 = (Label)report.FindControl("AmountWithoutVAT10", true);
                    if (xrlbAmountWithoutVAT10 != null)
                    {
                        // Only codes starting with "10" match here, so a code of just "1" matches
                        // no rate group at all.
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("10")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithoutVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.AmountWithoutVAT10);
                            }
                            else {
                                xrlbAmountWithoutVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVAT10);
                            }
                        }
                        else
                        {
                            xrlbAmountWithoutVAT10.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVAT10 == 0||_Invoice.AmountWithoutVAT10 == null)
                                {
                                    xrlbAmountWithoutVAT10.Text = "/";
                                }
                            }
                        }
                    }
                    // The total pre-VAT label is written whenever it exists, with no row check. It
                    // shows the stored figure even when no row has a vatcode.
                    var totalAmountWithoutVAT = (Label)report.FindControl("totalAmountWithoutVAT", true);
                    if (totalAmountWithoutVAT != null)
                    {
                        if (userCRMOption != null)
                        {
                            totalAmountWithoutVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.totalAmountWithoutVAT);
                        }
                        else {
                            // "{0:n0}" rounds to a whole number with group separators, so
                            // 1234567.6 prints as "1,234,568" under en-US. Some other totals use
                            // "#,0.##", which keeps up to two decimals.
                            totalAmountWithoutVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.totalAmountWithoutVAT);
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                // In the adjustment layout a zero or null total becomes "/".
                                // Elsewhere, string.Format turns a null total into empty text, and
                                // zero prints as "0".
                                if (_Invoice.totalAmountWithoutVAT == 0 || _Invoice.totalAmountWithoutVAT == null)
                                {
                                    totalAmountWithoutVAT.Text = "/";
                                }
                            }
                        }
                    }
                    // Groups matched by "/", "KCT", "X" or "KKKNT" carry no VAT, so their VAT
                    // label is the literal "0" rather than a formatted invoice field.
                    var xrlbAmountVATKC = (Label)report.FindControl("AmountVATKC", true);
                    if (xrlbAmountVATKC != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("/") || Convert.ToString(i.vatcode).StartsWith("KCT"))).Any())
                        {
                            // The literal "0" ignores user options and is not formatted.
                            xrlbAmountVATKC.Text = "0";
                        }
                        else
                        {
                            xrlbAmountVATKC.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                // Example: an invoice of type 5 with StyleAdjust 1, a row with
                                // vatcode "KCT" and a null AmountVATKC first gets "0" above and
                                // then "/" here.
                                if (_Invoice.AmountVATKC == 0 || _Invoice.AmountVATKC == null)
                                {
                                    xrlbAmountVATKC.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountVATX = (Label)report.FindControl("AmountVATX", true);
                    if (xrlbAmountVATX != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("X") || Convert.ToString(i.vatcode).StartsWith("KKKNT"))).Any())
                        {
                            xrlbAmountVATX.Text = "0";
                        }
                        else
                        {
                            xrlbAmountVATX.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountVATX == 0 || _Invoice.AmountVATX == null)
                                {
                                    xrlbAmountVATX.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountVAT0 = (Label)report.FindControl("AmountVAT0", true);
                    if (xrlbAmountVAT0 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("0")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountVAT0);
                            }
                            else
                            {
                                // Without options, the 0-rate VAT uses "{0:n0}" and shows whole
                                // numbers only, while its pre-VAT label above kept up to two
                                // decimals.
                                xrlbAmountVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountVAT0);
                            }
                        }
                        else
                        {
                            xrlbAmountVAT0.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountVAT0 == 0 || _Invoice.AmountVAT0 == null)
                                {
                                    xrlbAmountVAT0.Text = "/";
                                }
                            }
                        }
                    }
                    var xrlbAmountVAT5 = (Label)report.FindControl("AmountVAT5", true);
                    if (xrlbAmountVAT5 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("5")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountVAT5);
                            }
                            else {
                                xrlbAmountVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountVAT5);
                            }
                        }
                        else
                        {
                            xrlbAmountVAT5.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                // In the adjustment layout a non-zero AmountVAT5 is written again
                                // even when no row's vatcode starts with "5". This overrides the
                                // "/" set above, so the figure still shows when the rate appears
                                // only in the invoice totals. The same re-write follows for the
                                // 10% VAT, total VAT, with-VAT groups and total pay.
                                if (_Invoice.AmountVAT5 == 0 || _Invoice.AmountVAT5 == null)
                                {
                                    xrlbAmountVAT5.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountVAT5);
                                    }
                                    else {
                                        xrlbAmountVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountVAT5);
                                    }
                                }
                            }
                        }
                    }
                    var xrlbAmountVAT10 = (Label)report.FindControl("AmountVAT10", true);
                    if (xrlbAmountVAT10 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("10")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountVAT10);
                            }
                            else {
                                xrlbAmountVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountVAT10);
                            }
                        }
                        else
                        {
                            xrlbAmountVAT10.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountVAT10 == 0 || _Invoice.AmountVAT10 == null)
                                {
                                    xrlbAmountVAT10.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountVAT10);
                                    }
                                    else {
                                        xrlbAmountVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountVAT10);
                                    }
                                }
                            }
                        }
                    }
                    var totalAmountVAT = (Label)report.FindControl("totalAmountVAT", true);
                    if (totalAmountVAT != null)
                    {
                        if (userCRMOption != null)
                        {
                            // The total VAT label uses DecimalTotalAmount, while the QR text
                            // formats the same totalAmountVAT with DecimalTaxGTGT, so the two can
                            // show different decimals.
                            totalAmountVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.totalAmountVAT);
                        }
                        else {
                            totalAmountVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.totalAmountVAT);
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.totalAmountVAT == 0 || _Invoice.totalAmountVAT == null)
                                {
                                    totalAmountVAT.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        totalAmountVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTotalAmount)), _Invoice.totalAmountVAT);
                                    }
                                    else {
                                        totalAmountVAT.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.totalAmountVAT);
                                    }
                                }
                            }
                        }
                    }
                    // The with-VAT label for this group shows AmountWithoutVATKC, since the
                    // group's VAT is fixed at "0" above and the two figures coincide.
                    var xrlbAmountWithVATKC = (Label)report.FindControl("AmountWithVATKC", true);
                    if (xrlbAmountWithVATKC != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("/") || Convert.ToString(i.vatcode).StartsWith("KCT"))).Any())
                        {
                            if (userCRMOption != null)
                            {
                                // With options, the with-VAT figure for this group is formatted
                                // with DecimalTaxGTGT. Without options it keeps up to two
                                // decimals.
                                xrlbAmountWithVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithoutVATKC);
                            }
                            else {
                                xrlbAmountWithVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVATKC);
                            }
                        }
                        else
                        {
                            xrlbAmountWithVATKC.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithoutVATKC == 0 || _Invoice.AmountWithoutVATKC == null)
                                {
                                    xrlbAmountWithVATKC.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountWithVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithoutVATKC);
                                    }
                                    else {
                                        // In the adjustment layout the fallback switches to
                                        // "{0:n0}". Under en-US, 1500.75 prints as "1,500.75" from
                                        // the default step but as "1,501" after this re-write.
                                        xrlbAmountWithVATKC.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithoutVATKC);
                                    }
                                }
                            }
                        }
                    }
                    var xrlbAmountWithVATX = (Label)report.FindControl("AmountWithVATX", true);
                    if (xrlbAmountWithVATX != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && (Convert.ToString(i.vatcode).StartsWith("X") || Convert.ToString(i.vatcode).StartsWith("KKKNT"))).Any())
                        {
                            if (userCRMOption != null)
                            {
                                // Outside the adjustment layout, this with-VAT label shows
                                // AmountWithoutVATX. The adjustment re-write below tests and
                                // prints AmountWithVATX instead.
                                xrlbAmountWithVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithoutVATX);
                            }
                            else {
                                xrlbAmountWithVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithoutVATX);
                            }
                        }
                        else
                        {
                            xrlbAmountWithVATX.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                // Here the zero test and the printed figure both come from
                                // AmountWithVATX. A zero AmountWithVATX therefore gives "/" even
                                // when AmountWithoutVATX is non-zero.
                                if (_Invoice.AmountWithVATX == 0 || _Invoice.AmountWithVATX == null)
                                {
                                    xrlbAmountWithVATX.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountWithVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVATX);
                                    }
                                    else {
                                        xrlbAmountWithVATX.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:#,0.##}", _Invoice.AmountWithVATX);
                                    }
                                }
                            }
                        }
                    }
                    var xrlbAmountWithVAT0 = (Label)report.FindControl("AmountWithVAT0", true);
                    if (xrlbAmountWithVAT0 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("0")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                // With-VAT figures for the 0, 5 and 10 groups use DecimalTaxGTGT
                                // with options and "{0:n0}" without. Their pre-VAT labels use
                                // DecimalTotalAmount and "#,0.##".
                                xrlbAmountWithVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT0);
                            }
                            else {
                                xrlbAmountWithVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT0);
                            }
                        }
                        else
                        {
                            xrlbAmountWithVAT0.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithVAT0 == 0 || _Invoice.AmountWithVAT0 == null)
                                {
                                    xrlbAmountWithVAT0.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountWithVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT0);
                                    }
                                    else {
                                        xrlbAmountWithVAT0.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT0);
                                    }
                                }
                            }
                        }
                    }
                    var xrlbAmountWithVAT5 = (Label)report.FindControl("AmountWithVAT5", true);
                    if (xrlbAmountWithVAT5 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("5")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT5);
                            }
                            else {
                                xrlbAmountWithVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT5);
                            }
                        }
                        else
                        {
                            xrlbAmountWithVAT5.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithVAT5 == 0 || _Invoice.AmountWithVAT5 == null)
                                {
                                    xrlbAmountWithVAT5.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountWithVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT5);
                                    }
                                    else {
                                        xrlbAmountWithVAT5.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT5);
                                    }
                                }
                            }
                        }
                    }
                    var xrlbAmountWithVAT10 = (Label)report.FindControl("AmountWithVAT10", true);
                    if (xrlbAmountWithVAT10 != null)
                    {
                        if (_InvoiceItems.Where(i => !string.IsNullOrEmpty(i.vatcode) && Convert.ToString(i.vatcode).StartsWith("10")).Any())
                        {
                            if (userCRMOption != null)
                            {
                                xrlbAmountWithVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT10);
                            }
                            else {
                                xrlbAmountWithVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT10);
                            }
                        }
                        else
                        {
                            xrlbAmountWithVAT10.Text = "/";
                        }
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_Invoice.AmountWithVAT10 == 0 || _Invoice.AmountWithVAT10 == null)
                                {
                                    xrlbAmountWithVAT10.Text = "/";
                                }
                                else {
                                    if (userCRMOption != null)
                                    {
                                        xrlbAmountWithVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecimalTaxGTGT)), _Invoice.AmountWithVAT10);
                                    }
                                    else {
                                        xrlbAmountWithVAT10.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.AmountWithVAT10);
                                    }

                                }
                            }
                        }
                    }
                    var totalPay = (Label)report.FindControl("totalPay", true);
                    if (totalPay != null)
                    {
                        if (userCRMOption != null)
                        {
                            // Total pay uses DecmalTotalPay, the same setting the QR text uses for
                            // the total, so the two agree when options exist.
                            totalPay.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecmalTotalPay)), _Invoice.totalPay);
                        }
                        else {
                            totalPay.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.totalPay);
                        }
                        // Outside the adjustment layout, a zero total pay prints as a formatted
                        // zero rather than "/".
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                                {
                                    if (_Invoice.totalPay == 0 || _Invoice.totalPay == null)
                                    {
                                        totalPay.Text = "/";
                                    }
                                    else {
                                        if (userCRMOption != null)
                                        {
                                            totalPay.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(userCRMOption.DecmalTotalPay)), _Invoice.totalPay);
                                        }
                                        else {
                                            totalPay.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:n0}", _Invoice.totalPay);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Outside the adjustment layout the words are copied as they are. Null, empty
                    // and "Không đồng." all replace the template text unchanged.
                    var xrlbFinalAmountText = (Label)report.FindControl("xrlbFinalAmountText", true);
                    if (xrlbFinalAmountText != null)
                    {
                        if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                        {
                            if (_invoiceGTGTs.StyleAdjust == 1 || _invoiceGTGTs.StyleAdjust == 2)
                            {
                                // Null, empty and "Không đồng." all count as no amount and print
                                // "/" in the adjustment layout.
                                if (_Invoice.totalAmountWithVATInWords == null || _Invoice.totalAmountWithVATInWords == "" || _Invoice.totalAmountWithVATInWords == "Không đồng.")
                                {
                                    xrlbFinalAmountText.Text = "/";
                                }
                                else {
                                    xrlbFinalAmountText.Text = _Invoice.totalAmountWithVATInWords;
                                }
                            }else {
                                xrlbFinalAmountText.Text = _Invoice.totalAmountWithVATInWords;
                            }
                        }else {
                            xrlbFinalAmountText.Text = _Invoice.totalAmountWithVATInWords;
                        }
                    }
                    // PageInfo is used without a null check, so the template must contain it.
                    var xrlbPages = (Label)report.FindControl("PageInfo", true);
                    // Each call loads a new report, so _pageinfo_PrintOnPage is attached once to
                    // each rendered report. It runs as the PageInfo label is printed on a page.
                    xrlbPages.PrintOnPage += new PrintOnPageEventHandler(_pageinfo_PrintOnPage);

                    var xrlNguoiChuyenDoi = (Label)report.FindControl("xrlNguoiChuyenDoi", true);
                    if (xrlNguoiChuyenDoi != null)
                    {
                        // The two flags are applied in this order, so when both are set the
                        // conversion layout wins. When neither is set the template's own
                        // visibility stays.
                        if (_checkPDF) xrlNguoiChuyenDoi.Visible = false;
                        if (_checkPDFConvert) xrlNguoiChuyenDoi.Visible = true;
                    }
                    var xrlConvert = (Label)report.FindControl("xrlConvert", true);
                    if (xrlConvert != null)
                    {
                        if (_checkPDF) xrlConvert.Visible = false;
                        if (_checkPDFConvert) xrlConvert.Visible = true;
                    }
                    var xrlKyGhiRoHoTen = (Label)report.FindControl("xrlKyGhiRoHoTen", true);
                    if (xrlKyGhiRoHoTen != null)
                    {
                        if (_checkPDF) xrlKyGhiRoHoTen.Visible = false;
                        if (_checkPDFConvert) xrlKyGhiRoHoTen.Visible = true;
                    }
                    var xrlSiginFullName = (Label)report.FindControl("xrlSiginFullName", true);
                    if (xrlSiginFullName != null)
                    {
                        if (_checkPDF) xrlSiginFullName.Visible = false;
                        if (_checkPDFConvert) xrlSiginFullName.Visible = true;
                    }
                    var xrlbHChuyendoi = (Label)report.FindControl("xrlbHChuyendoi", true);
                    if (xrlbHChuyendoi != null)
                    {
                        if (_checkPDF) xrlbHChuyendoi.Text = "(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)";
                        // When both flags are set, this assignment runs last and the conversion
                        // heading is the one shown.
                        if (_checkPDFConvert) xrlbHChuyendoi.Text = "(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)";
                    }
                    var xrlbChuyenDoiDate = (Label)report.FindControl("xrlbChuyenDoiDate", true);
                    if (xrlbChuyenDoiDate != null)
                    {
                        if (_checkPDF) xrlbChuyenDoiDate.Visible = false;
                        if (_checkPDFConvert)
                        {
                            // Only the conversion flag makes the date label visible, and only then
                            // is its text replaced. With neither flag set, the template's
                            // visibility and text stay.
                            xrlbChuyenDoiDate.Visible = true;
                            // The conversion date falls back to the current time when no
                            // DateInvoiceConvert is stored.
                            if (_invoiceGTGTs.DateInvoiceConvert.HasValue)
                            {
                                // Here each '/' is literal text between separate placeholders, not
                                // a date separator, so the slashes stay fixed whatever the
                                // culture.
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", _invoiceGTGTs.DateInvoiceConvert.Value);
                            }
                            else {
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", DateTime.Now);
                            }
                        }
                    }
                    // The signature block depends only on isSign and on whether a signed XML is
                    // stored. It does not depend on _checkPDF or _checkPDFConvert.
                    if (Convert.ToBoolean(_invoiceGTGTs.isSign))
                    {
                        // The picture box is looked up before the signed-XML check but used only
                        // inside it.
                        var pictureBox_imageSign = (XRPictureBox)report.FindControl("pictureBox_imageSign", true);

                        // WPF Color.FromRgb gives alpha 255, so systemColor is an opaque (70, 70, 240)
                        // for System.Drawing.
                        var color = System.Windows.Media.Color.FromRgb(70, 70, 240);
                        var systemColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                        // The signature block is filled only when the invoice is flagged signed
                        // and a signed XML exists. Otherwise the template's placeholders are left
                        // as they are.
                        if (_ListInvoiceGTGTsXML.InvoiceXMLSign != null)
                        {
                            if (pictureBox_imageSign != null)
                            {
                                // The stamp image is the application's embedded sign resource, not
                                // anything read from the invoice.
                                pictureBox_imageSign.Image = global::DownloadCALVENIXInvoices.Properties.Resources.sign;
                                pictureBox_imageSign.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
                            }
                            var signby = (Label)report.FindControl("signby", true);
                            if (signby != null)
                            {
                                // string.Format with no arguments and no braces returns its format
                                // text, so these are fixed captions.
                                signby.Text = string.Format("Ðã được ký điện tử bởi");
                                // The Vietnamese caption is 11-point bold Times New Roman in the
                                // shared blue. The English caption below uses 9-point bold italic.
                                signby.Font = new Font("Times New Roman", 11, FontStyle.Bold);
                                signby.ForeColor = systemColor;
                                signby.TextAlignment = TextAlignment.MiddleCenter;
                            }
                            var signbyen = (Label)report.FindControl("signbyen", true);
                            if (signbyen != null)
                            {
                                signbyen.Text = string.Format("(Signed digitally by)");
                                signbyen.Font = new Font("Times New Roman", 9, FontStyle.Bold | FontStyle.Italic);
                                signbyen.ForeColor = systemColor;
                                signbyen.TextAlignment = TextAlignment.MiddleCenter;
                            }
                            var CNDigitalSigntures = (Label)report.FindControl("CNDigitalSigntures", true);
                            if (CNDigitalSigntures != null)
                            {
                                // The signer name falls back in this order: the invoice's own
                                // name, then the service's name, then the service's seller legal
                                // name.
                                if (!string.IsNullOrEmpty(_invoiceGTGTs.CNDigitalSigntures))
                                {
                                    CNDigitalSigntures.Text = _invoiceGTGTs.CNDigitalSigntures;
                                }
                                else {
                                    // _CRMIService is read only when the invoice has no signer
                                    // name of its own. Only in that case must it be non-null to
                                    // avoid NullReferenceException.
                                    if (!string.IsNullOrEmpty(_CRMIService.CNDigitalSigntures))
                                    {
                                        CNDigitalSigntures.Text = _CRMIService.CNDigitalSigntures;
                                    }
                                    else {
                                        CNDigitalSigntures.Text = _CRMIService.sellerLegalName;
                                    }
                                }

                                CNDigitalSigntures.Font = new Font("Times New Roman", 11, FontStyle.Bold);
                                CNDigitalSigntures.ForeColor = systemColor;
                                CNDigitalSigntures.TextAlignment = TextAlignment.MiddleCenter;

                            }
                            // The sign date is the invoice's issued date, not the time of signing.
                            // It calls .Value without a check, so it depends on InvoiceIssuedDate
                            // being stored or set by the QR step above.
                            DateTime _SignTime = _invoiceGTGTs.InvoiceIssuedDate.Value;
                            var DateSign = (Label)report.FindControl("DateSign", true);
                            if (DateSign != null)
                            {
                                // The '/' inside "{0:dd/MM/yyyy}" is the current culture's date
                                // separator, unlike the literal slashes in the conversion date.
                                DateSign.Text = "Ký ngày: " + string.Format("{0:dd/MM/yyyy}", _SignTime);
                                DateSign.Font = new Font("Times New Roman", 9, FontStyle.Bold);
                                DateSign.ForeColor = systemColor;
                                DateSign.TextAlignment = TextAlignment.MiddleCenter;
                            }
                            var xrMaXacThuc = (Label)report.FindControl("xrMaXacThuc", true);
                            if (xrMaXacThuc != null)
                            {
                                // The id is appended to whatever text the template already holds,
                                // so the template supplies the prefix.
                                xrMaXacThuc.Text = xrMaXacThuc.Text + _invoiceGTGTs.InvoiceGTGTId.ToString("N").ToUpper();
                            }

                        }
                    }
                    var xrInvoiceDesc = (Label)report.FindControl("InvoiceDesc", true);
                    if (xrInvoiceDesc != null)
                    {
                        // A lifted != with a null AdjustmentType is true for both tests, so an
                        // invoice with no type takes this branch and shows
                        // additionalReferenceDesc.
                        if (_invoiceGTGTs.AdjustmentType != 1 && _invoiceGTGTs.AdjustmentType != 0)
                        {
                            // additionalReferenceDesc is the default text. It is replaced for a
                            // replacement (type 3) or an adjustment (types 5 and 9) only when the
                            // related original invoice is found.
                            xrInvoiceDesc.Text = _invoiceGTGTs.additionalReferenceDesc;
                            if (_invoiceGTGTs.AdjustmentType == 3)
                            {
                                // The related invoice is looked up on the same server by this
                                // invoice's id. Its fields, not this invoice's, fill the reference
                                // text.
                                Entity.ListInvoiceGTGT _invoiceGTGTReplace = ControllerInvoice.GetInvoiceHasOriginalInvoiceNTSReplaceIdPassive(_CRMServerId, _invoiceGTGTs.InvoiceGTGTId);
                                if (_invoiceGTGTReplace != null)
                                {
                                    // InvoiceSeries must be at least 7 characters long, or
                                    // Substring throws ArgumentOutOfRangeException. The first
                                    // character is printed as the template number and the next six
                                    // as the series; for "ABCDEFG" that is "A" and "BCDEFG".
                                    // InvoiceNumber must have a value. A null DateCreate formats
                                    // as empty text, which gives ", ngày //".
                                    xrInvoiceDesc.Text = "Thay thế cho hóa đơn ký hiệu mẫu số: " + _invoiceGTGTReplace.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + _invoiceGTGTReplace.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + _invoiceGTGTReplace.InvoiceNumber.Value.ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceGTGTReplace.DateCreate);
                                }
                            }
                            else if (_invoiceGTGTs.AdjustmentType == 5 || _invoiceGTGTs.AdjustmentType == 9)
                            {
                                Entity.ListInvoiceGTGT _invoiceGTGTAdjust = ControllerInvoice.GetInvoiceHasOriginalInvoiceNTSAdjustIdPassive(_CRMServerId, _invoiceGTGTs.InvoiceGTGTId);
                                if (_invoiceGTGTAdjust != null)
                                {
                                    // The adjustment text has the same layout as the replacement
                                    // text above and the same requirements on InvoiceSeries,
                                    // InvoiceNumber and DateCreate.
                                    xrInvoiceDesc.Text = "Điều chỉnh cho hóa đơn ký hiệu mẫu số: " + _invoiceGTGTAdjust.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + _invoiceGTGTAdjust.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + _invoiceGTGTAdjust.InvoiceNumber.Value.ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceGTGTAdjust.DateCreate);
                                }
                            }
                        }
                        else
                        {
                            // Types 0 and 1 set empty text, which removes whatever the template's
                            // InvoiceDesc label held.
                            xrInvoiceDesc.Text = "";
                        }
                    }
                    // A cancelled invoice (type 7) gets the "ĐÃ HỦY" text, and a passive type 3
                    // invoice gets "BỊ THAY THẾ". The two are exclusive. The text is set on the
                    // same watermark object whose image was chosen earlier.
                    if (_invoiceGTGTs.AdjustmentType == 7)
                    {

                        // The cancelled mark is drawn diagonally in 45-point bold red Verdana,
                        // half transparent, behind the page content. The replaced mark below uses
                        // the same styling.
                        report.Watermark.Text = "ĐÃ HỦY";
                        report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        report.Watermark.Font = new System.Drawing.Font("Verdana", 45, System.Drawing.FontStyle.Bold);
                        report.Watermark.ForeColor = System.Drawing.Color.Red;
                        report.Watermark.TextTransparency = 50;
                        report.Watermark.ShowBehind = true;
                        report.Watermark.PageRange = "All";

                    }
                    else {
                        // PassiveInvoice must be exactly true. A type 3 invoice with null or false
                        // gets no text watermark.
                        if ((_invoiceGTGTs.AdjustmentType == 3) && (_invoiceGTGTs.PassiveInvoice == true))
                        {
                            report.Watermark.Text = "BỊ THAY THẾ";
                            report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                            report.Watermark.Font = new System.Drawing.Font("Verdana", 45, System.Drawing.FontStyle.Bold);
                            report.Watermark.ForeColor = System.Drawing.Color.Red;
                            report.Watermark.TextTransparency = 50;
                            report.Watermark.ShowBehind = true;
                            report.Watermark.PageRange = "All";
                        }
                    }
                    // Rows are post-processed in _xrTableDetail_BeforePrint only when the template
                    // has an xrTableDetail table.
                    var xrTableDetail = (XRTable)report.FindControl("xrTableDetail", true);
                    // This handler, like the PrintOnPage one, is attached to the freshly loaded
                    // report and runs only for this render.
                    if (xrTableDetail != null)
                        xrTableDetail.BeforePrint += new System.Drawing.Printing.PrintEventHandler(_xrTableDetail_BeforePrint);
                }
            }
        }
    }
}
