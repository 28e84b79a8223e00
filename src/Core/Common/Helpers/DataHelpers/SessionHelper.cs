using System.Web;

namespace Common.Helpers.DataHelpers
{
    /// <summary>
    /// Every member needs HttpContext.Current with session state enabled. Otherwise Session is null
    /// and the call throws.
    /// </summary>
    public static class SessionHelper
    {
        /// <summary>
        /// Add a value to the session.
        /// </summary>
        /// <typeparam name="T">The type of variable to store</typeparam>
        /// <param name="value"></param>
        /// <param name="key"></param>
        public static void Add<T>(T value, string key)
        {
            if (Exists(key) == false)
                HttpContext.Current.Session.Add(key, value);
            else
                HttpContext.Current.Session[key] = value;
        }

        /// <summary>
        /// Remove an item from the session.
        /// </summary>
        /// <param name="key"></param>
        public static void Clear(string key)
        {
           HttpContext.Current.Session.Remove(key);
        }

        /// <summary>
        /// Check whether the item exists in our session or not.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Bool indicating whether the item is present.</returns>
        public static bool Exists(string key)
        {
            // A key stored with a null value counts as absent.
            return HttpContext.Current.Session[key] != null;
        }

        /// <summary>
        /// Get an item from the session, or set the default if it isn't present.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static bool Get(string key, out object value)
        {
            // On a miss the out value is null, so callers must check the return value.
            value = null;
            if (Exists(key) == false) return false;
            value = HttpContext.Current.Session[key];
            return true;
        }

        /// <summary>
        /// Clears the entire session.
        /// </summary>
        public static void Dispose()
        {
            // Clear empties the items for the rest of this request. Abandon alone only ends the
            // session once the request finishes.
            HttpContext.Current.Session.Clear();
            HttpContext.Current.Session.Abandon();
        }
    }
}
