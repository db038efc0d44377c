using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// Image file functionality
    /// </summary>
    [ProgId("Imaging")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Imaging : IImaging
    {
        /// <summary>
        /// Turns the image 90 degrees, clockwise when RotateDirection is 1 and counter-clockwise
        /// otherwise, and saves it over the file in its own format.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="RotateDirection"></param>
        public bool RotateImage(string FilePath, int RotateDirection)
        {
            try
            {
                // Read from memory, so the file is not locked when it is written back.
                Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(FilePath)));
                ImageFormat format = image.RawFormat;
                image.RotateFlip(RotateDirection == 1 ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate270FlipNone);
                image.Save(FilePath, format);
                image.Dispose();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the image as a JPEG data URL, encoded at the given quality (0 to 100).
        /// </summary>
        /// <param name="image"></param>
        /// <param name="quality"></param>
        internal static string GetJpegImageDataUrl(Image image, int quality)
        {
            ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);

            MemoryStream stream = new MemoryStream();
            image.Save(stream, jpegCodec, parameters);

            return "data:image/jpeg;base64," + Convert.ToBase64String(stream.ToArray());
        }
    }
}
