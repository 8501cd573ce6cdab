using System.Data.Entity.Core.Objects;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DownloadCALVENIXInvoices.Entity;
using DownloadCALVENIXInvoices.InvoiceService;
using DownloadCALVENIXInvoices.Properties;
using DownloadCALVENIXInvoices.XSLT;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using DownloadCALVENIXInvoices.FileFunc;

namespace DownloadCALVENIXInvoices
{
	public partial class MainView : DevExpress.XtraEditors.XtraForm
	{
	}
}
