/*
 * Wraps the application cache of the current request's HttpContext, so every call needs a live
 * request; Exists treats a null entry as absent.
 */
using System;
using System.Web;

namespace GarteDor.Frame.Common.Helpers.Data
{
    public static class CacheHelper
    {
        public static void AddIfNotExists<T, T2>(string key, out T value, T2 provider, string methodName, params object[] arguments)
        {
            if (Exists(key))
                value = (T)HttpContext.Current.Cache[key];
            else
            {
                // On a miss, the public method named methodName on T2 is invoked on provider by
                // reflection, and its result is cached.
                value = (T)typeof(T2).GetMethod(methodName).Invoke(provider, arguments);
                Add(key, value);
            }
        }

        public static void Add<T>(string key, T value)
        {
            if (!Exists(key))
                HttpContext.Current.Cache.Insert(key, value, null, DateTime.Now.AddMinutes(1440), System.Web.Caching.Cache.NoSlidingExpiration);
            else HttpContext.Current.Cache[key] = value;
        }

        public static void Clear(string key)
        {
            HttpContext.Current.Cache.Remove(key);
        }

        public static bool Exists(string key)
        {
            return HttpContext.Current.Cache[key] != null;
        }

        public static bool Get<T>(string key, out T value)
        {
            value = default(T);
            if (!Exists(key))
                return false;

            value = (T)HttpContext.Current.Cache[key];
            return true;
        }
    }
}
