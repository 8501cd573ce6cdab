/*
 * Covers the main window apart from downloading and printing: the start-up server list, the
 * single-instance check, sign-in messages and tab states, the switch between number and date
 * range, account change, closing, and saving a connection string into the program's config. The
 * Window wrapper reaches controls by name, records shown messages and answers questions with
 * Answer. AddTemplate is shared with the download and print tests; a null invoiceType gives a
 * template whose runs end in an exception.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DownloadCALVENIXInvoices.Entity;
using Application = System.Windows.Forms.Application;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Inserts a CRMIServices row for the seller; id lets a caller fix the service id instead
        /// of a random one.
        /// </summary>
        internal static void AddTemplate(TestDatabase db, string taxCode, string code, string series, string invoiceType = "53E98E5C-6428-4EAE-8293-077FCA83D935", Guid? id = null)
        {
            db.Insert("Invoices.db", "CRMIServices", new { CRMServiceId = id ?? Guid.NewGuid(), InvoiceTypeId = invoiceType, templateCode = code, invoiceSeries = series, sellerTaxCode = taxCode });
        }

        [Fact]
        public void StartListsTheServersOfTheCRMDatabase()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                // The database is created before the window, which fills this combo from
                // CRMServers when it starts.
                var servers = window.Get<ComboBox>("comboBox_ListCRMServer");
                Assert.Equal(new[] { "Máy chủ 1" }, servers.Items.Cast<CRMServer>().Select(s => s.ManagerSite));
                Assert.Equal(db.ServerId, servers.SelectedValue);
                // After start, only the main window is visible.
                Assert.Equal(new[] { window.View }, Application.OpenForms.Cast<Form>().Where(f => f.Visible));
            }
        }

        [Fact]
        public void SecondStartShowsTheNoticeAndExits()
        {
            // Holding the same named mutex makes Main behave as a second start.
            using (new Mutex(true, "Download CALVENIX Invoice....", out bool created))
            {
                Assert.True(created);
                string shown = null;
                // Main blocks while its message box is open, so a timer on this thread polls every
                // 50 ms for the box, reads its private text field and closes it with OK.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.DialogResult = DialogResult.OK;
                };
                timer.Start();
                // The culture is saved and restored so that anything Main sets on this thread
                // doesn't reach later tests.
                var culture = Thread.CurrentThread.CurrentCulture;
                try { typeof(MainView).Assembly.GetType("DownloadCALVENIXInvoices.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                finally { timer.Dispose(); Thread.CurrentThread.CurrentCulture = culture; }
                Assert.Equal("Chương trình đang chạy.", shown);
                // No MainView was opened, so Main returned after the notice.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainView);
            }
        }

        [Fact]
        public void CheckShowsEachFailureAndSignsInAGoodSeller()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                // One good user and one locked user; two templates for the good seller, listed
                // later in this order.
                db.AddUser("0101234567", "pw");
                db.AddUser("0200000000", "pw", locked: true);
                AddTemplate(db, "0101234567", "01GTKT0/001", "AA/22E");
                AddTemplate(db, "0101234567", "02GTTT0/001", "BB/22E");

                // Each attempt adds exactly one message, in the order the assertion lists: empty
                // tax code, empty password, unknown user, wrong password, locked account.
                window.SignIn("", "pw");
                window.SignIn("0101234567", "");
                window.SignIn("0999999999", "pw");
                window.SignIn("0101234567", "wrong");
                window.SignIn("0200000000", "pw");
                Assert.Equal(new[]
                {
                    "Vui lòng nhập Mã số thuế",
                    "Vui lòng nhập mật khẩu",
                    "Không có tài khoản này",
                    "Tài khoản hoặc mật khẩu đăng nhập chưa chính xác, bạn vui lòng kiểm tra lại",
                    "Tài khoản bị khóa vui lòng liên hệ nhà cung cấp",
                }, window.Messages);
                // A check that throws (here the invoice database is read-only) fails with the error.
                db.Execute("CRM.db", "UPDATE CRMServers SET ConnectionString = ConnectionString || ';Read Only=True'");
                // The failed check shows its error text as the message.
                window.SignIn("0101234567", "pw");
                Assert.Contains("readonly", window.Messages.Last());
                // Restored so that the next check can write to the database again.
                db.Execute("CRM.db", "UPDATE CRMServers SET ConnectionString = replace(ConnectionString, ';Read Only=True', '')");
                // After failed checks the sign-in tab stays enabled and the action tab stays
                // disabled.
                Assert.True(window.Get<Control>("xtraTabControl_Infomation").Enabled);
                Assert.False(window.Get<Control>("xtraTabControl_Action").Enabled);

                // Enter in the password box checks as the button does.
                window.Get<Control>("textEdit_MST").Text = "0101234567";
                window.Get<Control>("textEdit_Password").Text = "pw";
                // '\r' is the Enter key; the handler starts the same check worker that WaitFor
                // then waits on.
                window.Call("textEdit_Password_KeyPress", window.Get<Control>("textEdit_Password"), new KeyPressEventArgs('\r'));
                window.WaitFor("backgroundWorker_Check");

                Assert.Equal("Tài khoản hợp lệ", window.Messages.Last());
                // The company name is shown in upper case.
                Assert.Equal("CÔNG TY 0101234567", window.Get<Label>("label_CompanyName").Text);
                // The per-run download quota shown after sign-in.
                Assert.Equal("1000", window.Get<Label>("label_AmountNumberDownload").Text);
                Assert.True(window.Get<Control>("xtraTabControl_Action").Enabled);
                var templates = window.Get<ComboBox>("comboBox_ListTemplateInvoice");
                Assert.Equal(new[] { "01GTKT0/001", "02GTTT0/001" }, templates.Items.Cast<CRMIService>().Select(s => s.templateCode));

                // Picking a template fills the series box with that template's series.
                templates.SelectedIndex = 1;
                Assert.Equal("BB/22E", window.Get<TextEdit>("textEdit_SeriInvoice").Text);
            }
        }

        [Fact]
        public void NumberOrDateChoiceSwitchesTheInputs()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                db.AddUser("0101234567", "pw");
                window.SignIn("0101234567", "pw");
                var choice = window.Get<RadioGroup>("radioGroup_SelectNumberOrDate");
                // Index 1 is the date range: the number spins are disabled, the date edits
                // enabled, and the start date set to today.
                choice.SelectedIndex = 1;
                Assert.False(window.Get<SpinEdit>("spinEdit_FromNumber").Enabled);
                Assert.True(window.Get<DateEdit>("dateEdit_ToDate").Enabled);
                Assert.Equal(DateTime.Today, window.Get<DateEdit>("dateEdit_FromDate").DateTime.Date);
                // Index 0 switches back.
                choice.SelectedIndex = 0;
                Assert.True(window.Get<SpinEdit>("spinEdit_ToNumber").Enabled);
                Assert.False(window.Get<DateEdit>("dateEdit_FromDate").Enabled);
            }
        }

        [Fact]
        public void ChangeAccountResetsTheForm()
        {
            using (var db = new TestDatabase())
            using (var window = new Window())
            {
                db.AddUser("0101234567", "pw");
                window.SignIn("0101234567", "pw");
                // A changed value, so the reset below can be seen.
                window.Get<SpinEdit>("spinEdit_ToNumber").Value = 20;

                // Change Account returns to the sign-in state, clears the inputs and sets the end
                // number back to 1.
                window.Click("simpleButton_ChangeAccount");

                Assert.True(window.Get<Control>("xtraTabControl_Infomation").Enabled);
                Assert.False(window.Get<Control>("xtraTabControl_Action").Enabled);
                Assert.Equal("TÊN CÔNG TY", window.Get<Label>("label_CompanyName").Text);
                Assert.Equal("", window.Get<TextEdit>("textEdit_MST").Text);
                Assert.Equal("", window.Get<TextEdit>("textEdit_Password").Text);
                Assert.Equal(1m, window.Get<SpinEdit>("spinEdit_ToNumber").Value);
            }
        }

        [Fact]
        public void ClosingAsksFirstAndExitClosesWhenNothingRuns()
        {
            // The database exists only so that the window can start.
            using (new TestDatabase())
            using (var window = new Window())
            {
                // Answering No to the exit question keeps the window open.
                window.Answer = DialogResult.No;
                // Close raises the question; DoEvents lets queued work run before the checks.
                window.View.Close();
                Application.DoEvents();
                Assert.Equal(new[] { "Bạn có chắc là muốn thoát không?" }, window.Messages);
                Assert.True(window.View.Visible);

                window.Answer = DialogResult.Yes;
                // With nothing running, the cancel button closes the window and asks again, so
                // there are two messages in all.
                window.Click("simpleButton_CancelAction");
                Application.DoEvents();
                Assert.Equal(2, window.Messages.Count);
                // After Yes, the window is either disposed or hidden.
                Assert.True(window.View.IsDisposed || !window.View.Visible);
            }
        }

        [Fact]
        public void EditConnectionStringSavesIntoTheProgramsConfig()
        {
            // Config file of the running test process; its text is saved so that the finally block
            // can restore it.
            string path = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).FilePath;
            string before = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
            try
            {
                // Two calls with the same name: the value of the second is what is read back.
                MainView.EditConnectionString("NextAccount", "Data Source=next.db");
                MainView.EditConnectionString("NextAccount", "Data Source=other.db");
                // The config is reopened from disk, so the check reads what was saved.
                var saved = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings["NextAccount"];
                Assert.Equal("Data Source=other.db", saved.ConnectionString);
            }
            finally
            {
                // A file that didn't exist before is removed; otherwise its old text is written
                // back.
                if (before == null) System.IO.File.Delete(path); else System.IO.File.WriteAllText(path, before);
            }
        }
    }
}
