/*
 * Shows one review plan's word and its review time, and stores the plan so it can be read back
 * with GetReviewPlan.
 */
using FenvaVio.Plug.Model.Spirit4;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Views
{
	public sealed partial class ReviewPlanControl : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ReviewPlan reviewPlan;

		public ReviewPlanControl()
		{
			InitializeComponent();
		}

		public void SetReviewPlan(ReviewPlan value)
		{
			reviewPlan = value;
		}

		public ReviewPlan GetReviewPlan()
		{
			return reviewPlan;
		}

		public void ShowReviewPlan(ReviewPlan item)
		{
			SetReviewPlan(item);
			wordText.Text = item.Word;
			// A time on today's date shows only hour and minute, e.g. "14:05". Any other date,
			// earlier or later, turns the text red and adds the month-day prefix in the form
			// "MM-dd HH:mm".
			if (item.ReviewTime.Value.Date == System.DateTime.Now.Date)
			{
				reviewTimeText.Text = (item.ReviewTime.Value).ToString("HH:mm");
			}
			else
			{
				reviewTimeText.Foreground = Brushes.Red;
				reviewTimeText.Text = (item.ReviewTime.Value).ToString("MM-dd HH:mm");
			}
		}
	}
}
