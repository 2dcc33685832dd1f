/*
 * Steps through a list of user words one at a time for review. Enter, Space or the close label
 * call ShowNextWord. It first applies the review and forget toggles to the word being left, then
 * loads the next word's note book, dictionary info and resource libraries. It builds one
 * selectable item per library, logs a view, and may blur the window and show a test answer
 * according to the note book's review plan. The toggles' Tag values act as shared on/off flags
 * between the click handlers and ApplyPendingMarks.
 */
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Views
{
	public sealed partial class ReviewWindow : BaseWindow
	{
		private ReviewItemControl _selectedItem;

		/// <summary>
		/// Starts at -1 so the first ShowNextWord moves it to 0.
		/// </summary>
		private int _index;

		/// <summary>
		/// Filled by the callback given to DictInfoLoader. The sound buttons do nothing while it is
		/// null.
		/// </summary>
		private DictInfo _dictInfo;

		private UserWord _currentWord;

		private UserWordService _scheduler;

		private List<UserWord> _words;

		public ReviewWindow()
		{
			_selectedItem = null;
			_index = -1;
			_dictInfo = null;
			_currentWord = null;
			_scheduler = new UserWordService();
			_words = new List<UserWord>();
			InitializeComponent();
		}

		public ReviewWindow(List<UserWord> words)
		{
			_selectedItem = null;
			_index = -1;
			_dictInfo = null;
			_currentWord = null;
			_scheduler = new UserWordService();
			_words = new List<UserWord>();
			// The caller's list is used directly as the review sequence.
			_words = words;
			InitializeComponent();
		}

		private void Window_Loaded(object sender, System.Windows.RoutedEventArgs args)
		{
			KeyDown += new System.Windows.Input.KeyEventHandler(Window_KeyDown);
			ShowNextWord();
		}

		private void ShowNextWord()
		{
			// ApplyPendingMarks runs after the increment but before _currentWord changes, so marks
			// still go to the previous word.
			_index++;
			ApplyPendingMarks();
			// Example: with 3 words, the fourth call reaches index 3. Clearing _currentWord then
			// makes later calls apply no marks.
			if (_index >= _words.Count)
			{
				EmptyStateBorder.Visibility = System.Windows.Visibility.Visible;
				_currentWord = null;
				return;
			}
			DbSession db = AppHost.Current().GetDb();
			_currentWord = _words[_index];
			WordText.Text = _currentWord.Word;
			ReviewCountText.Text = string.Format(StringTable.Get(-712777440), _currentWord.ReviewCount);
			MyNoteBook noteBook = db.Query<MyNoteBook>().Where(a => a.NoteId == _currentWord.NoteId).FirstOrDefault();
			// A word whose note book is gone is skipped by recursion. The toggles were already
			// reset, so the recursive ApplyPendingMarks does nothing for it.
			if (noteBook == null)
			{
				ShowNextWord();
				return;
			}
			BackgroundHost.LoadWordComments(_currentWord.Word);
			DictInfoLoader.LoadDictInfo(this, _currentWord.Word, info => _dictInfo = info);
			// A word with no AddTime starts with the review toggle on, so moving past it marks it
			// reviewed.
			if (!_currentWord.AddTime.HasValue)
			{
				ReviewToggle.Tag = string.Empty;
				ReviewToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789874));
				StatusText.Text = StringTable.Get(-712789835);
			}
			List<MyResLibrary> libraries;
			// Finds enabled libraries holding an item for the word. If none match, it takes the
			// first library of one item type, creating it from the note book if absent, adds an
			// item for the word, and queries again. It exits with an empty list when that library
			// exists but is disabled.
			while (true)
			{
				List<MyResLibraryItem> items = db.SqlQuery<MyResLibraryItem>(StringTable.Get(-712789852), new DbParam(StringTable.Get(-712779692), _currentWord.Word)).ToList();
				List<string> resIds = (from item in items
				select item.ResId).ToList();
				libraries = db.Query<MyResLibrary>().Where(a => a.IsEnable == true && resIds.Contains(a.ResId)).OrderBy(a => a.Sort).ToList();
				// Shown 1-based, e.g. index 0 of 5 gives 1 and 5.
				PositionText.Text = string.Format(StringTable.Get(-712789918), _index + 1, _words.Count);
				if (libraries.Count != 0)
				{
					break;
				}
				string itemType = StringTable.Get(-712776344);
				MyResLibrary library = db.Query<MyResLibrary>().Where(a => a.ItemType == itemType).OrderBy(a => a.Sort).FirstOrDefault();
				if (library != null && library.IsEnable != true)
				{
					break;
				}
				if (library == null)
				{
					library = new MyResLibrary();
					library.CreateTime = DateTime.Now;
					library.IsEnable = true;
					library.Remark = string.Empty;
					library.ResId = noteBook.NoteId;
					library.ResName = noteBook.NoteName;
					library.Title = StringTable.Get(-712789104);
					library.ResType = StringTable.Get(-712780224);
					library.Sort = 0;
					library.ItemType = StringTable.Get(-712776344);
					library.SynchVersion = SyncClock.NextVersion(true);
					db.Insert(library);
				}
				MyResLibraryItem newItem = new MyResLibraryItem();
				newItem.Answer = string.Empty;
				newItem.Content = string.Empty;
				newItem.CreateTime = DateTime.Now;
				newItem.HoverTip = string.Empty;
				newItem.ItemId = Guid.NewGuid().ToString();
				newItem.ItemName = _currentWord.Word;
				newItem.Mind = string.Empty;
				newItem.ResId = library.ResId;
				newItem.SynchVersion = SyncClock.NextVersion(true);
				db.Insert(newItem);
			}
			ItemsPanel.Children.Clear();
			// Cleared so the first control added is auto-selected below.
			_selectedItem = null;
			foreach (MyResLibrary item in libraries)
			{
				ReviewItemControl itemControl = new ReviewItemControl();
				itemControl.Margin = new System.Windows.Thickness(10.0, 0.0, 0.0, 0.0);
				itemControl.Title = item.Title;
				itemControl.Key = StringTable.Get(-712789113) + Uri.EscapeDataString(_currentWord.Word) + StringTable.Get(-712789030) + item.ResId + StringTable.Get(-712789048) + _currentWord.NoteId;
				itemControl.MouseDown += new System.Windows.Input.MouseButtonEventHandler(Item_MouseDown);
				ItemsPanel.Children.Add(itemControl);
				if (_selectedItem == null)
				{
					// Passing null args is fine because Item_MouseDown never reads them.
					Item_MouseDown(itemControl, null);
				}
			}
			WordViewLog viewLog = new UserWordService().AddWordViewLog(db, _currentWord.UserWordId, _currentWord.Word);
			List<ReviewTime> reviewTimes = JsonConvert.DeserializeObject<List<ReviewTime>>(noteBook.ReviewPlan);
			// A null ReviewCount makes the lifted comparisons false. Example: a plan of 4 entries
			// with ReviewCount 2 is in plan and uses entry 1.
			bool inPlan = reviewTimes.Count > _currentWord.ReviewCount && _currentWord.AddTime.HasValue && _currentWord.ReviewCount > 0;
			// The panel and both blurs are reset for every word before the test check.
			AnswerPanel.Visibility = System.Windows.Visibility.Collapsed;
			BackdropBlur.Radius = 0.0;
			BackgroundHost.GetBlurEffect().Radius = 0.0;
			if (inPlan)
			{
				ReviewTime reviewTime = reviewTimes[_currentWord.ReviewCount.GetValueOrDefault() - 1];
				if (reviewTime.IsTest == true)
				{
					string sql = StringTable.Get(-712788993);
					// Any failure in the lookup leaves the panel hidden and the blur off.
					try
					{
						object result = db.Session.ExecuteScalar(sql, new DbParam(StringTable.Get(-712779692), _currentWord.Word));
						if (result != null)
						{
							string itemId = result.ToString();
							MyResLibraryItem answerItem = db.Query<MyResLibraryItem>().Where(a => a.ItemId == itemId).FirstOrDefault();
							if (answerItem != null && !string.IsNullOrEmpty(answerItem.Answer))
							{
								BackdropBlur.Radius = 20.0;
								BackgroundHost.GetBlurEffect().Radius = 20.0;
								AnswerPanel.Visibility = System.Windows.Visibility.Visible;
								AnswerPanel.Load(answerItem, _currentWord.UserWordId, viewLog.LogId);
							}
						}
					}
					catch
					{
					}
				}
			}
			else
			{
				AnswerPanel.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		private void Item_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			if (_selectedItem != null)
			{
				_selectedItem.IsHighlighted = false;
			}
			ReviewItemControl itemControl = sender as ReviewItemControl;
			// The frame address is the item's Key plus a value from SyncClock.NextVersion.
			ContentFrame.Source = new Uri(itemControl.Key + StringTable.Get(-712789290) + SyncClock.NextVersion(true).ToString(), UriKind.RelativeOrAbsolute);
			_selectedItem = itemControl;
			_selectedItem.IsHighlighted = true;
		}

		private void ApplyPendingMarks()
		{
			if (_currentWord == null)
			{
				return;
			}
			// A non-null Tag means the toggle is on. When both are on, the review mark is applied
			// before the forget refresh.
			if (ReviewToggle.Tag != null)
			{
				ReviewPlan plan = _scheduler.MarkReviewed(AppHost.Current().GetDb(), _currentWord.UserWordId, 0);
				if (plan != null)
				{
					AppHost.Current().GetNotifier().ShowToast(string.Format(StringTable.Get(-712789304), _currentWord.Word, plan.NextReviewTime), null);
				}
			}
			if (ForgetToggle.Tag != null)
			{
				_scheduler.RefreshReviewSchedule(AppHost.Current().GetDb(), _currentWord.UserWordId);
				AppHost.Current().GetNotifier().ShowToast(_currentWord.Word + StringTable.Get(-712789269), null);
			}
			// Both toggles return to off with the off brush, ready for the next word.
			ForgetToggle.Tag = null;
			ForgetToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789498));
			ReviewToggle.Tag = null;
			ReviewToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789498));
		}

		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs args)
		{
			if (args.Key == System.Windows.Input.Key.Return || args.Key == System.Windows.Input.Key.Space)
			{
				ShowNextWord();
			}
		}

		/// <summary>
		/// Only one specific result string hides the panel and removes both blurs.
		/// </summary>
		private void AnswerPanel_Answered(object sender, string result)
		{
			if (result == StringTable.Get(-712789457))
			{
				AnswerPanel.Visibility = System.Windows.Visibility.Collapsed;
				BackdropBlur.Radius = 0.0;
				BackgroundHost.GetBlurEffect().Radius = 0.0;
			}
		}

		private void PlayUk_Click(object sender, EventArgs args)
		{
			// No sound plays without dictionary info, a UK sound value or a sound player.
			if (_dictInfo == null || string.IsNullOrEmpty(_dictInfo.SoundUK))
			{
				return;
			}
			SoundPlayer player = AppHost.Current().GetSoundPlayer();
			if (player != null)
			{
				player.Play(_dictInfo.SoundUK, null);
			}
		}

		private void PlayUs_Click(object sender, EventArgs args)
		{
			// Same checks as the UK button, using the US sound value.
			if (_dictInfo == null || string.IsNullOrEmpty(_dictInfo.SoundUS))
			{
				return;
			}
			SoundPlayer player = AppHost.Current().GetSoundPlayer();
			if (player != null)
			{
				player.Play(_dictInfo.SoundUS, null);
			}
		}

		private void Close_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			Close();
		}

		private void Header_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
		}

		private void ForgetToggle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			// Tag switches between null (off) and an empty string (on), with a brush to match.
			if (ForgetToggle.Tag != null)
			{
				ForgetToggle.Tag = null;
				ForgetToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789498));
			}
			else
			{
				ForgetToggle.Tag = string.Empty;
				ForgetToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789874));
			}
		}

		private void DetailToggle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			// Any state other than Collapsed, including Hidden, switches to Collapsed.
			if (DetailBorder.Visibility == System.Windows.Visibility.Collapsed)
			{
				DetailBorder.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				DetailBorder.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		private void ReviewToggle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			// Uses the same null/empty-string flag as the forget toggle, and ApplyPendingMarks
			// reads it.
			if (ReviewToggle.Tag != null)
			{
				ReviewToggle.Tag = null;
				ReviewToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789498));
			}
			else
			{
				ReviewToggle.Tag = string.Empty;
				ReviewToggle.HighlightBrush = (System.Windows.Media.Brush)FindResource(StringTable.Get(-712789874));
			}
		}

		/// <summary>
		/// Advances to the next word rather than closing, applying pending marks as Enter or Space
		/// do.
		/// </summary>
		private void CloseLabel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			ShowNextWord();
		}

		private void Minimize_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			base.WindowState = System.Windows.WindowState.Minimized;
		}
	}
}
