using System;
using System.Security.Cryptography;

namespace DownloadCALVENIXInvoices.Invoicecode
{
    /// <summary>
    /// Password hashes as stored in UsersCRMCustomer.Password: Base64 of one format byte 0x00, a
    /// 16-byte salt and the 32-byte PBKDF2 (HMAC-SHA1, 1000 iterations) key of the password.
    /// </summary>
    public static class SecurityCrypto
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 1000;

        public static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            if (hashedPassword == null || password == null) return false;
            byte[] stored;
            try { stored = Convert.FromBase64String(hashedPassword); }
            catch (FormatException) { return false; }
            if (stored.Length != 1 + SaltSize + KeySize || stored[0] != 0x00) return false;

            byte[] salt = new byte[SaltSize];
            Buffer.BlockCopy(stored, 1, salt, 0, SaltSize);
            byte[] key;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                key = pbkdf2.GetBytes(KeySize);
            }
            // Compared in full, so the time taken does not tell how many bytes matched.
            int diff = 0;
            for (int i = 0; i < KeySize; i++) diff |= key[i] ^ stored[1 + SaltSize + i];
            return diff == 0;
        }
    }
}
