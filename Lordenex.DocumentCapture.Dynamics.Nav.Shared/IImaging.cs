/*
 * Declares a dual COM interface with one member that takes an image file path and an integer
 * direction code and returns a bool.
 */
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("3C28CD17-97DC-474B-BDA1-9E75A480D120")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IImaging
    {
        [DispId(1)]
        bool RotateImage ([In] string FilePath, [In] int RotateDirection);
    }
}
