/*
 * Works out how many printed lines an invoice's detail rows take, fills the rest with dotted empty
 * rows up to a target count, and writes page labels and runs the account check for this form.
 * During printing, each BeforePrint call measures the wrapped production text of the table's rows
 * and adds it to the shared linenumber total. demSoDong counts calls against CountItem, and on the
 * last call the table is padded and the shared counters are reset. The account check runs on a
 * BackgroundWorker: DoWork validates and sets _check and _message, ProgressChanged shows status
 * text, and RunWorkerCompleted shows the result, switches tabs and binds the template list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DownloadCALVENIXInvoices.Invoicecode;
using DownloadCALVENIXInvoices.Entity;
using DownloadCALVENIXInvoices.Controller;
using Newtonsoft.Json;
using DevExpress.Mvvm;
using DevExpress.LookAndFeel;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : XtraForm
    {
        private void _xrTableDetail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var table = (XRTable)sender;  //ep kieu de su dung thay vi su dung sender
            // The target line count is the text of the report label found by name in nested
            // controls; without that label the handler does nothing, and int.Parse throws if its
            // text is not a whole number.
            XRLabel sodong = (XRLabel)this.report.FindControl("xrlbSoDong", true);
            if (sodong != null)
            {
                // Lines are counted only while the running total is below the target. Once it is
                // reached, later rows add nothing, and the padding count below cannot go negative
                // because of the sl > 0 check below.
                if (linenumber < int.Parse(sodong.Text))
                {
                    foreach (XRTableRow row in table.Rows)
                    {
                        var textcellProduction = row.Cells["xrTableCellProduction"].Text;
                        // Starts at 1 because a row takes at least one printed line, even when its
                        // text is empty.
                        var countNumber = 1;
                        var textcell = "";
                        for (int i = 0; i < textcellProduction.Length; i++)
                        {
                            var temp = textcellProduction[i].ToString();
                            // A newline starts a new printed line, so the width being built for
                            // the current line is cleared.
                            if (temp == "\n")
                            {
                                countNumber = countNumber + 1;
                                textcell = "";
                            }
                            else
                            {
                                // dem do dai cac ki tu xem no
                                textcell = textcell + temp;
                                // Measures the current line's text so far; once it is wider than
                                // the cell, one more wrapped line is counted. For example, if the
                                // text passes the cell width at its 12th character, countNumber
                                // becomes 2, and the next line's width is built from the
                                // characters after that one.
                                float Width = GetWidthCell(textcell);
                                if (Width > row.Cells["xrTableCellProduction"].WidthF)
                                {
                                    countNumber = countNumber + 1;
                                    textcell = "";
                                }
                            }
                        }
                        // The row's line count goes into the running total kept across BeforePrint
                        // calls, so earlier tables in the same report count toward the target.
                        linenumber = linenumber + countNumber;
                    }
                }

                // demSoDong equal to CountItem marks the last table of the report, and only then
                // is padding added.
                if (demSoDong == CountItem)
                {
                    // The padding count is the target minus the lines used. For example, a target
                    // of 10 with 7 counted lines gives 3 dotted rows; 12 counted lines gives -2,
                    // and no rows are added.
                    int sl = int.Parse(sodong.Text)- linenumber;
             
                    if(sl > 0)
                    {
                        for (int i = 0; i < sl; i++)
                        {
                            // Inserting below the current last row appends to the end of the
                            // table. The six cells of each new row get a dotted bottom border, so
                            // every row needs at least six cells.
                            table.InsertRowBelow(table.Rows[table.Rows.Count - 1]);
                            table.Rows[table.Rows.Count - 1].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[0].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                            table.Rows[table.Rows.Count - 1].Cells[1].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[1].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                            table.Rows[table.Rows.Count - 1].Cells[2].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[2].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                            table.Rows[table.Rows.Count - 1].Cells[3].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[3].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                            table.Rows[table.Rows.Count - 1].Cells[4].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[4].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                            table.Rows[table.Rows.Count - 1].Cells[5].Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                            table.Rows[table.Rows.Count - 1].Cells[5].BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
                        }
                        
                    }
                    // Removes the borders of the final row, whether it is the last padding row or,
                    // with no padding, the last data row.
                    table.Rows[table.Rows.Count - 1].Cells[0].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    table.Rows[table.Rows.Count - 1].Cells[1].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    table.Rows[table.Rows.Count - 1].Cells[2].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    table.Rows[table.Rows.Count - 1].Cells[3].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    table.Rows[table.Rows.Count - 1].Cells[4].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    table.Rows[table.Rows.Count - 1].Cells[5].Borders = DevExpress.XtraPrinting.BorderSide.None;
                    // The reset puts the counters back to their start values for the next report;
                    // CountItem goes back to 0 here.
                    CountItem = 0;
                    linenumber = 0;
                    demSoDong = 1;
                }
                else if (demSoDong < CountItem)
                    demSoDong = demSoDong + 1;
            }
        }

        /// <summary>
        /// Measures text with the name and size of the production cell's font. A temporary bitmap,
        /// Graphics and Font are created and disposed on each call, and the width comes from
        /// MeasureString in that Graphics' default unit. The caller does this once per character.
        /// </summary>
        private float GetWidthCell(string textDoDai)
        {
            var cell = report.FindControl("xrTableCellProduction", true) as XRTableCell;
            string font = cell.Font.Name;
            float size = cell.Font.Size;
            var bimap = new Bitmap(500, 200);
            var graphic = Graphics.FromImage(bimap);
            var measureFont = new Font(font, size);
            var sizef = graphic.MeasureString(textDoDai, measureFont);
            measureFont.Dispose();
            bimap.Dispose();
            graphic.Dispose();
            return sizef.Width;
        }

        /// <summary>
        /// Only reports with more than one page get new text; for a single page the label keeps its
        /// text. PageIndex is zero-based, so index 1 of 3 pages shows "tiep theo trang truoc -
        /// trang 2/3".
        /// </summary>
        private void _pageinfo_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if (e.PageCount > 1)
            {
                if (e.PageIndex == 0)
                {
                    int i = e.PageIndex + 1;

                    ((XRLabel)sender).Text = $"trang {i}/{e.PageCount}";
                }
                else
                {
                    int i = e.PageIndex + 1;
                    ((XRLabel)sender).Text = $"tiep theo trang truoc - trang {i}/{e.PageCount}";
                }
            }
        }

        /// <summary>
        /// Index 0 turns on the number range and index 1 the date range; choosing index 1 also sets
        /// both dates back to now each time.
        /// </summary>
        private void radioGroup_SelectNumberOrDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (radioGroup_SelectNumberOrDate.SelectedIndex == 0)
            {
                spinEdit_FromNumber.Enabled = true;
                spinEdit_ToNumber.Enabled = true;
                dateEdit_FromDate.Enabled = false;
                dateEdit_ToDate.Enabled = false;
            }
            if (radioGroup_SelectNumberOrDate.SelectedIndex == 1)
            {
                spinEdit_FromNumber.Enabled = false;
                spinEdit_ToNumber.Enabled = false;
                dateEdit_FromDate.Enabled = true;
                dateEdit_ToDate.Enabled = true;
                dateEdit_FromDate.DateTime = DateTime.Now;
                dateEdit_ToDate.DateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns the form to the sign-in state: it turns the information tab back on, locks the
        /// action tab, and clears the seller, number range, series, template and download count
        /// that a later check fills in again.
        /// </summary>
        private void simpleButton_ChangeAccount_Click(object sender, EventArgs e)
        {
            xtraTabControl_Infomation.Enabled = true;
            xtraTabControl_Action.Enabled = false;
            label_AmountNumberDownload.Text = "";
            label_ViewInforAmountNumber.Text = "Số lượng tải/in hóa đơn 0/lần";
            label_CompanyName.Text = "TÊN CÔNG TY";
            spinEdit_FromNumber.Text = "1";
            spinEdit_ToNumber.Text = "1";
            _sellerTaxCode = "";
            _fromNumber = 0;
            _toNumber = 0;
            _invoiceSeri = "";
            _invoiceTemplate = "";
            AmountInvoiceDownload = 0;
            textEdit_MST.Text = String.Empty;
            textEdit_Password.Text = String.Empty;
            textEdit_MST.Focus();
            textEdit_SeriInvoice.Text = "";
            Thread.Sleep(10);
        }

        /// <summary>
        /// e.Argument must be a boxed int; it is passed as the percentage on each progress report.
        /// Every failing path sets e.Cancel, which RunWorkerCompleted receives as Cancelled, and
        /// _message holds the text to show.
        /// </summary>
        private void backgroundWorker_Check_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            //Check mã số thuế, mật khẩu và loại tài khoản dùng
            Thread.Sleep(5);
            worker.ReportProgress((int)e.Argument, "Đang kiểm tra MST");

            if ((textEdit_MST.Text.Trim() == "") || (textEdit_MST.Text == null))
            {
                _check = false;
                _message = "Vui lòng nhập Mã số thuế";
                e.Cancel = true;
            }
            else
            {
                Thread.Sleep(5);
                worker.ReportProgress((int)e.Argument, "Đang kiểm tra Mật khẩu");
                if ((textEdit_Password.Text == "") || (textEdit_Password.Text == null))
                {
                    _check = false;
                    _message = "Vui lòng nhập mật khẩu";
                    e.Cancel = true;
                }
                else
                {
                    Thread.Sleep(5);
                    worker.ReportProgress((int)e.Argument, "Đang kiểm tra thông tin tài khoản");
                    String result = string.Empty;
                    // ValidateUser returns the account object, whose NameCustomer is shown on
                    // success, and writes a status code into result; the code's text is checked
                    // against "OK", the AccountCode names and "Fail".
                    _usernameparent = SecurityMembership.ValidateUser(_comboxSelectValue, textEdit_MST.Text.Trim(), textEdit_Password.Text, out result);
                    if (result == "OK")
                    {
                        var crmCustomer = ControllerCRM.CRMCustomer(textEdit_MST.Text.Trim());
                        _check = true;
                        _message = "Tài khoản hợp lệ";
                        // On success the download count shown in both labels is set to this fixed
                        // value.
                        AmountNumberDownload = "1000";
                        Thread.Sleep(5);
                    }
                    else
                    {
                        if (result == AccountCode.no_user.ToString())
                        {
                            _check = false;
                            _message = "Không có tài khoản này";
                            e.Cancel = true;
                        }
                        else if (result == AccountCode.user_is_lock.ToString())
                        {
                            _check = false;
                            _message = "Tài khoản bị khóa vui lòng liên hệ nhà cung cấp";
                            e.Cancel = true;
                        }
                        else if (result == AccountCode.user_is_active.ToString())
                        {
                            _check = false;
                            _message = "Tài khoản bị khóa vui lòng liên hệ nhà cung cấp";
                            e.Cancel = true;
                        }
                        else if (result == "Fail")
                        {
                            _check = false;
                            _message = "Tài khoản hoặc mật khẩu đăng nhập chưa chính xác, bạn vui lòng kiểm tra lại";
                            e.Cancel = true;
                        }
                        else
                        {
                            _check = false;
                            _message = "Không có tài khoản này";
                            e.Cancel = true;
                            Thread.Sleep(5);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call; UserState carries the status text
        /// passed from DoWork.
        /// </summary>
        private void backgroundWorker_Check_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            labelControl_Check.Visible = true;
            marqueeProgressBar_Check.Visible = true;
            labelControl_Check.Text = e.UserState.ToString();
            Thread.Sleep(10);
        }

        private void backgroundWorker_Check_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The template list further down is loaded and bound on both success and failure, but
            // not after an exception in the check, which may come from the same database.
            progressBarControl_Handeling.Properties.Maximum = 100;
            // An exception in the check is a failed check, and its text is the message.
            if (e.Error != null)
            {
                // With an exception, Cancelled may be false, so the combined check below still
                // sends this case down the failure path.
                _check = false;
                _message = e.Error.ToString();
            }
            if (e.Cancelled || e.Error != null)
            {
                // Shows a message only for a failed check. Focus goes to the empty tax code box,
                // or to the password box when that is empty too, because it is focused last.
                if (_check == false)
                    MessageBox.Show(this._message);

                if (textEdit_MST.Text == string.Empty)
                    textEdit_MST.Focus();
                if (textEdit_Password.Text == string.Empty)
                    textEdit_Password.Focus();
                xtraTabControl_Infomation.Enabled = true;
            }
            else
            {
                // Success locks the information tab and opens the action tab, with the count and
                // the account's company name in upper case.
                xtraTabControl_Infomation.Enabled = false;
                xtraTabControl_Action.Enabled = true;
                label_AmountNumberDownload.Text = AmountNumberDownload;
                label_ViewInforAmountNumber.Text = $@"Số lượng tải hóa đơn {AmountNumberDownload}/lần";
                label_CompanyName.Text = _usernameparent.NameCustomer.ToUpper();               
                MessageBox.Show(this._message);
            }
            //Tìm và gắn mẫu hóa đơn vào box
            List<CRMIService> crmIService = e.Error == null ? ControllerInvoice.GetListCRMService(_comboxSelectValue, textEdit_MST.Text.Trim()) : null;
            // When the check threw, the data source is null and the list is emptied; otherwise the
            // services for the entered tax code are bound, shown by templateCode with CRMServiceId
            // as the value.
            comboBox_ListTemplateInvoice.DataSource = crmIService;
            comboBox_ListTemplateInvoice.DisplayMember = "templateCode";
            comboBox_ListTemplateInvoice.ValueMember = "CRMServiceId";
            comboBox_ListTemplateInvoice.SelectedIndex = -1;

            labelControl_Check.Visible = false;
            marqueeProgressBar_Check.Visible = false;
            // After display, _message is replaced by the support line, so a later failure without
            // its own message would show this text.
            this._message = $@"Hỗ trợ: 19000000";
            // The handler is attached after SelectedIndex = -1, so the reset does not fire it.
            // It is removed first, so repeated checks keep a single handler.
            comboBox_ListTemplateInvoice.SelectedIndexChanged -= ComboBox_ListTemplateInvoice_SelectedIndexChanged;
            comboBox_ListTemplateInvoice.SelectedIndexChanged += ComboBox_ListTemplateInvoice_SelectedIndexChanged;
        }

        /// <summary>
        /// SelectedValue is the CRMServiceId because of ValueMember; the service's series is looked
        /// up with it and written to the series box. Index -1, the cleared state, leaves that box
        /// unchanged.
        /// </summary>
        private void ComboBox_ListTemplateInvoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(comboBox_ListTemplateInvoice.SelectedIndex > -1)
            {
                textEdit_SeriInvoice.Text = ControllerInvoice.GetListCRMServiceSeriInvoice(_comboxSelectValue, comboBox_ListTemplateInvoice.SelectedValue.ToString()).invoiceSeries;
            }   
        }
    }
}
