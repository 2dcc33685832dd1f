/*
 * The side panel of the roller window: a row of text choices that a dragged roller can be dropped
 * on. cix(text) adds one, hkw() removes all, cix(x, y) gives the choice under a point of the
 * panel, ciy() puts every choice out.
 */
using System.Windows;
using System.Windows.Controls;

public partial class SidePanelView : UserControl
{
	public SidePanelView()
	{
		InitializeComponent();
	}

	public void cix(string text)
	{
		ItemPanel.Children.Add(new ReviewInterval { Text = text, Tag = text });
	}

	public ReviewInterval cix(double x, double y)
	{
		foreach (ReviewInterval item in ItemPanel.Children)
		{
			Point origin = item.TranslatePoint(new Point(0.0, 0.0), this);
			if (x >= origin.X && x <= origin.X + item.ActualWidth && y >= origin.Y && y <= origin.Y + item.ActualHeight)
			{
				return item;
			}
		}
		return null;
	}

	public void ciy()
	{
		foreach (ReviewInterval item in ItemPanel.Children)
		{
			item.dwh(false);
		}
	}

	public void hkw()
	{
		ItemPanel.Children.Clear();
	}
}
