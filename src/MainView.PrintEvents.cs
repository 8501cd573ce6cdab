/*
 * Event handlers for a form that prints invoices on a background worker and reports its progress.
 * Clicking the print button copies the selected template and serial into fields, disables the tab
 * control and starts the worker. Progress reports update a label and a stepped progress bar. On
 * completion a message may be shown, and the counters, flags and nine invoice lists are reset so
 * the next run starts clean. Form closing asks for confirmation, and Enter in the password box
 * runs the check button's handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Threading;
using DevExpress.XtraPrinting;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        #region Printing

        #region XtraTabControl_Action
        /// <summary>
        /// Each print job attaches the end-print handler to its own PrintDocument, then blocks the
        /// calling thread for 200 ms.
        /// </summary>
        private void PrintingSystem_StartPrint(object sender, PrintDocumentEventArgs e)
        {
            e.PrintDocument.EndPrint += new PrintEventHandler(PrintDocument_EndPrint);
            Thread.Sleep(200);
        }

        private void PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            Thread.Sleep(200);
        }

        /// <summary>
        /// The caller of ReportProgress must pass a non-null user state, because ToString is called
        /// on it for the label text.
        /// </summary>
        private void backgroundWorker_Print_ProgressChanged(object sender, ProgressChangedEventArgs e) // report progress 
        {
            labelControl_Handeling.Visible = true;
            labelControl_Handeling.Text = e.UserState.ToString();
            progressBarControl_Handeling.Visible = true;
            // The maximum is reset to AmountInvoiceDownload on every report and each step adds 1,
            // so with 10 invoices three steps show 30%.
            progressBarControl_Handeling.Properties.Maximum = AmountInvoiceDownload;
            progressBarControl_Handeling.Properties.Step = 1;
            progressBarControl_Handeling.Properties.PercentView = true;
            progressBarControl_Handeling.Properties.ShowTitle = true;
            // The label always updates, but the bar advances only while _checkUpProcess is true.
            if (_checkUpProcess)
            {
                progressBarControl_Handeling.PerformStep();
                progressBarControl_Handeling.Update();

            }
            // This sleep runs on the thread handling the progress event and delays each report by
            // 10 ms.
            Thread.Sleep(10);
        }
        /// <summary>
        /// A message box is shown for an exception that ended the work, or when _check is false
        /// after cancelling, or true after a normal finish. The form is then reset for the next
        /// run whatever the outcome.
        /// </summary>
        private void backgroundWorker_Print_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) // Event Finish
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.ToString());
            else if (e.Cancelled) // Check Cancel
            {
                if (!_check)
                    MessageBox.Show(_message);
            }
            else
            {
                if (_check)
                {
                    MessageBox.Show(_message);
                }
            }
            labelControl_Handeling.Visible = false;
            progressBarControl_Handeling.Visible = false;
            // A maximum of 0 empties the bar so a later run does not start from old progress.
            progressBarControl_Handeling.Properties.Maximum = 0;
            AmountInvoiceDownload = 0;
            _check = false;
            _checkUpProcess = false;
            xtraTabControl_Action.Enabled = true;
            simpleButton_CancelAction.Text = "Thoát";
            // The result lists are emptied so entries from this run are not counted in the next
            // one.
            _ListInvoiceOneHoanTat.Clear();
            _ListInvoiceOneHuy.Clear();
            _ListInvoiceOneLoi.Clear();
            _ListInvoiceNTSHoanTat.Clear();
            _ListInvoiceNTSHuy.Clear();
            _ListInvoiceNTSLoi.Clear();
            _ListInvoiceSaleHoanTat.Clear();
            _ListInvoiceSaleHuy.Clear();
            _ListInvoiceSaleLoi.Clear();
            // Restores the default message used by the next run's completion check.
            _message = "Hỗ trợ: 19000000";
        }
        #endregion XtraTabControl_Action

        #region Events

        #region Action Printing

        private void simpleButton_PrintInvoice_Click(object sender, EventArgs e)
        {
            // RunWorkerAsync throws if the worker is already running, so while a run is in
            // progress a click does nothing.
            if (backgroundWorker_Print.IsBusy != true)

            {
                xtraTabControl_Action.Enabled = false;
                simpleButton_CancelAction.Visible = true;
                simpleButton_CancelAction.Enabled = true;
                simpleButton_CancelAction.Text = "Hủy in hóa đơn";
                // SelectedValue must hold a Guid; a null or other type throws here before the
                // worker starts.
                _comboxServiceSelectValue = (Guid)comboBox_ListTemplateInvoice.SelectedValue;
                _comboxServiceTemplateText = comboBox_ListTemplateInvoice.Text;
                _textBoxServiceSeriText = textEdit_SeriInvoice.Text;
                // The value 10 is delivered to the worker's DoWork handler as its argument.
                backgroundWorker_Print.RunWorkerAsync(10); // Start Event
            }
        }
        #endregion Action Printing

        #region Events Form

        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No sets Cancel, which keeps the form open.
            if (MessageBox.Show("Bạn có chắc là muốn thoát không?", "Thông báo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        #endregion Events Form

        #endregion Events

        #region Events textEdit

        private void textEdit_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key, which triggers the same check as clicking the check button.
            if (e.KeyChar == '\r')
            {
                simpleButton_Check_Click(sender, e);
            }
        }

        #endregion Events textEdit

        #region Event Form ComboBox
        private void comboBox_ListTemplateInvoice_SelectedIndexChanged(object sender, EventArgs e)
        {
        }//Click Combox Event
        #endregion Event Form ComboBox
        #endregion Printing

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, so the check avoids
            // disposing nothing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
