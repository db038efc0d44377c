/*
 * Splits, copies, combines and edits multi-page TIFF files with one GdPictureImaging object that
 * all methods of an instance share, after the constructor has registered the license keys. Split,
 * CopyPagesToFile and Combine load a source into an image handle, select and clone pages, and
 * write output by saving the first clone as a new multi-page file, adding later clones to it and
 * closing it. RotatePage, DeletePage and MovePage edit the opened multi-page image, save it to a
 * sibling _temp file and write those bytes back over the original. Each method catches every
 * exception, keeps its message for LastErrorMessage and returns false or an empty string.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using GdPicture14;
using System.Reflection;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// Handles all TIFF document related functionality
    /// </summary>
    [ProgId("TIFF")]
    [ClassInterface(ClassInterfaceType.None)]
    public class TIFF : ITIFF
    {
        /// <summary>
        /// Holds the message of the most recent caught exception; a later successful call does not
        /// clear it, so read it only after a method has returned false or an empty string.
        /// </summary>
        public string LastErrorMessage { get { return m_lastErrorMessage; } }

        /// <summary>
        /// Keeps the license keys registered in the constructor for the imaging calls made by the
        /// methods below.
        /// </summary>
        private LicenseManager licenseManager = new LicenseManager();

        /// <summary>
        /// One imaging object serves every method of this instance, so image handles and settings
        /// such as the multi-page write flag belong to it and calls on the same TIFF object share
        /// them.
        /// </summary>
        private GdPictureImaging gdPictureImaging = new GdPictureImaging();

        private string m_lastErrorMessage = string.Empty;


        /// <summary>
        /// Constructor for TIFF
        /// </summary>
        public TIFF()
        {
            // The keys are registered once per TIFF object, before any of its methods can be
            // called.
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_1");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_2");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_3");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_4");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_5");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_6");

            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_7");
            licenseManager.RegisterKEY("GDPICTURE_LICENSE_KEY_8");
        }

        /// <summary>
        /// Splits one tiff document into two documents at the specific page number
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="newFilename1"></param>
        /// <param name="newFilename2"></param>
        /// <param name="splitAtPageNo"></param>
        public bool Split(string filename, string newFilename1, string newFilename2, int splitAtPageNo)
        {
            try
            {
    
                // The flag is set on the shared imaging object, so each method that loads with
                // CreateGdPictureImageFromFile sets it again before loading.
                gdPictureImaging.TiffOpenMultiPageForWrite(false);

                int gdImageHandle = gdPictureImaging.CreateGdPictureImageFromFile(filename);
                // Only a multi-page source is split; a single-page file has its handle released
                // and ends in the else branch with an exception, so Split returns false.
                if (gdPictureImaging.TiffIsMultiPage(gdImageHandle))
                {
                    // Both output files use the compression read from the source, passed when each
                    // is first saved.
                    TiffCompression tiffCompression = gdPictureImaging.GetTiffCompression(gdImageHandle);

                    int totalPages = gdPictureImaging.TiffGetPageCount(gdImageHandle);
                    // A page count of 0 is treated as one page; totalPages only bounds the loop
                    // that fills the second file.
                    if (totalPages == 0) totalPages = 1;

                    gdPictureImaging.TiffSelectPage(gdImageHandle, 1);
                    // The clone of page 1 becomes the handle of the first output file: it is saved
                    // as a new multi-page file here, later pages are added to it, and
                    // TiffCloseMultiPageFile finishes the file before the handle is released.
                    int img = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                    gdPictureImaging.TiffSaveAsMultiPageFile(img, newFilename1, tiffCompression);

                    // Pages 2 to splitAtPageNo are added, so the first file holds pages 1 to
                    // splitAtPageNo inclusive; with 5 pages and splitAtPageNo 2 it gets pages 1
                    // and 2. Page 1 is written even when splitAtPageNo is below 1.
                    for (int i = 2; i <= splitAtPageNo; i++)
                    {
                        gdPictureImaging.TiffSelectPage(gdImageHandle, i);
                        int tempImg = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                        gdPictureImaging.TiffAddToMultiPageFile(img, tempImg);
                        // Each added page clone is released right after it is added, leaving only
                        // img open for the file being written.
                        gdPictureImaging.ReleaseGdPictureImage(tempImg);
                    }
                    // Closing the first file before its handle is released completes it; only then
                    // is img reused for the second file.
                    gdPictureImaging.TiffCloseMultiPageFile(img);
                    gdPictureImaging.ReleaseGdPictureImage(img);

                    GC.Collect();
                    GC.WaitForPendingFinalizers();


                    // The second file starts at the page after the split, so splitAtPageNo must be
                    // below the page count or this selection fails and Split returns false.
                    if (gdPictureImaging.TiffSelectPage(gdImageHandle, splitAtPageNo + 1) != GdPictureStatus.OK)
                        throw new Exception("No page after the split page");
                    // The second file is built the same way, starting with page splitAtPageNo + 1;
                    // in the 5-page example it gets pages 3, 4 and 5.
                    img = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                    gdPictureImaging.TiffSaveAsMultiPageFile(img, newFilename2, tiffCompression);



                    // Starts two past the split page because page splitAtPageNo + 1 is already the
                    // first page saved above.
                    for (int i = splitAtPageNo + 2; i <= totalPages; i++)
                    {
                        gdPictureImaging.TiffSelectPage(gdImageHandle, i);
                        int tempImg = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                        gdPictureImaging.TiffAddToMultiPageFile(img, tempImg);
                        gdPictureImaging.ReleaseGdPictureImage(tempImg);
                    }

                    gdPictureImaging.TiffCloseMultiPageFile(img);
                    gdPictureImaging.ReleaseGdPictureImage(img);


                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                else
                {
                    gdPictureImaging.ReleaseGdPictureImage(gdImageHandle);
                    throw new Exception("Input not a multipage tiff");
                }

                gdPictureImaging.TiffCloseMultiPageFile(gdImageHandle);
                gdPictureImaging.ReleaseGdPictureImage(gdImageHandle);

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including the page check and the single-page case, ends here with
                // false and the message kept.
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }

        }

        /// <summary>
        /// Returns the specific tiff page as a dataurl 
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public string GetPageAsDataUrl(string filename, int pageNo)
        {
            try
            {
                gdPictureImaging.TiffOpenMultiPageForWrite(false);

                int gdImageHandle = gdPictureImaging.CreateGdPictureImageFromFile(filename);

                // Page numbers start at 1, as in the other methods; the selected page is cloned
                // and the clone, not the source handle, is turned into the bitmap.
                gdPictureImaging.TiffSelectPage(gdImageHandle, pageNo);
                int img = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);

                Bitmap bitmap = gdPictureImaging.GetBitmapFromGdPictureImage(img);

                MemoryStream ms = new MemoryStream();
                // The page is embedded as base64 PNG bytes after the data URL prefix; any
                // exception returns an empty string instead.
                bitmap.Save(ms, ImageFormat.Png);

                string dataUrl = "data:image/png;base64," + Convert.ToBase64String(ms.ToArray());

                ms.Close();

                gdPictureImaging.TiffCloseMultiPageFile(img);
                gdPictureImaging.ReleaseGdPictureImage(img);
                bitmap.Dispose();

                GC.Collect();
                GC.WaitForPendingFinalizers();

                gdPictureImaging.TiffCloseMultiPageFile(gdImageHandle);
                gdPictureImaging.ReleaseGdPictureImage(gdImageHandle);

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return dataUrl;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return "";
            }
        }

        /// <summary>
        /// Copies pages in the specific range from one TIFF file to the other.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="newFilename"></param>
        /// <param name="fromPageNo"></param>
        /// <param name="toPageNo"></param>
        public bool CopyPagesToFile(string filename, string newFilename, int fromPageNo, int toPageNo)
        {
            try
            {
                gdPictureImaging.TiffOpenMultiPageForWrite(false);

                int gdImageHandle = gdPictureImaging.CreateGdPictureImageFromFile(filename);
                // A multi-page source is copied page by page; any other source goes to the else
                // branch, where the whole file is copied without applying the range, and File.Copy
                // fails if newFilename already exists, so the method then returns false.
                if (gdPictureImaging.TiffIsMultiPage(gdImageHandle))
                {

                    TiffCompression tiffCompression = gdPictureImaging.GetTiffCompression(gdImageHandle);

                    // fromPageNo is saved first as the start of the new file and the loop adds
                    // fromPageNo + 1 through toPageNo, so the range is inclusive: 3 to 5 gives
                    // pages 3, 4 and 5. With toPageNo below fromPageNo only page fromPageNo is
                    // written.
                    gdPictureImaging.TiffSelectPage(gdImageHandle, fromPageNo);
                    int img = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                    gdPictureImaging.TiffSaveAsMultiPageFile(img, newFilename, tiffCompression);

                    for (int i = fromPageNo + 1; i <= toPageNo; i++)
                    {
                        gdPictureImaging.TiffSelectPage(gdImageHandle, i);
                        int tempImg = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle);
                        gdPictureImaging.TiffAddToMultiPageFile(img, tempImg);
                        gdPictureImaging.ReleaseGdPictureImage(tempImg);
                    }
                    gdPictureImaging.TiffCloseMultiPageFile(img);
                    gdPictureImaging.ReleaseGdPictureImage(img);

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                else
                {
                    // Just copy the single tiff image.
                    File.Copy(filename, newFilename);
                }

                gdPictureImaging.TiffCloseMultiPageFile(gdImageHandle);
                gdPictureImaging.ReleaseGdPictureImage(gdImageHandle);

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
        /// Combines two TIFF documents into one. 
        /// The second TIFF file is added after the first one.  
        /// </summary>
        /// <param name="filename1"></param>
        /// <param name="filename2"></param>
        /// <param name="newFilename"></param>
        public bool Combine(string filename1, string filename2, string newFilename)
        {
            try
            {
                gdPictureImaging.TiffOpenMultiPageForWrite(false);

                // Neither file is checked for being multi-page; each is read through its page
                // count, with 0 counted as one page.
                int gdImageHandle1 = gdPictureImaging.CreateGdPictureImageFromFile(filename1);
                int gdImageHandle2 = gdPictureImaging.CreateGdPictureImageFromFile(filename2);

                // The output uses the compression of the first file for all pages, including those
                // from the second.
                TiffCompression tiffCompression = gdPictureImaging.GetTiffCompression(gdImageHandle1);

                int totalPages1 = gdPictureImaging.TiffGetPageCount(gdImageHandle1);
                if (totalPages1 == 0) totalPages1 = 1;

                int totalPages2 = gdPictureImaging.TiffGetPageCount(gdImageHandle2);
                if (totalPages2 == 0) totalPages2 = 1;

                // img1 stays -1 only until the first pass of the loop below, which always runs
                // because totalPages1 is at least 1.
                int img1 = -1;

                for (int i = 1; i <= totalPages1; i++)
                {
                    gdPictureImaging.TiffSelectPage(gdImageHandle1, i);
                    int tempImg = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle1);

                    // The clone of the first page is kept as img1 and saved as the new file; every
                    // later page of both inputs is added to it and released. With 2 and 3 pages
                    // the result has 5 pages, those of filename1 first.
                    if (i == 1)
                    {
                        img1 = tempImg;
                        gdPictureImaging.TiffSaveAsMultiPageFile(tempImg, newFilename, tiffCompression);
                    }
                    else
                    {
                        gdPictureImaging.TiffAddToMultiPageFile(img1, tempImg);
                        gdPictureImaging.ReleaseGdPictureImage(tempImg);
                    }
                }

                for (int i = 1; i <= totalPages2; i++)
                {
                    gdPictureImaging.TiffSelectPage(gdImageHandle2, i);
                    int tempImg = gdPictureImaging.CreateClonedGdPictureImage(gdImageHandle2);
                    gdPictureImaging.TiffAddToMultiPageFile(img1, tempImg);
                    gdPictureImaging.ReleaseGdPictureImage(tempImg);
                }

                // Closing through img1 completes newFilename; the two source handles are released
                // after it.
                gdPictureImaging.TiffCloseMultiPageFile(img1);
                gdPictureImaging.ReleaseGdPictureImage(img1);

                gdPictureImaging.ReleaseGdPictureImage(gdImageHandle1);
                gdPictureImaging.ReleaseGdPictureImage(gdImageHandle2);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Rotates a specific page in a tiff file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public bool RotatePage(string filename, int pageNo, int rotateAngle)
        {
            try
            {
                // The temporary copy sits next to the original with _temp before the extension, so
                // scan.tif becomes scan_temp.tif in the same folder.
                string newFilePath = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_temp" + Path.GetExtension(filename));

                // Open tiff document in this path and save it on another path
                int imageId = gdPictureImaging.TiffCreateMultiPageFromFile(filename, true);
                TiffCompression compression = gdPictureImaging.GetTiffCompression(imageId);
                // Each step runs only if the one before returned OK, so the first failing status
                // is the one reported.
                GdPictureStatus state = gdPictureImaging.TiffSelectPage(imageId, pageNo);
                if (state == GdPictureStatus.OK)
                    state = gdPictureImaging.RotateAngle(imageId, rotateAngle);
                // A step that fails is reported as an error and leaves the original file as it was.
                if (state == GdPictureStatus.OK)
                    state = gdPictureImaging.TiffSaveMultiPageToFile(imageId, newFilePath, compression);
                // The image is released before the status is checked, so the handle is freed on
                // failure as well.
                gdPictureImaging.ReleaseGdPictureImage(imageId);
                if (state != GdPictureStatus.OK)
                    throw new Exception("Rotating the page failed: " + state);

                //delete original file because it's locked by the open operation above.
                File.Delete(filename);

                // Write the saved copy back under the original name.
                File.WriteAllBytes(filename, File.ReadAllBytes(newFilePath));

                // Cleanup
                File.Delete(newFilePath);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes a specified page in a tiff image file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        public bool DeletePage(string filename, int pageNo)
        {
            try
            {
                // Uses the same _temp path and replace steps as RotatePage; only the edit differs.
                string newFilePath = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_temp" + Path.GetExtension(filename));

                // Open tiff document in this path and save it on another path
                int imageId = gdPictureImaging.TiffCreateMultiPageFromFile(filename, true);
                TiffCompression compression = gdPictureImaging.GetTiffCompression(imageId);
                // Deleting shifts later pages down by one, so in a 5-page file removing page 2
                // leaves pages 1, 3, 4, 5 as pages 1 to 4.
                GdPictureStatus state = gdPictureImaging.TiffDeletePage(imageId, pageNo);
                if (state == GdPictureStatus.OK)
                    state = gdPictureImaging.TiffSaveMultiPageToFile(imageId, newFilePath, compression);
                gdPictureImaging.ReleaseGdPictureImage(imageId);
                if (state != GdPictureStatus.OK)
                    throw new Exception("Deleting the page failed: " + state);

                //delete original file because it's locked by the open operation above.
                File.Delete(filename);

                // Write the saved copy back under the original name.
                File.WriteAllBytes(filename, File.ReadAllBytes(newFilePath));

                // Cleanup
                File.Delete(newFilePath);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Swaps two pages in a tiff image file.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="pageNo"></param>
        /// <param name="newPageNo"></param>
        public bool MovePage(string filename, int pageNo, int newPageNo)
        {
            try
            {
                string newFilePath = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + "_temp" + Path.GetExtension(filename));

                // Open tiff document in this path and save it on another path
                int imageId = gdPictureImaging.TiffCreateMultiPageFromFile(filename, true);
                TiffCompression compression = gdPictureImaging.GetTiffCompression(imageId);
                // The two pages trade places rather than one being moved: swapping 2 and 4 in a
                // 5-page file gives the order 1, 4, 3, 2, 5.
                GdPictureStatus state = gdPictureImaging.TiffSwapPages(imageId, pageNo, newPageNo);
                if (state == GdPictureStatus.OK)
                    state = gdPictureImaging.TiffSaveMultiPageToFile(imageId, newFilePath, compression);
                gdPictureImaging.ReleaseGdPictureImage(imageId);
                // As in RotatePage, a failed swap or save throws before the original file is
                // touched.
                if (state != GdPictureStatus.OK)
                    throw new Exception("Moving the page failed: " + state);

                //delete original file because it's locked by the open operation above.
                File.Delete(filename);

                // Write the saved copy back under the original name.
                File.WriteAllBytes(filename, File.ReadAllBytes(newFilePath));

                // Cleanup
                File.Delete(newFilePath);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }



        /// <summary>
        /// Only the exception message is stored, replacing any earlier one.
        /// </summary>
        private void HandleException(string methodName, Exception ex)
        {
            m_lastErrorMessage = ex.Message;
        }
    }
}
