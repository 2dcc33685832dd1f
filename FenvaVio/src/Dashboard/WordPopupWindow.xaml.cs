/*
 * Drives the desktop word player. LoadWords fills an in-memory list of saved words, newest first,
 * and ShowCurrentWord renders the entry at the current index. Back and Next move that index, and
 * when auto-play is on they start PlayCurrentWord. The sound-completion callbacks then repeat the
 * word, optionally speak its first definition, and advance. A background TimerLoop counts down and
 * advances the word when auto-play is off. It touches the UI only through Dispatcher.Invoke.
 * Button Tag values act as the on/off flags for auto-play and desktop lock.
 */
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using OnlineServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// WordPopupWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WordPopupWindow : BaseWindow
    {
        /// <summary>
        /// The current word list, filled by LoadWords or by the selection dialog; userDatasI
        /// indexes into it and stays in range for a non-empty list.
        /// </summary>
        private List<UserWord> userDatasE = new List<UserWord>();
        private int userDatasI = 0;
        private UserWord NowWord = null;
        private SoundPlayer player1 = new SoundPlayer();
        /// <summary>
        /// Completed plays of the current word during auto-play; compared against playDictCount and
        /// reset whenever the word changes.
        /// </summary>
        private int playCount = 0;
        /// <summary>
        /// Mirrors AutoPlayButton.Tag for the timer thread, which reads this field instead of
        /// touching the button.
        /// </summary>
        private bool isAutoPlaying = false;

        public WordPopupWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// 界面加载完毕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {

            //初始化设定
            this.Topmost = AppHost.GetInstance().GetAllConfig().dictPlayer.enableTopmost;            
            // Places the window 70 px in from the right edge of the primary screen and 50 px from
            // the top.
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width - 70;
            this.Top = 50;
            // A disabled mini window is only collapsed, so words still load and the timer thread
            // still starts.
            if (AppHost.GetInstance().GetAllConfig().basic.enableDeskMiniWindow == false)
            {
                this.Visibility = Visibility.Collapsed;
            }
            //数据加载
            LoadWords();
            //播放数据
            UiDispatcher.Async(new System.Threading.ThreadStart(TimerLoop));


        }


        private void TimerLoop()
        {
            // The interval is read once here and again on each reset. A change to timerChangeWord
            // takes effect only after the current countdown ends.
            int timecount = AppHost.GetInstance().GetAllConfig().dictPlayer.timerChangeWord;
            while (true)
            {
                System.Threading.Thread.Sleep(1000);
                if (AppHost.GetInstance().GetAllConfig().dictPlayer.enableTimerChange == false)
                {
                    // While timed switching is off, each pass waits 3 s in total, and the
                    // countdown pauses rather than resetting.
                    System.Threading.Thread.Sleep(2000);
                    continue;
                }
                // Zero is detected one tick after it is displayed. With timerChangeWord = 3 the
                // header shows 2, 1, 0, and the fourth tick advances, so a switch happens every
                // timerChangeWord + 1 seconds.
                if (timecount <= 0)
                {
                    timecount = AppHost.GetInstance().GetAllConfig().dictPlayer.timerChangeWord;
                    // When auto-play is running, the countdown still resets but does not advance,
                    // because the sound callbacks control the pace.
                    if (isAutoPlaying == false)
                    {
                        this.Dispatcher.Invoke(new ThreadStart(delegate
                        {
                            Next_MouseDown(null, null);
                        }));

                    }
                }
                else
                {
                    timecount -= 1;

                    this.Dispatcher.Invoke(new ThreadStart(delegate
                    {
                        this.HeaderText.Text = timecount.ToString();
                    }));
                }
            }
        }
        /// <summary>
        /// 数据初始化
        /// </summary>
        private void LoadWords()
        {
            DbSession db = AppHost.GetInstance().GetDbContext();
            // Only words with an AddTime are kept, which makes AddTime.Value in ShowCurrentWord
            // readable. Reloading always restarts at the newest word.
            this.userDatasE = db.Query<UserWord>().Where(p00 => p00.AddTime != null).OrderByDesc(p01 => p01.AddTime).ToList();
            this.userDatasI = 0;
            this.ShowCurrentWord();
        }
        private void ShowCurrentWord()
        {
            // Clears the meanings first so that lines from the previous word never pile up.
            this.MeaningsPanel.Children.Clear();
            if (this.userDatasE.Count == 0)
            {
                this.ElapsedText.Text = "0秒前";
                this.WordText.Text = "#";
                this.PhoneticText.Text = "#   /#";
                this.MeaningsPanel.Children.Add(new TextBlock
                {
                    Text = "默认",
                    Tag = "1#"
                });
                return;
            }
            this.NowWord = this.userDatasE[this.userDatasI];
            DbSession db = AppHost.GetInstance().GetResDbContext();
            // Matches on the exact word in the resource database and caches DictInfo on NowWord,
            // so the play methods can use it without querying again.
            WordDescribe describe = db.Query<WordDescribe>().Where(p00 => p00.Word == this.NowWord.Word).FirstOrDefault();
            this.NowWord.DictInfo = ((describe == null) ? null : describe.DictInfo);
            TimeSpan time1 = DateTime.Now.Subtract(this.NowWord.AddTime.Value);
            string text = string.Empty;
            // Shows only the largest non-zero unit. For example, 1 day 5 h gives 1天前, 2 h 40 min
            // gives 2小时前, and anything under a minute gives 刚刚.
            if (time1.Days > 0)
            {
                text = time1.Days.ToString() + "天前";
            }
            else if (time1.Hours > 0)
            {
                text = time1.Hours.ToString() + "小时前";
            }
            else if (time1.Minutes > 0)
            {
                text = time1.Minutes.ToString() + "分钟前";
            }
            else
            {
                text = "刚刚";
            }
            this.ElapsedText.Text = text;
            this.WordText.Text = this.NowWord.Word;
            bool flag = (describe != null) && (describe.DictInfo != null);
            if (flag)
            {
                // Only the exact value 美音 selects US data; any other setting falls back to UK. The
                // sound methods use the same rule.
                bool flag2 = AppHost.GetInstance().GetAllConfig().basic.clickPlaySound == "美音";
                if (flag2)
                {
                    this.PhoneticText.Text = ("美[ " + describe.DictInfo.PhoneticUS) + " ]";
                }
                else
                {
                    this.PhoneticText.Text = ("英[ " + describe.DictInfo.PhoneticUK) + " ]";
                }
                foreach (Mean word in describe.DictInfo.ListMeans)
                {
                    TextBlock temp = new TextBlock
                    {
                        Text = word.Key + " : " + word.Value,
                        Tag = "1#",
                        TextWrapping = TextWrapping.Wrap,
                    };
                    this.MeaningsPanel.Children.Add(temp);
                }
            }
        }
        private void PlaySound_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Does nothing when no word is shown or the word has no dictionary data.
            bool flag = (this.NowWord != null) && (this.NowWord.DictInfo != null);
            if (flag)
            {
                bool flag2 = AppHost.GetInstance().GetAllConfig().basic.clickPlaySound == "美音";
                if (flag2)
                {
                    AppHost.GetInstance().GetSoundPlayer().Play(this.NowWord.DictInfo.SoundUS, null);
                }
                else
                {
                    AppHost.GetInstance().GetSoundPlayer().Play(this.NowWord.DictInfo.SoundUK, null);
                }

            }
        }
        private void Refresh_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.LoadWords();
        }
        private void SelectWords_MouseDown(object sender, MouseButtonEventArgs e)
        {
            bool showFlag = true;
            WordSelectionDialog w = new WordSelectionDialog();
            bool retbool;
            // ShowDialog returns a nullable bool, so only an explicit true replaces the list;
            // cancelling keeps the current word and index.
            retbool = w.ShowDialog() == showFlag;
            if (retbool)
            {
                this.userDatasE = w.SelectedWords;
                this.userDatasI = 0;
                this.ShowCurrentWord();
            }
        }


        private void Back_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.player1.Stop();
            // Stops at the first word without wrapping around. With auto-play on, stepping back
            // plays the newly shown word.
            bool flag = this.userDatasI <= 0;
            if (!flag)
            {
                this.userDatasI--;
                this.ShowCurrentWord();
                bool flag2 = this.AutoPlayButton.Tag != null;
                if (flag2)
                {
                    PlayCurrentWord();
                }
            }
        }

        private void AutoPlay_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
            // Tag null means auto-play is off and an empty string means it is on. Turning it on
            // clears playCount and starts playing at once.
            bool flag = this.AutoPlayButton.Tag == null;
            if (flag)
            {
                this.playCount = 0;
                this.AutoPlayButton.ToolTip = "播放中";
                this.AutoPlayButton.Tag = string.Empty;
                this.isAutoPlaying = true;
                PlayCurrentWord();
            }
            else
            {
                this.AutoPlayButton.ToolTip = "等待中";
                this.AutoPlayButton.Tag = null;
                this.isAutoPlaying = false;
                this.player1.Stop();
            }
        }


 

        /// <summary>
        /// A word with no dictionary data or no audio for the chosen accent raises an alert and
        /// calls Next_MouseDown. With auto-play still on, that plays the next word, so several
        /// unplayable words in a row are skipped one after another until one plays or the list
        /// ends.
        /// </summary>
        private void PlayCurrentWord()
        {

            bool flag = this.NowWord == null;
            if (flag)
            {
                AppHost.GetInstance().GetNotifier().ShowToast("当前没有单词！", null);
            }
            else
            {
                
                bool flag2 = this.NowWord.DictInfo == null;
                if (flag2)
                {
                    AppHost.GetInstance().GetNotifier().ShowToast(this.NowWord.Word + "没有该单词的字典解析数据", null);
                    this.Next_MouseDown(null, null);
                }
                else
                {
                    
                    string text = AppHost.GetInstance().GetAllConfig().basic.clickPlaySound == "美音" ? this.NowWord.DictInfo.SoundUS : this.NowWord.DictInfo.SoundUK;
                    bool flag3 = string.IsNullOrEmpty(text);
                    if (flag3)
                    {
                        AppHost.GetInstance().GetNotifier().ShowToast(this.NowWord.Word + "没有音频数据，不给播放", null);
                        this.Next_MouseDown(null, null);
                    }
                    else
                    {
                        // OnWordSoundPlayed is passed as the completion callback and carries the
                        // auto-play chain forward.
                        this.player1.Play(text, new CallBack(this.OnWordSoundPlayed));
                    }
                }
            }
        }
        private void OnWordSoundPlayed()
        {
            // With playDesc on, one cycle is the word sound followed by its first description,
            // spoken from a file built from the TTS person, speed and tone settings. OnDescPlayed
            // then does the counting.
            bool playDesc = AppHost.GetInstance().GetAllConfig().dictPlayer.playDesc;
            if (playDesc)
            {
                string mean = this.NowWord.DictInfo.GetFirstDesc();
                int ttsPerson = AppHost.GetInstance().GetAllConfig().tts.ttsPerson;
                int ttsSpeed = AppHost.GetInstance().GetAllConfig().tts.ttsSpeed;
                int ttsTone = AppHost.GetInstance().GetAllConfig().tts.ttsTone;
                string fileName = string.Empty;
                fileName = TextToSpeech.GetBaiDuApi(mean, ttsPerson, ttsSpeed, ttsTone);
                Thread.Sleep(1000);
                player1.Play(fileName, new CallBack(this.OnDescPlayed));
            }
            else
            {
                this.playCount++;
                // Repeats until playCount reaches playDictCount. With a count of 2, the first play
                // gives 1 < 2 and replays, and the second gives 2, so the player waits
                // playDictNextWaitSecond seconds and advances. A word always plays at least once.
                bool flag = this.playCount < AppHost.GetInstance().GetAllConfig().dictPlayer.playDictCount;
                if (flag)
                {
                    // Continuing the chain goes through Dispatcher.Invoke so that PlayCurrentWord
                    // and Next_MouseDown update controls on the UI thread.
                    base.Dispatcher.Invoke(new ThreadStart(delegate { this.PlayCurrentWord(); }));
                }
                else
                {
                    Thread.Sleep(AppHost.GetInstance().GetAllConfig().dictPlayer.playDictNextWaitSecond * 1000);
                    base.Dispatcher.Invoke(new ThreadStart(delegate { this.Next_MouseDown(null, null); }));
                }
            }
        }
        private void OnDescPlayed()
        {
            // Counts one cycle after the spoken description, using the same repeat-then-wait rule
            // as the branch without a description.
            this.playCount++;
            bool flag = this.playCount < AppHost.GetInstance().GetAllConfig().dictPlayer.playDictCount;
            if (flag)
            {
                base.Dispatcher.Invoke(new ThreadStart(delegate { this.PlayCurrentWord(); }));
            }
            else
            {
                Thread.Sleep(AppHost.GetInstance().GetAllConfig().dictPlayer.playDictNextWaitSecond * 1000);
                base.Dispatcher.Invoke(new ThreadStart(delegate { this.Next_MouseDown(null, null); }));
            }
        }

        private void Next_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each move starts a fresh play count for the new word. player1.Stop() is called before
            // every move.
            this.playCount = 0;
            this.player1.Stop();
            bool flag = this.userDatasI < this.userDatasE.Count - 1;
            if (flag)
            {
                this.userDatasI++;
                this.ShowCurrentWord();
                bool flag2 = this.AutoPlayButton.Tag != null;
                if (flag2)
                {
                    PlayCurrentWord();
                }
            }
            else
            {
                // At the last word, auto-play is switched off through its own toggle and the user
                // is told how many words were shown. Without auto-play, the last word simply
                // stays.
                bool flag3 = this.AutoPlayButton.Tag != null;
                if (flag3)
                {
                    this.AutoPlay_MouseDown(null, null);
                    AppHost.GetInstance().GetNotifier().ShowToast(string.Concat(this.userDatasE.Count) + "个生词，已经浏览完毕.\r\n如果想循环播放，自行设置【桌面播放别词器】里面对应的播放参数", null);
                }
            }
        }
        private void Lock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.ToggleDesktopLock();
        }
        public void ToggleDesktopLock()
        {
            // LockButton.Tag is the lock flag. Locking ORs 32 into the window value at index -20
            // read through WindowTools, turns the button yellow, hides the toolbar and records the
            // state in the config.
            bool flag = this.LockButton.Tag == null;
            if (flag)
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                uint source = WindowTools.GetWindowLong(hwnd, -20);
                WindowTools.SetWindowLong(hwnd, -20, source | 32U);
                this.LockButton.Background = Brushes.Yellow;
                this.LockButton.Tag = "tihs is test";
                AppHost.GetInstance().GetNotifier().ShowToast("已经锁定桌面组件", null);
                this.ToolbarPanel.Visibility = Visibility.Collapsed;
                AppHost.GetInstance().GetAllConfig().dictPlayer.lockDesktopComponent = true;
            }
            else
            {
                IntPtr hwnd2 = new WindowInteropHelper(this).Handle;
                uint source2 = WindowTools.GetWindowLong(hwnd2, -20);
                // The AND mask clears the 32 bit that locking set and restores the toolbar and the
                // unlocked config flag.
                WindowTools.SetWindowLong(hwnd2, -20, source2 & ~32U);
                this.LockButton.Background = Brushes.White;
                this.LockButton.Tag = null;
                this.ToolbarPanel.Visibility = Visibility.Visible;
                AppHost.GetInstance().GetAllConfig().dictPlayer.lockDesktopComponent = false;
            }
        }

        /// <summary>
        /// Applies the lock state exactly as ToggleDesktopLock does, but never writes
        /// lockDesktopComponent. The window handle must already exist, because
        /// WindowInteropHelper.Handle is zero before the window is shown.
        /// </summary>
        public void SetDesktopLock(bool isLockDesktopComponent)
        {
            bool flag = isLockDesktopComponent == true;
            if (flag)
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                uint source = WindowTools.GetWindowLong(hwnd, -20);
                WindowTools.SetWindowLong(hwnd, -20, source | 32U);
                this.LockButton.Background = Brushes.Yellow;
                this.LockButton.Tag = "tihs is test";
                AppHost.GetInstance().GetNotifier().ShowToast("已经锁定桌面组件", null);
                this.ToolbarPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                IntPtr hwnd2 = new WindowInteropHelper(this).Handle;
                uint source2 = WindowTools.GetWindowLong(hwnd2, -20);
                WindowTools.SetWindowLong(hwnd2, -20, source2 & ~32U);
                this.LockButton.Background = Brushes.White;
                this.LockButton.Tag = null;
                this.ToolbarPanel.Visibility = Visibility.Visible;
            }
        }
        public void NextWord()
        {
            this.Next_MouseDown(null, null);
        }
        public void PreviousWord()
        {
            this.Back_MouseDown(null, null);
        }
        public void RefreshIfIdle()
        {
            // Reloads only when neither auto-play nor timed switching is active, because LoadWords
            // resets the index to 0 and would jump away from the word being played.
            bool flag2 = this.AutoPlayButton.Tag == null && AppHost.GetInstance().GetAllConfig().dictPlayer.enableTimerChange == false;
            if (flag2)
            {
                this.LoadWords();
            }
        }




    }
}
