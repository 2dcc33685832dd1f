/*
 * Records the user speaking one word, shows a running timer, and lets them replay the take, hear
 * the dictionary pronunciation and keep the take. Window_Loaded reads the word's dictionary entry
 * and builds the timer, then Window_ContentRendered prepares the store folder and starts the first
 * recording at once. recordBanner.Tag is the shared recording flag: it is non-null while recording
 * and null when stopped, and replay and save are refused while it is set. Clicking the banner
 * either stops the take or starts a fresh one. Saving copies the last take into the store folder
 * under the word's name and closes the dialog with a true result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using System.IO;
using System.Diagnostics;

using NAudio.Wave;
using NAudio.Lame;

using FenvaVio.Plug.Model.Res;

namespace Dashboard
{
    /// <summary>
    /// 临时口述
    /// </summary>
    public sealed partial class FileEditorDialog : BaseWindow
	{
        private VoiceRecorder recorder = null;
        private string currentWord = string.Empty;
        private FenvaVio.Plug.Model.Other.DictInfo dictInfo = null;
        private SoundPlayer player = new SoundPlayer();
        private string saveDirectory = string.Empty;//保存目录
        private string saveFile = string.Empty;//保存文件全路径
        /// <summary>
        /// Path of the latest take. It stays empty until the first recording starts, and each new
        /// take replaces it with a new file path.
        /// </summary>
        private string recordFile = string.Empty;//录音文件全路径
        #region 计时器
        /// <summary>
        /// The stopwatch measures the take; the 20 ms DispatcherTimer only redraws timeText from it
        /// on the UI thread.
        /// </summary>
        DispatcherTimer timer = null;
        Stopwatch stopwatch = new Stopwatch();

        #endregion

        public FileEditorDialog()
        {
            this.InitializeComponent();
        }

        public FileEditorDialog(string word)
        {
            this.currentWord = word;
            this.InitializeComponent();
        }

        #region 发音
        /// <summary>
        /// 发音
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SoundAnchor_Clicked(object sender, EventArgs e)
        {
            // Plays only when both the UK and US sound paths are present; the clickPlaySound
            // setting picks which of the two goes to the player.
            if (this.dictInfo != null && string.IsNullOrEmpty(this.dictInfo.SoundUK) == false && string.IsNullOrEmpty(this.dictInfo.SoundUS) == false)
            {
                player.Play(AppHost.GetInstance().GetConfig().basic.clickPlaySound == "美音" ? this.dictInfo.SoundUS : this.dictInfo.SoundUK, null);
            }
        }
        private void RecordPlayAnchor_Clicked(object sender, EventArgs e)
        {
            // Replay is refused while a take is still being recorded. A missing file is skipped,
            // and playback errors are swallowed.
            if (recordBanner.Tag != null)
            {
                return;
            }
            if (System.IO.File.Exists(recordFile))
            {
                try
                {
                    this.player.Play(recordFile, null);
                }
                catch { }
            }
        }
        #endregion
        #region Loaded 初始化
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DbSession data = AppHost.GetInstance().GetResDb();
            WordDescribe word = data.Query<WordDescribe>().Where(m => m.Word == this.currentWord).FirstOrDefault();
            this.dictInfo = word?.DictInfo;
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval =TimeSpan.FromMilliseconds(20);
            timer.Tick += Timer_Tick;

            this.wordText.Text = currentWord;
            if (this.dictInfo != null)
            {
                this.phoneticText.Text = "[" + (AppHost.GetInstance().GetConfig().basic.clickPlaySound == "美音" ? this.dictInfo.PhoneticUS : this.dictInfo.PhoneticUK) + "]";
            }
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Shows minutes, seconds and hundredths, each padded to two digits: 1 min 5 s 470 ms
            // gives 01:05.47.
            string TextStr = string.Format("{0}:{1}.{2}", stopwatch.Elapsed.Minutes.ToString().PadLeft(2, '0'), stopwatch.Elapsed.Seconds.ToString().PadLeft(2, '0'), (stopwatch.Elapsed.Milliseconds / 10).ToString().PadLeft(2, '0'));
            this.timeText.Text = TextStr;
        }
        #endregion
        #region Loaded 联网处理
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            this.recorder = new VoiceRecorder();

            // Fixed store folder under the working directory, created if absent;
            // SaveButton_MouseUp builds the saved file's path from it.
            this.saveDirectory = Directory.GetCurrentDirectory() + @"\plugIn\store\9CCEADF5-CE1D-4B8A-9F37-0BF23407C0E1";

            if (!Directory.Exists(this.saveDirectory))
            {
                Directory.CreateDirectory(this.saveDirectory);
            }
            BeginRecord();
        }
   
        /// <summary>
        /// Used both on first render and by the banner's re-record click, so every take starts the
        /// same way.
        /// </summary>
        private void BeginRecord()
        {
            string tem_f = Directory.GetCurrentDirectory();
            player.Play(tem_f + @"\plugIn\load\transform.exe", () =>
            {

            });
            StartRecording();
        }

        private void StartRecording()
        {
            recordBanner.IconBrush = (Brush)this.FindResource("走问_红色");
            recordBanner.Tag = "伟大的中国";
            timeText.Foreground = (Brush)this.FindResource("走问_红色");

            // recordFile first holds the folder for temporary takes and then the full path of a
            // new GUID-named mp3, so earlier takes in that folder are never overwritten.
            recordFile = Directory.GetCurrentDirectory() + @"\录音文件\临时口述";
            if (!Directory.Exists(recordFile))
            {
                Directory.CreateDirectory(recordFile);
            }

            recordFile = recordFile + "\\" + Guid.NewGuid().ToString() + ".mp3";

            this.recorder = new VoiceRecorder();
            this.recorder.Start(recordFile);
            stopwatch.Start();//开启
            timer.Start();
        }
        #endregion
        #region 录音/再录音[需要联网初始化]
        private void RecordBanner_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (recordBanner.Tag != null)
            {
                // Stopping clears the Tag flag, resets the stopwatch so the next take counts from
                // zero, and halts the display timer. timeText keeps the last shown time until
                // recording starts again.
                this.recorder.Stop();

                recordBanner.IconBrush = (Brush)this.FindResource("Must_下一步");
                timeText.Foreground = (Brush)this.FindResource("Must_下一步");
                recordBanner.Tag = null;
                stopwatch.Stop();
                stopwatch.Reset();
                timer.Stop();
                this.recorder = null;
            }
            else
            {
                BeginRecord();
            }
        }
        #endregion
        #region 保存
        private void SaveButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (recordBanner.Tag != null)
            {
                return;
            }
            // The saved file is named after the word, so saving again for the same word replaces
            // the earlier file. If the old file cannot be deleted, the method returns and the
            // dialog stays open.
            this.saveFile = this.saveDirectory + "\\" + this.currentWord + ".mp3";
            if (File.Exists(this.saveFile))
            {
                try
                {
                    File.Delete(this.saveFile);
                }
                catch 
                {
                    return;
                }
            }
            if (string.IsNullOrEmpty( this.recordFile)==false)
            {
                File.Copy(this.recordFile, this.saveFile);
            }
           
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            base.DialogResult = true;
        }
        #endregion
    }
}
