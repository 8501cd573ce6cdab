/*
 * Checks SecurityMembership.ValidateUser against users stored in the test database: the user
 * returned, the status given through the out parameter, and the failure count and lock flag
 * written back. Stored passwords come from TestDatabase.HashPassword.
 */
using System;
using DownloadCALVENIXInvoices.Invoicecode;
using Xunit;

namespace DownloadCALVENIXInvoices.Tests
{
    public class SignInTests
    {
        [Fact]
        public void GoodPasswordReturnsTheUserAndResetsTheFailures()
        {
            using (var db = new TestDatabase())
            {
                // Three earlier failures, so the reset to zero is visible.
                db.AddUser("0101234567", "mật-khẩu", failures: 3);
                var user = SecurityMembership.ValidateUser(db.ServerId, "0101234567", "mật-khẩu", out string status);
                Assert.Equal("OK", status);
                Assert.Equal("Công ty 0101234567", user.NameCustomer);
                // SQLite returns integers as long, hence 0L.
                Assert.Equal(0L, db.Scalar("Invoices.db", "SELECT PasswordFailuresSinceLastSuccess FROM UsersCRMCustomers"));
            }
        }

        [Fact]
        public void WrongPasswordFailsAndTheCountIsSavedUntilTheLock()
        {
            using (var db = new TestDatabase())
            {
                // 99 failures: the next wrong attempt is the 100th and still leaves the account
                // open.
                db.AddUser("0101234567", "secret", failures: 99);
                // "Secret" differs from "secret" only in case and still fails, so the comparison
                // is case-sensitive.
                Assert.Null(SecurityMembership.ValidateUser(db.ServerId, "0101234567", "Secret", out string status));
                Assert.Equal("Fail", status);
                Assert.Equal(100L, db.Scalar("Invoices.db", "SELECT PasswordFailuresSinceLastSuccess FROM UsersCRMCustomers"));
                Assert.Equal(false, db.Scalar("Invoices.db", "SELECT IsLockedOut FROM UsersCRMCustomers"));

                // The 101st failure sets the lock.
                SecurityMembership.ValidateUser(db.ServerId, "0101234567", "Secret", out status);
                Assert.Equal(true, db.Scalar("Invoices.db", "SELECT IsLockedOut FROM UsersCRMCustomers"));
                // Once the account is locked, even the right password returns the lock status.
                SecurityMembership.ValidateUser(db.ServerId, "0101234567", "secret", out status);
                Assert.Equal("user_is_lock", status);

                // A stored password that is not a hash of the stored format never matches.
                db.Insert("Invoices.db", "UsersCRMCustomers", new { UserId = Guid.NewGuid(), UserName = "0202", Password = "secret", Active = true, IsLockedOut = false, PasswordFailuresSinceLastSuccess = 0 });
                SecurityMembership.ValidateUser(db.ServerId, "0202", "secret", out status);
                Assert.Equal("Fail", status);
            }
        }

        [Fact]
        public void LockedInactiveUnknownAndEmptyUsersGetTheirStatus()
        {
            using (var db = new TestDatabase())
            {
                // Active may be true, false or null; null gets the same status as false.
                db.AddUser("111", "pw", locked: true);
                db.AddUser("222", "pw", active: false);
                db.AddUser("444", "pw", active: null);
                string status;
                Assert.Null(SecurityMembership.ValidateUser(db.ServerId, "111", "pw", out status));
                Assert.Equal(AccountCode.user_is_lock.ToString(), status);
                Assert.Null(SecurityMembership.ValidateUser(db.ServerId, "222", "pw", out status));
                Assert.Equal(AccountCode.user_is_active.ToString(), status);
                Assert.Null(SecurityMembership.ValidateUser(db.ServerId, "444", "pw", out status));
                Assert.Equal(AccountCode.user_is_active.ToString(), status);
                // No row exists for "333".
                Assert.Null(SecurityMembership.ValidateUser(db.ServerId, "333", "pw", out status));
                Assert.Equal(AccountCode.no_user.ToString(), status);
                // An empty name or password is reported as "user" or "password". User 111 is
                // locked, yet the empty password is what comes back, so empty input is checked
                // before the account.
                SecurityMembership.ValidateUser(db.ServerId, "", "pw", out status);
                Assert.Equal("user", status);
                SecurityMembership.ValidateUser(db.ServerId, "111", "", out status);
                Assert.Equal("password", status);
            }
        }
    }
}
