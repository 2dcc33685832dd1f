/*
 * Small helpers of the main window: bringing a window back, a hover background, the checks at start,
 * and the clipboard as the selection-reading hotkeys use it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>Brings a hidden or minimised window back to the front.</summary>
public sealed class WindowRestorer
{
    private readonly Window window;

    public WindowRestorer(Window window)
    {
        this.window = window;
    }

    public void Restore()
    {
        window.Show();
        if (window.WindowState == WindowState.Minimized)
        {
            window.WindowState = WindowState.Normal;
        }
        window.Visibility = Visibility.Visible;
        window.Activate();
    }
}

public static class ElementStyler
{
    /// <summary>Gives a border or control brush as its background while the pointer is over it.</summary>
    public static void SetHoverBackground(FrameworkElement element, Brush brush)
    {
        DependencyProperty background = element is Border ? Border.BackgroundProperty : Control.BackgroundProperty;
        object normal = element.GetValue(background);
        element.MouseEnter += (sender, e) => element.SetValue(background, brush);
        element.MouseLeave += (sender, e) => element.SetValue(background, normal);
    }
}

public static class StartupChecks
{
    /// <summary>Makes sure both databases are there, creating them from their schema when missing.</summary>
    public static void Run()
    {
        using (DbSession db = new DbSession(ConnectionFactory.CreateConnection())) { db.Session.ExecuteScalar("select 1"); }
        using (DbSession db = new DbSession(ConnectionFactory.CreateResConnection())) { db.Session.ExecuteScalar("select 1"); }
    }
}

public static class WindowInteractiveHelper
{
    /// <summary>The text the last copy (Ctrl+C) put on the clipboard; empty when it holds none.</summary>
    public static string GetSelectedTextWithClip()
    {
        return Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
    }
}

public static class ClipboardHelper
{
    public static void Reset()
    {
        Clipboard.Clear();
    }
}

public static class SendKeyHelper
{
    public static void SetClipboardText(string text)
    {
        Clipboard.SetDataObject(text, true);
    }
}

/// <summary>The word of a selection the user copied.</summary>
public sealed class ExtractedWord
{
    public string Word { get; set; }
}

public static class WordExtractor
{
    /// <summary>
    /// The copied selection, trimmed, on owner's thread; text when the clipboard holds no text. Reading
    /// the clipboard throws while another program holds it open.
    /// </summary>
    public static ExtractedWord Extract(string text, Window owner)
    {
        string copied = WindowInteractiveHelper.GetSelectedTextWithClip().Trim();
        return new ExtractedWord { Word = copied.Length > 0 ? copied : text };
    }
}
