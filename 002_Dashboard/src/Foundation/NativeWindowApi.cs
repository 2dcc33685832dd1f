/*
 * Window messages and the pointer position through the Windows user interface library: a left
 * click posted to a window at a point of its client area, the pointer on the screen, and a
 * window's style values.
 */
using System;
using System.Runtime.InteropServices;

public static class NativeWindowApi
{
    private const uint WM_LBUTTONDOWN = 0x0201;
    private const uint WM_LBUTTONUP = 0x0202;

    [DllImport("user32.dll")]
    public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    public static extern bool GetCursorPos(ref System.Drawing.Point point);

    /// <summary>A window's long value at index (GetWindowLong; -20 is the extended style).</summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
    public static extern uint hfl(IntPtr hWnd, int index);

    /// <summary>Sets a window's long value at index (SetWindowLong).</summary>
    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    public static extern uint yl(IntPtr hWnd, int index, uint value);

    /// <summary>Posts a left button press and release at (x, y) of the window's client area.</summary>
    public static void yl(IntPtr hWnd, int x, int y)
    {
        IntPtr point = new IntPtr((y << 16) | (x & 0xFFFF));
        PostMessage(hWnd, WM_LBUTTONDOWN, new IntPtr(1), point);
        PostMessage(hWnd, WM_LBUTTONUP, IntPtr.Zero, point);
    }
}
