/*
 * The interval bar at the top of the roller window, shown while a review roller is dragged: the
 * same choices as the roller commands (10, 30, 60, 120 minutes, -1 to rebuild the schedule).
 * bvh(x, y) gives the choice under a point of the bar, bvh() greys every choice
 * (a held choice stays held for its reader).
 */
using System.Windows.Controls;

public partial class PopupDictView : UserControl
{
	public PopupDictView()
	{
		InitializeComponent();
	}

	public ReviewInterval bvh(double x, double y)
	{
		return ReviewInterval.At(IntervalPanel, this, x, y);
	}

	public void bvh()
	{
		ReviewInterval.PutOut(IntervalPanel);
	}
}
