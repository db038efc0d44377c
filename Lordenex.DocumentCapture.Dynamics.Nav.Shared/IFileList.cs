/*
 * Declares a dispatch-only COM interface for a list of string entries, so callers bind to Add,
 * Item and Length by DispId at run time.
 */
using System;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav.Shared
{
    [Guid("42EA0DEE-42BC-4A3B-8318-536FAF1982BE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFileList
    {
        [DispId(10)]
        void Add(string entry);

        [DispId(20)]
        string Item(int index);

        [DispId(30)]
        int Length { get; }
    }
}
