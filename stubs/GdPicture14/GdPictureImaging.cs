// Part of the stand-in for the GdPicture14 imaging library: images by handle, TIFF pages read
// and written through LibTiff.NET.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace GdPicture14
{
    /// <summary>
    /// Images by handle, each a list of pages with one selected; TIFF files read and written
    /// through LibTiff.NET. Handles belong to no instance: any GdPictureImaging reaches any handle.
    /// </summary>
    public class GdPictureImaging
    {
        internal class ImageData
        {
            public ImageData(params Bitmap[] pages)
            {
                Pages = new List<Bitmap>(pages);
            }

            public List<Bitmap> Pages;
            public int Selected;
            public TiffCompression Compression = TiffCompression.LZW;
            public Tiff Writer;
        }

        private static readonly Dictionary<int, ImageData> images = new Dictionary<int, ImageData>();
        private static int lastHandle;

        internal static int Add(ImageData image)
        {
            lock (images)
            {
                images.Add(++lastHandle, image);
                return lastHandle;
            }
        }

        private static ImageData Get(int handle)
        {
            lock (images)
            {
                ImageData image;
                if (!images.TryGetValue(handle, out image))
                    throw new ArgumentException("No image has handle " + handle + ".");
                return image;
            }
        }

        /// <summary>
        /// Files are written as they are added to, so there is nothing to open beforehand.
        /// </summary>
        public GdPictureStatus TiffOpenMultiPageForWrite(bool useTempFile)
        {
            return GdPictureStatus.OK;
        }

        public int CreateGdPictureImageFromFile(string filename)
        {
            // This stub reads only TIFF files and throws for a missing or unreadable file.
            // GdPicture loads many formats and signals failure by returning 0, with the reason
            // available from GetStat.
            return TiffCreateMultiPageFromFile(filename, false);
        }

        /// <summary>
        /// loadInMemory is ignored, and every page is always decoded into memory.
        /// </summary>
        public int TiffCreateMultiPageFromFile(string filename, bool loadInMemory)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Could not find file '" + filename + "'.", filename);

            ImageData image = new ImageData();
            using (Tiff tiff = Tiff.Open(filename, "r"))
            {
                if (tiff == null)
                    throw new IOException("'" + filename + "' is not a TIFF file.");
                image.Compression = (TiffCompression)tiff.GetField(TiffTag.COMPRESSION)[0].ToInt();
                do
                {
                    image.Pages.Add(ReadPage(tiff));
                }
                while (tiff.ReadDirectory());
            }
            return Add(image);
        }

        public bool TiffIsMultiPage(int handle)
        {
            return Get(handle).Pages.Count > 1;
        }

        public int TiffGetPageCount(int handle)
        {
            return Get(handle).Pages.Count;
        }

        public TiffCompression GetTiffCompression(int handle)
        {
            return Get(handle).Compression;
        }

        public GdPictureStatus TiffSelectPage(int handle, int pageNo)
        {
            ImageData image = Get(handle);
            // A page out of range throws here rather than returning an error status as GdPicture
            // does.
            CheckPage(image, pageNo);
            image.Selected = pageNo - 1;
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// A new single-page image of the selected page.
        /// </summary>
        public int CreateClonedGdPictureImage(int handle)
        {
            ImageData image = Get(handle);
            ImageData clone = new ImageData(new Bitmap(image.Pages[image.Selected]));
            clone.Compression = image.Compression;
            return Add(clone);
        }

        public Bitmap GetBitmapFromGdPictureImage(int handle)
        {
            ImageData image = Get(handle);
            return image.Pages[image.Selected];
        }

        /// <summary>
        /// Starts a multi-page file with the image's selected page; TiffAddToMultiPageFile adds to
        /// it and TiffCloseMultiPageFile ends it.
        /// </summary>
        public GdPictureStatus TiffSaveAsMultiPageFile(int handle, string filename, TiffCompression compression)
        {
            ImageData image = Get(handle);
            image.Compression = compression;
            image.Writer = Tiff.Open(filename, "w");
            if (image.Writer == null)
                throw new IOException("Cannot write '" + filename + "'.");
            WritePage(image.Writer, image.Pages[image.Selected], compression);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus TiffAddToMultiPageFile(int handle, int addedHandle)
        {
            ImageData image = Get(handle);
            ImageData added = Get(addedHandle);
            WritePage(image.Writer, added.Pages[added.Selected], image.Compression);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus TiffCloseMultiPageFile(int handle)
        {
            ImageData image = Get(handle);
            if (image.Writer != null)
            {
                image.Writer.Close();
                image.Writer = null;
            }
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Writes every page of the image to one file. A TIFF needs at least one page: an image
        /// with none, or a file that cannot be written, gives a failed status.
        /// </summary>
        public GdPictureStatus TiffSaveMultiPageToFile(int handle, string filename, TiffCompression compression)
        {
            ImageData image = Get(handle);
            if (image.Pages.Count == 0)
                return GdPictureStatus.InvalidParameter;
            using (Tiff tiff = Tiff.Open(filename, "w"))
            {
                if (tiff == null)
                    return GdPictureStatus.GenericError;
                foreach (Bitmap page in image.Pages)
                    WritePage(tiff, page, compression);
            }
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Turns the selected page clockwise by angle, a multiple of 90.
        /// </summary>
        public GdPictureStatus RotateAngle(int handle, float angle)
        {
            ImageData image = Get(handle);
            // Only multiples of 90 are turned, and any other angle gives InvalidParameter;
            // GdPicture's RotateAngle turns by any angle.
            switch (((int)angle % 360 + 360) % 360)
            {
                case 0:
                    break;
                case 90:
                    image.Pages[image.Selected].RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    image.Pages[image.Selected].RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    image.Pages[image.Selected].RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                default:
                    return GdPictureStatus.InvalidParameter;
            }
            return GdPictureStatus.OK;
        }

        public GdPictureStatus TiffDeletePage(int handle, int pageNo)
        {
            ImageData image = Get(handle);
            CheckPage(image, pageNo);
            image.Pages.RemoveAt(pageNo - 1);
            image.Selected = 0;
            return GdPictureStatus.OK;
        }

        public GdPictureStatus TiffSwapPages(int handle, int pageNo1, int pageNo2)
        {
            ImageData image = Get(handle);
            CheckPage(image, pageNo1);
            CheckPage(image, pageNo2);
            Bitmap page = image.Pages[pageNo1 - 1];
            image.Pages[pageNo1 - 1] = image.Pages[pageNo2 - 1];
            image.Pages[pageNo2 - 1] = page;
            return GdPictureStatus.OK;
        }

        public GdPictureStatus ReleaseGdPictureImage(int handle)
        {
            lock (images)
            {
                ImageData image;
                if (!images.TryGetValue(handle, out image))
                    return GdPictureStatus.InvalidParameter;
                if (image.Writer != null)
                    image.Writer.Close();
                images.Remove(handle);
            }
            return GdPictureStatus.OK;
        }

        private static void CheckPage(ImageData image, int pageNo)
        {
            if (pageNo < 1 || pageNo > image.Pages.Count)
                throw new ArgumentOutOfRangeException("pageNo", pageNo, "No such page.");
        }

        /// <summary>
        /// Reads the current directory as a 32-bit ARGB bitmap with the file's resolution.
        /// </summary>
        private static Bitmap ReadPage(Tiff tiff)
        {
            int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            int[] raster = new int[width * height];
            if (!tiff.ReadRGBAImageOriented(width, height, raster, Orientation.TOPLEFT))
                throw new IOException("Cannot read a TIFF page.");

            // LibTiff packs pixels as ABGR, a bitmap as ARGB: red and blue change places.
            for (int i = 0; i < raster.Length; i++)
            {
                uint p = (uint)raster[i];
                raster[i] = (int)((p & 0xFF00FF00) | ((p & 0xFF) << 16) | ((p >> 16) & 0xFF));
            }

            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(raster, y * width, data.Scan0 + y * data.Stride, width);
            bitmap.UnlockBits(data);

            FieldValue[] xResolution = tiff.GetField(TiffTag.XRESOLUTION);
            FieldValue[] yResolution = tiff.GetField(TiffTag.YRESOLUTION);
            if (xResolution != null && yResolution != null && xResolution[0].ToFloat() > 0 && yResolution[0].ToFloat() > 0)
                bitmap.SetResolution(xResolution[0].ToFloat(), yResolution[0].ToFloat());
            return bitmap;
        }

        /// <summary>
        /// Writes a page as a new directory: CCITT compressions take it black and white, the
        /// others as 24-bit RGB.
        /// </summary>
        private static void WritePage(Tiff tiff, Bitmap page, TiffCompression compression)
        {
            int width = page.Width;
            int height = page.Height;
            bool bilevel = compression == TiffCompression.CCITT3 || compression == TiffCompression.CCITT4;

            tiff.SetField(TiffTag.IMAGEWIDTH, width);
            tiff.SetField(TiffTag.IMAGELENGTH, height);
            tiff.SetField(TiffTag.COMPRESSION, (Compression)compression);
            tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            tiff.SetField(TiffTag.ORIENTATION, Orientation.TOPLEFT);
            tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
            tiff.SetField(TiffTag.ROWSPERSTRIP, height);
            // A bitmap made here may have no resolution; the file then names none either.
            if (page.HorizontalResolution > 0 && page.VerticalResolution > 0)
            {
                tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                tiff.SetField(TiffTag.XRESOLUTION, page.HorizontalResolution);
                tiff.SetField(TiffTag.YRESOLUTION, page.VerticalResolution);
            }
            tiff.SetField(TiffTag.BITSPERSAMPLE, bilevel ? 1 : 8);
            tiff.SetField(TiffTag.SAMPLESPERPIXEL, bilevel ? 1 : 3);
            tiff.SetField(TiffTag.PHOTOMETRIC, bilevel ? Photometric.MINISWHITE : Photometric.RGB);

            int[] pixels = new int[width * height];
            BitmapData data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width, width);
            page.UnlockBits(data);

            byte[] row = new byte[bilevel ? (width + 7) / 8 : width * 3];
            for (int y = 0; y < height; y++)
            {
                Array.Clear(row, 0, row.Length);
                for (int x = 0; x < width; x++)
                {
                    int p = pixels[y * width + x];
                    int red = (p >> 16) & 0xFF, green = (p >> 8) & 0xFF, blue = p & 0xFF;
                    if (!bilevel)
                    {
                        row[x * 3] = (byte)red;
                        row[x * 3 + 1] = (byte)green;
                        row[x * 3 + 2] = (byte)blue;
                    }
                    else if (red + green + blue < 384)
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                }
                tiff.WriteScanline(row, y);
            }
            tiff.WriteDirectory();
        }
    }
}
