using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    /// <summary>
    /// An ordered list of file or folder names, as FileSystem returns them.
    /// </summary>
    [ProgId("FileList")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FileList : IFileList
    {
        private readonly List<string> entries = new List<string>();

        public void Add(string entry)
        {
            entries.Add(entry);
        }

        /// <summary>
        /// The index is 0-based, up to Length - 1.
        /// </summary>
        public string Item(int index)
        {
            return entries[index];
        }

        public int Length
        {
            get { return entries.Count; }
        }
    }
}
