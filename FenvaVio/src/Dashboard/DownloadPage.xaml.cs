/*
 * A dialog that fetches an article's audio split into segments and sends each segment to the
 * server for the current user. On load it requests the article by its official id when one exists,
 * otherwise by ResId, and stores the reply's MediaContent as a list of segments. The download
 * button starts a background thread that sends the segments in order. It routes each UI update
 * back through the Dispatcher and re-enables the button once all segments are sent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug.Mp3Menu;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace Dashboard
{
    /// <summary>
    /// DownloadPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class DownloadPage : BaseWindow
    {

        #region 页面参数

        /// <summary>
        /// 资讯
        /// </summary>
        MyResLibrary p_MyResLibrary = null;

        /// <summary>
        /// 资讯分段
        /// </summary>
        List<List<MyResLibraryItem>> mListMyResLibraryItems = null;

        #endregion


        public DownloadPage()
        {
            InitializeComponent();
        }

        public DownloadPage(MyResLibrary library)
        {
            // OnLoaded reads p_MyResLibrary, so this constructor is the one that supplies it. The
            // field is set before InitializeComponent runs.
            p_MyResLibrary = library;
            InitializeComponent();
        }



        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The official id wins when it is non-empty; with OfficialResId empty and ResId "r1",
            // "r1" is requested. Start stays disabled until the reply has filled the segments.
            StartButton.SetEnabled(false);
            ResourceHolder<string> pram = new ResourceHolder<string>(
                string.IsNullOrEmpty(p_MyResLibrary.OfficialResId) ? p_MyResLibrary.ResId : p_MyResLibrary.OfficialResId);
            ApiClient.ze(
               this,
               "://getArticleInfo",
               pram,
               new CallBackJson(OnArticleLoaded),
               message => MessageBoxHelper.ShowMessage(message));

        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns false to its
            // caller.
            DialogResult = false;
        }

        /// <summary>
        /// 下载资讯
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadClick(object sender, EventArgs e)
        {
            // The button stays disabled until the worker finishes, so a second run can't start
            // over the first. As a background thread, the worker doesn't keep the process alive on
            // exit.
            StartButton.SetEnabled(false);
            Thread thread = new Thread(new ThreadStart(DownloadAll));
            thread.IsBackground = true;
            thread.Start();


        }

        private void DownloadAll()
        {
            // The signed record uses the object returned by Clone, with ResId replaced by
            // OfficialResId when that is set. The UI call below still passes p_MyResLibrary.
            MyResLibrary OkreadResInfo = p_MyResLibrary.Clone() as MyResLibrary;


            if (!string.IsNullOrEmpty(OkreadResInfo.OfficialResId))
            {
                OkreadResInfo.ResId = OkreadResInfo.OfficialResId;
            }
            //资讯分段下载
            foreach (List<MyResLibraryItem> item in mListMyResLibraryItems)
            {
                if (!string.IsNullOrEmpty(OkreadResInfo.OfficialResId))
                {
                    // For an official article, every item in the segment is marked not local
                    // before it is serialized.
                    item.ForEach(j => j.isLocal = false);
                }
                
                //音频下载
                UploadRecord<string, string, string> cwStrs = new UploadRecord<string, string, string>(
                        AppHost.hhv().hid().userId,
                        PayloadCodec.Encode(JsonConvert.SerializeObject(OkreadResInfo)),
                        PayloadCodec.Encode(JsonConvert.SerializeObject(item))
                   );
                // Segments are sent one at a time on this thread, in MediaContent order, and each
                // send is followed by a UI-thread update.
                ApiClient.ze("Api_getUserContent", cwStrs);
                // Invoke runs the delegate on the UI thread and blocks until it returns, because
                // WPF controls can't be touched from this worker thread.
                this.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    Mp3MenuControl.fuj().fut(p_MyResLibrary);
                }));

            }
            this.Dispatcher.Invoke(new ThreadStart(() =>
            {
                StartButton.SetEnabled(true);
            }));
        }

        #region 私有函数

        private void OnArticleLoaded(JObject xson)
        {
            // MediaContent is an array of arrays; each inner array becomes one segment, sent in
            // one request by DownloadAll.
            mListMyResLibraryItems = xson["Article"]["MediaContent"].ToObject<List<List<MyResLibraryItem>>>();
            StartButton.SetEnabled(true);
        }

        #endregion
    }
}
