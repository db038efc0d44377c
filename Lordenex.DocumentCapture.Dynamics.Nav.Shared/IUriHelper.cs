/*
 * Declares a dual COM interface with an Encode and a Decode member, each taking one string and
 * returning a string.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("B8C9D332-F723-454F-86AC-50A5FE3D69F6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUriHelper
    {
        [DispId(1)]
        string Encode([In] string uriToEncode);

        [DispId(2)]
        string Decode([In] string uriToDecode);
    }
}
