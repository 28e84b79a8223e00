/*
 * Base class for the providers. It holds one MssqlDatabase, which SetDefaultConnection builds from
 * the ConnectionString app setting. Each derived constructor calls it, so Database is set before
 * any query runs.
 */
using GarteDor.Layers.Core.Connection.Database;
using GarteDor.Frame.Common.Helpers;

namespace GarteDor.Layers.Core.Provider
{
    public abstract class Provider
    {
        private MssqlDatabase _database;

        public MssqlDatabase Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public void SetDefaultConnection()
        {
            Database = new MssqlDatabase(SettingHelper.GetAppSetting("ConnectionString"));
        }
    }
}
