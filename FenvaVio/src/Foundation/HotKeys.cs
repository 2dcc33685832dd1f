/*
 * The program's global hotkeys: a key (with Ctrl, Shift or Alt) registered with Windows for the main
 * window, whose WM_HOTKEY message the window's hook hands to the handler by the hotkey's id.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>What runs when a registered hotkey is pressed.</summary>
public interface IHotKeyHandler
{
    void OnHotKey(int id);
}

/// <summary>
/// The ids the main window registers its hotkeys under (OnHotKey's cases), named for the fastKey
/// settings they come from; the four reader keys are fixed.
/// </summary>
public enum HotKeyId
{
    SelectPreRoller = 23,
    PlaySelectRoller = 24,
    SelectNextRoller = 25,
    ViewSelectRoller = 26,
    FastAddWord = 45,
    SentenceInput = 46,
    ReviewOne = 47,
    Query = 48,
    AddToNote = 49,
    QueryMouse = 61,
    ScreenDict = 62,
    TansformMouse = 63,
    Visible = 65,
    ScreenAreaDict = 67,
    SwitchPenetrate = 69,
    ReaderShow = 4144,
    ReaderRead = 4145,
    ReaderPrevious = 4146,
    ReaderNext = 4147
}

public sealed class HotKeyManager
{
    private const int WM_HOTKEY = 0x0312;

    [DllImport("user32.dll")]
    private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint modifiers, uint vk);

    [DllImport("user32.dll")]
    private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    private readonly IntPtr hwnd;

    private readonly IHotKeyHandler handler;

    public HotKeyManager(IntPtr hwnd, IHotKeyHandler handler)
    {
        this.hwnd = hwnd;
        this.handler = handler;
    }

    /// <summary>Registers vk with no modifier under id.</summary>
    public void Register(int id, int vk)
    {
        Register(id, vk, 0U);
    }

    /// <summary>Registers vk with modifiers (1 Alt, 2 Ctrl, 4 Shift) under id, replacing what id held.</summary>
    public void Register(int id, int vk, uint modifiers)
    {
        UnregisterHotKey(hwnd, id);
        RegisterHotKey(hwnd, id, modifiers, (uint)vk);
    }

    /// <summary>The window's message hook: a WM_HOTKEY goes to the handler with its id.</summary>
    public IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_HOTKEY)
        {
            handler.OnHotKey(wParam.ToInt32());
            handled = true;
        }
        return IntPtr.Zero;
    }
}
