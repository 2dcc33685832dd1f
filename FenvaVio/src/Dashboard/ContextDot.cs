/*
 * A small status dot (the VIP badge in the main window's header, the review state on the review
 * page, the two mind-map dots of the roller). Callers only set its Fill and Visibility. It lives
 * in the global namespace because the xaml that uses it maps its prefix to clr-namespace:.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

public class ContextDot : UserControl
{
	private readonly Ellipse dot = new Ellipse
	{
		Width = 8.0,
		Height = 8.0
	};

	public ContextDot()
	{
		base.Content = dot;
	}

	public Brush Fill
	{
		get
		{
			return dot.Fill;
		}
		set
		{
			dot.Fill = value;
		}
	}
}
