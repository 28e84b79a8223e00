namespace Common.Helpers
{
    /// <summary>
    /// Static class used to format script output.
    /// </summary>
    public static class JSHelper
    {
        #region "Variables"

        /// <summary>
        /// The beginning tag of a JS script
        /// </summary>
        private static string _begintag = "<script type='text/javascript'>";

        /// <summary>
        /// The ending tag of a JS script
        /// </summary>
        private static string _endtag = "</script>";

        #endregion

        /// <summary>
        /// Used to add the new scripttags if necessary.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="addscripttags"></param>
        /// <returns></returns>
        public static string Parse(string value, bool addscripttags)
        {
            // The value is inserted unescaped. For example, Parse("a()", true) gives "<script
            // type='text/javascript'>a()</script>".
            return addscripttags ? _begintag + value + _endtag : value;

        }


    }
}
