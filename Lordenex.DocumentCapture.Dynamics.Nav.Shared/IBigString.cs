/*
 * Declares a COM dual interface for a text buffer that callers fill with Append or LoadFromFile,
 * search with IndexOf, slice with Substring and edit with Replace or Replace2; COM clients bind to
 * the fixed Guid and DispId numbers, so these must stay stable.
 */
using System;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("3D24B2AE-B47F-4864-ADA9-5F46C4579496")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBigString
    {
        [DispId(1)]
        void Append([In] string text);

        [DispId(2)]
        int IndexOf([In] string text);

        [DispId(3)]
        void Clear();

        [DispId(4)]
        void LoadFromFile([In] string filename);

        [DispId(5)]
        string Substring([In] int startIndex, [In] int length);

        [DispId(6)]
        void Replace([In] string oldValue, [In] string newValue);

        [DispId(7)]
        void Replace2([In] string oldValue, [In] IBigString newBigString);

        // - Properties -

        [DispId(100)]
        int Length { get; }

        [DispId(101)]
        string Text
        {
            get;
            set;
        }
    }
}
