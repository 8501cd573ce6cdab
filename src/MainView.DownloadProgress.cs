/*
 * Drives the UI side of the download background worker. Each progress report shows its status text
 * and, once _checkUpProcess is set, steps a percentage bar whose maximum is AmountInvoiceDownload.
 * On completion the worker shows an error or _message. It then hides the progress controls, resets
 * the counters and flags, re-enables the action tabs and empties the nine per-category invoice
 * lists. The cancel button asks the download and print workers to stop, and closes the application
 * only when no worker, including the check worker, is busy.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        private void backgroundWorker_Download_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            labelControl_Handeling.Visible = true;
            labelControl_Handeling.Text = e.UserState.ToString();
            progressBarControl_Handeling.Visible = true;
            progressBarControl_Handeling.Properties.Maximum = AmountInvoiceDownload;
            progressBarControl_Handeling.Properties.Step = 1;
            progressBarControl_Handeling.Properties.PercentView = true;
            progressBarControl_Handeling.Properties.ShowTitle = true;
            // The bar moves one step per report only while _checkUpProcess is true; earlier
            // reports change the label without advancing it.
            if (_checkUpProcess)
            {
                progressBarControl_Handeling.PerformStep();
                progressBarControl_Handeling.Update();
            }
            System.Threading.Thread.Sleep(10);
        }

        private void backgroundWorker_Download_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception that ends the work shows its text, as the download loops' catch does.
            if (e.Error != null)
                MessageBox.Show(e.Error.ToString());
            else if (e.Cancelled == true)
            {
                // A cancelled run shows _message only when _check is false, while a finished run
                // shows it only when _check is true.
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
            // Zeroing the maximum and AmountInvoiceDownload makes the next run start from an empty
            // bar; the next report sets the maximum again.
            progressBarControl_Handeling.Properties.Maximum = 0;
            AmountInvoiceDownload = 0;
            _check = false;
            _checkUpProcess = false;
            xtraTabControl_Action.Enabled = true;
            simpleButton_CancelAction.Text = "Thoát";
            #region Clear
            _ListInvoiceOneHoanTat.Clear();
            _ListInvoiceOneHuy.Clear();
            _ListInvoiceOneLoi.Clear();

            _ListInvoiceNTSHoanTat.Clear();
            _ListInvoiceNTSHuy.Clear();
            _ListInvoiceNTSLoi.Clear();

            _ListInvoiceSaleHoanTat.Clear();
            _ListInvoiceSaleHuy.Clear();
            _ListInvoiceSaleLoi.Clear();
            // Restores the default support text so a later run does not show this run's message.
            _message = "Hỗ trợ: 1900 0000";
            #endregion
        }

        private void simpleButton_CancelDownloading_Click(object sender, EventArgs e)
        {
            if (backgroundWorker_Download.IsBusy && backgroundWorker_Download.WorkerSupportsCancellation)
            {
                backgroundWorker_Download.CancelAsync();
            }
            if (backgroundWorker_Print.IsBusy && backgroundWorker_Print.WorkerSupportsCancellation)
            {
                backgroundWorker_Print.CancelAsync();
            }
            // IsBusy stays true until a worker's completion event has run, so a click during work
            // only requests cancellation, and a later click after all three workers finish exits.
            if(!backgroundWorker_Print.IsBusy && !backgroundWorker_Download.IsBusy && !backgroundWorker_Check.IsBusy)
            {
                Application.Exit();
            }
        }

        private void checkEdit_DownloadPdf_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkEdit_DownloadPdfConvert_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
