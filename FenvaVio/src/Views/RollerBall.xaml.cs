/*
 * A floating card for one word under review: Bind stores the ReviewPlan, and LoadReviewData
 * fetches the word's library item, hover item and mind entries through a repository, all keyed by
 * the word text. Two pointer moves within 300 ms mark the word reviewed. A single move instead
 * shows the next tip and plays a sound. A press opens an interval popup, and the interval
 * hit-tested into _progress is written back through UserWordService on dismissal. Each review path
 * fades the card out and ends in DelWordEle. Hovering shows a mind map and the first tip, the
 * wheel pages through mind entries, and ApplySettings restyles the card from AppHost.hhv().hhx().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json.Linq;

namespace Views
{
    /// <summary>
    /// RollerBall.xaml 的交互逻辑
    /// </summary>
    public sealed partial class ReviewPopup2 : FloatWindowBase
    {
        /// <summary>
        /// Set by SetReviewStage, also through Bind; this class only hands it back through
        /// GetReviewStage.
        /// </summary>
        private int _reviewStage = 0;

        /// <summary>
        /// Resolved from resources in Window_Loaded; the right-click handler opens it, so it must
        /// be loaded first.
        /// </summary>
        private ContextMenu _contextMenu = null;

        /// <summary>
        /// Index of the next tip in myTips; OnPointerMoved increments it and NextHint wraps it back
        /// to 0 once it reaches the tip count.
        /// </summary>
        private int _requestCount = 0;

        /// <summary>
        /// Public counter raised by the first menu action and by HandleRollerPress.
        /// </summary>
        public int ClickCount = 0;

        /// <summary>
        /// Interval last hit-tested in OnSizeChanged; dwh is toggled on it as the hit changes, and
        /// OnDismissed commits it when hmi() is true.
        /// </summary>
        private ReviewInterval _progress = null;

        /// <summary>
        /// Time of the last accepted single pointer move, used for the 300 ms double-move check.
        /// </summary>
        private DateTime _clickTime = System.DateTime.Now;

        // 跳到下一个卡片的时候的时间   用于避免按太快
        private DateTime _nextTime = System.DateTime.Now;

        /// <summary>
        /// Set once the word is marked by ReviewOnDoubleClick; it blocks repeat marking and makes
        /// OnRollerClosed fade the card out.
        /// </summary>
        private bool _isGetWordExt = false;

        // 是否要显示提示卡片
        private bool _isToolTip = false;

        private DictInfo _defaultDict = null;

        // 是否自动触发
        private bool _isAutoTrigger = false;

        // 触发词组
        private List<TriggerItem> _allTriggerWords = new List<TriggerItem>();

        // 触发词
        private string _triggerWordString = string.Empty;

        /// <summary>
        /// Shared by the three lookups in LoadReviewData.
        /// </summary>
        private ResLibraryRepository _mySqlExt = new ResLibraryRepository();

        /// <summary>
        /// Parsed from HoverItem.HoverTip on each hover; stays null before the first hover, so
        /// NextHint returns null until then.
        /// </summary>
        private JArray myTips = null;

        /// <summary>
        /// Library entry that supplies Answer, Ext1 and Ext2 for phonetics, and Ext3 and Ext4 for
        /// audio; every reader handles null.
        /// </summary>
        private MyResLibraryItem myWord = null;

        /// <summary>
        /// Entries whose Mind JSON feeds the mind map; _addDay selects the one shown.
        /// </summary>
        private List<MyResLibraryItem> myMinds = null;

        /// <summary>
        /// Source of the HoverTip JSON array that OnRollerHovered parses into myTips.
        /// </summary>
        public MyResLibraryItem HoverItem = null;

        /// <summary>
        /// Index into myMinds: reset to 0 by LoadReviewData and kept by the wheel handler between 0
        /// and Count - 1.
        /// </summary>
        private int _addDay = 0;

        // 阴影
        private System.Windows.Media.Effects.DropShadowEffect _border = null;

        // 自定义了背景颜色
        private bool _isCustomColor = false;

        public ReviewPopup2()
        {
            InitializeComponent();
        }

        #region 定义属性
        /// <summary>
        /// 需要滚动的单词对象
        /// </summary>
        public ReviewPlan Plan
        {
            get;

            set;
        }

        public void SetReviewStage(int stage)
        {
            _reviewStage = stage;
        }

        public int GetReviewStage()
        {
            return _reviewStage;
        }

        /// <summary>
        /// Plan must be set before LoadReviewData, which reads Plan.Word. Answer and phonetic text
        /// are only refreshed when ApplySettings runs, not here.
        /// </summary>
        public void Bind(ReviewPlan plan, int stage)
        {
            Plan = plan;
            SetReviewStage(stage);
            // 单词
            wordText.Text = Plan.Word;
            // 更新缓存数据
            LoadReviewData();
        }
        #endregion

        #region 方法：重载方法

        public void LoadReviewData()
        {
            // All three queries share one session and use Plan.Word as the key, not
            // Plan.UserWordId.
            DbSession session = AppHost.hhv().hio();
            myWord = _mySqlExt.GetItemByKey(session, Plan.Word);
            HoverItem = _mySqlExt.GetItemByRef(session, Plan.Word);
            // 获取该单词的记忆方法
            myMinds = _mySqlExt.ListItemsById(session, Plan.Word);
            // Restarting at the first mind entry keeps an index left over from an earlier binding
            // from running past a shorter new list.
            _addDay = 0;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Runs after each base render; AfterRender has an empty body.
            AfterRender();
        }

        private void AfterRender()
        {
        }

        /// <summary>
        /// Marking the event handled keeps the right-click from reaching other handlers. Spawning
        /// is paused here and resumed only in ContextMenu_IsVisibleChanged, so the two must stay
        /// paired.
        /// </summary>
        private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            _contextMenu.IsOpen = true;
            AppHost.hhv().hii().PauseRollerSpawning();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The menu is looked up once, anchored to anchorTarget, and given its close hook;
            // ApplySettings then styles the card for the first time.
            _contextMenu = this.FindResource(StringTable.ut(-712834694)) as ContextMenu;
            _contextMenu.PlacementTarget = anchorTarget;
            // 设置关闭动作
            _contextMenu.IsVisibleChanged += ContextMenu_IsVisibleChanged;
            ApplySettings();
        }

        private void ContextMenu_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The flag is true when the new visibility is false, that is, when the menu has just
            // closed, which is when spawning resumes.
            bool isOpen = !Convert.ToBoolean(e.NewValue);
            // 关闭
            if (isOpen)
            {
                AppHost.hhv().hii().ResumeRollerSpawning();
            }
        }


        #region 实现滚动条菜单功能

        /// <summary>
        /// Menu items are told apart by their Name, compared against table strings.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            String name = mi.Name;
            // Removes the card from the roller and counts it as a click.
            if (name == StringTable.ut(-712834065))
            {
                ClickCount++;
                AppHost.hhv().hii().RemoveRollerItem(this);
            }
            else if (name == StringTable.ut(-712834274))
            {
                AppHost.hhv().hii().AddRollerItem(this);
            }
            else if (name == StringTable.ut(-712834289))
            {
                WordInfoWindow detail = new WordInfoWindow(Plan.Word);
                detail.Show();
                detail.Focus();
            }
            else if (name == StringTable.ut(-712834254))
            {
                // The header text itself holds the toggle state. When it equals the first string,
                // the card is removed and the header changes to a second string. Any other header
                // adds the card back and restores the first string, so repeated clicks alternate.
                bool isPaused = mi.Header.ToString() == StringTable.ut(-712834236);
                if (isPaused)
                {
                    AppHost.hhv().hii().RemoveRollerItem(this);
                    mi.Header = StringTable.ut(-712834177);
                }
                else
                {
                    AppHost.hhv().hii().AddRollerItem(this);
                    mi.Header = StringTable.ut(-712834236);
                }
            }
            else if (name == StringTable.ut(-712834272))
            {
                // Removes the card through the host and has it refresh.
                AppHost.hhv().hii().RemoveRollerItemAndRefresh(this);
            }
        }
        #endregion



        public override void OnPointerMoved(FloatWindowBase window, System.Windows.Point point)
        {
            // A call less than 300 ms after the last accepted one counts as a double move.
            // Returning early leaves _clickTime unchanged, so the gap is measured from the
            // accepted move. Example: calls at 0 and 200 ms give 200 < 300 and mark the word;
            // calls at 0 and 500 ms take the normal path and move _clickTime to 500.
            double elapsed = System.DateTime.Now.Subtract(_clickTime).TotalMilliseconds;
            System.Console.WriteLine(elapsed);
            if (elapsed < 300)
            {
                ReviewOnDoubleClick();
                return;
            }
            _clickTime = System.DateTime.Now;
            // This is incremented before NextHint, so the first click shows tip 1. Tip 0 is
            // already shown in OnRollerHovered.
            _requestCount++;

            // Returns null when there are no tips, so nothing is shown.
            JObject tip = NextHint();
            if (tip != null)
            {
                AppHost.hhv().hii().ShowBottomTips(tip, Plan.Word);
            }
            if (myWord != null)
            {
                // The sound setting, compared with a table string, picks the Ext3 audio or the
                // Ext4 audio. If the chosen path is empty, or there is no library entry, the word
                // is spoken with Pronouncer instead.
                bool isFirstSound = AppHost.hhv().hhx().basic.clickPlaySound == StringTable.ut(-712773895);
                if (isFirstSound)
                {
                    if (!string.IsNullOrEmpty(myWord.Ext3))
                    {
                        // 播放
                        AppHost.hhv().hhw().Play(myWord.Ext3, null);
                    }
                    else
                    {
                        Pronouncer.GetInstance().Speak(Plan.Word);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(myWord.Ext4))
                    {
                        AppHost.hhv().hhw().Play(myWord.Ext4, null);
                    }
                    else
                    {
                        Pronouncer.GetInstance().Speak(Plan.Word);
                    }
                }
            }
            else
            {
                Pronouncer.GetInstance().Speak(Plan.Word);
            }
        }
               
        /// <summary>
        /// Uses the same Ext3/Ext4 choice as OnPointerMoved, but with no Pronouncer fallback: an
        /// empty path shows a toast built from the word and a table suffix, and a null myWord does
        /// nothing.
        /// </summary>
        public void SpeakWord()
        {
            if (this.myWord != null)
            {
                bool isFirstSound = AppHost.hhv().hhx().basic.clickPlaySound == StringTable.ut(-712773895);
                if (isFirstSound)
                {
                    if (!string.IsNullOrEmpty(this.myWord.Ext3))
                    {
                        // 播放
                        AppHost.hhv().hhw().Play(this.myWord.Ext3, null);
                    }
                    else
                    {
                        AppHost.hhv().hii().ShowToast(this.Plan.Word + StringTable.ut(-712834711), (Brush)null);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.myWord.Ext4))
                    {
                        AppHost.hhv().hhw().Play(this.myWord.Ext4, null);
                    }
                    else
                    {
                        AppHost.hhv().hii().ShowToast(this.Plan.Word + StringTable.ut(-712834711), (Brush)null);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the word reviewed with 0 minutes, starts a fade-out whose callback removes the
        /// card, and shows the next review time when the service returns a plan.
        /// </summary>
        private void ReviewOnDoubleClick()
        {
            // Once set, later double-clicks return here. OnRollerClosed also reads this flag to decide
            // whether to run OnHideMarked.
            if (_isGetWordExt)
            {
                return;
            }
            this._isGetWordExt = true;
            UserWordService service = new UserWordService();
            ReviewPlan reviewPlan = service.MarkReviewed(AppHost.hhv().hio(), Plan.UserWordId, 0);
            this.FadeOut(new FenvaVio.Plug.CallBack(OnReviewMarked));
            if (reviewPlan != null)
            {
                AppHost.hhv().hii().ShowToast(string.Format(StringTable.ut(-712789304), Plan.Word, reviewPlan.NextReviewTime), (Brush)null);
            }
        }

        /// <summary>
        /// Shows the roller for this card, then opens the interval popup at the press point with
        /// OnIntervalChosen as its result callback.
        /// </summary>
        public override void HandleRollerPress(FloatWindowBase window, System.Windows.Point point)
        {
            ClickCount++;
            AppHost.hhv().hii().ShowWordRoller(this);
            AppHost.hhv().hii().ShowPopupAt(Plan, point, new FenvaVio.Plug.CallBackInt(OnIntervalChosen));
        }

        public override void OnRollerHovered(FloatWindowBase window)
        {
            // The mind map view is shown even when the showMind setting is off.
            mindMapView.Visibility = System.Windows.Visibility.Visible;
            if (AppHost.hhv().hhx().basic.showMind)
            {
                string mind = string.Empty;
                if (myMinds != null && myMinds.Count > 0)
                {
                    // _addDay is already in range because LoadReviewData resets it and the wheel
                    // handler bounds it.
                    mind = myMinds[_addDay].Mind;
                }
                if (!string.IsNullOrEmpty(mind))
                {
                    JObject json = JObject.Parse(mind);
                    MindMapPanel panel = AppHost.hhv().hii().GetNotifier();
                    panel.SetReadOnly(true);
                    Point point = this.GetLocation();
                    // Narrow cards move the map's center left. Example: with ActualWidth 60, X
                    // drops by 30; at width 80 or more it stays put.
                    if (this.ActualWidth < 80)
                    {
                        point.X -= 30;
                    }
                    panel.SetCenter(point);
                    panel.Render(json, null);
                    panel.Visibility = System.Windows.Visibility.Visible;
                }
                if (myMinds != null && myMinds.Count > 1)
                {
                    // The flags say whether earlier and later entries exist. Example: with 3
                    // entries, index 0 gives (false, true) and index 2 gives (true, false).
                    AppHost.hhv().hii().UpdateContextDots(this, _addDay > 0, _addDay < myMinds.Count - 1);
                }
            }
            if (HoverItem != null && !string.IsNullOrEmpty(HoverItem.HoverTip))
            {
                // Reparsed on every hover, but _requestCount is not reset, so the tip cycle
                // carries on from where it was.
                myTips = JArray.Parse(HoverItem.HoverTip);
                if (myTips.Count > 0)
                {
                    AppHost.hhv().hii().ShowBottomTips(myTips[0] as JObject, Plan.Word);
                }
            }
        }

        public override void OnRollerClosed(FloatWindowBase window)
        {
            mindMapView.Visibility = System.Windows.Visibility.Collapsed;
            AppHost.hhv().hii().HideBottomTips();

            // If the word was already marked by a double move, closing fades the card out again,
            // and OnHideMarked removes it.
            if (_isGetWordExt)
            {
                FadeOut(new FenvaVio.Plug.CallBack(OnHideMarked));
            }
            MindMapPanel panel = AppHost.hhv().hii().GetNotifier();
            panel.Visibility = System.Windows.Visibility.Collapsed;
            AppHost.hhv().hii().HideContextMenu();
            // Restores the word text in case anything else changed it while open.
            wordText.Text = Plan.Word;
        }

        /// <summary>
        /// Clicks walk through the tips in a cycle. Example: with 3 tips, a request count of 3 is
        /// reset to 0 and tip 0 comes back, and the next move raises the count to 1.
        /// </summary>
        public JObject NextHint()
        {
            JObject result;
            if (myTips == null || myTips.Count == 0)
            {
                result = null;
            }
            else
            {
                if (_requestCount >= myTips.Count)
                {
                    _requestCount = 0;
                }
                result = (myTips[_requestCount] as JObject);
            }
            return result;
        }

        public override void ApplySettings()
        {
            base.ApplySettings();
            string[] padding;
            // When answers are shown, a table placeholder stands in for a missing entry or an
            // empty Answer. Hiding answers also moves the word to the left and centers it
            // vertically, and only a later call with answers shown changes that back.
            if (AppHost.hhv().hhx().rollerStyle.showAnswer)
            {
                if (myWord != null)
                {
                    answerText.Text = (string.IsNullOrEmpty(myWord.Answer) ? StringTable.ut(-712834194) : myWord.Answer);
                }
                else
                {
                    answerText.Text = StringTable.ut(-712834194);
                }
            }
            else
            {
                answerText.Text = string.Empty;
                wordText.HorizontalAlignment = HorizontalAlignment.Left;
                wordText.VerticalAlignment = VerticalAlignment.Center;
            }
            if (AppHost.hhv().hhx().rollerStyle.showPhonetic)
            {
                if (myWord != null)
                {
                    // This uses a different table string from the one the audio choice uses; a
                    // match picks Ext1, otherwise Ext2.
                    bool isFirstSound = AppHost.hhv().hhx().basic.clickPlaySound == StringTable.ut(-712772743);
                    if (isFirstSound)
                    {
                        phoneticText.Text = string.Format(StringTable.ut(-712834403), myWord.Ext1);
                    }
                    else
                    {
                        phoneticText.Text = string.Format(StringTable.ut(-712834403), myWord.Ext2);
                    }
                }
                else
                {
                    phoneticText.Text = string.Empty;
                }
            }
            _isToolTip = AppHost.hhv().hhx().basic.rollerEndReview;
            _isAutoTrigger = AppHost.hhv().hhx().autoTrigger.enable;
            // A new list is built on each call, copying only operators and screenX with isTrigger
            // reset to false. Re-applying settings therefore never adds to the old list or shares
            // items with the configuration.
            _allTriggerWords = new List<TriggerItem>();
            foreach (TriggerItem trigger in AppHost.hhv().hhx().autoTrigger.triggers)
            {
                _allTriggerWords.Add(new TriggerItem
                {
                    isTrigger = false,
                    operators = trigger.operators,
                    screenX = trigger.screenX
                });
            }
            // A color set through SetBackgroundColor survives re-applying settings because the
            // configured background is skipped then.
            if (!_isCustomColor)
            {
                // The prefix test decides between a color and an image. For an image, the URI is a
                // table prefix followed by the configured value.
                bool isColor = AppHost.hhv().hhx().rollerStyle.background.StartsWith(StringTable.ut(-712777134));
                if (isColor)
                {
                    contentBorder.Background = ColorParser.HexColorConvert(AppHost.hhv().hhx().rollerStyle.background);
                }
                else
                {
                    // 图片
                    contentBorder.Background = new ImageBrush
                    {
                        ImageSource = new BitmapImage(new Uri(StringTable.ut(-712771629) + AppHost.hhv().hhx().rollerStyle.background, UriKind.RelativeOrAbsolute))
                    };
                }
            }
            wordText.Foreground = ColorParser.HexColorConvert(AppHost.hhv().hhx().rollerStyle.foreground);
            // The answer and phonetic texts share the word's foreground brush.
            answerText.Foreground = wordText.Foreground;
            phoneticText.Foreground = wordText.Foreground;
            this.Opacity = AppHost.hhv().hhx().rollerStyle.opacity;
            zoomTransform.ScaleX = AppHost.hhv().hhx().rollerStyle.zoom;
            zoomTransform.ScaleY = AppHost.hhv().hhx().rollerStyle.zoom;
            contentBorder.CornerRadius = new CornerRadius(AppHost.hhv().hhx().rollerStyle.cornerRadius);
            contentBorder.BorderThickness = new Thickness(AppHost.hhv().hhx().rollerStyle.border ? 1 : 0);
            answerText.Visibility = (AppHost.hhv().hhx().rollerStyle.showAnswer ? Visibility.Visible : Visibility.Collapsed);
            phoneticText.Visibility = (AppHost.hhv().hhx().rollerStyle.showPhonetic ? Visibility.Visible : Visibility.Collapsed);
            // Padding must split into at least four numeric parts, read as left, top, right and
            // bottom. Example: the parts 10, 5, 10, 5 give a left of 10, a top of 5, a right of 10
            // and a bottom of 5.
            padding = AppHost.hhv().hhx().rollerStyle.padding.Split(new string[]
            {
                StringTable.ut(-712780178)
            }, StringSplitOptions.RemoveEmptyEntries);
            contentBorder.Padding = new Thickness(int.Parse(padding[0]), int.Parse(padding[1]), int.Parse(padding[2]), int.Parse(padding[3]));
        }

        protected override void OnSizeChanged(double x, double y)
        {
            // x and y are hit-tested against the popup view, which is shown first, to find the
            // interval under them.
            AppHost.hhv().hii().ShowPopupView();
            ReviewInterval interval = AppHost.hhv().hii().HitTestPopupView(x, y);
            // With nothing hit, the old interval gets dwh(false); it gets it again below if hmi()
            // is still true.
            if (interval == null && _progress != null)
            {
                _progress.dwh(false);
            }
            if (_progress != null)
            {
                // Staying on the same interval changes nothing.
                if (_progress.Equals(interval))
                {
                    return;
                }
                if (_progress.hmi())
                {
                    _progress.dwh(false);
                }
            }
            _progress = interval;
            if (_progress != null)
            {
                _progress.dwh(true);
            }
        }

        /// <summary>
        /// A value is committed only when an interval is held and its hmi() is true. A Minute of -1
        /// refreshes the schedule. A plan without a ReviewId is marked reviewed with that many
        /// minutes. Otherwise the tracked plan's ReviewTime is set directly and saved.
        /// </summary>
        protected override void OnDismissed()
        {
            AppHost.hhv().hii().HidePopupView();
            if (_progress != null && _progress.hmi())
            {
                _progress.dwh(false);
                UserWordService service = new UserWordService();
                DbSession session = AppHost.hhv().hio();
                // The fade-out starts before the database writes; its callback removes the card.
                FadeOut(new FenvaVio.Plug.CallBack(OnReviewSubmitted));
                if (_progress.Minute == -1)
                {
                    service.RefreshReviewSchedule(AppHost.hhv().hio(), Plan.UserWordId);
                    AppHost.hhv().hii().ShowToast(string.Format(StringTable.ut(-712834415), Plan.Word), (Brush)null);
                }
                else
                {
                    if (string.IsNullOrEmpty(Plan.ReviewId))
                    {
                        // The toast appears only when the service returns a plan.
                        ReviewPlan reviewPlan = service.MarkReviewed(session, Plan.UserWordId, _progress.Minute);
                        if (reviewPlan != null)
                        {
                            AppHost.hhv().hii().ShowToast(string.Format(StringTable.ut(-712834400), Plan.Word, reviewPlan.NextReviewTime), (Brush)null);
                        }
                    }
                    else
                    {
                        session.TrackEntity(Plan);
                        // Example: at 10:00 with Minute 30, ReviewTime becomes 10:30. The toast
                        // after it shows Plan.NextReviewTime.
                        Plan.ReviewTime = new DateTime?(DateTime.Now.AddMinutes(_progress.Minute));
                        session.Update(Plan);
                        AppHost.hhv().hii().ShowToast(string.Format(StringTable.ut(-712834400), Plan.Word, Plan.NextReviewTime), (Brush)null);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the shared mind map panel and the context menu, but leaves the tips and the word
        /// text alone.
        /// </summary>
        protected override void HideRoller()
        {
            MindMapPanel panel = AppHost.hhv().hii().GetNotifier();
            panel.Visibility = System.Windows.Visibility.Collapsed;
            AppHost.hhv().hii().HideContextMenu();
        }

        /// <summary>
        /// A single yellow shadow with no depth and a blur of 20 is made on first use and reused;
        /// turning the glow off removes the effect.
        /// </summary>
        public void SetGlow(bool glow)
        {
            if (glow)
            {
                if (_border == null)
                {
                    _border = new System.Windows.Media.Effects.DropShadowEffect();
                    _border.Color = Color.FromRgb(255, 255, 0);
                    _border.Direction = 100d;
                    _border.ShadowDepth = 0d;
                    _border.BlurRadius = 20d;
                }
                this.contentBorder.Effect = _border;
            }
            else
            {
                this.contentBorder.Effect = null;
            }
        }

        public void ShowHint()
        {
            hintBorder.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Paging needs at least two entries and runs at most once every 300 ms. A negative Delta
        /// moves forward and any other Delta moves back, with the index bounded at both ends.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            if (myMinds == null || myMinds.Count < 2)
            {
                return;
            }
            double elapsed = System.DateTime.Now.Subtract(_nextTime).TotalMilliseconds;
            if (elapsed < 300)
            {
                System.Console.WriteLine(StringTable.ut(-712834332) + elapsed.ToString());
                return;
            }
            MindMapPanel panel = AppHost.hhv().hii().GetNotifier();
            if (e.Delta < 0)
            {
                if (_addDay < myMinds.Count - 1)
                {
                    this._addDay++;
                    MyResLibraryItem myResLibraryItem = myMinds[_addDay];
                    // An entry with an empty Mind still moves the index, but the previous map
                    // stays on screen.
                    if (!string.IsNullOrEmpty(myResLibraryItem.Mind))
                    {
                        JObject JS = JObject.Parse(myResLibraryItem.Mind);
                        panel.SetReadOnly(true);
                        panel.Render(JS, null);
                        panel.Visibility = System.Windows.Visibility.Visible;
                        AppHost.hhv().hii().UpdateContextDots(this, _addDay > 0, _addDay < myMinds.Count - 1);
                    }
                }
            }
            else
            {
                if (_addDay > 0)
                {
                    this._addDay--;
                    MyResLibraryItem myResLibraryItem = myMinds[_addDay];
                    if (!string.IsNullOrEmpty(myResLibraryItem.Mind))
                    {
                        JObject JS = JObject.Parse(myResLibraryItem.Mind);
                        panel.SetReadOnly(true);
                        panel.Render(JS, null);
                        panel.Visibility = System.Windows.Visibility.Visible;
                        AppHost.hhv().hii().UpdateContextDots(this, _addDay > 0, _addDay < myMinds.Count - 1);
                    }
                }
            }
            // Updated even when the index was at a bound, so the 300 ms wait starts again.
            // Example: with 3 entries at index 2, scrolling down changes nothing but resets the
            // timer.
            _nextTime = System.DateTime.Now;
        }

        /// <summary>
        /// An empty color clears the custom flag and reruns all of ApplySettings, restoring the
        /// configured background. Any other value is parsed as hex and kept over later settings
        /// changes.
        /// </summary>
        public void SetBackgroundColor(string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                _isCustomColor = false;
                this.ApplySettings();
            }
            else
            {
                _isCustomColor = true;
                this.contentBorder.Background = ColorParser.HexColorConvert(color);
            }
        }


        #region 函数执行结果对应的事件
        /// <summary>
        /// Fade-out callback for the double-move path; removes the card through the host.
        /// </summary>
        private void OnReviewMarked()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }

        /// <summary>
        /// A result of 0 only hides the popup. Any other value marks the word with 0 minutes, fades
        /// the card out and toasts the next review time. The chosen value itself is not passed to
        /// MarkReviewed.
        /// </summary>
        private void OnIntervalChosen(int seconds)
        {
            AppHost.hhv().hii().HidePopupWindow();
            if (seconds == 0)
            {
                return;
            }
            UserWordService service = new UserWordService();
            ReviewPlan reviewPlan = service.MarkReviewed(AppHost.hhv().hio(), Plan.UserWordId, 0);
            this.FadeOut(new FenvaVio.Plug.CallBack(this.OnIntervalMarked));
            if (reviewPlan != null)
            {
                AppHost.hhv().hii().ShowToast(string.Format(StringTable.ut(-712789304), Plan.Word, reviewPlan.NextReviewTime), (Brush)null);
            }
        }

        /// <summary>
        /// Fade-out callback for the popup-interval path.
        /// </summary>
        private void OnIntervalMarked()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }

        /// <summary>
        /// Fade-out callback from OnRollerClosed after a double-move review.
        /// </summary>
        private void OnHideMarked()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }

        /// <summary>
        /// Fade-out callback for the interval committed in OnDismissed.
        /// </summary>
        private void OnReviewSubmitted()
        {
            AppHost.hhv().hii().DelWordEle(this);
        }

        #endregion
        #endregion
    }
}
