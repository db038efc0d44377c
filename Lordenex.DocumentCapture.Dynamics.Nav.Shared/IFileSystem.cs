/*
 * Declares a dual COM interface for file and directory operations. Most members take one or two
 * paths and return a bool. The two listing members take a directory path and a search pattern and
 * return a FileList object.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("6ABA7469-0EC1-4F21-8701-281758EFB617")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileSystem
    {
        /// <summary>
        /// Each [In] parameter is marshaled from caller to callee only, so nothing written to it
        /// comes back.
        /// </summary>
        [DispId(1)]
        bool DirectoryExists([In] string path);

        [DispId(2)]
        bool CreateDirectory([In] string path);

        [DispId(3)]
        bool IsFileLocked([In] string filename);

        [DispId(4)]
        bool Move([In] string sourceFilename, [In] string destFilename);

        [DispId(5)]
        bool OpenFile([In] string filename);

        [DispId(6)]
        bool OpenFileModal([In] string filename);

        [DispId(7)]
        bool DeleteDirectory([In] string path);

        [DispId(8)]
        bool Copy([In] string sourceFilename, [In] string destFilename);

        [DispId(9)]
        bool Delete([In] string filename);

        [DispId(10)]
        bool WriteProtect([In] string filename);

        [DispId(11)]
        bool RemoveWriteProtection([In] string filename);

        /// <summary>
        /// DispIds 12 to 18 are unused. The listing members sit at 19 and 20, and late-bound
        /// callers depend on these exact numbers.
        /// </summary>
        [DispId(19)]
        FileList GetDirectories([In] string DirectoryPath, [In] string SearchPattern);

        [DispId(20)]
        FileList GetFilesInDirectory([In] string DirectoryPath, [In] string SearchPattern);
    }
}
