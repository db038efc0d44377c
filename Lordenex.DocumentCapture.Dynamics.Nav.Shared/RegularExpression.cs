using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [ProgId("RegularExpression")]
    [ClassInterface(ClassInterfaceType.None)]
    public class RegularExpression : IRegularExpression
    {

        /// <summary>
        /// Extract the specific sub value given by the pattern
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public string MatchValue(string value, string pattern, bool ignoreCase)
        {
            try
            {
                // It returns an empty string when nothing matches or the pattern is invalid.
                return Regex.Match(value, pattern, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None).Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Every run of digits becomes a fixed-length digit class and all other characters are kept
        /// literally; "AB12-345" gives "AB[0-9]{2}-[0-9]{3}". Regex special characters are not
        /// escaped.
        /// </summary>
        public string BuildPattern(string value)
        {
            string pattern = string.Empty;
            int number = 0;
            foreach (var ch in value)
            {
                if (ch >= '0' && ch <= '9')
                    number++;
                else
                {
                    if (number > 0)
                    {
                        pattern += @"[0-9]{" + number + "}";
                        number = 0;
                    }

                    pattern += ch;
                }
            }

            if (number > 0)
                pattern += @"[0-9]{" + number + "}";

            return pattern;
        }
    }
}
