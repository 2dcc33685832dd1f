namespace Dashboard
{
    /// <summary>The first-run guide; nothing in the program shows its content, so it is a plain window.</summary>
    public sealed class GuideWindow : BaseWindow
    {
    }

    /// <summary>The tool box of the main window; nothing shows its content, so it is a plain window.</summary>
    public sealed class ToolboxWindow : BaseWindow
    {
    }

    /// <summary>The sentence input of its hotkey; nothing shows its content, so it is a plain window.</summary>
    public sealed class SentenceInputWindow : BaseWindow
    {
    }
}
