/*
 * Turns colour text ("#FF808080", a colour name) into a brush, and a colour into that text.
 */
using System.Windows.Media;

public static class ColorParser
{
    public static Brush HexColorConvert(string color)
    {
        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
    }

    /// <summary>The colour as text ("#AARRGGBB") that HexColorConvert reads back.</summary>
    public static string Convert(Color color)
    {
        return color.ToString();
    }
}
