/*
 * Builds the printable form of one stored invoice. It loads a report layout saved for the
 * invoice's service and writes the invoice's data into the layout's named controls. The one method
 * reads the invoice's options, the template and the stored XML record through ControllerInvoice.
 * It then fills, in a fixed order, the header, seller, buyer, lookup code, totals, item lines,
 * signature block, description and watermark. Its results go to the form's report field and
 * CountItem, and it reads the form's _checkPDF and _checkPDFConvert flags and attaches two form
 * handlers to the new report. The lookup-code step writes a default date into the invoice object,
 * and the signing block reads that date later, so those steps have to stay in this order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using DevExpress.XtraBars;
using System.Security.Cryptography;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using static DownloadCALVENIXInvoices.Controller.ControllerInvoice;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills the report template stored for the invoice's service with one invoice's data and
        /// item lines, and leaves the result in the report field. If no template file is stored,
        /// the report field is left unchanged and no items are bound.
        /// </summary>
        private void GetDataInvoiceOne(ListInvoiceGTGTOne _invoiceGTGTOne, Guid _CRMServerId, CRMIService _CRMIService)
        {
            // All amounts are formatted with Vietnamese culture, where the group separator is "."
            // and the decimal separator is ",". For example, 1234567.5 with "{0:#,0.##}" prints as
            // 1.234.567,5.
            System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("vi-VN");
            // Stays null when the invoice has no stored options. Every amount format below then
            // falls back to a fixed pattern instead of the configured number of decimals.
            UsersCRMOption _oUsersCRMOption = null;
            // The stored options are converted once, and the same object is then read by every
            // amount format below. Each of its decimal settings (DecimalDiscount, DecimalTaxGTGT,
            // DecmalTotalPay and the others) controls one group of fields.
            if (_invoiceGTGTOne.CRMOptions != null)
            {
                _oUsersCRMOption = ControllerInvoice.StringtoCRMOptions(_invoiceGTGTOne.CRMOptions);
            }

            //lấy file mẫu hóa đơn theo hóa đơn
            Guid CRMServiceId = _invoiceGTGTOne.CRMServiceId.Value;
            // Calling ToString on a nullable DateTime that has no value gives an empty string, not
            // an exception.
            string date = _invoiceGTGTOne.InvoiceIssuedDate.ToString();
            // The template is looked up by service, not by invoice, so every invoice of the same
            // service prints with the same layout.
            CRMITemplateFile _CRMITemplateFile = ControllerInvoice.GetCRMITemplateFile(_CRMServerId, CRMServiceId);
            // The stored XML record is needed for the header data, the item lines and, further
            // down, the signature check. The code dereferences it right away, so a missing record
            // throws here.
            ListInvoiceGTGTOneXML _itemXML = ControllerInvoice.GetListInvoiceGTGTOneXML(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);

            // InvoiceInfo supplies the header and the totals. The per-invoice record supplies the
            // number, the dates, the signing state and the adjustment state.
            InvoiceInfo _invoiceInfo = ControllerInvoice.StringtoInvoiceInfo(_itemXML.InvoiceInfo);
            // This list is changed further down: the discount line is removed or nulled, and extra
            // lines for discount, other cost, service fee and note are appended before it is
            // bound.
            List<InvoiceItemInfo> _invoiceItemInfo = ControllerInvoice.ListInvoiceItemInfoJsonToList(_itemXML.InvoiceItemInfo);
            // This is filled only for adjustment invoices of style 1 or 2, where every column is
            // preformatted as text so that empty values show as "/".
            List<InvoiceItemInfoAdujst1> lsInvoiceItemInfoAdujst1 = new List<InvoiceItemInfoAdujst1>();
            
            // Nothing below runs without a template, and no exception is raised in that case.
            if (_CRMITemplateFile != null)
            {
                //load template file to report Item
                using (MemoryStream ms = new MemoryStream(_CRMITemplateFile.TemplateFile))
                {
                    // Replaces the form's report field. The handlers attached further down belong
                    // to this new instance only.
                    report = XtraReport.FromStream(ms, true);
                    // Every control is looked up by name through the whole report tree. A template
                    // without that name simply skips the field, so templates can leave out any
                    // control.
                    XRLabel xrlbMauSoValue = (XRLabel)report.FindControl("xrlbMauSoValue", true);
                    // The template code and series come from the InvoiceInfo decoded from the XML
                    // record, while the number below comes from the invoice record, so the header
                    // mixes the two sources.
                    if (xrlbMauSoValue != null)
                    {
                        xrlbMauSoValue.Text = _invoiceInfo.templateCode;
                    }

                    //Kyhieu
                    XRLabel xrlbKyHieuValue = (XRLabel)report.FindControl("xrlbKyHieuValue", true);
                    if (xrlbKyHieuValue != null)
                    {
                        xrlbKyHieuValue.Text = _invoiceInfo.invoiceSeries;
                    }

                    //So
                    XRLabel xrlbSoValue = (XRLabel)report.FindControl("xrlbSoValue", true);
                    // The number is padded to seven digits, so 42 prints as "0000042". An
                    // unnumbered invoice leaves the template text as it is.
                    if (xrlbSoValue != null && _invoiceGTGTOne.InvoiceNumber != null)
                    {
                        // D7 sets a minimum of seven digits and never cuts a number short, so
                        // 12345678 still prints with all eight digits.
                        xrlbSoValue.Text = _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7");
                    }

                    //Logo
                    if (_CRMITemplateFile.Logo.Value == false)
                    {
                        // A Logo flag of false loads the stored Base64 logo into the picture box,
                        // and a flag of true clears the box. Logo.Value throws when the flag
                        // itself is null, and nothing catches that here.
                        XRPictureBox xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            // The stream is not disposed because the image loaded from it can
                            // still need it while it is in use.
                            xrptLogo.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(_CRMITemplateFile.LogoFile)));
                            // StretchImage makes the logo fill the whole box, so a logo of another
                            // shape is stretched to the box's proportions rather than cropped.
                            xrptLogo.Sizing = ImageSizeMode.StretchImage;
                        }
                    }
                    else
                    {
                        XRPictureBox xrptLogo = (XRPictureBox)report.FindControl("xrptLogo", true);
                        if (xrptLogo != null)
                        {
                            // Clearing the image also removes any picture the template itself
                            // carried in this box, so with the flag set no logo prints at all.
                            xrptLogo.Image = null;
                        }
                    }

                    //Nendo
                    if (_CRMITemplateFile.Blurred.Value == false)
                    {
                        // The same false-means-load rule applies to the background pattern.
                        // PatternBlurredFile is Base64 text, decoded to bytes and then to the
                        // image used as the report's watermark image.
                        report.Watermark.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(_CRMITemplateFile.PatternBlurredFile)));
                    }
                    else
                    {
                        // Setting the image to null removes any watermark image that came with the
                        // template. The text watermark set at the end for cancelled or replaced
                        // invoices is a separate property and is not affected by this.
                        report.Watermark.Image = null;
                    }
                    //Ngay thanhg
                    try
                    {
                        // Any exception in this block, for example .Value on a null date in the
                        // fallback branch, leaves the label with its template text, and the rest
                        // of the report still fills.
                        XRLabel xrlbDate = (XRLabel)report.FindControl("xrlbDate", true);
                        if (xrlbDate != null)
                        {
                            // With IsHoldDate set, the issued date is preferred and the creation
                            // date is the fallback. Otherwise the order is reversed.
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                {
                                    // dd and MM always give two digits, so a day of 5 in month 3
                                    // prints as Ngày 05 Tháng 03, followed by the four-digit year.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                }
                                else
                                {
                                    // Reached when IsHoldDate is set but no issued date is stored.
                                    // If DateCreate is null as well, .Value throws and the catch
                                    // below ends the block silently.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                }
                            }
                            else
                            {
                                // IsHoldDate of false or null both land here, because the nullable
                                // comparison with true fails for null. The creation date is then
                                // preferred.
                                if (_invoiceGTGTOne.DateCreate != null)
                                {
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                }
                                else
                                {
                                    // Reached only when no creation date is stored. A null issued
                                    // date throws here and is swallowed by the catch.
                                    xrlbDate.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    

                    //ngay tieng an
                    try
                    {
                        // The English-captioned date repeats the Vietnamese date choice with
                        // captions in parentheses. It has its own try, so a failure here doesn't
                        // undo the Vietnamese label, and the reverse holds too.
                        XRLabel xrlbDateEN = (XRLabel)report.FindControl("xrlbDateEN", true);
                        if (xrlbDateEN != null)
                        {
                            if (_invoiceGTGTOne.IsHoldDate == true)
                            {
                                if (_invoiceGTGTOne.InvoiceIssuedDate != null)
                                {
                                    // This check reads the template's own text before it is
                                    // overwritten, so it has to come before the assignment.
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        // The check is an ordinal, case-sensitive Contains, so a
                                        // template text with "Date" but not "date" gets the (day)
                                        // caption.
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                }
                                else
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        // This is the held-date fallback. With no issued date
                                        // stored, the creation date is printed, and the caption is
                                        // still picked from the template text.
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                }
                            }
                            else
                            {
                                // Without a held date the creation date is tried first. The
                                // caption choice between (date) and (day) works as in the held
                                // branch.
                                if (_invoiceGTGTOne.DateCreate != null)
                                {
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.DateCreate.Value);
                                    }
                                }
                                else
                                {
                                    // Reached only when no creation date exists. The issued date
                                    // is used instead, and a null value throws into the catch
                                    // below.
                                    if (xrlbDateEN.Text.Contains("date"))
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                    else
                                    {
                                        xrlbDateEN.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", _invoiceGTGTOne.InvoiceIssuedDate.Value);
                                    }
                                    
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    //Bên bán
                    //Tên công ty
                    XRLabel xrlbCompanyName = (XRLabel)report.FindControl("xrlbCompanyName", true);
                    // The seller's name, tax code and address are written whenever the control
                    // exists. A null value still replaces the template text instead of keeping it.
                    if (xrlbCompanyName != null)
                    {
                        xrlbCompanyName.Text = _invoiceInfo.sellerLegalName;
                    }

                    //Mã số thuế
                    XRLabel xrlbCompanyTaxValue = (XRLabel)report.FindControl("xrlbCompanyTaxValue", true);
                    if (xrlbCompanyTaxValue != null)
                    {
                        xrlbCompanyTaxValue.Text = _invoiceInfo.sellerTaxCode;
                    }

                    //Địa chỉ
                    XRLabel xrlbCompanyAddressValue = (XRLabel)report.FindControl("xrlbCompanyAddressValue", true);
                    if (xrlbCompanyAddressValue != null)
                    {
                        xrlbCompanyAddressValue.Text = _invoiceInfo.sellerAddressLine;
                    }
                    //Email
                    if (_invoiceInfo.sellerEmail != "" && _invoiceInfo.sellerEmail != null)
                    {
                        // The optional seller fields (email, phone, fax, website) are written only
                        // when the value is neither null nor empty. Otherwise the label keeps
                        // whatever text the template gave it.
                        XRLabel xrlbEmail = (XRLabel)report.FindControl("xrlbEmail", true);
                        if (xrlbEmail != null)
                        {
                            xrlbEmail.Text = _invoiceInfo.sellerEmail;
                        }
                    }
                    //Số điện thoại
                    if (_invoiceInfo.sellerPhoneNumber != "" && _invoiceInfo.sellerPhoneNumber != null)
                    {
                        XRLabel xrlbCompanyPhoneValue = (XRLabel)report.FindControl("xrlbCompanyPhoneValue", true);
                        if (xrlbCompanyPhoneValue != null)
                        {
                            xrlbCompanyPhoneValue.Text = _invoiceInfo.sellerPhoneNumber;
                        }
                    }

                    //Số fax
                    if (_invoiceInfo.sellerFax != "" && _invoiceInfo.sellerFax != null)
                    {
                        XRLabel xrlbCompanyFaxValue = (XRLabel)report.FindControl("xrlbCompanyFaxValue", true);
                        if (xrlbCompanyFaxValue != null)
                        {
                            xrlbCompanyFaxValue.Text = _invoiceInfo.sellerFax;
                        }
                    }
                    //Website
                    if (_invoiceInfo.sellerWebsite != "" && _invoiceInfo.sellerWebsite != null)
                    {
                        XRLabel xrlbWebsite = (XRLabel)report.FindControl("xrlbWebsite", true);
                        if (xrlbWebsite != null)
                        {
                            xrlbWebsite.Text = _invoiceInfo.sellerWebsite;
                        }
                    }
                    //Thông tin STK
                    if (_invoiceInfo.sellerBankAccount != null || _invoiceInfo.sellerBankName != null)
                    {
                        // The label is written when either part is present. A null part joins as
                        // an empty string, so an account of 123 with no bank name prints as "123 "
                        // with a trailing space.
                        XRLabel xrlbCompanyAccountValue = (XRLabel)report.FindControl("xrlbCompanyAccountValue", true);
                        if (xrlbCompanyAccountValue != null)
                        {
                            xrlbCompanyAccountValue.Text = _invoiceInfo.sellerBankAccount + " " + _invoiceInfo.sellerBankName;
                        }
                    }

                    //Thông tin khác
                    try
                    {
                        // A control with this name that is not an XRLabel makes the cast throw.
                        // The try keeps that from stopping the rest of the fill, and the label is
                        // then simply not written.
                        if (_invoiceInfo.sellerInfoOther1 != null)
                        {
                            XRLabel xrlbSellerInfoOther1 = (XRLabel)report.FindControl("xrlbSellerInfoOther1", true);
                            if (xrlbSellerInfoOther1 != null)
                            {
                                xrlbSellerInfoOther1.Text = _invoiceInfo.sellerInfoOther1;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    // The second extra seller line has the same null test and the same try guard,
                    // independent of the first.
                    try
                    {
                        if (_invoiceInfo.sellerInfoOther2 != null)
                        {
                            XRLabel xrlbSellerInfoOther2 = (XRLabel)report.FindControl("xrlbSellerInfoOther2", true);
                            if (xrlbSellerInfoOther2 != null)
                            {
                                xrlbSellerInfoOther2.Text = _invoiceInfo.sellerInfoOther2;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    // The third extra seller line is guarded the same way, so a failure in any one
                    // of them skips only that line.
                    try
                    {
                        if (_invoiceInfo.sellerInfoOther3 != null)
                        {
                            XRLabel xrlbSellerInfoOther3 = (XRLabel)report.FindControl("xrlbSellerInfoOther3", true);
                            if (xrlbSellerInfoOther3 != null)
                            {
                                xrlbSellerInfoOther3.Text = _invoiceInfo.sellerInfoOther3;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    // The fourth and last extra seller line follows the same pattern.
                    try
                    {
                        if (_invoiceInfo.sellerInfoOther4 != null)
                        {
                            XRLabel xrlbSellerInfoOther4 = (XRLabel)report.FindControl("xrlbSellerInfoOther4", true);
                            if (xrlbSellerInfoOther4 != null)
                            {
                                xrlbSellerInfoOther4.Text = _invoiceInfo.sellerInfoOther4;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    
                    //Bên mua
                    if (_invoiceInfo.buyerContactPersonName != null)
                    {
                        // Buyer fields are written only when the value is non-null. Unlike the
                        // seller's optional fields, an empty string still overwrites the template
                        // text.
                        XRLabel xrlbConsumer = (XRLabel)report.FindControl("xrlbConsumerValue", true);
                        if (xrlbConsumer != null)
                        {
                            xrlbConsumer.Text = _invoiceInfo.buyerContactPersonName;
                        }
                    }
                    //Bên mua
                    if (_invoiceInfo.buyerLegalName != null)
                    {
                        // The buyer's legal name goes to xrlbCusNameValue, which is a different
                        // label from the contact person above.
                        XRLabel xrlbCusNameValue = (XRLabel)report.FindControl("xrlbCusNameValue", true);
                        if (xrlbCusNameValue != null)
                        {
                            xrlbCusNameValue.Text = _invoiceInfo.buyerLegalName;
                        }
                    }
                    
                    //Ma So Thue
                    if (_invoiceInfo.buyerTaxCode != null)
                    {
                        XRLabel xrlbCusTaxValue = (XRLabel)report.FindControl("xrlbCusTaxValue", true);
                        if (xrlbCusTaxValue != null)
                        {
                            xrlbCusTaxValue.Text = _invoiceInfo.buyerTaxCode;
                        }
                    }

                    //Dia chi
                    if (_invoiceInfo.buyerAddressLine != null)
                    {
                        XRLabel xrlbCusAddressValue = (XRLabel)report.FindControl("xrlbCusAddressValue", true);
                        if (xrlbCusAddressValue != null)
                        {
                            xrlbCusAddressValue.Text = _invoiceInfo.buyerAddressLine;
                        }
                    }

                    //Sdt
                    if (_invoiceInfo.buyerPhoneNumber != null)
                    {
                        XRLabel xrlbCusPhoneValue = (XRLabel)report.FindControl("xrlbCusPhoneValue", true);
                        if (xrlbCusPhoneValue != null)
                        {
                            xrlbCusPhoneValue.Text = _invoiceInfo.buyerPhoneNumber;
                        }
                    }
                    //Email
                    if (_invoiceInfo.buyerEmail != null)
                    {
                        XRLabel xrlbCusEmailValue = (XRLabel)report.FindControl("xrlbCusEmailValue", true);
                        if (xrlbCusEmailValue != null)
                        {
                            xrlbCusEmailValue.Text = _invoiceInfo.buyerEmail;
                        }
                    }

                    //HTTT
                    if (_invoiceInfo.paymentMethodName != null)
                    {
                        // The payment method name prints as stored. No code-to-name mapping
                        // happens here.
                        XRLabel xrlbCusPayValue = (XRLabel)report.FindControl("xrlbCusPayValue", true);
                        if (xrlbCusPayValue != null)
                        {
                            xrlbCusPayValue.Text = _invoiceInfo.paymentMethodName;
                        }
                    }
                    
                    //STK
                    if (_invoiceInfo.buyerBankAccount != null)
                    {
                        // When an account is present, it is written on its own, without the bank
                        // name that the seller's account line adds.
                        XRLabel xrlbCusAccountValue = (XRLabel)report.FindControl("xrlbCusAccountValue", true);
                        if (xrlbCusAccountValue != null)
                        {
                            xrlbCusAccountValue.Text = _invoiceInfo.buyerBankAccount;
                        }
                    }
                    else
                    {
                        XRLabel xrlbCusAccountValue = (XRLabel)report.FindControl("xrlbCusAccountValue", true);
                        if (xrlbCusAccountValue != null)
                        {
                            xrlbCusAccountValue.Text = _invoiceInfo.buyerBankAccount;
                        }
                    }

                    //Thong Tin khác
                    if (_invoiceInfo.buyerInfoOther != null)
                    {
                        // When no other-info value exists, the label is cleared, so placeholder
                        // text in the template never reaches the printout.
                        XRLabel xrlbCusInfoOrther = (XRLabel)report.FindControl("xrlbCusInfoOrther", true);
                        if (xrlbCusInfoOrther != null)
                        {
                            xrlbCusInfoOrther.Text = _invoiceInfo.buyerInfoOther;
                        }
                    }
                    else
                    {
                        XRLabel xrlbCusInfoOrther = (XRLabel)report.FindControl("xrlbCusInfoOrther", true);
                        if (xrlbCusInfoOrther != null)
                        {
                            xrlbCusInfoOrther.Text = "";
                        }
                    }

                    //Tra cuu hoa don
                    XRBarCode xrbcTraCuu = (XRBarCode)report.FindControl("QrCode", true);
                    // The lookup text joins seven fields with semicolons in a fixed order: seller
                    // tax code, template code, series, number, total payable, tax amount and date.
                    // The two cases below differ only in how the amounts are formatted.
                    if (xrbcTraCuu != null)
                    {
                        // This writes defaults back into the invoice object itself. Later code
                        // that uses InvoiceIssuedDate, such as the signing date, sees today's date
                        // when no date was stored. An unnumbered invoice shows up as "0000000".
                        if (!_invoiceGTGTOne.InvoiceIssuedDate.HasValue)
                        {
                            // DateTime.Now carries the time as well, but only the dd/MM/yyyy part
                            // is used in the text below and in the signing date.
                            _invoiceGTGTOne.InvoiceIssuedDate = DateTime.Now;
                        }
                        if (!_invoiceGTGTOne.InvoiceNumber.HasValue)
                        {
                            // Setting 0 is what keeps the InvoiceNumber.Value calls below from
                            // throwing for an unnumbered invoice.
                            _invoiceGTGTOne.InvoiceNumber = 0;
                        }
                        // A null isSign converts to false, so only signed invoices add "|Mã tra
                        // cứu :" followed by the record id as 32 uppercase hex digits with no
                        // dashes.
                        if (!Convert.ToBoolean(_invoiceGTGTOne.isSign))
                        {
                            // With options present, the payable total uses DecmalTotalPay and the
                            // tax uses DecimalTaxGTGT, the same settings as the totalPay and
                            // totalAmountVAT labels further down.
                            if(_oUsersCRMOption != null)
                            {
                                xrbcTraCuu.Text =
                                "MST Người bán  : " + _invoiceInfo.sellerTaxCode +
                                ";Mẫu số : " + _invoiceInfo.templateCode +
                                ";Ký hiệu : " + _invoiceInfo.invoiceSeries +
                                ";Số : " + _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7") +
                                ";Tổng tiền TT : " + string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecmalTotalPay)), _invoiceInfo.totalPay) +
                                ";Số tiền thuế : " + string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTaxGTGT)), _invoiceInfo.totalAmountVAT) +
                                ";Ngày : " + _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                // Without options, {0:#,0.##} keeps up to two decimals and drops
                                // trailing zeros, so a payable total of 1100000.50 appears as
                                // 1.100.000,5 with vi-VN separators.
                                xrbcTraCuu.Text =
                                "MST Người bán  : " + _invoiceInfo.sellerTaxCode +
                                ";Mẫu số : " + _invoiceInfo.templateCode +
                                ";Ký hiệu : " + _invoiceInfo.invoiceSeries +
                                ";Số : " + _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7") +
                                ";Tổng tiền TT : " + string.Format(cul, "{0:#,0.##}", _invoiceInfo.totalPay) +
                                ";Số tiền thuế : " + string.Format(cul, "{0:#,0.##}", _invoiceInfo.totalAmountVAT) +
                                ";Ngày : " + _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy");
                            }
                        }
                        else
                        {
                            // Signed invoices get the same fields, then a vertical bar, then the
                            // lookup part. The bar separates the lookup part from the
                            // semicolon-separated invoice data.
                            if (_oUsersCRMOption != null)
                            {
                                xrbcTraCuu.Text =
                                "MST Người bán  : " + _invoiceInfo.sellerTaxCode +
                                ";Mẫu số : " + _invoiceInfo.templateCode +
                                ";Ký hiệu : " + _invoiceInfo.invoiceSeries +
                                ";Số : " + _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7") +
                                ";Tổng tiền TT : " + string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecmalTotalPay)), _invoiceInfo.totalPay) +
                                ";Số tiền thuế : " + string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTaxGTGT)), _invoiceInfo.totalAmountVAT) +
                                ";Ngày : " + _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") +
                                "|Mã tra cứu : " + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                            else
                            {
                                xrbcTraCuu.Text =
                                "MST Người bán  : " + _invoiceInfo.sellerTaxCode +
                                ";Mẫu số : " + _invoiceInfo.templateCode +
                                ";Ký hiệu : " + _invoiceInfo.invoiceSeries +
                                ";Số : " + _invoiceGTGTOne.InvoiceNumber.Value.ToString("D7") +
                                ";Tổng tiền TT : " + string.Format(cul, "{0:#,0.##}", _invoiceInfo.totalPay) +
                                ";Số tiền thuế : " + string.Format(cul, "{0:#,0.##}", _invoiceInfo.totalAmountVAT) +
                                ";Ngày : " + _invoiceGTGTOne.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy") +
                                "|Mã tra cứu : " + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                        }
                    }

                    //Page lý
                    XRPageBreak pageBreakPagination = (XRPageBreak)report.FindControl("pageBreakPagination", true);
                    // Hiding the forced page break lets the item lines flow across pages instead
                    // of splitting at a fixed position.
                    if (pageBreakPagination != null)
                    {
                        pageBreakPagination.Visible = false;
                    }

                    //Ví tri thứ 7			Tổng tiền chiết khấu thương mại
                    decimal? totalDiscountPrice = 0;
                    // The value starts at 0 so that the subtraction for totalSellingAmount leaves
                    // the total unchanged when no discount line is found or when this template
                    // slot is missing.
                    XRLabel totalServiceCoVAT = (XRLabel)report.FindControl("totalServiceCoVAT", true);
                    // The search for the discount line runs only inside this check. A template
                    // without totalServiceCoVAT therefore keeps a style 0 line in the item list
                    // with its amount still on the line.
                    if (totalServiceCoVAT != null)
                    {
                        // Adjustment type 5 with style 1 shows "/" in every total slot. The same
                        // rule appears again at each total further down.
                        if (_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            // For this adjustment style the item list isn't searched, so lines
                            // with StyleAdjust 0, 1 or 2 all stay as they are.
                            totalServiceCoVAT.Text = "/";
                        }
                        else
                        {
                            // "0" is what remains when no item has StyleAdjust 0, 1 or 2. The
                            // first matching item below overwrites it.
                            totalServiceCoVAT.Text = "0";
                            // Only the first item with StyleAdjust 0, 1 or 2 is used, and the loop
                            // stops right after it. That makes it safe to remove the item while
                            // looping, because nothing more is read from the list after the
                            // Remove. An item with style 0 is dropped from the lines. An item with
                            // style 1 or 2 stays but loses its amount, so its amount is printed
                            // only in this total slot.
                            foreach (var item in _invoiceItemInfo)
                            {
                                if(item.StyleAdjust == 0)
                                {
                                    // The line's pre-VAT amount is kept for the subtraction
                                    // further down. A null amount makes totalDiscountPrice null,
                                    // and the selling total then prints empty.
                                    totalDiscountPrice = item.TotalAmountWithoutVat;
                                    if (_oUsersCRMOption != null)
                                    {
                                        // DecimalDiscount sets the decimals for this slot. The
                                        // fallback {0:#,0} rounds to a whole number, so 1500.6
                                        // prints as 1.501.
                                        totalServiceCoVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), item.TotalAmountWithoutVat);
                                    }
                                    else
                                    {
                                        totalServiceCoVAT.Text = string.Format(cul, "{0:#,0}", item.TotalAmountWithoutVat);
                                    }    
                                    // Removing the line changes the list that is later bound to
                                    // the report, so this line never appears in the item table.
                                    _invoiceItemInfo.Remove(item);
                                    break;
                                }
                                else if(item.StyleAdjust == 1 || item.StyleAdjust == 2)
                                {
                                    totalDiscountPrice = item.TotalAmountWithoutVat;
                                    if (_oUsersCRMOption != null)
                                    {
                                        totalServiceCoVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), item.TotalAmountWithoutVat);
                                    }
                                    else
                                    {
                                        totalServiceCoVAT.Text = string.Format(cul, "{0:#,0}", item.TotalAmountWithoutVat);
                                    }
                                    // Nulling the amount leaves the line in the table with an
                                    // empty amount cell. For adjustment styles 1 and 2, the
                                    // conversion below turns that null into "/".
                                    item.TotalAmountWithoutVat = null;
                                    break;
                                }    
                            }    
                        }
                        
                    }

                    //Ví trí thứ 5		Tổng giá dịch vụ ko có thuế
                    XRLabel totalSellingAmount = (XRLabel)report.FindControl("totalSellingAmount", true);
                    if (totalSellingAmount != null)
                    {
                        // Example: a pre-discount total of 1,000,000 and a discount line of
                        // 100,000 gives 900,000 here. If either value is null, the result is null
                        // and formats as an empty string.
                        if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            totalSellingAmount.Text = "/";
                        }
                        else
                        {
                            if (_oUsersCRMOption != null)
                            {
                                // The selling total uses the DecimalDiscount decimals, not
                                // DecimalTotalAmount, so it follows the same precision as the
                                // discount slot above.
                                totalSellingAmount.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), _invoiceInfo.totalAmountWithoutVATDiscount - totalDiscountPrice);
                            }
                            else
                            {
                                // Without options the difference is rounded to a whole number. For
                                // example, 900000.4 prints as 900.000.
                                totalSellingAmount.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalAmountWithoutVATDiscount - totalDiscountPrice);
                            }    
                        }  
                    }

                    //Ví trí mới insert		Total Tổng tiền khuyến mại
                    if (_invoiceInfo.totalDiscount != null)
                    {
                        // The discount line is created in any case, but it is added to the items
                        // only when the template has no totalDiscount slot. With the slot, the
                        // amount prints there and the line is discarded.
                        InvoiceItemInfo _itemDiscount = new InvoiceItemInfo();
                        // Each added line gets a new Guid, so it has an id of its own like the
                        // stored lines.
                        _itemDiscount.InvoiceItemId = Guid.NewGuid();
                        XRLabel totalDiscount = (XRLabel)report.FindControl("totalDiscount", true);
                        if (totalDiscount != null)
                        {
                            if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                            {
                                totalDiscount.Text = "/";
                            }
                            else
                            {
                                if (_oUsersCRMOption != null)
                                {
                                    totalDiscount.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), _invoiceInfo.totalDiscount);
                                }
                                else
                                {
                                    totalDiscount.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalDiscount);
                                }    
                            }    
                        }
                        else
                        {
                            // A zero discount adds no line, so the item table shows a discount
                            // only when there is an actual amount.
                            if (_invoiceInfo.totalDiscount != 0 && _invoiceInfo.totalDiscount != null)
                            {
                                // DiscountNote becomes the line text when it is set. Otherwise the
                                // fixed caption Chiết khấu is used, and the amount is the same in
                                // both cases.
                                if (_invoiceInfo.DiscountNote != "" && _invoiceInfo.DiscountNote != null)
                                {
                                    _itemDiscount.itemName = _invoiceInfo.DiscountNote;
                                    _itemDiscount.TotalAmountWithoutVat = _invoiceInfo.totalDiscount;
                                }
                                else
                                {
                                    _itemDiscount.itemName = "Chiết khấu";
                                    _itemDiscount.TotalAmountWithoutVat = _invoiceInfo.totalDiscount;
                                }
                                // Added lines go after the stored items, so they print at the end
                                // of the table, ahead of the other-cost, service-fee and note
                                // lines appended below.
                                _invoiceItemInfo.Add(_itemDiscount);
                            }
                        }
                    }
                    else
                    {
                        // This repeats the outer null test. A template slot then shows "0", or "/"
                        // for adjustment style 1.
                        if (_invoiceInfo.totalDiscount == null)
                        {
                            XRLabel totalDiscount = (XRLabel)report.FindControl("totalDiscount", true);
                            if (totalDiscount != null)
                            {
                                // "0" is written first and then replaced by "/" for adjustment
                                // style 1, which gives the same result as the other total slots.
                                totalDiscount.Text = "0";
                                if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                                {
                                    totalDiscount.Text = "/";
                                }    
                            }    
                        }    
                    }

                    //Total Tổng tiền Chi phí khác
                    if (_invoiceInfo.totalOther != 0 && _invoiceInfo.totalOther != null)
                    {
                        // Other cost has no template slot of its own, so any nonzero value always
                        // becomes an item line named Chi phí khác with only a name and a pre-VAT
                        // amount.
                        InvoiceItemInfo _itemOrther = new InvoiceItemInfo();
                        _itemOrther.InvoiceItemId = Guid.NewGuid();
                        _itemOrther.itemName = "Chi phí khác";
                        _itemOrther.TotalAmountWithoutVat = _invoiceInfo.totalOther;
                        _invoiceItemInfo.Add(_itemOrther);
                    }

                    //Ví trí khác		Tổng phí dịch vụ
                    if (_invoiceInfo.totalService != null)
                    {
                        // The service fee works like the discount: it goes to the totalService
                        // slot when the template has one and becomes an item line otherwise.
                        // Unlike the other totals, this slot gets no "/" for adjustment style 1.
                        InvoiceItemInfo _itemService = new InvoiceItemInfo();
                        _itemService.InvoiceItemId = Guid.NewGuid();
                        XRLabel totalService = (XRLabel)report.FindControl("totalService", true);
                        if (totalService != null)
                        {
                            if (_oUsersCRMOption != null)
                            {
                                // The service fee shares the DecimalDiscount setting. Without
                                // options it is rounded to a whole number.
                                totalService.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), _invoiceInfo.totalService);
                            }
                            else
                            {
                                totalService.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalService);
                            }
                        }
                        else
                        {
                            // A zero fee adds no line, so only a real fee appears among the items.
                            if (_invoiceInfo.totalService != 0)
                            {
                                _itemService.itemName = "Phí dịch vụ";
                                _itemService.TotalAmountWithoutVat = _invoiceInfo.totalService;
                                _invoiceItemInfo.Add(_itemService);
                            }
                        }
                    }
                    else
                    {
                        // With no fee, the slot shows "/", where the discount slot shows "0" in
                        // the same case.
                        if (_invoiceInfo.totalService == null)
                        {
                            XRLabel totalService = (XRLabel)report.FindControl("totalService", true);
                            if (totalService != null)
                            {
                                totalService.Text = "/";
                            }
                        }   
                    }

                    // ghi chú hóa đơn
                    if (_invoiceInfo.invoiceNote != "" && _invoiceInfo.invoiceNote != null)
                    {
                        // The note line carries only a name in parentheses. Its numeric fields
                        // stay null, so they print empty, or as "/" for adjustment styles 1 and 2.
                        InvoiceItemInfo _itemNoteStyle = new InvoiceItemInfo();
                        _itemNoteStyle.InvoiceItemId = Guid.NewGuid();
                        _itemNoteStyle.itemName = "(" + _invoiceInfo.invoiceNote + ")";
                        _invoiceItemInfo.Add(_itemNoteStyle);
                    }

                    //Check điều chỉnh tăng
                    if (_invoiceGTGTOne.AdjustmentType == 5)
                    {
                        // Only adjustment styles 1 and 2 convert the lines to preformatted text.
                        // Any other style of type 5 binds the raw items, just like a plain
                        // invoice.
                        if (_invoiceGTGTOne.StyleAdjust == 1 ||
                            _invoiceGTGTOne.StyleAdjust == 2)
                        {
                            // The conversion runs after every added line is in the list, so the
                            // discount, other-cost, fee and note lines are converted too, in the
                            // same order.
                            foreach (var item in _invoiceItemInfo)
                            {
                                InvoiceItemInfoAdujst1 _itemInvoiceItemInfo = new InvoiceItemInfoAdujst1();
                                _itemInvoiceItemInfo.InvoiceItemId = item.InvoiceItemId;
                                _itemInvoiceItemInfo.lineNumber = item.lineNumber;
                                _itemInvoiceItemInfo.itemName = item.itemName;
                                // The rule for the whole mapping: empty text, and numeric fields
                                // that are null or zero, print as "/". A zero quantity, price or
                                // VAT rate therefore shows "/", not 0.
                                if (item.unitName == null || item.unitName == "")
                                {
                                    _itemInvoiceItemInfo.unitName = "/";
                                }
                                else
                                {
                                    _itemInvoiceItemInfo.unitName = item.unitName;
                                }

                                if (item.Quantities == null || item.Quantities == 0)
                                {
                                    _itemInvoiceItemInfo.Quantities = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // DecimalQuantities sets the quantity decimals when
                                        // options exist.
                                        _itemInvoiceItemInfo.Quantities = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalQuantities)), item.Quantities);
                                    }
                                    else
                                    {
                                        // {0:#,0.####} keeps up to four decimals and drops
                                        // trailing zeros, so a quantity of 2.5000 prints as 2,5.
                                        _itemInvoiceItemInfo.Quantities = string.Format(cul, "{0:#,0.####}", item.Quantities);
                                    }    
                                }

                                if (item.unitPrice == null || item.unitPrice == 0)
                                {
                                    _itemInvoiceItemInfo.unitPrice = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // The unit price uses the DecimalPrice setting. The
                                        // fallback below keeps up to four decimals, like the
                                        // quantity.
                                        _itemInvoiceItemInfo.unitPrice = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalPrice)), item.unitPrice);
                                    }
                                    else
                                    {
                                        _itemInvoiceItemInfo.unitPrice = string.Format(cul, "{0:#,0.####}", item.unitPrice);
                                    }
                                }

                                if (item.vatPercentage == null || item.vatPercentage == 0)
                                {
                                    _itemInvoiceItemInfo.vatPercentage = "/";
                                }
                                else
                                {
                                    // The VAT percent is always formatted with two decimals at
                                    // most, whatever the options say.
                                    _itemInvoiceItemInfo.vatPercentage = string.Format(cul, "{0:#,0.##}", item.vatPercentage);
                                }

                                // Only null gives "/" here. A zero pre-VAT amount is formatted,
                                // and the fallback pattern prints it as 0.
                                if (item.TotalAmountWithoutVat == null)
                                {
                                    _itemInvoiceItemInfo.TotalAmountWithoutVat = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // The line amount uses DecimalAmount, the same setting as
                                        // the bound amount column when raw items are printed.
                                        _itemInvoiceItemInfo.TotalAmountWithoutVat = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalAmount)), item.TotalAmountWithoutVat);
                                    }
                                    else
                                    {
                                        _itemInvoiceItemInfo.TotalAmountWithoutVat = string.Format(cul, "{0:#,0.##}", item.TotalAmountWithoutVat);
                                    }     
                                }

                                // The discount percent, like the VAT percent, always keeps at most
                                // two decimals, whatever the options say.
                                if (item.discountPercentage == null || item.discountPercentage == 0)
                                {
                                    _itemInvoiceItemInfo.discountPercentage = "/";
                                }
                                else
                                {
                                    _itemInvoiceItemInfo.discountPercentage = string.Format(cul, "{0:#,0.##}", item.discountPercentage);
                                }

                                if (item.discountAmount == null || item.discountAmount == 0)
                                {
                                    _itemInvoiceItemInfo.discountAmount = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // The line discount amount uses DecimalDiscount, the same
                                        // setting as the discount totals.
                                        _itemInvoiceItemInfo.discountAmount = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalDiscount)), item.discountAmount);
                                    }
                                    else
                                    {
                                        _itemInvoiceItemInfo.discountAmount = string.Format(cul, "{0:#,0.##}", item.discountAmount);
                                    }
                                }

                                if (item.TotalAmount == null || item.TotalAmount == 0)
                                {
                                    _itemInvoiceItemInfo.TotalAmount = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // The line total with VAT uses DecimalTotalAmount, the
                                        // same setting as the pre-VAT total slot.
                                        _itemInvoiceItemInfo.TotalAmount = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTotalAmount)), item.TotalAmount);
                                    }
                                    else
                                    {
                                        _itemInvoiceItemInfo.TotalAmount = string.Format(cul, "{0:#,0.##}", item.TotalAmount);
                                    }
                                }

                                if (item.vatAmount == null || item.vatAmount == 0)
                                {
                                    _itemInvoiceItemInfo.vatAmount = "/";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        // The line tax uses DecimalTaxGTGT, the same setting as
                                        // the tax total and the tax in the lookup text.
                                        _itemInvoiceItemInfo.vatAmount = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTaxGTGT)), item.vatAmount);
                                    }
                                    else
                                    {
                                        _itemInvoiceItemInfo.vatAmount = string.Format(cul, "{0:#,0.##}", item.vatAmount);
                                    }
                                }

                                // The VAT code and item code are copied as text, and only null or
                                // empty values become "/".
                                if (item.vatcode == null || item.vatcode == "")
                                {
                                    _itemInvoiceItemInfo.vatcode = "/";
                                }
                                else
                                {
                                    _itemInvoiceItemInfo.vatcode = item.vatcode;
                                }


                                if (item.itemCode == null || item.itemCode == "")
                                {
                                    _itemInvoiceItemInfo.itemCode = "/";
                                }
                                else
                                {
                                    _itemInvoiceItemInfo.itemCode = item.itemCode;
                                }

                                lsInvoiceItemInfoAdujst1.Add(_itemInvoiceItemInfo);
                            }

                            // The text rows use the same property names as the raw items, so the
                            // cell bindings below work for either list without any change.
                            report.DataSource = lsInvoiceItemInfoAdujst1;
                            // CountItem counts the lines that are actually bound, including the
                            // appended discount, cost, fee and note lines.
                            CountItem = lsInvoiceItemInfoAdujst1.Count;
                        }
                        else
                        {
                            // Adjustment type 5 with any style other than 1 or 2 binds the raw
                            // items, keeping their numeric values.
                            report.DataSource = _invoiceItemInfo;
                            CountItem = _invoiceItemInfo.Count;
                        }
                    }
                    else
                    {
                        // Every other invoice type binds the raw list. By this point the discount
                        // line is removed or emptied, and the added lines are in place.
                        report.DataSource = _invoiceItemInfo;
                        CountItem = _invoiceItemInfo.Count;
                    }


                    // Smart splitting keeps wide content from being cut through a column when it
                    // runs across pages.
                    report.HorizontalContentSplitting = DevExpress.XtraPrinting.HorizontalContentSplitting.Smart;

                    //STT
                    XRTableCell xrTableCellSTT = (XRTableCell)report.FindControl("xrTableCellSTT", true);
                    // The detail cells are looked up without a null check, so the template has to
                    // contain all six of them or a NullReferenceException follows. Binding adds to
                    // any bindings the template already has.
                    xrTableCellSTT.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "lineNumber") });

                    //ten hang hoa , dich vu
                    XRTableCell xrTableCellProduction = (XRTableCell)report.FindControl("xrTableCellProduction", true);
                    // Multiline lets an item name that contains line breaks print on several lines
                    // inside its cell.
                    xrTableCellProduction.Multiline = true;
                    // The name column binds itemName, so the added lines show their captions here,
                    // such as Chi phí khác or the note in parentheses.
                    xrTableCellProduction.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "itemName") });

                    //Don vi
                    XRTableCell xrTableCellUnitName = (XRTableCell)report.FindControl("xrTableCellUnitName", true);
                    // The unit column binds unitName directly. For adjustment styles 1 and 2, that
                    // value is already "/" when it was empty.
                    xrTableCellUnitName.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "unitName") });

                    // The cell formats follow the same split as the totals: configured decimals
                    // when options exist, and fixed patterns when they don't.
                    if (_oUsersCRMOption != null)
                    {
                        //so luong
                        XRTableCell xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        // The format strings here also apply to the preformatted string lines.
                        // Formatting a string leaves it unchanged, so "/" and the text already
                        // produced still print as they are.
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "Quantities",InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalQuantities)))});


                        //donGia
                        XRTableCell xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "unitPrice",InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalPrice))) });

                        //TTien

                        XRTableCell xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        // The amount column binds TotalAmountWithoutVat, the pre-VAT amount, not
                        // TotalAmount.
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] {
                                new XRBinding("Text", null, "TotalAmountWithoutVat",InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalAmount)))});
                    }
                    else
                    {
                        //so luong
                        XRTableCell xrTableCellQuantities = (XRTableCell)report.FindControl("xrTableCellQuantities", true);
                        // Without options, quantities and unit prices keep up to four decimals.
                        xrTableCellQuantities.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "Quantities", "{0:#,0.####}")});


                        //donGia
                        XRTableCell xrTableCellUnitPrice = (XRTableCell)report.FindControl("xrTableCellUnitPrice", true);
                        xrTableCellUnitPrice.DataBindings.AddRange(new XRBinding[] {
                            new XRBinding("Text", null, "unitPrice", "{0:#,0.####}") });

                        //TTien
                        XRTableCell xrTableCellAmount = (XRTableCell)report.FindControl("xrTableCellAmount", true);
                        // Without options, the amount column keeps up to two decimals, while the
                        // fallback total slots round to whole numbers.
                        xrTableCellAmount.DataBindings.AddRange(new XRBinding[] {
                                new XRBinding("Text", null, "TotalAmountWithoutVat", "{0:#,0.##}")});
                    }    
                    

                    //Thuế
                    XRLabel xrTaxOne = (XRLabel)report.FindControl("xrTaxOne", true);
                    // xrTaxOne shows the invoice's single VAT code, and adjustment style 1 shows
                    // "/" instead.
                    if (xrTaxOne != null)
                    {
                        if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            xrTaxOne.Text = "/";
                        }
                        else
                        {
                            // "/" prints as KCT and "X" prints as KKKNT. For both, and for an
                            // empty code, the percent sign labels xrLabel1 and xrPhanTramTS are
                            // hidden. Any other code is printed as given.
                            if (_invoiceInfo.OneVATTaxCode != null && _invoiceInfo.OneVATTaxCode != "")
                            {
                                if (_invoiceInfo.OneVATTaxCode == "/")
                                {
                                    XRLabel xrLabel1 = (XRLabel)report.FindControl("xrLabel1", true);
                                    XRLabel xrPhanTramTS = (XRLabel)report.FindControl("xrPhanTramTS", true);
                                    if (xrLabel1 != null)
                                    {
                                        xrLabel1.Visible = false;
                                    }
                                    if (xrPhanTramTS != null)
                                    {
                                        xrPhanTramTS.Visible = false;
                                    }

                                    xrTaxOne.Text = "KCT";
                                }
                                else if (_invoiceInfo.OneVATTaxCode == "X")
                                {
                                    XRLabel xrLabel1 = (XRLabel)report.FindControl("xrLabel1", true);
                                    XRLabel xrPhanTramTS = (XRLabel)report.FindControl("xrPhanTramTS", true);
                                    if (xrLabel1 != null)
                                    {
                                        xrLabel1.Visible = false;
                                    }
                                    if (xrPhanTramTS != null)
                                    {
                                        xrPhanTramTS.Visible = false;
                                    }
                                    xrTaxOne.Text = "KKKNT";
                                }
                                else
                                {
                                    // Any other code prints exactly as stored, and the percent
                                    // labels keep the visibility the template gave them.
                                    xrTaxOne.Text = _invoiceInfo.OneVATTaxCode;
                                }
                            }
                            else
                            {
                                // An empty or null code blanks the rate text and also hides both
                                // percent labels.
                                XRLabel xrLabel1 = (XRLabel)report.FindControl("xrLabel1", true);
                                XRLabel xrPhanTramTS = (XRLabel)report.FindControl("xrPhanTramTS", true);
                                xrTaxOne.Text = "";
                                if (xrLabel1 != null)
                                {
                                    xrLabel1.Visible = false;
                                }
                                if (xrPhanTramTS != null)
                                {
                                    xrPhanTramTS.Visible = false;
                                }
                            }
                        }
                        
                    }

                    //tiền thuế
                    XRLabel xrtotalAmountVAT = (XRLabel)report.FindControl("totalAmountVAT", true);
                    if (xrtotalAmountVAT != null)
                    {
                        // The amount is written first, then overwritten for adjustment type 5.
                        // Style 1 gives "/", and style 2 gives "0" when the tax is zero or null,
                        // or when the code is "/" or "X".
                        if (_invoiceInfo.OneVATTaxCode == "/" || _invoiceInfo.OneVATTaxCode == "X")
                        {
                            // A code of "/" or "X" prints the tax as 0 even when totalAmountVAT
                            // holds a nonzero value.
                            xrtotalAmountVAT.Text = "0";
                        }
                        else
                        {
                            if (_oUsersCRMOption != null)
                            {
                                xrtotalAmountVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTaxGTGT)), _invoiceInfo.totalAmountVAT);
                            }
                            else
                            {
                                // Without options, the tax total is rounded to a whole number.
                                xrtotalAmountVAT.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalAmountVAT);
                            }
                        }
                        if (_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            xrtotalAmountVAT.Text = "/";
                        }
                        else if (_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 2)
                        {
                            if (_invoiceInfo.totalAmountVAT == null || _invoiceInfo.totalAmountVAT == 0)
                            {
                                xrtotalAmountVAT.Text = "0";
                            }
                            else
                            {
                                if (_invoiceInfo.OneVATTaxCode == "/" || _invoiceInfo.OneVATTaxCode == "X")
                                {
                                    xrtotalAmountVAT.Text = "0";
                                }
                                else
                                {
                                    if (_oUsersCRMOption != null)
                                    {
                                        xrtotalAmountVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTaxGTGT)), _invoiceInfo.totalAmountVAT);
                                    }
                                    else
                                    {
                                        xrtotalAmountVAT.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalAmountVAT);
                                    }
                                }
                            }    
                        }
                    }

                    //Tiền trước thuế
                    XRLabel xrtotalAmountWithoutVAT = (XRLabel)report.FindControl("totalAmountWithoutVAT", true);
                    // The pre-VAT total uses DecimalTotalAmount. The fallback rounds half away
                    // from zero, so 999.5 prints as 1.000.
                    if (xrtotalAmountWithoutVAT != null)
                    {
                        if (_oUsersCRMOption != null)
                        {
                            xrtotalAmountWithoutVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTotalAmount)), _invoiceInfo.totalAmountWithoutVAT);
                        }
                        else
                        {
                            xrtotalAmountWithoutVAT.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalAmountWithoutVAT);
                        }
                        
                        // The same override order as the tax: the normal amount first, then "/"
                        // for style 1, and for style 2 "0" only when the value is null.
                        if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            xrtotalAmountWithoutVAT.Text = "/";
                        }
                        else if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 2 )
                        {
                            // For style 2, only a null value becomes "0". A zero value is
                            // formatted and already prints as 0.
                            if (_invoiceInfo.totalAmountWithoutVAT == null)
                            {
                                xrtotalAmountWithoutVAT.Text = "0";
                            }
                            else
                            {
                                if (_oUsersCRMOption != null)
                                {
                                    xrtotalAmountWithoutVAT.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecimalTotalAmount)), _invoiceInfo.totalAmountWithoutVAT);
                                }
                                else
                                {
                                    xrtotalAmountWithoutVAT.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalAmountWithoutVAT);
                                }    
                            }    
                        }
                    }

                    //Tien bang so
                    XRLabel xrtotalPay = (XRLabel)report.FindControl("totalPay", true);
                    // The total payable uses DecmalTotalPay, the same setting as the total in the
                    // lookup text, so both show the same precision.
                    if (xrtotalPay != null)
                    {
                        if (_oUsersCRMOption != null)
                        {
                            xrtotalPay.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecmalTotalPay)), _invoiceInfo.totalPay);
                        }
                        else
                        {
                            xrtotalPay.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalPay);
                        }
                        // For style 2, a null or zero payable amount prints "0" instead of an
                        // empty string.
                        if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            xrtotalPay.Text = "/";
                        }
                        else if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 2)
                        {
                            if (_invoiceInfo.totalPay == null || _invoiceInfo.totalPay == 0)
                            {
                                xrtotalPay.Text = "0";
                            }
                            else
                            {
                                if (_oUsersCRMOption != null)
                                {
                                    xrtotalPay.Text = string.Format(cul, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(_oUsersCRMOption.DecmalTotalPay)), _invoiceInfo.totalPay);
                                }
                                else
                                {
                                    xrtotalPay.Text = string.Format(cul, "{0:#,0}", _invoiceInfo.totalPay);
                                }
                            }    
                        }    
                    }

                    //Bằng chữ
                    XRLabel xrlbFinalAmountText = (XRLabel)report.FindControl("xrlbFinalAmountText", true);
                    if (xrlbFinalAmountText != null)
                    {
                        // The amount in words arrives as finished text in InvoiceInfo and is
                        // printed as stored, except for the adjustment overrides below.
                        xrlbFinalAmountText.Text = _invoiceInfo.totalAmountWithVATInWords;

                        // For style 2, an empty value in words is replaced by "Không đồng.", which
                        // is the zero-amount wording.
                        if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 1)
                        {
                            xrlbFinalAmountText.Text = "/";
                        }
                        else if(_invoiceGTGTOne.AdjustmentType == 5 && _invoiceGTGTOne.StyleAdjust == 2)
                        {
                            // Null, empty, or text that already reads Không đồng. all end as Không
                            // đồng. Any other text prints as stored.
                            if (_invoiceInfo.totalAmountWithVATInWords != null && _invoiceInfo.totalAmountWithVATInWords != "" && _invoiceInfo.totalAmountWithVATInWords != "Không đồng.")
                            {
                                xrlbFinalAmountText.Text = _invoiceInfo.totalAmountWithVATInWords;
                            }
                            else
                            {
                                xrlbFinalAmountText.Text = "Không đồng.";
                            }
                        }   
                    }

                    // No null check here, so every template must contain a PageInfo label. The
                    // handler is added to the newly loaded report, so it runs once per load.
                    XRLabel PageInfo = (XRLabel)report.FindControl("PageInfo", true);
                    // The handler is attached to this label of the newly loaded report and runs as
                    // the label prints on each page.
                    PageInfo.PrintOnPage += _pageinfo_PrintOnPage;

                    //Footer
                    XRLabel xrlNguoiChuyenDoi = (XRLabel)report.FindControl("xrlNguoiChuyenDoi", true);
                    if (xrlNguoiChuyenDoi != null)
                    {
                        // _checkPDFConvert is tested second, so when both flags are set the
                        // converted-copy setting wins. When neither is set, the template's own
                        // visibility is kept.
                        if (_checkPDF == true)
                            xrlNguoiChuyenDoi.Visible = false;
                        if (_checkPDFConvert == true)
                            xrlNguoiChuyenDoi.Visible = true;
                    }

                    // The conversion caption, the signature caption and the signer name use the
                    // same two flags with the same order of tests as the label above.
                    XRLabel xrlConvert = (XRLabel)report.FindControl("xrlConvert", true);
                    if (xrlConvert != null)
                    {
                        if (_checkPDF == true)
                            xrlConvert.Visible = false;
                        if (_checkPDFConvert == true)
                            xrlConvert.Visible = true;
                    }

                    XRLabel xrlKyGhiRoHoTen = (XRLabel)report.FindControl("xrlKyGhiRoHoTen", true);
                    if (xrlKyGhiRoHoTen != null)
                    {
                        if (_checkPDF == true)
                            xrlKyGhiRoHoTen.Visible = false;
                        if (_checkPDFConvert == true)
                            xrlKyGhiRoHoTen.Visible = true;
                    }

                    //Ten người ký
                    XRLabel xrlSiginFullName = (XRLabel)report.FindControl("xrlSiginFullName", true);
                    if (xrlSiginFullName != null)
                    {
                        if (_checkPDF == true)
                            xrlSiginFullName.Visible = false;
                        if (_checkPDFConvert == true)
                            xrlSiginFullName.Visible = true;
                    }

                    //Cái này là của mẫu 4
                    XRLabel xrlbHChuyendoi = (XRLabel)report.FindControl("xrlbHChuyendoi", true);
                    // For this heading both flags change the text, not the visibility, so with
                    // both set the converted-copy heading is the one that stays.
                    if (xrlbHChuyendoi != null)
                    {
                        if (_checkPDF == true)
                            xrlbHChuyendoi.Text = "(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)";
                        if (_checkPDFConvert == true)
                            xrlbHChuyendoi.Text = "(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)";
                    }

                    //Chi nguoi chuyen doi
                    XRLabel xrlbChuyenDoiDate = (XRLabel)report.FindControl("xrlbChuyenDoiDate", true);
                    if (xrlbChuyenDoiDate != null)
                    {
                        if (_checkPDF == true)
                            xrlbChuyenDoiDate.Visible = false;
                        // Only a converted copy shows the conversion date. A plain PDF hides it,
                        // and with neither flag set the template decides.
                        if (_checkPDFConvert == true)
                        {
                            xrlbChuyenDoiDate.Visible = true;

                            // A missing conversion date falls back to the current time, so
                            // reprints show the date they were printed.
                            if (_invoiceGTGTOne.DateInvoiceConvert.HasValue)
                            {
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", _invoiceGTGTOne.DateInvoiceConvert.Value);
                            }
                            else
                            {
                                xrlbChuyenDoiDate.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", DateTime.Now);
                            }
                        }
                    }
                
                    
                    //Ngày ky
                    if (Convert.ToBoolean(_invoiceGTGTOne.isSign))
                    {
                        // The signature block is filled only for signed invoices whose XML record
                        // holds a signed XML. In every other case the template's signature area
                        // stays exactly as designed.
                        XRPictureBox xrpbImageSign = (XRPictureBox)report.FindControl("pictureBox_imageSign", true);
                        // The WPF color only supplies the blue used by every signature label. The
                        // conversion keeps its full alpha.
                        System.Windows.Media.Color color = System.Windows.Media.Color.FromRgb(70, 70, 240);
                        System.Drawing.Color systemColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                        // InvoiceXMLSign is only tested for null. Its content is neither read nor
                        // checked here.
                        if (_itemXML.InvoiceXMLSign != null)
                        {
                            if (xrpbImageSign != null)
                            {
                                // The picture comes from the application's resources, so the same
                                // image prints for every signed invoice.
                                xrpbImageSign.Image = Properties.Resources.sign;

                                xrpbImageSign.Sizing = ImageSizeMode.StretchImage;
                            }


                            XRLabel xrlsignby = (XRLabel)report.FindControl("signby", true);
                            if (xrlsignby != null)
                            {
                                xrlsignby.Text = "Ðã được ký điện tử bởi";
                                // Font, colour and alignment are set in code, so they replace
                                // whatever the template set for these signature labels.
                                xrlsignby.Font = new System.Drawing.Font("Times New Roman", 11F, System.Drawing.FontStyle.Bold);
                                xrlsignby.ForeColor = systemColor;
                                xrlsignby.TextAlignment = TextAlignment.MiddleCenter;
                            }


                            XRLabel xrlsignbyen = (XRLabel)report.FindControl("signbyen", true);
                            if (xrlsignbyen != null)
                            {
                                xrlsignbyen.Text = "(Signed digitally by)";
                                // The English caption is smaller and italic, under the bold
                                // Vietnamese caption, and in the same blue.
                                xrlsignbyen.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
                                xrlsignbyen.ForeColor = systemColor;
                                xrlsignbyen.TextAlignment = TextAlignment.MiddleCenter;
                            }


                            XRLabel xrlCNDigitalSigntures = (XRLabel)report.FindControl("CNDigitalSigntures", true);
                            if (xrlCNDigitalSigntures != null)
                            {

                                // Order of the signer name: the name stored on the invoice, then
                                // the service's signature name, then the service's seller legal
                                // name.
                                if (!string.IsNullOrEmpty(_invoiceGTGTOne.CNDigitalSigntures))
                                {
                                    xrlCNDigitalSigntures.Text = _invoiceGTGTOne.CNDigitalSigntures;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(_CRMIService.CNDigitalSigntures))
                                    {
                                        xrlCNDigitalSigntures.Text = _CRMIService.CNDigitalSigntures;
                                    }
                                    else
                                    {
                                        // The last fallback is the seller legal name of the
                                        // service, not the seller name in the invoice's own
                                        // InvoiceInfo.
                                        xrlCNDigitalSigntures.Text = _CRMIService.sellerLegalName;
                                    }
                                }

                                xrlCNDigitalSigntures.Font = new System.Drawing.Font("Times New Roman", 11F, System.Drawing.FontStyle.Bold);
                                xrlCNDigitalSigntures.ForeColor = systemColor;
                                xrlCNDigitalSigntures.TextAlignment = TextAlignment.MiddleCenter;
                            }


                            // This can't be null at this point, because the QR step above fills in
                            // today's date. That only holds when the template has a QrCode
                            // control; without one, a missing date throws here.
                            DateTime signDate = _invoiceGTGTOne.InvoiceIssuedDate.Value;
                            XRLabel xrldateTime = (XRLabel)report.FindControl("DateSign", true);
                            if (xrldateTime != null)
                            {
                                // The "/" in a custom date pattern stands for the current
                                // culture's date separator. With no culture passed, the output
                                // follows the thread culture, not vi-VN.
                                xrldateTime.Text = "Ký ngày: " + String.Format("{0:dd/MM/yyyy}", signDate);
                                xrldateTime.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold);
                                xrldateTime.ForeColor = systemColor;
                                xrldateTime.TextAlignment = TextAlignment.MiddleCenter;
                            }

                            // The label text is not reset first, so the id is joined to whatever
                            // the template put there.
                            XRLabel xrlMaXacThuc = (XRLabel)report.FindControl("xrMaXacThuc", true);
                            if (xrlMaXacThuc != null)
                            {
                                // Appends to the template's label text, which is expected to carry
                                // the caption. The id is 32 uppercase hex digits with no dashes.
                                xrlMaXacThuc.Text = xrlMaXacThuc.Text + _invoiceGTGTOne.InvoiceGTGTOneId.ToString("N").ToUpper();
                            }
                        }
                    }

                    //Mo ta cho hoa dtớn
                    XRLabel xrlbInvoiceDesc = (XRLabel)report.FindControl("InvoiceDesc", true);
                    if (xrlbInvoiceDesc != null)
                    {
                        // Plain invoices (types 0 and 1) get an empty description.
                        if (_invoiceGTGTOne.AdjustmentType != 1 && _invoiceGTGTOne.AdjustmentType != 0)
                        {
                            // Other types start from the stored reference description. Types 3, 5
                            // and 9 replace it with text about the linked invoice when one is
                            // found, and any other type keeps it.
                            xrlbInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;

                            if (_invoiceGTGTOne.AdjustmentType == 3)
                            {
                                // The linked invoice is looked up by server id and this invoice's
                                // id. A null result keeps the stored description.
                                ListInvoiceGTGTOne _invoiceOne = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneIReplacedPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (_invoiceOne != null)
                                {
                                    // The series of the referenced invoice is split into a first
                                    // character for the template number and the next six
                                    // characters for the series. A series shorter than seven
                                    // characters throws here.
                                    xrlbInvoiceDesc.Text = "Thay thế cho hóa đơn ký hiệu mẫu số: " + _invoiceOne.InvoiceSeries.Substring(0, 1)
                                    + ", ký hiệu hóa đơn " + _invoiceOne.InvoiceSeries.Substring(1, 6)
                                    + ", số hóa đơn " + _invoiceOne.InvoiceNumber.Value.ToString("D7")
                                    + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceOne.DateCreate);
                                }
                                else
                                {
                                    xrlbInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                            else if (_invoiceGTGTOne.AdjustmentType == 5 || _invoiceGTGTOne.AdjustmentType == 9)
                            {
                                // Types 5 and 9 are both described as adjustments of the invoice
                                // returned by GetInvoiceHasOriginalInvoiceOneAdjustIdPassive.
                                ListInvoiceGTGTOne _invoiceOne = ControllerInvoice.GetInvoiceHasOriginalInvoiceOneAdjustIdPassive(_CRMServerId, _invoiceGTGTOne.InvoiceGTGTOneId);
                                if (_invoiceOne != null)
                                {
                                    // The series is split by position: for example, ABCDEFG gives
                                    // A as the template number and BCDEFG as the series.
                                    // InvoiceNumber.Value throws when the linked invoice has no
                                    // number.
                                    xrlbInvoiceDesc.Text = "Điều chỉnh cho hóa đơn ký hiệu mẫu số: " + _invoiceOne.InvoiceSeries.Substring(0, 1)
                                    + ", ký hiệu hóa đơn " + _invoiceOne.InvoiceSeries.Substring(1, 6)
                                    + ", số hóa đơn " + _invoiceOne.InvoiceNumber.Value.ToString("D7")
                                    + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", _invoiceOne.DateCreate);
                                }
                                else
                                {
                                    // When no linked invoice is found, the stored reference
                                    // description stays.
                                    xrlbInvoiceDesc.Text = _invoiceGTGTOne.additionalReferenceDesc;
                                }
                            }
                        }
                        else
                        {
                            xrlbInvoiceDesc.Text = "";
                        }
                    }

                    //Hoa Don Bị Xóa
                    if (_invoiceGTGTOne.AdjustmentType == 7)
                    {
                        // Type 7 always gets the red diagonal text watermark on every page. This
                        // sets only the text properties, so a background image set earlier is
                        // kept.
                        report.Watermark.Text = "ĐÃ HỦY";
                        report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        report.Watermark.Font = new Font("Verdana", 45, System.Drawing.FontStyle.Bold);
                        report.Watermark.ForeColor = System.Drawing.Color.Red;
                        report.Watermark.TextTransparency = 50;
                        report.Watermark.ShowBehind = true;
                        // "All" applies the watermark to every page of the printout rather than to
                        // a listed range.
                        report.Watermark.PageRange = "All";
                    }
                    else
                    {
                        // A replaced invoice gets the same watermark style with its own caption,
                        // but only for type 3 with PassiveInvoice true, because a null flag fails
                        // this test.
                        if (_invoiceGTGTOne.AdjustmentType == 3 && _invoiceGTGTOne.PassiveInvoice == true)
                        {
                            //watermark 
                            report.Watermark.Text = "BỊ THAY THẾ";
                            report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                            report.Watermark.Font = new Font("Verdana", 45, System.Drawing.FontStyle.Bold);
                            report.Watermark.ForeColor = System.Drawing.Color.Red;
                            report.Watermark.TextTransparency = 50;
                            report.Watermark.ShowBehind = true;
                            report.Watermark.PageRange = "All";
                        }
                    }


                    // No null check: the template must contain xrTableDetail. Its BeforePrint
                    // handler is added to this report instance only.
                    XRTable xrTableDetail = (XRTable)report.FindControl("xrTableDetail", true);
                    xrTableDetail.BeforePrint += _xrTableDetail_BeforePrint;
                }    
            }    
        }
    }
}
