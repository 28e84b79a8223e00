/*
 * Checks Formatter's relative-age wording at points inside each range, and its split of a full
 * name on a separator character.
 */
using System;
using GarteDor.Frame.Common;
using Xunit;

namespace GarteDor.Tests
{
    public class FormatterTests
    {
        /// <summary>
        /// Each row gives an age in seconds before now. A negative age is in the future and reads
        /// "not yet". For example, 30 hours reads "yesterday", 45 days reads "one month ago" and
        /// 100 days reads "3 months ago".
        /// </summary>
        [Theory]
        [InlineData(-60, "not yet")]
        [InlineData(1, "one second ago")]
        [InlineData(30, "30 seconds ago")]
        [InlineData(90, "a minute ago")]
        [InlineData(10 * 60, "10 minutes ago")]
        [InlineData(60 * 60, "an hour ago")]
        [InlineData(3 * 3600, "3 hours ago")]
        [InlineData(30 * 3600, "yesterday")]
        [InlineData(5 * 86400, "5 days ago")]
        [InlineData(45 * 86400, "one month ago")]
        [InlineData(100 * 86400, "3 months ago")]
        [InlineData(400 * 86400, "one year ago")]
        [InlineData(800 * 86400, "2 years ago")]
        public void DateDifferenceNamesEachRange(int secondsAgo, string expected)
        {
            // The age is measured from DateTime.Now at run time, so each sample sits well inside
            // its range.
            Assert.Equal(expected, Formatter.calculateDateDifference(DateTime.Now.AddSeconds(-secondsAgo)));
        }

        /// <summary>
        /// The first token becomes the name and everything after the first separator becomes the
        /// surname, inner spaces included. A single word gives an empty surname.
        /// </summary>
        [Theory]
        [InlineData("Ada Lovelace", "Ada", "Lovelace")]
        [InlineData("Ada", "Ada", "")]
        [InlineData("Ada King Lovelace", "Ada", "King Lovelace")]
        public void FullNameSplitsIntoNameAndSurname(string fullName, string name, string surname)
        {
            Assert.Equal(name, Formatter.getName(fullName, ' '));
            Assert.Equal(surname, Formatter.getSurname(fullName, ' '));
        }
    }
}
