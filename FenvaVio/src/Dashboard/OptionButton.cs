/*
 * One answer of a quiz card: its text, and the look that shows the answer right (1) or wrong (2)
 * once chosen. Callers attach MouseDown; the transparent background lets the whole card take the
 * mouse. It lives in the global namespace because the review page's xaml maps its prefix to
 * clr-namespace:.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public class OptionButton : Border
{
	private readonly TextBlock textBlock = new TextBlock
	{
		TextWrapping = TextWrapping.Wrap,
		Margin = new Thickness(5.0)
	};

	public OptionButton()
	{
		base.Background = Brushes.Transparent;
		base.BorderBrush = Brushes.LightGray;
		base.BorderThickness = new Thickness(1.0);
		base.Child = textBlock;
	}

	public string Text
	{
		set
		{
			textBlock.Text = value;
		}
	}

	public void ewp(int state)
	{
		base.Background = state == 1 ? Brushes.LightGreen : Brushes.LightPink;
	}
}
