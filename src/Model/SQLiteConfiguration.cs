using System.Data.Entity;
using System.Data.Entity.Core.Common;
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
        }
        #endregion
    }
}
