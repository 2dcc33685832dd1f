/*
 * A bar with a path caption (PathText) and a row of segments. A click on a segment selects it
 * and raises SegmentClick with the segment's label; TabChanged is the same event under the name
 * the statistics page uses. SelectSegment marks a segment by its label without raising the event,
 * and SetBusy(true) locks the bar so the choice cannot change. No caller gives the segment labels
 * from code: Segments (a comma-separated list, e.g. set in xaml) supplies them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;

namespace Dashboard
{
	public class InfoPanelControl : UserControl
	{
		private readonly TextBlock pathText = new TextBlock
		{
			VerticalAlignment = VerticalAlignment.Center,
			Margin = new Thickness(0.0, 0.0, 10.0, 0.0)
		};

		private readonly StackPanel segmentPanel = new StackPanel
		{
			Orientation = Orientation.Horizontal
		};

		public InfoPanelControl()
		{
			StackPanel panel = new StackPanel
			{
				Orientation = Orientation.Horizontal
			};
			panel.Children.Add(pathText);
			panel.Children.Add(segmentPanel);
			base.Content = panel;
		}

		public event OnButtonClick SegmentClick;

		public event OnButtonClick TabChanged { add { SegmentClick += value; } remove { SegmentClick -= value; } }

		public string PathText
		{
			get
			{
				return pathText.Text;
			}
			set
			{
				pathText.Text = value;
			}
		}

		public string Segments
		{
			set
			{
				segmentPanel.Children.Clear();
				foreach (string label in value.Split(','))
				{
					TextBlock segment = new TextBlock
					{
						Text = label,
						Margin = new Thickness(0.0, 0.0, 10.0, 0.0)
					};
					segment.MouseUp += OnSegmentMouseUp;
					segmentPanel.Children.Add(segment);
				}
			}
		}

		public void SelectSegment(string A_0)
		{
			foreach (TextBlock segment in segmentPanel.Children)
			{
				segment.FontWeight = (segment.Text == A_0) ? FontWeights.Bold : FontWeights.Normal;
			}
		}

		public void SetBusy(bool A_0)
		{
			base.IsEnabled = !A_0;
		}

		private void OnSegmentMouseUp(object A_0, MouseButtonEventArgs A_1)
		{
			string label = ((TextBlock)A_0).Text;
			SelectSegment(label);
			if (SegmentClick != null)
			{
				SegmentClick(this, label);
			}
		}
	}
}
