/*
 * Small list and text helpers the services call: chunking a word list for IN queries, rounding,
 * regex matches, text cut at a marker and a time as text; the drawing editor's picture saved as a
 * PNG file and its tag looked up in a list of tags; a shown picture saved to a file the user picks or
 * copied to the clipboard. DateFormatter, RegexHelper, TextChecker and
 * ResultHasher are these helpers under the names the other files call them by.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;

public static partial class ListChunker
{
    /// <summary>Splits items into lists of at most size, in order.</summary>
    public static IEnumerable<List<string>> Split(List<string> items, int size)
    {
        for (int i = 0; i < items.Count; i += size)
        {
            yield return items.GetRange(i, Math.Min(size, items.Count - i));
        }
    }

    public static IEnumerable<List<string>> SplitList(List<string> items, int size) { return Split(items, size); }

    /// <summary>line trimmed, as one line of text (ending in a line break).</summary>
    public static string FormatLine(string line)
    {
        return line.Trim() + Environment.NewLine;
    }

    /// <summary>The whole number nearest to value.</summary>
    public static int DoubleToInt(double value)
    {
        return Convert.ToInt32(value);
    }

    /// <summary>Writes image to path as a PNG file, replacing any file there.</summary>
    public static void awf(BitmapSource image, string path)
    {
        PngBitmapEncoder encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(image));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            encoder.Save(stream);
        }
    }

    /// <summary>Whether value is one of values (ordinal comparison).</summary>
    public static bool awf(string value, string[] values)
    {
        return Array.IndexOf(values, value) >= 0;
    }
}

public static partial class DateFormatter
{
    public static IEnumerable<List<string>> awf(List<string> items, int size) { return ListChunker.Split(items, size); }
}

public static partial class ResultHasher
{
    /// <summary>The date and time to the minute, as 2024-05-01 09:30.</summary>
    public static string awf(DateTime time)
    {
        return time.ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>Asks for a file and writes image there as a PNG file.</summary>
    public static void awf(System.Windows.Media.ImageSource image)
    {
        Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
        dialog.Filter = "PNG|*.png";
        if (dialog.ShowDialog() == true)
        {
            ListChunker.awf((BitmapSource)image, dialog.FileName);
        }
    }

    /// <summary>Puts image on the clipboard.</summary>
    public static void awg(System.Windows.Media.ImageSource image)
    {
        System.Windows.Clipboard.SetImage((BitmapSource)image);
    }
}

public static partial class TextChecker
{
    /// <summary>Whether text holds a Chinese character.</summary>
    public static bool IsChinese(string text)
    {
        return Regex.IsMatch(text, "[\u4e00-\u9fa5]");
    }

    public static MatchCollection aqx(string pattern, string input)
    {
        return Regex.Matches(input, pattern);
    }

    /// <summary>The text after marker, up to the end of its line; empty when marker is absent.</summary>
    public static string GetLeft(string marker, string text)
    {
        int at = text == null ? -1 : text.IndexOf(marker, StringComparison.Ordinal);
        if (at < 0)
        {
            return string.Empty;
        }
        string rest = text.Substring(at + marker.Length);
        int end = rest.IndexOfAny(new[] { '\r', '\n' });
        return (end < 0 ? rest : rest.Substring(0, end)).Trim();
    }
}

public static partial class RegexHelper
{
    public static MatchCollection aqx(string pattern, string input) { return TextChecker.aqx(pattern, input); }
}

/// <summary>The file helper under the name the other screens call it by.</summary>
public static class PathHelper
{
    public static string hjo(string folderName) { return FileHelper.EnsureDirectory(folderName); }
}
