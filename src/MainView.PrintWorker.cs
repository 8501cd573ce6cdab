/*
 * Runs on a BackgroundWorker thread to check the form's invoice-range input, fetch the matching
 * invoices for the chosen service, and send each one to the printer through the shared report
 * field. After validation it loads one service record and branches on its InvoiceTypeId against
 * fixed GUIDs. For the printable types it fills that type's HoanTat and Huy lists by number range
 * or by date range, checks the total against zero and against the limit shown in
 * label_AmountNumberDownload, then prints the HoanTat, Huy and Loi lists in that order. The
 * outcome is left in the fields _check and _message, and e.Cancel is set on each failure or
 * cancellation. _checkUpProcess, _checkPDF and _checkPDFConvert are flipped around progress
 * reports and print calls, and the worker's cancellation flag is polled at the start and before
 * each invoice.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Globalization;
using Newtonsoft.Json;
using System.Dynamic;
using System.Security.Policy;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : XtraForm
    {
        /// <summary>
        /// DoWork handler for the print worker. e.Argument must be a boxed int, because it is cast
        /// to int and passed unchanged as the percentage in every ReportProgress call, so only the
        /// message text changes from report to report. ReportProgress throws if the worker does not
        /// have WorkerReportsProgress enabled.
        /// </summary>
        void backgroundWorker_Print_DoWork(object sender, DoWorkEventArgs e)
        {
            var providerIn = new CultureInfo("vi-VN");
            // Builds a new culture from the current culture's name and sets ',' as the decimal
            // separator and '.' as the group separator. A number such as 1234567.5 formatted with
            // grouping on this thread then reads 1.234.567,5 rather than 1,234,567.5.
            var nfi = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name);
            nfi.NumberFormat.NumberDecimalSeparator = ",";
            nfi.NumberFormat.NumberGroupSeparator = ".";
            // Assigning CurrentCulture affects only this worker thread. From here on, every
            // culture-aware parse or format on the thread uses the separators above, including the
            // int.Parse calls below and whatever is formatted while reports are filled and
            // printed.
            Thread.CurrentThread.CurrentCulture = nfi;
            // Exits before any work if a cancel was already requested. e.Cancel makes the
            // completed event report the run as cancelled. Unlike the later exits, _check and
            // _message are not written here, so they keep whatever values they held before.
            if (backgroundWorker_Print.CancellationPending)
            {
                e.Cancel = true;
                Thread.Sleep(10);
                return;
            }
            // sender is the worker running this handler. It is used for every ReportProgress call
            // and for the per-invoice cancellation checks, while the first check above reads
            // backgroundWorker_Print directly.
            var worker = sender as BackgroundWorker;
            // _checkUpProcess is set false before reports that announce work starting and true
            // before reports that announce a finished stage. The value current around a report
            // therefore separates "in progress" messages from "done" messages.
            _checkUpProcess = false;
            worker.ReportProgress((int)e.Argument, "Đang kiểm tra thông tin....");
            // ReportProgress only posts the message to the UI thread and returns. The short sleep
            // gives that post a chance to be handled before the shared fields change again, but
            // nothing here waits for it.
            Thread.Sleep(5);
            // SelectedIndex 0 means the range is given by invoice numbers, and 1 means it is given
            // by dates. Any other index skips both checks here and also skips the list loading
            // below, which leaves AmountInvoiceDownload unchanged.
            if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
            {
                // Both bounds must be at least 1. For example, From 0 To 10 fails here with
                // e.Cancel set and a message in _message.
                if (spinEdit_FromNumber.Value < 1 || spinEdit_ToNumber.Value < 1)
                {
                    _check = false;
                    _message = "Số hóa đơn phải lớn hơn 0";
                    e.Cancel = true;
                    return;
                }
                // From must not exceed To. Equal values pass and select a single number, for
                // example From 7 To 7, while From 9 To 3 is rejected.
                if (spinEdit_FromNumber.Value > spinEdit_ToNumber.Value)
                {
                    _check = false;
                    _message = "Giá trị Từ số phải nhỏ hoặc bằng giá trị Đến số";
                    e.Cancel = true;
                    return;
                }
            }
            else if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
            {
                // Compares the full DateTime values including time of day, while the fetch below
                // uses only their date parts. The same day on both ends passes.
                if (dateEdit_FromDate.DateTime > dateEdit_ToDate.DateTime)
                {
                    _check = false;
                    _message = "Từ ngày phải nhỏ hơn hoặc bằng đến ngày";
                    e.Cancel = true;
                    return;
                }
            }
            // At least one of the two outputs must be checked. Each checked output leads to its
            // own load-and-print pass for every invoice below.
            if (!checkEdit_DownloadPdf.Checked && !checkEdit_DownloadPdfConvert.Checked)
            {
                _check = false;
                _message = "Vui lòng chọn loại file cần in";
                e.Cancel = true;
                return;
            }
            // Validation passed. The next report marks the start of loading data from the service.
            _checkUpProcess = true;
            worker.ReportProgress((int)e.Argument, "Đang load dữ liệu....");
            Thread.Sleep(5);
            // _comboxSelectValue is the server id for the service lookup, and the same field is
            // passed as the first argument of every list fetch below. Both Guids are copied to
            // locals before the lookup.
            Guid crmServerId = _comboxSelectValue;
            Guid crmServiceId = _comboxServiceSelectValue;
            // crmsv supplies the InvoiceTypeId that chooses the branch. InvoiceTypeId is read with
            // .Value, which throws when it holds no value. This happens outside any try, so such
            // an exception ends the handler and reaches the completed event as its Error instead
            // of being written to _message.
            var crmsv = ControllerInvoice.GetCRMService(crmServerId, crmServiceId);
            // These three type GUIDs share one flow and one set of lists, the _ListInvoiceOne
            // fields. The same three comparisons are repeated inside the print loops to choose
            // GetDataInvoiceOne, GetDataInvoiceOneDuoc or GetDataInvoiceOneMayBay for each
            // invoice.
            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935") || crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD") || crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8"))
            {
                if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                {
                    // The bounds are parsed from the editors' Text under the culture set above.
                    // They are stored in fields together with the series, template and seller tax
                    // code, and all five are then passed to the fetch calls.
                    _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                    _toNumber = int.Parse(spinEdit_ToNumber.Text);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    // Each checked status fetches its list and adds its Count to
                    // AmountInvoiceDownload. For example, 30 HoanTat plus 25 Huy gives 55. The
                    // field is added to rather than assigned, so the total also includes whatever
                    // value it held when the method began.
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        _ListInvoiceOneHoanTat = ControllerInvoice.GetListInvoiceOneToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceOneHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceOneHuy = ControllerInvoice.GetListInvoiceOneToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceOneHuy.Count;
                    }
                }
                else if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                {
                    // toDate is the end day at midnight plus 23:59:59, so the range covers the
                    // whole of both chosen days. For example, start day D and end day E give D
                    // 00:00:00 through E 23:59:59.
                    DateTime fromDate = dateEdit_FromDate.DateTime.Date;
                    DateTime toDate = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    // Same status selection as in the number branch, but the lists come from the
                    // date-range fetch calls. Each list's Count is added to the running total in
                    // the same way.
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        _ListInvoiceOneHoanTat = ControllerInvoice.GetListInvoiceOneToDateExportHoanTat(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceOneHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceOneHuy = ControllerInvoice.GetListInvoiceOneToDateExportHuy(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceOneHuy.Count;
                    }
                }
                // Zero matches ends the run with e.Cancel and a message, before anything is
                // printed.
                if (AmountInvoiceDownload == 0)
                {
                    _check = false;
                    _message = "Không tìm thấy HĐ nào cần in";
                    e.Cancel = true;
                    return;
                }
                // The limit is parsed from the label's text at this point. For example, 55 found
                // against a limit of 50 stops the run, while exactly 50 is allowed. If the label
                // text is not an integer, int.Parse throws outside the try.
                if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                {
                    _check = false;
                    _message = "Số lượng hóa đơn in 1 lần vượt mức quy định";
                    e.Cancel = true;
                    return;
                }
                _checkUpProcess = true;
                worker.ReportProgress((int)e.Argument, "Bắt đầu in....");
                Thread.Sleep(5);
                // The try covers only the print loops. Any exception from a loader or from Print
                // skips the remaining invoices, sets e.Cancel, and stores ex.ToString() (type,
                // message and stack trace) in _message. Invoices that were already sent stay
                // printed.
                try
                {
                    // HoanTat invoices print first, then Huy, then Loi. Within each list, invoices
                    // go in the list's own order.
                    foreach (var item in _ListInvoiceOneHoanTat)
                    {
                        // Checked before each invoice, so a cancel request takes effect between
                        // invoices and not during a load or Print call. Everything printed before
                        // the request remains printed.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        // The label uses the seller tax code, template code and series with every
                        // '/' replaced by '-', and the number padded to seven digits. For example,
                        // tax 123, template AB/01, series C/22 and number 42 give
                        // HoaDon-123-AB-01-C-22-0000042. D7 pads but never truncates, so longer
                        // numbers appear in full. InvoiceNumber must have a value, since .Value
                        // throws otherwise.
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        // _checkPDF is true from before the data load until after Print returns.
                        // Any code that runs during that print can read it to tell which of the
                        // two outputs is being produced.
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            // The loader is chosen by comparing the type GUID again. It runs once
                            // per output, so an invoice with both outputs checked is loaded twice.
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            // The report takes the same label as the progress text as its Name.
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            // PrintingSystem_StartPrint is attached to report.PrintingSystem just
                            // before Print, so it is in place when printing starts.
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            // The flag is cleared only after Print returns. It is not cleared if
                            // Print throws, because control then goes straight to the catch.
                            _checkPDF = false;
                        }
                        // The second output repeats the load, name and print steps, but with
                        // _checkPDFConvert set and the Name suffixed "-ChuyenDoi". Both outputs of
                        // one invoice therefore get distinct names.
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            // Set before the load and cleared after Print, the same way _checkPDF
                            // is handled for the first output.
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        // Marks the invoice finished. The report text matches the start message
                        // without its trailing phrase.
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // Huy invoices go through exactly the same per-invoice steps as the HoanTat
                    // list: cancellation check, start report, one pass per checked output, finish
                    // report.
                    foreach (var item in _ListInvoiceOneHuy)
                    {
                        // The same cancellation handling as the first loop. HoanTat invoices
                        // printed before the request remain printed.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            // The type GUID selects the loader, as in the HoanTat loop.
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            // Converted-output name with the "-ChuyenDoi" suffix, built from the
                            // same fields as the plain name.
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // The Loi list is printed last with the same steps. It is not filled in this
                    // method, and its Count is not part of AmountInvoiceDownload.
                    foreach (var item in _ListInvoiceOneLoi)
                    {
                        // A cancel here leaves every HoanTat and Huy invoice already printed.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            // Same label format as the other lists, with the number zero-padded to
                            // seven digits.
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("53E98E5C-6428-4EAE-8293-077FCA83D935")) GetDataInvoiceOne(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("4C4AD69A-EC44-4060-97DC-081EB903F3CD")) GetDataInvoiceOneDuoc(item, crmServerId, crmsv);
                            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("521D0336-1C64-4EE4-B0B3-01138B6E1FF8")) GetDataInvoiceOneMayBay(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // Reached only when all three loops finish without a cancel or an exception.
                    // _check is true and _message holds the completion text.
                    _check = true;
                    _message = "Đã chuyển dữ liệu hóa đơn hoàn tất vào máy in";
                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    // A failure while printing is reported like a cancellation: e.Cancel is set,
                    // _check is false, and _message holds the full exception text.
                    e.Cancel = true;
                    _check = false;
                    _message = ex.ToString();
                }
            }
            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9"))
            {
                // This branch handles the single type GUID whose lists are the _ListInvoiceNTS
                // fields. It uses the same status selection, zero and limit checks, and three-loop
                // print shape as the branch above.
                if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                {
                    _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                    _toNumber = int.Parse(spinEdit_ToNumber.Text);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        // Number-range fetch for this type. It gets the same server id, bounds,
                        // template, series and tax code arguments as the other types, and the
                        // Count is added to the running total.
                        _ListInvoiceNTSHoanTat = ControllerInvoice.GetListInvoiceNTSToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceNTSHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceNTSHuy = ControllerInvoice.GetListInvoiceNTSToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceNTSHuy.Count;
                    }
                }
                else if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                {
                    DateTime fromDate = dateEdit_FromDate.DateTime.Date;
                    // End of range widened to 23:59:59 of the chosen end day, as in the other
                    // branches.
                    DateTime toDate = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        // Date-range fetch for this type. The same HoanTat and Huy flags decide
                        // which lists are loaded and counted.
                        _ListInvoiceNTSHoanTat = ControllerInvoice.GetListInvoiceNTSToDateExportHoanTat(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceNTSHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceNTSHuy = ControllerInvoice.GetListInvoiceNTSToDateExportHuy(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceNTSHuy.Count;
                    }
                }
                // No matches across the checked statuses stops the run before printing.
                if (AmountInvoiceDownload == 0)
                {
                    _check = false;
                    _message = "Không tìm thấy HĐ nào cần in";
                    e.Cancel = true;
                    return;
                }
                // The same per-run limit read from label_AmountNumberDownload. A total greater
                // than the limit is refused, and a total equal to it is accepted.
                if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                {
                    _check = false;
                    _message = "Số lượng hóa đơn in 1 lần vượt mức quy định";
                    e.Cancel = true;
                    return;
                }
                _checkUpProcess = true;
                worker.ReportProgress((int)e.Argument, "Bắt đầu in....");
                Thread.Sleep(5);
                // As above, only the print loops are inside the try.
                try
                {
                    // HoanTat invoices of this type print first.
                    foreach (var item in _ListInvoiceNTSHoanTat)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        // In this branch report.Name is set once before the data call and again
                        // after it for each output. The later assignment is the one in effect when
                        // Print runs.
                        report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            // The GUID test repeats the branch condition, so GetDataInvoiceNTS
                            // runs on every pass in this branch.
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            // The converted output is named with the "-ChuyenDoi" suffix and
                            // printed with _checkPDFConvert held true.
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // Huy invoices of this type, with the same per-invoice steps.
                    foreach (var item in _ListInvoiceNTSHuy)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            // The loader is called again for each output, as in the HoanTat loop.
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // The Loi list for this type prints last. It is not filled or counted in this
                    // method.
                    foreach (var item in _ListInvoiceNTSLoi)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("A25276FF-A474-4072-AAB3-0AE1F800B3C9")) GetDataInvoiceNTS(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // All three loops completed, so the success result is set.
                    _check = true;
                    _message = "Đã chuyển dữ liệu hóa đơn hoàn tất vào máy in";
                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    // The exception text replaces any earlier message. Printing stops at the
                    // invoice that failed.
                    e.Cancel = true;
                    _check = false;
                    _message = ex.ToString();
                }
            }
            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A"))
            {
                // This branch handles the type GUID whose lists are the _ListInvoiceSale fields
                // and whose loader is GetDataInvoiceSales. It otherwise follows the same flow as
                // the two branches above.
                if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
                {
                    _fromNumber = int.Parse(spinEdit_FromNumber.Text);
                    _toNumber = int.Parse(spinEdit_ToNumber.Text);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        // Number-range fetch for this type. Each checked status adds its Count to
                        // AmountInvoiceDownload.
                        _ListInvoiceSaleHoanTat = ControllerInvoice.GetListInvoiceSaleToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceSaleHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceSaleHuy = ControllerInvoice.GetListInvoiceSaleToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceSaleHuy.Count;
                    }
                }
                else if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
                {
                    DateTime fromDate = dateEdit_FromDate.DateTime.Date;
                    // End of range set to the last second of the chosen end day.
                    DateTime toDate = dateEdit_ToDate.DateTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    _invoiceSeri = _textBoxServiceSeriText;
                    _invoiceTemplate = _comboxServiceTemplateText;
                    _sellerTaxCode = textEdit_MST.Text;
                    if (checkEdit_HDHoanTat.Checked)
                    {
                        // Date-range fetch for this type, taking fromDate and the widened toDate.
                        _ListInvoiceSaleHoanTat = ControllerInvoice.GetListInvoiceSaleToDateExportHoanTat(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceSaleHoanTat.Count;
                    }
                    if (checkEdit_HDDaHuy.Checked)
                    {
                        _ListInvoiceSaleHuy = ControllerInvoice.GetListInvoiceSaleToDateExportHuy(_comboxSelectValue, fromDate, toDate, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                        AmountInvoiceDownload += _ListInvoiceSaleHuy.Count;
                    }
                }
                // An empty result set ends the run with e.Cancel and a message.
                if (AmountInvoiceDownload == 0)
                {
                    _check = false;
                    _message = "Không tìm thấy HĐ nào cần in";
                    e.Cancel = true;
                    return;
                }
                // Over-limit totals are refused before any invoice is printed.
                if (AmountInvoiceDownload > int.Parse(label_AmountNumberDownload.Text))
                {
                    _check = false;
                    _message = "Số lượng hóa đơn in 1 lần vượt mức quy định";
                    e.Cancel = true;
                    return;
                }
                _checkUpProcess = true;
                worker.ReportProgress((int)e.Argument, "Bắt đầu in....");
                Thread.Sleep(5);
                try
                {
                    // HoanTat invoices of this type print first.
                    foreach (var item in _ListInvoiceSaleHoanTat)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            // The GUID test repeats the branch condition, so GetDataInvoiceSales
                            // runs on every pass.
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            // Converted-output name with the suffix, printed with _checkPDFConvert
                            // set.
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // Huy invoices of this type, with the same steps and the same cancellation
                    // check.
                    foreach (var item in _ListInvoiceSaleHuy)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7"));
                        Thread.Sleep(5);
                    }

                    // The Loi list for this type prints last. It is not filled or counted here.
                    foreach (var item in _ListInvoiceSaleLoi)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            _check = false;
                            _message = "Đã hủy in hóa đơn";
                            Thread.Sleep(10);
                            return;
                        }
                        _checkUpProcess = false;
                        worker.ReportProgress((int)e.Argument, "Đang chuyển dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                        if (checkEdit_DownloadPdf.Checked)
                        {
                            _checkPDF = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7");
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDF = false;
                        }
                        if (checkEdit_DownloadPdfConvert.Checked)
                        {
                            _checkPDFConvert = true;
                            if (crmsv.InvoiceTypeId.Value == Guid.Parse("FCD1C345-335D-405D-9F16-BC787FEEF02A")) GetDataInvoiceSales(item, crmServerId, crmsv);
                            report.Name = "HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + "-ChuyenDoi";
                            report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                            report.Print();
                            Thread.Sleep(10);
                            _checkPDFConvert = false;
                        }
                        _checkUpProcess = true;
                        // In this loop the finish report reuses the wording of the start message,
                        // including its trailing phrase.
                        worker.ReportProgress((int)e.Argument, "Đã chuyển xong dữ liệu HoaDon-" + item.sellerTaxCode.ToString() + "-" + item.TemplateCode.Replace("/", "-") + "-" + item.InvoiceSeries.Replace("/", "-") + "-" + item.InvoiceNumber.Value.ToString("D7") + " vào máy in");
                        Thread.Sleep(5);
                    }
                    // Success is set after all three loops. The wording of this branch's
                    // completion message differs from the other two branches.
                    _check = true;
                    _message = "Đã chuyển xong dữ liệu hóa đơn";
                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    // Failures while printing set e.Cancel, clear _check, and store the full
                    // exception text.
                    e.Cancel = true;
                    _check = false;
                    _message = ex.ToString();
                }
            }
            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("9F2C1C7F-DC9E-4CCB-929F-94E84DB44E3F"))
            {
                //Hóa đơn xuất kho nội bộ
                e.Cancel = true;
                // This type GUID is refused before any fetch or print: _check is false, a
                // not-yet-available message is stored, and e.Cancel is set.
                _check = false;
                _message = "Phiếu xuất kho nội bộ đang cập nhật sau. Liên hệ 19000000 để được hỗ trợ";
                return;
            }
            else if (crmsv.InvoiceTypeId.Value == Guid.Parse("5E8E5855-352B-4409-AF4F-FFF488C56D8F"))
            {
                // This second refused type GUID is handled the same way. An InvoiceTypeId that
                // matches none of the tested GUIDs falls past every branch, so the handler ends
                // without setting e.Cancel, _check or _message.
                e.Cancel = true;
                _check = false;
                _message = "Phiếu xuất kho đại lý đang cập nhật sau. Liên hệ 19000000 để được hỗ trợ";
                return;
            }
        }
    }
}
