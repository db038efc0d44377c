/*
 * Checks the PDF class's page operations and rendering against small generated PDFs whose page
 * widths in points identify each page. Every test makes its input with TestFiles.MakePdf, runs one
 * or more PDF calls, and reads the result back with PdfPageWidths or PdfPageRotations. Page
 * numbers passed to PDF are 1-based. Rendering tests derive the expected pixel sizes from the
 * point sizes and the resolution. Failure tests expect false, an empty string, null or zero, with
 * a message in LastErrorMessage and the source file unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using Lordenex.DocumentCapture.Dynamics.Nav.Shared;
using Xunit;

namespace DocumentCapture.Tests
{
    public class PdfTests : IDisposable
    {
        private readonly TestFiles files = new TestFiles();
        /// <summary>
        /// One PDF object serves every call in a test, so LastErrorMessage holds whatever the
        /// latest failing call left there.
        /// </summary>
        private readonly PDF pdf = new PDF();

        [Fact]
        public void SplitFileGivesThePagesUpToTheSplitPageAndTheRest()
        {
            string source = files.MakePdf("in.pdf", 100, 200, 300);

            // With split page 1, the first output gets page 1 only and the second gets pages 2 and
            // 3.
            Assert.True(pdf.Split(source, files.PathOf("a.pdf"), files.PathOf("b.pdf"), 1));

            Assert.Equal(new[] { 100 }, TestFiles.PdfPageWidths(files.PathOf("a.pdf")));
            Assert.Equal(new[] { 200, 300 }, TestFiles.PdfPageWidths(files.PathOf("b.pdf")));
        }

        [Fact]
        public void SplitStreamWritesBothParts()
        {
            MemoryStream input = new MemoryStream(File.ReadAllBytes(files.MakePdf("in.pdf", 100, 200, 300)));
            MemoryStream part1 = new MemoryStream();
            MemoryStream part2 = new MemoryStream();

            // The stream overload splits the same way: split page 2 sends pages 1 and 2 to part1
            // and page 3 to part2.
            Assert.True(pdf.Split(input, part1, part2, 2));

            File.WriteAllBytes(files.PathOf("a.pdf"), part1.ToArray());
            File.WriteAllBytes(files.PathOf("b.pdf"), part2.ToArray());
            Assert.Equal(new[] { 100, 200 }, TestFiles.PdfPageWidths(files.PathOf("a.pdf")));
            Assert.Equal(new[] { 300 }, TestFiles.PdfPageWidths(files.PathOf("b.pdf")));
        }

        [Fact]
        public void CombineAppendsTheSecondFileAfterTheFirst()
        {
            string first = files.MakePdf("1.pdf", 100, 200);
            string second = files.MakePdf("2.pdf", 300);

            Assert.True(pdf.Combine(first, second, files.PathOf("all.pdf")));

            Assert.Equal(new[] { 100, 200, 300 }, TestFiles.PdfPageWidths(files.PathOf("all.pdf")));
        }

        [Fact]
        public void RotatePageTurnsOnlyThatPageInTheFile()
        {
            string source = files.MakePdf("in.pdf", 100, 200);

            Assert.True(pdf.RotatePage(source, 2, 90));
            // Rotations add up: two turns of 90 leave page 2 at 180, while page 1 stays at 0.
            Assert.True(pdf.RotatePage(source, 2, 90));

            Assert.Equal(new[] { 0, 180 }, TestFiles.PdfPageRotations(source));
        }

        [Fact]
        public void DeletePageRemovesThatPage()
        {
            string source = files.MakePdf("in.pdf", 100, 200, 300);

            Assert.True(pdf.DeletePage(source, 2));

            Assert.Equal(new[] { 100, 300 }, TestFiles.PdfPageWidths(source));
        }

        [Fact]
        public void MovePageSwapsTwoPages()
        {
            string source = files.MakePdf("in.pdf", 100, 200, 300, 400);

            // MovePage exchanges the two pages rather than shifting the rest: 100,200,300,400
            // becomes 300,200,100,400.
            Assert.True(pdf.MovePage(source, 1, 3));

            Assert.Equal(new[] { 300, 200, 100, 400 }, TestFiles.PdfPageWidths(source));
        }

        [Fact]
        public void CopyPagesToFileCopiesTheInclusiveRange()
        {
            string source = files.MakePdf("in.pdf", 100, 200, 300, 400);

            // Both page numbers are included, so 2 to 3 copies two pages, and the source keeps all
            // four.
            Assert.True(pdf.CopyPagesToFile(source, files.PathOf("copy.pdf"), 2, 3));

            Assert.Equal(new[] { 200, 300 }, TestFiles.PdfPageWidths(files.PathOf("copy.pdf")));
            Assert.Equal(4, pdf.GetPageCount(source));
        }

        [Fact]
        public void PagesComeBackAsImagesOfTheirSize()
        {
            string source = files.MakePdf("in.pdf", 144, 288);

            // At 125 dpi a 288-point page is 4 inches, or 500 pixels, and the 144-point height is
            // 250 pixels.
            string dataUrl = pdf.GetPageAsDataUrl(source, 2);
            Assert.StartsWith("data:image/png;base64,", dataUrl);
            // Substring(22) and, below, Substring(23) drop the "data:image/png;base64," and
            // "data:image/jpeg;base64," prefixes before Base64 decoding.
            using (Image page = Image.FromStream(new MemoryStream(Convert.FromBase64String(dataUrl.Substring(22)))))
                Assert.Equal(new Size(500, 250), page.Size);

            // Both pages stacked with a 50 pixel gap, as wide as the wider page, at 125 dpi.
            using (Bitmap all = pdf.GetPagesAsBitmap(source))
                Assert.Equal(new Size(500, 250 + 50 + 250), all.Size);

            Bitmap[] pages = pdf.GetPagesAsBitmapArray(source);
            // The array renders at a higher resolution than the data URL: 144 points give 400
            // pixels and 288 points give 800, which is 200 dpi.
            Assert.Equal(new[] { 400, 800 }, new[] { pages[0].Width, pages[1].Width });

            // The combined JPEG is as wide as the wider page, 500 pixels. The 80 is passed as the
            // image quality.
            string jpeg = pdf.GetPagesAsImageDataUrl(source, 80);
            Assert.StartsWith("data:image/jpeg;base64,", jpeg);
            using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(jpeg.Substring(23)))))
                Assert.Equal(500, image.Width);

            // A page taller than page 1 goes below it and the gap, whole.
            Assert.True(pdf.RotatePage(source, 2, 90));
            // After the turn, page 2 is 250 pixels wide and 500 high, so the bitmap is 250 wide
            // and 250 + 50 + 500 high.
            using (Bitmap all = pdf.GetPagesAsBitmap(source))
            {
                Assert.Equal(new Size(250, 250 + 50 + 500), all.Size);
                // Row 299 is the last row of the gap, which is left transparent. Row 300 is the
                // first row of page 2, which is drawn white.
                Assert.Equal(0, all.GetPixel(10, 299).A);
                Assert.Equal(Color.White.ToArgb(), all.GetPixel(10, 300).ToArgb());
            }
        }

        [Fact]
        public void AMissingFileFailsWithAMessage()
        {
            string missing = files.PathOf("missing.pdf");

            Assert.False(pdf.Split(missing, files.PathOf("a.pdf"), files.PathOf("b.pdf"), 1));
            Assert.Contains("missing.pdf", pdf.LastErrorMessage);
            Assert.Equal("", pdf.GetPageAsDataUrl(missing, 1));
            Assert.Null(pdf.GetPagesAsBitmap(missing));
            Assert.Equal(0, pdf.GetPageCount(missing));
            // A failed split writes no first output file.
            Assert.False(File.Exists(files.PathOf("a.pdf")));
        }

        [Fact]
        public void APageOutsideTheDocumentFails()
        {
            string source = files.MakePdf("in.pdf", 100, 200);

            // Page 3 of a two-page file is out of range, as is target page 5 in MovePage, and
            // neither call changes the file.
            Assert.False(pdf.DeletePage(source, 3));
            Assert.False(pdf.MovePage(source, 1, 5));
            Assert.NotEqual("", pdf.LastErrorMessage);
            Assert.Equal(new[] { 100, 200 }, TestFiles.PdfPageWidths(source));

            // A PDF needs a page: the refused save leaves the file as it was.
            string single = files.MakePdf("one.pdf", 100);
            Assert.False(pdf.DeletePage(single, 1));
            Assert.NotEqual("", pdf.LastErrorMessage);
            Assert.Equal(new[] { 100 }, TestFiles.PdfPageWidths(single));
        }

        public void Dispose()
        {
            files.Dispose();
        }
    }
}
