/*
 * Looks a key up in appSettings first, then in connectionStrings, returning the connection string
 * text, or an empty string when neither has it.
 */
using System;
using System.Configuration;

namespace GarteDor.Frame.Common.Helpers
{
    public class SettingHelper
    {
        public static String GetAppSetting(String key)
        {
            if (ConfigurationManager.AppSettings[key] != null)
                return ConfigurationManager.AppSettings[key];
            else if (ConfigurationManager.ConnectionStrings[key] != null)
                return ConfigurationManager.ConnectionStrings[key].ToString();

            return string.Empty;
        }
    }
}
