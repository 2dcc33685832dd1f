using System.Runtime.InteropServices;

/// <summary>
/// Calls into the Windows user interface library.
/// </summary>
public static class WindowTools
{
    [DllImport("user32.dll", EntryPoint = "MessageBeep")]
    private static extern bool MessageBeep(uint type);

    /// <summary>The window value at index (e.g. -20, the extended style).</summary>
    [DllImport("user32.dll")]
    public static extern uint GetWindowLong(System.IntPtr hWnd, int index);

    [DllImport("user32.dll")]
    public static extern uint SetWindowLong(System.IntPtr hWnd, int index, uint value);

    /// <summary>Plays the system sound of a message of the given type (0: the default).</summary>
    public static void yl(int type)
    {
        MessageBeep((uint)type);
    }
}
