// Part of the stand-in for the GdPicture14 imaging library: PDF documents through PDFsharp; a
// page is rendered as a blank page of its size, since rendering is a renderer's work.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace GdPicture14
{
    /// <summary>
    /// One PDF document with a selected page; pages are 1-based. Failures throw.
    /// </summary>
    public class GdPicturePDF
    {
        private PdfDocument document;
        private byte[] loadedBytes;
        private PdfDocument importSource;
        private int selectedPage = 1;

        public GdPictureStatus NewPDF()
        {
            Open(new PdfDocument(), null);
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Reads the file whole, so the document may be saved over it.
        /// </summary>
        public GdPictureStatus LoadFromFile(string filename, bool loadInMemory)
        {
            return Load(File.ReadAllBytes(filename));
        }

        public GdPictureStatus LoadFromStream(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            return Load(copy.ToArray());
        }

        private GdPictureStatus Load(byte[] bytes)
        {
            Open(PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify), bytes);
            return GdPictureStatus.OK;
        }

        private void Open(PdfDocument newDocument, byte[] bytes)
        {
            document = newDocument;
            loadedBytes = bytes;
            importSource = null;
            selectedPage = 1;
        }

        public int GetPageCount()
        {
            return document.PageCount;
        }

        public GdPictureStatus SelectPage(int pageNo)
        {
            CheckPage(pageNo);
            selectedPage = pageNo;
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Appends page pageNo of source to this document.
        /// </summary>
        public GdPictureStatus ClonePage(GdPicturePDF source, int pageNo)
        {
            source.CheckPage(pageNo);
            document.AddPage(source.ImportSource().Pages[pageNo - 1]);
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// PDFsharp copies pages only out of a document opened for import, so the loaded bytes are
        /// opened once more for that.
        /// </summary>
        private PdfDocument ImportSource()
        {
            if (importSource == null)
            {
                MemoryStream stream = new MemoryStream();
                if (loadedBytes == null)
                    document.Save(stream, false);
                importSource = PdfReader.Open(new MemoryStream(loadedBytes ?? stream.ToArray()), PdfDocumentOpenMode.Import);
            }
            return importSource;
        }

        /// <summary>
        /// Adds angle (a multiple of 90, clockwise) to the selected page's rotation.
        /// </summary>
        public GdPictureStatus RotatePage(int angle)
        {
            PdfPage page = document.Pages[selectedPage - 1];
            page.Rotate = ((page.Rotate + angle) % 360 + 360) % 360;
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DeletePage(int pageNo)
        {
            CheckPage(pageNo);
            document.Pages.RemoveAt(pageNo - 1);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus SwapPages(int pageNo1, int pageNo2)
        {
            CheckPage(pageNo1);
            CheckPage(pageNo2);
            int first = Math.Min(pageNo1, pageNo2) - 1;
            int second = Math.Max(pageNo1, pageNo2) - 1;
            if (first != second)
            {
                document.Pages.MovePage(second, first);
                document.Pages.MovePage(first + 1, second);
            }
            return GdPictureStatus.OK;
        }

        public GdPictureStatus SetCreator(string creator)
        {
            document.Info.Creator = creator;
            return GdPictureStatus.OK;
        }

        public GdPictureStatus SetProducer(string producer)
        {
            document.Info.Elements.SetString("/Producer", producer);
            return GdPictureStatus.OK;
        }

        /// <summary>
        /// Saves into memory first, so a refused save leaves the file as it was.
        /// </summary>
        public GdPictureStatus SaveToFile(string filename, bool packDocument, bool linearize)
        {
            MemoryStream stream = new MemoryStream();
            document.Save(stream, false);
            File.WriteAllBytes(filename, stream.ToArray());
            return GdPictureStatus.OK;
        }

        public GdPictureStatus SaveToStream(Stream stream, bool packDocument)
        {
            document.Save(stream, false);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus CloseDocument()
        {
            if (document != null)
                document.Dispose();
            Open(null, null);
            return GdPictureStatus.OK;
        }

        public int RenderPageToGdPictureImage(int dpi, bool renderFormFields)
        {
            return RenderPageToGdPictureImage(dpi, renderFormFields, PixelFormat.Undefined, PdfRasterizerEngine.Default);
        }

        /// <summary>
        /// Drawing a page's content is a renderer's work, which this stand-in leaves out: the image
        /// is a blank white page of the selected page's size at dpi, turned as the page is.
        /// </summary>
        public int RenderPageToGdPictureImage(float dpi, bool renderFormFields, PixelFormat pixelFormat, PdfRasterizerEngine engine)
        {
            PdfPage page = document.Pages[selectedPage - 1];
            double width = page.MediaBox.Width * dpi / 72;
            double height = page.MediaBox.Height * dpi / 72;
            if (page.Rotate % 180 != 0)
            {
                double swap = width;
                width = height;
                height = swap;
            }

            Bitmap bitmap = new Bitmap((int)Math.Round(width), (int)Math.Round(height), PixelFormat.Format32bppArgb);
            bitmap.SetResolution(dpi, dpi);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.White);
            return GdPictureImaging.Add(new GdPictureImaging.ImageData(bitmap));
        }

        private void CheckPage(int pageNo)
        {
            if (pageNo < 1 || pageNo > document.PageCount)
                throw new ArgumentOutOfRangeException("pageNo", pageNo, "No such page.");
        }
    }
}
