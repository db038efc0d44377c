/*
 * Declares a dual COM interface with two parse members that take a date string and six read-only
 * integer properties for day, month, year, hour, minute and second.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("7BF8128F-A179-4A88-92D2-FF396EB50B58")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDate
    {
        [DispId(1)]
        bool ParseExact([In] string date, [In] int lcid, [In] string format);

        [DispId(2)]
        void ParseUTC([In] string date);

        [DispId(10)]
        int Day
        {
            get;
        }

        [DispId(11)]
        int Month
        {
            get;
        }

        [DispId(12)]
        int Year
        {
            get;
        }

        [DispId(13)]
        int Hour
        {
            get;
        }

        [DispId(14)]
        int Minute
        {
            get;
        }

        [DispId(15)]
        int Second
        {
            get;
        }
    }
}
