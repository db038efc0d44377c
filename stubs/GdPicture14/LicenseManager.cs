// Stand-in for the GdPicture14 imaging library (no registry serves it): the members that PDF.cs
// and TIFF.cs call, doing the page work through PDFsharp and LibTiff.NET.
namespace GdPicture14
{
    public enum GdPictureStatus
    {
        OK = 0,
        GenericError = 1,
        InvalidParameter = 2
    }

    /// <summary>
    /// TIFF compression schemes, numbered as in the TIFF Compression tag.
    /// </summary>
    public enum TiffCompression
    {
        None = 1,
        CCITT3 = 3,
        CCITT4 = 4,
        LZW = 5,
        JPEG = 7,
        Deflate = 8,
        PackBits = 32773
    }

    public enum PdfRasterizerEngine
    {
        Default = 0
    }

    /// <summary>
    /// Holds no keys: every key is refused, and the library works as it does unlicensed.
    /// </summary>
    public class LicenseManager
    {
        public bool RegisterKEY(string key)
        {
            return false;
        }
    }
}
