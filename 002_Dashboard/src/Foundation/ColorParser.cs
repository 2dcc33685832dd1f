/*
 * Turns colour text ("#FF808080", a colour name) into a brush.
 */
using System.Windows.Media;

public static class ColorParser
{
    public static Brush HexColorConvert(string color)
    {
        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
    }
}
