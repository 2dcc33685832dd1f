/*
 * Floating window that shows one library word with an optional short description and a context
 * menu, and can add the word to a notebook for review. OnLoaded looks up the menu, hooks its
 * visibility and applies settings. Opening the menu pauses roller spawning and hiding it resumes
 * spawning. StartReview picks a notebook, adds the word with a review plan, shows a toast, records
 * a plan result, and marks this roller as added. Closing an added roller later removes that mark.
 * ApplySettings copies the config values into fields.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using System.Diagnostics;

namespace Dashboard
{
	public sealed partial class WordRoller : FloatWindowBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WordLibraryItem currentWord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int selectedIndex;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string planId;

		private ContextMenu contextMenu = null;

		private List<WSentence> sentences = new List<WSentence>();

		/// <summary>
		/// A public counter that HandleRollerPress raises on each press.
		/// </summary>
		public int ClickCount = 0;

		/// <summary>
		/// Index into sentences. GetCurrentSentence resets it to 0 when it has run past the end.
		/// </summary>
		private int sentenceIndex = 0;

		private ReviewInterval dictHit = null;

		private DateTime startTime = DateTime.Now;

		/// <summary>
		/// Set once by AddToNoteOnce. OnRollerClosed checks it to decide whether to remove the
		/// added mark.
		/// </summary>
		private bool addedToNote = false;

		private bool endReview = false;

		private DictInfo dictInfo = null;

		private bool autoTriggerEnabled = false;

		private List<TriggerItem> triggers = new List<TriggerItem>();

		/// <summary>
		/// Text put into WordPanel when the roller closes.
		/// </summary>
		private string tipDetail = string.Empty;

		private bool autoJoinNote = false;

		public WordRoller()
		{
			InitializeComponent();
		}

		public WordLibraryItem CurrentWord
		{
			get
			{
				return currentWord;
			}
			set
			{
				currentWord = value;
			}
		}

		public void SetSelectedIndex(int index)
		{
			selectedIndex = index;
		}

		public int GetSelectedIndex()
		{
			return selectedIndex;
		}

		public void SetPlanId(string id)
		{
			planId = id;
		}

		public string GetPlanId()
		{
			return planId;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			OnRendered();
		}

		private void OnRendered()
		{
		}

		private void OnMenuButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Marking the event handled stops the routed mouse-up from bubbling further up the
			// element tree.
			e.Handled = true;
			contextMenu.IsOpen = true;
			// Spawning stays paused until the menu hides, when OnContextMenuVisibleChanged resumes
			// it.
			AppHost.GetInstance().hii().PauseRollerSpawning();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// contextMenu is null until this runs, so OnMenuButtonUp depends on OnLoaded having
			// run first.
			contextMenu = base.FindResource(ResourceStrings.Get(-712834694)) as ContextMenu;
			contextMenu.PlacementTarget = this.PlacementAnchor;
			contextMenu.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.OnContextMenuVisibleChanged);
			this.ApplySettings();
		}

		private void OnContextMenuVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// NewValue holds the menu's new IsVisible value. Only the change to hidden resumes
			// spawning.
			bool hidden = !System.Convert.ToBoolean(e.NewValue);
			if (hidden)
			{
				AppHost.GetInstance().hii().ResumeRollerSpawning();
			}
		}

		private void OnMenuItemClick(object sender, RoutedEventArgs e)
		{
		}

		private void AddToNoteOnce()
		{
			// Guard that lets StartReview run from here only once per roller.
			bool added = addedToNote;
			if (!added)
			{
				addedToNote = true;
				StartReview();
			}
		}

		public void StartReview()
		{
			// Prefers the default notebook and falls back to the earliest created one. With no
			// notebooks at all, only a toast is shown and nothing is saved.
			MyNoteBook noteBook = (from item in AppHost.GetInstance().GetNoteDb().Query<MyNoteBook>()
				where item.IsDefault == true
				select item).FirstOrDefault();
			bool noDefault = noteBook == null;
			if (noDefault)
			{
				noteBook = (from item in AppHost.GetInstance().GetNoteDb().Query<MyNoteBook>()
					orderby item.CreateTime
					select item).FirstOrDefault();
			}
			bool noNoteBook = noteBook == null;
			if (noNoteBook)
			{
				AppHost.GetInstance().hii().ShowToast(ResourceStrings.Get(-712834924), null);
			}
			else
			{
				ReviewPlan reviewPlan = new ReviewPlan();
				// reviewPlan goes in empty. Its ReviewTime afterwards decides whether the toast
				// adds the next review time.
				new UserWordService().FindOrAddUserWord(AppHost.GetInstance().GetNoteDb(), this.CurrentWord.Word, noteBook.NoteId, reviewPlan);
				string text = ResourceStrings.Get(-712834897) + this.CurrentWord.Word + ResourceStrings.Get(-712782825);
				bool flag = reviewPlan.ReviewTime != null;
				if (flag)
				{
					text = text + ResourceStrings.Get(-712785933) + reviewPlan.NextReviewTime;
				}
				AppHost.GetInstance().hii().ShowToast(text, null);
				LearnPlanResult learnPlanResult = new LearnPlanResult();
				learnPlanResult.CreateTime = new DateTime?(DateTime.Now);
				learnPlanResult.PlanId = this.GetPlanId();
				learnPlanResult.ResultId = Guid.NewGuid().ToString();
				learnPlanResult.Word = this.CurrentWord.Word;
				learnPlanResult.WordId = this.CurrentWord.WordId;
				learnPlanResult.SynchVersion = new int?(SyncVersion.GetNext(true));
				AppHost.GetInstance().GetPlanDb().Insert(learnPlanResult);
				// BeginInvoke queues the added mark on the dispatcher, so it runs after this
				// method returns instead of inline.
				base.Dispatcher.BeginInvoke(new CallBack(OnWordAdded), null);
				AppHost.GetInstance().hii().RefreshRollerAnimations();
			}
		}

		public override void HandleRollerPress(FloatWindowBase roller, Point point)
		{
			ClickCount++;
		}

		public override void OnRollerClosed(FloatWindowBase roller)
		{
			RollerPanel.Visibility = Visibility.Collapsed;
			AppHost.GetInstance().hii().HideBottomTips();
			bool added = addedToNote;
			if (added)
			{
				// The removal is queued on the dispatcher, just like the mark in StartReview.
				base.Dispatcher.BeginInvoke(new CallBack(OnAddedRollerClosed), null);
			}
			MindMapPanel notifier = AppHost.GetInstance().hii().GetNotifier();
			notifier.Visibility = Visibility.Collapsed;
			WordPanel.Word = CurrentWord.Word;
			WordPanel.Text = tipDetail;
		}

		public WSentence GetCurrentSentence()
		{
			// A null or empty sentence list gives null.
			bool empty = sentences == null || sentences.Count == 0;
			WSentence result;
			if (empty)
			{
				result = null;
			}
			else
			{
				// For example, index 5 with 3 sentences resets the stored index to 0 and returns
				// the first sentence.
				bool outOfRange = sentenceIndex >= sentences.Count;
				if (outOfRange)
				{
					sentenceIndex = 0;
				}
				result = sentences[sentenceIndex];
			}
			return result;
		}

		public override void ApplySettings()
		{
			base.ApplySettings();
			// With descriptions on, the word sits top-left and DescText is filled. With them off,
			// the word is centred and DescText is emptied.
			bool isShowRollerDesc = AppHost.GetInstance().GetConfig().basic.isShowRollerDesc;
			if (isShowRollerDesc)
			{
				// Any exception while building the description is swallowed, leaving DescText with
				// whatever text it held at that point.
				try
				{
					DescText.Text = string.Empty;
					WordPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					WordPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					bool hasInfo = dictInfo != null;
					if (hasInfo)
					{
						// Distribution is preferred, and the first description is used when it is
						// empty.
						string s = dictInfo.Distribution;
						bool flag = string.IsNullOrEmpty(s);
						if (flag)
						{
							s = dictInfo.GetFirstDesc();
						}
						// Only the first three matches are appended, each followed by the
						// separator string. Five matches, for example, give three pieces of text.
						MatchCollection matchCollection = TextChecker.aqx(ResourceStrings.Get(-712777411), s);
						int num = 0;
						foreach (Match match in matchCollection)
						{
							bool flag2 = num < 3;
							if (flag2)
							{
								DescText.Text = DescText.Text + match.Value + ResourceStrings.Get(-712777432);
							}
							else
							{
								break;
							}
							num++;
						}
						// When no match produced any text, the first description is shown whole.
						bool flag3 = string.IsNullOrEmpty(DescText.Text);
						if (flag3)
						{
							DescText.Text = dictInfo.GetFirstDesc();
						}
					}
				}
				catch
				{
				}
			}
			else
			{
				DescText.Text = string.Empty;
				WordPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				WordPanel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			}
			endReview = AppHost.GetInstance().GetConfig().basic.rollerEndReview;
			autoJoinNote = AppHost.GetInstance().GetConfig().basic.autoJoinNote;
			autoTriggerEnabled = AppHost.GetInstance().GetConfig().autoTrigger.enable;
			// Fresh copies of the configured triggers with isTrigger set to false, so this
			// roller's trigger state starts cleared and the config's own items are not changed.
			triggers = new List<TriggerItem>();
			foreach (TriggerItem current in AppHost.GetInstance().GetConfig().autoTrigger.triggers)
			{
				triggers.Add(new TriggerItem
				{
					isTrigger = false,
					operators = current.operators,
					screenX = current.screenX
				});
			}
			// The same config value scales both axes, so the roller keeps its proportions.
			RollerScale.ScaleX = AppHost.GetInstance().GetConfig().basic.rollerScaleSize;
			RollerScale.ScaleY = AppHost.GetInstance().GetConfig().basic.rollerScaleSize;
		}

		protected override void OnSizeChanged(double width, double height)
		{
		}

		protected override void OnDismissed()
		{
		}

		protected override void HideRoller()
		{
			MindMapPanel notifier = AppHost.GetInstance().hii().GetNotifier();
			notifier.Visibility = Visibility.Collapsed;
		}

		public void ApplyShadow(bool show)
		{
			bool enabled = show;
			if (enabled)
			{
				// A visible shadow uses depth 1 and blur 30; hiding it zeroes both.
				ShadowEffect.ShadowDepth = 1.0;
				ShadowEffect.BlurRadius = 30.0;
			}
			else
			{
				ShadowEffect.ShadowDepth = 0.0;
				ShadowEffect.BlurRadius = 0.0;
			}
		}

		private void OnWordAdded()
		{
			// Paired with RemoveAdded in OnAddedRollerClosed.
			AppHost.GetInstance().hii().MarkAdded(this);
		}

		private void OnAddedRollerClosed()
		{
			AppHost.GetInstance().hii().RemoveAdded(this);
		}
	}
}
