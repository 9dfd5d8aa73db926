using System;
using System.Runtime.InteropServices;

/// <summary>
/// The user32 functions of the clipboard viewer chain.
/// </summary>
internal static class NativeMethods
{
    [DllImport("user32.dll")]
    internal static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

    [DllImport("user32.dll")]
    internal static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

    [DllImport("user32.dll")]
    internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
}
