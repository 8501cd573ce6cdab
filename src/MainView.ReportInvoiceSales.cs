/*
 * Loads a stored DevExpress report layout for one sales invoice and fills it with that invoice's
 * data, leaving the finished report in this.report and the number of table rows in CountItem. The
 * method fetches the template, the invoice's stored record and its parsed header and line items.
 * It then looks up named controls in the layout one by one: header, seller, buyer, QR code, line
 * table, totals, conversion labels, signature block, reference text and watermark. It reads the
 * form fields _checkPDF and _checkPDFConvert and attaches the form's _pageinfo_PrintOnPage and
 * _xrTableDetail_BeforePrint handlers, so those must exist on the same form. Along the way it also
 * writes back to the passed invoice object (DateCreate, InvoiceIssuedDate, InvoiceNumber), and
 * later steps read those changed values.
 */
using DevExpress.XtraEditors;
using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using DownloadCALVENIXInvoices.Properties;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DownloadCALVENIXInvoices
{
	public partial class MainView : XtraForm
	{
		/// <summary>
		/// Builds this.report for one invoice. If no template is stored for the server and service
		/// pair, nothing is assigned and this.report and CountItem keep whatever they held before.
		/// Most controls are optional: a missing label is skipped and the layout's own text stays.
		/// The four item-table cells and the PageInfo label are not null-checked, so the template
		/// must contain them.
		/// </summary>
		private void GetDataInvoiceSales(ListInvoiceSale _invoiceSales, Guid _CRMServerId, CRMIService _CRMIService)
		{
			CultureInfo cultureInfo = new CultureInfo("vi-VN");
			UsersCRMOption usersCRMOption = null;
			// Per-user options are optional. When they are absent, usersCRMOption stays null and
			// every number below uses a fixed fallback format instead of the configured decimal
			// counts.
			if (_invoiceSales.CRMOptions != null)
			{
				usersCRMOption = ControllerInvoice.StringtoCRMOptions(_invoiceSales.CRMOptions);
			}
			// CRMServiceId must have a value. Reading .Value on an empty nullable throws
			// InvalidOperationException before any report work starts.
			Guid CRMServiceId = _invoiceSales.CRMServiceId.Value;
			string invoicedate = _invoiceSales.InvoiceIssuedDate.ToString();
			CRMITemplateFile templateFile = ControllerInvoice.GetCRMITemplateFile(_CRMServerId, CRMServiceId);
			// The stored record supplies two separate payloads: InvoiceInfo is parsed into header
			// and total fields, and InvoiceItemInfo into the list of line items. Both are used
			// below; the item list is also extended with extra rows.
			ListInvoiceSalesXML listInvoiceSalesXML = ControllerInvoice.GetListInvoiceSalesXML(_CRMServerId, _invoiceSales.InvoiceSaleId);
			InvoiceInfo invoiceInfo = ControllerInvoice.StringtoInvoiceInfo(listInvoiceSalesXML.InvoiceInfo);
			List<InvoiceItemInfo> invoiceItemInfo = ControllerInvoice.ListInvoiceItemInfoJsonToList(listInvoiceSalesXML.InvoiceItemInfo);
			// Filled only in the adjustment branch further down, where each line item is copied
			// into a string-valued row so that empty values can print as "/".
			List<ControllerInvoice.InvoiceItemInfoAdujst1> adjustItems = new List<ControllerInvoice.InvoiceItemInfoAdujst1>();
			if (templateFile != null)
			{
				// The layout is stored as raw bytes. The stream only needs to live while
				// FromStream reads it, and the using block disposes it once all fields have been
				// filled.
				using (MemoryStream stream = new MemoryStream(templateFile.TemplateFile))
				{
					this.report = DevExpress.XtraReports.UI.XtraReport.FromStream(stream, true);
					// Every lookup searches nested controls as well, because the second argument
					// to FindControl is true. The direct cast throws InvalidCastException if a
					// control with this name exists but has another type; outside the try blocks
					// below, that exception ends the method.
					DevExpress.XtraReports.UI.XRLabel templateCodeLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbMauSoValue", true);
					if (templateCodeLabel != null)
					{
						templateCodeLabel.Text = invoiceInfo.templateCode;
					}
					DevExpress.XtraReports.UI.XRLabel seriesLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbKyHieuValue", true);
					if (seriesLabel != null)
					{
						seriesLabel.Text = invoiceInfo.invoiceSeries;
					}
					DevExpress.XtraReports.UI.XRLabel numberLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbSoValue", true);
					// The number is padded to seven digits with leading zeros, for example 123
					// becomes "0000123". If there is no number yet, the template's own text stays.
					if (numberLabel != null && _invoiceSales.InvoiceNumber.HasValue)
					{
						numberLabel.Text = _invoiceSales.InvoiceNumber.Value.ToString("D7");
					}
					// A false Logo flag makes the picture box show the image decoded from the
					// base64 LogoFile string, stretched to fit. A true flag clears the picture.
					// LogoFile must be valid base64 when the flag is false, or
					// Convert.FromBase64String throws.
					if (!templateFile.Logo.Value)
					{
						DevExpress.XtraReports.UI.XRPictureBox logoPicture = (DevExpress.XtraReports.UI.XRPictureBox)this.report.FindControl("xrptLogo", true);
						if (logoPicture != null)
						{
							logoPicture.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(templateFile.LogoFile)));
							logoPicture.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
						}
					}
					else
					{
						DevExpress.XtraReports.UI.XRPictureBox emptyLogoPicture = (DevExpress.XtraReports.UI.XRPictureBox)this.report.FindControl("xrptLogo", true);
						if (emptyLogoPicture != null)
						{
							emptyLogoPicture.Image = null;
						}
					}
					// The watermark image follows the same pattern: a false Blurred flag loads
					// PatternBlurredFile from base64, and a true flag removes any image. A text
					// watermark may be added at the end of the method for some adjustment types.
					if (!templateFile.Blurred.Value)
					{
						this.report.Watermark.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(templateFile.PatternBlurredFile)));
					}
					else
					{
						this.report.Watermark.Image = null;
					}
					// The condition is true for every token version except exactly "V2". In that
					// case DateCreate is overwritten with the issue date, so the date label below
					// shows the issue date even on its DateCreate branch. For "V2", the stored
					// DateCreate is kept.
					if (string.IsNullOrEmpty(_invoiceSales.SignUSBTokenV) || !(_invoiceSales.SignUSBTokenV == "V2"))
					{
						_invoiceSales.DateCreate = _invoiceSales.InvoiceIssuedDate;
					}
					// Any exception while filling the Vietnamese date label is swallowed, so the
					// label keeps its template text and the rest of the report is still built.
					try
					{
						DevExpress.XtraReports.UI.XRLabel dateLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbDate", true);
						if (dateLabel != null)
						{
							// Date choice: when IsHoldDate is true, the label uses the issue date,
							// or the current time if there is none. Otherwise it uses DateCreate,
							// or the current time. For example, with IsHoldDate true and an issue
							// date of 5 March 2024, the label reads "Ngày 05 Tháng 03 Năm 2024 ".
							if (_invoiceSales.IsHoldDate == true)
							{
								if (_invoiceSales.InvoiceIssuedDate.HasValue)
								{
									dateLabel.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceSales.InvoiceIssuedDate.Value);
								}
								else
								{
									dateLabel.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
								}
							}
							else if (_invoiceSales.DateCreate.HasValue)
							{
								dateLabel.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", _invoiceSales.DateCreate.Value);
							}
							else
							{
								dateLabel.Text = string.Format("Ngày {0:dd} Tháng {0:MM} Năm {0:yyyy} ", DateTime.Now);
							}
						}
					}
					catch (Exception)
					{
					}
					// The bilingual date label uses the same date choice as above, with its own
					// swallowed-exception guard.
					try
					{
						DevExpress.XtraReports.UI.XRLabel dateEnLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbDateEN", true);
						if (dateEnLabel != null)
						{
							if (_invoiceSales.IsHoldDate == true)
							{
								if (_invoiceSales.InvoiceIssuedDate.HasValue)
								{
									// The wording is chosen from the template's current text. A
									// label whose design text contains "date" keeps the "(date)"
									// form; any other label gets the "(day)" form. This only works
									// on the first fill, because the label text is replaced here.
									if (dateEnLabel.Text.Contains("date"))
									{
										dateEnLabel.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceSales.InvoiceIssuedDate.Value);
									}
									else
									{
										dateEnLabel.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceSales.InvoiceIssuedDate.Value);
									}
								}
								else if (dateEnLabel.Text.Contains("date"))
								{
									dateEnLabel.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
								}
								else
								{
									dateEnLabel.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
								}
							}
							else if (_invoiceSales.DateCreate.HasValue)
							{
								if (dateEnLabel.Text.Contains("date"))
								{
									dateEnLabel.Text = string.Format("Ngày (date) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceSales.DateCreate.Value);
								}
								else
								{
									dateEnLabel.Text = string.Format("Ngày (day) {0:dd} Tháng (month) {0:MM} Năm (year) {0:yyyy} ", _invoiceSales.DateCreate.Value);
								}
							}
							else if (dateEnLabel.Text.Contains("date"))
							{
								dateEnLabel.Text = string.Format("Ngày (date) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
							}
							else
							{
								dateEnLabel.Text = string.Format("Ngày (day) {0:dd} Tháng(month) {0:MM} Năm (year) {0:yyyy} ", DateTime.Now);
							}
						}
					}
					catch (Exception)
					{
					}
					// Company name, tax code and address are copied without a null check, so a
					// null value from the parsed info blanks the label.
					DevExpress.XtraReports.UI.XRLabel companyNameLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyName", true);
					if (companyNameLabel != null)
					{
						companyNameLabel.Text = invoiceInfo.sellerLegalName;
					}
					DevExpress.XtraReports.UI.XRLabel companyTaxLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyTaxValue", true);
					if (companyTaxLabel != null)
					{
						companyTaxLabel.Text = invoiceInfo.sellerTaxCode;
					}
					DevExpress.XtraReports.UI.XRLabel companyAddressLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyAddressValue", true);
					if (companyAddressLabel != null)
					{
						companyAddressLabel.Text = invoiceInfo.sellerAddressLine;
					}
					// Email, phone, fax and website are written only when non-empty. When they are
					// empty, the template's placeholder text stays.
					if (invoiceInfo.sellerEmail != "" && invoiceInfo.sellerEmail != null)
					{
						DevExpress.XtraReports.UI.XRLabel emailLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbEmail", true);
						if (emailLabel != null)
						{
							emailLabel.Text = invoiceInfo.sellerEmail;
						}
					}
					if (invoiceInfo.sellerPhoneNumber != "" && invoiceInfo.sellerPhoneNumber != null)
					{
						DevExpress.XtraReports.UI.XRLabel phoneLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyPhoneValue", true);
						if (phoneLabel != null)
						{
							phoneLabel.Text = invoiceInfo.sellerPhoneNumber;
						}
					}
					if (invoiceInfo.sellerFax != "" && invoiceInfo.sellerFax != null)
					{
						DevExpress.XtraReports.UI.XRLabel faxLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyFaxValue", true);
						if (faxLabel != null)
						{
							faxLabel.Text = invoiceInfo.sellerFax;
						}
					}
					if (invoiceInfo.sellerWebsite != "" && invoiceInfo.sellerWebsite != null)
					{
						DevExpress.XtraReports.UI.XRLabel websiteLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbWebsite", true);
						if (websiteLabel != null)
						{
							websiteLabel.Text = invoiceInfo.sellerWebsite;
						}
					}
					// Account and bank name are joined with one space. String concatenation treats
					// a null part as empty, so account "123" with no bank name prints "123 ".
					if (invoiceInfo.sellerBankAccount != null || invoiceInfo.sellerBankName != null)
					{
						DevExpress.XtraReports.UI.XRLabel accountLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCompanyAccountValue", true);
						if (accountLabel != null)
						{
							accountLabel.Text = invoiceInfo.sellerBankAccount + " " + invoiceInfo.sellerBankName;
						}
					}
					// The four optional seller lines each have their own swallowed-exception
					// guard. A missing or wrongly typed control affects only its own line.
					try
					{
						if (invoiceInfo.sellerInfoOther1 != null)
						{
							DevExpress.XtraReports.UI.XRLabel sellerInfoOther1Label = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbSellerInfoOther1", true);
							if (sellerInfoOther1Label != null)
							{
								sellerInfoOther1Label.Text = invoiceInfo.sellerInfoOther1;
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
							DevExpress.XtraReports.UI.XRLabel sellerInfoOther2Label = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbSellerInfoOther2", true);
							if (sellerInfoOther2Label != null)
							{
								sellerInfoOther2Label.Text = invoiceInfo.sellerInfoOther2;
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
							DevExpress.XtraReports.UI.XRLabel sellerInfoOther3Label = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbSellerInfoOther3", true);
							if (sellerInfoOther3Label != null)
							{
								sellerInfoOther3Label.Text = invoiceInfo.sellerInfoOther3;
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
							DevExpress.XtraReports.UI.XRLabel sellerInfoOther4Label = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbSellerInfoOther4", true);
							if (sellerInfoOther4Label != null)
							{
								sellerInfoOther4Label.Text = invoiceInfo.sellerInfoOther4;
							}
						}
					}
					catch (Exception)
					{
					}
					// Buyer fields are checked only for null. An empty string still replaces the
					// template text, unlike the seller contact fields above.
					if (invoiceInfo.buyerContactPersonName != null)
					{
						DevExpress.XtraReports.UI.XRLabel consumerLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbConsumerValue", true);
						if (consumerLabel != null)
						{
							consumerLabel.Text = invoiceInfo.buyerContactPersonName;
						}
					}
					if (invoiceInfo.buyerLegalName != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerNameLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusNameValue", true);
						if (customerNameLabel != null)
						{
							customerNameLabel.Text = invoiceInfo.buyerLegalName;
						}
					}
					if (invoiceInfo.buyerTaxCode != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerTaxLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusTaxValue", true);
						if (customerTaxLabel != null)
						{
							customerTaxLabel.Text = invoiceInfo.buyerTaxCode;
						}
					}
					if (invoiceInfo.buyerAddressLine != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerAddressLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusAddressValue", true);
						if (customerAddressLabel != null)
						{
							customerAddressLabel.Text = invoiceInfo.buyerAddressLine;
						}
					}
					if (invoiceInfo.buyerPhoneNumber != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerPhoneLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusPhoneValue", true);
						if (customerPhoneLabel != null)
						{
							customerPhoneLabel.Text = invoiceInfo.buyerPhoneNumber;
						}
					}
					if (invoiceInfo.buyerEmail != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerEmailLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusEmailValue", true);
						if (customerEmailLabel != null)
						{
							customerEmailLabel.Text = invoiceInfo.buyerEmail;
						}
					}
					if (invoiceInfo.paymentMethodName != null)
					{
						DevExpress.XtraReports.UI.XRLabel paymentLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusPayValue", true);
						if (paymentLabel != null)
						{
							paymentLabel.Text = invoiceInfo.paymentMethodName;
						}
					}
					if (invoiceInfo.buyerBankAccount != null)
					{
						DevExpress.XtraReports.UI.XRLabel customerAccountLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbCusAccountValue", true);
						if (customerAccountLabel != null)
						{
							customerAccountLabel.Text = invoiceInfo.buyerBankAccount;
						}
					}
					if (invoiceInfo.buyerInfoOther != null)
					{
						DevExpress.XtraReports.UI.XRLabel buyerInfoOtherLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("buyerInfoOther", true);
						if (buyerInfoOtherLabel != null)
						{
							buyerInfoOtherLabel.Text = invoiceInfo.buyerInfoOther;
						}
					}
					// The QR payload is a semicolon-separated text with seller tax code, template
					// code, series, seven-digit number, total payable, VAT amount and issue date.
					DevExpress.XtraReports.UI.XRBarCode qrCode = (DevExpress.XtraReports.UI.XRBarCode)this.report.FindControl("QrCode", true);
					if (qrCode != null)
					{
						// These defaults are written back into _invoiceSales, not just used
						// locally. The later "Ký ngày" signature label reads
						// InvoiceIssuedDate.Value, and this is the only place in the method that
						// fills a missing date, and it runs only when a QrCode control exists.
						if (!_invoiceSales.InvoiceIssuedDate.HasValue)
						{
							_invoiceSales.InvoiceIssuedDate = DateTime.Now;
						}
						if (!_invoiceSales.InvoiceNumber.HasValue)
						{
							_invoiceSales.InvoiceNumber = 0;
						}
						// Unsigned invoices get the payload only. Signed invoices also get a "|Mã
						// tra cứu : " segment with the invoice id as 32 uppercase hex digits
						// without hyphens. In each case, the amount format comes from the user
						// options if present.
						if (!Convert.ToBoolean(_invoiceSales.isSign))
						{
							if (usersCRMOption != null)
							{
								// Amounts use the format string returned by
								// InvoiceUtils.generatedecimailFotmat for the configured decimal
								// count. Formatting uses the current thread culture, so the group
								// and decimal separators depend on the machine.
								qrCode.Text = string.Concat(
									"MST Người bán  : ",
									invoiceInfo.sellerTaxCode,
									";Mẫu số : ",
									invoiceInfo.templateCode,
									";Ký hiệu : ",
									invoiceInfo.invoiceSeries,
									";Số : ",
									_invoiceSales.InvoiceNumber.Value.ToString("D7"),
									";Tổng tiền TT : ",
									string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay),
									";Số tiền thuế : ",
									string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT),
									";Ngày : ",
									_invoiceSales.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy"));
							}
							else
							{
								// Without user options, amounts use "#,0.##": at most two decimals
								// and trailing zeros dropped. For example, 1234567.5 prints as
								// "1,234,567.5" under an English culture.
								qrCode.Text = string.Concat(
									"MST Người bán  : ",
									invoiceInfo.sellerTaxCode,
									";Mẫu số : ",
									invoiceInfo.templateCode,
									";Ký hiệu : ",
									invoiceInfo.invoiceSeries,
									";Số : ",
									_invoiceSales.InvoiceNumber.Value.ToString("D7"),
									";Tổng tiền TT : ",
									string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalPay),
									";Số tiền thuế : ",
									string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalAmountVAT),
									";Ngày : ",
									_invoiceSales.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy"));
							}
						}
						else if (usersCRMOption != null)
						{
							qrCode.Text = string.Concat(
								"MST Người bán  : ",
								invoiceInfo.sellerTaxCode,
								";Mẫu số : ",
								invoiceInfo.templateCode,
								";Ký hiệu : ",
								invoiceInfo.invoiceSeries,
								";Số : ",
								_invoiceSales.InvoiceNumber.Value.ToString("D7"),
								";Tổng tiền TT : ",
								string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay),
								";Số tiền thuế : ",
								string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT),
								";Ngày : ",
								_invoiceSales.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy"),
								"|Mã tra cứu : ",
								_invoiceSales.InvoiceSaleId.ToString("N").ToUpper());
						}
						else
						{
							qrCode.Text = string.Concat(
								"MST Người bán  : ",
								invoiceInfo.sellerTaxCode,
								";Mẫu số : ",
								invoiceInfo.templateCode,
								";Ký hiệu : ",
								invoiceInfo.invoiceSeries,
								";Số : ",
								_invoiceSales.InvoiceNumber.Value.ToString("D7"),
								";Tổng tiền TT : ",
								string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalPay),
								";Số tiền thuế : ",
								string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", invoiceInfo.totalAmountVAT),
								";Ngày : ",
								_invoiceSales.InvoiceIssuedDate.Value.ToString("dd/MM/yyyy"),
								"|Mã tra cứu : ",
								_invoiceSales.InvoiceSaleId.ToString("N").ToUpper());
						}
					}
					// The pagination page break is always hidden, so the layout does not force a
					// page break at that point.
					DevExpress.XtraReports.UI.XRPageBreak pageBreak = (DevExpress.XtraReports.UI.XRPageBreak)this.report.FindControl("pageBreakPagination", true);
					if (pageBreak != null)
					{
						pageBreak.Visible = false;
					}
					// A separate discount row is added only when there is an invoice-level
					// discount and no line item already carries a positive discountAmount, so the
					// discount is not shown twice. The row uses DiscountNote as its text, or the
					// fixed default name when there is no note.
					if (invoiceInfo.totalDiscount > 0 && !invoiceItemInfo.Where(i => Convert.ToDecimal(i.discountAmount) > 0).Any())
					{
						InvoiceItemInfo discountItem = new InvoiceItemInfo
						{
							InvoiceItemId = Guid.NewGuid()
						};
						if (!string.IsNullOrEmpty(invoiceInfo.DiscountNote))
						{
							discountItem.itemName = invoiceInfo.DiscountNote;
							discountItem.TotalAmount = invoiceInfo.totalDiscount;
						}
						else
						{
							discountItem.itemName = "Chiết khấu";
							discountItem.TotalAmount = invoiceInfo.totalDiscount;
						}
						invoiceItemInfo.Add(discountItem);
					}
					// Other costs, service fees and the invoice note are appended as extra table
					// rows after the discount row, in that order. The note row has only a name,
					// wrapped in parentheses, for example "(Giao hàng)". None of these rows has a
					// lineNumber set.
					if (invoiceInfo.totalOther > 0)
					{
						InvoiceItemInfo otherItem = new InvoiceItemInfo
						{
							InvoiceItemId = Guid.NewGuid(),
							itemName = "Chi phí khác",
							TotalAmountWithoutVat = invoiceInfo.totalOther,
							TotalAmount = invoiceInfo.totalOther
						};
						invoiceItemInfo.Add(otherItem);
					}
					if (invoiceInfo.totalService > 0)
					{
						InvoiceItemInfo serviceItem = new InvoiceItemInfo
						{
							InvoiceItemId = Guid.NewGuid(),
							itemName = "Phí dịch vụ",
							TotalAmountWithoutVat = invoiceInfo.totalService,
							TotalAmount = invoiceInfo.totalService
						};
						invoiceItemInfo.Add(serviceItem);
					}
					if (invoiceInfo.invoiceNote != "" && invoiceInfo.invoiceNote != null)
					{
						InvoiceItemInfo noteItem = new InvoiceItemInfo
						{
							InvoiceItemId = Guid.NewGuid(),
							itemName = "(" + invoiceInfo.invoiceNote + ")"
						};
						invoiceItemInfo.Add(noteItem);
					}
					// AdjustmentType 5 or 9 combined with StyleAdjust 1 or 2 switches the table to
					// string rows. The same condition is checked again later for the tax code,
					// totals and amount in words, and all of those places print "/" for empty
					// values.
					if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2))
					{
						foreach (InvoiceItemInfo item in invoiceItemInfo)
						{
							ControllerInvoice.InvoiceItemInfoAdujst1 adjustItem = new ControllerInvoice.InvoiceItemInfoAdujst1
							{
								InvoiceItemId = item.InvoiceItemId,
								lineNumber = item.lineNumber,
								itemName = item.itemName
							};
							// Each field maps null, empty or zero to "/", and any other value to
							// its formatted text. For example, Quantities 0 gives "/", while 2.5
							// without user options gives "2.5" under "#,0.####", which allows up
							// to four decimals.
							if (item.unitName == null || item.unitName == "")
							{
								adjustItem.unitName = "/";
							}
							else
							{
								adjustItem.unitName = item.unitName;
							}
							if (item.Quantities == 0 || item.Quantities == null)
							{
								adjustItem.Quantities = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.Quantities = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalQuantities)), item.Quantities);
							}
							else
							{
								adjustItem.Quantities = string.Format(CultureInfo.CurrentCulture, "{0:#,0.####}", item.Quantities);
							}
							if (item.unitPrice == 0 || item.unitPrice == null)
							{
								adjustItem.unitPrice = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.unitPrice = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalPrice)), item.unitPrice);
							}
							else
							{
								adjustItem.unitPrice = string.Format(CultureInfo.CurrentCulture, "{0:#,0.####}", item.unitPrice);
							}
							// VAT and discount percentages always use "#,0.##". The user options
							// have no decimal setting for them here, unlike quantities, prices and
							// amounts.
							if (item.vatPercentage == 0 || item.vatPercentage == null)
							{
								adjustItem.vatPercentage = "/";
							}
							else
							{
								adjustItem.vatPercentage = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatPercentage);
							}
							if (item.TotalAmountWithoutVat == 0 || item.TotalAmountWithoutVat == null)
							{
								adjustItem.TotalAmountWithoutVat = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.TotalAmountWithoutVat = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalAmount)), item.TotalAmountWithoutVat);
							}
							else
							{
								adjustItem.TotalAmountWithoutVat = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmountWithoutVat);
							}
							if (item.TotalAmount == 0 || item.TotalAmount == null)
							{
								adjustItem.TotalAmount = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.TotalAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalAmount)), item.TotalAmount);
							}
							else
							{
								adjustItem.TotalAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.TotalAmount);
							}
							if (item.discountPercentage == 0 || item.discountPercentage == null)
							{
								adjustItem.discountPercentage = "/";
							}
							else
							{
								adjustItem.discountPercentage = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountPercentage);
							}
							if (item.discountAmount == 0 || item.discountAmount == null)
							{
								adjustItem.discountAmount = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.discountAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalDiscount)), item.discountAmount);
							}
							else
							{
								adjustItem.discountAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.discountAmount);
							}
							if (item.vatAmount == 0 || item.vatAmount == null)
							{
								adjustItem.vatAmount = "/";
							}
							else if (usersCRMOption != null)
							{
								adjustItem.vatAmount = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTaxGTGT)), item.vatAmount);
							}
							else
							{
								adjustItem.vatAmount = string.Format(CultureInfo.CurrentCulture, "{0:#,0.##}", item.vatAmount);
							}
							if (item.vatcode == null || item.vatcode == "")
							{
								adjustItem.vatcode = "/";
							}
							else
							{
								adjustItem.vatcode = item.vatcode;
							}
							if (item.itemCode == null || item.itemCode == "")
							{
								adjustItem.itemCode = "/";
							}
							else
							{
								adjustItem.itemCode = item.itemCode;
							}
							adjustItems.Add(adjustItem);
						}
						// The report is bound to whichever list was built, and CountItem records
						// its row count, including any added discount, other-cost, service and
						// note rows.
						this.report.DataSource = adjustItems;
						this.CountItem = adjustItems.Count;
					}
					else
					{
						this.report.DataSource = invoiceItemInfo;
						this.CountItem = invoiceItemInfo.Count;
					}
					// Smart horizontal splitting lets the report engine choose where content wider
					// than a page is split.
					this.report.HorizontalContentSplitting = DevExpress.XtraPrinting.HorizontalContentSplitting.Smart;
					// Bindings are added on every call, with no earlier bindings removed. This
					// works because the report object was just loaded fresh from the stream. A
					// null cell here throws NullReferenceException.
					DevExpress.XtraReports.UI.XRTableCell lineNumberCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellSTT", true);
					lineNumberCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
					{
						new DevExpress.XtraReports.UI.XRBinding("Text", null, "lineNumber")
					});
					DevExpress.XtraReports.UI.XRTableCell itemNameCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellProduction", true);
					itemNameCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
					{
						new DevExpress.XtraReports.UI.XRBinding("Text", null, "itemName")
					});
					DevExpress.XtraReports.UI.XRTableCell unitNameCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellUnitName", true);
					unitNameCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
					{
						new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitName")
					});
					// The binding format strings mirror the decimal rules used elsewhere:
					// configured counts when options exist, otherwise four decimals for quantity
					// and price and two for discount and amount. In the adjustment branch these
					// columns are already strings, so the final text comes from the prepared
					// values.
					if (usersCRMOption != null)
					{
						DevExpress.XtraReports.UI.XRTableCell quantitiesCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellQuantities", true);
						quantitiesCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantities", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalQuantities)))
						});
						DevExpress.XtraReports.UI.XRTableCell unitPriceCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellUnitPrice", true);
						unitPriceCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitPrice", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalPrice)))
						});
						DevExpress.XtraReports.UI.XRTableCell discountCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("tableCellDiscountAmount", true);
						discountCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "discountAmount", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalDiscount)))
						});
						DevExpress.XtraReports.UI.XRTableCell amountCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellAmount", true);
						amountCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalAmount", InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalAmount)))
						});
					}
					else
					{
						DevExpress.XtraReports.UI.XRTableCell quantitiesCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellQuantities", true);
						quantitiesCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantities", "{0:#,0.####}")
						});
						DevExpress.XtraReports.UI.XRTableCell unitPriceCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellUnitPrice", true);
						unitPriceCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "unitPrice", "{0:#,0.####}")
						});
						DevExpress.XtraReports.UI.XRTableCell discountCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("tableCellDiscountAmount", true);
						discountCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "discountAmount", "{0:#,0.##}")
						});
						DevExpress.XtraReports.UI.XRTableCell amountCell = (DevExpress.XtraReports.UI.XRTableCell)this.report.FindControl("xrTableCellAmount", true);
						amountCell.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[]
						{
							new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalAmount", "{0:#,0.##}")
						});
					}
					// The single VAT code label shows "/" only in the adjustment case when no code
					// is set. Otherwise it shows the code, which may be null.
					DevExpress.XtraReports.UI.XRLabel taxOneLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrTaxOne", true);
					if (taxOneLabel != null)
					{
						taxOneLabel.Text = invoiceInfo.OneVATTaxCode;
						if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2) && (invoiceInfo.OneVATTaxCode == null || invoiceInfo.OneVATTaxCode == ""))
						{
							taxOneLabel.Text = "/";
						}
					}
					DevExpress.XtraReports.UI.XRLabel totalVatLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("totalAmountVAT", true);
					if (totalVatLabel != null)
					{
						// The codes "/" and "X" are printed as they are, in place of a VAT amount.
						// Without options, the amount is formatted with "#,0", which rounds to a
						// whole number: 1234.6 prints as "1,235".
						if (invoiceInfo.OneVATTaxCode == "/" || invoiceInfo.OneVATTaxCode == "X")
						{
							totalVatLabel.Text = invoiceInfo.OneVATTaxCode;
						}
						else if (usersCRMOption != null)
						{
							totalVatLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT);
						}
						else
						{
							totalVatLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountVAT);
						}
						// In the adjustment case the text is recomputed. A zero or missing VAT
						// total becomes "/" before the "/" or "X" code check is made.
						if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2))
						{
							if (invoiceInfo.totalAmountVAT == 0 || invoiceInfo.totalAmountVAT == null)
							{
								totalVatLabel.Text = "/";
							}
							else if (invoiceInfo.OneVATTaxCode == "/" || invoiceInfo.OneVATTaxCode == "X")
							{
								totalVatLabel.Text = invoiceInfo.OneVATTaxCode;
							}
							else if (usersCRMOption != null)
							{
								totalVatLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTaxGTGT)), invoiceInfo.totalAmountVAT);
							}
							else
							{
								totalVatLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountVAT);
							}
						}
					}
					// The pre-VAT total follows the same pattern without the code check. It uses
					// the DecimalTotalAmount option, or whole numbers without options, and prints
					// "/" for zero in the adjustment case.
					DevExpress.XtraReports.UI.XRLabel totalWithoutVatLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("totalAmountWithoutVAT", true);
					if (totalWithoutVatLabel != null)
					{
						if (usersCRMOption != null)
						{
							totalWithoutVatLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTotalAmount)), invoiceInfo.totalAmountWithoutVAT);
						}
						else
						{
							totalWithoutVatLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountWithoutVAT);
						}
						if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2))
						{
							if (invoiceInfo.totalAmountWithoutVAT == 0 || invoiceInfo.totalAmountWithoutVAT == null)
							{
								totalWithoutVatLabel.Text = "/";
							}
							else if (usersCRMOption != null)
							{
								totalWithoutVatLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecimalTotalAmount)), invoiceInfo.totalAmountWithoutVAT);
							}
							else
							{
								totalWithoutVatLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalAmountWithoutVAT);
							}
						}
					}
					// The total payable uses the DecmalTotalPay option, the same setting used for
					// the QR payload total, so the printed total and the QR payload use the same
					// decimal count.
					DevExpress.XtraReports.UI.XRLabel totalPayLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("totalPay", true);
					if (totalPayLabel != null)
					{
						if (usersCRMOption != null)
						{
							totalPayLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay);
						}
						else
						{
							totalPayLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalPay);
						}
						if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2))
						{
							if (invoiceInfo.totalPay == 0 || invoiceInfo.totalPay == null)
							{
								totalPayLabel.Text = "/";
							}
							else if (usersCRMOption != null)
							{
								totalPayLabel.Text = string.Format(CultureInfo.CurrentCulture, InvoiceUtils.generatedecimailFotmat(Convert.ToInt32(usersCRMOption.DecmalTotalPay)), invoiceInfo.totalPay);
							}
							else
							{
								totalPayLabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:#,0}", invoiceInfo.totalPay);
							}
						}
					}
					// The amount in words comes straight from the parsed info. In the adjustment
					// case it becomes "/" when the text is empty or equals the fixed zero-amount
					// phrase shown here.
					DevExpress.XtraReports.UI.XRLabel amountInWordsLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbFinalAmountText", true);
					if (amountInWordsLabel != null)
					{
						amountInWordsLabel.Text = invoiceInfo.totalAmountWithVATInWords;
						if ((_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9) && (_invoiceSales.StyleAdjust == 1 || _invoiceSales.StyleAdjust == 2) && (invoiceInfo.totalAmountWithVATInWords == null || invoiceInfo.totalAmountWithVATInWords == "" || invoiceInfo.totalAmountWithVATInWords == "Không đồng."))
						{
							amountInWordsLabel.Text = "/";
						}
					}
					// PageInfo has no null check, so the template must contain a label with this
					// name. Its page text is set at print time by the form's handler.
					DevExpress.XtraReports.UI.XRLabel pageInfoLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("PageInfo", true);
					pageInfoLabel.PrintOnPage += this._pageinfo_PrintOnPage;
					// The five conversion-related controls share one rule: _checkPDF hides them
					// and _checkPDFConvert shows them. _checkPDFConvert is checked second, so it
					// wins if both flags are true. If neither flag is set, the template's
					// visibility stays.
					DevExpress.XtraReports.UI.XRLabel converterLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlNguoiChuyenDoi", true);
					if (converterLabel != null)
					{
						if (this._checkPDF)
						{
							converterLabel.Visible = false;
						}
						if (this._checkPDFConvert)
						{
							converterLabel.Visible = true;
						}
					}
					DevExpress.XtraReports.UI.XRLabel convertLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlConvert", true);
					if (convertLabel != null)
					{
						if (this._checkPDF)
						{
							convertLabel.Visible = false;
						}
						if (this._checkPDFConvert)
						{
							convertLabel.Visible = true;
						}
					}
					DevExpress.XtraReports.UI.XRLabel signNameLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlKyGhiRoHoTen", true);
					if (signNameLabel != null)
					{
						if (this._checkPDF)
						{
							signNameLabel.Visible = false;
						}
						if (this._checkPDFConvert)
						{
							signNameLabel.Visible = true;
						}
					}
					DevExpress.XtraReports.UI.XRLabel signFullNameLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlSiginFullName", true);
					if (signFullNameLabel != null)
					{
						if (this._checkPDF)
						{
							signFullNameLabel.Visible = false;
						}
						if (this._checkPDFConvert)
						{
							signFullNameLabel.Visible = true;
						}
					}
					// The title text follows the same two flags, and the converted title overrides
					// the plain one when both are set.
					DevExpress.XtraReports.UI.XRLabel titleLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbHChuyendoi", true);
					if (titleLabel != null)
					{
						if (this._checkPDF)
						{
							titleLabel.Text = "(BẢN THỂ HIỆN HÓA ĐƠN ĐIỆN TỬ)";
						}
						if (this._checkPDFConvert)
						{
							titleLabel.Text = "(HÓA ĐƠN CHUYỂN ĐỔI TỪ HÓA ĐƠN ĐIỆN TỬ)";
						}
					}
					// In converted mode the conversion date label shows DateInvoiceConvert, or the
					// current time when no date is stored, formatted as dd/MM/yyyy.
					DevExpress.XtraReports.UI.XRLabel convertDateLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrlbChuyenDoiDate", true);
					if (convertDateLabel != null)
					{
						if (this._checkPDF)
						{
							convertDateLabel.Visible = false;
						}
						if (this._checkPDFConvert)
						{
							convertDateLabel.Visible = true;
							if (_invoiceSales.DateInvoiceConvert.HasValue)
							{
								convertDateLabel.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", _invoiceSales.DateInvoiceConvert.Value);
							}
							else
							{
								convertDateLabel.Text = string.Format("Ngày chuyển đổi {0:dd}/{0:MM}/{0:yyyy} ", DateTime.Now);
							}
						}
					}
					// Signed invoices always get the stamp image from resources. The text block
					// below is added only when the record also holds signed XML.
					if (Convert.ToBoolean(_invoiceSales.isSign))
					{
						// The RGB colour (70, 70, 240) is built as a WPF colour, which has alpha
						// 255, and copied channel by channel into a System.Drawing colour for the
						// report labels.
						System.Windows.Media.Color color = System.Windows.Media.Color.FromRgb(70, 70, 240);
						System.Drawing.Color forePainColor = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
						DevExpress.XtraReports.UI.XRPictureBox signPicture = (DevExpress.XtraReports.UI.XRPictureBox)this.report.FindControl("pictureBox_imageSign", true);
						if (signPicture != null)
						{
							signPicture.Image = Resources.sign;
							signPicture.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
						}
						if (listInvoiceSalesXML.InvoiceXMLSign != null)
						{
							DevExpress.XtraReports.UI.XRLabel signByLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("signby", true);
							if (signByLabel != null)
							{
								signByLabel.Text = "Ðã được ký điện tử bởi";
								signByLabel.Font = new System.Drawing.Font("Times New Roman", 11f, FontStyle.Bold);
								signByLabel.ForeColor = forePainColor;
								signByLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
							}
							DevExpress.XtraReports.UI.XRLabel signByEnLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("signbyen", true);
							if (signByEnLabel != null)
							{
								signByEnLabel.Text = "(Signed digitally by)";
								signByEnLabel.Font = new System.Drawing.Font("Times New Roman", 9f, FontStyle.Bold | FontStyle.Italic);
								signByEnLabel.ForeColor = forePainColor;
								signByEnLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
							}
							// The signer name is taken from the first non-empty value among the
							// invoice's own CNDigitalSigntures, the service's CNDigitalSigntures
							// and the service's sellerLegalName.
							DevExpress.XtraReports.UI.XRLabel signerNameLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("CNDigitalSigntures", true);
							if (signerNameLabel != null)
							{
								if (!string.IsNullOrEmpty(_invoiceSales.CNDigitalSigntures))
								{
									signerNameLabel.Text = _invoiceSales.CNDigitalSigntures;
								}
								else if (!string.IsNullOrEmpty(_CRMIService.CNDigitalSigntures))
								{
									signerNameLabel.Text = _CRMIService.CNDigitalSigntures;
								}
								else
								{
									signerNameLabel.Text = _CRMIService.sellerLegalName;
								}
								signerNameLabel.Font = new System.Drawing.Font("Times New Roman", 11f, FontStyle.Bold);
								signerNameLabel.ForeColor = forePainColor;
								signerNameLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
							}
							// .Value throws if the invoice has no issue date. The fallback to the
							// current time applies only when a QrCode control exists, as handled
							// above.
							DateTime signDate = _invoiceSales.InvoiceIssuedDate.Value;
							DevExpress.XtraReports.UI.XRLabel dateSignLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("DateSign", true);
							if (dateSignLabel != null)
							{
								dateSignLabel.Text = "Ký ngày: " + string.Format("{0:dd/MM/yyyy}", signDate);
								dateSignLabel.Font = new System.Drawing.Font("Times New Roman", 9f, FontStyle.Bold);
								dateSignLabel.ForeColor = forePainColor;
								dateSignLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
							}
							// The UrlSearch app setting must exist. A missing key returns null,
							// and calling ToString on it throws NullReferenceException. The lookup
							// code printed is the same uppercase 32-digit id used in the signed QR
							// payload.
							DevExpress.XtraReports.UI.XRLabel lookupLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("xrMaXacThuc", true);
							if (lookupLabel != null)
							{
								lookupLabel.Text = string.Concat(
									"Tra cứu hóa đơn điện tử tại trang web ",
									ConfigurationManager.AppSettings["UrlSearch"].ToString(),
									" - MTC:",
									_invoiceSales.InvoiceSaleId.ToString("N").ToUpper());
							}
						}
					}
					DevExpress.XtraReports.UI.XRLabel descLabel = (DevExpress.XtraReports.UI.XRLabel)this.report.FindControl("InvoiceDesc", true);
					if (descLabel != null)
					{
						// AdjustmentType 0 or 1 clears the description. Any other type starts from
						// additionalReferenceDesc, and types 3, 5 and 9 may replace it with a
						// generated reference to the related invoice.
						if (_invoiceSales.AdjustmentType != 1 && _invoiceSales.AdjustmentType != 0)
						{
							descLabel.Text = _invoiceSales.additionalReferenceDesc;
							if (_invoiceSales.AdjustmentType == 3)
							{
								ListInvoiceSale invoiceSaleReplace = ControllerInvoice.GetInvoiceHasOriginalInvoiceSalesIReplacedPassive(_CRMServerId, _invoiceSales.InvoiceSaleId);
								if (invoiceSaleReplace != null)
								{
									// The related invoice's series must be at least seven
									// characters long, or Substring throws. For example, "ABCDEFG"
									// is split into "A" for the template part and "BCDEFG" for the
									// series part. Its InvoiceNumber must also have a value.
									descLabel.Text = "Thay thế cho hóa đơn ký hiệu mẫu số: " + invoiceSaleReplace.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + invoiceSaleReplace.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + invoiceSaleReplace.InvoiceNumber.Value.ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", invoiceSaleReplace.DateCreate);
								}
								else
								{
									descLabel.Text = _invoiceSales.additionalReferenceDesc;
								}
							}
							else if (_invoiceSales.AdjustmentType == 5 || _invoiceSales.AdjustmentType == 9)
							{
								// Types 5 and 9 look up the related invoice through a different
								// controller call than type 3 and build the same reference pattern
								// with a different leading phrase. When nothing is found, the
								// stored description stays.
								ListInvoiceSale invoiceSaleAdjust = ControllerInvoice.GetInvoiceHasOriginalInvoiceSalesAdjustIdPassive(_CRMServerId, _invoiceSales.InvoiceSaleId);
								if (invoiceSaleAdjust != null)
								{
									descLabel.Text = "Điều chỉnh cho hóa đơn ký hiệu mẫu số: " + invoiceSaleAdjust.InvoiceSeries.Substring(0, 1) + ", ký hiệu hóa đơn " + invoiceSaleAdjust.InvoiceSeries.Substring(1, 6) + ", số hóa đơn " + invoiceSaleAdjust.InvoiceNumber.Value.ToString("D7") + string.Format(", ngày {0:dd}/{0:MM}/{0:yyyy}", invoiceSaleAdjust.DateCreate);
								}
								else
								{
									descLabel.Text = _invoiceSales.additionalReferenceDesc;
								}
							}
						}
						else
						{
							descLabel.Text = "";
						}
					}
					if (_invoiceSales.AdjustmentType == 7)
					{
						// AdjustmentType 7 adds a red diagonal text watermark on all pages, drawn
						// behind the content at transparency 50. It is added on top of any
						// watermark image set earlier.
						this.report.Watermark.Text = "ĐÃ HỦY";
						this.report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
						this.report.Watermark.Font = new System.Drawing.Font("Verdana", 45f, FontStyle.Bold);
						this.report.Watermark.ForeColor = System.Drawing.Color.Red;
						this.report.Watermark.TextTransparency = 50;
						this.report.Watermark.ShowBehind = true;
						this.report.Watermark.PageRange = "All";
					}
					else if (_invoiceSales.AdjustmentType == 3 && _invoiceSales.PassiveInvoice == true)
					{
						// Type 3 gets the same watermark style with different text, but only when
						// PassiveInvoice is true. Other type 3 invoices get no text watermark.
						this.report.Watermark.Text = "BỊ THAY THẾ";
						this.report.Watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
						this.report.Watermark.Font = new System.Drawing.Font("Verdana", 45f, FontStyle.Bold);
						this.report.Watermark.ForeColor = System.Drawing.Color.Red;
						this.report.Watermark.TextTransparency = 50;
						this.report.Watermark.ShowBehind = true;
						this.report.Watermark.PageRange = "All";
					}
					// The detail table's per-row behaviour is left to the form's
					// _xrTableDetail_BeforePrint handler, attached here to the freshly loaded
					// table when it exists.
					DevExpress.XtraReports.UI.XRTable detailTable = (DevExpress.XtraReports.UI.XRTable)this.report.FindControl("xrTableDetail", true);
					if (detailTable != null)
					{
						detailTable.BeforePrint += this._xrTableDetail_BeforePrint;
					}
				}
			}
		}
	}
}
