/*
 * Shows one view per learning plan, oldest first, with progress toward today's goal and through
 * the whole word library. The list reloads whenever a plan dialog closes with a true result.
 * Plans, libraries and results are all read through the one session from AppHost.hhv().hio().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
	public sealed partial class LearnProgressPage : PageBase
	{
		public LearnProgressPage()
		{
			this.InitializeComponent();
		}

		private void OnAddPlanClick(object sender, EventArgs args)
		{
			bool flag = true;
			LearnPlanDialog learnPlanDialog = new LearnPlanDialog();
			bool? flag2 = learnPlanDialog.ShowDialog();
			// Only an explicit true from ShowDialog reloads; false or null leaves the list as it
			// is.
			bool flag3 = flag2.GetValueOrDefault() == flag & flag2 != null;
			if (flag3)
			{
				this.LoadPlans();
			}
		}

		private void OnPageLoaded(object sender, RoutedEventArgs args)
		{
			this.LoadPlans();
		}

		private void LoadPlans()
		{
			LearnProgressPage.LearnDayContext context = new LearnProgressPage.LearnDayContext();
			context.Owner = this;
			DbSession db = AppHost.hhv().hio();
			List<LearnPlan> list = (from plan in db.Query<LearnPlan>()
			orderby plan.CreateTime
			select plan).ToList();
			// The loop below indexes PlanPanel.Children by position, so it relies on the panel
			// holding at least list.Count LearnPlanView children, in the same order as the plans.
			PanelLoader.EnsureChildren<LearnPlanView>(this.PlanPanel, list.Count, new CallBack<LearnPlanView>(context.InitView));
			int num = 0;
			// Today is midnight of the current date, so results count toward today's progress from
			// 00:00 local time.
			context.Today = DateTime.Now.Date;
			foreach (LearnPlan learnPlan in list)
			{
				LearnProgressPage.PlanRowContext row = new LearnProgressPage.PlanRowContext();
				row.Context = context;
				row.Plan = learnPlan;
				LearnPlanView learnPlanView = this.PlanPanel.Children[num] as LearnPlanView;
				learnPlanView.ShowPlan(row.Plan);
				WordLibrary wordLibrary = (from library in db.Query<WordLibrary>()
				where library.LibraryId == row.Plan.LibraryId
				select library).FirstOrDefault();
				// A plan whose library row is missing still shows its plan data but gets no
				// progress values.
				bool flag = wordLibrary == null;
				if (!flag)
				{
					int num2 = (from result in db.Query<LearnPlanResult>()
					where result.PlanId == row.Plan.PlanId && result.CreateTime >= row.Context.Today
					select result).Count();
					int num3 = (from result in db.Query<LearnPlanResult>()
					where result.PlanId == row.Plan.PlanId
					select result).Count();
					double num4 = (double)num3;
					int? dayGoalNum = wordLibrary.WordNum;
					// Overall progress through the library as a truncated percentage: 150 results
					// for a library of 600 words gives 25.
					learnPlanView.SetProgressValue((int)(num4 / (double)dayGoalNum.Value * 100.0));
					LearnPlanView learnPlanView2 = learnPlanView;
					double num5 = (double)num2;
					dayGoalNum = row.Plan.DayGoalNum;
					// Today's share of the day goal is a fraction, not a percentage: 7 results
					// with DayGoalNum 20 passes 0.35.
					learnPlanView2.SetDailyProgress(num5 / (double)dayGoalNum.Value);
				}
				num++;
			}
		}

		private void OnPlanButtonClick(object sender, string action)
		{
			bool flag = true;
			LearnPlanView learnPlanView = sender as LearnPlanView;
			string text = action;
			if (text != null)
			{
				if (text == Localizer.ut(-712817060))
				{
					LearnPlanDialog learnPlanDialog = new LearnPlanDialog(learnPlanView.Plan);
					bool? flag2 = learnPlanDialog.ShowDialog();
					bool flag3 = flag2.GetValueOrDefault() == flag & flag2 != null;
					if (flag3)
					{
						this.LoadPlans();
					}
					return;
				}
				if (text == Localizer.ut(-712817065))
				{
					this.ShowPlanDetails(learnPlanView);
				}
			}
		}

		/// <summary>Shows the words learnt under the plan, oldest first.</summary>
		private void ShowPlanDetails(LearnPlanView learnPlanView)
		{
			string planId = learnPlanView.Plan.PlanId;
			List<string> words = (from result in AppHost.hhv().hio().Query<LearnPlanResult>()
			where result.PlanId == planId
			orderby result.CreateTime
			select result.Word).ToList();
			MessageBoxHelper.ShowMessage(string.Join(",", words));
		}

		private sealed partial class LearnDayContext
		{
			public LearnProgressPage Owner;

			public DateTime Today;

			/// <summary>Each new plan row reports its links to the page.</summary>
			public void InitView(LearnPlanView view)
			{
				view.SubscribeButtonClick(Owner.OnPlanButtonClick);
			}
		}

		private sealed class PlanRowContext
		{
			public LearnPlan Plan;

			public LearnProgressPage.LearnDayContext Context;
		}
	}
}
