/*
 * Empty POCO view model with no state or commands.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

namespace DownloadCALVENIXInvoices
{
    [POCOViewModel]
    public class MainViewModel
    {
        public MainViewModel()
        {
        }
    }
}
