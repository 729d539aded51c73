using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Diploma.Model
{
    /// <summary>
    /// Registers the SQLite provider for DiplomContext in code, so no system.data section is
    /// needed in the config file.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration
    {
        #region Конструктор
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new FactoryResolver());
        }
        #endregion

        /// <summary>
        /// On .NET Framework the netstandard build of SQLiteConnection names no provider factory,
        /// so it is given here; any other connection (EF's own EntityConnection) keeps its own.
        /// </summary>
        private class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
