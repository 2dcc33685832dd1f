using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Defaults;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json.Linq;

namespace Dashboard
{
	public sealed partial class StudyDashboard : PageBase
	{
		/// <summary>
		/// Shared by every LoadStatistics run; each of its calls gets the open session and either a
		/// day count of 10, the highest review count, or a target date range, and its list of ints
		/// becomes one chart series.
		/// </summary>
		private StatisticsService statisticsService = new StatisticsService();

		/// <summary>
		/// Holds one brush per entry of scoreRanks, in the same order. ShowScoreRanking rebuilds it
		/// and GetRankFill reads it by bar index, so the two lists must stay the same length.
		/// </summary>
		private List<Brush> rankBrushes = new List<Brush>();

		/// <summary>
		/// Empty until the first leaderboard reply arrives, and FormatRankPoint returns blank
		/// labels while it is empty. LoadScoreRanking replaces it and ShowScoreRanking reads it.
		/// </summary>
		private List<UserScoreRank> scoreRanks = new List<UserScoreRank>();

		public StudyDashboard()
		{
			InitializeComponent();
		}

		private void StatusBar_Click(object sender, EventArgs args)
		{
			// The toast is shown first, and SynchronizeChanges is then queued through
			// UiDispatcher.Async. That method hands its result back to this page with
			// Dispatcher.Invoke.
			AppHost.hhv().hii().ShowToast(Localizer.ut(-712817178), null);
			UiDispatcher.Async(SynchronizeChanges);
		}

		private void Page_Loaded(object sender, RoutedEventArgs args)
		{
			// The update check only reads values already held by the host, so it can run before
			// any statistics are loaded.
			CheckForUpdate();
			LearnTipText.Text = AppHost.hhv().hhy().mianWindow.learnTip;
			LoadStatistics();
			DbSession session = AppHost.hhv().hio();
			int wordCount = session.Query<UserWord>().Count();
			// The empty-state panel is visible only when the user word table has no rows. With
			// even one word it is collapsed.
			EmptyStatePanel.Visibility = ((wordCount > 0) ? Visibility.Collapsed : Visibility.Visible);
			// The formatter is attached here, but it reads scoreRanks lazily, so it still works
			// before the leaderboard download finishes.
			RankSeries.LabelPoint = FormatRankPoint;
		}

		private void CheckForUpdate()
		{
			string latestVersion = AppHost.hhv().hhy().mianWindow.latestVersion;
			// If no latest version is known, the update panel stays hidden.
			if (string.IsNullOrEmpty(latestVersion))
			{
				return;
			}
			// The same Localizer string is stripped from both version texts. Each result must then
			// parse as an int, or int.Parse throws. For example, if the texts become 120 and 121,
			// the panel is shown.
			int num = int.Parse(AppVersionProvider.GetVersion().Replace(Localizer.ut(-712817401), string.Empty));
			// For the remote value, only the file name without its extension is compared, so a
			// full download path works as input.
			int num2 = int.Parse(Path.GetFileNameWithoutExtension(latestVersion).Replace(Localizer.ut(-712817401), string.Empty));
			// Only a strictly newer number shows the panel. An equal or older number leaves it
			// hidden.
			if (num2 > num)
			{
				UpdatePanel.Visibility = Visibility.Visible;
				UpdateText.ToolTip = AppHost.hhv().hhy().mianWindow.updateLog;
			}
		}

		private void LoadStatistics()
		{
			DbSession session = AppHost.hhv().hio();
			DateTime today = DateTime.Now.Date;
			// Today counts from local midnight, so a word added at 00:05 counts as today's.
			int todayCount = session.Query<UserWord>().Where((UserWord word) => word.AddTime >= today).Count();
			DateTime weekStart = DateTime.Now.Date;
			// This steps back one day at a time until it reaches Monday. On a Thursday it steps
			// back three days; on a Monday it does not move.
			while (weekStart.DayOfWeek != DayOfWeek.Monday)
			{
				weekStart = weekStart.AddDays(-1.0);
			}
			int weekCount = session.Query<UserWord>().Where((UserWord word) => word.AddTime >= weekStart).Count();
			string cmdText = Localizer.ut(-712817345);
			// The total comes from a raw scalar query, and its text must parse as an int.
			int num = int.Parse(session.Session.ExecuteScalar(cmdText).ToString());
			TodayWordCountText.Text = todayCount.ToString();
			WeekWordCountText.Text = weekCount.ToString();
			TotalWordCountText.Text = num.ToString();
			// The 10 days back, together with the 11-label loop below, cover today and the ten
			// days before it, inclusive.
			int num2 = 10;
			// This sums the daily targets of notebooks whose IsReview is true. The result can be
			// null, for example when no such notebook exists.
			int? val = session.Query<MyNoteBook>().Where((MyNoteBook noteBook) => noteBook.IsReview == true).Sum((MyNoteBook noteBook) => noteBook.DayLearnTarget);
			int learnedToday = session.Query<UserWord>().Where((UserWord word) => word.AddTime >= today).Count();
			if (!val.HasValue)
			{
				// With no target, the goal falls back to today's own count, so any progress shows
				// as 100.
				val = learnedToday;
			}
			if (learnedToday == 0)
			{
				DailyProgressBar.Value = 0.0;
			}
			else
			{
				// The percentage is truncated by the int cast. For example, 15 words learned
				// against a target of 60 gives 25.
				int value = (int)((double)learnedToday / (double)val.Value * 100.0);
				DailyProgressBar.Value = value;
			}
			List<string> list = new List<string>();
			DateTime now = DateTime.Now;
			DateTime dateTime = now.AddDays(-num2);
			for (int num3 = 0; num3 < 11; num3++)
			{
				// The labels run from now minus 10 days through today. They are shared by the
				// three day-based axes set below.
				list.Add(dateTime.AddDays(num3).ToString(Localizer.ut(-712817479)));
			}
			DayAxis.Labels = list;
			WeekAxis.Labels = list;
			MonthAxis.Labels = list;
			List<int> list2 = statisticsService.avm(session, num2);
			ObservableValue[] array = list2.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues = new ChartValues<ObservableValue>();
			chartValues.AddRange(array);
			DailyAddedSeries.Values = chartValues;
			List<int> list3 = statisticsService.avn(session, num2);
			ObservableValue[] array2 = list3.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues2 = new ChartValues<ObservableValue>();
			chartValues2.AddRange(array2);
			DailyReviewSeries.Values = chartValues2;
			List<int> list4 = statisticsService.avo(session, num2);
			ObservableValue[] array3 = list4.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues3 = new ChartValues<ObservableValue>();
			chartValues3.AddRange(array3);
			DailyMasterySeries.Values = chartValues3;
			List<int> list5 = statisticsService.avp(session, num2);
			ObservableValue[] array4 = list5.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues4 = new ChartValues<ObservableValue>();
			chartValues4.AddRange(array4);
			WeeklyAddedSeries.Values = chartValues4;
			List<int> list6 = statisticsService.avq(session, num2);
			ObservableValue[] array5 = list6.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues5 = new ChartValues<ObservableValue>();
			chartValues5.AddRange(array5);
			WeeklyReviewSeries.Values = chartValues5;
			List<int> list7 = statisticsService.avr(session, num2);
			ObservableValue[] array6 = list7.Select((int count) => new ObservableValue(count)).ToArray();
			ChartValues<ObservableValue> chartValues6 = new ChartValues<ObservableValue>();
			chartValues6.AddRange(array6);
			WeeklyMasterySeries.Values = chartValues6;
			// If no notebook exists, the maximum is null, and the review-count axis and series
			// keep their previous contents.
			int? num4 = session.Query<MyNoteBook>().Max((MyNoteBook noteBook) => noteBook.MaxReviewCount);
			if (num4.HasValue)
			{
				List<string> list8 = new List<string>();
				for (int num5 = 0; num5 < num4.Value; num5++)
				{
					// One label is made per review round, numbered from 1. A maximum of 3 gives
					// labels for 1, 2 and 3.
					list8.Add(string.Format(Localizer.ut(-712777440), num5 + 1));
				}
				ReviewCountAxis.Labels = list8;
				List<int> list9 = statisticsService.avs(session, num4.Value);
				ObservableValue[] array7 = list9.Select((int count) => new ObservableValue(count)).ToArray();
				ChartValues<ObservableValue> chartValues7 = new ChartValues<ObservableValue>();
				chartValues7.AddRange(array7);
				ScoreHistorySeries.Values = chartValues7;
			}
			if (AppHost.hhv().hhx().smallTarget.IsEnable())
			{
				List<string> list10 = new List<string>();
				DateTime dateTime2 = DateTime.Parse(AppHost.hhv().hhx().smallTarget.startDate);
				DateTime dateTime3 = DateTime.Parse(AppHost.hhv().hhx().smallTarget.endDate);
				List<int> list11 = new List<int>();
				int num6 = 0;
				// The do-while always makes at least one point, even when the start date is not
				// before the end date, and the end date itself is never added. For example, a
				// start on the 1st, an end on the 4th and dayNeedNum 20 give the 1st, 2nd and 3rd
				// with running totals 20, 40 and 60.
				do
				{
					string item = dateTime2.ToString(Localizer.ut(-712817491));
					list10.Add(item);
					dateTime2 = dateTime2.AddDays(1.0);
					num6 += AppHost.hhv().hhx().smallTarget.dayNeedNum;
					list11.Add(num6);
				}
				while (dateTime2 < dateTime3);
				TargetDateAxis.Labels = list10;
				ObservableValue[] array8 = list11.Select((int count) => new ObservableValue(count)).ToArray();
				ChartValues<ObservableValue> chartValues8 = new ChartValues<ObservableValue>();
				chartValues8.AddRange(array8);
				TargetSeries.Values = chartValues8;
				// The dates are parsed again because dateTime2 was advanced by the loop above.
				dateTime2 = DateTime.Parse(AppHost.hhv().hhx().smallTarget.startDate);
				dateTime3 = DateTime.Parse(AppHost.hhv().hhx().smallTarget.endDate);
				// The end date is capped at today, so the actual-pace series stops at the present
				// day while the planned line runs to the target end.
				if (dateTime3.Date > DateTime.Now.Date)
				{
					dateTime3 = DateTime.Now.Date;
				}
				List<int> list12 = statisticsService.avm(session, dateTime2, dateTime3);
				ObservableValue[] array9 = list12.Select((int count) => new ObservableValue(count)).ToArray();
				ChartValues<ObservableValue> chartValues9 = new ChartValues<ObservableValue>();
				chartValues9.AddRange(array9);
				TargetPaceSeries.Values = chartValues9;
			}
			WordCardPanel.Children.Clear();
			// Words with a null AddTime are left out. The newest 30 are shown as cards, after the
			// panel is cleared so that a reload does not duplicate them.
			List<UserWord> list13 = session.Query<UserWord>().Where((UserWord word) => word.AddTime != null).OrderByDesc((UserWord word) => word.AddTime).Take(30).ToList();
			foreach (UserWord item2 in list13)
			{
				WordCardControl wordCard = new WordCardControl();
				wordCard.ShowUserWord(item2);
				wordCard.Margin = new Thickness(0.0, 5.0, 5.0, 0.0);
				WordCardPanel.Children.Add(wordCard);
			}
			// The rank tree reads the local database. The leaderboard is queued through
			// UiDispatcher.Async, and the user's own rank arrives through a callback.
			LoadRankTree();
			LoadScoreRankingAsync();
			LoadUserRank();
		}

		private void InfoPanel_TabChanged(object sender, string tab)
		{
			// Every chart and panel is hidden first, so exactly the set for the chosen tab ends up
			// visible. An unknown tab name leaves them all hidden.
			WordsChart.Visibility = Visibility.Collapsed;
			ReviewChart.Visibility = Visibility.Collapsed;
			MasteryChart.Visibility = Visibility.Collapsed;
			TargetChart.Visibility = Visibility.Collapsed;
			TargetPanel.Visibility = Visibility.Collapsed;
			TrendBorder.Visibility = Visibility.Collapsed;
			HistoryChart.Visibility = Visibility.Collapsed;
			TrendChart.Visibility = Visibility.Collapsed;
			TrendPanel.Visibility = Visibility.Collapsed;
			if (tab == Localizer.ut(-712817503))
			{
				WordsChart.Visibility = Visibility.Visible;
				HistoryChart.Visibility = Visibility.Visible;
				return;
			}
			if (tab == Localizer.ut(-712817456))
			{
				ReviewChart.Visibility = Visibility.Visible;
				HistoryChart.Visibility = Visibility.Visible;
				return;
			}
			if (tab == Localizer.ut(-712817465))
			{
				MasteryChart.Visibility = Visibility.Visible;
				HistoryChart.Visibility = Visibility.Visible;
				return;
			}
			if (tab == Localizer.ut(-712817418))
			{
				TargetPanel.Visibility = Visibility.Visible;
				TargetChart.Visibility = Visibility.Visible;
				HistoryChart.Visibility = Visibility.Visible;
				// The target details are read again each time this tab opens, so edits made
				// elsewhere show up.
				ShowTarget();
				return;
			}
			if (tab == Localizer.ut(-712817429))
			{
				// The trend tab is the only one that leaves HistoryChart hidden.
				TrendBorder.Visibility = Visibility.Visible;
				TrendChart.Visibility = Visibility.Visible;
				TrendPanel.Visibility = Visibility.Visible;
			}
		}

		private void ShowTarget()
		{
			// An empty start date is treated as having no target set.
			if (string.IsNullOrEmpty(AppHost.hhv().hhx().smallTarget.startDate))
			{
				TargetDetailsPanel.Visibility = Visibility.Collapsed;
				NoTargetPanel.Visibility = Visibility.Visible;
				return;
			}
			TargetDetailsPanel.Visibility = Visibility.Visible;
			NoTargetPanel.Visibility = Visibility.Collapsed;
			TargetStartText.Text = AppHost.hhv().hhx().smallTarget.startDate;
			TargetEndText.Text = AppHost.hhv().hhx().smallTarget.endDate;
			TargetDaysText.Text = AppHost.hhv().hhx().smallTarget.totalDay.ToString();
			TargetWordText.Text = AppHost.hhv().hhx().smallTarget.targetWord.ToString();
		}

		private void SetTarget_MouseDown(object sender, MouseButtonEventArgs args)
		{
			if (new TargetSettingsWindow().ShowDialog() == true)
			{
				// After a confirmed dialog, the statistics are rebuilt so the target chart uses
				// the new dates before the detail texts refresh.
				LoadStatistics();
				ShowTarget();
			}
		}

		private void FooterBar_Click(object sender, EventArgs args)
		{
			// The home page is shown whether or not a notebook exists. It is shown again only
			// after the edit dialog for the first notebook is confirmed.
			AppHost.hhv().him().ShowHomePage();
			MyNoteBook myNoteBook = AppHost.hhv().hio().Query<MyNoteBook>().FirstOrDefault();
			if (myNoteBook != null && new NoteBookEditDialog(myNoteBook).ShowDialog() == true)
			{
				AppHost.hhv().him().ShowHomePage();
			}
		}

		protected override void OnMouseMove(MouseEventArgs args)
		{
			base.OnMouseMove(args);
			Point position = args.GetPosition(this);
			// The shadow's direction flips at x = 500, and its depth is a tenth of the cursor's
			// distance from that line. At x = 300 the direction is 180 and the depth is 20; at x =
			// 650 the direction is 0 and the depth is 15.
			double num = 500.0;
			if (position.X < num)
			{
				HeaderShadow.Direction = 180.0;
			}
			else
			{
				HeaderShadow.Direction = 0.0;
			}
			double num2 = Math.Abs(position.X - num);
			num2 *= 0.1;
			HeaderShadow.ShadowDepth = num2;
		}

		private void LoadRankTree()
		{
			ScoreHolder scoreHolder = new ScoreHolder();
			DbSession session = AppHost.hhv().hio();
			scoreHolder.Score = session.Query<UserScore>().Sum((UserScore userScore) => userScore.Score);
			// This takes the first level whose range holds the summed score. If no level matches,
			// or the score is null (Matches is then false), the tree display stays unchanged.
			TreeLevel treeLevel = AppHost.hhv().hhy().listTreeLevel.Where(new Func<TreeLevel, bool>(scoreHolder.Matches)).FirstOrDefault();
			if (treeLevel != null)
			{
				string uriString = string.Format(Localizer.ut(-712817638), treeLevel.tree);
				RankTreeImage.Source = new BitmapImage(new Uri(uriString, UriKind.RelativeOrAbsolute));
				// The progress is relative to the matched level. For min 100, max 300 and a score
				// of 160, the maximum is 200, the value is 60, and the text is formatted with 60
				// and 200.
				ScoreProgressBar.Maximum = treeLevel.max - treeLevel.min;
				ScoreProgressBar.Value = (double)scoreHolder.Score.Value - treeLevel.min;
				ScoreProgressText.Text = string.Format(Localizer.ut(-712817617), scoreHolder.Score - treeLevel.min, treeLevel.max - treeLevel.min);
			}
		}

		private void LoadScoreRankingAsync()
		{
			UiDispatcher.Async(LoadScoreRanking);
		}

		private void LoadUserRank()
		{
			// The request carries the user id. A reply goes to OnUserRankLoaded, and a failure
			// goes to the shared empty handler, which leaves the rank texts untouched.
			dxp(Localizer.ut(-712817582), new RequestPayload<string>(AppHost.hhv().hid().userId), new FenvaVio.Plug.CallBackJson(OnUserRankLoaded), new FenvaVio.Plug.CallBackStr(DelegateCache.Instance.OnRankRequestFailed));
		}

		private void UpdatePanel_MouseUp(object sender, MouseButtonEventArgs args)
		{
			UpdateContext updateContext = new UpdateContext();
			updateContext.Owner = this;
			// Tag works as a one-shot flag. The first click sets it to a non-null empty string, so
			// later clicks return here and cannot start a second download.
			if (UpdatePanel.Tag != null)
			{
				return;
			}
			UpdateText.Text = Localizer.ut(-712817545);
			UpdatePanel.Tag = string.Empty;
			updateContext.DownloadUrl = AppHost.hhv().hhy().mianWindow.latestVersion;
			updateContext.FilePath = Directory.GetCurrentDirectory() + Localizer.ut(-712775994) + Path.GetFileName(updateContext.DownloadUrl);
			// Any existing file at the target path is deleted first, so DownloadFile writes a
			// fresh copy.
			if (File.Exists(updateContext.FilePath))
			{
				File.Delete(updateContext.FilePath);
			}
			UiDispatcher.Async(updateContext.Download);
		}

		private void SynchronizeChanges()
		{
			RankLoadContext rankLoadContext = new RankLoadContext();
			rankLoadContext.Owner = this;
			// The pull runs wherever SynchronizeChanges was queued. Showing the count and
			// reloading the statistics touch controls, so they are marshaled to this page's
			// dispatcher.
			rankLoadContext.ChangeCount = SynchService.PullAndStoreChanges();
			base.Dispatcher.Invoke(new ThreadStart(rankLoadContext.ShowResult), new object[0]);
		}

		private string FormatRankPoint(ChartPoint point)
		{
			// The chart may ask for labels before any leaderboard has arrived, and without this
			// check the index below would fail.
			if (scoreRanks.Count == 0)
			{
				return string.Empty;
			}
			string text = point.Y.ToString();
			// X is the bar index, because the mapper in ShowScoreRanking maps X to the index, so
			// it selects the matching rank entry.
			UserScoreRank userScoreRank = scoreRanks[(int)point.X];
			if (userScoreRank.TodayScore > 0)
			{
				// Y is that entry's TodayScore, so a score of 0 gives just "0". A positive score,
				// such as 12, is followed by extra localized text wrapped around 12 again.
				text = text + Localizer.ut(-712816734) + userScoreRank.TodayScore.ToString() + Localizer.ut(-712795275);
			}
			return text;
		}

		private void LoadScoreRanking()
		{
			object obj = dxp(Localizer.ut(-712816677), new UserRequest());
			// Any reply that is not a JObject leaves the current leaderboard as it was.
			if (!obj.GetType().Equals(typeof(JObject)))
			{
				return;
			}
			JObject jObject = obj as JObject;
			scoreRanks = jObject[Localizer.ut(-712816649)].ToObject<List<UserScoreRank>>();
			WebClient webClient = new WebClient();
			foreach (UserScoreRank userScoreRank in scoreRanks)
			{
				string iconFolder = PathHelper.hjo(Localizer.ut(-712775061)) + Localizer.ut(-712775994);
				string text = iconFolder + userScoreRank.HeadIcon;
				// A HeadIcon whose resolved path lands outside the icon folder is skipped, so no
				// file is written anywhere else.
				if (!IsInIconFolder(iconFolder, text))
				{
					continue;
				}
				// Only missing icons are downloaded, and icons already on disk are reused.
				if (!File.Exists(text))
				{
					string address = ConfigurationManager.AppSettings[Localizer.ut(-712777698)] + Localizer.ut(-712787795) + userScoreRank.HeadIcon;
					try
					{
						webClient.DownloadFile(address, text);
					}
					catch
					{
						try
						{
							// A failed download may leave a partial file, which is removed. If
							// that delete also fails, the error is ignored and the next entry
							// continues.
							File.Delete(text);
						}
						catch
						{
						}
					}
				}
			}
			webClient.Dispose();
			// The brushes and chart are built on the dispatcher thread because they belong to this
			// page's controls.
			base.Dispatcher.Invoke(new ThreadStart(ShowScoreRanking), new object[0]);
		}

		private void ShowScoreRanking()
		{
			List<string> list = new List<string>();
			rankBrushes.Clear();
			for (int i = 0; i < scoreRanks.Count; i++)
			{
				list.Add(string.Format(Localizer.ut(-712816666), i + 1, scoreRanks[i].NickName));
				// The loop runs at most twice. If loading the image throws, the file is deleted,
				// and the second pass finds it missing and adds the red brush. Either way, each
				// entry gets exactly one brush, which keeps the indexes aligned with scoreRanks.
				while (true)
				{
					string iconFolder = PathHelper.hjo(Localizer.ut(-712775061)) + Localizer.ut(-712775994);
					string text = iconFolder + scoreRanks[i].HeadIcon;
					if (!IsInIconFolder(iconFolder, text) || !File.Exists(text))
					{
						rankBrushes.Add(new SolidColorBrush(Colors.Red));
						break;
					}
					try
					{
						ImageBrush imageBrush = new ImageBrush();
						imageBrush.ImageSource = new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
						rankBrushes.Add(imageBrush);
						break;
					}
					catch
					{
						File.Delete(text);
					}
				}
			}
			RankAxis.Labels = list;
			List<int> list2 = (from P_0 in scoreRanks
				select P_0.TodayScore).ToList();
			ObservableValue[] array = list2.Select((int score) => new ObservableValue(score)).ToArray();
			ChartValues<ObservableValue> chartValues = new ChartValues<ObservableValue>();
			chartValues.AddRange(array);
			RankSeries.Values = chartValues;
			// X is the position in the list, Y is the stored value, and each bar's fill comes from
			// GetRankFill by that same position.
			CartesianMapper<ObservableValue> mapper = Mappers.Xy<ObservableValue>().X((ObservableValue value, int index) => index).Y((ObservableValue value) => value.Value).Fill(GetRankFill);
			RankSeries.Configuration = mapper;
		}

		private object GetRankFill(ObservableValue value, int index)
		{
			// This relies on ShowScoreRanking having added one brush per rank entry before the
			// mapper is assigned.
			return rankBrushes[index];
		}

		private static bool IsInIconFolder(string folder, string path)
		{
			try
			{
				string root = Path.GetFullPath(folder);
				// A trailing separator is added so that a sibling folder sharing the same prefix,
				// such as one named "icons2" next to "icons", does not count as inside.
				if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				{
					root += Path.DirectorySeparatorChar;
				}
				string fullPath = Path.GetFullPath(path);
				// The path must be strictly longer than the root, so the folder itself is
				// rejected. The prefix comparison ignores case. For example, "a.png" under the
				// root passes, while "..\x.png" resolves above it and fails.
				return fullPath.Length > root.Length && fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				// Any path that GetFullPath cannot resolve counts as outside the folder.
				return false;
			}
		}

		private void OnUserRankLoaded(JObject result)
		{
			RankText.Text = string.Format(Localizer.ut(-712816874), result[Localizer.ut(-712816889)].ToString());
			NameText.Text = result[Localizer.ut(-712816847)].ToString();
			TotalScoreText.Text = result[Localizer.ut(-712816857)].ToString();
			UserScore userScore = UserScoreService.GetToday(AppHost.hhv().hit());
			// Today's score line is shown only when a score exists and is above zero. Otherwise it
			// is collapsed.
			if (userScore.Score.GetValueOrDefault() > 0 && userScore.Score.HasValue)
			{
				UserScoreText.Visibility = Visibility.Visible;
				UserScoreText.Text = Localizer.ut(-712816809) + userScore.Score;
			}
			else
			{
				UserScoreText.Visibility = Visibility.Collapsed;
			}
		}

		private sealed partial class DelegateCache
		{
			/// <summary>
			/// A single shared instance supplies the failure callback for every LoadUserRank call.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();

			/// <summary>A failed rank request leaves the rank texts as they are.</summary>
			public void OnRankRequestFailed(string error)
			{
			}
		}

		private sealed partial class ScoreHolder
		{
			/// <summary>
			/// This can be null when the score sum is null, and Matches is then false for every
			/// level.
			/// </summary>
			public int? Score;

			/// <summary>Whether the score lies in the level's range, from min up to but not including max.</summary>
			public bool Matches(TreeLevel level)
			{
				return Score >= level.min && Score < level.max;
			}
		}

		private sealed partial class UpdateContext
		{
			public string DownloadUrl;

			/// <summary>
			/// UpdatePanel_MouseUp builds this from the current directory and the download's file
			/// name, deleting any old copy first.
			/// </summary>
			public string FilePath;

			public StudyDashboard Owner;

			/// <summary>Downloads the new version's file and starts it.</summary>
			public void Download()
			{
				new WebClient().DownloadFile(DownloadUrl, FilePath);
				// The process is started only after DownloadFile returns. If the download throws,
				// nothing is started.
				System.Diagnostics.Process.Start(FilePath);
			}
		}

		private sealed partial class RankLoadContext
		{
			/// <summary>
			/// This holds the count returned by SynchService.PullAndStoreChanges. ShowResult
			/// displays it after the marshal to the UI thread.
			/// </summary>
			public int ChangeCount;

			public StudyDashboard Owner;

			/// <summary>Shows how many rows the pull brought and counts the words again.</summary>
			public void ShowResult()
			{
				AppHost.hhv().hii().ShowTip(ChangeCount.ToString());
				Owner.LoadStatistics();
			}
		}
	}
}
