/*
 * Window messages and the pointer position through the Windows user interface library: a left
 * click posted to a window at a point of its client area, the pointer on the screen, and keys pressed
 * and released as if typed.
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

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte vk, byte scan, uint flags, UIntPtr extraInfo);

    private const uint KEYEVENTF_KEYUP = 0x0002;

    /// <summary>Releases Ctrl, Shift, Alt and the Windows keys, which a hotkey may still hold down.</summary>
    public static void ReleaseKeys()
    {
        foreach (byte vk in new byte[] { 0x11, 0x10, 0x12, 0x5B, 0x5C })
        {
            keybd_event(vk, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        }
    }

    /// <summary>Presses vk2 while vk1 is held (Ctrl+C: 17, 67).</summary>
    public static void SendKeyCombo(int vk1, int vk2)
    {
        keybd_event((byte)vk1, 0, 0, UIntPtr.Zero);
        keybd_event((byte)vk2, 0, 0, UIntPtr.Zero);
        keybd_event((byte)vk2, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
        keybd_event((byte)vk1, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
    }

    /// <summary>Posts a left button press and release at (x, y) of the window's client area.</summary>
    public static void yl(IntPtr hWnd, int x, int y)
    {
        IntPtr point = new IntPtr((y << 16) | (x & 0xFFFF));
        PostMessage(hWnd, WM_LBUTTONDOWN, new IntPtr(1), point);
        PostMessage(hWnd, WM_LBUTTONUP, IntPtr.Zero, point);
    }
}
