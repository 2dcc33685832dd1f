/*
 * A small icon glyph: a shape painted with Fill and an optional text over it. The icon artwork
 * is not in the repo, so the shape is a blank placeholder whose colour callers set through Fill.
 * A transparent background keeps the whole area hit-testable for the mouse handlers callers attach
 * (clicks, drag grips with CaptureMouse).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dashboard
{
	public class IconShape : UserControl
	{
		private readonly Rectangle shape = new Rectangle();

		private readonly TextBlock textBlock = new TextBlock
		{
			HorizontalAlignment = HorizontalAlignment.Center,
			VerticalAlignment = VerticalAlignment.Center
		};

		public IconShape()
		{
			base.Width = 16.0;
			base.Height = 16.0;
			base.Background = Brushes.Transparent;
			Grid grid = new Grid();
			grid.Children.Add(shape);
			grid.Children.Add(textBlock);
			base.Content = grid;
		}

		public Brush Fill
		{
			get
			{
				return shape.Fill;
			}
			set
			{
				shape.Fill = value;
			}
		}

		public string Text
		{
			get
			{
				return textBlock.Text;
			}
			set
			{
				textBlock.Text = value;
			}
		}
	}
}
