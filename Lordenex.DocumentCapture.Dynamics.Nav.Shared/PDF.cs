using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using GdPicture14;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// Handles all PDF document related functionality
    /// </summary>
    [ProgId("PDF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PDF : IPDF
    {
        /// <summary>
        /// Holds only the message of the most recent failure; a later successful call does not
        /// reset it, so read it only right after a call returned false, empty or null.
        /// </summary>
        public string LastErrorMessage { get { return m_lastErrorMessage; } }
        private string m_lastErrorMessage = string.Empty;

        private LicenseManager licenseManager = new LicenseManager();

        /// <summary>
        /// Every method here needs the licence keys, so they are registered once per instance
        /// before any call is made.
        /// </summary>
        public PDF()
        {
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_1");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_2");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_3");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_4");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_7");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_8");
        }

        /// <summary>
        /// Splits one pdf document into two documents at the specific page number
        /// </summary>
        /// <param name="InputData"></param>
        /// <param name="OutPutData1"></param>
        /// <param name="OutPutData2"></param>
        /// <param name="splitAtPageNo"></param>
        public bool Split(MemoryStream InputData, MemoryStream OutPutData1, MemoryStream OutPutData2, int splitAtPageNo)
        {
            // Each method catches every exception and returns false, an empty string or null
            // instead, so callers over COM must check the result and LastErrorMessage.
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromStream(InputData);
                int pageCount = gdPicturePDF.GetPageCount();

                GdPicturePDF gdPicturePDF2 = new GdPicturePDF();
                gdPicturePDF2.NewPDF();

                // Pages 1 to splitAtPageNo go to the first output and the rest to the second; for
                // a 5 page file split at 2, OutPutData1 gets pages 1-2 and OutPutData2 gets 3-5.
                for (int i = 1; i <= pageCount; i++)
                {
                    gdPicturePDF2.ClonePage(gdPicturePDF, i);

                    // If splitAtPageNo is below 1 or above the page count this never matches, so
                    // OutPutData1 stays untouched and every page lands in OutPutData2.
                    if (i == splitAtPageNo)
                    {
                        gdPicturePDF2.SetCreator("Dalrodex Document Capture");
                        gdPicturePDF2.SetProducer("Dalrodex Document Capture");
                        gdPicturePDF2.SaveToStream(OutPutData1, false);
                        gdPicturePDF2.CloseDocument();

                        // Forces collection right after closing the first part so its resources
                        // are released before the second document is built.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        // A fresh document is needed because the closed one cannot take further
                        // pages.
                        gdPicturePDF2 = new GdPicturePDF();
                        gdPicturePDF2.NewPDF();


                    }
                }

                gdPicturePDF2.SetCreator("Dalrodex Document Capture");
                gdPicturePDF2.SetProducer("Dalrodex Document Capture");
                gdPicturePDF2.SaveToStream(OutPutData2, false);
                gdPicturePDF.CloseDocument();
                gdPicturePDF2.CloseDocument();

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Splits one pdf document into two documents at the specific page number
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="newFilename1"></param>
        /// <param name="newFilename2"></param>
        /// <param name="splitAtPageNo"></param>
        public bool Split(string filename, string newFilename1, string newFilename2, int splitAtPageNo)
        {
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromFile(filename, true);
                int pageCount = gdPicturePDF.GetPageCount();

                GdPicturePDF gdPicturePDF2 = new GdPicturePDF();
                gdPicturePDF2.NewPDF();

                // Same split rule as the stream overload: pages 1 to splitAtPageNo go to
                // newFilename1, the remaining pages to newFilename2.
                for (int i = 1; i <= pageCount; i++)
                {
                    gdPicturePDF2.ClonePage(gdPicturePDF, i);

                    if (i == splitAtPageNo)
                    {
                        gdPicturePDF2.SetCreator("Dalrodex Document Capture");
                        gdPicturePDF2.SetProducer("Dalrodex Document Capture");
                        gdPicturePDF2.SaveToFile(newFilename1, false, true);
                        gdPicturePDF2.CloseDocument();

                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        gdPicturePDF2 = new GdPicturePDF();
                        gdPicturePDF2.NewPDF();

                        
                    }
                }

                gdPicturePDF2.SetCreator("Dalrodex Document Capture");
                gdPicturePDF2.SetProducer("Dalrodex Document Capture");
                gdPicturePDF2.SaveToFile(newFilename2, false, true);
                gdPicturePDF.CloseDocument();
                gdPicturePDF2.CloseDocument();

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Copies pages in the specific range from one pdf file to the other.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="newFilename"></param>
        /// <param name="fromPageNo"></param>
        /// <param name="toPageNo"></param>
        public bool CopyPagesToFile(string filename, string newFilename, int fromPageNo, int toPageNo)
        {
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromFile(filename, true);
                int pageCount = gdPicturePDF.GetPageCount();

                GdPicturePDF gdPicturePDF2 = new GdPicturePDF();
                gdPicturePDF2.NewPDF();

                // The range is inclusive at both ends and 1-based; with fromPageNo 3 and toPageNo
                // 5 the new file gets three pages.
                for (int i = fromPageNo; i <= toPageNo; i++)
                {
                    gdPicturePDF2.ClonePage(gdPicturePDF, i);
                }

                gdPicturePDF2.SetCreator("Dalrodex Document Capture");
                gdPicturePDF2.SetProducer("Dalrodex Document Capture");
                gdPicturePDF2.SaveToFile(newFilename, false, true);
                gdPicturePDF.CloseDocument();
                gdPicturePDF2.CloseDocument();

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the specific pdf page as a dataurl 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public string GetPageAsDataUrl(string filename, int pageNo)
        {
            try
            {
                string dataUrl = "";
                int gdImagehandle = -1;

                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                GdPictureImaging gdPictureImaging = new GdPictureImaging();
                gdPicturePDF.LoadFromFile(filename, true);

                gdPicturePDF.SelectPage(pageNo);
                // Rendered at 125 dpi; a higher value gives a larger data URL.
                gdImagehandle = gdPicturePDF.RenderPageToGdPictureImage(125, true, System.Drawing.Imaging.PixelFormat.Undefined, default(PdfRasterizerEngine));

                Bitmap bitmap = gdPictureImaging.GetBitmapFromGdPictureImage(gdImagehandle);

                MemoryStream ms = new MemoryStream();
                bitmap.Save(ms, ImageFormat.Png);

                // Produces a PNG data URL that can be shown directly in a browser control.
                dataUrl = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());

                gdPicturePDF.CloseDocument();

                // The rendered image is held by the imaging library and must be released by
                // handle, otherwise it stays in memory.
                gdPictureImaging.ReleaseGdPictureImage(gdImagehandle);
                bitmap.Dispose();

                return dataUrl;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return "";
            }
        }

        /// <summary>
        /// Returns the number of pages in the pdf file
        /// </summary>
        /// <param name="filename"></param>
        public int GetPageCount(string filename)
        {
            try
            {
                int pageCount = 0;

                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                // Loaded without the second flag that the other methods pass, since only the page
                // count is read.
                gdPicturePDF.LoadFromFile(filename, false);

                pageCount = gdPicturePDF.GetPageCount();
                gdPicturePDF.CloseDocument();

                return pageCount;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
            return 0;
        }

        /// <summary>
        /// Returns all pages as a single bitmap 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Bitmap GetPagesAsBitmap(string filename)
        {
            try
            {
                int gdImagehandle = -1;
                int height = -1;
                // Pixel gap left between stacked pages in the combined bitmap.
                int separatorHeight = 50;
                // Where the next page goes: below all pages drawn before it and their gaps.
                int top = 0;

                Bitmap bitmap = null;
                Bitmap tmp = null;

                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                GdPictureImaging gdPictureImaging = new GdPictureImaging();
                gdPicturePDF.LoadFromFile(filename, true);


                for (int pageNo = 1; pageNo <= gdPicturePDF.GetPageCount(); pageNo++)
                {
                    gdPicturePDF.SelectPage(pageNo);
                    gdImagehandle = gdPicturePDF.RenderPageToGdPictureImage(125, true);

                    tmp = gdPictureImaging.GetBitmapFromGdPictureImage(gdImagehandle);

                    // The canvas is first sized from the first page; with 3 pages of height 1000 it
                    // is 3*1000 + 2*50 = 3100 pixels high and as wide as page 1.
                    if (bitmap == null)
                    {
                        height = (tmp.Height * gdPicturePDF.GetPageCount()) + (gdPicturePDF.GetPageCount() > 0 ? separatorHeight * (gdPicturePDF.GetPageCount() - 1) : 0);
                        bitmap = new Bitmap(tmp.Width, height);
                        bitmap.SetResolution(tmp.HorizontalResolution, tmp.VerticalResolution);
                        // Areas not covered by a page, such as the separators, stay transparent.
                        bitmap.MakeTransparent();
                    }

                    // A page wider than the canvas, or taller than the room left for it, makes the
                    // canvas larger, with room for the pages after it at this page's height.
                    if (tmp.Width > bitmap.Width || top + tmp.Height > bitmap.Height)
                    {
                        Bitmap larger = new Bitmap(Math.Max(tmp.Width, bitmap.Width), Math.Max(bitmap.Height, top + tmp.Height + (gdPicturePDF.GetPageCount() - pageNo) * (tmp.Height + separatorHeight)));
                        larger.SetResolution(tmp.HorizontalResolution, tmp.VerticalResolution);
                        larger.MakeTransparent();
                        using (Graphics g = Graphics.FromImage(larger))
                            g.DrawImageUnscaled(bitmap, 0, 0);
                        bitmap.Dispose();
                        bitmap = larger;
                    }

                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        // Each page is drawn below the ones before it and a 50 pixel gap; with
                        // pages of height 1000, page 3 starts at y = 2100.
                        g.DrawImage(tmp, 0, top);
                    }
                    top += tmp.Height + separatorHeight;

                    gdPictureImaging.ReleaseGdPictureImage(gdImagehandle);
                    tmp.Dispose();
                }

                // Pages shorter than the first leave the canvas taller than they need.
                if (bitmap != null && bitmap.Height > top - separatorHeight)
                {
                    Bitmap fitted = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, top - separatorHeight), bitmap.PixelFormat);
                    bitmap.Dispose();
                    bitmap = fitted;
                }


                gdPicturePDF.CloseDocument();

                return bitmap;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }

        /// <summary>
        /// Return all pages from the given PDF document as a JPEG image embedded into base64 dataurl.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="imageQuality"></param>
        /// <returns></returns>
        public string GetPagesAsImageDataUrl(string filename, int imageQuality)
        {
            string dataUrl = string.Empty;
            try
            {
                // GetPagesAsBitmap keeps its error in LastErrorMessage and gives a null bitmap, for
                // which the data URL stays empty.
                Bitmap bitmap = GetPagesAsBitmap(filename);
                if (bitmap == null)
                    return dataUrl;
                Image image = bitmap;
                MemoryStream stream = new MemoryStream();
                // The bitmap is written out as PNG and read back so the JPEG encoder receives a
                // plain decoded image.
                image.Save(stream, ImageFormat.Png);
                image = Image.FromStream(stream);
                dataUrl = Imaging.GetJpegImageDataUrl(image, imageQuality);
                image.Dispose();
                bitmap.Dispose();
            }
            catch (Exception ex)
            {
                m_lastErrorMessage = ex.Message;
            }
            return dataUrl;
        }

        /// <summary>
        /// Returns all pages as an array of Bitmap images 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public Bitmap[] GetPagesAsBitmapArray(string filename)
        {
            try
            {
                int gdImagehandle = -1;

                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                GdPictureImaging gdPictureImaging = new GdPictureImaging();
                gdPicturePDF.LoadFromFile(filename, true);

                // One slot per page, filled in order; index 0 holds page 1.
                Bitmap[] pages = new Bitmap[gdPicturePDF.GetPageCount()];

                for (int page = 0; page < pages.Length; page++)
                {
                    gdPicturePDF.SelectPage(page + 1);
                    // Rendered at 200 dpi, a higher resolution than the single-bitmap methods use.
                    gdImagehandle = gdPicturePDF.RenderPageToGdPictureImage(200, true);

                    // A copy outlives the rendered image, which is released.
                    pages[page] = (Bitmap)gdPictureImaging.GetBitmapFromGdPictureImage(gdImagehandle).Clone();
                    gdPictureImaging.ReleaseGdPictureImage(gdImagehandle);
                }
                gdPicturePDF.CloseDocument();

                return pages;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }

        /// <summary>
        /// Combines two pdf documents into one. 
        /// The second pdf file is added after the first one.  
        /// </summary>
        /// <param name="filename1"></param>
        /// <param name="filename2"></param>
        /// <param name="newFilename"></param>
        public bool Combine(string filename1, string filename2, string newFilename)
        {
            try
            {
                // Make a copy of the first file, because the ClonePage method change the orientation.
                File.Copy(filename1, newFilename, true);
                GdPicturePDF gdPicturePDF1 = new GdPicturePDF();
                gdPicturePDF1.LoadFromFile(newFilename, true);

                GdPicturePDF gdPicturePDF2 = new GdPicturePDF();
                gdPicturePDF2.LoadFromFile(filename2, false);

                // Pages of the second file are appended after all pages of the copied first file,
                // keeping their order.
                for (int i = 1; i <= gdPicturePDF2.GetPageCount(); i++)
                {
                    gdPicturePDF1.ClonePage(gdPicturePDF2, i);
                }

                gdPicturePDF2.CloseDocument();

                gdPicturePDF1.SetCreator("Dalrodex Document Capture");
                gdPicturePDF1.SetProducer("Dalrodex Document Capture");
                gdPicturePDF1.SaveToFile(newFilename, false, true);
                gdPicturePDF1.CloseDocument();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Rotates a specific page in a pdf file.
        /// The orientation for the pdf file is also updated.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public bool RotatePage(string filename, int pageNo, int rotateAngle)
        {
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromFile(filename, true);

                gdPicturePDF.SelectPage(pageNo);

                gdPicturePDF.RotatePage(rotateAngle);

                // The result overwrites the input file, so a failure during the save can leave the
                // original changed.
                gdPicturePDF.SaveToFile(filename, false, true);
                gdPicturePDF.CloseDocument();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes a specific page in a pdf file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public bool DeletePage(string filename, int pageNo)
        {
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromFile(filename, true);

                gdPicturePDF.DeletePage(pageNo);

                gdPicturePDF.SaveToFile(filename, false, true);
                gdPicturePDF.CloseDocument();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Change the order of two pages in a pdf file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        /// <param name="newPageNo"></param>
        public bool MovePage(string filename, int pageNo, int newPageNo)
        {
            try
            {
                GdPicturePDF gdPicturePDF = new GdPicturePDF();
                gdPicturePDF.LoadFromFile(filename, true);

                // Exchanges the two pages, so both positions change; this is not an insert at
                // newPageNo.
                gdPicturePDF.SwapPages(pageNo, newPageNo);

                gdPicturePDF.SaveToFile(filename, false, true);
                gdPicturePDF.CloseDocument();

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }


        private void HandleException(string methodName, Exception ex)
        {
            m_lastErrorMessage = ex.Message;
        }

    }
}
