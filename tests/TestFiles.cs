/*
 * Supplies the tests with a private temporary folder and with small PDF and TIFF files whose page
 * order can be checked from their widths. Each instance creates a uniquely named folder under the
 * system temp path, and PathOf resolves names inside it. The Make methods write files there, and
 * the static readers return page widths, rotations, sizes or compression from any path. Dispose
 * deletes the folder and all its files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DocumentCapture.Tests
{
    /// <summary>
    /// A fresh folder for a test's files, and small PDF and TIFF files whose pages differ in width,
    /// so that page order can be read back.
    /// </summary>
    public class TestFiles : IDisposable
    {
        public TestFiles()
        {
            // The Guid in "N" form is 32 hex digits without hyphens, so instances never share a
            // folder.
            Folder = Path.Combine(Path.GetTempPath(), "dctest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; private set; }

        public string PathOf(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Every page is 144 points high and as wide as its entry in pageWidths, in the order
        /// given. For example, MakePdf("in.pdf", 100, 200) gives two pages 100 and 200 points wide.
        /// </summary>
        public string MakePdf(string name, params int[] pageWidths)
        {
            PdfDocument document = new PdfDocument();
            foreach (int width in pageWidths)
            {
                PdfPage page = document.AddPage();
                page.Width = PdfSharp.Drawing.XUnit.FromPoint(width);
                page.Height = PdfSharp.Drawing.XUnit.FromPoint(144);
            }
            document.Save(PathOf(name));
            return PathOf(name);
        }

        public static List<int> PdfPageWidths(string filename)
        {
            List<int> widths = new List<int>();
            // Import mode opens the file only for reading pages. The MediaBox width is cut to an
            // int, so the widths set in MakePdf come back unchanged.
            foreach (PdfPage page in PdfReader.Open(filename, PdfDocumentOpenMode.Import).Pages)
                widths.Add((int)page.MediaBox.Width);
            return widths;
        }

        public static List<int> PdfPageRotations(string filename)
        {
            List<int> rotations = new List<int>();
            foreach (PdfPage page in PdfReader.Open(filename, PdfDocumentOpenMode.Import).Pages)
                rotations.Add(page.Rotate);
            return rotations;
        }

        /// <summary>
        /// An LZW-compressed RGB TIFF, each page 8 pixels high and its width wide.
        /// </summary>
        public string MakeTiff(string name, params int[] pageWidths)
        {
            using (Tiff tiff = Tiff.Open(PathOf(name), "w"))
            {
                foreach (int width in pageWidths)
                {
                    tiff.SetField(TiffTag.IMAGEWIDTH, width);
                    tiff.SetField(TiffTag.IMAGELENGTH, 8);
                    tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                    tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                    tiff.SetField(TiffTag.COMPRESSION, Compression.LZW);
                    tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    // Each row holds 3 bytes per pixel, all zero, and the 8 rows are written one
                    // by one.
                    byte[] row = new byte[width * 3];
                    for (int y = 0; y < 8; y++)
                        tiff.WriteScanline(row, y);
                    // WriteDirectory closes the current page, so the fields set next describe a
                    // new page.
                    tiff.WriteDirectory();
                }
            }
            return PathOf(name);
        }

        /// <summary>
        /// Each page as width x height.
        /// </summary>
        public static List<string> TiffPageSizes(string filename)
        {
            List<string> sizes = new List<string>();
            using (Tiff tiff = Tiff.Open(filename, "r"))
            {
                // The do-while reads the first page before ReadDirectory moves on, and stops when
                // there is no further page. Two pages 16 and 32 wide give "16x8" and "32x8".
                do
                {
                    sizes.Add(tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt() + "x" + tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt());
                }
                while (tiff.ReadDirectory());
            }
            return sizes;
        }

        public static Compression TiffCompressionOf(string filename)
        {
            using (Tiff tiff = Tiff.Open(filename, "r"))
                return (Compression)tiff.GetField(TiffTag.COMPRESSION)[0].ToInt();
        }

        public void Dispose()
        {
            try
            {
                // The recursive delete removes every file a test left behind. An IOException, such
                // as a file that is still open, is ignored, so the folder may stay.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
