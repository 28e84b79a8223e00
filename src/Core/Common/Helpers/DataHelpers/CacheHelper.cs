using System;
using System.Web;
using System.Web.Caching;

namespace Common.Helpers.DataHelpers
{
    /// <summary>
    /// This class holds functionality and methodes that affect the cache.
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// Add a cacheable value to the cache.
        /// </summary>
        /// <typeparam name="T">The type of variable to cache</typeparam>
        /// <param name="value"></param>
        /// <param name="key"></param>
        public static void Add<T>(T value, string key)
        {
            // New keys expire 1440 minutes (24 hours) after insertion, with no sliding renewal.
            if (Exists(key) == false)
                HttpContext.Current.Cache.Insert(key, value, null, DateTime.Now.AddMinutes(1440), Cache.NoSlidingExpiration);
            else
                HttpContext.Current.Cache[key] = value;
        }

        /// <summary>
        /// Remove an item from the cache.
        /// </summary>
        /// <param name="key"></param>
        public static void Clear(string key)
        {
            HttpContext.Current.Cache.Remove(key);
        }

        /// <summary>
        /// Check whether the item exists in our cache or not.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Bool indicating whether the item is present.</returns>
        public static bool Exists(string key)
        {
            return HttpContext.Current.Cache[key] != null;
        }

        /// <summary>
        /// Get an item from the cache, or set the default if it isn't present.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static bool Get<T>(string key, out T value)
        {
            // On a miss the out value is default(T), so callers must check the return value.
            value = default(T);
            if (Exists(key) == false) return false;
            // Throws InvalidCastException if the stored item is not a T.
            value = (T)HttpContext.Current.Cache[key];
            return true;
        }
    }
}
