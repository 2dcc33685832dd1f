/*
 * Measures the text of a text block of the drawing editor as it is drawn with the box's font, so
 * the editor can fit the box to its text.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public static class EditorTextHelper
{
    /// <summary>The box's text laid out with its font; wrapped at the box's width when it has one.</summary>
    public static FormattedText MeasureText(TextBox box)
    {
        FormattedText text = new FormattedText(box.Text, CultureInfo.CurrentUICulture, box.FlowDirection,
            new Typeface(box.FontFamily, box.FontStyle, box.FontWeight, box.FontStretch), box.FontSize,
            box.Foreground, VisualTreeHelper.GetDpi(box).PixelsPerDip);
        if (box.Width > 0)
        {
            text.MaxTextWidth = box.Width;
        }
        return text;
    }
}
