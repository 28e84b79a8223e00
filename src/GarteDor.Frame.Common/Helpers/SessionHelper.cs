/*
 * Stores typed values in the current request's session state; Exists treats null as absent, and
 * Dispose clears and then abandons the session.
 */
using System;
using System.Web;

namespace GarteDor.Frame.Common.Helpers.Data
{
    public static class SessionHelper
    {
        public static void Update<T>(string key, T value)
        {
        }

        public static void Add<T>(string key, T value)
        {
            if (!Exists(key))
                HttpContext.Current.Session.Add(key, value);
            else HttpContext.Current.Session[key] = value;
        }

        public static void Remove(string key)
        {
            if (Exists(key)) HttpContext.Current.Session.Remove(key);
        }

        public static bool Exists(string key)
        {
            return HttpContext.Current.Session[key] != null;
        }

        public static T Get<T>(string key)
        {
            // A missing key is filled with a new T when T has a public parameterless constructor,
            // otherwise default(T), so later calls return the same stored object.
            if (!Exists(key))
                HttpContext.Current.Session[key] = typeof(T).GetConstructor(Type.EmptyTypes) == null ? default(T) : Activator.CreateInstance<T>();

            return (T)HttpContext.Current.Session[key];
        }

        public static void Dispose()
        {
            HttpContext.Current.Session.Clear();
            HttpContext.Current.Session.Abandon();
        }
    }
}
