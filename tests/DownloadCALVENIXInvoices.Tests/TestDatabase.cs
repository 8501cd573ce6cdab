/*
 * Builds a fresh pair of SQLite databases for each test in its own temp folder, with raw helpers
 * to insert rows, run SQL and read one value. The constructor points |DataDirectory| at the folder
 * and loads the CRM schema. It then registers one server whose connection string leads to
 * Invoices.db in the same folder, and loads the invoice schema. Because DataDirectory is
 * process-wide, the assembly attribute turns off parallel test runs. Dispose releases pooled
 * connections before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DownloadCALVENIXInvoices.Tests
{
    /// <summary>
    /// A CRM database with one server and that server's invoice database, both made from the
    /// shipped schema in a new folder that |DataDirectory| points at.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        /// <summary>
        /// Unique per instance, so the databases of different tests never share files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "dci-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Id of the only server row; tests pass it to code that finds the invoice database by
        /// server.
        /// </summary>
        public readonly Guid ServerId = Guid.NewGuid();

        public TestDatabase()
        {
            Directory.CreateDirectory(Folder);
            // Any connection string containing |DataDirectory| opened after this resolves to this
            // folder, including the server's.
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            // The schema scripts sit beside the test binaries under Database.
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
            Execute("CRM.db", File.ReadAllText(Path.Combine(schema, "CRM.sql")));
            // BinaryGUID=False stores GUIDs as text, matching how Insert writes Guid values.
            Insert("CRM.db", "CRMServers", new { CRMServerId = ServerId, ManagerSite = "Máy chủ 1", ConnectionString = "Data Source=|DataDirectory|Invoices.db;BinaryGUID=False" });
            Execute("Invoices.db", File.ReadAllText(Path.Combine(schema, "Invoices.sql")));
        }

        public void Execute(string database, string sql)
        {
            using (var connection = Open(database))
            using (var command = new SQLiteCommand(sql, connection)) command.ExecuteNonQuery();
        }

        /// <summary>Inserts the properties of row as the columns of one row.</summary>
        public void Insert(string database, string table, object row) => Insert(database, table, row.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(row)));

        public void Insert(string database, string table, IDictionary<string, object> row)
        {
            using (var connection = Open(database))
            using (var command = new SQLiteCommand($"INSERT INTO \"{table}\" ({string.Join(",", row.Keys.Select(k => "\"" + k + "\""))}) VALUES ({string.Join(",", row.Keys.Select(k => "@" + k))})", connection))
            {
                foreach (var column in row)
                {
                    object value = column.Value;
                    // A Guid goes in as its text form and a DateTime as "yyyy-MM-dd HH:mm:ss";
                    // null becomes DBNull, so the column stores NULL.
                    command.Parameters.AddWithValue("@" + column.Key, value is Guid g ? g.ToString() : value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : value ?? DBNull.Value);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row; integer columns
        /// come back as long.
        /// </summary>
        public object Scalar(string database, string sql)
        {
            using (var connection = Open(database))
            using (var command = new SQLiteCommand(sql, connection)) return command.ExecuteScalar();
        }

        /// <summary>A hash in the stored format that Database/Invoices.sql describes.</summary>
        public static string HashPassword(string password)
        {
            // The salt is seeded from the password length, so the same password always hashes to
            // the same string.
            var salt = new byte[16];
            new Random(password.Length).NextBytes(salt);
            // Base64 of one zero byte, the 16-byte salt and 32 bytes from PBKDF2 with 1000
            // iterations: 49 bytes, which base64 turns into 68 characters.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 1000))
                return Convert.ToBase64String(new byte[] { 0 }.Concat(salt).Concat(pbkdf2.GetBytes(32)).ToArray());
        }

        /// <summary>
        /// The tax code serves as the user name, and the customer name is "Công ty" followed by it;
        /// a null active is stored as NULL.
        /// </summary>
        public void AddUser(string taxCode, string password, bool? active = true, bool locked = false, int failures = 0)
        {
            Insert("Invoices.db", "UsersCRMCustomers", new { UserId = Guid.NewGuid(), UserName = taxCode, NameCustomer = "Công ty " + taxCode, Password = HashPassword(password), Active = active, IsLockedOut = locked, PasswordFailuresSinceLastSuccess = failures });
        }

        /// <summary>
        /// Opens a new connection on each call, and every caller disposes it, so no connection
        /// outlives a helper call.
        /// </summary>
        private SQLiteConnection Open(string database)
        {
            var connection = new SQLiteConnection("Data Source=" + Path.Combine(Folder, database) + ";BinaryGUID=False");
            connection.Open();
            return connection;
        }

        public void Dispose()
        {
            // Pooled connections and unfinalized SQLite objects keep the files open; clearing the
            // pools and running finalizers lets the delete go through.
            SQLiteConnection.ClearAllPools();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A folder that still can't be deleted is left behind instead of failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
