/*
 * Formats values for display: it prefixes web addresses, turns a past DateTime into a relative
 * phrase, splits a delimited full name, and prints dates with a default or given pattern. All
 * members are static and keep no state.
 */
using System;
using System.Linq;

namespace GarteDor.Frame.Common
{
    public class Formatter
    {
        #region USER PROFILE

        public static string Url(string url)
        {
            return url.Contains("http") ? url : "http://" + url;
        }

        public static string calculateDateDifference(DateTime dt)
        {
            // Measured against local DateTime.Now, so dt should be local time; a future dt gives a
            // negative delta and "not yet".
            TimeSpan t = new TimeSpan(DateTime.Now.Ticks - dt.Ticks);
            double delta = t.TotalSeconds;

            if (delta < 0)
                return "not yet";

            if (delta < 60)
                return t.Seconds == 1 ? "one second ago" : t.Seconds + " seconds ago";

            if (delta < 120)
                return "a minute ago";

            // Below one hour, so t.Minutes is the whole elapsed minute count; 600 seconds gives
            // "10 minutes ago".
            if (delta < 2700) // 45 * 60
                return t.Minutes + " minutes ago";

            if (delta < 5400) // 90 * 60
                return "an hour ago";

            if (delta < 86400) // 24 * 60 * 60
                return t.Hours + " hours ago";

            if (delta < 172800) // 48 * 60 * 60
                return "yesterday";

            if (delta < 2592000) // 30 * 24 * 60 * 60
                return t.Days + " days ago";

            // Months are counted in 30-day blocks: 100 days gives floor(100/30) = 3, "3 months
            // ago".
            if (delta < 31104000) // 12 * 30 * 24 * 60 * 60
            {
                int months = Convert.ToInt32(Math.Floor((double)t.Days / 30));
                return months <= 1 ? "one month ago" : months + " months ago";
            }
            else
            {
                // Reached from 360 days on, so anything from 360 to 729 days floors to 0 or 1 and
                // prints "one year ago".
                int years = Convert.ToInt32(Math.Floor((double)t.Days / 365));
                return years <= 1 ? "one year ago" : years + " years ago";
            }
        }

        public static string getName(string fullName, char delimiter)
        {
            return fullName.Split(delimiter)[0];
        }

        public static string getSurname(string fullName, char delimiter)
        {
            string surname = string.Empty;
            // Everything after the first delimiter is rejoined: "A B C" with ' ' gives "B C", and
            // a single word gives an empty string.
            string[] str = fullName.Split(delimiter);
            if (str.Length > 1)
            {
                for (int i = 1; i < str.Length; i++)
                {
                    surname += str[i] + delimiter;
                }
            }
            return surname.TrimEnd(delimiter);
        }

        #endregion USER PROFILE

        public static string Date(DateTime dt)
        {
            return Date(dt, "MMM dd, yyyy");
        }

        public static string Date(DateTime dt, string format)
        {
            return dt.ToString(format);
        }
    }
}
