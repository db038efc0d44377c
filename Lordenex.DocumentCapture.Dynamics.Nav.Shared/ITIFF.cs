/*
 * Declares a dual COM interface for page-level edits on files named by path: split, combine,
 * rotate, delete, move and copy a page range. Each edit returns a bool. Its members, signatures
 * and DispIds match IPDF.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("F5260233-C089-4C0C-AD4A-D7C5EF174AC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITIFF
    {
        [DispId(1)]
        bool Split([In] string filename, [In] string newFilename1, [In] string newFilename2, [In] int splitAtPageNo);

        [DispId(2)]
        bool Combine([In] string filename1, [In] string filename2, [In] string newFilename);

        [DispId(3)]
        bool RotatePage([In] string filename, [In] int pageNo, [In] int rotateAngle);

        [DispId(4)]
        bool DeletePage([In] string filename, [In] int pageNo);

        [DispId(5)]
        bool MovePage([In] string filename, [In] int pageNo, [In] int newPageNo);

        [DispId(6)]
        bool CopyPagesToFile([In] string filename, [In] string newFilename, [In] int fromPageNo, [In] int toPageNo);

        /// <summary>
        /// LastErrorMessage is read-only and sits at DispId 100, apart from the edit operations.
        /// </summary>
        [DispId(100)]
        string LastErrorMessage
        {
            get;
        }
    }
}
