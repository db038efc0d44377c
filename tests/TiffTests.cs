/*
 * Exercises the TIFF page operations (split, combine, rotate, delete, move, copy a range, render a
 * page as a PNG data URL) and the single-image rotation in Imaging. Each test builds a TIFF with
 * TestFiles.MakeTiff, passing one width per page, and reads it back with TiffPageSizes as "width x
 * height" strings; every page comes out 8 high. Failures are checked three ways: a false return, a
 * LastErrorMessage, and a source file left unchanged. xUnit builds a new instance for each test,
 * so every test gets fresh files and a fresh TIFF object.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BitMiracle.LibTiff.Classic;
using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
using Xunit;

namespace DocumentCapture.Tests
{
    /// <summary>
    /// IDisposable lets xUnit call Dispose after each test.
    /// </summary>
    public class TiffTests : IDisposable
    {
        private readonly TestFiles files = new TestFiles();
        /// <summary>
        /// LastErrorMessage lives on this instance, so each assertion on it reads the message left
        /// by the call just before it.
        /// </summary>
        private readonly TIFF tiff = new TIFF();

        [Fact]
        public void SplitGivesThePagesUpToTheSplitPageAndTheRestInTheSameCompression()
        {
            // Three pages, widths 10, 20 and 30, each 8 high.
            string source = files.MakeTiff("in.tif", 10, 20, 30);

            // Split page 1 puts page 1 in a.tif and pages 2 and 3 in b.tif.
            Assert.True(tiff.Split(source, files.PathOf("a.tif"), files.PathOf("b.tif"), 1));

            Assert.Equal(new[] { "10x8" }, TestFiles.TiffPageSizes(files.PathOf("a.tif")));
            Assert.Equal(new[] { "20x8", "30x8" }, TestFiles.TiffPageSizes(files.PathOf("b.tif")));
            Assert.Equal(Compression.LZW, TestFiles.TiffCompressionOf(files.PathOf("b.tif")));
        }

        [Fact]
        public void CombineAppendsTheSecondFileAfterTheFirst()
        {
            string first = files.MakeTiff("1.tif", 10, 20);
            string second = files.MakeTiff("2.tif", 30);

            // The result goes to a third path, with the first file's pages before the second's.
            Assert.True(tiff.Combine(first, second, files.PathOf("all.tif")));

            Assert.Equal(new[] { "10x8", "20x8", "30x8" }, TestFiles.TiffPageSizes(files.PathOf("all.tif")));
        }

        [Fact]
        public void RotatePageTurnsOnlyThatPage()
        {
            // The folder's name holds the file's: the temporary file still goes beside it.
            Directory.CreateDirectory(files.PathOf("scans"));
            string source = files.MakeTiff("scans/scan.tif", 10, 20);

            // Page numbers start at 1, so this turns only the 20x8 page, which becomes 8x20.
            Assert.True(tiff.RotatePage(source, 2, 90));

            Assert.Equal(new[] { "10x8", "8x20" }, TestFiles.TiffPageSizes(source));
        }

        [Fact]
        public void DeletePageRemovesThatPage()
        {
            string source = files.MakeTiff("in.tif", 10, 20, 30);

            // Deleting page 1 of 10, 20, 30 leaves 20, 30.
            Assert.True(tiff.DeletePage(source, 1));

            Assert.Equal(new[] { "20x8", "30x8" }, TestFiles.TiffPageSizes(source));
        }

        [Fact]
        public void MovePageSwapsTwoPages()
        {
            string source = files.MakeTiff("in.tif", 10, 20, 30);

            // Moving page 3 to 1 gives 30, 20, 10, so the two pages trade places; an insert would
            // give 30, 10, 20.
            Assert.True(tiff.MovePage(source, 3, 1));

            Assert.Equal(new[] { "30x8", "20x8", "10x8" }, TestFiles.TiffPageSizes(source));
        }

        [Fact]
        public void CopyPagesToFileCopiesTheInclusiveRange()
        {
            string source = files.MakeTiff("in.tif", 10, 20, 30, 40);

            // Both ends count: pages 2 and 3 of 10, 20, 30, 40 are 20 and 30.
            Assert.True(tiff.CopyPagesToFile(source, files.PathOf("copy.tif"), 2, 3));

            Assert.Equal(new[] { "20x8", "30x8" }, TestFiles.TiffPageSizes(files.PathOf("copy.tif")));
        }

        [Fact]
        public void GetPageAsDataUrlGivesThatPageAsPng()
        {
            string source = files.MakeTiff("in.tif", 10, 20);

            string dataUrl = tiff.GetPageAsDataUrl(source, 2);

            Assert.StartsWith("data:image/png;base64,", dataUrl);
            // 22 is the length of "data:image/png;base64,", so Substring leaves only the base64
            // payload.
            using (Image page = Image.FromStream(new MemoryStream(Convert.FromBase64String(dataUrl.Substring(22)))))
                Assert.Equal(new Size(20, 8), page.Size);
        }

        [Fact]
        public void SplittingASinglePageOrMissingFileFails()
        {
            string single = files.MakeTiff("one.tif", 10);

            Assert.False(tiff.Split(single, files.PathOf("a.tif"), files.PathOf("b.tif"), 1));
            // A single-page input gets this exact message.
            Assert.Equal("Input not a multipage tiff", tiff.LastErrorMessage);

            // A TIFF needs a page: the refused save leaves the file as it was.
            Assert.False(tiff.DeletePage(single, 1));
            // Only checks that some message was set, not its wording.
            Assert.NotEqual("", tiff.LastErrorMessage);
            Assert.Equal(new[] { "10x8" }, TestFiles.TiffPageSizes(single));

            Assert.False(tiff.RotatePage(files.PathOf("missing.tif"), 1, 90));
            Assert.Contains("missing.tif", tiff.LastErrorMessage);
            // This method reports failure with an empty string instead of false.
            Assert.Equal("", tiff.GetPageAsDataUrl(files.PathOf("missing.tif"), 1));
        }

        [Fact]
        public void AFailedSaveLeavesTheFileAsItWas()
        {
            string source = files.MakeTiff("in.tif", 10, 20);
            // A folder stands where the temporary file goes, so saving it fails.
            Directory.CreateDirectory(files.PathOf("in_temp.tif"));

            // The temporary name puts "_temp" before the extension, which is why the folder made
            // above blocks the save.
            Assert.False(tiff.RotatePage(source, 2, 90));
            Assert.NotEqual("", tiff.LastErrorMessage);
            Assert.Equal(new[] { "10x8", "20x8" }, TestFiles.TiffPageSizes(source));

            // A move goes through the same blocked temporary file and must fail without changing
            // the file.
            Assert.False(tiff.MovePage(source, 1, 2));
            Assert.Equal(new[] { "10x8", "20x8" }, TestFiles.TiffPageSizes(source));
        }

        [Fact]
        public void ImagingRotatesAnImageFileEachWay()
        {
            string image = files.PathOf("scan.png");
            using (Bitmap bitmap = new Bitmap(10, 20))
            {
                bitmap.SetPixel(0, 0, Color.Red);
                bitmap.Save(image, ImageFormat.Png);
            }
            Imaging imaging = new Imaging();

            // Value 1 turns the image clockwise, so 10x20 becomes 20x10.
            Assert.True(imaging.RotateImage(image, 1));
            // The bytes are copied into memory so the Bitmap does not hold the file open while the
            // next RotateImage rewrites it.
            using (Bitmap rotated = new Bitmap(new MemoryStream(File.ReadAllBytes(image))))
            {
                Assert.Equal(new Size(20, 10), rotated.Size);
                // Clockwise: the top-left corner goes to the top-right.
                Assert.Equal(Color.Red.ToArgb(), rotated.GetPixel(19, 0).ToArgb());
            }

            // Value 0 turns it back the other way: the red pixel returns to the top-left corner.
            Assert.True(imaging.RotateImage(image, 0));
            using (Bitmap back = new Bitmap(new MemoryStream(File.ReadAllBytes(image))))
                Assert.Equal(Color.Red.ToArgb(), back.GetPixel(0, 0).ToArgb());

            // A missing file gives false and does not throw.
            Assert.False(imaging.RotateImage(files.PathOf("missing.png"), 1));
        }

        public void Dispose()
        {
            // Runs after every test, so each test's TestFiles is disposed before the next test
            // starts.
            files.Dispose();
        }
    }
}
