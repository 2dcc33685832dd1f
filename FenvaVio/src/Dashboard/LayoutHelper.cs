/*
 * Where rollers enter the roller window: aus(area) gives one join point per lane of the area
 * (start and end are shares of the screen height), each at the right edge of the screen; hja(n)
 * is the entry point of lane n from the top of the screen.
 */
using System.Collections.Generic;
using System.Windows;
using FenvaVio.Plug.Model.Other;

public class LayoutHelper
{
	private const double LaneHeight = 60.0;

	public List<JoinPoint> aus(Areas area)
	{
		List<JoinPoint> points = new List<JoinPoint>();
		double height = SystemParameters.PrimaryScreenHeight;
		for (double y = height * area.start; y < height * area.end; y += LaneHeight)
		{
			points.Add(new JoinPoint
			{
				X = SystemParameters.PrimaryScreenWidth,
				Y = y
			});
		}
		return points;
	}

	public Point hja(int lane)
	{
		return new Point(SystemParameters.PrimaryScreenWidth, lane * LaneHeight);
	}
}
