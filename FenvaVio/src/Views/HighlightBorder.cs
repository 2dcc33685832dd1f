/*
 * A clickable area of the library panel whose outline shows its state: callers set HighlightBrush
 * and keep a flag in Tag, and attach MouseUp. The transparent background makes the whole area take
 * the mouse. It lives in the global namespace because that xaml maps its prefix to clr-namespace:.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public class HighlightBorder : Border
{
	public HighlightBorder()
	{
		base.Background = Brushes.Transparent;
		base.BorderThickness = new Thickness(1.0);
	}

	public Brush HighlightBrush
	{
		get
		{
			return base.BorderBrush;
		}
		set
		{
			base.BorderBrush = value;
		}
	}
}
