/*
 * Declares a dual COM interface with two string-returning members: one takes a value, a pattern
 * and a case-insensitivity flag, and one takes only a value and returns a pattern string.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("510225A4-26B7-4DE8-91A4-EA7465EA1609")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRegularExpression
    {
        [DispId(1)]
        string MatchValue([In] string value, [In] string pattern, [In] bool ignoreCase);

        [DispId(2)]
        string BuildPattern([In] string value);
    }
}
