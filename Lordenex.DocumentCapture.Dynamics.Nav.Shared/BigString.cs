/*
 * Wraps one mutable string in a COM-visible class so callers can build, search, load and rewrite
 * text through IBigString; each text operation reads or replaces that single field, and Dispose
 * does no cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [ProgId("BigString")]
    [ClassInterface(ClassInterfaceType.None)]
    public class BigString : IBigString, IDisposable
    {
        /// <summary>
        /// Starts empty rather than null, so Length, IndexOf and Append work before any text is
        /// assigned.
        /// </summary>
        internal string m_string = string.Empty;
        
        public BigString()
        {
        }

        #region Public members
                
        public string Text
        {
            get { return m_string; }
            set { m_string = value; }
        }

        public int Length
        {
            get { return m_string.Length; }
        }


        public void Append(string text)
        {
            // Each call builds a new string, so repeated appends copy the whole accumulated text.
            m_string += text;
        }

        public void Clear()
        {
            m_string = string.Empty;
        }

        public int IndexOf(string text)
        {
            // Returns -1 when not found and compares using the current culture.
            return m_string.IndexOf(text);
        }
        
        public string Substring(int startIndex, int length)
        {
            return m_string.Substring(startIndex, length);
        }
        
        public void LoadFromFile(string filename)
        {
            m_string = File.ReadAllText(filename);
        }
        
        public void Replace(string oldValue, string newValue)
        {
            m_string = m_string.Replace(oldValue, newValue);
        }
                
        public void Replace2(string oldValue, IBigString newBigString)
        {
            // Takes the replacement from another wrapper's Text, so one wrapper's contents can be
            // spliced into this one.
            m_string = m_string.Replace(oldValue, newBigString.Text);
        }

        #endregion 
        
        #region Dispose
 
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposedManagedResources)
        {
        }
    
        #endregion

    }

}
