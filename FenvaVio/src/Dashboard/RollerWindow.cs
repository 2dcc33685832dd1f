/*
 * Hosts a full-screen WPF canvas where review words, notebook words and chat bubbles scroll, and
 * serves as the IRollerHost that rollers call back into. After loading, one loop keeps building
 * batches of ReviewPopup2 rollers from notebooks and from due review plans. It waits until the
 * roller list is empty before each batch and places the rollers on join points on the UI thread.
 * Meanwhile a background thread steps every roller and deletes the finished ones. The roller list,
 * joinPoints, the selected winRoller and the rollingPause flag are shared across these paths.
 * Mouse slots, throttled JSON commands and the review popup select, speak, reschedule or remove
 * the selected roller, and toasts, tips and panels report the outcome.
 */
using Chloe;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Chat;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dashboard
{
    /// <summary>
    /// 滚动桌面
    /// </summary>
    public sealed partial class RollerWindow : Window, IRollerHost
    {
        //-----------------------------------------------------------------------------
        // 字段
        //-----------------------------------------------------------------------------
        #region

        public bool StopRequested = false;
        /// <summary>
        /// Every item now moving on the canvas. MoveRollers steps it each tick, and DelWordEle and
        /// the Add/Remove methods keep it in step with RollerCanvas. Both loaders wait until it is
        /// empty before placing a new batch.
        /// </summary>
        private List<IRoller> roller = new List<IRoller>();
        /// <summary>
        /// ReviewPopup2 rollers placed by PlaceRollers. SelectNextRoller and SelectPreviousRoller
        /// do nothing while it is empty, and HideOtherWordRollers and ShowAllWordRollers act on it.
        /// </summary>
        private List<ReviewPopup2> canvasWord = new List<ReviewPopup2>();
        private List<WordRoller> canvasWordFiveLine = new List<WordRoller>();
        private List<ReviewPage> canvasWordLearning = new List<ReviewPage>();
        private List<DictCardView2> canvasWordLearning2 = new List<DictCardView2>();
        private List<NoteRoller> instanceRollMsg = new List<NoteRoller>();
        private LayoutHelper layoutHelper = new LayoutHelper();
        private UserWordService reviewService = new UserWordService();
        /// <summary>
        /// Set by PauseRollerSpawning and cleared by ResumeRollerSpawning. While it is true,
        /// ThreadRollWord keeps sleeping but skips MoveRollers, so every roller stands still.
        /// </summary>
        private bool rollingPause = false;
        /// <summary>
        /// Review popup reused across calls. ShowPopupAt fills and shows it, and several handlers
        /// close it and resume rolling when it is already visible.
        /// </summary>
        private ReviewPopup BxMenu = null;
        private SearchHook searchHook = null;
        /// <summary>
        /// The selected ReviewPopup2, drawn with a glow; null means none is selected. The
        /// navigation, speak and review commands act on it.
        /// </summary>
        private ReviewPopup2 winRoller = null;
        /// <summary>
        /// Starts one day in the past so the first message passed to ShowRollerMessage is never
        /// dropped by its one-second throttle.
        /// </summary>
        private DateTime lastMessageTime = DateTime.Now.AddDays(-1d);
        /// <summary>
        /// Mirrors whether bit 32 at window-long index -20 is set. CloseButton_Click and
        /// ToggleClickThrough write it, and IsClickThrough reads it.
        /// </summary>
        private bool startTranslation = false;
        /// <summary>
        /// Points from layoutHelper.aus for the review area. Each holds in ListElement the rollers
        /// placed from it, in placing order, and that order is what SelectNextRoller walks.
        /// </summary>
        private List<JoinPoint> joinPoints = new List<JoinPoint>();
        /// <summary>
        /// File time of the last accepted BxTips click, in 100-nanosecond units, used to ignore
        /// quick repeats.
        /// </summary>
        private long lasttimestamp = 0L;
        private DimOverlay BxTuling = null;
        #endregion

        //-----------------------------------------------------------------------------
        // 构造函数
        //-----------------------------------------------------------------------------
        #region 构造函数
        public RollerWindow()
        {
            InitializeComponent();
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 页面加载
        //-----------------------------------------------------------------------------
        #region 页面加载
        private void OnLoadInstance(object sender, RoutedEventArgs e)
        {
            // The loader loop is handed to UiDispatcher.Async, while rolling gets its own
            // background thread, which does not keep the process alive once the window closes.
            UiDispatcher.Async(new ThreadStart(ThreadLoadWindow));

            Thread th = new Thread(ThreadRollWord);
            th.IsBackground = true;
            th.Start();

            // Topmost follows the config flag basic.danmakuTopmost. Each panel is centred by
            // subtracting half its width from half the window width; a 1920-wide window and a
            // 400-wide PopupView give left 760.
            this.Topmost = AppHost.hhv().hhx().basic.danmakuTopmost;
            double left = this.ActualWidth / 2 - PopupView.ActualWidth / 2;
            PopupView.SetValue(Canvas.LeftProperty, left);
            left = this.ActualWidth / 2 - SidePanelView.ActualWidth / 2;
            SidePanelView.SetValue(Canvas.LeftProperty, left);

            Console.WriteLine("屏幕宽度" + this.ActualWidth.ToString() + ",    高度:" + this.ActualHeight.ToString());
            // BxMenu is shown once at 0.01 opacity and hidden at once, so its window exists and
            // has measured ActualWidth and ActualHeight before ShowPopupAt reads them for its edge
            // checks. Opacity then returns to 1 for real use.
            BxMenu = new ReviewPopup();
            BxMenu.Opacity = 0.01;
            BxMenu.Show();
            BxMenu.Hide();
            BxMenu.Opacity = 1;

            // The three clickable slots appear only when the config enables them.
            if (AppHost.hhv().hhx().basic.enableBluetoothRing)
            {
                SetSlotsVisible(true);
            }
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 窗口绑定事件
        //-----------------------------------------------------------------------------
        #region 窗口绑定事件
        private void OnLoadWinControls()
        {
            // Slot positions are fixed fractions of the primary screen. On a 1920x1080 screen all
            // three sit at left 963, with tops 221, 543 and 868.
            double primaryWid = System.Windows.SystemParameters.PrimaryScreenWidth * 0.5015625;
            double primaryHei1 = System.Windows.SystemParameters.PrimaryScreenHeight * 0.2046296296296296;
            double primaryHei2 = System.Windows.SystemParameters.PrimaryScreenHeight * 0.5027777777777778;
            double primaryHei3 = System.Windows.SystemParameters.PrimaryScreenHeight * 0.8037037037037037;

            SlotBorderOne.SetValue(Canvas.LeftProperty, primaryWid);
            SlotBorderTwo.SetValue(Canvas.LeftProperty, primaryWid);
            SlotBorderThree.SetValue(Canvas.LeftProperty, primaryWid);
            SlotBorderOne.SetValue(Canvas.TopProperty, primaryHei1);
            SlotBorderTwo.SetValue(Canvas.TopProperty, primaryHei2);
            SlotBorderThree.SetValue(Canvas.TopProperty, primaryHei3);
            SlotBorderOne.Visibility = Visibility.Visible;
            SlotBorderTwo.Visibility = Visibility.Visible;
            SlotBorderThree.Visibility = Visibility.Visible;
            // Each handler is removed before it is added, so calling this again through
            // SetSlotsVisible(true) never attaches a handler twice.
            SlotBorderOne.MouseDown -= BxSettingTips_MouseDown;
            SlotBorderThree.MouseDown -= BxReading_MouseDown;
            SlotBorderTwo.MouseDown -= BxTips_MouseDown;
            SlotBorderOne.MouseDown += BxSettingTips_MouseDown;
            SlotBorderThree.MouseDown += BxReading_MouseDown;
            SlotBorderTwo.MouseDown += BxTips_MouseDown;
        }

        private void BxTips_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // ToFileTime counts 100-nanosecond units, so 1030024 is about 0.103 seconds. A click
            // sooner than that after the last accepted one is ignored and does not move
            // lasttimestamp. Accepted clicks speak the selected word.
            long ttt = DateTime.Now.ToFileTime() - lasttimestamp;
            if (ttt < 1030024)
            {
                // no care
            }
            else
            {
                lasttimestamp = DateTime.Now.ToFileTime();
                ActivateActiveRoller();
            }
        }

        private void BxSettingTips_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it bubbling to the canvas under the slot. This slot
            // either closes an open popup and resumes rolling, or opens the popup for the selected
            // roller.
            e.Handled = true;
            if (BxMenu != null && BxMenu.Visibility == Visibility.Visible)
            {
                BxMenu.CompleteAndClose();
                ResumeRollerSpawning();
            }
            else
            {
                ShowActiveRollerPopup();
            }
        }

        private void BxReading_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // This slot closes an open popup and resumes rolling, or otherwise moves the selection
            // to the next roller.
            e.Handled = true;
            if (BxMenu != null && BxMenu.Visibility == Visibility.Visible)
            {
                BxMenu.CompleteAndClose();
                ResumeRollerSpawning();
            }
            else
            {
                SelectNextRoller();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            IntPtr v = new WindowInteropHelper(this).Handle;
            // Reads the value at index -20, ORs in bit 32 and writes it back. ToggleClickThrough
            // makes the same change when switching on, and shares the state.
            uint v2 = WindowTools.GetWindowLong(v, -20);
            WindowTools.SetWindowLong(v, -20, v2 | 32u);
            // Setting the flag keeps IsClickThrough and the next ToggleClickThrough in step with
            // the bit just set.
            startTranslation = true;
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 选择单词
        //-----------------------------------------------------------------------------
        #region 选择单词
        public void SelectNextRoller()
        {
            // Traced with points A=[r1,r2] and B=[r3]. From no selection it picks r1, and from r1
            // it moves to r2. From r2, the last of A, it sets takeNext and takes r3. From r3
            // nothing follows, so the selection is cleared and the recursive call wraps back to
            // r1.
            if (canvasWord.Count == 0)
            {
                return;
            }
            // The old selection loses its glow before any new one is chosen.
            if (winRoller != null)
            {
                winRoller.SetGlow(false);
            }
            if (winRoller == null)
            {
                foreach (JoinPoint point in joinPoints)
                {
                    // Takes the first element of the first non-empty point. Elements are treated
                    // as ReviewPopup2s, and only PlaceRollers adds to these lists.
                    foreach (object element in (List<object>)point.ListElement)
                    {
                        winRoller = element as ReviewPopup2;
                        winRoller.SetGlow(true);
                        return;
                    }
                }
            }
            else
            {
                bool takeNext = false;
                foreach (JoinPoint point in joinPoints)
                {
                    List<object> elements = (List<object>)point.ListElement;
                    int index = 0;
                    foreach (object element in elements)
                    {
                        if (takeNext)
                        {
                            winRoller = element as ReviewPopup2;
                            winRoller.SetGlow(true);
                            return;
                        }
                        if (element.Equals(winRoller))
                        {
                            // When the match is last in its point, break leaves this point and
                            // takeNext makes the first element of the next non-empty point the
                            // choice.
                            if (index == elements.Count - 1)
                            {
                                takeNext = true;
                                break;
                            }
                            winRoller = elements[index + 1] as ReviewPopup2;
                            winRoller.SetGlow(true);
                            return;
                        }
                        index++;
                    }
                }
                // Reached when the selection was the very last element or is in no point at all.
                // Clearing it lets the recursive call start again from the first element, and that
                // call ends because winRoller is then null.
                winRoller = null;
                SelectNextRoller();
            }
        }

        public void SelectPreviousRoller()
        {
            // Mirror of SelectNextRoller, walking points and elements from the end. With no
            // selection it picks the last element of the last non-empty point. From the first
            // element of a point it moves to the last element of an earlier non-empty point.
            if (canvasWord.Count == 0)
            {
                return;
            }
            if (winRoller != null)
            {
                winRoller.SetGlow(false);
            }
            if (winRoller == null)
            {
                for (int i = joinPoints.Count - 1; i > -1; i--)
                {
                    List<object> elements = (List<object>)joinPoints[i].ListElement;
                    for (int j = elements.Count - 1; j > -1; j--)
                    {
                        winRoller = elements[j] as ReviewPopup2;
                        winRoller.SetGlow(true);
                        return;
                    }
                }
            }
            else
            {
                bool takePrevious = false;
                for (int i = joinPoints.Count - 1; i > -1; i--)
                {
                    List<object> elements = (List<object>)joinPoints[i].ListElement;
                    for (int j = elements.Count - 1; j > -1; j--)
                    {
                        if (takePrevious)
                        {
                            winRoller = elements[j] as ReviewPopup2;
                            winRoller.SetGlow(true);
                            return;
                        }
                        if (elements[j].Equals(winRoller))
                        {
                            // First in this point: takePrevious hands the choice to the last
                            // element of an earlier point.
                            if (j == 0)
                            {
                                takePrevious = true;
                                break;
                            }
                            winRoller = elements[j - 1] as ReviewPopup2;
                            winRoller.SetGlow(true);
                            return;
                        }
                    }
                }
                // Clearing the selection lets the recursive call wrap round to the very last
                // element.
                winRoller = null;
                SelectPreviousRoller();
            }
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 主逻辑
        //-----------------------------------------------------------------------------
        #region 主逻辑
        private void ThreadLoadWindow()
        {
            // Runs until StopRequested is set. Each pass loads a notebook round and then a
            // review-plan round. An exception in either is shown in a message box without stopping
            // the other round or the loop.
            while (!StopRequested)
            {
                // While AppHost.hhv().hid().isVip is false nothing loads, and the check repeats
                // every five seconds.
                if (!AppHost.hhv().hid().isVip)
                {
                    Thread.Sleep(5000);
                    continue;
                }
                try
                {
                    ThreadLoadReviewWord();
                }
                catch (Exception ee)
                {
                    MessageBox.Show("小牛词典读取背诵滚动句子出错：" + ee.Message + "\r\n" + ee.StackTrace);
                }
                try
                {
                    ThreadLoadReviewPlan();
                }
                catch (Exception ee)
                {
                    MessageBox.Show("小牛词典读取背诵滚动单词出错：" + ee.Message + "\r\n" + ee.StackTrace);
                }
            }
        }

        private void ThreadLoadReviewWord()
        {
            // Waits, checking once a second, until every roller on screen has gone, so one batch
            // never overlaps the previous one.
            while (roller.Count > 0)
            {
                Thread.Sleep(1000);
            }
            using (DbSession db = new DbSession(ConnectionFactory.auc()))
            {
                // Only notebooks marked for review are loaded, oldest first. With none, the method
                // sleeps five seconds and returns so the outer loop tries again.
                List<MyNoteBook> list2 = db.Query<MyNoteBook>().Where(t => t.IsReview == true).OrderBy(t => t.CreateTime).ToList();
                if (list2.Count == 0)
                {
                    Thread.Sleep(5000);
                    return;
                }
                //先删除上次生成的单词 再重新生成
                if (joinPoints != null)
                {
                    // Empties each old point's element list before a fresh set of points replaces
                    // them, so the old lists no longer hold the previous batch's rollers.
                    foreach (JoinPoint item in joinPoints)
                    {
                        ((List<object>)item.ListElement).Clear();
                    }
                }
                joinPoints = layoutHelper.aus(AppHost.hhv().hhx().rollerAreas.reviewdict);

                foreach (MyNoteBook item2 in list2)
                {
                    NoteBookHolder noteHolder = new NoteBookHolder();
                    noteHolder.owner = this;
                    noteHolder.noteBook = item2;
                    ReviewWordState state = new ReviewWordState();
                    state.noteHolder = noteHolder;
                    // Waits again before each notebook, so notebooks roll one after another.
                    while (roller.Count > 0)
                    {
                        Thread.Sleep(1000);
                    }

                    state.today = DateTime.Now.Date;
                    // Counts words added to this notebook since midnight. Once that count reaches
                    // DayLearnTarget the notebook is skipped; a null target is read as 0, so such
                    // a notebook is always skipped.
                    int num = db.Query<UserWord>().Where(x => x.NoteId == state.noteHolder.noteBook.NoteId && x.AddTime >= state.today).Count();
                    if (num >= state.noteHolder.noteBook.DayLearnTarget.GetValueOrDefault())
                    {
                        continue;
                    }
                    // The budget is the configured limitUserDict, capped by what remains of
                    // today's target and never below 0. With target 15, 10 added today and limit
                    // 20, the remainder is 5, so limit becomes 5.
                    int num2 = state.noteHolder.noteBook.DayLearnTarget.GetValueOrDefault() - num;
                    var list3 = db.Query<UserWord>().Where(x => x.NoteId == state.noteHolder.noteBook.NoteId);

                    int limit = AppHost.hhv().hhx().basic.limitUserDict;
                    if (limit > num2)
                    {
                        limit = num2;
                    }
                    if (limit < 0)
                    {
                        limit = 0;
                    }
                    // ReviewSeq picks the order. Value 1 passes up to 1000 unreviewed ids with the
                    // limit to ChoiceBuilder.aih and takes those. Value 2 runs a stored SQL query
                    // with NoteId and limit as parameters, and 3 takes the shortest unreviewed
                    // words first. Any other value takes unreviewed words in query order.
                    if (state.noteHolder.noteBook.ReviewSeq == 1)
                    {
                        List<string> keys = db.Query<UserWord>().Where(x => x.NoteId == state.noteHolder.noteBook.NoteId && x.ReviewCount == 0).Select(x => x.UserWordId).Take(1000).ToList();
                        keys = ChoiceBuilder.aih(keys, limit, string.Empty);
                        list3 = list3.Where(x => keys.Contains(x.UserWordId));
                        state.words = list3.Where(x => x.ReviewCount == 0).Take(limit).ToList();
                    }
                    else if (state.noteHolder.noteBook.ReviewSeq == 2)
                    {
                        string sql = Localizer.ut(-712833040);
                        DbParam[] parameters = new DbParam[]
                        {
                            new DbParam(Localizer.ut(-712778010), state.noteHolder.noteBook.NoteId),
                            new DbParam(Localizer.ut(-712801263), limit)
                        };
                        state.words = db.SqlQuery<UserWord>(sql, parameters).ToList();
                    }
                    else if (state.noteHolder.noteBook.ReviewSeq == 3)
                    {
                        state.words = list3.Where(x => x.ReviewCount == 0).OrderBy(x => x.Word.Length).Take(limit).ToList();
                    }
                    else
                    {
                        state.words = list3.Where(x => x.ReviewCount == 0).Take(limit).ToList();
                    }
                    // A notebook with nothing to place is skipped without the wait below.
                    if (state.words.Count == 0)
                    {
                        continue;
                    }

                    // index starts the numbering of the placed rollers. ffg runs on the UI thread
                    // through the synchronous Invoke, and this thread then waits waitNextSecond
                    // seconds before the next notebook.
                    state.index = 0;
                    state.random = new Random(DateTime.Now.Millisecond);
                    this.Dispatcher.Invoke(new ThreadStart(state.ffg), new object[0]);
                    Thread.Sleep(AppHost.hhv().hhx().basic.waitNextSecond * 1000); //等待开始下一次滚动单词
                }
            }
        }

        private void ThreadLoadReviewPlan()
        {
            // The batch state gathers the due plans and their words on this thread and is then
            // handed to the UI thread, where PlaceRollers creates the rollers.
            ReviewBatchState state = new ReviewBatchState();
            state.owner = this;
            while (roller.Count > 0)
            {
                Thread.Sleep(1000);
            }
            using (DbSession db = new DbSession(ConnectionFactory.auc()))
            {
                // The query text is built from stored parts around today's date, formatted with a
                // stored pattern. With no rows the method sleeps five seconds and returns.
                string sql = Localizer.ut(-712833170) + DateTime.Now.ToString(Localizer.ut(-712782428)) + Localizer.ut(-712833485);
                List<ReviewPlan> list2 = db.SqlQuery<ReviewPlan>(sql, (DbParam[])null).ToList();
                if (list2.Count == 0)
                {
                    Thread.Sleep(5000);
                    return;
                }
                // At most limitUserDict plans are placed. Their word ids select the matching
                // UserWord rows, whose StyleConfig PlaceRollers applies, and the same ids go to
                // reviewService.agw.
                state.plans = list2.Take(AppHost.hhv().hhx().basic.limitUserDict).ToList();
                state.words = state.plans.Select(x => x.UserWordId).ToList();
                state.userWords = db.Query<UserWord>().Where(x => state.words.Contains(x.UserWordId)).ToList();
                reviewService.agw(db, state.words);
                //先删除上次生成的单词 再重新生成
                if (joinPoints != null)
                {
                    foreach (JoinPoint item in joinPoints)
                    {
                        ((List<object>)item.ListElement).Clear();
                    }
                }
                // Fresh points replace the emptied ones before placing, since PlaceRollers picks
                // from joinPoints.
                joinPoints = layoutHelper.aus(AppHost.hhv().hhx().rollerAreas.reviewdict);
                state.randomizer = new Random(DateTime.Now.Millisecond);
                // counter starts at 0, so the rollers are numbered 1, 2, 3 and so on in plan
                // order.
                state.counter = 0;
                this.Dispatcher.Invoke(new ThreadStart(state.PlaceRollers), new object[0]);
                Thread.Sleep(AppHost.hhv().hhx().basic.waitNextSecond * 1000); //等待开始下一次滚动单词
            }
        }

        private readonly Random rd1 = new Random();

        private JoinPoint TsGetNextPoint()
        {
            // Precondition: joinPoints must not be empty. With zero points Next(0, 0) returns 0
            // and the indexer throws. One generator serves every call, so a batch spreads over the points.
            var idx = rd1.Next(0, joinPoints.Count);
            JoinPoint point = joinPoints[idx];
            return point;
        }

        #region 滚动模块 (原理:滚动所有垂直线,其它自动移动)
        private void ThreadRollWord()
        {
            while (true)
            {
                // The sleep shortens as rollerSpeed grows. A speed of 0.3 gives 71 - 30 = 41 ms,
                // while 0.1 gives 61, which is capped to 50 ms.
                double speed = AppHost.hhv().hhx().basic.rollerSpeed * 100;
                speed = 71 - speed;
                if (speed > 50)
                {
                    speed = 50;
                }
                Thread.Sleep((int)speed);

                // While paused the loop keeps ticking but moves nothing.
                if (rollingPause)
                {
                    continue;
                }

                // Invoke is synchronous, so the next sleep starts only after every roller has
                // moved on the UI thread.
                this.Dispatcher.Invoke(new ThreadStart(MoveRollers), new object[0]);
            }
        }

        private void MoveRollers()
        {
            // Walks the list from the end because DelWordEle removes finished items from roller
            // during the walk. Going backwards keeps the indices still to be visited valid.
            int idx = roller.Count - 1;
            while (idx > -1)
            {
                IRoller item = roller[idx];
                bool flag9 = item.IsRollEnd();
                if (flag9)
                {
                    DelWordEle(item as FloatWindowBase);
                    item = null;
                }
                else
                {
                    item.Move();
                }
                idx--;
            }
        }
        #endregion

        #endregion

        //-----------------------------------------------------------------------------
        // IRollerHost
        //-----------------------------------------------------------------------------
        #region IRollerHost成员

        /// <summary>
        /// 暂停所有滚动元素
        /// </summary>
        public void PauseRollerSpawning()
        {
            rollingPause = true;
        }

        /// <summary>
        /// 重启所有滚动元素
        /// </summary>
        public void ResumeRollerSpawning()
        {
            rollingPause = false;
        }

        public void ShowPlanRoller(ReviewPlan style)
        {
            // The default interval is 30 minutes.
            ShowPlanRollerFor(style, 30);
        }

        public void ShowPlanRollerFor(ReviewPlan style, int timeout)
        {
            // As a review roller dropped on an interval: -1 rebuilds the schedule, a plan without
            // ReviewId marks the word, otherwise the plan row is moved to now + timeout minutes.
            DbSession db = AppHost.hhv().hio();
            if (timeout == -1)
            {
                reviewService.RefreshReviewSchedule(db, style.UserWordId);
                ShowToast(string.Format(Localizer.ut(-712834415), style.Word), null);
            }
            else if (string.IsNullOrEmpty(style.ReviewId))
            {
                ReviewPlan plan = reviewService.MarkReviewed(db, style.UserWordId, timeout);
                if (plan != null)
                {
                    ShowToast(string.Format(Localizer.ut(-712834400), style.Word, plan.NextReviewTime), null);
                }
            }
            else
            {
                // The plan row is tracked by the session before its ReviewTime is changed and then
                // written back with Update. The toast reports its NextReviewTime.
                db.TrackEntity(style);
                style.ReviewTime = DateTime.Now.AddMinutes(timeout);
                db.Update(style);
                ShowToast(string.Format(Localizer.ut(-712834400), style.Word, style.NextReviewTime), null);
            }
        }

        public void ShowWordRoller(ReviewPopup2 element)
        {
            // While the review popup is open, any roller click closes it and resumes rolling.
            // Otherwise the roller's GetLocation is called and its result is not used.
            if (this.BxMenu != null && this.BxMenu.Visibility == Visibility.Visible)
            {
                BxMenu.CompleteAndClose();
                ResumeRollerSpawning();
            }
            else
            {
                element.GetLocation();
            }
        }

        public void ShowCanvasToast(FloatWindowBase element, string text, Brush color = null)
        {
            // The toast appears at the element's left edge, 10 px below its bottom, in dark red
            // unless a brush is given. It fades from full to zero opacity over four seconds, and
            // then PanelMsg_Completed collapses it.
            double primaryTop = (double)element.GetValue(Canvas.TopProperty);
            double primaryLeft = (double)element.GetValue(Canvas.LeftProperty);

            ToastText.Text = text;
            if (color == null)
            {
                color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#850045"));
            }
            ToastBorder.SetValue(Canvas.LeftProperty, primaryLeft);
            ToastBorder.SetValue(Canvas.TopProperty, primaryTop + element.ActualHeight + 10);
            ToastBorder.Visibility = Visibility.Visible;
            ToastBorder.Background = color;
            var animation = new DoubleAnimation(1, 0, TimeSpan.Parse("0:0:4"));
            animation.Completed += PanelMsg_Completed;
            ToastBorder.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public void ShowToast(string text, Brush color = null)
        {
            // Nothing shows when the config turns toasts off.
            if (!AppHost.hhv().hhx().basic.showToast)
            {
                return;
            }
            ToastText.Text = text;
            ToastText.Text = text;
            if (color == null)
            {
                color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0098c0"));
            }
            // The border is made visible at low opacity and laid out first so its ActualWidth is
            // measured, and only then centred 250 px above the window bottom. A 1920-wide window
            // and a 300-wide toast give left 810.
            ToastBorder.Opacity = 0.1;
            ToastBorder.Visibility = Visibility.Visible;
            ToastBorder.UpdateLayout();
            double primaryTop = this.ActualHeight - 250;
            double primaryLeft = this.ActualWidth / 2 - ToastBorder.ActualWidth / 2;
            ToastBorder.SetValue(Canvas.LeftProperty, primaryLeft);
            ToastBorder.SetValue(Canvas.TopProperty, primaryTop);
            ToastBorder.Opacity = 1;
            ToastBorder.Background = color;
            // Fades over four seconds, after which CenterPanel1_Completed collapses it and
            // restores its opacity for the next toast.
            var animation = new DoubleAnimation(1, 0, TimeSpan.Parse("0:0:4"));
            animation.Completed += CenterPanel1_Completed;
            ToastBorder.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public void ShowTip(string text)
        {
            if (!AppHost.hhv().hhx().basic.showToast)
            {
                return;
            }
            // Uses the same measuring and centring as ShowToast, but 150 px above the bottom and
            // fading over 9.5 seconds.
            TipText.Text = text;
            TipBorder.Opacity = 0.1;
            TipBorder.Visibility = Visibility.Visible;
            TipBorder.UpdateLayout();
            double primaryTop = this.ActualHeight - 150;
            double primaryLeft = this.ActualWidth / 2 - TipBorder.ActualWidth / 2;
            TipBorder.SetValue(Canvas.LeftProperty, primaryLeft);
            TipBorder.SetValue(Canvas.TopProperty, primaryTop);
            TipBorder.Opacity = 1;
            var animation = new DoubleAnimation(1, 0, TimeSpan.Parse("0:0:9.5"));
            animation.Completed += CenterPanel2_Completed;
            TipBorder.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public void ShowBottomTips(JObject jObj, string no)
        {
            if (!AppHost.hhv().hhx().basic.showBottomTip)
            {
                return;
            }

            TipItem ctrlotate2;
            //底部栏显示笔记
            JArray demoNodeIds = jObj["NoteContent"] as JArray;
            if (demoNodeIds != null && demoNodeIds.Count != 0)
            {
                BottomTipPanel.Children.Clear();
                foreach (JToken nodeId in demoNodeIds)
                {
                    ctrlotate2 = new TipItem();
                    ctrlotate2.Foreground = System.Windows.Media.Brushes.White;
                    ctrlotate2.FontSize = 20;
                    ctrlotate2.Text = nodeId.ToString();
                    ctrlotate2.Word = no;
                    BottomTipPanel.Children.Add(ctrlotate2);
                }

                BottomTipBorder.Opacity = 0.1;
                BottomTipBorder.Visibility = Visibility.Visible;
                BottomTipBorder.UpdateLayout();
                // The bar is centred on the primary screen width, and the whole JSON object is
                // kept in Tag for GetNotePanelTag.
                double left = (SystemParameters.PrimaryScreenWidth - BottomTipBorder.ActualWidth) / 2;
                BottomTipBorder.SetValue(Canvas.LeftProperty, left);
                BottomTipBorder.Opacity = 0.8;
                BottomTipBorder.Tag = jObj;
            }
        }

        public void HideBottomTips()
        {
            BottomTipBorder.Visibility = Visibility.Hidden;
        }

        public JObject GetNotePanelTag()
        {
            // Returns the stored object only while the bar is visible, and null otherwise.
            if (BottomTipBorder.Visibility != Visibility.Visible)
            {
                return null;
            }
            return BottomTipBorder.Tag as JObject;
        }

        public void ShowPopupAt(ReviewPlan style, Point location, CallBackInt timeOut = null)
        {
            // Rolling pauses while the popup is open; the callers that close it resume rolling.
            PauseRollerSpawning();
            if (BxMenu == null)
            {
                BxMenu = new ReviewPopup();
            }
            BxMenu.Opacity = 0.01;
            BxMenu.SetCallback(timeOut);
            // Flips the popup to the other side of the point when it would cross the screen's
            // right or bottom edge. With X 1800 and a 300-wide popup on a 1920 screen, 2100 ≥
            // 1920, so X becomes 1800 - 300 - 10 = 1490.
            if (location.X + BxMenu.ActualWidth >= System.Windows.SystemParameters.PrimaryScreenWidth)
            {
                location.X = location.X - BxMenu.ActualWidth - 10;
            }
            if (location.Y + BxMenu.ActualHeight >= System.Windows.SystemParameters.PrimaryScreenHeight)
            {
                location.Y = location.Y - BxMenu.ActualHeight - 10;
            }
            BxMenu.Left = location.X;
            BxMenu.Top = location.Y;
            BxMenu.ShowReviewPlan(style);
            BxMenu.Opacity = 1;
            BxMenu.Show();
        }

        public void FocusRollerById(int id)
        {
            // Finds the first ReviewPopup2 whose GetReviewStage equals id and hands it to
            // ShowWordRoller. Other roller kinds are skipped.
            foreach (IRoller item in roller)
            {
                if (item is ReviewPopup2)
                {
                    ReviewPopup2 wordRoller = item as ReviewPopup2;
                    if (wordRoller.GetReviewStage() == id)
                    {
                        ShowWordRoller(wordRoller);
                        break;
                    }
                }
            }
        }

        public ReviewPopup2 FindRollerById(int id)
        {
            // Same search as FocusRollerById, but returns the roller, or null when none matches.
            foreach (IRoller item in roller)
            {
                if (item is ReviewPopup2)
                {
                    ReviewPopup2 wordRoller = item as ReviewPopup2;
                    if (wordRoller.GetReviewStage() == id)
                    {
                        return wordRoller;
                    }
                }
            }
            return null;
        }

        public ReviewPopup2 FindRollerByWord(string word)
        {
            // An exact, case-sensitive match on the plan's word; GetCanvasNode is the
            // case-insensitive form.
            foreach (IRoller item in roller)
            {
                if (item is ReviewPopup2)
                {
                    ReviewPopup2 wordRoller = item as ReviewPopup2;
                    if (wordRoller.Plan.Word == word)
                    {
                        return wordRoller;
                    }
                }
            }
            return null;
        }

        public void AddUserWord(string userWordId)
        {
            reviewService.RefreshReviewSchedule(AppHost.hhv().hio(), userWordId);
        }

        public void AddWordFromRoller(ReviewPopup2 wordRoller)
        {
            // Reschedules the word and announces it, then removes the roller only after its
            // fade-out finishes.
            AddUserWord(wordRoller.Plan.UserWordId);
            string tishi = string.Format("已打开单词[{0}]", wordRoller.Plan.Word);
            ShowToast(tishi, null);
            wordRoller.FadeOut(new CallBack(() => DelWordEle((FloatWindowBase)wordRoller)));
        }

        public void RemoveRollerItem(FloatWindowBase element)
        {
            roller.Remove((IRoller)element);
        }

        public void AddRollerItem(FloatWindowBase element)
        {
            roller.Add((IRoller)element);
        }

        public void RemoveWordFromUserDict(ReviewPopup2 wordRoller)
        {
            // Deletes the word and its plans and shows a red toast under the roller, then removes
            // the roller once it has faded out.
            reviewService.DeleteUserWordAndPlans(AppHost.hhv().hio(), wordRoller.Plan.UserWordId);
            ShowCanvasToast((FloatWindowBase)wordRoller, Localizer.ut(-712832606) + wordRoller.Plan.Word, Brushes.Red);
            wordRoller.FadeOut(new CallBack(() => DelWordEle((FloatWindowBase)wordRoller)));
        }

        public ReviewPopup2 GetLeftmostWordRoller()
        {
            // The threshold starts at screen width minus 10, so only rollers left of that count.
            // Rollers already clicked are skipped, and the smallest Canvas.Left seen wins, with
            // null when none qualify. Lefts 1500, 400 and 900 (clicked) give the roller at 400.
            double primaryWidth = SystemParameters.PrimaryScreenWidth - 10;
            ReviewPopup2 leftmost = null;
            foreach (IRoller item in roller)
            {
                if (!(item is ReviewPopup2))
                {
                    continue;
                }
                ReviewPopup2 item2 = item as ReviewPopup2;
                if (item2.ClickCount > 0)
                {
                    continue;
                }
                double tempLocal = (double)(item as UIElement).GetValue(Canvas.LeftProperty);
                if (tempLocal < primaryWidth)
                {
                    leftmost = item2;
                    primaryWidth = tempLocal;
                }
            }
            return leftmost;
        }

        public string GetSelectedWord()
        {
            // Null when nothing is selected.
            return winRoller == null ? null : winRoller.Plan.Word;
        }

        public ChatRoller GetBarrage()
        {
            // Same leftmost search as GetLeftmostWordRoller, over ChatRoller items only and
            // without the click check.
            double primaryWidth = SystemParameters.PrimaryScreenWidth - 10;
            ChatRoller leftmost = null;
            foreach (IRoller item in roller)
            {
                if (item is ChatRoller)
                {
                    double tempLocal = (double)(item as UIElement).GetValue(Canvas.LeftProperty);
                    if (tempLocal < primaryWidth)
                    {
                        leftmost = item as ChatRoller;
                        primaryWidth = tempLocal;
                    }
                }
            }
            return leftmost;
        }

        public void RemoveRollerItemAndRefresh(FloatWindowBase element)
        {
            DelWordEle(element);
        }

        public List<IRoller> GetRollers()
        {
            // Returns the live list itself, so a caller's changes affect what MoveRollers steps.
            return roller;
        }

        public ReviewPopup2 GetCanvasNode(string words)
        {
            foreach (IRoller item in roller)
            {
                if (item is ReviewPopup2)
                {
                    ReviewPopup2 wordRoller = item as ReviewPopup2;
                    // Both words are lowered before comparing, so "Apple" finds "apple".
                    if (wordRoller.Plan.Word.ToLower() == words.ToLower())
                    {
                        return wordRoller;
                    }
                }
            }
            return null;
        }

        public FloatWindowBase StickItem(string words)
        {
            // Like GetCanvasNode, but it also matches a WordRoller by its CurrentWord. The first
            // match in list order wins.
            foreach (IRoller item in roller)
            {
                if (item is ReviewPopup2)
                {
                    ReviewPopup2 wordRoller = item as ReviewPopup2;
                    if (wordRoller.Plan.Word.ToLower() == words.ToLower())
                    {
                        return wordRoller;
                    }
                }
                else if (item is WordRoller)
                {
                    WordRoller sentenceRoller = item as WordRoller;
                    if (sentenceRoller.CurrentWord.Word.ToLower() == words.ToLower())
                    {
                        return sentenceRoller;
                    }
                }
            }
            return null;
        }

        public void AddRollerToCanvas(IRoller et)
        {
            // Adding the item to both the canvas and roller makes it visible and moving;
            // RemoveRollerFromCanvas undoes both.
            RollerCanvas.Children.Add(et as UIElement);
            roller.Add(et);
        }

        public void RemoveRollerFromCanvas(IRoller e)
        {
            RollerCanvas.Children.Remove(e as UIElement);
            roller.Remove(e);
        }

        public void ShowFlash(int left, int top)
        {
            FlashBorder.Visibility = Visibility.Visible;
            FlashBorder.SetValue(Canvas.LeftProperty, (double)left);
            FlashBorder.SetValue(Canvas.TopProperty, (double)top);

            // Pulses between 0.3 and 1 opacity, 1.8 seconds each way, until HideFlash clears the
            // animation.
            DoubleAnimation animation1 = new DoubleAnimation(0.3, 1, TimeSpan.Parse("0:0:1.8"));
            animation1.AutoReverse = true;
            animation1.RepeatBehavior = RepeatBehavior.Forever;
            FlashBorder.BeginAnimation(UIElement.OpacityProperty, animation1);
        }

        public void HideFlash()
        {
            FlashBorder.BeginAnimation(UIElement.OpacityProperty, null);//停止动画
            FlashBorder.Visibility = Visibility.Collapsed;
        }

        public void RefreshRollerAnimations()
        {
            // Calls ApplySettings on every roller that is a FloatWindowBase.
            foreach (IRoller item in roller)
            {
                if (item is FloatWindowBase)
                {
                    (item as FloatWindowBase).ApplySettings();
                }
            }
        }

        public void ShowWordInfo(UserWord wrd)
        {
            // Null hides the panel. Otherwise it shows the word with the first description from
            // DictInfo, or none when DictInfo is null. The panel is measured at low opacity,
            // centred on the screen, then raised to 0.8.
            if (wrd == null)
            {
                WordInfoBorder.Visibility = Visibility.Collapsed;
                return;
            }
            WordInfoTitle.Text = wrd.Word;
            WordInfoDescription.Text = wrd.DictInfo?.GetFirstDesc();
            WordInfoBorder.Opacity = 0.1;
            WordInfoBorder.Visibility = Visibility.Visible;
            WordInfoBorder.UpdateLayout();
            double left = (SystemParameters.PrimaryScreenWidth - WordInfoBorder.ActualWidth) / 2;
            WordInfoBorder.SetValue(Canvas.LeftProperty, left);
            WordInfoBorder.Opacity = 0.8;
        }

        public void ShowPopupView()
        {
            if (PopupView.Visibility != Visibility.Visible)
            {
                PopupView.Visibility = Visibility.Visible;
            }
        }

        public void HidePopupView()
        {
            // Hiding also calls PopupView.bvh() with no arguments.
            if (PopupView.Visibility != Visibility.Hidden)
            {
                PopupView.Visibility = Visibility.Hidden;
                PopupView.bvh();
            }
        }

        public ReviewInterval HitTestPopupView(double x, double y)
        {
            // x must lie within the view's horizontal span and y no lower than its height;
            // Canvas.Top is not read. With left 800 and width 320, x 900 and y 40 give bvh(100,
            // 40). A miss calls bvh() and returns null.
            double left = (double)PopupView.GetValue(Canvas.LeftProperty);
            double right = left + PopupView.ActualWidth;
            if (x >= left && x <= right && y <= PopupView.ActualHeight)
            {
                return PopupView.bvh(x - left, y);
            }
            PopupView.bvh();
            return null;
        }

        public void ShowUpgradeNotice()
        {
            // The flag is cleared first, so the sound and toast play only once per upgrade. The
            // sound path is relative to the current directory.
            if (AppHost.hhv().hig().IsUpgrade)
            {
                AppHost.hhv().hig().IsUpgrade = false;
                SoundPlayer sender = AppHost.hhv().hhw();
                string dir = Directory.GetCurrentDirectory();
                sender.Play(dir + Localizer.ut(-712832573), null);
                string tishi = string.Format(Localizer.ut(-712832542), AppHost.hhv().hig().Level);
                ShowToast(tishi, null);
            }
        }

        public void ShowRollerMessage(JObject message)
        {
            // Messages arriving less than one second after the last accepted one are dropped.
            // Accepted ones are handled on the UI thread through BeginInvoke, so this can be
            // called from any thread.
            if (DateTime.Now.Subtract(lastMessageTime).TotalSeconds < 1d)
            {
                return;
            }
            lastMessageTime = DateTime.Now;
            this.Dispatcher.BeginInvoke(new Action(() => HandleRollerMessage(message)), new object[0]);
        }

        public void ActivateActiveRoller()
        {
            // Speaks the selected roller's word; with no selection nothing happens.
            if (winRoller == null)
            {
                return;
            }
            winRoller.SpeakWord();
        }

        public void ShowActiveRollerPopup()
        {
            if (winRoller == null)
            {
                return;
            }
            // Toggles the popup: an open one is closed and rolling resumed, otherwise it opens at
            // the selected roller with OnPopupResult as its callback.
            if (BxMenu != null && BxMenu.Visibility == Visibility.Visible)
            {
                BxMenu.CompleteAndClose();
                ResumeRollerSpawning();
            }
            else
            {
                Point location = winRoller.GetLocation();
                ShowPopupAt(winRoller.Plan, location, new CallBackInt(OnPopupResult));
            }
        }

        public void InitializeSearchHook()
        {
            // Creates the hook, calls akk on it and registers it with AppHost.hhv().
            searchHook = new SearchHook();
            searchHook.akk();
            AppHost.hhv().Register(searchHook);
        }

        public void SetNoticeVisible(bool visible)
        {
            if (visible)
            {
                // The notice is shown at low opacity, laid out to measure it, centred on the
                // screen, then raised to 0.8.
                NoticeBorder.Visibility = Visibility.Visible;
                NoticeBorder.Opacity = 0.1;
                NoticeBorder.UpdateLayout();
                double left = (SystemParameters.PrimaryScreenWidth - NoticeBorder.ActualWidth) / 2;
                NoticeBorder.SetValue(Canvas.LeftProperty, left);
                NoticeBorder.Opacity = 0.8;
            }
            else
            {
                NoticeBorder.Visibility = Visibility.Collapsed;
            }
        }

        public bool SetSidePanelVisible(bool visible)
        {
            // Returns true only when the panel has just been made visible. Showing a panel that is
            // already visible returns false, and so does hiding, which also calls ciy.
            if (visible)
            {
                if (SidePanelView.Visibility != Visibility.Visible)
                {
                    SidePanelView.Visibility = Visibility.Visible;
                    double left = this.ActualWidth / 2 - SidePanelView.ActualWidth / 2;
                    SidePanelView.SetValue(Canvas.LeftProperty, left);
                    return true;
                }
            }
            else if (SidePanelView.Visibility != Visibility.Hidden)
            {
                SidePanelView.Visibility = Visibility.Hidden;
                SidePanelView.ciy();
            }
            return false;
        }

        public ReviewInterval HitTestSidePanel(double x, double y)
        {
            // Same hit test as HitTestPopupView, against SidePanelView. It returns cix(x - left,
            // y), or on a miss calls ciy and returns null.
            double left = (double)SidePanelView.GetValue(Canvas.LeftProperty);
            double right = left + SidePanelView.ActualWidth;
            if (x >= left && x <= right && y <= SidePanelView.ActualHeight)
            {
                return SidePanelView.cix(x - left, y);
            }
            SidePanelView.ciy();
            return null;
        }

        public void ClearSidePanel()
        {
            SidePanelView.hkw();
        }

        public void AddSidePanelText(string text)
        {
            SidePanelView.cix(text);
        }

        public void AddChatMessage(MessageEntity message)
        {
            ChatRoller bubble = new ChatRoller();
            bubble.fns(message);
            // Chat bubbles start at layoutHelper.hja(0) and join roller, so they move like the
            // other rollers.
            Point point = layoutHelper.hja(0);
            bubble.BaseLeft = point.X;
            bubble.SetValue(Canvas.LeftProperty, point.X);
            bubble.SetValue(Canvas.TopProperty, point.Y);
            RollerCanvas.Children.Add(bubble);
            roller.Add((IRoller)bubble);
        }

        public void MarkAdded(WordRoller roller)
        {
            // WordRoller items registered here are removed again by RemoveAdded or by DelWordEle.
            canvasWordFiveLine.Add(roller);
        }

        public void RemoveAdded(WordRoller roller)
        {
            canvasWordFiveLine.Remove(roller);
        }

        public void SaveConfig()
        {
            // The user config goes to the server with the token, as the skin picker saves it.
            ApiClient.ze(this, Localizer.ut(-712817885), new RequestPayload<string, string>(AppHost.hhv().hid().token, Newtonsoft.Json.JsonConvert.SerializeObject(AppHost.hhv().hhx())), result => { }, error => { });
        }

        public void ClearMessageRollers()
        {
            foreach (DictCardView2 item in canvasWordLearning2)
            {
                RollerCanvas.Children.Remove(item);
            }
            canvasWordLearning2.Clear();
        }

        public MindMapPanel GetNotifier()
        {
            return Notifier;
        }

        public void ToggleClickThrough()
        {
            // Flips the flag first. When the flag is now on it sets bit 32 at index -20; when off
            // it clears that bit with a mask. Either way the new mode is reported in a toast.
            startTranslation = !startTranslation;
            if (startTranslation)
            {
                IntPtr v = new WindowInteropHelper(this).Handle;
                uint v2 = WindowTools.GetWindowLong(v, -20);
                WindowTools.SetWindowLong(v, -20, v2 | 32u);
                ShowToast("开启英译中模式", null);
            }
            else
            {
                IntPtr v = new WindowInteropHelper(this).Handle;
                uint v2 = WindowTools.GetWindowLong(v, -20);
                WindowTools.SetWindowLong(v, -20, v2 & ~32u);
                ShowToast("关闭英译中模式", null);
            }
        }

        public bool IsClickThrough()
        {
            return startTranslation;
        }

        public void AddUserWordForPlan(ReviewPlan plan)
        {
            reviewService.RefreshReviewSchedule(AppHost.hhv().hio(), plan.UserWordId);
        }

        public ReviewPopup GetMenu()
        {
            return BxMenu;
        }

        public void HideOtherWordRollers(FloatWindowBase element)
        {
            foreach (ReviewPopup2 item in canvasWord)
            {
                // The comparison is by reference, so only the given element stays visible among
                // the word rollers.
                if ((object)item != (object)element)
                {
                    item.Visibility = Visibility.Hidden;
                }
            }
        }

        public void ShowAllWordRollers()
        {
            foreach (ReviewPopup2 item in canvasWord)
            {
                item.Visibility = Visibility.Visible;
            }
        }

        public void SetSlotsVisible(bool visible)
        {
            // Showing re-runs the slot placement and handler wiring, while hiding collapses all
            // three slots.
            if (visible)
            {
                OnLoadWinControls();
            }
            else
            {
                SlotBorderOne.Visibility = Visibility.Collapsed;
                SlotBorderTwo.Visibility = Visibility.Collapsed;
                SlotBorderThree.Visibility = Visibility.Collapsed;
            }
        }

        public void ShowDimOverlay()
        {
            // The overlay is built once, sized 30 px beyond the primary screen and placed at the
            // canvas origin. It sits at ZIndex 10 so it draws over the rollers.
            if (BxTuling == null)
            {
                BxTuling = new DimOverlay();
                BxTuling.Visibility = Visibility.Hidden;
                BxTuling.SetValue(Canvas.LeftProperty, (double)0);
                BxTuling.SetValue(Canvas.TopProperty, (double)0);
                BxTuling.Width = System.Windows.SystemParameters.PrimaryScreenWidth + 30;
                BxTuling.Height = System.Windows.SystemParameters.PrimaryScreenHeight + 30;
                BxTuling.SetValue(Panel.ZIndexProperty, 10);
                RollerCanvas.Children.Add(BxTuling);
            }

            // Rolling pauses while the overlay is up, and Activate and Focus give it keyboard
            // input.
            PauseRollerSpawning();
            BxTuling.cwr();
            BxTuling.Visibility = Visibility.Visible;
            BxTuling.cwq();
            this.Activate();
            BxTuling.Focus();
        }

        public void HideDimOverlay()
        {
            // Acts only when the overlay exists and is visible, so resuming never happens for an
            // overlay that was not shown.
            if (this.IsDimOverlayVisible())
            {
                BxTuling.cws();
                ResumeRollerSpawning();
            }
        }

        public bool IsDimOverlayVisible()
        {
            bool flag = this.BxTuling != null && BxTuling.Visibility == Visibility.Visible;
            bool result;
            if (flag)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public void UpdateContextDots(FloatWindowBase el, bool isRed, bool isGreen)
        {
            Point tt = el.GetLocation();
            // The first dot is red when isRed is true and the second is red when isGreen is true;
            // each is green otherwise.
            ContextDotFirst.Fill = this.FindResource(isRed ? "mainColorRed" : "mainColorGreen") as SolidColorBrush;
            ContextDotSecond.Fill = this.FindResource(isGreen ? "mainColorRed" : "mainColorGreen") as SolidColorBrush;
            // Places the dots 30 px left of and 5 px below the point el.GetLocation() returns.
            ContextMenuPanel.SetValue(Canvas.LeftProperty, tt.X - 30);
            ContextMenuPanel.SetValue(Canvas.TopProperty, tt.Y + 5);
            ContextMenuPanel.Visibility = Visibility.Visible;
        }

        public void HideContextMenu()
        {
            ContextMenuPanel.Visibility = Visibility.Collapsed;
        }

        public bool IsBottomTipsVisible()
        {
            return BottomTipBorder.Visibility == Visibility.Visible;
        }

        public string GetFirstTipText()
        {
            // Returns the text of the first tip that TextChecker.IsChinese rejects, or an empty
            // string when every tip passes or there are none.
            foreach (TipItem child in BottomTipPanel.Children)
            {
                if (!TextChecker.IsChinese(child.Text))
                {
                    return child.Text;
                }
            }
            return string.Empty;
        }

        #endregion

        //-----------------------------------------------------------------------------
        // 主窗口事件
        //-----------------------------------------------------------------------------
        #region

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // In normal state, any resize forces the window back to the origin at the full primary
            // screen size.
            if (this.WindowState == WindowState.Normal)
            {
                Left = 0;
                Top = 0;
                this.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
                this.Height = System.Windows.SystemParameters.PrimaryScreenHeight;
            }
        }

        private void PanelMsg_Completed(object sender, EventArgs e)
        {
            // Collapses the toast once its fade ends and sets Opacity back to 1.
            ToastBorder.Visibility = Visibility.Collapsed;
            ToastBorder.Opacity = 1;
        }

        private void CenterPanel1_Completed(object sender, EventArgs e)
        {
            ToastBorder.Visibility = Visibility.Collapsed;
            ToastBorder.Opacity = 1;
        }

        private void CenterPanel2_Completed(object sender, EventArgs e)
        {
            // Collapses the tip once its fade ends and sets Opacity back to 1.
            TipBorder.Visibility = Visibility.Collapsed;
            TipBorder.Opacity = 1;
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 删除元素
        //-----------------------------------------------------------------------------
        #region 删除元素
        public void DelWordEle(FloatWindowBase element)
        {
            // Removes the element from the canvas and from roller first, then from the single
            // type-specific list it belongs to. The type checks return at the first match.
            RollerCanvas.Children.Remove((UIElement)element);
            roller.Remove((IRoller)element);

            if (element is ReviewPopup2)
            {
                // A word roller is also removed from every point's element list. Each list is
                // searched from the end, stopping at the first equal element, so navigation cannot
                // select it again.
                for (int i = joinPoints.Count - 1; i > -1; i--)
                {
                    JoinPoint joinPoint2 = joinPoints[i];
                    for (int j = ((List<object>)joinPoint2.ListElement).Count - 1; j > -1; j--)//找到同个元素遍历集合
                    {
                        if (((List<object>)joinPoint2.ListElement)[j].Equals(element))//与被删除的对象相等
                        {
                            ((List<object>)joinPoint2.ListElement).RemoveAt(j);
                            break;
                        }
                    }
                }
                canvasWord.Remove(element as ReviewPopup2);
                return;
            }
            if (element is WordRoller)
            {
                this.canvasWordFiveLine.Remove(element as WordRoller);
                return;
            }
            if (element is ReviewPage)
            {
                canvasWordLearning.Remove(element as ReviewPage);
                return;
            }
            if (element is DictCardView2)
            {
                canvasWordLearning2.Remove(element as DictCardView2);
                return;
            }
            if (element is NoteRoller)
            {
                instanceRollMsg.Remove(element as NoteRoller);
            }
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 消息处理
        //-----------------------------------------------------------------------------
        #region 消息处理
        private void HandleRollerMessage(JObject message)
        {
            // The message carries a flag read with bool.Parse, which throws unless the value is
            // true or false. When the flag is false, only a toast appears.
            bool enabled = bool.Parse(message[Localizer.ut(-712806041)].ToString());
            if (!enabled)
            {
                ShowToast(Localizer.ut(-712833585), null);
                return;
            }
            // Nine commands select rollers 1 to 9. Others open the popup, hide it, speak the word,
            // review it in 10, 30, 60 or 120 minutes, reschedule it with -1, or show a toast.
            // Anything unmatched is treated as a word to select.
            string command = message[Localizer.ut(-712769850)].ToString();
            if (command == Localizer.ut(-712833556))
            {
                SelectRollerById(1);
            }
            else if (command == Localizer.ut(-712833568))
            {
                SelectRollerById(2);
            }
            else if (command == Localizer.ut(-712833772))
            {
                SelectRollerById(3);
            }
            else if (command == Localizer.ut(-712833784))
            {
                SelectRollerById(4);
            }
            else if (command == Localizer.ut(-712833732))
            {
                SelectRollerById(5);
            }
            else if (command == Localizer.ut(-712833744))
            {
                SelectRollerById(6);
            }
            else if (command == Localizer.ut(-712833756))
            {
                SelectRollerById(7);
            }
            else if (command == Localizer.ut(-712833704))
            {
                SelectRollerById(8);
            }
            else if (command == Localizer.ut(-712833716))
            {
                SelectRollerById(9);
            }
            else if (command == Localizer.ut(-712833728))
            {
                ShowActiveRollerPopup();
            }
            else if (command == Localizer.ut(-712833669))
            {
                HidePopupWindow();
            }
            else if (command == Localizer.ut(-712834856))
            {
                ActivateActiveRoller();
            }
            else if (command == Localizer.ut(-712833685))
            {
                ReviewActiveRoller(10);
            }
            else if (command == Localizer.ut(-712833896))
            {
                ReviewActiveRoller(30);
            }
            else if (command == Localizer.ut(-712833907))
            {
                ReviewActiveRoller(60);
            }
            else if (command == Localizer.ut(-712833918))
            {
                ReviewActiveRoller(120);
            }
            else if (command == Localizer.ut(-712833872))
            {
                ReviewActiveRoller(-1);
            }
            else if (command == Localizer.ut(-712833883))
            {
                ShowToast(Localizer.ut(-712833834), null);
            }
            else
            {
                SelectRollerByWord(command);
            }
        }

        private void SelectRollerById(int id)
        {
            // Before the search, the previous selection goes back to the configured rollerOpacity
            // and loses its glow. A found roller becomes the selection at full opacity with a
            // glow.
            ShowToast(Localizer.ut(-712832727) + id.ToString(), null);
            if (winRoller != null)
            {
                winRoller.Opacity = AppHost.hhv().hhx().basic.rollerOpacity;
                winRoller.SetGlow(false);
            }
            ReviewPopup2 lo = FindRollerById(id);
            if (lo == null)
            {
                return;
            }
            winRoller = lo;
            winRoller.Opacity = 1;
            winRoller.SetGlow(true);
        }

        private void SelectRollerByWord(string word)
        {
            // Same as SelectRollerById, but the roller is found by its exact word.
            ShowToast(Localizer.ut(-712832676) + word, null);
            if (winRoller != null)
            {
                winRoller.Opacity = AppHost.hhv().hhx().basic.rollerOpacity;
                winRoller.SetGlow(false);
            }
            ReviewPopup2 lo = FindRollerByWord(word);
            if (lo == null)
            {
                return;
            }
            winRoller = lo;
            winRoller.Opacity = 1;
            winRoller.SetGlow(true);
        }

        public void HidePopupWindow()
        {
            // Hides the popup without CompleteAndClose, then resumes rolling.
            if (BxMenu != null)
            {
                BxMenu.Hide();
                ResumeRollerSpawning();
            }
        }

        private void ReviewActiveRoller(int times)
        {
            if (winRoller == null)
            {
                return;
            }
            // Closes an open popup first. It then reviews the selected word for the given minutes
            // and removes its roller once it has faded.
            if (BxMenu.IsVisible)
            {
                BxMenu.Hide();
                ResumeRollerSpawning();
            }
            ShowPlanRollerFor(winRoller.Plan, times);
            winRoller.FadeOut(new CallBack(RemoveActiveRoller));
        }

        private void OnPopupResult(int result)
        {
            // A result of 0 means no action. Any other result marks the word reviewed with
            // interval 0 and fades the roller out, then toasts the next review time if a plan came
            // back.
            if (result == 0)
            {
                return;
            }
            UserWordService repository = new UserWordService();
            ReviewPlan plan = repository.MarkReviewed(AppHost.hhv().hio(), winRoller.Plan.UserWordId, 0);
            winRoller.FadeOut(new CallBack(RemoveActiveRollerFromHost));
            if (plan != null)
            {
                AppHost.hhv().hii().ShowToast(string.Format(Localizer.ut(-712789304), winRoller.Plan.Word, plan.NextReviewTime), null);
            }
        }

        private void RemoveActiveRollerFromHost()
        {
            // Removal goes through AppHost.hhv().hii() rather than this instance, and the
            // selection is cleared afterwards.
            AppHost.hhv().hii().DelWordEle((FloatWindowBase)winRoller);
            winRoller = null;
        }

        private void RemoveActiveRoller()
        {
            // Runs after the fade-out and clears the selection, so later commands see none.
            DelWordEle((FloatWindowBase)winRoller);
            winRoller = null;
        }
        #endregion

        //-----------------------------------------------------------------------------
        // 状态类
        //-----------------------------------------------------------------------------
        #region 状态类
        private sealed class ReviewBatchState
        {
            public List<string> words;
            public List<ReviewPlan> plans;
            public int counter;
            public RollerWindow owner;
            public List<UserWord> userWords;
            public Random randomizer;

            /// <summary>
            /// For each plan in order, bumps counter and binds it to a new ReviewPopup2, then puts
            /// the roller at a random point. It adds the roller to roller, canvasWord and that
            /// point's list and applies the word's StyleConfig as background if set. Finally it
            /// moves the point right past the roller. Both callers run it on the UI thread.
            /// </summary>
            internal void PlaceRollers()
            {
                foreach (ReviewPlan plan in plans)
                {
                    ReviewPlanHolder holder = new ReviewPlanHolder();
                    holder.plan = plan;
                    ReviewPopup2 wordRoller = new ReviewPopup2();
                    counter++;
                    wordRoller.Bind(holder.plan, counter);
                    JoinPoint jp = owner.TsGetNextPoint();
                    // BaseLeft is the point's X shifted by -100 to 299, from a generator seeded
                    // with counter + 1, so the same number always gets the same shift.
                    wordRoller.BaseLeft = jp.X + new Random(counter + 1).Next(-100, 300);
                    wordRoller.SetValue(Canvas.LeftProperty, jp.X);
                    wordRoller.SetValue(Canvas.TopProperty, jp.Y);
                    owner.RollerCanvas.Children.Add(wordRoller);
                    owner.roller.Add((IRoller)wordRoller);
                    owner.canvasWord.Add(wordRoller);
                    // Layout runs now so ActualWidth is known when the point is advanced below.
                    wordRoller.UpdateLayout();
                    //应用设计样式
                    UserWord mod = userWords.Where(holder.MatchesPlanWord).FirstOrDefault();
                    if (mod != null && !string.IsNullOrEmpty(mod.StyleConfig))
                    {
                        wordRoller.SetBackgroundColor(mod.StyleConfig);
                    }
                    jp.Num += 1;
                    // The next roller from this point starts 20 to 119 px after this one; X 0,
                    // width 80 and a gap of 50 give 130.
                    jp.X += (int)wordRoller.ActualWidth + randomizer.Next(20, 120);
                    ((List<object>)jp.ListElement).Add(wordRoller);
                }
            }
        }

        private sealed class ReviewPlanHolder
        {
            public ReviewPlan plan;

            internal bool MatchesPlanWord(UserWord word)
            {
                // Serves as the predicate that finds the UserWord for the held plan.
                return word.UserWordId == plan.UserWordId;
            }
        }

        private sealed class NoteBookHolder
        {
            public MyNoteBook noteBook;
            public RollerWindow owner;
        }

        private sealed partial class ReviewWordState
        {
            public DateTime today;
            public List<UserWord> words;
            public int index;
            public Random random;
            public NoteBookHolder noteHolder;

            internal void ffg()
            {
                // The notebook's words are placed the way the review-plan batch places its rollers:
                // a plan without ReviewId for each word, numbered on from index, from the area's points.
                ReviewBatchState batch = new ReviewBatchState();
                batch.owner = noteHolder.owner;
                // Points are rebuilt on every call, which replaces joinPoints and drops the points
                // of earlier notebooks.
                batch.owner.joinPoints = batch.owner.layoutHelper.aus(AppHost.hhv().hhx().rollerAreas.reviewdict);
                batch.userWords = words;
                // These plans have no ReviewId, so ShowPlanRollerFor takes its MarkReviewed branch
                // for them.
                batch.plans = words.Select(w => new ReviewPlan { UserWordId = w.UserWordId, Word = w.Word, NoteId = w.NoteId }).ToList();
                batch.counter = index;
                batch.randomizer = random;
                batch.PlaceRollers();
                // index keeps the last number used, so a later call continues the count.
                index = batch.counter;
            }
        }
        #endregion
    }
}
