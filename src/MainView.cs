/*
 * Main DevExpress form that lets the user pick a CRM server, check a connection and download
 * invoices through background workers. On load it binds the server list to a combo box. The Check
 * and Download buttons copy the selected combo box values and text box values into private fields
 * on the UI thread, then start their BackgroundWorker. The worker code can read those fields
 * instead of the controls. GetListInvoiceOneToNumber fetches invoice lists by number range for
 * each ticked status and reports its outcome through the shared counter, _check and _message.
 * EditConnectionString rewrites a named connection string in the executable's config file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DownloadCALVENIXInvoices.Controller;
using DownloadCALVENIXInvoices.Entity;
using System.Data.Entity.Core.Objects;
using System.Drawing.Imaging;
using Newtonsoft.Json.Linq;

namespace DownloadCALVENIXInvoices
{
    public partial class MainView : DevExpress.XtraEditors.XtraForm
    {
        private XtraReport report = null;
        #region Biến trung gian lưu dữ liệu
        /// <summary>
        /// Values copied from controls before a worker starts, so that worker-side code can read
        /// plain fields instead of the controls.
        /// </summary>
        private UsersCRMCustomer _usernameparent = null;
        private Guid _comboxServiceSelectValue;
        private string _comboxServiceTemplateText;
        private string _textBoxServiceSeriText;
        private Guid _comboxSelectValue;
        #region Số lượng file tải thành công, số lượng file tải thất bại, số lượng file tải bị hủy
        /// <summary>
        /// Running total that GetListInvoiceOneToNumber adds each fetched list's count to; it is
        /// not reset in that method.
        /// </summary>
        private int AmountInvoiceDownload = 0;
        /// <summary>
        /// Each invoice type keeps three lists, one per outcome named in the region header;
        /// GetListInvoiceOneToNumber replaces the first two lists wholesale.
        /// </summary>
        private List<ListInvoiceGTGTOne> _ListInvoiceOneHoanTat = new List<ListInvoiceGTGTOne>();
        private List<ListInvoiceGTGTOne> _ListInvoiceOneHuy = new List<ListInvoiceGTGTOne>();
        private List<ListInvoiceGTGTOne> _ListInvoiceOneLoi = new List<ListInvoiceGTGTOne>();

        private List<ListInvoiceGTGT> _ListInvoiceNTSHoanTat = new List<ListInvoiceGTGT>();
        private List<ListInvoiceGTGT> _ListInvoiceNTSHuy = new List<ListInvoiceGTGT>();
        private List<ListInvoiceGTGT> _ListInvoiceNTSLoi = new List<ListInvoiceGTGT>();

        private List<ListInvoiceSale> _ListInvoiceSaleHoanTat = new List<ListInvoiceSale>();
        private List<ListInvoiceSale> _ListInvoiceSaleHuy = new List<ListInvoiceSale>();
        private List<ListInvoiceSale> _ListInvoiceSaleLoi = new List<ListInvoiceSale>();
        #endregion

        #region Các giá trị để tải hóa đơn
        /// <summary>
        /// Range bounds and identifiers used for a download; GetListInvoiceOneToNumber takes range
        /// and seri as parameters but reads _invoiceTemplate and _sellerTaxCode from here.
        /// </summary>
        private int _fromNumber = 0;
        private int _toNumber = 0;
        private string _invoiceSeri = "";
        private string _invoiceTemplate = "";
        private string _sellerTaxCode = "";
        #endregion

        #region Các biến để in hóa đơn
        private int CountItem = 0;
        private int linenumber = 0;
        /// <summary>
        /// Starts at 1 while the other print counters start at 0.
        /// </summary>
        private int demSoDong = 1;
        #endregion

        #region Kiểm tra kết nối ISV
        /// <summary>
        /// Stays true until a step fails; GetListInvoiceOneToNumber sets it false and puts the
        /// reason in _message when nothing is found.
        /// </summary>
        private bool _check = true;
        #endregion

        #region Báo lỗi nếu xảy ra vần đề với hóa đơn
        private string _message = "";
        #endregion

        #region Chuỗi Số lượng hóa đơn tải được
        private string AmountNumberDownload = "";
        #endregion

        #region Biến xử lý cho hủy tác vụ
        private bool _checkUpProcess = false;
        #endregion

        #region PDF
        private bool _checkPDF = false;
        private bool _checkPDFConvert = false;
        #endregion

        #endregion

        #region Controls
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraBars.TabFormPage tabFormPage1;
        private DevExpress.XtraLayout.LayoutControlGroup groupControl2item;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_ListCRMServer;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton simpleButton_Check;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl_Action;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_DownloadInvoice;
        private DevExpress.XtraEditors.SimpleButton simpleButton_DownloadInvoice;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_AmountNumberDownload;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_ViewInforAmountNumber;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl_Infomation;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_Infomation;
        private DevExpress.XtraEditors.SpinEdit spinEdit_ToNumber;
        private DevExpress.XtraEditors.SpinEdit spinEdit_FromNumber;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.LabelControl labelControl_Handeling;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl_Handeling;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit_Path;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.DateEdit dateEdit_FromDate;
        private DevExpress.XtraEditors.DateEdit dateEdit_ToDate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private DevExpress.XtraEditors.CheckEdit checkEdit_DownloadXML;
        private DevExpress.XtraEditors.CheckEdit checkEdit_DownloadPdf;
        private DevExpress.XtraEditors.RadioGroup radioGroup_SelectNumberOrDate;
        private DevExpress.XtraEditors.SimpleButton simpleButton_ChangeAccount;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraEditors.CheckEdit checkEdit_HDHoanTat;
        private DevExpress.XtraEditors.CheckEdit checkEdit_HDDaHuy;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Check;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBar_Check;
        private DevExpress.XtraEditors.LabelControl labelControl_Check;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Download;
        private DevExpress.XtraEditors.SimpleButton simpleButton_CancelAction;
        private DevExpress.XtraEditors.CheckEdit checkEdit_DownloadPdfConvert;
        private System.Windows.Forms.Label label_CompanyName;
        private DevExpress.XtraEditors.SimpleButton simpleButton_PrintInvoice;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Print;
        private DevExpress.XtraEditors.TextEdit textEdit_MST;
        private DevExpress.XtraEditors.TextEdit textEdit_Password;
        private System.Windows.Forms.ComboBox comboBox_ListTemplateInvoice;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.TextEdit textEdit_SeriInvoice;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Khởi tạo
        public MainView()
        {
            InitializeComponent();

            //Định dạng đầu vào của tiền thành số
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("vi-VN");
            // Clones the current culture by name so only the separators change; for example 1234.5
            // then formats as 1.234,5. Only the thread running the constructor gets this culture.
            var cultureInfo = new System.Globalization.CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            cultureInfo.NumberFormat.NumberDecimalSeparator = ",";
            cultureInfo.NumberFormat.NumberGroupSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
        }
        #endregion

        #region Khai báo Entity
        #region InitializeBindings entity

        private void InitializeBindings()
        {

        }
        #endregion

        #region Event
        #region Chức năng kiểm tra kết nối ISV
        /// <summary>
        /// Does nothing while a check is already running, since RunWorkerAsync throws on a busy
        /// worker.
        /// </summary>
        private void simpleButton_Check_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker_Check.IsBusy)
            {
                // Locks the information tab so the selected server cannot change while the check
                // runs.
                xtraTabControl_Infomation.Enabled = false;
                this.labelControl_Check.Visible = true;
                this.marqueeProgressBar_Check.Visible = true;
                this.labelControl_Check.Text = "Bắt đầu kiểm tra";
                // Unboxing to Guid requires a selected item whose CRMServerId is a Guid; an empty
                // selection makes this cast throw before the worker starts.
                _comboxSelectValue = (Guid)comboBox_ListCRMServer.SelectedValue;
                // 10 reaches the worker as DoWorkEventArgs.Argument.
                backgroundWorker_Check.RunWorkerAsync(10);
            }
        }
        #endregion

        #region Chức năng thay đổi tài khoản ISV cho lần sử dụng tiếp theo


        /// <summary>
        /// Replaces a named connection string in the executable's own config file so the next run
        /// picks it up.
        /// </summary>
        public static void EditConnectionString(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing first ensures the key ends up with only the new entry.
            config.ConnectionStrings.ConnectionStrings.Remove(key);

            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(key, value));
            // Modified mode writes only the changed sections back to the file.
            config.Save(ConfigurationSaveMode.Modified);
            // Without this, ConfigurationManager keeps returning the cached section and the
            // running process would still see the old value.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        #endregion

        #region Load form
        private void MainView_Load(object sender, EventArgs e)
        {
            var listCRM = ControllerCRM.CRMServer();
            // ValueMember makes SelectedValue return CRMServerId, which the Check button unboxes
            // as a Guid.
            comboBox_ListCRMServer.DataSource = listCRM;
            comboBox_ListCRMServer.DisplayMember = "ManagerSite";
            comboBox_ListCRMServer.ValueMember = "CRMServerId";

            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        #region Download danh sách HĐGTGT từ Số đến Số

        /// <summary>
        /// Returns true when there is nothing to download, not on success. Each ticked status
        /// checkbox triggers one controller query over the range, template, seri and seller tax
        /// code. The query's list replaces the matching field and its count is added to
        /// AmountInvoiceDownload. For example, 3 completed plus 2 cancelled raises a zero counter
        /// to 5 and returns false. If neither box is ticked, the counter is unchanged.
        /// </summary>
        private bool GetListInvoiceOneToNumber(int _fromNumber, int _toNumber, string _invoiceSeri)
        {
            if (checkEdit_HDHoanTat.Checked)
            {
                // The parameters shadow the fields of the same name, so the range and seri come
                // from the caller.
                _ListInvoiceOneHoanTat = ControllerInvoice.GetListInvoiceOneToNumberHoanTat(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate,_invoiceSeri, _sellerTaxCode);
                AmountInvoiceDownload += _ListInvoiceOneHoanTat.Count;
            }
            if (checkEdit_HDDaHuy.Checked)
            {
                _ListInvoiceOneHuy = ControllerInvoice.GetListInvoiceOneToNumberHuy(_comboxSelectValue, _fromNumber, _toNumber, _invoiceTemplate, _invoiceSeri, _sellerTaxCode);
                AmountInvoiceDownload += _ListInvoiceOneHuy.Count;
            }
            // Because the counter is added to and not reset here, this fires only when it was
            // already zero and every query returned nothing or was skipped.
            if (AmountInvoiceDownload == 0)
            {
                // Signals failure to later steps through shared state rather than by throwing.
                _check = false;
                _message = "Không tìm thấy HĐ nào cần tải";
                return true;
            }

            return false;
            

        }
        #endregion

        #endregion


        /// <summary>
        /// Guarded like the Check button so a second click during a download does nothing.
        /// </summary>
        private void simpleButton_DownloadInvoice_Click(object sender, EventArgs e)
        {
            if (!backgroundWorker_Download.IsBusy)
            {
                // Locks the action tab and shows an enabled cancel button for the duration of the
                // download.
                xtraTabControl_Action.Enabled = false;
                this.simpleButton_CancelAction.Visible = true;
                this.simpleButton_CancelAction.Enabled = true;
                this.simpleButton_CancelAction.Text = "Hủy tải hóa đơn";
                // Template id, template text and seri are captured here on the UI thread; the cast
                // throws if no template is selected.
                _comboxServiceSelectValue = (Guid)comboBox_ListTemplateInvoice.SelectedValue;
                _comboxServiceTemplateText = comboBox_ListTemplateInvoice.Text;
                _textBoxServiceSeriText = textEdit_SeriInvoice.Text;
                backgroundWorker_Download.RunWorkerAsync(10);
            }
        }

        #endregion
        #endregion
    }
}
