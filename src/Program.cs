/*
 * Entry point. It switches the thread culture to a comma decimal separator, applies visual styles
 * and a skin, then runs the main form unless another instance already holds the named mutex.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DownloadCALVENIXInvoices.Invoicecode;


namespace DownloadCALVENIXInvoices
{
    static class Program
    {
        /// <summary>
        /// Điểm chính của ứng dụng.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var culture = new CultureInfo("vi-VN");          
            // The current culture is copied by name so its number format can be edited. Only the
            // decimal separator changes, so 1.5 displays as "1,5".
            CultureInfo cultureCrt = new CultureInfo(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            cultureCrt.NumberFormat.NumberDecimalSeparator = ",";
            Thread.CurrentThread.CurrentCulture = cultureCrt;

            // Application here is the Windows Forms class, because the Entity namespace is not
            // imported.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            DevExpress.Skins.SkinManager.EnableFormSkins();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Visual Studio 2013 Blue");

            // isNewProcess is true only when this call created the mutex. The using holds it for
            // the whole Application.Run, so a second launch gets false and shows the message
            // instead.
            using (Mutex mutex = new Mutex(true, "Download CALVENIX Invoice....", out bool isNewProcess))
            {
                if (isNewProcess)
                {
                    Application.Run(new MainView());
                }
                else { MessageBox.Show("Chương trình đang chạy.", "Thông Báo"); }
            }
        }
    }
}
