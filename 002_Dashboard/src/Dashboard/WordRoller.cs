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
	public sealed class WordRoller : FloatWindowBase, System.Windows.Markup.IComponentConnector
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private WordLibraryItem currentWord;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int selectedIndex;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string planId;

		internal MenuItem MenuItemOne;

		internal MenuItem MenuItemTwo;

		internal MenuItem MenuItemThree;

		internal MenuItem MenuItemFour;

		internal MenuItem MenuItemFive;

		internal MenuItem MenuItemSix;

		internal Border RollerBorder;

		internal ScaleTransform RollerScale;

		internal System.Windows.Media.Effects.DropShadowEffect ShadowEffect;

		internal Border TitleBorder;

		internal Border DescBorder;

		internal TextBlock DescText;

		internal TextBlock TitleText;

		internal TipItem WordPanel;

		internal ContextMenuAnchor PlacementAnchor;

		internal IconShape RollerPanel;

		private bool contentLoaded;

		private ContextMenu contextMenu = null;

		private List<WSentence> sentences = new List<WSentence>();

		public int ClickCount = 0;

		private int sentenceIndex = 0;

		private DictHit dictHit = null;

		private DateTime startTime = DateTime.Now;

		private bool addedToNote = false;

		private bool endReview = false;

		private DictInfo dictInfo = null;

		private bool autoTriggerEnabled = false;

		private List<TriggerItem> triggers = new List<TriggerItem>();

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
			e.Handled = true;
			contextMenu.IsOpen = true;
			AppHost.GetInstance().GetRollerManager().GetNotifier();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			contextMenu = base.FindResource(ResourceStrings.Get(-712834694)) as ContextMenu;
			contextMenu.PlacementTarget = this.PlacementAnchor;
			contextMenu.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.OnContextMenuVisibleChanged);
			this.ApplySettings();
		}

		private void OnContextMenuVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			bool hidden = !System.Convert.ToBoolean(e.NewValue);
			if (hidden)
			{
				AppHost.GetInstance().GetRollerManager().ResumeRolling();
			}
		}

		private void OnMenuItemClick(object sender, RoutedEventArgs e)
		{
		}

		private void AddToNoteOnce()
		{
			bool added = addedToNote;
			if (!added)
			{
				addedToNote = true;
				StartReview();
			}
		}

		public void StartReview()
		{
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
				AppHost.GetInstance().GetRollerManager().ShowTip(ResourceStrings.Get(-712834924), null);
			}
			else
			{
				ReviewPlan reviewPlan = new ReviewPlan();
				new UserWordService().FindOrAddUserWord(AppHost.GetInstance().GetNoteDb(), this.CurrentWord.Word, noteBook.NoteId, reviewPlan);
				string text = ResourceStrings.Get(-712834897) + this.CurrentWord.Word + ResourceStrings.Get(-712782825);
				bool flag = reviewPlan.ReviewTime != null;
				if (flag)
				{
					text = text + ResourceStrings.Get(-712785933) + reviewPlan.NextReviewTime;
				}
				AppHost.GetInstance().GetRollerManager().ShowTip(text, null);
				LearnPlanResult learnPlanResult = new LearnPlanResult();
				learnPlanResult.CreateTime = new DateTime?(DateTime.Now);
				learnPlanResult.PlanId = this.GetPlanId();
				learnPlanResult.ResultId = Guid.NewGuid().ToString();
				learnPlanResult.Word = this.CurrentWord.Word;
				learnPlanResult.WordId = this.CurrentWord.WordId;
				learnPlanResult.SynchVersion = new int?(SyncVersion.GetNext(true));
				AppHost.GetInstance().GetPlanDb().Insert(learnPlanResult);
				TextChecker.RunOnUiThread(new CallBack(OnWordAdded), null);
				AppHost.GetInstance().GetReviewView().Refresh();
			}
		}

		public override void HandleRollerPress(FloatWindowBase roller, Point point)
		{
			ClickCount++;
		}

		public override void OnRollerClosed(FloatWindowBase roller)
		{
			RollerPanel.Visibility = Visibility.Collapsed;
			AppHost.GetInstance().GetRollerManager().HideTips();
			bool added = addedToNote;
			if (added)
			{
				TextChecker.RunOnUiThread(new CallBack(OnAddedRollerClosed), null);
			}
			RollerNotifier notifier = AppHost.GetInstance().GetRollerManager().GetNotifier();
			notifier.Visibility = Visibility.Collapsed;
			WordPanel.Title = CurrentWord.Word;
			WordPanel.Detail = tipDetail;
		}

		public WSentence GetCurrentSentence()
		{
			bool empty = sentences == null || sentences.Count == 0;
			WSentence result;
			if (empty)
			{
				result = null;
			}
			else
			{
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
			bool isShowRollerDesc = AppHost.GetInstance().GetConfig().basic.isShowRollerDesc;
			if (isShowRollerDesc)
			{
				try
				{
					DescText.Text = string.Empty;
					WordPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					WordPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					bool hasInfo = dictInfo != null;
					if (hasInfo)
					{
						string s = dictInfo.Distribution;
						bool flag = string.IsNullOrEmpty(s);
						if (flag)
						{
							s = dictInfo.GetFirstDesc();
						}
						MatchCollection matchCollection = TextChecker.Matches(ResourceStrings.Get(-712777411), s);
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
			RollerNotifier notifier = AppHost.GetInstance().GetRollerManager().GetNotifier();
			notifier.Visibility = Visibility.Collapsed;
		}

		public void ApplyShadow(bool show)
		{
			bool enabled = show;
			if (enabled)
			{
				ShadowEffect.ShadowDepth = 1.0;
				ShadowEffect.BlurRadius = 30.0;
			}
			else
			{
				ShadowEffect.ShadowDepth = 0.0;
				ShadowEffect.BlurRadius = 0.0;
			}
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
		public void InitializeComponent()
		{
			bool loaded = contentLoaded;
			if (!loaded)
			{
				contentLoaded = true;
				Uri resourceLocator = new Uri(ResourceStrings.Get(-712834817), UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal System.Delegate CreateRollerDelegate(Type delegateType, string handler)
		{
			System.Delegate result = Delegate.CreateDelegate(delegateType, this, handler);
			return result;
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				MenuItemOne = (MenuItem)target;
				MenuItemOne.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 2:
				MenuItemTwo = (MenuItem)target;
				MenuItemTwo.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 3:
				MenuItemThree = (MenuItem)target;
				MenuItemThree.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 4:
				MenuItemFour = (MenuItem)target;
				MenuItemFour.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 5:
				MenuItemFive = (MenuItem)target;
				MenuItemFive.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 6:
				MenuItemSix = (MenuItem)target;
				MenuItemSix.Click += new RoutedEventHandler(OnMenuItemClick);
				return;
			case 7:
				RollerBorder = (Border)target;
				return;
			case 8:
				RollerScale = (ScaleTransform)target;
				return;
			case 9:
				ShadowEffect = (System.Windows.Media.Effects.DropShadowEffect)target;
				return;
			case 10:
				TitleBorder = (Border)target;
				return;
			case 11:
				DescBorder = (Border)target;
				return;
			case 12:
				DescText = (TextBlock)target;
				return;
			case 13:
				TitleText = (TextBlock)target;
				return;
			case 14:
				WordPanel = (TipItem)target;
				return;
			case 15:
				PlacementAnchor = (ContextMenuAnchor)target;
				return;
			case 16:
				RollerPanel = (IconShape)target;
				return;
			default:
				contentLoaded = true;
				break;
			}
		}

		private void OnWordAdded()
		{
			AppHost.GetInstance().GetRollerManager().MarkAdded(this);
		}

		private void OnAddedRollerClosed()
		{
			AppHost.GetInstance().GetRollerManager().RemoveAdded(this);
		}
	}
}
