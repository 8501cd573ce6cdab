using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace DownloadCALVENIXInvoices.Entity
{
    /// <summary>
    /// Entity Framework on SQLite. The netstandard SQLiteConnection names no provider factory, so
    /// the resolver answers SQLiteFactory for it. DbFunctions.TruncateTime reaches SQLite as a call
    /// of a function of that name, registered here.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SQLiteFunction.RegisterFunction(typeof(TruncateTime));
            SetProviderFactoryResolver(new FactoryResolver());
        }

        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection) return SQLiteFactory.Instance;
                if (connection is System.Data.Entity.Core.EntityClient.EntityConnection) return System.Data.Entity.Core.EntityClient.EntityProviderFactory.Instance;
                return DbProviderFactories.GetFactory(connection);
            }
        }

        [SQLiteFunction(Name = "TruncateTime", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class TruncateTime : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return null;
                return Convert.ToDateTime(args[0], System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
            }
        }
    }
}
