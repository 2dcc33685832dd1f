/*
 * Shows a queue of due words one at a time for quick review and writes the user's marks back when
 * the view ends. LoadReviews turns the pending review items into FastReviewModel entries and shows
 * the first one. ShowReview fills the word header, one panel per enabled matching library, and the
 * two status toggles. The toggle handlers, navigation and key handler all act on currentModel and
 * currentIndex, which ShowReview and navigation keep in step. SubmitReviews must come last,
 * because it hides the control, saves each marked word and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;

namespace Dashboard
{
	/// <summary>
	/// 快速复习视图
	/// </summary>
	public sealed partial class FastReviewControl : UserControl
	{
		/// <summary>
		/// 单词快速复习模型集合（复习状态）
		/// </summary>
		private List<FastReviewModel> reviewModels = new List<FastReviewModel>();
		/// <summary>
		/// 单词快速复习模型（复习状态）索引
		/// </summary>
		private int currentIndex = 0;
		/// <summary>
		/// 当前显示的单词模型
		/// </summary>
		private FastReviewModel currentModel = null;

		/// <summary>
		/// Used only to fetch the entry whose Ext3 and Ext4 values the Up and Down keys play.
		/// </summary>
		private ResLibraryRepository resLibraryRepository = new ResLibraryRepository();

        /// <summary>
        /// 当前显示的资源库
        /// </summary>
        private MyResLibraryItem currentLibraryItem = null;

		public FastReviewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 将当前主界面快速复习信息模型映射到快速复习视图组件
		/// </summary>
		/// <param name="mod">快速复习信息模型</param>
		public void ShowReview(FastReviewModel mod)
		{
			// currentModel is set first so the toggle handlers act on the word now shown.
			currentModel = mod;
			WordTextBlock.Text = mod.ItemName;
			// Panels from the previous word are removed before this word's libraries are added.
			ResultsPanel.Children.Clear();
			DbSession dbContext = AppHost.hhv().hio();

			// Loads every stored entry for this word, with the word passed as a parameter rather
			// than placed in the SQL text.
			List<MyResLibraryItem> data = dbContext.SqlQuery<MyResLibraryItem>(ResourceStrings.ut(-712789852), new DbParam(ResourceStrings.ut(-712779692), mod.ItemName)).ToList();

			List<string> resIds = data.Select(p => p.ResId).ToList();

			// Keeps only enabled libraries that hold an entry for this word, in Sort order, so
			// panels follow the library order rather than the query order.
			List<MyResLibrary> libs = dbContext.Query<MyResLibrary>()
				.Where(p => p.IsEnable == true && resIds.Contains(p.ResId))
				.OrderBy(p => p.Sort).ToList();


			// Kept for PlayLibraryAudio; when this is null, the audio keys do nothing.
			currentLibraryItem = resLibraryRepository.GetItemByKey(dbContext, mod.ItemName);

			foreach (var lib in libs)
			{
				// If a library has several entries for the word, only the first is shown.
				var item = data.Where(p => p.ResId == lib.ResId).FirstOrDefault();
				if (item == null)
				{
					continue;
				}

				StackPanel stackPanel = new StackPanel();
				TextBlock titleText = new TextBlock();
				titleText.Foreground = Brushes.Black;
				titleText.Text = lib.Title;
				titleText.FontSize = 25;
				titleText.Margin = new Thickness(0, 0, 0, 20);
				stackPanel.Children.Add(titleText);

				string str = $"{ResourceStrings.ut(-712807842)}{Uri.EscapeDataString(mod.ItemName)}{ResourceStrings.ut(-712789030)}{lib.ResId}{ResourceStrings.ut(-712828177)}";

				// Each entry gets a fixed 350 by 700 frame inside the wrapping panel, so a wider
				// window shows more libraries side by side.
				Frame f = new Frame();
				f.Width = 350;
				f.Height = 700;
				f.Content = new LibraryItemControl(item, ResourceStrings.ut(-712803978));

				stackPanel.Children.Add(f);
				ResultsPanel.Children.Add(stackPanel);
			}

			// With defaultReviewFinish on, just showing a word marks it reviewed, and that mark
			// stays on the model after moving away.
			if (!mod.IsReview && AppHost.hhv().hhx().basic.defaultReviewFinish)
			{
				mod.IsReview = true;
			}

			if (mod.IsReview)
			{
				// Tag holds the toggle state: string.Empty means on and null means off.
				// ToggleReview reads it back, so Tag and IsReview must always be set together.
				ReviewToggle.Tag = string.Empty;
				ReviewStatusShape.Fill = FindResource(ResourceStrings.ut(-712771009)) as Brush;
				ReviewStatusText.Foreground = FindResource(ResourceStrings.ut(-712771009)) as Brush;
			}
			else
			{
				ReviewToggle.Tag = null;
				ReviewStatusShape.Fill = FindResource(ResourceStrings.ut(-712828391)) as Brush;
				ReviewStatusText.Foreground = FindResource(ResourceStrings.ut(-712828391)) as Brush;
			}

			if (mod.IsFamiliar)
			{
				FamiliarToggle.Tag = string.Empty;
				FamiliarStatusShape.Fill = FindResource(ResourceStrings.ut(-712771009)) as Brush;
				FamiliarStatusText.Foreground = FindResource(ResourceStrings.ut(-712771009)) as Brush;
			}
			else
			{
				FamiliarToggle.Tag = null;
				FamiliarStatusShape.Fill = FindResource(ResourceStrings.ut(-712828391)) as Brush;
				FamiliarStatusText.Foreground = FindResource(ResourceStrings.ut(-712828391)) as Brush;
			}
		}

		/// <summary>
		/// 将主界面的单词复习状态集合映射到快速复习视图组件
		/// </summary>
		public void LoadReviews()
		{
			// Rebuilds the queue from scratch, and every model starts with both marks off.
			List<IRoller> reviewingWords = AppHost.hhv().hii().GetRollers();
			reviewModels.Clear();
			ResultsPanel.Children.Clear();

			// Only the review balls among the rollers are queued.
			foreach (ReviewPopup2 word in reviewingWords.OfType<ReviewPopup2>())
			{
				FastReviewModel model = new FastReviewModel();
				model.ItemName = word.Plan.Word;
				model.UserWordId = word.Plan.UserWordId;
				model.IsReview = false;
				model.IsFamiliar = false;
				// Obj keeps the source item so SubmitReviews can fade it out.
				model.Obj = word;
				reviewModels.Add(model);
			}

			// With no due words only the message is shown, and currentIndex keeps its old value.
			if (reviewModels.Count == 0)
			{
				WordTextBlock.Text = ResourceStrings.ut(-712828409);
			}
			else
			{
				currentIndex = 0;
				ShowReview(reviewModels[0]);
			}
		}

		public void ResetView()
		{
		}

		/// <summary>
		/// 切换复习状态的选中状态
		/// </summary>
		/// <param name="sender">事件发送者</param>
		/// <param name="e">鼠标事件对象</param>
		private void ToggleReview(object sender, MouseButtonEventArgs e)
		{
			// Covers a key press or click before any word has been shown.
			if (currentModel == null)
				return;

			// Flips both the model flag and the Tag marker, then recolours with the same two
			// brushes ShowReview uses.
			if (ReviewToggle.Tag == null)
			{
				currentModel.IsReview = true;
				ReviewToggle.Tag = string.Empty;
				ReviewStatusShape.Fill = FindResource(ResourceStrings.ut(-712771009)) as Brush;
				ReviewStatusText.Foreground = FindResource(ResourceStrings.ut(-712771009)) as Brush;
			}
			else
			{
				currentModel.IsReview = false;
				ReviewToggle.Tag = null;
				ReviewStatusShape.Fill = FindResource(ResourceStrings.ut(-712828391)) as Brush;
				ReviewStatusText.Foreground = FindResource(ResourceStrings.ut(-712828391)) as Brush;
			}
		}

		/// <summary>
		/// 切换熟知状态的选中状态
		/// </summary>
		/// <param name="sender">事件发送者</param>
		/// <param name="e">鼠标事件对象</param>
		private void ToggleFamiliar(object sender, MouseButtonEventArgs e)
		{
			if (currentModel == null)
				return;

			if (FamiliarToggle.Tag == null)
			{
				currentModel.IsFamiliar = true;
				FamiliarToggle.Tag = string.Empty;
				FamiliarStatusShape.Fill = FindResource(ResourceStrings.ut(-712771009)) as Brush;
				FamiliarStatusText.Foreground = FindResource(ResourceStrings.ut(-712771009)) as Brush;
			}
			else
			{
				currentModel.IsFamiliar = false;
				FamiliarToggle.Tag = null;
				FamiliarStatusShape.Fill = FindResource(ResourceStrings.ut(-712828391)) as Brush;
				FamiliarStatusText.Foreground = FindResource(ResourceStrings.ut(-712828391)) as Brush;
			}
		}
        
		/// <summary>
		/// 切换到上一个单词
		/// </summary>
		/// <param name="sender">事件发送者</param>
		/// <param name="e">鼠标事件对象</param>
		private void ShowPreviousWord(object sender, MouseButtonEventArgs e)
		{
			// Stops at the first word, so at index 0 a Left press does nothing.
			if (currentIndex > 0)
			{
				currentIndex--;
				ShowReview(reviewModels[currentIndex]);
			}
		}

		/// <summary>
		/// 切换到下一个单词
		/// </summary>
		/// <param name="sender">事件发送者</param>
		/// <param name="e">鼠标事件对象</param>
		private void ShowNextWord(object sender, MouseButtonEventArgs e)
		{
			// Stops at the last word; with 3 words, index 2 is the end and Right does nothing.
			if (currentIndex < reviewModels.Count - 1)
			{
				currentIndex++;
				ShowReview(reviewModels[currentIndex]);
			}
		}

		/// <summary>
		/// 快捷键响应
		/// </summary>
		/// <param name="e">键盘事件对象</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch (e.Key)
			{
				// Space and Return are not marked handled, so after toggling they still route on
				// to parent elements.
				case Key.Space:
					ToggleReview(null, null);
					break;
				case Key.Return:
					ToggleFamiliar(null, null);
					break;
				// Arrow keys are marked handled so parent elements don't act on them as well.
				case Key.Left:
					ShowPreviousWord(null, null);
					e.Handled = true;
					break;
				case Key.Right:
					ShowNextWord(null, null);
					e.Handled = true;
					break;
				case Key.Up:
					PlayLibraryAudio(0);
					e.Handled = true;
					break;
				case Key.Down:
					PlayLibraryAudio(1);
					e.Handled = true;
					break;
				case Key.PageUp:
					break;
				case Key.PageDown:
					break;
				case Key.End:
					break;
				case Key.Home:
					break;
				default:
					break;
			}

			// base.OnKeyDown runs for every key, handled or not.
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Index 0 plays the entry's Ext3 value and any other index plays Ext4. Nothing plays when
		/// the shown word had no entry.
		/// </summary>
		private void PlayLibraryAudio(int i)
		{
			if (currentLibraryItem == null)
				return;
			if (i == 0)
			{
				AppHost.hhv().hhw().Play(currentLibraryItem.Ext3, null);
			}
			else
			{
				AppHost.hhv().hhw().Play(currentLibraryItem.Ext4, null);
			}
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// 结束视图
		/// </summary>
		public void SubmitReviews()
		{
			// The control is hidden first, so the saving loop runs after it has left the view.
			this.Visibility = Visibility.Collapsed;

			UserWordService reviewService = new UserWordService();
			DbSession dbContext = AppHost.hhv().hio();
			foreach (FastReviewModel model in reviewModels)
			{
				ReviewPopup2 word = model.Obj as ReviewPopup2;
				// Familiar takes precedence over reviewed: a word with both marks only gets
				// RefreshReviewSchedule. A word with neither mark is skipped, so its schedule is
				// left unchanged.
				if (model.IsFamiliar)
				{
					reviewService.RefreshReviewSchedule(dbContext, model.UserWordId);
					// The callback does nothing once the ball has faded.
					word.FadeOut(new FenvaVio.Plug.CallBack(
						() =>
						{
						}
					));
				}
				else if (model.IsReview)
				{
					// Reviewed-only words are passed to MarkReviewed with 0 as the third argument.
					reviewService.MarkReviewed(dbContext, model.UserWordId, 0);
					word.FadeOut(new FenvaVio.Plug.CallBack(
						() =>
						{
						}
					));
				}
			}
			// With the queue empty, a second call saves nothing until LoadReviews runs again.
			reviewModels.Clear();
		}
	}
}
