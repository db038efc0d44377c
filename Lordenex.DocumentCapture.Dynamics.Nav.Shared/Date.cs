using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// Parses a date text; its parts are then read from the properties.
    /// </summary>
    [ProgId("Date")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Date : IDate
    {
        private DateTime value;

        /// <summary>
        /// Parses date in exactly the given format with the culture of lcid, such as 1033 for
        /// en-US. False when it does not fit.
        /// </summary>
        public bool ParseExact(string date, int lcid, string format)
        {
            return DateTime.TryParseExact(date, format, new CultureInfo(lcid), DateTimeStyles.None, out value);
        }

        /// <summary>
        /// Parses a date text and gives its parts in UTC; a text without an offset is taken as UTC.
        /// Throws when the text is no date.
        /// </summary>
        public void ParseUTC(string date)
        {
            value = DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
        }

        public int Day
        {
            get { return value.Day; }
        }

        public int Month
        {
            get { return value.Month; }
        }

        public int Year
        {
            get { return value.Year; }
        }

        public int Hour
        {
            get { return value.Hour; }
        }

        public int Minute
        {
            get { return value.Minute; }
        }

        public int Second
        {
            get { return value.Second; }
        }
    }
}
