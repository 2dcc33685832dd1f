using System.Runtime.InteropServices;

/// <summary>
/// Calls into the Windows user interface library.
/// </summary>
public static class WindowTools
{
    [DllImport("user32.dll", EntryPoint = "MessageBeep")]
    private static extern bool MessageBeep(uint type);

    /// <summary>Plays the system sound of a message of the given type (0: the default).</summary>
    public static void yl(int type)
    {
        MessageBeep((uint)type);
    }
}
