/*
 * Shows a side panel of albums and a paged list of tracks for the chosen album. Albums come from
 * two sources: local folders, each saved as an .ini file, and cloud categories. Choosing an album
 * fills mArticleInfos, either from .mp3 files on disk or from a background JSON call, then resets
 * to page 1 and gives the total to Pager. Every page change rebuilds the visible
 * ArticleItemControl rows from mArticleInfos, so that one list feeds the pager, the rows and the
 * player. Adding or deleting a local folder changes the .ini files and rebuilds the side panel.
 */
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// SeriesListPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class SeriesListPage : PageBase
    {
        #region 页面参数

        /// <summary>
        /// 当前页数
        /// </summary>
        int mCurPageNumber = 1;

        /// <summary>
        /// 每页数量
        /// </summary>
        int mPageCount = 20;

        /// <summary>
        /// 列表
        /// </summary>
        List<ArticleInfo> mArticleInfos = new List<ArticleInfo>();

        /// <summary>
        /// 当前选中的单元格
        /// </summary>
        ArticleItemControl mCurArticleItem = null;

        #endregion 页面参数

        public SeriesListPage()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The album-selected and menu handlers are attached before LoadSeriesList fills the
            // panel. The pager callback is attached after it and receives the 1-based page number
            // that LoadArticlePage expects.
            Panel.eng(new EventHandler(OnSeriesSelected));

            //初始化事件
            Panel.eng(new OnButtonClick(OnSeriesMenuClick));

            //加载专辑列表
            LoadSeriesList();

            Pager.bua(new CallBackInt(LoadArticlePage));
        }

        /// <summary>
        /// 书籍菜单列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="command"></param>
        private void OnSeriesMenuClick(object sender, string command)
        {
            if (sender == null)
            {
                return;
            }
            StackPanel stackPanel = sender as StackPanel;

            //磁盘专辑
            ListenSeries listenSeries = stackPanel.Tag as ListenSeries;
            // Only the delete command is handled; any other command from the album menu does
            // nothing.
            if (command == "删除")
            {
                // Cloud albums have no .ini file behind them, so deleting one is refused with a
                // message.
                if (listenSeries.isLocal == false)
                {
                    MessageBoxHelper.ShowMessage("云端专辑不允许删除");
                    return;
                }
                string ctx = FileHelper.EnsureDirectory("Config/ListenSeries.ini");
                // The path is rebuilt the same way OnAddLocalFolder wrote it, so album "Lessons"
                // maps to "Lessons.ini" in the config directory. Only that saved entry is removed;
                // the music folder itself is untouched.
                File.Delete(ctx + "/" + listenSeries.seriesName + ".ini");

                LoadSeriesList();
            }
        }

        /// <summary>
        /// 加载专辑列表
        /// </summary>
        private void LoadSeriesList()
        {
            Panel.ene();

            //普通专辑
            List<ListenCate> listenCates = AppHost.hhv().hil();

            // The returned path is used as a directory. Each .ini file inside it is one local
            // album: its file name is the album name and its UTF-8 text is the folder path.
            string hotResPath = FileHelper.EnsureDirectory("Config/ListenSeries.ini");
            string[] files = Directory.GetFiles(hotResPath, "*.ini");
            List<ListenSeries> listenSerieses = new List<ListenSeries>();
            foreach (string item in files)
            {
                string directory = File.ReadAllText(item, Encoding.UTF8);

                // For local albums seriesId holds the folder path, while cloud albums carry a
                // server id there. isLocal later decides whether tracks load from disk or from the
                // network.
                listenSerieses.Add(
                    new ListenSeries
                    {
                        seriesId = directory,
                        seriesName = Path.GetFileNameWithoutExtension(item),
                        isLocal = true

                    });
            }
            // The local group is passed before the cloud categories, even when no .ini exists and
            // the list is empty.
            Panel.ene("本地专辑", listenSerieses);

            foreach (ListenCate item in listenCates)
            {
                Panel.ene(item.cateName, item.listSeries);
            }

        }

        /// <summary>
        /// 加载书籍
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSeriesSelected(object sender, EventArgs e)
        {
            StackPanel stackPanel = sender as StackPanel;
            ListenSeries listenSeries = stackPanel.Tag as ListenSeries;

            // The title changes at once, but for a cloud album the track list changes only when
            // the reply arrives.
            Title.Text = listenSeries.seriesName;

            //加载磁盘文件
            if (listenSeries.isLocal == true)
            {
                // Only .mp3 files directly in the folder are listed, not those in subfolders. The
                // full path serves as both ArticleId and MediaFile, so each track's id is unique.
                if (!Directory.Exists(listenSeries.seriesId))
                {
                    MessageBoxHelper.ShowMessage("文件夹不存在");
                    return;
                }
                string[] Directories = Directory.GetFiles(listenSeries.seriesId, "*.mp3");

                mArticleInfos.Clear();
                foreach (string item1 in Directories)
                {
                    var item = new ArticleInfo();
                    item.ArticleId = item1;
                    item.ArticleName = Path.GetFileNameWithoutExtension(item1);
                    item.MediaFile = item1;
                    item.IsLocal=true;
                    // A lyric file is attached only when one with the same base name sits beside
                    // the track, e.g. "Unit1.mp3" pairs with "Unit1.lrc".
                    var LrcFile = Path.ChangeExtension(item1, ".lrc");
                    if (File.Exists(LrcFile))
                        item.LrcFile = Path.ChangeExtension(item1, ".lrc");

                    mArticleInfos.Add(item);
                }

                // Pager receives the page size and the total, e.g. 20 and 45; page 1 then shows
                // the first 20 tracks.
                mCurPageNumber = 1;
                Pager.bty(mPageCount, mArticleInfos.Count);
                LoadArticlePage(mCurPageNumber);
            }
            else   //加载云端
            {
                // The series id is sent to the server, and mArticleInfos is replaced only in
                // OnArticlesLoaded. On failure the error delegate shows the message and the
                // current list stays as it was.
                var pram = new RequestPayload3<string>(listenSeries.seriesId);

                StartBackgroundJsonCall(
                    "://getArticleInfos",
                    pram,
                    new CallBackJson(OnArticlesLoaded),
                    message => MessageBoxHelper.ShowMessage(message));
            }
        }

        /// <summary>
        /// 加载云端专辑
        /// </summary>
        /// <param name="xson"></param>
        private void OnArticlesLoaded(JObject xson)
        {
            // The reply's StationInfos array replaces mArticleInfos with a new list instead of
            // refilling the old one. The same reset to page 1 then runs as for local albums.
            mArticleInfos = xson["StationInfos"].ToObject<List<ArticleInfo>>();
            mCurPageNumber = 1;
            Pager.bty(mPageCount, mArticleInfos.Count);

            #region 加载第一页文章

            LoadArticlePage(mCurPageNumber);
            #endregion
        }

        /// <summary>
        /// 加载文章列表
        /// </summary>
        /// <param name="pageNumber"></param>
        private void LoadArticlePage(int pageNumber)
        {
            //当前页数对应的书籍
            var attaArticles = mArticleInfos.Skip((pageNumber - 1) * mPageCount).Take(mPageCount).ToList();

            //清空列表项
            PanelLoader.EnsureChildren<ArticleItemControl>(ArticleList, attaArticles.Count, new CallBack<ArticleItemControl>(InitArticleItem));

            //当前正在播放的音频节目
            var newAttaArticle = PlayerService.fuc().fte;

            //赋值
            for (int index = 0; index < attaArticles.Count; index++)
            {
                // Children is indexed directly, so ArticleList must hold at least as many rows as
                // this page has items. Example: for page 3 of 45 tracks, the skip/take keeps items
                // 41 to 45, which fills 5 rows.
                ArticleItemControl item1 = ArticleList.Children[index] as ArticleItemControl;
                item1.ShowArticle(attaArticles[index]);
                // Each row is cleared and then lit only if its ArticleId matches the article the
                // player currently holds, so the highlight follows that track across page changes.
                item1.SetHighlighted(false);

                //正在播放的
                if (newAttaArticle != null && attaArticles[index].ArticleId == newAttaArticle.ArticleId)
                {
                    item1.SetHighlighted(true);
                }
            }
        }


        /// <summary>
        /// 子列表函数
        /// </summary>
        /// <param name="arg1"></param>
        private void InitArticleItem(ArticleItemControl arg1)
        {
            // Every row gets the same handler, and OnArticleItemClick casts the sender back to
            // ArticleItemControl.
            arg1.AddButtonClick(new OnButtonClick(OnArticleItemClick));
        }

        /// <summary>
        /// 播放或停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="str"></param>
        private void OnArticleItemClick(object sender, string str)
        {
            ArticleItemControl item = sender as ArticleItemControl;
            // "播放" means play; any other command string is treated as stop.
            if (str == "播放")
            {
                // Before the new track starts, the previous row is unlit and the player call used
                // by the stop branch is made first, so only one row stays highlighted.
                if (mCurArticleItem != null)
                {
                    mCurArticleItem.SetHighlighted(false);
                    PlayerService.fuc().fuf();
                }
                mCurArticleItem = item;
                mCurArticleItem.SetHighlighted( true);
                PlayerService.fuc().Show();
                // The player receives the whole mArticleInfos list along with the chosen article,
                // not just the visible page.
                PlayerService.fuc().fuc(item.GetArticle(),mArticleInfos);
            }
            else
            {
                // Stopping hides the player and unlights only the row that was clicked.
                item.SetHighlighted(false);
                PlayerService.fuc().Hide();
                PlayerService.fuc().fuf();
            }
        }

        /// <summary>
        /// 添加本地专辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddLocalFolder(object sender, EventArgs e)
        {

            // A non-member must confirm and then complete VipPayDialog. Because of result !=
            // isVip, only a true dialog result continues; false or null returns without adding a
            // folder.
            bool isVip = true;
            if (AppHost.hhv().hid().isVip == false)
            {
                if (MessageBoxHelper.ConfirmMessage("AckUpLoadLocalVip") == false)
                {
                    return;
                }
                VipPayDialog dialog = new VipPayDialog();
                bool? result = dialog.ShowDialog();
                if (result != isVip)
                {
                    return;
                }
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "请选择音乐文件夹";
            // Cancelling the folder picker leaves the saved albums unchanged.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                var selectedPath = folderBrowserDialog.SelectedPath;
                // Files of any type in the top folder are counted here, whereas the album later
                // lists only .mp3 files. Only a folder with no files at all is refused.
                var fileNum = Directory.GetFiles(selectedPath).Length;
                if (fileNum == 0)
                {
                    MessageBoxHelper.ShowMessage("文件夹中无文件");
                    return;
                }

                string hotResPath = FileHelper.EnsureDirectory("Config/ListenSeries.ini");
                // The album is saved as "<folder name>.ini" containing the full path, e.g.
                // "C:\Audio\Lessons" becomes "Lessons.ini". Choosing another folder with the same
                // last name overwrites the earlier entry.
                File.WriteAllText(hotResPath + "/" + Path.GetFileNameWithoutExtension(selectedPath) + ".ini", selectedPath, Encoding.UTF8);
                LoadSeriesList();
            }
        }

        private void OnHelpClick(object sender, MouseButtonEventArgs e)
        {
            // The address is handed to the shell, which opens it with the default browser.
            Process.Start("https://help.example/guide.html");
        }
    }
}
