/*
 * Downloads a zip archive from a URL into a temporary file and extracts it into a folder, while a
 * modal progress form shows each stage. DownloadAndUnzip starts the asynchronous download and then
 * blocks on ShowDialog. The WebClient events update the form, the download-completed handler
 * starts extraction, and the last extraction event sets Completed and closes the form, which
 * returns control to the caller. All state lives in static fields, so calls must not overlap.
 */
using Ionic.Zip;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
namespace Lordenex.DocumentCapture.Dynamics.Nav.Installer
{
	public static class GUIDownloader
	{
		private static WebClient client = new WebClient();
		private static ProgressForm progress;
		private static ZipFile zip;
		private static string targetFolder;
		private static string tempPath;
		public static bool Completed = false;

		public static bool DownloadAndUnzip(string url, string downloadToFolder)
		{
			try
			{
				Completed = false;
				// GetTempFileName creates an empty file. The download goes to that name plus
				// ".zip", and both files are deleted once the dialog closes.
				string tempFile = Path.GetTempFileName();
				tempPath = String.Format("{0}.{1}", tempFile, "zip");
				targetFolder = downloadToFolder;

				// The client is shared by every call, so its handlers are added once.
				client.DownloadProgressChanged -= Client_DownloadProgressChanged;
				client.DownloadProgressChanged += Client_DownloadProgressChanged;
				client.DownloadFileCompleted -= Client_DownloadFileCompleted;
				client.DownloadFileCompleted += Client_DownloadFileCompleted;
				client.DownloadFileAsync(new Uri(url), tempPath);

				progress = new ProgressForm();
				progress.StartPosition = FormStartPosition.CenterParent;
				progress.SetCaption("Downloading");
				progress.SetProgress(0);
				progress.FormClosed += Progress_FormClosed;
				// Blocks until the form closes: after extraction, after an extraction error, or
				// when the user closes it. Closing the form also cancels any download still
				// running.
				progress.ShowDialog();

				File.Delete(tempFile);
				File.Delete(tempPath);
				return Completed;
			}
			catch
			{
				if (progress != null)
					progress.Close();
				return false;
			}
		}

		private static void UnzipFile(string zipFilePath, string outDirectory)
		{
			try
			{
				progress.SetCaption("Extracting");
				progress.SetProgress(0);
				using (zip = ZipFile.Read(zipFilePath))
				{
					zip.ExtractProgress += Zip_ExtractProgress;
					zip.ExtractAll(outDirectory, ExtractExistingFileAction.OverwriteSilently);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "File extraction failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
				progress.Close();
			}
		}

		private static void Zip_ExtractProgress(object sender, ExtractProgressEventArgs e)
		{
			double percent = 0;
			switch (e.EventType)
			{
				case ZipProgressEventType.Extracting_AfterExtractEntry:
					double extracted = e.EntriesExtracted;
					double total = e.EntriesTotal;
					// Example: after 3 of 12 entries, 3 / 12 * 100 gives 25.
					percent = Math.Round((extracted / total) * 100);
					progress.SetProgress((int)percent);
					break;
				case ZipProgressEventType.Extracting_AfterExtractAll:
					// This is the only place Completed becomes true, so the caller gets true only
					// after every entry has been extracted.
					Completed = true;
					progress.Close();
					break;
			}
		}

		private static void Progress_FormClosed(object sender, FormClosedEventArgs e)
		{
			client.CancelAsync();
		}

		private static void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error == null)
				UnzipFile(tempPath, targetFolder);
			else
			{
				// On a download error the form stays open and shows the message until the user
				// closes it, and Completed stays false.
				progress.SetProgress(100);
				progress.SetCaption(e.Error.Message);
			}
		}

		private static void Client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			double received = e.BytesReceived;
			double total = e.TotalBytesToReceive;
			// Example: 512 of 2048 bytes received gives 25 percent.
			double percent = Math.Round((received / total) * 100);
			progress.SetProgress((int)percent);
		}
	}
}
