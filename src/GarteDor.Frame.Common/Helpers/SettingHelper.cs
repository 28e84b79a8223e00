using System;
using System.Configuration;

namespace GarteDor.Frame.Common.Helpers
{
    public class SettingHelper
    {
        public static String GetAppSetting(String key)
        {
            string value = string.Empty;
            if (ConfigurationManager.AppSettings[key] != null)
                return ConfigurationManager.AppSettings[key].ToString();
            else if (ConfigurationManager.ConnectionStrings[key] != null)
                return ConfigurationManager.ConnectionStrings[key].ToString();

            return value;
        }
    }
}
