/*
 * Runs a small desktop widget that shows the newest word in the net common dictionary database,
 * with how long ago it was added, its UK phonetic, its first description and counts for today,
 * this week and in total. It plays word audio in two modes that exclude each other. The
 * single-word loop, started by LoopSoundButton, repeats preUserWord through PlayPreUserWordLoop.
 * List playback, started by LoopDictButton, walks userWordsPlay using playIndex, playDictCount and
 * isPlayPauseState. Each mode continues only because every SoundPlayer completion callback starts
 * the next play with another callback. Each button's Tag string records its mode's state, and
 * starting one mode stops the other through those tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Local;
using FenvaVio.Plug.Model.Spirit4;

namespace Views {
    /// <summary>
    /// DeskMiniWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class DeskMiniWindow : BaseWindow, IDesktopComponent {

        /// <summary>
        /// Standard SetWindowPos flags, combined so the call keeps the current size, position and
        /// activation and only changes z-order.
        /// </summary>
        const uint SWP_NOSIZE = 0x0001;
        const uint SWP_NOMOVE = 0x0002;
        const uint SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// Word shown in the upper card and repeated by the single-word loop. ReloadData sets it to
        /// the newest net-dictionary word, and SetLoopPlay sets it to any given word.
        /// </summary>
        FenvaVio.Plug.Model.Spirit4.UserWord preUserWord = null;
        /// <summary>
        /// While true, ReloadData returns at once, so a word placed by SetLoopPlay is not
        /// overwritten by the newest one.
        /// </summary>
        public bool ReloadSuspended = false;
        /// <summary>
        /// Set true when list playback is paused, or stops on a word without sound. Each
        /// LoopPlayEvent2 callback checks it first and ends the chain if it is set.
        /// </summary>
        bool isPlayPauseState = false;
        SoundPlayer commonPlayer = new SoundPlayer();
        ConfigLoader configLoader = new ConfigLoader(AppPaths.GetConfigPath());

        FenvaVio.Plug.Model.Spirit4.UserWord currentUserWord = null;
        /// <summary>
        /// Word list for list playback, newest first when loaded from the user dictionary, or
        /// replaced wholesale by WordSelectionDialog.
        /// </summary>
        List<FenvaVio.Plug.Model.Spirit4.UserWord> userWordsPlay = new List<UserWord>();
        /// <summary>
        /// Index into userWordsPlay of the word list playback is on.
        /// </summary>
        int playIndex = 0;
        /// <summary>
        /// Number of completed plays of the current list word in this round, compared against
        /// dictPlayer.playDictCount to decide when to advance.
        /// </summary>
        int playDictCount = 0;

        MdLocalUser loginLocalUser = null;

        /// <summary>
        /// DeskMiniWindow.xaml 的构造函数
        /// </summary>
        public DeskMiniWindow() {
            InitializeComponent();

            try {

                if (Environment.OSVersion.Version.Major < 6) {
                    // EnsureHandle creates the native window now, because the constructor runs
                    // before the window is shown and SetParent needs a real handle to reparent
                    // under the taskbar window.
                    IntPtr hwnd = new WindowInteropHelper(this).EnsureHandle();
                    IntPtr trayhwnd = WindowTools.FindWindow("Shell_TrayWnd", null);
                    WindowTools.SetParent(hwnd, trayhwnd);
                }
                else {
                    IntPtr hwnd = new WindowInteropHelper(this).Handle;
                    WindowTools.SetWindowPos(hwnd, 1, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
                }
            }
            catch (ApplicationException e) {
                // Only ApplicationException is caught here; any other exception from the interop
                // calls leaves the constructor.
                System.Windows.MessageBox.Show(this, e.Message, ResourceComponent.ObjectStore);
            }
        }

        private void PasswordTextBox_unlock_MouseDown(object sender, MouseButtonEventArgs e) {
            // Changes the enabled flag only in the loaded config object, then hides the window.
            // Handled stops the press from reaching the window's OnMouseDown, so no drag starts on
            // a hidden window.
            AppHost.GetInstance().GetConfig().basic.enableDeskMiniWindow = false;
            SetVisible(false);
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e) {
            base.OnMouseDown(e);
            if (e.ChangedButton == MouseButton.Left) {
                try {
                    // DragMove throws if the left button is no longer down when it runs, so the
                    // exception is swallowed and the press is ignored.
                    this.DragMove();
                }
                catch (Exception) {
                }
            }
        }

        protected override void OnActivated(EventArgs e) {
            // Repeats the constructor's z-order call each time the window is activated, on OS
            // major version 6 and above only.
            if (Environment.OSVersion.Version.Major >= 6) {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                WindowTools.SetWindowPos(hwnd, 1, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
            }
        }

        private void DeskMiniWindow_Load(object sender, RoutedEventArgs e) {
            // Places the widget 70 px from the right edge of the primary screen. For example, a
            // 1920 px wide screen and a 300 px wide window give Left = 1550.
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width - 70;
            this.Top = 50;
            foreach (UIElement element in ButtonPanel.Children) {
                // Every child of ButtonPanel starts hidden, whatever the XAML sets.
                element.Visibility = System.Windows.Visibility.Hidden;
            }
            if (!AppHost.GetInstance().GetConfig().basic.enableDeskMiniWindow) {
                SetVisible(false);
            }
            // Fills the card and counters first, then loads the list used by list playback.
            ReloadData();
            ReLoadUserWords();
        }

        private void ReLoadUserWords() {
            DbSession context = AppHost.GetInstance().NetUserDictDb();
            // Loads every user-dictionary word at once, ordered newest first, replacing any list
            // chosen through the dialog.
            userWordsPlay = context.Query<UserWord>().OrderByDesc(p => p.AddTime).ToList();

            // The counter always shows 0 of the list size here, whatever playIndex holds.
            ListCountText.Text = string.Format("0/{0}", userWordsPlay.Count);
        }

        public void ReloadData() {
            // When no word exists, every field, including the three counters, shows placeholders
            // instead of zero.
            if (ReloadSuspended) return;
            DbSession context_local = AppHost.GetInstance().LocalCommonDictDb();
            DbSession context_net = AppHost.GetInstance().NetCommonDict2Db();
            preUserWord = context_net.Query<UserWord>().OrderByDesc(p => p.AddTime).FirstOrDefault();
            if (preUserWord == null) {
                AgeText.Text = "---";
                WordText.Text = "---";
                PhoneticText.Text = "---";
                DescText.Text = "---";
                TodayCountText.Text = "---";
                WeekCountText.Text = "---";
                TotalCountText.Text = "---";
                return;
            }
            // The description comes from the local dictionary by exact Word match. When none
            // matches, DictInfo becomes null and the else-branch below fills the fallback texts.
            FenvaVio.Plug.Model.Res.WordDescribe wordDescribe = context_local.Query<FenvaVio.Plug.Model.Res.WordDescribe>().Where(p => p.Word == preUserWord.Word).FirstOrDefault();
            preUserWord.DictInfo = wordDescribe?.DictInfo;
            DateTime todayTime = DateTime.Now;
            // Assumes AddTime has a value; a null AddTime throws InvalidOperationException from
            // .Value.
            TimeSpan timeSpan = todayTime.Subtract(preUserWord.AddTime.Value);
            string v;
            // Uses only the largest non-zero unit, truncated. For example, 1 day 5 hours gives
            // "1天前", 3 h 40 min gives "3小时前", and under one minute gives "刚刚".
            if (timeSpan.Days > 0) {
                v = timeSpan.Days + "天前";
            }
            else if (timeSpan.Hours > 0) {
                v = timeSpan.Hours + "小时前";
            }
            else if (timeSpan.Minutes > 0) {
                v = timeSpan.Minutes + "分钟前";
            }
            else {
                v = "刚刚";
            }
            AgeText.Text = v;
            WordText.Text = this.preUserWord.Word;
            if (this.preUserWord.DictInfo != null) {
                PhoneticText.Text = "英音：" + this.preUserWord.DictInfo.PhoneticUK + "\t";
                DescText.Text = this.preUserWord.DictInfo.GetFirstDesc();
                DescText.ToolTip = this.preUserWord.DictInfo.MeanString();
            }
            else {
                PhoneticText.Text = "未知";
                DescText.Text = "无查询结果";
                DescText.ToolTip = String.Empty;
            }

            #region 计算数据
            // Midnight of the current local day, so the count covers words added since 00:00
            // today.
            DateTime tomorrow1 = todayTime.Date;
            var wCount = context_net.Query<UserWord>().Where(p => p.AddTime >= tomorrow1).Count();
            DateTime tomorrow2 = todayTime.Date;
            // Walks back day by day to the most recent Monday, which is today when today is
            // Monday. On a Thursday it steps back three days, so the week count starts Monday
            // 00:00.
            while (tomorrow2.DayOfWeek != DayOfWeek.Monday) {
                tomorrow2 = tomorrow2.AddDays(-1);
            }
            var wWeek = context_net.Query<UserWord>().Where(p => p.AddTime >= tomorrow2).Count();

            // Counts every row in the table, not only rows since a date.
            var mCount = context_net.Query<UserWord>().Count();

            TodayCountText.Text = wCount.ToString();
            WeekCountText.Text = wWeek.ToString();
            TotalCountText.Text = mCount.ToString();
            #endregion
        }

        private void Border_control_playName_MouseDown(object sender, EventArgs e) {
            //Play_Name_Sound
            if (preUserWord == null || preUserWord.DictInfo == null || String.IsNullOrEmpty(preUserWord.DictInfo.SoundUK)) return;
            // Plays the UK pronunciation once, with no completion callback, so no loop starts.
            commonPlayer.PlayMusic(preUserWord.DictInfo.SoundUK, null);
        }

        private void Border_control_playPause_MouseDown(object sender, EventArgs e) {
            // Starting the loop needs a word with a UK sound; stopping is always allowed.
            if (LoopSoundButton.Tag.ToString() == "图标-停止" && (preUserWord == null || preUserWord.DictInfo == null || String.IsNullOrEmpty(preUserWord.DictInfo.SoundUK))) return;
            if (LoopSoundButton.Tag.ToString() == "图标-停止") {
                // When list playback is running, the list-play handler takes its pause branch and
                // stops it. The 300 ms sleep on the UI thread gives that stop time to take effect
                // before the new sound starts.
                if (LoopDictButton.Tag.ToString() == "图标-暂停") {
                    Border_control_playNext_MouseDown(null, null);
                    System.Threading.Thread.Sleep(300);
                }
                //开启新词播放                
                LoopSoundButton.Tag = "图标-暂停";
                LoopSoundButton.PressedPath = UIResources.Icon_Control_Pause;
                LoopSoundButton.NormalPath = UIResources.Icon_Control_Pause;
                // PlayPreUserWordLoop is the completion callback, and it re-registers itself after
                // each play.
                commonPlayer.PlayMusic(preUserWord.DictInfo.SoundUK, PlayPreUserWordLoop);
            }
            else {
                //停止播放
                LoopSoundButton.Tag = "图标-停止";
                LoopSoundButton.PressedPath = UIResources.Icon_Control_Play;
                LoopSoundButton.NormalPath = UIResources.Icon_Control_Play;
                commonPlayer.StopPlayMusic();
            }
        }

        private void PlayPreUserWordLoop() {
            // Reads preUserWord again on each cycle, so a word set through SetLoopPlay takes over
            // from the next cycle onward.
            UserWord word = preUserWord;
            if (word == null || word.DictInfo == null || String.IsNullOrEmpty(word.DictInfo.SoundUK)) {
                // The UI change goes through Dispatcher.Invoke because this method runs as a
                // player completion callback.
                this.Dispatcher.Invoke(new ThreadStart(delegate {
                    LoopSoundButton.Tag = "图标-停止";
                    LoopSoundButton.PressedPath = UIResources.Icon_Control_Play;
                    LoopSoundButton.NormalPath = UIResources.Icon_Control_Play;
                }));
                return;
            }
            string playText = string.Empty;
            if (AppHost.GetInstance().GetConfig().loopPlay.loopPlayDesc) {
                string content = word.DictInfo.GetFirstDesc();
                int ttsPerson = AppHost.GetInstance().GetConfig().tts.ttsPerson;
                int ttsSpeed = AppHost.GetInstance().GetConfig().tts.ttsSpeed;
                int ttsTone = AppHost.GetInstance().GetConfig().tts.ttsTone;
                playText = string.Empty;
                // Builds the spoken description from the current TTS voice, speed and tone
                // settings, and plays it after a one-second pause.
                playText = TtsHelper.GetUploadFilePath(content, ttsPerson, ttsSpeed, ttsTone);
                Thread.Sleep(1000);
                commonPlayer.PlayMusic(playText, delegate {
                    // With loopPlayWaitSecond = 3, one cycle is: word sound, 1 s pause,
                    // description, 3 s (3000 ms) pause, word sound again. Each sleep blocks the
                    // thread running the callback.
                    Thread.Sleep(AppHost.GetInstance().GetConfig().loopPlay.loopPlayWaitSecond * 1000);
                    commonPlayer.PlayMusic(word.DictInfo.SoundUK, PlayPreUserWordLoop);
                });
            }
            else {
                Thread.Sleep(AppHost.GetInstance().GetConfig().loopPlay.loopPlayWaitSecond * 1000);
                commonPlayer.PlayMusic(word.DictInfo.SoundUK, PlayPreUserWordLoop);
            }
        }

        public void SetLoopPlay(FenvaVio.Plug.Model.Spirit4.UserWord model) {
            // The field is replaced before the null check, so passing null clears the looped word
            // but leaves the card's texts as they were.
            this.preUserWord = model;
            if (preUserWord == null) return;
            DbSession context_local = AppHost.GetInstance().LocalCommonDictDb();
            FenvaVio.Plug.Model.Res.WordDescribe wordDescribe = context_local.Query<FenvaVio.Plug.Model.Res.WordDescribe>().Where(p => p.Word == preUserWord.Word).FirstOrDefault();
            preUserWord.DictInfo = wordDescribe?.DictInfo;
            DateTime todayTime = DateTime.Now;
            TimeSpan timeSpan = todayTime.Subtract(preUserWord.AddTime.Value);
            string v;
            if (timeSpan.Days > 0) {
                v = timeSpan.Days + "天前";
            }
            else if (timeSpan.Hours > 0) {
                v = timeSpan.Hours + "小时前";
            }
            else if (timeSpan.Minutes > 0) {
                v = timeSpan.Minutes + "分钟前";
            }
            else {
                v = "刚刚";
            }
            AgeText.Text = v;
            WordText.Text = this.preUserWord.Word;
            if (this.preUserWord.DictInfo != null) {
                PhoneticText.Text = "英音：" + this.preUserWord.DictInfo.PhoneticUK + "\t";
                DescText.Text = this.preUserWord.DictInfo.GetFirstDesc();
                DescText.ToolTip = this.preUserWord.DictInfo.MeanString();
                // Starts the single-word loop only when the word has a description and the loop is
                // stopped. A running loop simply picks up the new word at its next cycle.
                if (LoopSoundButton.Tag.ToString() == "图标-停止") {
                    Border_control_playPause_MouseDown(null, null);
                }
            }
        }

        public void SetLoopTimerTick(int value) {
        }

        private void Border_control_playPre_MouseDown(object sender, EventArgs e) {
            // Does nothing at the first word. It does not clear isPlayPauseState, so while list
            // playback is paused the chain ends after this one play.
            if (playIndex > 0) {
                playIndex--;
                playDictCount = 0;
                // Resetting playDictCount gives the previous word a full round of repeats.
                currentUserWord = userWordsPlay[playIndex];
                SetCur_currentUserWord();
                this.Dispatcher.Invoke(new ThreadStart(delegate {
                    CurrentWordText.Text = currentUserWord.Word;
                    CurrentDescText.Text = currentUserWord.DictInfo?.GetFirstDesc();
                    AppHost.GetInstance().GetEventHub().FireChangeSelected(currentUserWord);
                }));
                this.commonPlayer.PlayMusic(currentUserWord.DictInfo?.SoundUK, delegate {
                    DeskMiniWindow_win_Lgj_LoopPlayEvent2(null, null);
                });
            }
        }

        private void SetCur_currentUserWord() {
            // Fills DictInfo from the local dictionary by exact word, or sets it to null when no
            // entry matches.
            if (currentUserWord == null) return;
            DbSession context_local = AppHost.GetInstance().LocalCommonDictDb();
            FenvaVio.Plug.Model.Res.WordDescribe wordDescribe = context_local.Query<FenvaVio.Plug.Model.Res.WordDescribe>().Where(p => p.Word == currentUserWord.Word).FirstOrDefault();
            currentUserWord.DictInfo = wordDescribe?.DictInfo;
        }

        private void Border_control_playNext_MouseDown(object sender, EventArgs e) {
            // A tag value of "图标-播放" means list playback is idle or paused, so this click starts
            // it; otherwise the click pauses it.
            if (LoopDictButton.Tag.ToString() == "图标-播放") {
                if (userWordsPlay.Count == 0) {
                    // Reloads once when the list is empty. If words are found, the recursive call
                    // lands in the else-branch, because the list is no longer empty.
                    ReLoadUserWords();
                    if (userWordsPlay.Count == 0) {
                        MessageHelper.ShowToastTips("没有可播放的单词");
                    }
                    else {
                        Border_control_playNext_MouseDown(null, null);
                    }
                }
                else {
                    playDictCount = 0;
                    LoopDictButton.Tag = "图标-暂停";
                    LoopDictButton.PressedPath = UIResources.Icon_Control_Pause;
                    LoopDictButton.NormalPath = UIResources.Icon_Control_Pause;
                    // Stops the single-word loop first, because both modes share commonPlayer.
                    if (LoopSoundButton.Tag.ToString() == "图标-暂停") {
                        Border_control_playPause_MouseDown(null, null);
                        Thread.Sleep(300);
                    }

                    // Wraps to the start when the index is at or past the last word. With 5 words
                    // and playIndex 4, playback restarts at 0, and otherwise it resumes at the
                    // current index rather than the next.
                    if (playIndex >= userWordsPlay.Count - 1) playIndex = 0;
                    currentUserWord = userWordsPlay[playIndex];
                    SetCur_currentUserWord();
                    CurrentWordText.Text = currentUserWord.Word;
                    CurrentDescText.Text = currentUserWord.DictInfo?.GetFirstDesc();
                    AppHost.GetInstance().GetEventHub().FireChangeSelected(currentUserWord);
                    // Clearing the pause flag lets LoopPlayEvent2 continue the chain after this
                    // first play.
                    isPlayPauseState = false;

                    commonPlayer.PlayMusic(currentUserWord.DictInfo?.SoundUK, delegate {
                        DeskMiniWindow_win_Lgj_LoopPlayEvent2(null, null);
                    });
                }
            }
            else {
                // The flag stops the chain at its next callback, even if StopPlayMusic lets the
                // current callback still run.
                isPlayPauseState = true;
                LoopDictButton.Tag = "图标-播放";
                LoopDictButton.PressedPath = UIResources.Icon_Control_Resume;
                LoopDictButton.NormalPath = UIResources.Icon_Control_Resume;
                commonPlayer.StopPlayMusic();
                AppHost.GetInstance().GetEventHub().FireChangeSelected(null);
            }
        }

        private void DeskMiniWindow_win_Lgj_LoopPlayEvent2(object sender, EventArgs e) {
            if (isPlayPauseState) {
                commonPlayer.StopPlayMusic();
                AppHost.GetInstance().GetEventHub().FireChangeSelected(null);
                return;
            }
            // Counts the play that just finished. With dictPlayer.playDictCount = 2, the counts
            // run 1, 2 and 3, and only 3 > 2 advances, so each word plays three times.
            playDictCount++;
            // A word without sound pauses list playback here instead of skipping to the next word.
            if (currentUserWord == null|| string.IsNullOrEmpty(currentUserWord.DictInfo?.SoundUK)) {
                this.Dispatcher.Invoke(new ThreadStart(delegate {
                    LoopDictButton.Tag = "图标-播放";
                    isPlayPauseState = true;
                    LoopDictButton.PressedPath = UIResources.Icon_Control_Resume;
                    LoopDictButton.NormalPath = UIResources.Icon_Control_Resume;
                }));
            }
            else {
                string playText = string.Empty;

                if (AppHost.GetInstance().GetConfig().loopPlay.loopPlayDesc) {
                    string content = currentUserWord.DictInfo?.GetFirstDesc();
                    int ttsPerson = AppHost.GetInstance().GetConfig().tts.ttsPerson;
                    int ttsSpeed = AppHost.GetInstance().GetConfig().tts.ttsSpeed;
                    int ttsTone = AppHost.GetInstance().GetConfig().tts.ttsTone;
                    playText = string.Empty;
                    playText = TtsHelper.GetUploadFilePath(content, ttsPerson, ttsSpeed, ttsTone);

                    Thread.Sleep(1000);
                    // With descriptions enabled, each repeat plays: word sound, 1 s pause,
                    // description, the configured wait, then either the word sound again or the
                    // next word.
                    commonPlayer.PlayMusic(playText, delegate {
                        Thread.Sleep(AppHost.GetInstance().GetConfig().loopPlay.loopPlayWaitSecond * 1000);
                        if (playDictCount > AppHost.GetInstance().GetConfig().dictPlayer.playDictCount) {
                            DeskMiniWindow_win_Lgj_LoopPlayEvent2_next(null, null);
                        }
                        else {
                             commonPlayer.PlayMusic(currentUserWord.DictInfo?.SoundUK, delegate {
                                DeskMiniWindow_win_Lgj_LoopPlayEvent2(null, null);
                              }); 
                        }


                    });
                }
                else {
                    Thread.Sleep(AppHost.GetInstance().GetConfig().loopPlay.loopPlayWaitSecond * 1000);
                    if (playDictCount > AppHost.GetInstance().GetConfig().dictPlayer.playDictCount) {
                        DeskMiniWindow_win_Lgj_LoopPlayEvent2_next(null, null);
                    }
                    else {
                        commonPlayer.PlayMusic(currentUserWord.DictInfo?.SoundUK, delegate {
                            DeskMiniWindow_win_Lgj_LoopPlayEvent2(null, null);
                        });
                    }
                }
            }
        }
        private void DeskMiniWindow_win_Lgj_LoopPlayEvent2_next(object sender, EventArgs e) {
            // Stops the current sound before switching, so a manual PlayNextDict call interrupts
            // mid-play.
            commonPlayer.StopPlayMusic();
            // At the last index this only clears currentUserWord. No new play starts, so no
            // further callback arrives and the chain ends.
            if (playIndex >= userWordsPlay.Count - 1) {
                currentUserWord = null;
            }
            else {
                playDictCount = 0;
                playIndex++;
                currentUserWord = userWordsPlay[playIndex];
                SetCur_currentUserWord();

                this.Dispatcher.Invoke(new ThreadStart(delegate {
                    CurrentWordText.Text = currentUserWord.Word;
                    CurrentDescText.Text = currentUserWord.DictInfo?.GetFirstDesc();
                    AppHost.GetInstance().GetEventHub().FireChangeSelected(currentUserWord);
                }));
                commonPlayer.PlayMusic(currentUserWord.DictInfo?.SoundUK, delegate {
                    DeskMiniWindow_win_Lgj_LoopPlayEvent2(null, null);
                });
            }
        }



        public void PlayNextDict() {
            // Advances directly without checking isPlayPauseState, so it starts the next word even
            // while paused, and that word's callback then stops the chain.
            DeskMiniWindow_win_Lgj_LoopPlayEvent2_next(null, null);
        }

        public void PlayPreDict() {
            Border_control_playPre_MouseDown(null, null);
        }



        private void Border_control_movePanel_down_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Opens settings modally, and Handled keeps the press from starting a window drag.
            SettingsWindow window = new SettingsWindow();
            window.ShowDialog();
            e.Handled = true;
        }

        private void TextBlock_reCountDate_MouseDown(object sender, MouseButtonEventArgs e) {
            // Manual refresh; it returns without change while ReloadSuspended is true.
            ReloadData();
        }

        public void SetVisible(bool visibily) {
            if (visibily) {
                this.Show();
            }
            else {
                this.Hide();
            }
        }

        private void TextBlock_newWordCount_MouseDown(object sender, MouseButtonEventArgs e) {
            WordSelectionDialog window = new WordSelectionDialog();
            if (window.ShowDialog() == true) {
                // The selected list replaces userWordsPlay without stopping playback that is
                // already running. That playback's next advance increments playIndex from 0 to 1
                // in the new list.
                userWordsPlay = window.SelectedWords;
                playIndex = 0;
                ListCountText.Text = string.Format("0/{0}",userWordsPlay.Count);
            }
        }
    }
}
