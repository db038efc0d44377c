using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// File and directory operations for the page code. Each operation returns false when it
    /// fails.
    /// </summary>
    [ProgId("FileSystem")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FileSystem : IFileSystem
    {
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool CreateDirectory(string path)
        {
            return Try(() => Directory.CreateDirectory(path));
        }

        /// <summary>
        /// Deletes the directory with all it holds.
        /// </summary>
        public bool DeleteDirectory(string path)
        {
            return Try(() => Directory.Delete(path, true));
        }

        /// <summary>
        /// True when another handle keeps the file from being opened exclusively; a missing file
        /// is not locked.
        /// </summary>
        public bool IsFileLocked(string filename)
        {
            if (!File.Exists(filename))
                return false;

            return !Try(() => File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None).Dispose());
        }

        public bool Move(string sourceFilename, string destFilename)
        {
            return Try(() => File.Move(sourceFilename, destFilename));
        }

        /// <summary>
        /// An existing destination is not overwritten.
        /// </summary>
        public bool Copy(string sourceFilename, string destFilename)
        {
            return Try(() => File.Copy(sourceFilename, destFilename));
        }

        public bool Delete(string filename)
        {
            return File.Exists(filename) && Try(() => File.Delete(filename));
        }

        /// <summary>
        /// Opens the file with the program associated with it.
        /// </summary>
        public bool OpenFile(string filename)
        {
            return Try(() => Process.Start(filename));
        }

        /// <summary>
        /// As OpenFile, and waits until that program has closed.
        /// </summary>
        public bool OpenFileModal(string filename)
        {
            return Try(() =>
            {
                using (Process process = Process.Start(filename))
                {
                    if (process != null)
                        process.WaitForExit();
                }
            });
        }

        public bool WriteProtect(string filename)
        {
            return Try(() => File.SetAttributes(filename, File.GetAttributes(filename) | FileAttributes.ReadOnly));
        }

        public bool RemoveWriteProtection(string filename)
        {
            return Try(() => File.SetAttributes(filename, File.GetAttributes(filename) & ~FileAttributes.ReadOnly));
        }

        /// <summary>
        /// Full paths of the folders in DirectoryPath whose names match SearchPattern, in name order.
        /// </summary>
        public FileList GetDirectories(string DirectoryPath, string SearchPattern)
        {
            return ToFileList(Directory.GetDirectories(DirectoryPath, SearchPattern));
        }

        /// <summary>
        /// Full paths of the files in DirectoryPath whose names match SearchPattern, in name order.
        /// </summary>
        public FileList GetFilesInDirectory(string DirectoryPath, string SearchPattern)
        {
            return ToFileList(Directory.GetFiles(DirectoryPath, SearchPattern));
        }

        private static FileList ToFileList(string[] entries)
        {
            Array.Sort(entries, StringComparer.OrdinalIgnoreCase);
            FileList fileList = new FileList();
            foreach (string entry in entries)
                fileList.Add(entry);
            return fileList;
        }

        private static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
