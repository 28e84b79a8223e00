/*
 * Extension methods that search a list by reading a named property through reflection and
 * comparing it with Equals to the given value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI.WebControls;

namespace GarteDor.Frame.Common.Helpers.Class
{
    public static class ClassCollection
    {
        public static T Find<T>(this List<T> collection, string property, object value)
        {
            foreach (T obj in collection)
            {
                if (obj.GetType().GetProperty(property).GetValue(obj, null).Equals(value))
                    return obj;
            }

            // With no match, a new T from its parameterless constructor is returned instead of
            // null.
            return Activator.CreateInstance<T>();
        }

        public static List<T> FindAll<T>(this List<T> collection, string property, object value)
        {
            List<T> result = new List<T>();
            foreach (T obj in collection)
            {
                // Equals compares boxed values, so an int property never matches a long value;
                // matches keep list order.
                if (obj.GetType().GetProperty(property).GetValue(obj, null).Equals(value))
                    result.Add(obj);
            }

            return result;
        }
    }
}
