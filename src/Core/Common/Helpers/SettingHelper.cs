using System.Configuration;

namespace Common.Helpers
{
    /// <summary>
    /// This class handles setting-related functionality.
    /// </summary>
    public class SettingHelper
    {
        /// <summary>
        /// Gets the value of an AppSetting or ConnectionString depending on what key is provided.
        /// </summary>
        /// <param name="key">The key of the value</param>
        /// <returns>The value</returns>
        public static string GetAppSetting(string key)
        {
            // AppSettings take precedence over a connection string with the same key. A key found
            // in neither gives an empty string, never null.
            if (ConfigurationManager.AppSettings[key] != null)
                return ConfigurationManager.AppSettings[key];
            if (ConfigurationManager.ConnectionStrings[key] != null)
                return ConfigurationManager.ConnectionStrings[key].ToString();
            return string.Empty;
        }
    }
}
