/*
 * One choice of the roller host's interval bar (PopupDictView) or side panel (SidePanelView): a
 * roller dragged onto it is rescheduled in Minute minutes (-1 rebuilds the word's schedule), or
 * joined to what its Tag holds. hmi() tells whether it is lit, dwh(bool) lights it or not. It
 * lives in the global namespace because the roller window's xaml maps its prefix to clr-namespace:.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public class ReviewInterval : Border
{
	private readonly TextBlock textBlock = new TextBlock
	{
		Foreground = Brushes.White,
		Margin = new Thickness(10.0, 5.0, 10.0, 5.0)
	};

	private bool lit;

	private int minute;

	public ReviewInterval()
	{
		base.Background = Brushes.DimGray;
		base.Margin = new Thickness(2.0);
		base.Child = textBlock;
	}

	public int Minute
	{
		get
		{
			return minute;
		}
		set
		{
			minute = value;
			textBlock.Text = value.ToString();
		}
	}

	public string Text
	{
		set
		{
			textBlock.Text = value;
		}
	}

	public bool hmi()
	{
		return lit;
	}

	public void dwh(bool value)
	{
		lit = value;
		base.Background = value ? Brushes.DarkOrange : Brushes.DimGray;
	}

	/// <summary>The choice of panel under a point (x, y) of view, or null.</summary>
	public static ReviewInterval At(Panel panel, UIElement view, double x, double y)
	{
		foreach (ReviewInterval item in panel.Children)
		{
			Point origin = item.TranslatePoint(new Point(0.0, 0.0), view);
			if (x >= origin.X && x <= origin.X + item.ActualWidth && y >= origin.Y && y <= origin.Y + item.ActualHeight)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>Greys every choice of panel; a held choice stays held (hmi()) until its reader puts it out with dwh(false).</summary>
	public static void PutOut(Panel panel)
	{
		foreach (ReviewInterval item in panel.Children)
		{
			item.Background = Brushes.DimGray;
		}
	}
}
