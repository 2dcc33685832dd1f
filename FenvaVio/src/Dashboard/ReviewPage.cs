/*
 * A word-review card that starts compact, expands into a multiple-choice test when the roller
 * hovers it, and records the first answer chosen. LoadPlan must run before the user clicks an
 * option or the card closes, because those handlers read Plan and testOption. A click sets
 * Plan.Result to 1 for right or 2 for wrong and writes it through the context from hit(). A wrong
 * answer also shows a ticked checkbox. On close, an answered card fades out and is removed, and if
 * the box is still ticked the same plan object is reset and inserted again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug.Model.Other;
using Chloe;
using FenvaVio.Plug;

namespace Dashboard
{
	public sealed partial class ReviewPage : IRollerItem
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FenvaVio.Plug.Model.Spirit4.ReviewPlan plan;

		/// <summary>
		/// Shown in DetailText by UpdateView, and LoadPlan does not reset it.
		/// </summary>
		private int answeredCount = 0;

		private FenvaVio.Plug.Model.Other.TestOption testOption = null;

		public ReviewPlan Plan
		{
			get
			{
				return plan;
			}
			set
			{
				plan = value;
			}
		}

		public ReviewPage()
		{
			InitializeComponent();

			SetPathFrozen(true);
		}

		public override void OnRollerHovered(IRollerItem listControl)
		{
			base.OnRollerHovered(listControl);

			SetMode(1);
		}

		public override void OnRollerClosed(IRollerItem listControl)
		{
			base.OnRollerClosed(listControl);

			// A Result of 0 means unanswered, and only answered cards are re-queued or removed on
			// close.
			if (Plan.Result > 0)
			{
				// The checkbox becomes visible only after a wrong answer, so this re-queues missed
				// words unless the user unticks it.
				if (ReviewCheckBox.Visibility == Visibility.Visible && ReviewCheckBox.IsChecked.Value)
				{
					Plan.CreateTime = DateTime.Now;
					Plan.FactReviewTime = null;
					Plan.Result = 0;
					// The reset plan gets a new ReviewId before Insert, and its next review is due
					// one minute after closing.
					Plan.ReviewId = Guid.NewGuid().ToString();
					Plan.ReviewTime = DateTime.Now.AddMinutes(1.0);
					var com = AppHost.hhv().hio();
					com.Insert(Plan);
				}
				// Removal is passed as FadeOut's callback rather than run at once.
				FadeOut(delegate
				{
					AppHost.hhv().hii().DelWordEle(this);
				});
			}

			// The compact look collapses the review checkbox, so it follows the check above.
			SetMode(0);
		}

		public void LoadPlan(ReviewPlan reviewPlan, TestOption option)
		{
			Plan = reviewPlan;
			testOption = option;

			WordText.Text = Plan.Word;
			int num = 0;

			// Buttons are filled in panel order, so ListOption needs at least as many entries as
			// OptionsPanel has buttons.
			foreach (OptionButton child in OptionsPanel.Children)
			{
				child.Text = testOption.ListOption[num];
				num++;
			}

			UpdateView();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			SetMode(0);
			ApplySettings();

			foreach (OptionButton child in OptionsPanel.Children)
			{
				child.MouseDown += OnOptionMouseDown;
			}
		}

		private void OnOptionMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only the first choice counts: once Result is 1 or 2, later clicks do nothing.
			if (!(Plan.Result > 0))
			{
				var rightOption = sender as OptionButton;
				// The button's position in the panel is compared with RightIndex, which relies on
				// the order LoadPlan used to fill the buttons.
				int num = OptionsPanel.Children.IndexOf(rightOption);
				if (num == testOption.RightIndex)
				{
					rightOption.ewp(1);
					string currentDirectory = Directory.GetCurrentDirectory();
					bool playSound = AppHost.hhv().hhx().practiceSelect.playSound;
					if (playSound)
					{
						AppHost.hhv().hhw().Play(currentDirectory + "\\Ding.wav", null);
					}

					var ctx = AppHost.hhv().hit();
					// The plan is attached to the context before its fields change, so Update
					// writes the new Result and FactReviewTime.
					ctx.TrackEntity(Plan);
					Plan.Result = 1;
					Plan.FactReviewTime = DateTime.Now;
					ctx.Update(Plan);
					UserScoreService.AddScore(ctx, ScoreAction.ReviewWord);
					AppHost.hhv().hii().ShowTip("index=" + 3);
				}
				else
				{
					rightOption.ewp(2);
					string currentDirectory2 = Directory.GetCurrentDirectory();
					bool playSound2 = AppHost.hhv().hhx().practiceSelect.playSound;
					if (playSound2)
					{
						AppHost.hhv().hhw().Play(currentDirectory2 + "\\Ding2.wav", null);
					}

					var ctx2 = AppHost.hhv().hit();
					ctx2.TrackEntity(Plan);
					Plan.Result = 2;
					Plan.FactReviewTime = DateTime.Now;
					ctx2.Update(Plan);
					(OptionsPanel.Children[testOption.RightIndex] as OptionButton).ewp(1);
					ReviewCheckBox.Visibility = Visibility.Visible;
					// The box starts ticked, so closing re-queues the word by default.
					ReviewCheckBox.IsChecked = true;
				}
				answeredCount++;
				UpdateView();
			}
		}

		/// <summary>
		/// The hint lines: how many answers this card has taken, and the right answer once one is
		/// chosen.
		/// </summary>
		private void UpdateView()
		{
			DetailText.Text = answeredCount.ToString();
			// For example, with ListOption {"a","b","c","d"} and RightIndex 2, NoteText shows "c"
			// once the card is answered.
			NoteText.Text = Plan.Result > 0 ? testOption.ListOption[testOption.RightIndex] : string.Empty;
		}

		public override void ApplySettings()
		{
			base.ApplySettings();

			RollerScale.ScaleX = AppHost.hhv().hhx().basic.rollerScaleSize;
			RollerScale.ScaleY = AppHost.hhv().hhx().basic.rollerScaleSize;
		}

		/// <summary>
		/// 0 gives the compact look and 1 the expanded test; other values change nothing.
		/// </summary>
		public void SetMode(int switchType)
		{
			if (switchType == 0)
			{
				OptionsPanel.Visibility = Visibility.Collapsed;
				HintPanel.Visibility = Visibility.Collapsed;
				PlanBorder.Background = (Brush)FindResource("BackListViewOranger");
				PlanBorder.BorderThickness = new Thickness(0.0);
				StatusIndicator.Fill = Brushes.White;
				WordText.Foreground = Brushes.White;
				ContentPanel.Margin = new Thickness(0.0);
				ReviewCheckBox.Visibility = Visibility.Collapsed;
			}
			else if (switchType == 1)
			{
				OptionsPanel.Visibility = Visibility.Visible;
				HintPanel.Visibility = Visibility.Visible;
				PlanBorder.Background = (Brush)FindResource("RBBackgroundBrush");
				PlanBorder.BorderThickness = new Thickness(1.0);
				StatusIndicator.Fill = Brushes.Black;
				WordText.Foreground = Brushes.Black;
				ContentPanel.Margin = new Thickness(0.0, 5.0, 0.0, 5.0);
			}
		}
	}
}
