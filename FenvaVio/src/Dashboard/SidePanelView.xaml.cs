/*
 * The side panel of the roller window: a row of text choices that a dragged roller can be dropped
 * on. cix(text) adds one, hkw() removes all, cix(x, y) gives the choice under a point of the
 * panel, ciy() greys every choice
 * (a held choice stays held for its reader).
 */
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
		return ReviewInterval.At(ItemPanel, this, x, y);
	}

	public void ciy()
	{
		ReviewInterval.PutOut(ItemPanel);
	}

	public void hkw()
	{
		ItemPanel.Children.Clear();
	}
}
