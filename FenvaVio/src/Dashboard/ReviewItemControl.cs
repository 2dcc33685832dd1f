/*
 * Renders one list entry as a title with a badge beside it. IsHighlighted switches the whole look
 * at once: a brush from resources, a visible badge and a demi-bold title when on, or black, a
 * collapsed badge and normal weight when off. Key is a string the control stores for its callers
 * and never displays.
 */
#pragma warning disable 1591
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dashboard
{
	public sealed partial class ReviewItemControl : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string key;

		/// <summary>
		/// Set only through IsHighlighted, which applies the matching look in the same step, so the
		/// field and the visuals stay in step.
		/// </summary>
		private bool isHighlighted = false;

		public ReviewItemControl()
		{
			InitializeComponent();
		}

		public string Title
		{
			get
			{
				string result = titleBlock.Text;
				return result;
			}
			set
			{
				titleBlock.Text = value;
			}
		}

		public bool IsHighlighted
		{
			get
			{
				bool result = isHighlighted;
				return result;
			}
			set
			{
				isHighlighted = value;
				bool flag = value;
				if (flag)
				{
					// FindResource throws if the key is missing, and the as-cast gives null for a
					// brush that is not a SolidColorBrush.
					titleBlock.Foreground = (FindResource(Localizer.ut(-712827802)) as SolidColorBrush);
					badgeBlock.Visibility = Visibility.Visible;
					titleBlock.FontWeight = FontWeights.DemiBold;
				}
				else
				{
					titleBlock.Foreground = Brushes.Black;
					badgeBlock.Visibility = Visibility.Collapsed;
					titleBlock.FontWeight = FontWeights.Normal;
				}
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}
	}
}
