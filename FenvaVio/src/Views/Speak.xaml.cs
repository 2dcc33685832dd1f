/*
 * A resizable card window that shows one word from a notebook during review. ShowReviewPlan finds
 * the notebook and the resource libraries holding the word, and builds one tab per library plus a
 * final extra tab; selecting a tab points DetailFrame at that tab's Key. It also logs a view of
 * the word and, when the word's current review step is a test with a stored answer, blurs the card
 * behind a quiz overlay. Several toggles are stored only as whether their Tag is null or not.
 * CompleteAndClose hides the card, may refresh the word's review schedule, and passes the finish
 * toggle to the callback. The colour handlers save the word's StyleConfig and push it to the
 * word's roller window.
 */
using System.Linq;

namespace Views
{
	/// <summary>
	/// Speak.xaml 的交互逻辑
	/// </summary>
	public sealed partial class ReviewPopup : BaseWindow
	{

		/// <summary>
		/// Called by CompleteAndClose with 1 when DefaultFinishToggle is on and 0 when it is off.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FenvaVio.Plug.CallBackInt callback;

		/// <summary>
		/// Pointer position and window size captured when the left button goes down on DragHandle;
		/// MouseMove resizes relative to them while the dragging flag is set.
		/// </summary>
		private DragState dragState = default(DragState);

		/// <summary>
		/// Tab currently highlighted. It is reset before tabs are rebuilt, so that the first
		/// library tab gets selected automatically.
		/// </summary>
		private ReviewItemControl selectedItem = null;

		/// <summary>
		/// Set by ShowReviewPlan and left as before when the notebook is missing. AddWordItem does
		/// nothing while it is null, and the colour handlers and CompleteAndClose read it.
		/// </summary>
		private FenvaVio.Plug.Model.Spirit4.UserWord userWord = null;

		public ReviewPopup()
		{
			this.InitializeComponent();
		}

		public void SetCallback(FenvaVio.Plug.CallBackInt value)
		{
			this.callback = value;
		}

		public FenvaVio.Plug.CallBackInt GetCallback()
		{
			return this.callback;
		}

		/// <summary>
		/// The three drag handlers are attached here on load, not in the constructor.
		/// </summary>
		private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
		{
			this.DragHandle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.DragHandle_MouseDown);
			this.DragHandle.MouseMove += new System.Windows.Input.MouseEventHandler(this.DragHandle_MouseMove);
			this.DragHandle.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.DragHandle_MouseUp);
		}

		/// <summary>
		/// Only a left-button release ends the drag and releases the capture taken in
		/// DragHandle_MouseDown.
		/// </summary>
		private void DragHandle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool isLeft = args.ChangedButton == System.Windows.Input.MouseButton.Left;
			if (isLeft)
			{
				this.dragState.SetDragging(false);
				this.DragHandle.ReleaseMouseCapture();
			}
		}

		/// <summary>
		/// The new size is the start size plus the pointer's offset from where the press began. For
		/// example, with a start width of 300 and a press at X 280, moving to X 330 gives a width
		/// of 350. Each axis whose result would be zero or negative is skipped on its own, so that
		/// side keeps its last positive size.
		/// </summary>
		private void DragHandle_MouseMove(object sender, System.Windows.Input.MouseEventArgs args)
		{
			bool isDragging = this.dragState.IsDragging();
			if (isDragging)
			{
				System.Windows.Point position = args.GetPosition(this.Parent as System.Windows.Controls.Canvas);
				double deltaX = position.X - this.dragState.GetStartX();
				double deltaY = position.Y - this.dragState.GetStartY();
				double width = this.dragState.GetStartWidth() + deltaX;
				double height = this.dragState.GetStartHeight() + deltaY;
				bool widthValid = width > 0.0;
				if (widthValid)
				{
					this.Width = width;
				}
				bool heightValid = height > 0.0;
				if (heightValid)
				{
					this.Height = height;
				}
			}
		}

		/// <summary>
		/// Handled stops the press from reaching other handlers. Capturing the mouse keeps
		/// MouseMove and MouseUp coming to the handle even when the pointer leaves it during a fast
		/// drag. The Canvas Left and Top values are also recorded with the start state.
		/// </summary>
		private void DragHandle_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool isLeft = args.ChangedButton == System.Windows.Input.MouseButton.Left;
			if (isLeft)
			{
				args.Handled = true;
				System.Windows.Point position = args.GetPosition(this);
				this.dragState.SetDragging(true);
				this.dragState.SetStartX(position.X);
				this.dragState.SetStartY(position.Y);
				this.dragState.SetStartWidth(this.Width);
				this.dragState.SetStartHeight(this.Height);
				this.dragState.SetStartLeft((double)base.GetValue(System.Windows.Controls.Canvas.LeftProperty));
				this.dragState.SetStartTop((double)base.GetValue(System.Windows.Controls.Canvas.TopProperty));
				this.DragHandle.CaptureMouse();
			}
		}

		/// <summary>
		/// Uses Hide rather than Close, so the same window is reused by the next ShowReviewPlan.
		/// ReviewPanel is made visible again here so the next showing starts on it. The schedule
		/// refresh and toast happen only when ReviewToggle is on and a UserWord record was loaded.
		/// </summary>
		public void CompleteAndClose()
		{
			base.Hide();
			this.selectedItem = null;
			DbSession db = AppHost.Current().GetDb();
			this.WordListPanel.Visibility = System.Windows.Visibility.Collapsed;
			this.ReviewPanel.Visibility = System.Windows.Visibility.Visible;
			UserWordService scheduler = new UserWordService();
			bool reviewed = this.ReviewToggle.Tag != null && this.userWord != null;
			if (reviewed)
			{
				scheduler.RefreshReviewSchedule(db, this.userWord.UserWordId);
				AppHost.Current().hii().ShowToast(this.userWord.Word + StringTable.Get(-712789269), null);
			}
			bool hasCallback = this.GetCallback() != null;
			if (hasCallback)
			{
				FenvaVio.Plug.CallBackInt callBackInt = this.GetCallback();
				int finished;
				if (this.DefaultFinishToggle.Tag == null)
				{
					finished = 0;
				}
				else
				{
					finished = 1;
				}
				callBackInt(finished);
			}
		}

		/// <summary>
		/// When the notebook for plan.NoteId is missing, the card hides, the word's roller is shown
		/// instead, and a toast naming the word appears. Otherwise ReviewToggle always starts off,
		/// and DefaultFinishToggle starts from the defaultReviewFinish setting.
		/// </summary>
		public void ShowReviewPlan(FenvaVio.Plug.Model.Spirit4.ReviewPlan plan)
		{
			DbSession db = AppHost.Current().GetDb();
			FenvaVio.Plug.Model.Spirit4.MyNoteBook myNoteBook = db.Query<FenvaVio.Plug.Model.Spirit4.MyNoteBook>().Where(x => x.NoteId == plan.NoteId).FirstOrDefault();
			if (myNoteBook == null)
			{
				base.Hide();
				string text = plan.Word;
				AppHost.Current().hii().ShowWordRoller(AppHost.Current().hii().FindRollerByWord(text));
				AppHost.Current().hii().ShowToast(StringTable.Get(-712807879) + plan.Word, null);
			}
			else
			{
				this.ReviewToggle.Tag = null;
				this.ReviewToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789498));
				bool defaultFinish = AppHost.Current().GetConfig().basic.defaultReviewFinish;
				if (defaultFinish)
				{
					this.DefaultFinishToggle.Tag = string.Empty;
					this.DefaultFinishToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789874));
				}
				else
				{
					this.DefaultFinishToggle.Tag = null;
					this.DefaultFinishToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789498));
				}
				// Item type used to look up, or create, the fallback library that the word is
				// added to when no enabled library has it.
				string itemType = StringTable.Get(-712776344);
				System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.MyResLibrary> collectLibary;
				// Loops until an enabled library holds this word, or stops with no library tabs
				// when the library of itemType is disabled. Each pass that finds none makes
				// sure a library of itemType exists, creating one named after the notebook if
				// needed, then inserts an empty item for the word into it and queries again.
				while (true)
				{
					// Items are matched on the word through a bound parameter. Their ResIds then
					// select the enabled libraries, in Sort order, that become the tabs.
					System.Collections.Generic.List<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem> list = db.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(StringTable.Get(-712789852), new Chloe.DbParam[]
					{
						new Chloe.DbParam(StringTable.Get(-712779692), plan.Word)
					}).ToList<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>();
					System.Collections.Generic.List<string> resIds = (from item in list
					select item.ResId).ToList<string>();
					collectLibary = db.Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>().Where(x => x.IsEnable == true && resIds.Contains(x.ResId)).OrderBy(x => x.Sort).ToList();
					if (collectLibary.Count != 0)
					{
						break;
					}
					FenvaVio.Plug.Model.Spirit4.MyResLibrary myResLibrary = db.Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>().Where(x => x.ItemType == itemType).OrderBy(x => x.Sort).FirstOrDefault();
					// A disabled fallback library ends the loop with an empty list, so the only
					// tab shown is the extra one.
					if (myResLibrary != null && myResLibrary.IsEnable != true)
					{
						break;
					}
					if (myResLibrary == null)
					{
						// The new library takes the notebook's NoteId as its ResId and the
						// notebook's name as its ResName, with Sort 0 and a version from
						// SyncClock.
						myResLibrary = new FenvaVio.Plug.Model.Spirit4.MyResLibrary();
						myResLibrary.CreateTime = new System.DateTime?(System.DateTime.Now);
						myResLibrary.IsEnable = new System.Nullable<bool>(true);
						myResLibrary.Remark = string.Empty;
						myResLibrary.ResId = myNoteBook.NoteId;
						myResLibrary.ResName = myNoteBook.NoteName;
						myResLibrary.Title = StringTable.Get(-712789104);
						myResLibrary.ResType = StringTable.Get(-712780224);
						myResLibrary.Sort = new System.Nullable<int>(0);
						myResLibrary.ItemType = itemType;
						myResLibrary.SynchVersion = new System.Nullable<int>(SyncClock.NextVersion(true));
						db.Insert<FenvaVio.Plug.Model.Spirit4.MyResLibrary>(myResLibrary);
					}
					// A placeholder item with empty text fields, named after the word and placed
					// in the fallback library, so that the next query pass can find the word
					// there.
					FenvaVio.Plug.Model.Spirit4.MyResLibraryItem myResLibraryItem = new FenvaVio.Plug.Model.Spirit4.MyResLibraryItem();
					myResLibraryItem.Answer = string.Empty;
					myResLibraryItem.Content = string.Empty;
					myResLibraryItem.CreateTime = new System.DateTime?(System.DateTime.Now);
					myResLibraryItem.HoverTip = string.Empty;
					myResLibraryItem.ItemId = System.Guid.NewGuid().ToString();
					myResLibraryItem.ItemName = plan.Word;
					myResLibraryItem.Mind = string.Empty;
					myResLibraryItem.ResId = myResLibrary.ResId;
					myResLibraryItem.SynchVersion = new System.Nullable<int>(SyncClock.NextVersion(true));
					db.Insert<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(myResLibraryItem);
				}
				// Both are cleared together, so the first library tab in the loop below gets
				// selected through WordItem_MouseDown. That handler never reads its args, which is
				// why null is passed.
				this.WordItemsPanel.Children.Clear();
				this.selectedItem = null;
				foreach (FenvaVio.Plug.Model.Spirit4.MyResLibrary library in collectLibary)
				{
					ReviewItemControl libraryItem = new ReviewItemControl();
					libraryItem.Margin = new System.Windows.Thickness(10.0, 0.0, 0.0, 0.0);
					libraryItem.Title = library.Title;
					// The Key is built from the escaped word, the library ResId and the NoteId.
					// WordItem_MouseDown adds a version suffix to it and navigates DetailFrame
					// there. AddWordItem builds keys the same way.
					libraryItem.Key = StringTable.Get(-712807842) + System.Uri.EscapeDataString(plan.Word) + StringTable.Get(-712789030) + library.ResId + StringTable.Get(-712789048) + plan.NoteId;
					libraryItem.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.WordItem_MouseDown);
					this.WordItemsPanel.Children.Add(libraryItem);
					if (this.selectedItem == null)
					{
						this.WordItem_MouseDown(libraryItem, null);
					}
				}
				// The extra tab always comes after the library tabs and is keyed by the word
				// alone. It is never selected automatically, so with no library tabs nothing is
				// highlighted.
				ReviewItemControl extraItem = new ReviewItemControl();
				extraItem.Margin = new System.Windows.Thickness(10.0, 0.0, 0.0, 0.0);
				extraItem.Title = StringTable.Get(-712807824);
				extraItem.Key = StringTable.Get(-712807835) + System.Uri.EscapeDataString(plan.Word);
				extraItem.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.WordItem_MouseDown);
				this.WordItemsPanel.Children.Add(extraItem);
				// Reloaded on every call. When no record matches, no view is logged and the
				// overlay's visibility is not changed.
				this.userWord = db.Query<FenvaVio.Plug.Model.Spirit4.UserWord>().Where(x => x.UserWordId == plan.UserWordId).FirstOrDefault();
				if (this.userWord != null)
				{
					// A view log is added each time a word with a record is shown; its LogId is
					// handed to the overlay.
					FenvaVio.Plug.Model.Spirit4.WordViewLog wordViewLog = new UserWordService().AddWordViewLog(db, plan.UserWordId, plan.Word);
					// The notebook's ReviewPlan holds a JSON list of review steps.
					System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime> reviewTimes = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<FenvaVio.Plug.Model.Other.ReviewTime>>(myNoteBook.ReviewPlan);
					int? reviewCount = this.userWord.ReviewCount;
					bool testDue = false;
					// A test is checked only when ReviewCount has a value, is above zero, is below
					// the number of steps, and AddTime is set. For example, with 3 steps a count
					// of 2 checks step index 1, while a count of 0 or 3 collapses the overlay.
					if (reviewTimes.Count > reviewCount.GetValueOrDefault() && reviewCount.HasValue && this.userWord.AddTime != null)
					{
						testDue = reviewCount.GetValueOrDefault() > 0;
					}
					if (testDue)
					{
						FenvaVio.Plug.Model.Other.ReviewTime reviewTime = reviewTimes[reviewCount.GetValueOrDefault() - 1];
						// When that step is not a test, the overlay's visibility is not changed
						// here.
						if (reviewTime.IsTest == true)
						{
							string commandText = StringTable.Get(-712788993);
							string itemId = string.Empty;
							try
							{
								// The scalar query returns an item id for the word. The blur and
								// overlay are shown only when that item exists and has a non-empty
								// Answer. Any exception in this block is swallowed, so the card
								// still opens.
								object obj = db.Session.ExecuteScalar(commandText, new Chloe.DbParam[]
								{
									new Chloe.DbParam(StringTable.Get(-712779692), plan.Word)
								});
								if (obj != null)
								{
									itemId = obj.ToString();
									FenvaVio.Plug.Model.Spirit4.MyResLibraryItem myResLibraryItem = db.Query<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>().Where(x => x.ItemId == itemId).FirstOrDefault();
									bool hasAnswer = myResLibraryItem != null && !string.IsNullOrEmpty(myResLibraryItem.Answer);
									if (hasAnswer)
									{
										this.BlurEffectValue.Radius = 20.0;
										this.BlurOverlayView.Visibility = System.Windows.Visibility.Visible;
										this.BlurOverlayView.Load(myResLibraryItem, plan.UserWordId, wordViewLog.LogId);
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
						this.BlurOverlayView.Visibility = System.Windows.Visibility.Collapsed;
					}
				}
			}
		}

		/// <summary>
		/// Clears the previous highlight before highlighting the sender. A fresh
		/// SyncClock.NextVersion value is appended to the Key each time the frame is navigated.
		/// </summary>
		private void WordItem_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool hasSelection = this.selectedItem != null;
			if (hasSelection)
			{
				this.selectedItem.IsHighlighted = false;
			}
			ReviewItemControl item = sender as ReviewItemControl;
			this.DetailFrame.Source = new System.Uri(item.Key + StringTable.Get(-712789290) + SyncClock.NextVersion(true), System.UriKind.RelativeOrAbsolute);
			this.selectedItem = item;
			this.selectedItem.IsHighlighted = true;
		}

		/// <summary>
		/// Pins the card: a non-null FavoriteMark.Tag keeps OnMouseLeave from closing it.
		/// AnchorBorder_MouseUp calls this before opening the colour picker.
		/// </summary>
		public void MarkFavorite()
		{
			this.FavoriteMark.Tag = string.Empty;
			this.FavoriteMark.Fill = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712806986));
		}

		/// <summary>
		/// Toggles the pin. An unpinned mark is drawn in gray.
		/// </summary>
		private void FavoriteMark_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool notMarked = this.FavoriteMark.Tag == null;
			if (notMarked)
			{
				this.FavoriteMark.Tag = string.Empty;
				this.FavoriteMark.Fill = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712806986));
			}
			else
			{
				this.FavoriteMark.Tag = null;
				this.FavoriteMark.Fill = System.Windows.Media.Brushes.Gray;
			}
		}

		/// <summary>
		/// Closes the card the same way as leaving it unpinned, then lets the host resume spawning
		/// rollers.
		/// </summary>
		private void SecondaryMark_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			this.CompleteAndClose();
			AppHost.Current().hii().ResumeRollerSpawning();
		}

		/// <summary>
		/// string.Empty only marks the toggle as on. CompleteAndClose reads this flag when it calls
		/// the callback.
		/// </summary>
		private void DefaultFinishToggle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool isOn = this.DefaultFinishToggle.Tag != null;
			if (isOn)
			{
				this.DefaultFinishToggle.Tag = null;
				this.DefaultFinishToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789498));
			}
			else
			{
				this.DefaultFinishToggle.Tag = string.Empty;
				this.DefaultFinishToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789874));
			}
		}

		/// <summary>
		/// Same on/off Tag scheme. CompleteAndClose refreshes the review schedule only when this
		/// toggle is on.
		/// </summary>
		private void ReviewToggle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			bool isOn = this.ReviewToggle.Tag != null;
			if (isOn)
			{
				this.ReviewToggle.Tag = null;
				this.ReviewToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789498));
			}
			else
			{
				this.ReviewToggle.Tag = string.Empty;
				this.ReviewToggle.AccentBrush = (System.Windows.Media.Brush)base.FindResource(StringTable.Get(-712789874));
			}
		}

		/// <summary>
		/// When IgnoreMouseLeave is set, one leave is skipped and the flag is cleared. Otherwise
		/// leaving the card closes it and resumes rollers, unless it is pinned.
		/// </summary>
		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs args)
		{
			base.OnMouseLeave(args);
			bool ignore = base.IgnoreMouseLeave;
			if (ignore)
			{
				base.IgnoreMouseLeave = false;
			}
			else
			{
				bool pinned = this.FavoriteMark.Tag != null;
				if (!pinned)
				{
					this.CompleteAndClose();
					AppHost.Current().hii().ResumeRollerSpawning();
				}
			}
		}

		/// <summary>
		/// Only the choice that matches removes the overlay and the blur; any other choice leaves
		/// the card blurred.
		/// </summary>
		private void AnswerChoices_ButtonClick(object sender, string value)
		{
			bool matches = value == StringTable.Get(-712789457);
			if (matches)
			{
				this.BlurOverlayView.Visibility = System.Windows.Visibility.Collapsed;
				this.BlurEffectValue.Radius = 0.0;
			}
		}

		/// <summary>
		/// Appends a library tab after the existing ones, including the extra tab, using the loaded
		/// word and its NoteId. The new tab is not selected.
		/// </summary>
		public void AddWordItem(string title, string resId)
		{
			bool noWord = this.userWord == null;
			if (!noWord)
			{
				ReviewItemControl item = new ReviewItemControl();
				item.Margin = new System.Windows.Thickness(10.0, 0.0, 0.0, 0.0);
				item.Title = title;
				item.Key = StringTable.Get(-712807842) + System.Uri.EscapeDataString(this.userWord.Word) + StringTable.Get(-712789030) + resId + StringTable.Get(-712789048) + this.userWord.NoteId;
				item.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.WordItem_MouseDown);
				this.WordItemsPanel.Children.Add(item);
			}
		}

		/// <summary>
		/// Switches to the word list. Handled keeps the click from reaching parent elements.
		/// </summary>
		private void ReviewPanel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			this.WordListPanel.Visibility = System.Windows.Visibility.Visible;
			this.ReviewPanel.Visibility = System.Windows.Visibility.Collapsed;
			args.Handled = true;
		}

		/// <summary>
		/// The colour is read from the clicked Border's SolidColorBrush background and saved as the
		/// word's StyleConfig with a new SynchVersion. The entity is tracked before its properties
		/// change. The word's roller, if one is found, gets the same colour.
		/// </summary>
		private void ColorSwatch_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			System.Windows.Controls.Border swatch = sender as System.Windows.Controls.Border;
			string text = ColorParser.Convert((swatch.Background as System.Windows.Media.SolidColorBrush).Color);
			DbSession dbContext = AppHost.Current().GetDb();
			dbContext.TrackEntity(this.userWord);
			this.userWord.StyleConfig = text;
			this.userWord.SynchVersion = new System.Nullable<int>(SyncClock.NextVersion(true));
			dbContext.Update<FenvaVio.Plug.Model.Spirit4.UserWord>(this.userWord);
			ReviewPopup2 wordWindow = AppHost.Current().hii().FindRollerByWord(this.userWord.Word);
			bool found = wordWindow != null;
			if (found)
			{
				wordWindow.SetBackgroundColor(text);
			}
		}

		/// <summary>
		/// Same save path as a swatch, but with an empty StyleConfig, which also clears the
		/// roller's background.
		/// </summary>
		private void ClearColor_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			DbSession dbContext = AppHost.Current().GetDb();
			dbContext.TrackEntity(this.userWord);
			this.userWord.StyleConfig = string.Empty;
			this.userWord.SynchVersion = new System.Nullable<int>(SyncClock.NextVersion(true));
			dbContext.Update<FenvaVio.Plug.Model.Spirit4.UserWord>(this.userWord);
			ReviewPopup2 wordWindow = AppHost.Current().hii().FindRollerByWord(this.userWord.Word);
			bool found = wordWindow != null;
			if (found)
			{
				wordWindow.SetBackgroundColor(string.Empty);
			}
		}

		/// <summary>
		/// The picker is placed so that its bottom-right corner sits at the anchor's top-left
		/// corner. For example, with a window Left of 500, an anchor X of 40 and a picker width of
		/// 200, the picker's Left is 340. The card is pinned first so that moving the pointer onto
		/// the picker does not close it; the picker's closed callback unpins it.
		/// </summary>
		private void AnchorBorder_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			ReviewPopup.TranslateContext context = new ReviewPopup.TranslateContext();
			context.Owner = this;
			context.Entry = AppHost.Current().hii().FindRollerByWord(this.userWord.Word);
			System.Windows.Point point = this.AnchorBorder.TranslatePoint(default(System.Windows.Point), this);
			System.Windows.Media.SolidColorBrush backColor = ColorParser.HexColorConvert(StringTable.Get(-712775815)) as System.Windows.Media.SolidColorBrush;
			ColorPickerDialog colorPicker = new ColorPickerDialog(backColor);
			colorPicker.Left = base.Left + point.X - colorPicker.Width;
			colorPicker.Top = base.Top + point.Y - colorPicker.Height;
			colorPicker.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
			colorPicker.SetCallback(new FenvaVio.Plug.CallBackObject(context.OnSelected));
			colorPicker.SetClosedCallback(new FenvaVio.Plug.CallBackObject(context.OnClosed));
			this.MarkFavorite();
			colorPicker.Show();
		}

		private void AuxToggle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			this.WordListPanel.Visibility = System.Windows.Visibility.Collapsed;
			this.ReviewPanel.Visibility = System.Windows.Visibility.Visible;
		}

		private sealed partial class TranslateContext
		{
			/// <summary>
			/// Roller window for the word, found when the picker opened; it may be null.
			/// </summary>
			public ReviewPopup2 Entry;

			/// <summary>
			/// Card whose userWord is recoloured and whose FavoriteMark is reset when the picker
			/// closes.
			/// </summary>
			public ReviewPopup Owner;

			/// <summary>
			/// Gives the picked colour to the word the same way a swatch does: saved as the word's
			/// StyleConfig and applied to its roller when one is shown.
			/// </summary>
			public void OnSelected(object value)
			{
				// The picked value is read as a SolidColorBrush and saved through the same steps
				// as ColorSwatch_MouseUp.
				string text = ColorParser.Convert((value as System.Windows.Media.SolidColorBrush).Color);
				DbSession dbContext = AppHost.Current().GetDb();
				dbContext.TrackEntity(this.Owner.userWord);
				this.Owner.userWord.StyleConfig = text;
				this.Owner.userWord.SynchVersion = new System.Nullable<int>(SyncClock.NextVersion(true));
				dbContext.Update<FenvaVio.Plug.Model.Spirit4.UserWord>(this.Owner.userWord);
				if (this.Entry != null)
				{
					this.Entry.SetBackgroundColor(text);
				}
			}

			/// <summary>
			/// Unpins the card that opening the picker pinned, so that it closes again on mouse leave.
			/// </summary>
			public void OnClosed(object value)
			{
				this.Owner.FavoriteMark.Tag = null;
				this.Owner.FavoriteMark.Fill = System.Windows.Media.Brushes.Gray;
			}
		}
	}
}
