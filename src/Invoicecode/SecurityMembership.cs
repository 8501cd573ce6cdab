/*
 * Checks a user name and password against the stored hash in one server's user table. It updates
 * the success or failure counters and the lockout flag, and reports the outcome through an out
 * status string. The single static method opens its own data context for each call and saves
 * before it returns.
 */
using System;
using System.Linq;
using DownloadCALVENIXInvoices.Entity;

namespace DownloadCALVENIXInvoices.Invoicecode
{
    public class SecurityMembership
    {
        #region
        /// <summary>
        /// Returns the user only when status is "OK". Every other path returns null, with status
        /// naming the reason.
        /// </summary>
        public static UsersCRMCustomer ValidateUser(Guid CRMServerid, string user, string password, out string status)
        {
            if (string.IsNullOrEmpty(user)) { status = "user"; return null; }
            if (string.IsNullOrEmpty(password)) { status = "password"; return null; }
            // A context is built for the given server id on each call and is disposed when the
            // method returns.
            using (var invoiceEntities = new InvoicesEntities(CRMServerid))
            {
                UsersCRMCustomer userCRMCustomer = null;
                userCRMCustomer = invoiceEntities.UsersCRMCustomers.FirstOrDefault(Usr => Usr.UserName == user);
                // nameof turns each code into its member name as a string, for example "no_user".
                // The early returns here write nothing to the database.
                if (userCRMCustomer == null) { status = nameof(AccountCode.no_user); return null; }

                if (userCRMCustomer.IsLockedOut) { status = nameof(AccountCode.user_is_lock); return null; }

                // A null Active value counts as not active.
                if (userCRMCustomer.Active != true) { status = nameof(AccountCode.user_is_active); return null; }

                string pwdFromDb = userCRMCustomer.Password;
                // A null stored hash counts as a failed match, and the verifier is not called.
                bool verificationSucceeded = (pwdFromDb != null && SecurityCrypto.VerifyHashedPassword(pwdFromDb, password));

                if (verificationSucceeded)
                {
                    userCRMCustomer.PasswordFailuresSinceLastSuccess = 0;
                    userCRMCustomer.LastLoginDate = DateTime.UtcNow;
                    userCRMCustomer.LastActivityDate = DateTime.UtcNow;
                }
                else
                {
                    int failures = userCRMCustomer.PasswordFailuresSinceLastSuccess;

                    // Worked trace: at 99 failures, a wrong password raises the count to 100
                    // without locking. The next wrong password finds 100 and sets IsLockedOut, so
                    // the lock comes on the 101st failure in a row and the count stops rising.
                    if (failures < 100)
                    {
                        userCRMCustomer.PasswordFailuresSinceLastSuccess += 1;
                        userCRMCustomer.LastPasswordFailureDate = DateTime.UtcNow;
                    }
                    else if (failures >= 100)
                    {
                        userCRMCustomer.LastPasswordFailureDate = DateTime.UtcNow;
                        userCRMCustomer.LastLockoutDate = DateTime.UtcNow;
                        userCRMCustomer.IsLockedOut = true;
                    }
                }

                // The save runs on both success and failure, so the reset or the failure count is
                // stored before status is set.
                invoiceEntities.SaveChanges();

                if (verificationSucceeded)
                {
                    status = "OK";
                    return userCRMCustomer;
                }
                else
                {
                    status = "Fail";
                    return null;
                }

            }

        }
        #endregion
    }
}
