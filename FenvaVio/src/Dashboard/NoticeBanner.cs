/*
 * A clickable icon banner: one icon whose colour shows the state the caller keeps in Tag (on/off,
 * recording, ...). Callers name that colour AccentBrush, HighlightBrush, MarkBrush or IconBrush;
 * all four are the same brush. The icon artwork is not in the repo, so the icon is a blank
 * placeholder shape. Clicks come through the ordinary mouse events (MouseUp, MouseDown), which
 * the transparent background lets reach the whole banner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dashboard
{
	public class NoticeBanner : UserControl
	{
		private readonly Rectangle icon = new Rectangle();

		public NoticeBanner()
		{
			base.Width = 16.0;
			base.Height = 16.0;
			base.Background = Brushes.Transparent;
			base.Content = icon;
		}

		public Brush AccentBrush
		{
			get
			{
				return icon.Fill;
			}
			set
			{
				icon.Fill = value;
			}
		}

		public Brush HighlightBrush { get { return AccentBrush; } set { AccentBrush = value; } }

		public Brush MarkBrush { get { return AccentBrush; } set { AccentBrush = value; } }

		public Brush IconBrush { get { return AccentBrush; } set { AccentBrush = value; } }
	}
}
