/*
 * Drives the word pop-up. LoadWord must run first for each word: it sets WordVal, loads the word's
 * resource entry and the user's notebooks, finds any saved UserWord and resets the toggle banners.
 * Clicking an option control loads a page for the word into ContentFrame. The banners and icons
 * flip their Tag between null (off) and a non-null value (on); ReviewIntervalToggle's Tag holds a
 * minute count instead. SaveAndHide reads those Tags and the notebook held in NoteNameText.Tag,
 * adds or updates the word in the user database, hides the window and reports 0 or 1 to the result
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json;
using Chloe;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace Dashboard
{
    /// <summary>
    /// WordLookupWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordLookupWindow : BaseWindow
    {
        /// <summary>
        /// The word being shown; every page URI, saved record and child window uses it.
        /// </summary>
        string WordVal = string.Empty;
        /// <summary>
        /// The option control now highlighted, so the next selection can clear its highlight.
        /// </summary>
        ReviewItemControl currentSelectItem = null;
        /// <summary>
        /// Set by LoadWord; null means the word is not yet in the user database, which makes
        /// SaveAndHide take the insert path instead of the update path.
        /// </summary>
        UserWord userWord = null;
        public WordLookupWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Called by SaveAndHide with 1 when NoteToggle is on and 0 when it is off; it is not
        /// called when no notebook is chosen.
        /// </summary>
        CallBackInt callBackInt;
        public void SetResultCallback(CallBackInt callBackInt)
        {
            this.callBackInt = callBackInt;
        }
        public CallBackInt GetResultCallback()
        {
            return callBackInt;
        }
        public void LoadWord(string word)
        {
            // Both review toggles start off for every word, so choices made for the previous word
            // do not carry over.
            WordVal = word;
            DbSession resContext = AppHost.GetIntence().GetResContext();
            ReviewIntervalToggle.Tag = null;
            ReviewIntervalToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");
            AddToReviewToggle.Tag = null;
            AddToReviewToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");

            var wordItem = resContext.Query<WordDescribe>().Where(e => e.Word == WordVal).FirstOrDefault();
            // The lookup by English word only starts when the resource database has no entry; the
            // options below still show the empty state for this call.
            if (wordItem == null && TextClassifier.IsEnglishWord(WordVal))
            {
                AppHost.GetIntence().GetLogCall().ShowToast("正在从网络获取 " + WordVal + " 的释义...", null);
                Dispatcher.BeginInvoke(new Action(OpenThread));
            }
            //无单词释义数据
            if (wordItem == null)
            {
                PrimaryOption.Visibility = Visibility.Collapsed;
                ReviewOption.Visibility = Visibility.Collapsed;
                SourceOption.Visibility = Visibility.Collapsed;
                EmptyStateOption.Visibility = Visibility.Visible;
                ShareOption.Visibility = Visibility.Collapsed;
                // Called directly rather than through a click, so the frame is filled even before
                // Window_Loaded has wired the option handlers; the null event args are never read.
                Item_MouseDown(EmptyStateOption, null);
            }
            else
            {
                PrimaryOption.Visibility = Visibility.Visible;
                ReviewOption.Visibility = Visibility.Visible;
                SourceOption.Visibility = Visibility.Visible;
                EmptyStateOption.Visibility = Visibility.Collapsed;
                ShareOption.Visibility = Visibility.Visible;
                Item_MouseDown(PrimaryOption, null);
                // Hides the English-definition option when the entry has no English description.
                if (wordItem != null)
                {
                    if (string.IsNullOrEmpty(wordItem.DictInfo.EnglishDescript))
                    {
                        ReviewOption.Visibility = Visibility.Collapsed;
                    }
                }
            }
            //读取单词本
            DbSession myDbCOntext = AppHost.GetIntence().GetUserContext();
            NoteListPanel.Children.Clear();

            // Ordered by CreateTime, so index 0 below is the oldest notebook.
            var myNotBooks = myDbCOntext.Query<MyNoteBook>().OrderBy(e => e.CreateTime).ToList();

            Style soltS = this.FindResource("stackpanle_notebook_lable") as Style;
            foreach (var item in myNotBooks)
            {
                Label lable = new Label();
                lable.Style = soltS;
                lable.Padding = new Thickness(3);
                lable.Content = item.NoteName;
                lable.Tag = item;
                lable.MouseDown += Label_MouseDown;
                NoteListPanel.Children.Add(lable);
            }
            //系统添加
            Label lable1 = new Label();
            lable1.Style = soltS;
            lable1.Padding = new Thickness(3);
            lable1.Content = "加入我的生词本";
            lable1.Tag = null;
            lable1.MouseDown += Label_MouseDown;
            NoteListPanel.Children.Add(lable1);
            // The notebook shown first is the one flagged DefaultNote; if none is flagged, the
            // oldest one is used. If there are no notebooks at all, NoteNameText.Tag stays unset
            // and SaveAndHide saves nothing.
            var findItem = myNotBooks.Where(e => e.IsDefault == true).FirstOrDefault();
            if (findItem == null)
            {
                //取最先创建的
                if (myNotBooks.Count > 0)
                {
                    findItem = myNotBooks[0];
                }
            }
            if (findItem != null)
            {
                NoteNameText.Text = findItem.NoteName;
                NoteNameText.Tag = findItem;
            }
            userWord = myDbCOntext.Query<UserWord>().Where(e => e.Word == WordVal).FirstOrDefault();
            if (userWord != null)
            {
                // A word already saved overrides the default and shows the notebook it belongs to,
                // when that notebook still exists.
                findItem = myNotBooks.Where(e => e.NoteId == userWord.NoteId).FirstOrDefault() ?? findItem;
                if (findItem != null)
                {
                    NoteNameText.Text = findItem.NoteName;
                    NoteNameText.Tag = findItem;
                }
                //读取复习计划内容
                ReviewIntervalToggle.Visibility = Visibility.Visible;
                NoteToggle.Visibility = Visibility.Visible;
                ReviewPanelOne.Visibility = Visibility.Visible;
                ReviewPanelTwo.Visibility = Visibility.Visible;
                //默认设置为不复习
                if (AppHost.GetIntence().GetConfig().basic.defaultReviewFinish)
                {
                    NoteToggle.Tag = string.Empty;
                    NoteToggle.AccentBrush = (Brush)this.FindResource("bg_blue_brush");

                    var planTimes = findItem == null ? new List<ReviewTime>() : JsonConvert.DeserializeObject<List<ReviewTime>>(findItem.ReviewPlan);
                    // ReviewCount indexes the notebook's plan; with 5 entries and ReviewCount 2,
                    // planTimes[2] is checked, and with ReviewCount 5 or more no interval is
                    // preset.
                    if (planTimes.Count > userWord.ReviewCount)
                    {
                        var st = planTimes[(int)userWord.ReviewCount];
                        if (st.IsTest == null || st.IsTest == true)
                        {
                            // "1" is read as minutes by SaveAndHide, so this presets a follow-up
                            // review one minute after saving.
                            ReviewIntervalToggle.Tag = "1";
                            ReviewIntervalToggle.AccentBrush = (Brush)this.FindResource("bg_blue_brush");
                        }
                    }
                }
                else
                {
                    NoteToggle.Tag = null;
                    NoteToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");

                    ReviewIntervalToggle.Tag = null;
                    ReviewIntervalToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");
                }

            }
            else
            {
                ReviewIntervalToggle.Visibility = Visibility.Collapsed;
                NoteToggle.Visibility = Visibility.Collapsed;
                ReviewPanelOne.Visibility = Visibility.Collapsed;
                ReviewPanelTwo.Visibility = Visibility.Collapsed;

                NoteToggle.Tag = null;
            }
        }

        /// <summary>
        /// Fetches the word's entry through DictInfoLoader, which stores it in the resource
        /// database, then loads the word again if it is still the one shown.
        /// </summary>
        private void OpenThread()
        {
            string word = WordVal;
            DictInfoLoader.LoadDictInfo(this, word, info =>
            {
                if (info != null && word == WordVal)
                {
                    LoadWord(word);
                }
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Every child of OptionsPanel is cast to ReviewItemControl, and every child of
            // DropdownItemsPanel is cast to Label.
            foreach (ReviewItemControl item in OptionsPanel.Children)
            {
                item.MouseDown += Item_MouseDown;
            }
            foreach (Label item in DropdownItemsPanel.Children)
            {
                item.MouseDown += Item_LabelMouseDown;
            }
        }
        private void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (currentSelectItem != null)
            {
                currentSelectItem.IsHighlighted = false;
            }
            ReviewItemControl item = sender as ReviewItemControl;

            // Builds "Key?word=<url-encoded word>&scale=<seconds>". The time value makes each URI
            // differ from the last, even for the same page and word.
            ContentFrame.Source = new Uri(item.Key + "?word=" + Uri.EscapeDataString(WordVal) + "&scale=" + TimeHelper.GetNetTimeSecod(true).ToString(), UriKind.RelativeOrAbsolute);
            currentSelectItem = item;
            currentSelectItem.IsHighlighted = true;
            // Choosing DefaultOption also switches FavoriteIndicator on if it is off, so the
            // window stays open when the mouse leaves.
            if (currentSelectItem.Equals(DefaultOption))
            {
                if (FavoriteIndicator.Tag == null)
                {
                    Item_MouseDown1(null, null);
                }
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NotePopupBorder.Visibility == Visibility.Visible)
            {
                NotePopupBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                NotePopupBorder.Visibility = Visibility.Visible;
            }

        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // One mouse-leave is ignored after isClickWindowsEvent is set, and the flag is cleared
            // so the next leave is handled normally.
            if (isClickWindowsEvent)//点击事件
            {
                isClickWindowsEvent = false;
                return;
            }
            // While FavoriteIndicator.Tag is set, leaving the window keeps it open; otherwise
            // leaving saves and hides it.
            if (FavoriteIndicator.Tag == null)
            {
                SaveAndHide();
                AppHost.GetIntence().GetLogCall().HideBottomTips();
            }
        }
        /// <summary>
        /// Toggles FavoriteIndicator between on (empty-string Tag, blue fill) and off (null Tag,
        /// gray fill); Item_MouseDown calls it with null arguments.
        /// </summary>
        private void Item_MouseDown1(object sender, MouseButtonEventArgs e)
        {
            if (FavoriteIndicator.Tag == null)
            {
                FavoriteIndicator.Tag = string.Empty;
                FavoriteIndicator.Fill = (Brush)this.FindResource("bg_blue_brush");
            }
            else
            {
                FavoriteIndicator.Tag = null;
                FavoriteIndicator.Fill = Brushes.Gray;
            }
        }
        /// <summary>
        /// Lets callers switch FavoriteIndicator on, which keeps the window open when the mouse
        /// leaves.
        /// </summary>
        public void SetFavoriteOn()
        {
            FavoriteIndicator.Tag = string.Empty;
            FavoriteIndicator.Fill = (Brush)this.FindResource("bg_blue_brush");
        }
        private void LabelCancel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SaveAndHide();
            AppHost.GetIntence().GetLogCall().HideBottomTips();
        }
        public void SaveAndHide()
        {
            MyNoteBook noteBook = NoteNameText.Tag as MyNoteBook;
            // With no notebook chosen the window only hides: nothing is written and the callback
            // is not called.
            if (noteBook == null)
            {
                Hide();
                return;
            }
            DbSession myDbCOntext = AppHost.GetIntence().GetUserContext();
            UserWordService wordUtil = new UserWordService();
            if (userWord == null)
            {
                ReviewPlan reviewPlan = new ReviewPlan();
                // The ReviewPlan is passed in empty; its ReviewTime and NextReviewTime are only
                // read afterwards for the log message.
                var userWord1 = wordUtil.FindOrAddUserWord(myDbCOntext, WordVal, noteBook.NoteId, reviewPlan);
                if (AddToReviewToggle.Tag != null)
                {
                    wordUtil.RefreshReviewSchedule(myDbCOntext, userWord1.UserWordId);
                    AppHost.GetIntence().GetLogCall().ShowToast(WordVal + " 单词加入到生词本！", null);
                }
                else
                {
                    string msg = WordVal + " 单词加入到生词本,并创建复习计划！";
                    if (reviewPlan.ReviewTime != null)
                    {
                        msg = msg + "计划时间：" + reviewPlan.NextReviewTime;
                    }
                    AppHost.GetIntence().GetLogCall().ShowToast(msg, null);
                }
                AppHost.GetIntence().GetSoftEnvent().WordChange();
            }
            else
            {
                // Moving an existing word to another notebook tracks the entity first, so Update
                // writes the changed NoteId.
                if (userWord.NoteId != noteBook.NoteId)
                {
                    myDbCOntext.TrackEntity(userWord);
                    userWord.NoteId = noteBook.NoteId;
                    myDbCOntext.Update(userWord);
                }
                // Adds one extra review on top of the schedule. The Tag is parsed as minutes, so
                // "30" sets ReviewTime to now plus 30 minutes; a Tag that is not an integer makes
                // int.Parse throw.
                if (ReviewIntervalToggle.Tag != null)
                {
                    var reviewPlan = new ReviewPlan();
                    reviewPlan.CreateTime = DateTime.Now;
                    reviewPlan.NoteId = userWord.NoteId;
                    reviewPlan.Result = 0;
                    reviewPlan.ReviewId = Guid.NewGuid().ToString();
                    reviewPlan.ReviewTime = DateTime.Now.AddMinutes(int.Parse(ReviewIntervalToggle.Tag.ToString()));
                    reviewPlan.ReviewType = 1;
                    reviewPlan.UserWordId = userWord.UserWordId;
                    reviewPlan.Word = userWord.Word;
                    reviewPlan.SynchVersion = TimeHelper.GetNetTimeSecod(true);
                    myDbCOntext.Insert(reviewPlan);
                }
                // AddToReviewToggle rebuilds the word's schedule through UserWordService on both the
                // new-word and the existing-word path.
                if (AddToReviewToggle.Tag != null)
                {
                    wordUtil.RefreshReviewSchedule(myDbCOntext, userWord.UserWordId);
                    AppHost.GetIntence().GetLogCall().ShowToast(WordVal + " 单词加入到生词本！", null);
                }
            }
            // The window is hidden, not closed, so the same instance can be loaded again with
            // LoadWord.
            Hide();
            if (GetResultCallback() != null)
            {
                GetResultCallback()(NoteToggle.Tag == null ? 0 : 1);
            }

        }

        private void labelReviewDefine_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opening the definition editor switches NoteToggle off first, so the callback then
            // reports 0.
            if (NoteToggle.Tag != null)
            {
                labelCoderecite_MouseDown(null, null);
            }
            //更新单词定义
            var add = new WordInfoWindow(WordVal);
            // Modal: this handler waits until the definition window is closed.
            add.ShowDialog();
            
        }
        private void labelReviewurl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the definition editor, but the examples window is modeless and the handler
            // returns at once.
            if (NoteToggle.Tag != null)
            {
                labelCoderecite_MouseDown(null, null);
            }
            var add = new WordExampleWindow(WordVal);
            add.Show();
        }

        /// <summary>
        /// Flips NoteToggle between on (empty-string Tag, blue) and off (null Tag); SaveAndHide
        /// turns this state into the 1 or 0 passed to the callback.
        /// </summary>
        private void labelCoderecite_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NoteToggle.Tag != null)
            {
                NoteToggle.Tag = null;
                NoteToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");
            }
            else
            {
                NoteToggle.Tag = string.Empty;
                NoteToggle.AccentBrush = (Brush)this.FindResource("bg_blue_brush");
            }
        }
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Label currLabel = sender as Label;
            // Only a label tagged with a MyNoteBook changes the selection; the null-tagged entry
            // just closes the list.
            if (currLabel.Tag == null)
            {
                this.NotePopupBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                MyNoteBook mynotetok = currLabel.Tag as MyNoteBook;
                this.NoteNameText.Text = mynotetok.NoteName;
                this.NoteNameText.Tag = mynotetok;
                this.NotePopupBorder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Flips AddToReviewToggle; a non-null Tag makes SaveAndHide rebuild the word's review
        /// schedule.
        /// </summary>
        private void labelCodeReview_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (AddToReviewToggle.Tag != null)
            {
                AddToReviewToggle.Tag = null;
                AddToReviewToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");
            }
            else
            {
                AddToReviewToggle.Tag = string.Empty;
                AddToReviewToggle.AccentBrush = (Brush)this.FindResource("bg_blue_brush");
            }
        }
        private void BorderPlanTimeOne_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DropdownBorder.Visibility == Visibility.Collapsed)
            {
                DropdownBorder.Visibility = Visibility.Visible;
            }
            else
            {
                DropdownBorder.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// A dropdown label with a null Tag clears the extra review; otherwise its Tag is copied
        /// and later parsed as minutes by SaveAndHide.
        /// </summary>
        private void Item_LabelMouseDown(object sender, MouseButtonEventArgs e)
        {
            DropdownBorder.Visibility = Visibility.Collapsed;
            Label label = sender as Label;
            if (label.Tag == null)
            {
                ReviewIntervalToggle.Tag = null;
                ReviewIntervalToggle.AccentBrush = (Brush)this.FindResource("fg1_brush");
            }
            else
            {
                ReviewIntervalToggle.Tag = label.Tag;
                ReviewIntervalToggle.AccentBrush = (Brush)this.FindResource("bg_blue_brush");
            }
        }
    }
}
