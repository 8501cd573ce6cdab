using System.Data.Entity.Core.Objects;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DownloadCALVENIXInvoices.Entity;
using DownloadCALVENIXInvoices.Properties;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace DownloadCALVENIXInvoices
{
	public partial class MainView : DevExpress.XtraEditors.XtraForm
	{
	}
}
