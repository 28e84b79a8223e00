/*
 * Optionally wraps script text in a JavaScript script element; value is a format argument, so
 * braces inside it are kept.
 */
using System;
using System.Web.UI;

namespace GarteDor.Frame.Common.Helpers.UI
{
    public static class JSHelper
    {
        private static string _tag = "<script type='text/javascript'>{0}</script>";

        public static string Include(String value, bool addscripttags)
        {
            if (addscripttags)
                return string.Format(_tag, value);
            else return value;
        }
    }
}
