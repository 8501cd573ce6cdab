/*
 * Builds the printable layout for a single invoice by loading a stored report template and writing
 * values into its named controls. The data comes from server lookups made through
 * ControllerInvoice: the template, the invoice's XML record and, for replacement or adjustment
 * invoices, the related earlier invoice. Optional user options set the number of decimal places.
 * Every step works on the form's report field, which is replaced at the start of each call; the
 * method also sets CountItem and attaches the _pageinfo_PrintOnPage and _xrTableDetail_BeforePrint
 * handlers. Order matters: the discount and note rows must be added before the data source is
 * chosen, and the QR step can default the issue date that the signature step later casts.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraReports.UI;
using DownloadCALVENIXInvoices.Controller;
using System.IO.Compression;
using DownloadCALVENIXInvoices.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing;
using DownloadCALVENIXInvoices.Properties;
using DevExpress.XtraEditors.Controls;
using System.Net.Http;
using static DownloadCALVENIXInvoices.Controller.ControllerInvoice;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {

              /// <summary>
              /// Fills the invoice template for one invoice, covering header, seller, buyer, line
              /// items, totals, QR text, signature block, conversion labels and watermarks. The
              /// result is left in the form's report field. Nothing is drawn when the server
              /// returns no template file.
              /// </summary>
              private void GetDataInvoiceOneMayBay(ListInvoiceGTGTOne _invoiceGTGTOne,Guid _CRMServerId, CRMIService _CRMIService)
        {
            System.Globalization.CultureInfo _cultureViInfo = new System.Globalization.CultureInfo("vi-VN");
            // _usersCRMOption stays null when the invoice has no CRMOptions text. Every later
            // formatting step tests it and falls back to fixed format strings, so null is a normal
            // state here, not an error.
            UsersCRMOption _usersCRMOption = null;
            if (_invoiceGTGTOne.CRMOptions != null)
            {
                // StringtoCRMOptions turns the stored options text into an object whose decimal
                // settings drive three things: the number formats of the QR text, the item cells
                // and the totals labels.
                _usersCRMOption = ControllerInvoice.StringtoCRMOptions(_invoiceGTGTOne.CRMOptions);
            }
            // CRMServiceId must have a value, or .Value throws before any template lookup.
            Guid CRMServiceId = _invoiceGTGTOne.CRMServiceId.Value;
            string InvoiceIssuedDate = _invoiceGTGTOne.InvoiceIssuedDate.ToString();
            // The template is chosen by server and service, not by invoice, so invoices of one
            // service share one layout. A null result skips all rendering and leaves report as it
            // was before the call.
            CRMITemplateFile _CRMITemplateFile = ControllerInvoice.GetCRMITemplateFile(_CRMServerId, CRMServiceId );
            // The XML record is fetched before the template null check, so it is read even when no
            // template exists. A null record throws at the next statement, because its InvoiceInfo
            // is read at once.
            ListInvoiceGTGTOneXML _xml = ControllerInvoice.GetListInvoiceGTGTOneXML(_CRMServerId,
                                    _invoiceGTGTOne.InvoiceGTGTOneId);
            // The InvoiceInfo string holds header and totals; the item list is parsed separately
            // below. The line items become the report's data source.
            InvoiceInfo _invoiceInfo = ControllerInvoice.StringtoInvoiceInfo(_xml.InvoiceInfo);
            // The parsed list is the base item data. Later steps may append synthetic rows to this
            // same list before it, or a text copy of it, becomes the report's data source.
            List<InvoiceItemInfo> _listInvoiceItemInfo =
                ControllerInvoice.ListInvoiceItemInfoJsonToList(_xml.InvoiceItemInfo);
            // This list is only filled for the adjustment case (AdjustmentType 5 with StyleAdjust
            // 1 or 2), where every cell is pre-formatted as text.
            List<InvoiceItemInfoAdujst1> _listInvoiceItemInfoAdjust1 = new List<InvoiceItemInfoAdujst1>();
            // Everything that touches report sits inside this block. A missing template therefore
            // means only the lookups and parsing above run.
            if (_CRMITemplateFile != null)
            {
                // The stream exists only for the using block, and FromStream reads the whole
                // layout from it while the block is still open.
                using (MemoryStream ms = new MemoryStream(_CRMITemplateFile.TemplateFile))
                {
                    // The template is rebuilt from the stored bytes on every call, so control
                    // lookups and bindings below apply to a fresh report each time.
                    report = XtraReport.FromStream(ms, true);
                    // Every control lookup is null-checked because templates differ; a template
                    // without a given control simply leaves that field blank.
                    XRLabel labelMauSo = (XRLabel)report.FindControl("xrlbMauSoValue", true);
                    // Each FindControl result is cast directly. A control with the expected name
                    // but another type throws InvalidCastException instead of being skipped.
                    if (labelMauSo != null)
                    {
                        // templateCode and invoiceSeries are copied without a null test, unlike
                        // the buyer fields further down.
                        labelMauSo.Text = _invoiceInfo.templateCode;
                    }
                    // The series label is looked up by name like every other control, so renaming
                    // it in the template silently stops this value from appearing.
                    XRLabel labelKyHieu = (XRLabel)report.FindControl("xrlbKyHieuValue", true);
                    if (labelKyHieu != null)
                    {
                        labelKyHieu.Text = _invoiceInfo.invoiceSeries;
                    }
                    XRLabel labelSo = (XRLabel)report.FindControl("xrlbSoValue", true);
                    if (labelSo != null && _invoiceGTGTOne.InvoiceNumber != null)
                    {
                        // "D7" pads the number to seven digits, e.g. 42 becomes "0000042".
                        labelSo.Text = _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7");
                    }
                    // The flag is inverted: a false Logo value means the stored Base64 logo is
                    // drawn, and true clears the picture box.
                    if (!_CRMITemplateFile.Logo.Value)
                    {
                        // Reaching either branch means Logo held a value; a null flag would
                        // already have thrown at its .Value read.
                        XRPictureBox _pictureBoxLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (_pictureBoxLogo != null)
                        {
                            // LogoFile is decoded outside any try block. A null or malformed
                            // Base64 string stops the whole method with an exception, and the
                            // remaining labels stay unfilled.
                            _pictureBoxLogo.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(_CRMITemplateFile.LogoFile)));
                            // StretchImage fills the picture box's bounds without keeping the
                            // logo's aspect ratio.
                            _pictureBoxLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
                        }
                    }
                    else
                    {
                        XRPictureBox _pictureBoxLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (_pictureBoxLogo != null)
                        {
                            // Clearing the image also removes any logo that was saved into the
                            // template at design time.
                            _pictureBoxLogo.Image = null;
                        }
                    }
                    // The same inverted convention as the logo: false draws the Base64 background
                    // pattern as the page watermark image, and true removes it.
                    if (!_CRMITemplateFile.Blurred.Value)
                    {
                        // As with the logo, Blurred must hold a value, and a null or malformed
                        // PatternBlurredFile throws here without being caught.
                        report.Watermark.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(_CRMITemplateFile.PatternBlurredFile)));
                    }
                    else
                    {
                       // Setting the image to null drops any watermark picture that was stored
                       // with the template.
                       report.Watermark.Image = null;
                    }
                    // For V2-signed invoices, DateCreate is kept as stored. For all others it is
                    // overwritten with the issue date, so the date labels below show the issue
                    // date.
                    if (!string.IsNullOrEmpty(_invoiceGTGTOne.SignUSBTokenV) && _invoiceGTGTOne.SignUSBTokenV == "V2")
                    {
                    }
                    else
                    {
                        // This write goes to the invoice object that was passed in. Later reads of
                        // DateCreate in this method therefore see the issue date, even when that
                        // date is null.
                        _invoiceGTGTOne.DateCreate = _invoiceGTGTOne.InvoiceIssuedDate;
                    }
                    // Date label failures are swallowed so a bad template label never stops the
                    // rest of the invoice from rendering.
                    try
                    {
                        XRLabel labelNgay = (XRLabel)report.FindControl("xrlbDate", true);
                        // IsHoldDate is compared with == true, so a null flag is treated like
                        // false and DateCreate is used.
                        if (labelNgay != null)
                        {
                            // With IsHoldDate set, the issue date is shown; otherwise DateCreate
                            // is shown. Either falls back to today when null.
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                // Argument 0 is used three times, with dd, MM and yyyy. Day 5 of
                                // month 3 prints as "Ngày 05 Tháng 03 Năm " followed by the
                                // four-digit year and a trailing space.
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                    labelNgay.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                else
                                    labelNgay.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
                            }
                            else
                            {
                                // After the overwrite above, DateCreate equals InvoiceIssuedDate
                                // unless SignUSBTokenV is "V2", so both branches usually print the
                                // same date.
                                if (_invoiceGTGTOne.DateCreate != null)
                                    labelNgay.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                else
                                    labelNgay.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // The bilingual label has its own try block, so an exception from the
                    // Vietnamese-only label does not prevent this one from being filled.
                    try
                    {
                        // The bilingual date label keeps the wording style already in the
                        // template. If the label contains "date", "(date)" is kept; otherwise
                        // "(day)" is used.
                        XRLabel labelNgayEn = (XRLabel)report.FindControl("xrlbDateEN", true);
                        if (labelNgayEn != null)
                        {
                            // The date is picked by the same rule as the Vietnamese label: the
                            // issue date when IsHoldDate is true, otherwise DateCreate, and today
                            // when the chosen date is null.
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                {
                                    // The check reads the template's design-time text, so it must
                                    // run before that text is replaced.
                                    if (labelNgayEn.Text.Contains("date"))
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                    else
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                }
                                else
                                {
                                    // Contains is case-sensitive. A template text with "Date" but
                                    // no lowercase "date" selects the "(day)" wording.
                                    if (labelNgayEn.Text.Contains("date"))
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                    else
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                }

                            }
                            else
                            {
                                if (_invoiceGTGTOne.DateCreate != null)
                                {
                                    if (labelNgayEn.Text.Contains("date"))
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                    else
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                }
                                else
                                {
                                    if (labelNgayEn.Text.Contains("date"))
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                    else
                                    {
                                        labelNgayEn.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    // Seller name, tax code and address come from InvoiceInfo and are written
                    // without a null test, whatever the template held.
                    XRLabel _labelCompanyName = (XRLabel)report.FindControl("xrlbCompanyName", true);
                    if (_labelCompanyName != null)
                    {
                        _labelCompanyName.Text = _invoiceInfo.sellerLegalName;
                    }
                    // The seller tax code shown here is the same value that opens the QR text
                    // below.
                    XRLabel _labelCompanyTax = (XRLabel)report.FindControl("xrlbCompanyTaxValue", true);
                    if (_labelCompanyTax != null)
                    {
                        _labelCompanyTax.Text = _invoiceInfo.sellerTaxCode;
                    }
                    XRLabel _labelCompanyAddress = (XRLabel)report.FindControl("xrlbCompanyAddressValue", true);
                    if (_labelCompanyAddress != null)
                    {
                        _labelCompanyAddress.Text = _invoiceInfo.sellerAddressLine;
                    }
                    // The seller email, phone, fax and website are filled only when they have a
                    // value, so an empty one leaves the template's text.
                    if (_invoiceInfo.sellerEmail != "" && _invoiceInfo.sellerEmail != null)
                    {
                        XRLabel _labelCompanyEmail = (XRLabel)report.FindControl("xrlbEmail", true);
                        if (_labelCompanyEmail != null)
                        {
                            _labelCompanyEmail.Text = _invoiceInfo.sellerEmail;
                        }
                    }
                    if (_invoiceInfo.sellerPhoneNumber != "" && _invoiceInfo.sellerPhoneNumber != null)
                    {
                        // An empty phone number is skipped like a null one, so the template's
                        // placeholder stays. This stricter test applies to the email, phone, fax
                        // and website only.
                        XRLabel _labelCompanyPhone = (XRLabel)report.FindControl("xrlbCompanyPhoneValue", true);
                        if (_labelCompanyPhone != null)
                        {
                            _labelCompanyPhone.Text = _invoiceInfo.sellerPhoneNumber;
                        }
                    }
                    if (_invoiceInfo.sellerFax != "" && _invoiceInfo.sellerFax != null)
                    {
                        XRLabel _labelCompanyFax = (XRLabel)report.FindControl("xrlbCompanyFaxValue", true);
                        if (_labelCompanyFax != null)
                        {
                            _labelCompanyFax.Text = _invoiceInfo.sellerFax;
                        }
                    }
                    // The website label uses the short name xrlbWebsite, without the Value suffix
                    // most other seller labels carry.
                    if (_invoiceInfo.sellerWebsite != "" && _invoiceInfo.sellerWebsite != null)
                    {
                        XRLabel _labelWebsite = (XRLabel)report.FindControl("xrlbWebsite", true);
                        if (_labelWebsite != null)
                        {
                            _labelWebsite.Text = _invoiceInfo.sellerWebsite;
                        }
                    }
                    // The label is filled when either part is present, and a null part joins as
                    // empty text. Account "0123" with no bank name prints "0123 ", and a bank name
                    // alone gets a leading space.
                    if (_invoiceInfo.sellerBankAccount != null || _invoiceInfo.sellerBankName != null)
                    {
                        XRLabel _labelCompanyAccountValue = (XRLabel)report.FindControl("xrlbCompanyAccountValue", true);
                        if (_labelCompanyAccountValue != null)
                        {
                            // Account and bank name are joined with one space, e.g. "0123 ABC
                            // Bank".
                            _labelCompanyAccountValue.Text =
                                _invoiceInfo.sellerBankAccount+" "+ _invoiceInfo.sellerBankName;
                        }
                    }
                    // The four extra seller fields are each wrapped separately so that a failure
                    // in one does not skip the others.
                    try
                    {
                        // Only a null sellerInfoOther1 keeps the template's text. An empty string
                        // is still written and blanks the label, unlike the email and phone
                        // checks.
                        if (_invoiceInfo.sellerInfoOther1 != null)
                        {
                            XRLabel _labelSellerInfoOther1 = (XRLabel)report.FindControl("xrlbSellerInfoOther1", true);
                            if (_labelSellerInfoOther1 != null)
                            {
                                _labelSellerInfoOther1.Text =
                                    _invoiceInfo.sellerInfoOther1;
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // Same rule as the first extra field: only null leaves the template text
                        // in place.
                        if (_invoiceInfo.sellerInfoOther2 != null)
                        {
                            XRLabel _labelSellerInfoOther2 = (XRLabel)report.FindControl("xrlbSellerInfoOther2", true);
                            if (_labelSellerInfoOther2 != null)
                            {
                                _labelSellerInfoOther2.Text =
                                    _invoiceInfo.sellerInfoOther2;
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // The third extra field follows the same null-only rule in its own try
                        // block.
                        if (_invoiceInfo.sellerInfoOther3 != null)
                        {
                            XRLabel _labelSellerInfoOther3 = (XRLabel)report.FindControl("xrlbSellerInfoOther3", true);
                            if (_labelSellerInfoOther3 != null)
                            {
                                _labelSellerInfoOther3.Text =
                                    _invoiceInfo.sellerInfoOther3;
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                    try
                    {
                        // The fourth extra field is the last of the seller block; the buyer fields
                        // below use no try blocks at all.
                        if (_invoiceInfo.sellerInfoOther4 != null)
                        {
                            XRLabel _labelSellerInfoOther4 = (XRLabel)report.FindControl("xrlbSellerInfoOther4", true);
                            if (_labelSellerInfoOther4 != null)
                            {
                                _labelSellerInfoOther4.Text =
                                    _invoiceInfo.sellerInfoOther4;
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                    // Buyer fields are written only when non-null, so template placeholder text
                    // stays visible for missing values.
                    if (_invoiceInfo.buyerContactPersonName!=null)
                    {
                        XRLabel _labelConsumerName = (XRLabel)report.FindControl("xrlbConsumerValue", true);
                        if (_labelConsumerName != null)
                        {
                            _labelConsumerName.Text = _invoiceInfo.buyerContactPersonName;
                        }
                    }
                    // Buyer fields are tested only for null, not for empty. An empty
                    // buyerLegalName is still written and clears the label.
                    if (_invoiceInfo.buyerLegalName != null)
                    {
                        XRLabel _labelCustomerName = (XRLabel)report.FindControl("xrlbCusNameValue", true);
                        if (_labelCustomerName != null)
                        {
                            _labelCustomerName.Text = _invoiceInfo.buyerLegalName;
                        }
                    }

                    // The buyer tax code is independent of the seller's; an absent buyer code
                    // leaves whatever the template shows.
                    if (_invoiceInfo.buyerTaxCode != null)
                    {
                        XRLabel _labelCustomerTax = (XRLabel)report.FindControl("xrlbCusTaxValue", true);
                        if (_labelCustomerTax != null)
                        {
                            _labelCustomerTax.Text = _invoiceInfo.buyerTaxCode;
                        }
                    }

                    if (_invoiceInfo.buyerAddressLine != null)
                    {
                        XRLabel _labelCustomerAddress = (XRLabel)report.FindControl("xrlbCusAddressValue", true);
                        if (_labelCustomerAddress != null)
                        {
                            _labelCustomerAddress.Text = _invoiceInfo.buyerAddressLine;
                        }
                    }
                    // Phone and email for the buyer use the Cus prefix in their control names,
                    // separate from the seller's controls.
                    if (_invoiceInfo.buyerPhoneNumber != null)
                    {
                        XRLabel _labelCustomerPhone = (XRLabel)report.FindControl("xrlbCusPhoneValue", true);
                        if (_labelCustomerPhone != null)
                        {
                            _labelCustomerPhone.Text = _invoiceInfo.buyerPhoneNumber;
                        }
                    }
                    if (_invoiceInfo.buyerEmail != null)
                    {
                        XRLabel _labelCustomerEmail = (XRLabel)report.FindControl("xrlbCusEmailValue", true);
                        if (_labelCustomerEmail != null)
                        {
                            _labelCustomerEmail.Text = _invoiceInfo.buyerEmail;
                        }
                    }
                    // paymentMethodName sits among the buyer fields and follows the same null-only
                    // rule.
                    if (_invoiceInfo.paymentMethodName != null)
                    {
                        XRLabel _labelPayValue = (XRLabel)report.FindControl("xrlbCusPayValue", true);
                        if (_labelPayValue != null)
                        {
                            _labelPayValue.Text = _invoiceInfo.paymentMethodName;
                        }
                    }
                    // Only the buyer's account number is shown; there is no buyer bank-name
                    // concatenation like the seller's.
                    if (_invoiceInfo.buyerBankAccount != null)
                    {
                        XRLabel _labelCustomerAccountValue = (XRLabel)report.FindControl("xrlbCusAccountValue", true);
                        if (_labelCustomerAccountValue != null)
                        {
                            _labelCustomerAccountValue.Text = _invoiceInfo.buyerBankAccount;
                        }
                    }
                    if (_invoiceInfo.buyerInfoOther != null)
                    {
                        // This control is looked up by the name buyerInfoOther, without the xrlb
                        // prefix used by the other buyer labels.
                        XRLabel _labelCustomerInfoOther = (XRLabel)report.FindControl("buyerInfoOther", true);
                        if (_labelCustomerInfoOther != null)
                        {
                            _labelCustomerInfoOther.Text = _invoiceInfo.buyerInfoOther;
                        }
                    }

                    // The QR text requires an issue date and a number. Null values are replaced
                    // with today and 0 on the entity itself, so later code such as the sign date
                    // sees the substituted values.
                    XRBarCode _xrBarCodeMCCQT = (XRBarCode)report.FindControl("QrCode", true);
                    if (_xrBarCodeMCCQT != null)
                    {
                        // These defaults are written only when the QR control exists. A template
                        // without it leaves both values null for the steps that follow.
                        if (_invoiceGTGTOne.InvoiceIssuedDate == null)
                            _invoiceGTGTOne.InvoiceIssuedDate = DateTime.Now;
                        if (_invoiceGTGTOne.InvoiceNumber == null)
                            _invoiceGTGTOne.InvoiceNumber=0;
                        // Unsigned invoices get the summary fields only. Signed invoices also get
                        // "|Mã tra cứu : " followed by the invoice id in "N" form, uppercased (32
                        // hex digits, no dashes).
                        if (!Convert.ToBoolean(_invoiceGTGTOne.isSign))
                        {
                            // The QR text has seven "label : value" parts joined by semicolons:
                            // seller tax code, template code, series, the seven-digit number,
                            // total pay, VAT total, and the issue date as dd/MM/yyyy.
                            if (_usersCRMOption != null)
                            {
                                
                                // Amounts use the precision from the user options when present;
                                // otherwise "#,0.##" allows up to two decimals. All formatting
                                // uses CultureInfo.CurrentCulture, so separators follow the
                                // machine's culture, not the vi-VN object created above.
                                _xrBarCodeMCCQT.Text = "MST Người bán  : " + _invoiceInfo.sellerTaxCode + ";Mẫu số : " +
                                                 _invoiceInfo.templateCode
                                                  + ";Ký hiệu : " + _invoiceInfo.invoiceSeries + ";Số : " +
                                                  _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7")
                                                  + ";Tổng tiền TT : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              InvoiceUtils.generatedecimailFotmat(
                                                                  Convert.ToInt32(_usersCRMOption.DecmalTotalPay)),
                                                              _invoiceInfo.totalPay)
                                                  + ";Số tiền thuế : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              InvoiceUtils.generatedecimailFotmat(
                                                                  Convert.ToInt32(_usersCRMOption.DecimalTaxGTGT)),
                                                              _invoiceInfo.totalAmountVAT) + ";Ngày : " +
                                                  _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                
                                // Without user options, both amounts use "{0:#,0.##}". Under an
                                // English culture, 1234567.5 prints as "1,234,567.5" and 1000
                                // prints as "1,000" with no decimal part.
                                _xrBarCodeMCCQT.Text = "MST Người bán  : " + _invoiceInfo.sellerTaxCode + ";Mẫu số : " +
                                                 _invoiceInfo.templateCode
                                                   + ";Ký hiệu : " + _invoiceInfo.invoiceSeries + ";Số : " +
                                                    _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7")
                                                  + ";Tổng tiền TT : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              "{0:#,0.##}",
                                                              _invoiceInfo.totalPay)
                                                  + ";Số tiền thuế : " +
                                                             String.Format(CultureInfo.CurrentCulture,
                                                              "{0:#,0.##}",
                                                                  _invoiceInfo.totalAmountVAT) + ";Ngày : " +
                                                  _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                        }
                        else
                        {
                            // Convert.ToInt32 maps a null decimal setting to 0 before it reaches
                            // generatedecimailFotmat, so a missing setting still yields a format
                            // string.
                            if (_usersCRMOption != null)
                            {
                            
                                // The signed text is the unsigned text plus a suffix. The suffix
                                // is joined with "|" rather than ";", which sets it apart from the
                                // semicolon-joined summary fields.
                                _xrBarCodeMCCQT.Text = "MST Người bán  : " + _invoiceInfo.sellerTaxCode + ";Mẫu số : " +
                                                 _invoiceInfo.templateCode
                                                 + ";Ký hiệu : " + _invoiceInfo.invoiceSeries + ";Số : " +
                                                  _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7")
                                                  + ";Tổng tiền TT : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              InvoiceUtils.generatedecimailFotmat(
                                                                  Convert.ToInt32(_usersCRMOption.DecmalTotalPay)),
                                                             _invoiceInfo.totalPay)
                                                  + ";Số tiền thuế : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              InvoiceUtils.generatedecimailFotmat(
                                                                  Convert.ToInt32(_usersCRMOption.DecimalTaxGTGT)),
                                                              _invoiceInfo.totalAmountVAT) + ";Ngày : " +
                                                  _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") + "|Mã tra cứu : " +
                                                              _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                            else
                            {
                                
                                // Both signed variants append the same id suffix; only the number
                                // formats differ between them, just as in the unsigned pair.
                                _xrBarCodeMCCQT.Text = "MST Người bán  : " + _invoiceInfo.sellerTaxCode + ";Mẫu số : " +
                                                 _invoiceInfo.templateCode
                                                    + ";Ký hiệu : " + _invoiceInfo.invoiceSeries + ";Số : " +
                                                    _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7")
                                                  + ";Tổng tiền TT : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                              "{0:#,0.##}",
                                                              _invoiceInfo.totalPay)
                                                  + ";Số tiền thuế : " +
                                                  String.Format(CultureInfo.CurrentCulture,
                                                                  "{0:#,0.##}",
                                                                  _invoiceInfo.totalAmountVAT) + ";Ngày : " +
                                                  _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") + "|Mã tra cứu : " +
                                                              _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }


                        }
                    }
                    // The pagination page break is hidden so items flow without forced breaks.
                    XRPageBreak _xrpageBreakPaggination = (XRPageBreak)report.FindControl("pageBreakPagination", true);
                    // Only visibility changes, so the break stays in the template's layout but has
                    // no effect on the output.
                    if (_xrpageBreakPaggination != null)
                    {
                        _xrpageBreakPaggination.Visible = false;

                    }
                    // A positive totalDiscount is appended as an extra item row carrying the
                    // discount note, or "Chiết khấu" if there is none. It has no line number,
                    // quantity or price.
                    if (_invoiceInfo.totalDiscount > 0)
                    {
                        // The new Guid gives the synthetic row its own id, distinct from real
                        // items.
                        InvoiceItemInfo _chietkhau = new InvoiceItemInfo();
                        _chietkhau.InvoiceItemId = Guid.NewGuid();
                        // Null and empty notes both fall back to the fixed label. In both branches
                        // the discount amount goes into TotalAmountWithoutVat, so it appears in
                        // the amount column.
                        if (_invoiceInfo.DiscountNote != "" && _invoiceInfo.DiscountNote != null)
                        {
                            _chietkhau.itemName = _invoiceInfo.DiscountNote;
                            _chietkhau.TotalAmountWithoutVat = _invoiceInfo.totalDiscount;
                        }
                        else
                        {
                            _chietkhau.itemName = "Chiết khấu";
                            _chietkhau.TotalAmountWithoutVat = _invoiceInfo.totalDiscount;
                        }

                        // The row is added to the list that was parsed, so the discount row
                        // follows every real item and comes before the note row.
                        _listInvoiceItemInfo.Add(_chietkhau);
                    }
                    // A non-empty invoice note is appended after the discount row as a name-only
                    // row wrapped in parentheses, e.g. "(note)".
                    if (_invoiceInfo.invoiceNote != "" && _invoiceInfo.invoiceNote != null)
                    {
                        // The note row sets only an id and a name. Its numeric fields keep their
                        // defaults, which the adjustment branch below turns into "/" when they are
                        // null or zero.
                        InvoiceItemInfo _invoiceNote = new InvoiceItemInfo();
                        _invoiceNote.InvoiceItemId = Guid.NewGuid();
                        _invoiceNote.itemName = "(" + _invoiceInfo.invoiceNote + ")";
                        
                        // Because this row is added before the data source is chosen, it also
                        // counts toward CountItem.
                        _listInvoiceItemInfo.Add(_invoiceNote);
                    }
                    // For AdjustmentType 5 with StyleAdjust 1 or 2, every item is converted to
                    // text. Null, zero or empty values then print as "/" instead of blank or 0, so
                    // this branch must run after the discount and note rows are added.
                    if (_invoiceGTGTOne.AdjustmentType == 5)
                    {
                        // StyleAdjust values other than 1 and 2 fall through to the plain list, as
                        // does every other AdjustmentType.
                        if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                        {
                            // Every row is converted, including the discount and note rows, so
                            // their empty unit, quantity and price cells also print "/".
                            foreach (var item in _listInvoiceItemInfo)
                            {
                                InvoiceItemInfoAdujst1 _InvoiceItemInfoAdujst1 = new InvoiceItemInfoAdujst1();
                                // Id, line number and name are copied unchanged; only the other
                                // fields are tested and formatted.
                                _InvoiceItemInfoAdujst1.InvoiceItemId = item.InvoiceItemId;
                                _InvoiceItemInfoAdujst1.lineNumber = item.lineNumber;
                                _InvoiceItemInfoAdujst1.itemName = item.itemName;
                                // Null and empty unit names both print "/".
                                if (item.unitName == null || item.unitName == "")
                                {
                                    _InvoiceItemInfoAdujst1.unitName = "/";
                                }
                                else
                                {
                                    _InvoiceItemInfoAdujst1.unitName = item.unitName;
                                }
                                // Zero is treated like null, so a real quantity of 0 also shows
                                // "/".
                                if (item.Quantities == null || item.Quantities == 0)
                                {
                                    _InvoiceItemInfoAdujst1.Quantities = "/";
                                }
                                else
                                {
                                    // With user options, quantities take their places from
                                    // DecimalQuantities. The same choice between an option-driven
                                    // format and a fixed fallback repeats for price, amount,
                                    // discount, total and VAT below.
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.Quantities = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalQuantities)),
                                                                item.Quantities);
                                    }
                                    else
                                    {
                                        // The fallback format allows four decimals for quantity
                                        // and unit price, e.g. 1234.5 prints as "1,234.5" in an
                                        // English culture.
                                        _InvoiceItemInfoAdujst1.Quantities = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.####}", item.Quantities);
                                    }

                                }
                                // Price follows the quantity rule: 0 and null print "/". With no
                                // options, a price of 12500 prints "12,500" under an English
                                // culture.
                                if (item.unitPrice == null || item.unitPrice == 0)
                                {
                                    _InvoiceItemInfoAdujst1.unitPrice = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.unitPrice = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalPrice)),
                                                                item.unitPrice);
                                    }
                                    else
                                    {
                                        _InvoiceItemInfoAdujst1.unitPrice = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.####}", item.unitPrice);
                                    }
                                }

                                // VAT and discount percentages always use "{0:#,0.##}", even when
                                // user options exist, so 8.5 prints "8.5" and 10 prints "10".
                                if (item.vatPercentage == null || item.vatPercentage == 0)
                                {
                                    _InvoiceItemInfoAdujst1.vatPercentage = "/";
                                }
                                else
                                {
                                    _InvoiceItemInfoAdujst1.vatPercentage = String.Format(CultureInfo.CurrentCulture,
                                                            "{0:#,0.##}", item.vatPercentage);
                                }
                                // The line amount uses DecimalAmount here and in the binding
                                // below, while the totals label further down uses
                                // DecimalTotalAmount.
                                if (item.TotalAmountWithoutVat == null || item.TotalAmountWithoutVat == 0)
                                {
                                    _InvoiceItemInfoAdujst1.TotalAmountWithoutVat = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.TotalAmountWithoutVat = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalAmount)),
                                                                item.TotalAmountWithoutVat);
                                    }
                                    else
                                    {
                                        _InvoiceItemInfoAdujst1.TotalAmountWithoutVat = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.##}", item.TotalAmountWithoutVat);
                                    }
                                }
                                if (item.discountPercentage == null || item.discountPercentage == 0)
                                {
                                    _InvoiceItemInfoAdujst1.discountPercentage = "/";
                                }
                                else
                                {
                                    _InvoiceItemInfoAdujst1.discountPercentage = String.Format(CultureInfo.CurrentCulture,
                                                            "{0:#,0.##}", item.discountPercentage);
                                }
                                // With options, discountAmount takes its places from
                                // DecimalDiscount. Without options, "{0:#,0.##}" keeps at most two
                                // decimals, so 1500.456 prints "1,500.46".
                                if (item.discountAmount == null || item.discountAmount == 0)
                                {
                                    _InvoiceItemInfoAdujst1.discountAmount = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.discountAmount = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalDiscount)),
                                                                item.discountAmount);
                                    }
                                    else
                                    {
                                        _InvoiceItemInfoAdujst1.discountAmount = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.##}", item.discountAmount);
                                    }
                                }
                                // The line TotalAmount uses DecimalTotalAmount, the same setting
                                // as the totals label for the amount before tax.
                                if (item.TotalAmount == null || item.TotalAmount == 0)
                                {
                                    _InvoiceItemInfoAdujst1.TotalAmount = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.TotalAmount = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalTotalAmount)),
                                                                item.TotalAmount);
                                    }
                                    else
                                    {
                                        _InvoiceItemInfoAdujst1.TotalAmount = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.##}", item.TotalAmount);
                                    }
                                }

                                // Line VAT amounts share DecimalTaxGTGT with the VAT total label
                                // and the QR text.
                                if (item.vatAmount == null || item.vatAmount == 0)
                                {
                                    _InvoiceItemInfoAdujst1.vatAmount = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                    {
                                        _InvoiceItemInfoAdujst1.vatAmount = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalTaxGTGT)),
                                                                item.vatAmount);
                                    }
                                    else
                                    {
                                        _InvoiceItemInfoAdujst1.vatAmount = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0.##}", item.vatAmount);
                                    }
                                }
                                // vatcode and itemCode are plain strings, so only null and empty
                                // are tested and no formatting is applied.
                                if (item.vatcode == null || item.vatcode == "")
                                {
                                    _InvoiceItemInfoAdujst1.vatcode = "/";
                                }
                                else
                                {
                                    _InvoiceItemInfoAdujst1.vatcode = item.vatcode;
                                }

                                if (item.itemCode == null || item.itemCode == "")
                                {
                                    _InvoiceItemInfoAdujst1.itemCode = "/";
                                }
                                else
                                {
                                    _InvoiceItemInfoAdujst1.itemCode = item.itemCode;
                                }
                                // Rows are added in source order, so the text list keeps the item,
                                // discount and note order.
                                _listInvoiceItemInfoAdjust1.Add(_InvoiceItemInfoAdujst1);
                            }
                            // CountItem records the row count of whichever list becomes the data
                            // source, including the synthetic discount and note rows.
                            report.DataSource = _listInvoiceItemInfoAdjust1;
                            CountItem = _listInvoiceItemInfoAdjust1.Count();
                        }
                        else
                        {
                            // A StyleAdjust outside 1 and 2 binds the numeric list unchanged, so
                            // zero values print as formatted numbers instead of "/".
                            report.DataSource = _listInvoiceItemInfo;
                            CountItem = _listInvoiceItemInfo.Count();
                        }
                    }
                    else
                    {
                        // Non-adjustment invoices always bind the numeric list, and the format
                        // strings in the bindings below then do the formatting.
                        report.DataSource = _listInvoiceItemInfo;
                        CountItem = _listInvoiceItemInfo.Count();
                    }




                    // The cell lookups below are not null-checked. Every template must contain
                    // these cells, or the binding throws a NullReferenceException.
                    report.HorizontalContentSplitting = DevExpress.XtraPrinting.HorizontalContentSplitting.Smart;
                    //STT
                    XRTableCell _tableCellSTT = (XRTableCell)report.FindControl("xrTableCellSTT", true);
                    // A binding with a null data source reads from report.DataSource. Both item
                    // types expose lineNumber, itemName and unitName, so these three bindings work
                    // for either list.
                    _tableCellSTT.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "lineNumber") });
                    //Tên hàng hóa
                    XRTableCell _tableCellProduction = (XRTableCell)report.FindControl("xrTableCellProduction", true);
                    // itemName carries real product names as well as the discount label and the
                    // parenthesised note text.
                    _tableCellProduction.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "itemName") });
                    //Đơn vị tính
                    XRTableCell _tableCellUnitName = (XRTableCell)report.FindControl("xrTableCellUnitName", true);
                    _tableCellUnitName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitName") });
                    // The choice of format here must match the one used in the adjustment
                    // conversion, so a number looks the same whichever list is bound.
                    if (_usersCRMOption != null)
                    {
                        //Số lượng
                        XRTableCell _tableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        // The format string in the binding acts on numeric fields. In the
                        // adjustment branch the fields are already strings, so the pre-formatted
                        // text and the "/" markers pass through.
                        _tableCellQuantities.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantities", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_usersCRMOption.DecimalQuantities))) });
                        //Đơn giá
                        XRTableCell _tableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        // DecimalPrice sets the unit price places, as in the adjustment conversion
                        // above.
                        _tableCellUnitPrice.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitPrice", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_usersCRMOption.DecimalPrice))) });
                        //Thành tiền
                        XRTableCell _tableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        // The amount column binds TotalAmountWithoutVat, which is where the
                        // discount row stored its value.
                        _tableCellAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalAmountWithoutVat", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_usersCRMOption.DecimalAmount))) });
                    }
                    else
                    {
                        //Số lượng
                        XRTableCell _tableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        // Without options, quantity and unit price allow four decimals and the
                        // amount column two, the same fallbacks the adjustment conversion uses.
                        _tableCellQuantities.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantities", "{0:#,0.####}") });
                        //Đơn giá
                        XRTableCell _tableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        _tableCellUnitPrice.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitPrice", "{0:#,0.####}") });
                        //Thành tiền
                        XRTableCell _tableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        _tableCellAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalAmountWithoutVat", "{0:#,0.##}") });
                    }
                    //Thuế suất
                    XRLabel _labelTaxOne = (XRLabel)report.FindControl("xrTaxOne", true);

                    if (_labelTaxOne != null)
                    {
                        // OneVATTaxCode is shown as is. Only in the adjustment case is an empty
                        // code replaced by "/".
                        _labelTaxOne.Text = _invoiceInfo.OneVATTaxCode;
                        // The code was already written just above. In the adjustment case it is
                        // written again, or replaced by "/" when it is null or empty.
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                if (_invoiceInfo.OneVATTaxCode == null || _invoiceInfo.OneVATTaxCode == "")
                                {
                                    _labelTaxOne.Text = "/";
                                }
                                else
                                {
                                    _labelTaxOne.Text = _invoiceInfo.OneVATTaxCode;
                                }
                            }
                        }

                    }
                    //Cộng tiền thuế GTGT
                    XRLabel _labelTotalAmountVat = (XRLabel)report.FindControl("totalAmountVAT", true);

                    // The VAT total is first set by the general rule and, for adjusted invoices,
                    // written again below. The second write is the one that prints.
                    if (_labelTotalAmountVat != null)
                    {
                        // The tax codes "/" and "X" are printed in place of the VAT amount rather
                        // than a number.
                        if (_invoiceInfo.OneVATTaxCode == "/" || _invoiceInfo.OneVATTaxCode == "X")
                        {
                            _labelTotalAmountVat.Text = _invoiceInfo.OneVATTaxCode;
                        }
                        else
                        {
                            // String.Format renders a null argument as empty text, so outside the
                            // adjustment case a missing VAT total leaves the label blank.
                            if (_usersCRMOption != null)
                            {
                                _labelTotalAmountVat.Text = String.Format(CultureInfo.CurrentCulture,
                                                                InvoiceUtils.generatedecimailFotmat(
                                                                    Convert.ToInt32(_usersCRMOption.DecimalTaxGTGT)),
                                                                _invoiceInfo.totalAmountVAT);
                            }
                            else
                            {
                                // Totals use "{0:#,0}" when no user options exist, which rounds to
                                // whole units, e.g. 1234.6 prints as "1,235".
                                _labelTotalAmountVat.Text = String.Format(CultureInfo.CurrentCulture,
                                                            "{0:#,0}", _invoiceInfo.totalAmountVAT);
                            }
                        }
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // In the adjustment case, a null or zero VAT total shows "/".
                                // Otherwise the normal formatting is repeated, including the "/"
                                // or "X" code substitution.
                                if (_invoiceInfo.totalAmountVAT == null || _invoiceInfo.totalAmountVAT == 0)
                                {
                                    _labelTotalAmountVat.Text = "/";
                                }
                                else
                                {
                                    // The tax-code test comes after the zero test here. An
                                    // adjusted invoice with code "X" and zero VAT therefore prints
                                    // "/", not "X".
                                    if (_invoiceInfo.OneVATTaxCode == "/" || _invoiceInfo.OneVATTaxCode == "X")
                                {
                                    _labelTotalAmountVat.Text = _invoiceInfo.OneVATTaxCode;
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalAmountVat.Text = String.Format(CultureInfo.CurrentCulture,
                                                                    InvoiceUtils.generatedecimailFotmat(
                                                                        Convert.ToInt32(_usersCRMOption.DecimalTaxGTGT)),
                                                                    _invoiceInfo.totalAmountVAT);
                                }
                                else
                                {
                                    _labelTotalAmountVat.Text = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0}", _invoiceInfo.totalAmountVAT);
                                }
                                }
                                }

                            }
                        }
                    }
                    //Tiền trước thuế
                    XRLabel _labelTotalAmountWithoutVAT = (XRLabel)report.FindControl("totalAmountWithoutVAT", true);
                    // The amount before tax uses DecimalTotalAmount with options and whole units
                    // without them, so 999.6 prints "1,000".
                    if (_labelTotalAmountWithoutVAT != null)
                    {
                        if (_usersCRMOption != null)
                        {
                            _labelTotalAmountWithoutVAT.Text = String.Format(CultureInfo.CurrentCulture,
                                                            InvoiceUtils.generatedecimailFotmat(
                                                                Convert.ToInt32(_usersCRMOption.DecimalTotalAmount)),
                                                            _invoiceInfo.totalAmountWithoutVAT);
                        }
                        else
                        {
                            _labelTotalAmountWithoutVAT.Text = String.Format(CultureInfo.CurrentCulture,
                                                            "{0:#,0}", _invoiceInfo.totalAmountWithoutVAT);
                        }
                        // This adjustment block writes over the label set just above; the outer
                        // test runs only when the label exists.
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // As with VAT, an adjusted invoice with a null or zero amount
                                // before tax prints "/".
                                if (_invoiceInfo.totalAmountWithoutVAT == null || _invoiceInfo.totalAmountWithoutVAT == 0)
                                {
                                    _labelTotalAmountWithoutVAT.Text = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalAmountWithoutVAT.Text = String.Format(CultureInfo.CurrentCulture,
                                                                    InvoiceUtils.generatedecimailFotmat(
                                                                        Convert.ToInt32(_usersCRMOption.DecimalTotalAmount)),
                                                                    _invoiceInfo.totalAmountWithoutVAT);
                                }
                                else
                                {
                                    _labelTotalAmountWithoutVAT.Text = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0}", _invoiceInfo.totalAmountWithoutVAT);
                                }
                                }

                            }
                        }
                    }

                    // Tong tien thanh toan
                    XRLabel _labelTotalPay = (XRLabel)report.FindControl("totalPay", true);
                    // totalPay is formatted with DecmalTotalPay, the same setting used for the
                    // payable amount in the QR text.
                    if (_labelTotalPay != null)
                    {
                        if (_usersCRMOption != null)
                        {
                            _labelTotalPay.Text = String.Format(CultureInfo.CurrentCulture,
                                                            InvoiceUtils.generatedecimailFotmat(
                                                                Convert.ToInt32(_usersCRMOption.DecmalTotalPay)),
                                                            _invoiceInfo.totalPay);
                        }
                        else
                        {
                            _labelTotalPay.Text = String.Format(CultureInfo.CurrentCulture,
                                                            "{0:#,0}", _invoiceInfo.totalPay);
                        }

                        // As with the other totals, the adjustment rule is applied after the
                        // general formatting and takes precedence over it.
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // As with VAT, an adjusted invoice with a null or zero payable
                                // total prints "/".
                                if (_invoiceInfo.totalPay == null || _invoiceInfo.totalPay == 0)
                                {
                                    _labelTotalPay.Text = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalPay.Text = String.Format(CultureInfo.CurrentCulture,
                                                                    InvoiceUtils.generatedecimailFotmat(
                                                                        Convert.ToInt32(_usersCRMOption.DecmalTotalPay)),
                                                                    _invoiceInfo.totalPay);
                                }
                                else
                                {
                                    _labelTotalPay.Text = String.Format(CultureInfo.CurrentCulture,
                                                                "{0:#,0}", _invoiceInfo.totalPay);
                                }
                                }

                            }
                        }
                    }

                    // Tong tien khac
                    XRLabel _labelTotalOther = (XRLabel)report.FindControl("totalOther", true);
                    // totalOther follows the same two-pass pattern as the VAT total, with
                    // DecmalOther setting its places.
                    if (_labelTotalOther != null)
                    {
                        if (_usersCRMOption != null)
                        {
                            _labelTotalOther.Text = String.Format(CultureInfo.CurrentCulture,
                                                           InvoiceUtils.generatedecimailFotmat(
                                                               Convert.ToInt32(_usersCRMOption.DecmalOther)),
                                                           _invoiceInfo.totalOther);
                        }
                        else
                        {
                            _labelTotalOther.Text = String.Format(CultureInfo.CurrentCulture,
                                                           "{0:#,0}", _invoiceInfo.totalOther);
                        }
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // As with VAT, an adjusted invoice with a null or zero other total
                                // prints "/".
                                if (_invoiceInfo.totalOther == null || _invoiceInfo.totalOther == 0)
                                {
                                    _labelTotalOther.Text = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalOther.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   InvoiceUtils.generatedecimailFotmat(
                                                                       Convert.ToInt32(_usersCRMOption.DecmalOther)),
                                                                   _invoiceInfo.totalOther);
                                }
                                else
                                {
                                    _labelTotalOther.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   "{0:#,0}", _invoiceInfo.totalOther);
                                }
                                }

                            }
                        }
                    }

                    // Tong tien
                    XRLabel _labelTotalSerVice = (XRLabel)report.FindControl("totalService", true);
                    // totalService uses DecimalService, and a template without this label skips
                    // the block entirely.
                    if (_labelTotalSerVice != null)
                    {
                        if (_usersCRMOption != null)
                        {
                            _labelTotalSerVice.Text = String.Format(CultureInfo.CurrentCulture,
                                                           InvoiceUtils.generatedecimailFotmat(
                                                               Convert.ToInt32(_usersCRMOption.DecimalService)),
                                                           _invoiceInfo.totalService);
                        }
                        else
                        {
                            _labelTotalSerVice.Text = String.Format(CultureInfo.CurrentCulture,
                                                           "{0:#,0}", _invoiceInfo.totalService);
                        }
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // As with VAT, an adjusted invoice with a null or zero service
                                // total prints "/".
                                if (_invoiceInfo.totalService == null || _invoiceInfo.totalService == 0)
                                {
                                    _labelTotalSerVice.Text = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalSerVice.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   InvoiceUtils.generatedecimailFotmat(
                                                                       Convert.ToInt32(_usersCRMOption.DecimalService)),
                                                                   _invoiceInfo.totalService);
                                }
                                else
                                {
                                    _labelTotalSerVice.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   "{0:#,0}", _invoiceInfo.totalService);
                                }
                                }

                            }
                        }
                    }

                    // Tong tien
                    XRLabel _labelTotalPlanes = (XRLabel)report.FindControl("totalPlanes", true);
                    // totalPlanes uses DecmalPlanes and follows the same adjustment override as
                    // the other totals.
                    if (_labelTotalPlanes != null)
                    {
                        if (_usersCRMOption != null)
                        {
                            _labelTotalPlanes.Text = String.Format(CultureInfo.CurrentCulture,
                                                           InvoiceUtils.generatedecimailFotmat(
                                                               Convert.ToInt32(_usersCRMOption.DecmalPlanes)),
                                                           _invoiceInfo.totalPlanes);
                        }
                        else
                        {
                            _labelTotalPlanes.Text = String.Format(CultureInfo.CurrentCulture,
                                                           "{0:#,0}", _invoiceInfo.totalPlanes);
                        }
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // As with VAT, an adjusted invoice with a null or zero totalPlanes
                                // value prints "/".
                                if (_invoiceInfo.totalPlanes == null || _invoiceInfo.totalPlanes == 0)
                                {
                                    _labelTotalPlanes.Text = "/";
                                }
                                else
                                {
                                    if (_usersCRMOption != null)
                                {
                                    _labelTotalPlanes.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   InvoiceUtils.generatedecimailFotmat(
                                                                       Convert.ToInt32(_usersCRMOption.DecmalPlanes)),
                                                                   _invoiceInfo.totalPlanes);
                                }
                                else
                                {
                                    _labelTotalPlanes.Text = String.Format(CultureInfo.CurrentCulture,
                                                                   "{0:#,0}", _invoiceInfo.totalPlanes);
                                }
                                }

                            }
                        }

                    }
                    //Số tiền bằng chữ
                    XRLabel _labelFinalAmountText = (XRLabel)report.FindControl("xrlbFinalAmountText", true);

                    if (_labelFinalAmountText != null)
                    {
                        // The amount in words is copied as text, so no number format or culture
                        // applies to it.
                        _labelFinalAmountText.Text = _invoiceInfo.totalAmountWithVATInWords;
                        if (_invoiceGTGTOne.AdjustmentType == 5)
                        {
                            if (_invoiceGTGTOne.StyleAdjust == 1 || _invoiceGTGTOne.StyleAdjust == 2)
                            {
                                // In the adjustment case, a null or empty amount in words, or the
                                // exact zero phrase "Không đồng.", prints "/".
                                if (_invoiceInfo.totalAmountWithVATInWords == null || _invoiceInfo.totalAmountWithVATInWords == "" || _invoiceInfo.totalAmountWithVATInWords == "Không đồng.")
                                {
                                    _labelFinalAmountText.Text = "/";
                                }
                                else
                                {
                                    // Any other wording, including a non-zero amount, is shown
                                    // exactly as stored.
                                    _labelFinalAmountText.Text = _invoiceInfo.totalAmountWithVATInWords;
                                }

                            }
                        }
                    }

                    //Cai nay lay so trang nay de dau day
                    XRLabel _labelDisplayNumber = (XRLabel)report.FindControl("PageInfo", true);
                    // The page info label is required: the lookup is not null-checked, and its
                    // PrintOnPage handler supplies the page numbering.
                    _labelDisplayNumber.PrintOnPage += new DevExpress.XtraReports.UI.PrintOnPageEventHandler(_pageinfo_PrintOnPage);
                    // Each converter label is set by two independent checks. When both flags are
                    // true, the second check wins and the label is shown; when neither is true,
                    // the template's own visibility stays.
                    XRLabel _labelNguoiChuyenDoi = (XRLabel)report.FindControl("xrlNguoiChuyenDoi", true);
                    if (_labelNguoiChuyenDoi != null)
                    {
                        // The plain PDF hides the converter's signature labels and the converted
                        // PDF shows them, as the worker's _checkPDF and _checkPDFConvert say.
                        if (_checkPDF == true)
                            _labelNguoiChuyenDoi.Visible = false;
                        if (_checkPDFConvert == true)
                            _labelNguoiChuyenDoi.Visible = true;
                    }
                    // xrlConvert follows the same two-flag rule as the converter name label.
                    XRLabel _labelConvert = (XRLabel)report.FindControl("xrlConvert", true);
                    if (_labelConvert != null)
                    {
                        if (_checkPDF == true)
                            _labelConvert.Visible = false;
                        if (_checkPDFConvert == true)
                            _labelConvert.Visible = true;
                    }
                    // The signature-name caption is hidden or shown by the same flags, so the
                    // plain and converted copies differ only in these labels and the heading.
                    XRLabel _labelKyGhiRoHoTen = (XRLabel)report.FindControl("xrlKyGhiRoHoTen", true);
                    if (_labelKyGhiRoHoTen != null)
                    {
                        if (_checkPDF == true)
                            _labelKyGhiRoHoTen.Visible = false;
                        if (_checkPDFConvert == true)
                            _labelKyGhiRoHoTen.Visible = true;
                    }
                    XRLabel _labelSiginFullName = (XRLabel)report.FindControl("xrlSiginFullName", true);
                    if (_labelSiginFullName != null)
                    {
                        if (_checkPDF == true)
                            _labelSiginFullName.Visible = false;
                        if (_checkPDFConvert == true)
                            _labelSiginFullName.Visible = true;
                    }
                    // When neither flag is set, the heading keeps the template's design-time text.
                    XRLabel _labelbHChuyendoi = (XRLabel)report.FindControl("xrlbHChuyendoi", true);
                    if (_labelbHChuyendoi != null)
                    {
                        // The heading names the copy type.
                        if (_checkPDF == true)
                            _labelbHChuyendoi.Text = "(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)";
                        if (_checkPDFConvert == true)
                            _labelbHChuyendoi.Text = "(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)";
                    }
                    XRLabel _labelChuyenDoiDate = (XRLabel)report.FindControl("xrlbChuyenDoiDate", true);
                    if (_labelChuyenDoiDate != null)
                    {
                        if (_checkPDF == true)
                            _labelChuyenDoiDate.Visible = false;
                        if (_checkPDFConvert == true)
                        {
                            _labelChuyenDoiDate.Visible = true;
                            // The conversion date falls back to today when the invoice has no
                            // stored conversion date.
                            if (_invoiceGTGTOne.DateInvoiceConvert != null)
                            {
                                // The conversion date prints as "Ngày chuyển đổi dd/MM/yyyy " with
                                // a trailing space; day 7 of month 11 gives "07/11/" before the
                                // year.
                                _labelChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", _invoiceGTGTOne.DateInvoiceConvert.Value);
                            }
                            else
                            {
                                _labelChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", DateTime.Now);
                            }
                        }
                    }



                    // The signature block is only filled when the invoice is flagged as signed and
                    // signed XML exists. Otherwise the template's signature labels stay as
                    // designed.
                    if (Convert.ToBoolean(_invoiceGTGTOne.isSign))
                    {
                        // The picture box is looked up before the signed-XML check but is used
                        // only when InvoiceXMLSign is present.
                        XRPictureBox xrPictureBox_imageSign = (XRPictureBox)report.FindControl("pictureBox_imageSign", true);
                        // The colour is built as WPF RGB (alpha 255) and copied component by
                        // component into a GDI+ colour for the labels.
                        System.Windows.Media.Color referenceColor = System.Windows.Media.Color.FromRgb(70, 70, 240);

                        // One colour value is shared by all four signature labels below, so
                        // changing the RGB here restyles them together.
                        System.Drawing.Color systemColor = System.Drawing.Color.FromArgb(referenceColor.A, referenceColor.R, referenceColor.G, referenceColor.B);
                        if (_xml.InvoiceXMLSign!=null)
                        {
                            if (xrPictureBox_imageSign != null)
                            {
                                // Resources.sign is an image from the application's resources,
                                // drawn stretched to the box.
                                xrPictureBox_imageSign.Image = Resources.sign;
                                xrPictureBox_imageSign.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
                            }
                            XRLabel _labelSignBy = (XRLabel)report.FindControl("signby", true);
                            if (_labelSignBy != null)
                            {
                                _labelSignBy.Text = "Ðã được ký điện tử bởi";
                                // New Font objects are built on every call. The Vietnamese caption
                                // uses 11 pt bold; the English line below uses 9 pt bold italic.
                                _labelSignBy.Font = new System.Drawing.Font("Times New Roman", 11, System.Drawing.FontStyle.Bold);
                                _labelSignBy.ForeColor = systemColor;
                                _labelSignBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            }
                            XRLabel _labelSignByEn = (XRLabel)report.FindControl("signbyen", true);
                            if (_labelSignByEn != null)
                            {
                                _labelSignByEn.Text = "(Signed digitally by)";
                                _labelSignByEn.Font = new System.Drawing.Font("Times New Roman", 9, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
                                _labelSignByEn.ForeColor = systemColor;
                                _labelSignByEn.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            }
                            XRLabel _CNDigitalSigntures = (XRLabel)report.FindControl("CNDigitalSigntures", true);
                            if (_CNDigitalSigntures != null)
                            {
                                // The signer name falls back in order: the invoice's own value,
                                // then the service's value, then the service's seller legal name.
                                if (!string.IsNullOrEmpty(_invoiceGTGTOne.CNDigitalSigntures))
                                {
                                    // An empty string counts as missing at each step, so an empty
                                    // value on the invoice moves on to the service's value.
                                    _CNDigitalSigntures.Text = _invoiceGTGTOne.CNDigitalSigntures;
                                }
                                else
                                {
                                    // This fallback reads _CRMIService, so a null service throws
                                    // here when the invoice has no signer name of its own.
                                    if (!string.IsNullOrEmpty(_CRMIService.CNDigitalSigntures))
                                    {
                                        _CNDigitalSigntures.Text = _CRMIService.CNDigitalSigntures;
                                    }
                                    else
                                    {
                                        _CNDigitalSigntures.Text = _CRMIService.sellerLegalName;
                                    }
                                }
                                _CNDigitalSigntures.Font = new System.Drawing.Font("Times New Roman", 11, System.Drawing.FontStyle.Bold);
                                _CNDigitalSigntures.ForeColor = systemColor;
                                _CNDigitalSigntures.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            }
                            XRLabel _xrlbDateSign = (XRLabel)report.FindControl("DateSign", true);
                            // The cast cannot fail when the QR control exists, because the issue
                            // date was defaulted there; without that control a null issue date
                            // throws here.
                            DateTime signDate = (DateTime)_invoiceGTGTOne.InvoiceIssuedDate;
                            if (_xrlbDateSign != null)
                            {
                                // The "/" in this date format is the current culture's date
                                // separator, not a fixed character. Under a culture that uses "/",
                                // day 5 of month 3 gives "05/03/" followed by the year.
                                _xrlbDateSign.Text = "Ký ngày: " + String.Format("{0:dd/MM/yyyy}", signDate);
                                _xrlbDateSign.Font = new System.Drawing.Font("Times New Roman", 9, System.Drawing.FontStyle.Bold);
                                _xrlbDateSign.ForeColor = systemColor;
                                _xrlbDateSign.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                            }
                            // This label is filled only for signed invoices with signed XML;
                            // otherwise it keeps its design-time caption alone.
                            XRLabel _labelMaXacThuc = (XRLabel)report.FindControl("xrMaXacThuc", true);
                            if (_labelMaXacThuc != null)
                            {
                                // The id is appended to the template's existing text, so the
                                // label's design-time caption acts as its prefix.
                                _labelMaXacThuc.Text = _labelMaXacThuc.Text + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                        }

                    }
                    // The description label is filled for every invoice whose template has it,
                    // signed or not.
                    XRLabel _xrlInvoiceDesc = (XRLabel)report.FindControl("InvoiceDesc", true);
                    if (_xrlInvoiceDesc != null)
                    {
                        // Types 0 and 1 clear the description. Every other type starts from
                        // additionalReferenceDesc, which types 3, 5 and 9 may replace with
                        // generated text.
                        if (_invoiceGTGTOne.AdjustmentType != 1 && _invoiceGTGTOne.AdjustmentType != 0)
                       
                        {
                            _xrlInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;

                            // For type 3 the text refers to the replaced invoice, and for types 5
                            // and 9 to the adjusted one. If the lookup returns nothing, the stored
                            // reference description is used.
                            if (_invoiceGTGTOne.AdjustmentType == 3)
                            {
                                // The lookup returns the invoice that this one replaced.
                                // Substring(1, 6) takes exactly six characters, so series
                                // "ABCDEFGH" shows "A" and "BCDEFG" and drops "H".
                                ListInvoiceGTGTOne _invoiceGTGTOneReplace = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneIReplacedPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (_invoiceGTGTOneReplace != null)
                                {
                                    // The series is split as its first character plus the next
                                    // six. A series shorter than seven characters makes Substring
                                    // throw, and InvoiceNumber must have a value.
                                    _xrlInvoiceDesc.Text = "Thay thế cho hóa đơn ký hiệu mẫu số: " +
                                    _invoiceGTGTOneReplace.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " +
                                    _invoiceGTGTOneReplace.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " +
                                    _invoiceGTGTOneReplace.InvoiceNumber.Value.ToString("D7") +
                                    string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceGTGTOneReplace.DateCreate);
                                }
                                else
                                {
                                    // A null lookup result keeps the value that was already
                                    // written above.
                                    _xrlInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                            else if(_invoiceGTGTOne.AdjustmentType == 5 || _invoiceGTGTOne.AdjustmentType == 9)
                            {
                                // Types 5 and 9 share the adjustment wording, with the same series
                                // split, seven-digit number and DateCreate date as the replacement
                                // text.
                                ListInvoiceGTGTOne _invoiceGTGTOneAdjust = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneAdjustIdPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (_invoiceGTGTOneAdjust != null)
                                {
                                    _xrlInvoiceDesc.Text = "Điều chỉnh cho hóa đơn ký hiệu mẫu số: " +
                                    _invoiceGTGTOneAdjust.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " +
                                    _invoiceGTGTOneAdjust.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " +
                                    _invoiceGTGTOneAdjust.InvoiceNumber.Value.ToString("D7") +
                                    string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceGTGTOneAdjust.DateCreate);
                                }
                                else
                                {
                                    _xrlInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                           

                        }
                        else
                        {
                            // An empty string hides any design-time reference text on original
                            // invoices.
                            _xrlInvoiceDesc.Text = "";
                        }

                    }
                    // Type 7 gets a red diagonal "ĐÃ HỦY" text watermark on all pages. This
                    // replaces any background pattern only if the text draws over it; ShowBehind
                    // keeps it behind content.
                    if (_invoiceGTGTOne.AdjustmentType == 7)
                    {
                        // Type 7 is tested first, so a type 7 invoice never gets the replacement
                        // watermark.
                        report.Watermark.Text = "ĐÃ HỦY";
                        report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        report.Watermark.Font = new Font("Verdana", 45, FontStyle.Bold);
                        report.Watermark.ForeColor = Color.Red;
                        // A TextTransparency of 50 leaves the red text partly see-through, and
                        // PageRange "All" applies it to every page.
                        report.Watermark.TextTransparency = 50;
                        report.Watermark.ShowBehind = true;
                        report.Watermark.PageRange = "All";
                    }
                    else
                    {
                        // A type 3 invoice flagged PassiveInvoice gets the "BỊ THAY THẾ" watermark
                        // with the same styling.
                        if (_invoiceGTGTOne.AdjustmentType == 3 && _invoiceGTGTOne.PassiveInvoice == true)
                        {
                            report.Watermark.Text = "BỊ THAY THẾ";
                            report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                            report.Watermark.Font = new Font("Verdana", 45, FontStyle.Bold);
                            report.Watermark.ForeColor = Color.Red;
                            report.Watermark.TextTransparency = 50;
                            report.Watermark.ShowBehind = true;
                            report.Watermark.PageRange = "All";
                        }
                    }
                    // The detail table is looked up last, and _xrTableDetail_BeforePrint runs for
                    // it each time the table prints.
                    XRTable xrTableDetail = (XRTable)report.FindControl("xrTableDetail", true);
                    // The detail table is required; the handler is attached on each fresh report.
                    // A missing table throws here after everything else is filled.
                    xrTableDetail.BeforePrint += _xrTableDetail_BeforePrint;
                 
                }
            }
        }



    }
}
