/*
 * Runs the invoice download on a BackgroundWorker thread. It checks the form's choices, fetches
 * invoice lists through ControllerInvoice, then writes PDF and XML files for each invoice into the
 * chosen folder. The service's InvoiceTypeId selects one of three families: the One lists, the NTS
 * lists or the Sale lists. Each family has its own list fields, fetch calls, XML lookup and report
 * builder, and two further type ids only set a message. The outcome returns through the shared
 * fields _check and _message and through e.Cancel. Progress text goes out through ReportProgress,
 * with _checkUpProcess set just before each report.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using System.Timers;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs on the worker thread. e.Argument must be a boxed int: it is cast with (int) and
        /// passed unchanged as the percentage on every ReportProgress call, so the reported
        /// percentage stays the same for the whole run. Every early exit sets e.Cancel to true, and
        /// BackgroundWorker then reports Cancelled in the completion event. A successful run is
        /// therefore recognised by e.Cancel staying false and _check being true.
        /// </summary>
        private void backgroundWorker_Download_DoWork(object sender, DoWorkEventArgs e)
        {
            CultureInfo cultureInfo = new CultureInfo("vi-VN");
            // The thread culture becomes a new CultureInfo built from the current culture's name.
            // Building it by name gives a writable instance, so its separators can be changed.
            // After this a decimal 1234.5 prints as 1234,5, or as 1.234,50 with the N2 format, and
            // the int.Parse calls below run under this culture.
            cultureInfo = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
            cultureInfo.NumberFormat.NumberDecimalSeparator = ",";
            cultureInfo.NumberFormat.NumberGroupSeparator = ".";
            // Setting CurrentCulture on Thread.CurrentThread affects only this worker thread, not
            // the UI thread that owns the form.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            // Cancellation was requested before any work began. The run ends with e.Cancel set,
            // and _check and _message are not written on this path.
            if (backgroundWorker_Download.CancellationPending)
            {
                e.Cancel = true;
                Thread.Sleep(10);
            }
            else
            {
                // The sender is the worker that raised DoWork. This local reference is used for
                // every progress report and for the cancellation checks inside the download loops.
                BackgroundWorker backgroundWorker = sender as BackgroundWorker;
                // Each ReportProgress call in this method is preceded by setting _checkUpProcess,
                // so the flag and the message travel together as one progress step. Here the flag
                // is false for the first status text and is switched to true before the
                // data-loading text further down.
                _checkUpProcess = false;
                backgroundWorker.ReportProgress((int)e.Argument, "Đang kiểm tra thông tin....");

                Thread.Sleep(5);
                // A null or whitespace-only folder stops the run. This check comes first, so a
                // missing folder is reported even when the number or date range is also invalid.
                if (buttonEdit_Path.Text == null || buttonEdit_Path.Text.Trim() == "")
                {
                    _check = false;
                    _message = "Vui lòng chọn nơi lưu hóa đơn";
                    e.Cancel = true;
                }
                else
                {
                    // Index 0 validates the spin edits, a number range. Index 1 validates the date
                    // edits. The same index later picks which fetch calls run in each branch.
                    if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                    {
                        // Both ends must be at least 1. A From or To of 0 ends the run here, and
                        // the return skips the file-type check below.
                        if (spinEdit_FromNumber.Value < 1 || spinEdit_ToNumber.Value < 1)
                        {
                            _check = false;
                            _message = "Số hóa đơn phải lớn hơn 0";
                            e.Cancel = true;
                            return;
                        }
                        else
                        {
                            // Equal values are allowed and select a single number, for example
                            // From 15 and To 15. Only From greater than To is rejected.
                            if (spinEdit_FromNumber.Value > spinEdit_ToNumber.Value)
                            {
                                _check = false;
                                _message = "Giá trị Từ số phải nhỏ hoặc bằng giá trị Đến số";
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                        {
                            // The comparison uses the full DateTime values, including time of day,
                            // before the range is widened to whole days further down. For example,
                            // the same day with From at 15:00 and To at 09:00 is rejected.
                            if (dateEdit_FromDate.DateTime > dateEdit_ToDate.DateTime)
                            {
                                _check = false;
                                _message = "Từ ngày phải nhỏ hơn hoặc bằng đến ngày";
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    // At least one of the three outputs must be ticked: PDF, converted PDF or XML.
                    // Any combination is accepted, and each ticked output produces one file per
                    // invoice.
                    if (!checkEdit_DownloadPdf.Checked && !checkEdit_DownloadPdfConvert.Checked&&!checkEdit_DownloadXML.Checked)
                    {
                        _check = false;
                        _message = "Vui lòng chọn loại file cần tải";
                        e.Cancel = true;
                    }
                    else
                    {
                        //Kiem tra cau hinh hoa don in theo loai de lay dua lieu
                        _checkUpProcess = true;
                        // This status report goes out with _checkUpProcess true, unlike the first
                        // status report above.
                        backgroundWorker.ReportProgress((int)e.Argument, "Đang load dữ liệu....");
                        Thread.Sleep(5);
                        // crmServerId holds the same value as _comboxSelectValue. The list-fetch
                        // calls pass the field, while the per-invoice calls (the GetData builders
                        // and the XML lookups) pass this local.
                        Guid crmServerId = _comboxSelectValue;
                        // The service record decides which invoice tables are queried and which
                        // report-building method is used. Its InvoiceTypeId is read with .Value,
                        // so a service without a type ends the worker with an exception, whose
                        // text the completion handler shows.
                        var viewInvoiceService = ControllerInvoice.GetCRMService(_comboxSelectValue, _comboxServiceSelectValue);
                        // Three type ids share this path because they use the same One list fields
                        // and the same XML lookup; only the report builder called per invoice
                        // differs. The other ids are tested in order below. An id that matches
                        // none of the five branches does nothing, leaving e.Cancel false and not
                        // writing _check or _message.
                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935") || viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD") || viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                        {
                            // In number mode the range, series, template and seller tax code are
                            // copied into fields before the fetch. Series and template come from
                            // the service-selection fields, and the tax code comes from
                            // textEdit_MST.
                            if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                            { 
                                // Parses the spin edits' text rather than their Value. The earlier
                                // checks already ensured both values are at least 1 and that From
                                // does not exceed To.
                                _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                                _toNumber = int.Parse(spinEdit_ToNumber.Text);
                                _invoiceSeri = _textBoxServiceSeriText;
                                _invoiceTemplate = _comboxServiceTemplateText;
                                _sellerTaxCode = textEdit_MST.Text;
                                // The HoanTat and Huy lists are fetched independently, each only
                                // when its own checkbox is ticked. If neither is ticked, nothing
                                // is fetched and the total does not grow, which normally ends the
                                // run at the zero check below.
                                if (checkEdit_HDHoanTat.Checked)
                                {
                                    _ListInvoiceOneHoanTat = ControllerInvoice.GetListInvoiceOneToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    // The count is added to the current value of
                                    // AmountInvoiceDownload. That field must be zero when the run
                                    // starts for the zero and limit checks to count only this
                                    // run's lists. Example: 3 HoanTat invoices plus 2 Huy invoices
                                    // gives 5.
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceOneHoanTat.Count;
                                }
                                    
                                if (checkEdit_HDDaHuy.Checked)
                                {
                                    _ListInvoiceOneHuy = ControllerInvoice.GetListInvoiceOneToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    // The Huy count is added after the HoanTat count, so the limit
                                    // check below applies to both statuses together, not to each
                                    // list separately.
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceOneHuy.Count;
                                }
                            }
                            else
                            {
                                if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                                {
                                    // The date range is widened to whole days: From is cut to
                                    // midnight and To is moved to 23:59:59 of its day. An invoice
                                    // stamped 18:30 on the To day is therefore included. A time
                                    // later than 23:59:59 inside that last second is not covered.
                                    DateTime fromDateClear = dateEdit_FromDate.DateTime.Date;
                                    DateTime toDateClear = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                    _invoiceSeri = _textBoxServiceSeriText;
                                    _invoiceTemplate = _comboxServiceTemplateText;
                                    _sellerTaxCode = textEdit_MST.Text;
                                    if (checkEdit_HDHoanTat.Checked)
                                    {
                                        _ListInvoiceOneHoanTat = ControllerInvoice.GetListInvoiceOneToDateExportHoanTat(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceOneHoanTat.Count;
                                    }
                                        
                                    if (checkEdit_HDDaHuy.Checked)
                                    {
                                        // The date-mode Huy fetch receives the same widened
                                        // bounds, template, series and tax code as the HoanTat
                                        // fetch above it.
                                        _ListInvoiceOneHuy = ControllerInvoice.GetListInvoiceOneToDateExportHuy(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceOneHuy.Count;
                                    }
                                }
                            }

                            // A zero total means the fetched lists were empty or no status was
                            // ticked. The run stops before any file is written.
                            if (AmountInvoiceDownload == 0)
                            {
                                _check = false;
                                _message = "Không tìm thấy hóa đơn nào cần tải";
                                e.Cancel = true;
                                return;
                            }

                            // The per-run limit is parsed from the label's text at each check.
                            // With the example total of 5 and a label reading 4, the run stops
                            // here; a total equal to the limit is allowed. A label text that is
                            // not an integer makes int.Parse throw here, outside the try below.
                            if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                            {
                                _check = false;
                                _message = "Số lượng hóa đơn tải 1 lần vượt mức quy định";
                                e.Cancel = true;
                                return;
                            }
                            // File output starts here. From this point each invoice produces two
                            // reports: a start report with the flag false and a finish report with
                            // the flag true.
                            _checkUpProcess = true;
                            backgroundWorker.ReportProgress((int)e.Argument, "Bắt đầu tải....");
                            Thread.Sleep(5);
                            
                            // Only the file-writing loops are inside this try. Any exception from
                            // a report build, export, XML lookup or file write stops the whole run
                            // at that invoice, and files already written stay in the folder.
                            try
                            {
                                // The HoanTat list is written first, then Huy, then Loi. Every one
                                // of these list fields is walked whether or not its checkbox was
                                // ticked in this run. A list not fetched now must therefore
                                // already be empty for only the selected invoices to be written.
                                foreach (ListInvoiceGTGTOne invoiceOne in _ListInvoiceOneHoanTat)
                                {
                                    // Cancellation is checked once per invoice, before any file
                                    // for it is written. A cancel request therefore takes effect
                                    // after the current invoice's files are finished, and earlier
                                    // files remain.
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    // The text in this report is the same base name built for the
                                    // files below, so the user sees the name that appears on disk.
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    // The outer branch admits only the three type ids tested here,
                                    // so exactly one of the three builders runs for each invoice.
                                    // The builder runs again for the converted PDF if that output
                                    // is also ticked, so the report is rebuilt for each PDF.
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        // _checkPDF is set just before the report for the plain
                                        // PDF is built and reset right after the export. Apart
                                        // from the file suffix, this flag is the only difference
                                        // between this block and the converted-PDF block.
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);
                                        // Slashes in template and series become hyphens so they do
                                        // not act as folder separators, and the number is
                                        // zero-padded to seven digits. Example: tax code
                                        // 0101234567, template 1/001, series AB/12E and number 42
                                        // give HoaDon-0101234567-1-001-AB-12E-0000042. A number
                                        // longer than seven digits keeps all its digits.
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        // Exports whatever the report field holds after the
                                        // builder call above. The path is the folder text, a
                                        // backslash, then the name with .pdf.
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    // The converted PDF repeats the same builder call with
                                    // _checkPDFConvert set instead of _checkPDF.
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);
                                        // The -ChuyenDoi suffix keeps the converted PDF from
                                        // overwriting the plain PDF, so both can exist for the
                                        // same invoice.
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    // XML does not go through the report. It is looked up per
                                    // invoice by InvoiceGTGTOneId and written directly, under the
                                    // plain PDF's base name with .xml.
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTOneXML invoiceOneXML = ControllerInvoice.GetListInvoiceGTGTOneXML(crmServerId, invoiceOne.InvoiceGTGTOneId);
                                        // The signed XML is preferred. The unsigned InvoiceXML is
                                        // written only when InvoiceXMLSign is null.
                                        if (invoiceOneXML.InvoiceXMLSign != null)
                                        {
                                            // Encoding.UTF8 makes File.WriteAllText put a UTF-8
                                            // byte order mark before the text. An existing file
                                            // with the same name is overwritten.
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    // This finish report completes the pair for this invoice
                                    // before the next cancellation check runs.
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }
                                // The Huy list repeats the HoanTat loop step by step: the same
                                // cancellation check, the same three optional outputs and the same
                                // naming. File names carry no status marker, so a HoanTat invoice
                                // and a Huy invoice are told apart only by tax code, template,
                                // series and number.
                                foreach (ListInvoiceGTGTOne invoiceOne in _ListInvoiceOneHuy)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);
                                        // The plain PDF for a Huy invoice gets the same base name
                                        // pattern as a HoanTat invoice. For example, number 7 pads
                                        // to 0000007.
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTOneXML invoiceOneXML = ControllerInvoice.GetListInvoiceGTGTOneXML(crmServerId, invoiceOne.InvoiceGTGTOneId);
                                        if (invoiceOneXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }

                                // The Loi list is handled exactly like the other two. This method
                                // never assigns _ListInvoiceOneLoi, so the loop writes whatever
                                // that field holds when the run starts.
                                foreach (ListInvoiceGTGTOne invoiceOne in _ListInvoiceOneLoi)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935"))
                                            GetDataInvoiceOne(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD"))
                                            GetDataInvoiceOneDuoc(invoiceOne, crmServerId, viewInvoiceService);
                                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
                                            GetDataInvoiceOneMayBay(invoiceOne, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTOneXML invoiceOneXML = ControllerInvoice.GetListInvoiceGTGTOneXML(crmServerId, invoiceOne.InvoiceGTGTOneId);
                                        if (invoiceOneXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceOneXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceOne.sellerTaxCode.ToString() + "-" + invoiceOne.TemplateCode.Replace("/", "-") + "-" + invoiceOne.InvoiceSeries.Replace("/", "-") + "-" + invoiceOne.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }

                                // Reached only after all three lists finish without a cancellation
                                // or an exception. This is the only place in this branch where
                                // _check becomes true.
                                _check = true;
                                _message = "Đã tải xong hóa đơn";
                                Thread.Sleep(10);
                            }
                            catch (Exception ex)
                            {
                                // e.Cancel is set here as well, so a failure and a user cancel
                                // both reach the completion event as cancelled. They differ in
                                // _message, which here holds ex.ToString(): the exception type,
                                // its message and the stack trace.
                                e.Cancel = true;
                                _check = false;
                                _message = ex.ToString();
                            }
                        }
                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))//Hóa đơn in thường
                        {
                            // Mirrors the first branch but uses the NTS list fields, the
                            // GetListInvoiceNTS fetch calls, ListInvoiceGTGT items keyed by
                            // InvoiceGTGTId and a single report builder, GetDataInvoiceNTS.
                            if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                            {
                                _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                                _toNumber = int.Parse(spinEdit_ToNumber.Text);
                                _invoiceSeri = _textBoxServiceSeriText;
                                _invoiceTemplate = _comboxServiceTemplateText;
                                _sellerTaxCode = textEdit_MST.Text;
                                if (checkEdit_HDHoanTat.Checked)
                                {
                                    // Same arguments as in the first branch: _comboxSelectValue,
                                    // the number range, template, series and seller tax code.
                                    _ListInvoiceNTSHoanTat = ControllerInvoice.GetListInvoiceNTSToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceNTSHoanTat.Count;
                                }
                                    
                                if (checkEdit_HDDaHuy.Checked)
                                {
                                    _ListInvoiceNTSHuy = ControllerInvoice.GetListInvoiceNTSToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceNTSHuy.Count;
                                }
                            }
                            else
                            {
                                if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                                {
                                    DateTime fromDateClear = dateEdit_FromDate.DateTime.Date;
                                    // Same whole-day widening as the first branch: From starts at
                                    // 00:00:00 and To ends at 23:59:59 of the chosen days.
                                    DateTime toDateClear = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                    _invoiceSeri = _textBoxServiceSeriText;
                                    _invoiceTemplate = _comboxServiceTemplateText;
                                    _sellerTaxCode = textEdit_MST.Text;
                                    if (checkEdit_HDHoanTat.Checked)
                                    {
                                        _ListInvoiceNTSHoanTat = ControllerInvoice.GetListInvoiceNTSToDateExportHoanTat(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceNTSHoanTat.Count;
                                    }
                                        
                                    if (checkEdit_HDDaHuy.Checked)
                                    {
                                        _ListInvoiceNTSHuy = ControllerInvoice.GetListInvoiceNTSToDateExportHuy(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceNTSHuy.Count;
                                    }
                                }
                            }

                            // The zero and limit checks work on the shared AmountInvoiceDownload
                            // field exactly as in the first branch. The total is the HoanTat count
                            // plus the Huy count fetched above.
                            if (AmountInvoiceDownload == 0)
                            {
                                _check = false;
                                _message = "Không tìm thấy hóa đơn nào cần tải";
                                e.Cancel = true;
                                return;
                            }
                            if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                            {
                                _check = false;
                                _message = "Số lượng hóa đơn tải 1 lần vượt mức quy định";
                                e.Cancel = true;
                                return;
                            }
                            _checkUpProcess = true;
                            backgroundWorker.ReportProgress((int)e.Argument, "Bắt đầu tải....");
                            Thread.Sleep(5);
                            try
                            {
                                // NTS invoices follow the same per-invoice pattern: cancellation
                                // check, start report, ticked outputs, finish report. The order is
                                // HoanTat, then Huy, then Loi.
                                foreach (ListInvoiceGTGT invoiceNTS in _ListInvoiceNTSHoanTat)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        // Inside this branch the type id is always the NTS one, so
                                        // the guarded GetDataInvoiceNTS call always runs before
                                        // the export that follows.
                                        _checkPDF = true;
                                        //Tải file Pdf

                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf

                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);
                                        // The converted NTS PDF rebuilds the report with
                                        // _checkPDFConvert set and adds the -ChuyenDoi suffix to
                                        // the base name.
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTsXML invoiceNTSXML = ControllerInvoice.GetListInvoiceGTGTsXML(crmServerId, invoiceNTS.InvoiceGTGTId);
                                        // NTS XML comes from GetListInvoiceGTGTsXML using
                                        // InvoiceGTGTId, with the same rule: signed text first,
                                        // unsigned text only when the signed text is null.
                                        if (invoiceNTSXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }
                                // Huy NTS invoices reuse the HoanTat loop body. The only
                                // difference is the list they come from.
                                foreach (ListInvoiceGTGT invoiceNTS in _ListInvoiceNTSHuy)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTsXML invoiceNTSXML = ControllerInvoice.GetListInvoiceGTGTsXML(crmServerId, invoiceNTS.InvoiceGTGTId);
                                        if (invoiceNTSXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }

                                // This method never assigns _ListInvoiceNTSLoi. Its current
                                // contents are written in the same way as the other two lists.
                                foreach (ListInvoiceGTGT invoiceNTS in _ListInvoiceNTSLoi)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
                                            GetDataInvoiceNTS(invoiceNTS, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceGTGTsXML invoiceNTSXML = ControllerInvoice.GetListInvoiceGTGTsXML(crmServerId, invoiceNTS.InvoiceGTGTId);
                                        if (invoiceNTSXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceNTSXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceNTS.sellerTaxCode.ToString() + "-" + invoiceNTS.TemplateCode.Replace("/", "-") + "-" + invoiceNTS.InvoiceSeries.Replace("/", "-") + "-" + invoiceNTS.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }
                                // Success is recorded only when all three NTS loops complete
                                // without a cancellation or an exception.
                                _check = true;
                                _message = "Đã tải xong hóa đơn";
                                Thread.Sleep(10);
                            }
                            catch (Exception ex)
                            {
                                // Any exception inside the NTS loops ends the run here, with the
                                // full exception text as the message.
                                e.Cancel = true;
                                _check = false;
                                _message = ex.ToString();
                            }
                        }
                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))//Hóa đơn in nhanh
                        {
                            // Mirrors the other branches with the Sale list fields, the
                            // GetListInvoiceSale fetch calls, ListInvoiceSale items keyed by
                            // InvoiceSaleId and the builder GetDataInvoiceSales.
                            if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                            {
                                _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                                _toNumber = int.Parse(spinEdit_ToNumber.Text);
                                _invoiceSeri = _textBoxServiceSeriText;
                                _invoiceTemplate = _comboxServiceTemplateText;
                                _sellerTaxCode = textEdit_MST.Text;
                                if (checkEdit_HDHoanTat.Checked)
                                {
                                    // Number-mode fetch for the Sale lists. It takes the same five
                                    // inputs as the other branches, with _comboxSelectValue first.
                                    _ListInvoiceSaleHoanTat = ControllerInvoice.GetListInvoiceSaleToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceSaleHoanTat.Count; 
                                }
                                    
                                if (checkEdit_HDDaHuy.Checked)
                                {
                                    _ListInvoiceSaleHuy = ControllerInvoice.GetListInvoiceSaleToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                    AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceSaleHuy.Count;
                                }
                            }
                            else
                            {
                                if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                                {
                                    DateTime fromDateClear = dateEdit_FromDate.DateTime.Date;
                                    // From at midnight and To at 23:59:59, so both chosen days are
                                    // covered in full.
                                    DateTime toDateClear = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                                    _invoiceSeri = _textBoxServiceSeriText;
                                    _invoiceTemplate = _comboxServiceTemplateText;
                                    _sellerTaxCode = textEdit_MST.Text;
                                    if (checkEdit_HDHoanTat.Checked)
                                    {
                                        _ListInvoiceSaleHoanTat = ControllerInvoice.GetListInvoiceSaleToDateExportHoanTat(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceSaleHoanTat.Count; 
                                    }
                                        
                                    if (checkEdit_HDDaHuy.Checked)
                                    {
                                        _ListInvoiceSaleHuy = ControllerInvoice.GetListInvoiceSaleToDateExportHuy(_comboxSelectValue, fromDateClear, toDateClear, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                                        AmountInvoiceDownload = AmountInvoiceDownload + _ListInvoiceSaleHuy.Count;
                                    }
                                }
                            }

                            // Zero and limit checks as in the other branches. Nothing is written
                            // when either check fails.
                            if (AmountInvoiceDownload == 0)
                            {
                                _check = false;
                                _message = "Không tìm thấy hóa đơn nào cần tải";
                                e.Cancel = true;
                                return;
                            }
                            if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                            {
                                _check = false;
                                _message = "Số lượng hóa đơn tải 1 lần vượt mức quy định";
                                e.Cancel = true;
                                return;
                            }
                            _checkUpProcess = true;
                            backgroundWorker.ReportProgress((int)e.Argument, "Bắt đầu tải....");
                            Thread.Sleep(5);
                            try
                            {
                                // Sale invoices in the order HoanTat, Huy, Loi. Each invoice goes
                                // through a cancellation check, a start report, its ticked outputs
                                // and a finish report.
                                foreach (ListInvoiceSale invoiceSale in _ListInvoiceSaleHoanTat)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        // Inside this branch the type id always matches, so
                                        // GetDataInvoiceSales always rebuilds the report before
                                        // the export.
                                        _checkPDF = true;
                                        //Tải file Pdf

                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf

                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);
                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceSalesXML invoiceSaleXML = ControllerInvoice.GetListInvoiceSalesXML(crmServerId, invoiceSale.InvoiceSaleId);
                                        // Sale XML comes from GetListInvoiceSalesXML using
                                        // InvoiceSaleId. Signed text is written when present,
                                        // otherwise the unsigned text.
                                        if (invoiceSaleXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXML, Encoding.UTF8);
                                        }

                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }
                                // Huy Sale invoices are processed with the same body as the
                                // HoanTat loop.
                                foreach (ListInvoiceSale invoiceSale in _ListInvoiceSaleHuy)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked)
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceSalesXML invoiceSaleXML = ControllerInvoice.GetListInvoiceSalesXML(crmServerId, invoiceSale.InvoiceSaleId);
                                        if (invoiceSaleXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }

                                // This method never assigns _ListInvoiceSaleLoi. Whatever it holds
                                // is written like the other lists.
                                foreach (ListInvoiceSale invoiceSale in _ListInvoiceSaleLoi)
                                {
                                    if (backgroundWorker.CancellationPending)
                                    {
                                        e.Cancel = true;
                                        _check = false;
                                        _message = "Đã hủy tải hóa đơn";
                                        Thread.Sleep(10);
                                        return;
                                    }
                                    _checkUpProcess = false;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Đang tải HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    Thread.Sleep(5);
                                    if (checkEdit_DownloadPdf.Checked)
                                    {
                                        _checkPDF = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDF = false;
                                    }
                                    if (checkEdit_DownloadPdfConvert.Checked )
                                    {
                                        _checkPDFConvert = true;
                                        //Tải file Pdf
                                        if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
                                            GetDataInvoiceSales(invoiceSale, crmServerId, viewInvoiceService);

                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                                        report.ExportToPdf(buttonEdit_Path.Text + "\\" + fileName + ".pdf");
                                        _checkPDFConvert = false;
                                    }
                                    if (checkEdit_DownloadXML.Checked)
                                    {
                                        string fileName = "HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7");
                                        //Tải file XML
                                        ListInvoiceSalesXML invoiceSaleXML = ControllerInvoice.GetListInvoiceSalesXML(crmServerId, invoiceSale.InvoiceSaleId);
                                        if (invoiceSaleXML.InvoiceXMLSign != null)
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXMLSign, Encoding.UTF8);
                                        }
                                        else
                                        {
                                            File.WriteAllText(buttonEdit_Path.Text + "\\" + fileName + ".xml", invoiceSaleXML.InvoiceXML, Encoding.UTF8);
                                        }
                                    }
                                    _checkUpProcess = true;
                                    backgroundWorker.ReportProgress((int)e.Argument, "Tải xong HoaDon-" + invoiceSale.sellerTaxCode.ToString() + "-" + invoiceSale.TemplateCode.Replace("/", "-") + "-" + invoiceSale.InvoiceSeries.Replace("/", "-") + "-" + invoiceSale.InvoiceNumber.Value.ToString("D7"));
                                    //Delay de cap nhat tien trinh.
                                    Thread.Sleep(5);
                                }

                                // The Sale branch's only success point, reached after all three
                                // loops finish.
                                _check = true;
                                _message = "Đã tải xong hóa đơn";
                                Thread.Sleep(10);
                            }
                            catch (Exception ex)
                            {
                                // A failure in any Sale loop ends the run, with ex.ToString() as
                                // the message.
                                e.Cancel = true;
                                _check = false;
                                _message = ex.ToString();
                            }
                        }
                        else if(viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("9F2C1C7F-DC9E-4CCB-929F-94E84DB44E3F"))
                        {
                            // This type id and the next one only cancel the run and set a message.
                            // No list is fetched, the count is left unchanged and no file is
                            // written.
                            e.Cancel = true;
                            _check = false;
                            _message = "Phiếu xuất kho nội bộ đang cập nhật sau. Liên hệ 19000000 để được hỗ trợ";
                        }
                        else if (viewInvoiceService.InvoiceTypeId.Value == Guid.Parse("5E8E5855-352B-4409-AF4F-FFF488C56D8F"))
                        {
                            // Handled like the branch above: the run is cancelled with a message
                            // and no download takes place.
                            e.Cancel = true;
                            _check = false;
                            _message = "Phiếu xuất kho đại lý đang cập nhật sau. Liên hệ 19000000 để được hỗ trợ";
                        }
                    }
                }
            }
        }
    }
}
