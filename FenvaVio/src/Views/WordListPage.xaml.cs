/*
 * Shows one notebook's words as pages of cards. The user can filter them by review count, play,
 * delete or reset a word, and add or import words from Excel. On load the parameterless
 * CollectNote reads all words and their matching dictionary entries into the shared lists. The
 * string overload narrows userWords to one filter, and CollectNote(int) draws one page of
 * userWords. Card events go to OnWordCardEvent, and scrolling to the bottom moves to the next
 * page.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Res;
using FenvaVio.Plug.Model.Spirit4;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Views
{
    /// <summary>
    /// WordListPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordListPage : AppPageBase
    {
        /// <summary>
        /// PageNo is the page on screen, starting at 1; ListScroller_ScrollChanged compares PageNo
        /// * PageSize with the count of userWords to decide whether another page exists.
        /// </summary>
        private int PageNo = 1;
        private int PageSize = 20;
        private string NoteId = string.Empty;
        private MyNoteBook myNoteBook = null;
        /// <summary>
        /// Alluserword holds every word of the notebook in AddTime order; userWords is either that
        /// same list or a filtered copy, and paging reads only userWords.
        /// </summary>
        private List<UserWord> Alluserword = new List<UserWord>();
        private List<UserWord> userWords = new List<UserWord>();
        /// <summary>
        /// Only dictionary entries for words in Alluserword are kept here, so each card's meaning
        /// is found in memory instead of by a query per card.
        /// </summary>
        private List<EnglishLib> EnglishLibs = new List<EnglishLib>();
        public WordListPage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // NoteId has to be set before the queries below, because every UserWord query and
            // delete on this page filters by it.
            NoteId = dxp("笔记");
            myNoteBook = AppHost.hhv().hio().Query<MyNoteBook>().Where(it => it.NoteId == NoteId).FirstOrDefault();
            // With MaxReviewCount 3 the segments become "全部,第1次复习,第2次复习,第3次复习"; the Length check
            // is always true after the seeded text, so each review entry gets a leading comma.
            StringBuilder sb = new StringBuilder("全部");
            for (int i = 0; i < myNoteBook.MaxReviewCount; i++)
            {
                if (sb.Length > 0)
                    sb.Append(',');
                sb.AppendFormat("第{0}次复习", i + 1);
            }
            SearchBox.Segments = sb.ToString();
            // Segment clicks go to the string overload and the page navigator calls back with a
            // page number into the int overload, so both paths end in CollectNote(int).
            SearchBox.SegmentClick += CollectNote;
            PageNavigator.bua(new CallBackInt(CollectNote));//翻页
            CollectNote();
        }

        /// <summary>
        /// Draws one page of userWords: pageNo 3 with PageSize 20 skips 40 words and takes up to
        /// 20, showing words 41 to 60; a page past the end yields no cards.
        /// </summary>
        private void CollectNote(int pageNo)//收藏词数据刷新
        {
            PageNo = pageNo;
            List<UserWord> teams = userWords.Skip((pageNo - 1) * PageSize).Take(PageSize).ToList();
            // EnsureChildren is asked for teams.Count cards and hooks OnWordCardEvent on each card
            // it creates; the loop below then addresses the panel's children by index with the
            // same count.
            PanelLoader.EnsureChildren<WordCard2>(WordPanel, teams.Count, card => card.SubscribeUiEvent(OnWordCardEvent));
            for (int i = 0; i < teams.Count; i++)
            {
                var card = (WordPanel.Children[i] as WordCard2);
                card.SetNoteBook(myNoteBook);
                card.RefreshWordView(teams[i]);
                // The meaning is matched on the exact word text, and the first matching dictionary
                // entry is used.
                var q = EnglishLibs.FirstOrDefault(it => it.word == teams[i].Word);
                if (q != null)//生词、词典里面是否存在，
                    card.SetNoteText(q.mean_cn);
                else
                    card.SetNoteText("没有释义");
            }
        }

        private void CollectNote(object sender, string filter)
        {
            // The filter is compared as exact text, so only the seeded 全部 segment restores the
            // full list.
            if (filter == "全部")
            {
                userWords = Alluserword;
                PageNavigator.bty(PageSize, userWords.Count);
                CollectNote(1);
            }
            else// 第1次复习
            {
                // The review number is recovered by stripping fixed text, so "第2次复习" becomes "2"
                // and parses to 2; text of any other shape makes int.Parse throw.
                int reviewCount = int.Parse(filter.Replace("第", string.Empty).Replace("次复习", string.Empty));
                // Filtering builds a new list and leaves Alluserword untouched, and both branches
                // restart paging at page 1 with the new total.
                userWords = Alluserword.Where(it => it.ReviewCount == reviewCount).ToList();
                PageNavigator.bty(PageSize, userWords.Count);
                CollectNote(1);
            }
        }

        /// <summary>
        /// 取出Sp 生词本 本笔记、
        /// </summary>
        private void CollectNote()
        {
            var sql = AppHost.hhv().hio().Query<UserWord>().Where(it => it.NoteId == NoteId);
            //取出排序的单词,先进先出！
            userWords = Alluserword = sql.OrderBy(it => it.AddTime).ToList();
            var words = Alluserword.Select(it => it.Word).ToList();
            var sqlEng = AppHost.hhv().hiu().Query<EnglishLib>();
            // A notebook word with no row in this table ends up with 没有释义 on its card.
            EnglishLibs = sqlEng.Where(it => words.Contains(it.word)).ToList();//数据库所有单词搜索、返回我的生词的！、
            this.PageNavigator.bty(PageSize, userWords.Count);//单词总数
            CollectNote(1);//加载第一页数据
        }

        private void OnWordCardEvent(object sender, EventParams e)
        {
            switch (e.Type)
            {
                case "发音":
                    AppHost.hhv().hhw().Play(e.Str1, null);
                    break;
                case "删除生词"://删除之后刷新一下
                    if (MessageHelper.hkl("确定要删除生词“" + e.Str1 + "”吗？"))
                    {
                        // The word is removed from the in-memory full list, deleted from the local
                        // table for this notebook only, and its card is taken off the panel
                        // without redrawing the page; a WordLib_Del request carrying e.Str2 is
                        // then sent through dxp, and its reply handler does nothing.
                        Alluserword.RemoveAll(it => it.Word == e.Str1);
                        AppHost.hhv().hio().Delete<UserWord>(it => it.Word == e.Str1 && it.NoteId == NoteId);
                        WordPanel.Children.Remove(sender as WordCard2);
                        NoteRemoveRequest<string, string, string> i = new NoteRemoveRequest<string, string, string>(AppHost.hhv().hid().userId, "WordLib_Del", e.Str2);//生词本收藏词
                        dxp("UserHandle.api", i, json => { }, null);
                    }
                    break;
                case "查看释义"://搜索音标、释义
                    // The viewing and 错词集合 cases open their windows without blocking, each for the
                    // word held by the card that raised the event.
                    WordInfoWindow w = new WordInfoWindow((sender as WordCard2).GetWord().Word);
                    w.Show();
                    break;
                case "错词集合":
                    WordExampleWindow i1 = new WordExampleWindow((sender as WordCard2).GetWord().Word);
                    i1.Show();
                    break;
                case "增加例句":
                    // The 增加例句 event is handled by resetting that word's review progress.
                    ResetReview(sender as WordCard2);
                    break;
                default: break;
            }
        }

        private void ListScroller_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only a scroll down by the user that reaches the bottom turns to the next page of the
            // shown list; layout changes and the last page do not.
            if (e.VerticalChange > 0 && ListScroller.VerticalOffset >= ListScroller.ScrollableHeight && PageNo * PageSize < userWords.Count)
            {
                PageNo++;
                CollectNote(PageNo);
                ListScroller.ScrollToTop();
            }
        }

        private void Window_MyEvent(object sender, EventArgs e)
        {
            dxp();
        }

        private void ResetReview(WordCard2 card)
        {
            if (!MessageHelper.hkl("确定要重置该单词的复习进度吗？"))
                return;
            var sql = AppHost.hhv().hio();
            // Tracking starts before any field changes, so the update below sees ReviewCount and
            // SynchVersion as the changed properties.
            sql.TrackEntity(card.GetWord());//启用追踪机制，在更新时仅提交有变化的属性，不会处理添加的导航属性
            // The reset puts ReviewCount back to 1, stamps a new SynchVersion, saves the word and
            // redraws the card before a new review plan is requested with 0.
            card.GetWord().ReviewCount = 1;
            card.GetWord().SynchVersion = SyncClock.ady(true);
            sql.Update(card.GetWord());
            card.RefreshWordView(card.GetWord());
            new UserWordService().GetNextReviewPlan(sql, card.GetWord().UserWordId, 0);//插入复习时间记录
            AppHost.hhv().hii().ShowToast(card.GetWord().Word + "小记+1", null);//重置单词成功！小记+1
        }

        private void Import(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "Excel(*.xlsx;*.xls)|*.xlsx;*.xls";
            dialog.Title = "从Excel中导入单词";
            // Cancelling the dialog returns with nothing read or written.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            try
            {
                ISheet sheet;
                var keyValues = new List<KeyValueEntity>();
                using (var flie = File.OpenRead(dialog.FileName))
                {
                    var Exce = WorkbookFactory.Create(flie);
                    sheet = Exce.GetSheetAt(0);//取出第0个Excle
                    var title = sheet.GetRow(0);
                    // Row 0 is treated as a header; rows 1 through LastRowNum inclusive are read,
                    // with column 0 trimmed as the word and column 1 as an optional note.
                    for (int i = 1; i < sheet.LastRowNum + 1; i++)
                    {
                        try
                        {
                            KeyValueEntity model = new KeyValueEntity();
                            IRow row = sheet.GetRow(i);
                            model.Key = row.GetCell(0).StringCellValue.Trim();
                            // Rows with a blank word are skipped, and a row whose read throws,
                            // such as a missing row or cell, is dropped silently by the outer
                            // catch.
                            if (string.IsNullOrEmpty(model.Key))
                                continue;
                            try
                            {
                                // If column 1 can't be read as text the note stays unset, but the
                                // word is still kept.
                                model.Value = row.GetCell(1).StringCellValue;
                            }
                            catch (Exception ex) { }
                            keyValues.Add(model);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    flie.Close();
                    Exce.Close();//释放资源
                }
                var db = AppHost.hhv().hio();
                var words = keyValues.Select(it => it.Key).ToList();
                UserWordService myWord = new UserWordService();
                // Only the words returned in numList count: their number is added to WordNum,
                // shown in the message, and used to build library items.
                List<UserWord> numList = myWord.AddUserWordsForNote(db, words, NoteId);
                // The library named 默认词库 is looked up by name; if absent it is created with
                // WordNum set to this import's count, otherwise its count is increased by it.
                var libModel = db.Query<WordLibrary>().Where(it => it.LibraryName == "默认词库").FirstOrDefault();
                if (libModel == null)
                {
                    libModel = new WordLibrary();
                    libModel.Author = AppHost.hhv().hid().nickName;
                    libModel.CreateTime = DateTime.Now;
                    libModel.Descript = "默认生成词库";
                    libModel.Language = "中英对照";
                    libModel.LibraryId = Guid.NewGuid().ToString();
                    libModel.LibraryName = "默认词库";
                    libModel.SynchVersion = SyncClock.ady(true);
                    libModel.WordNum = numList.Count;
                    db.Insert(libModel);
                }
                else
                {
                    db.TrackEntity(libModel);
                    libModel.WordNum = libModel.WordNum + numList.Count;
                    libModel.SynchVersion = SyncClock.ady(true);
                    db.Update(libModel);
                }
                // Existing items of the library are loaded once so each imported word is matched
                // in memory; new items are collected and written in one InsertRange.
                var wList = db.Query<WordLibraryItem>().Where(it => it.LibraryId == libModel.LibraryId).ToList();
                List<WordLibraryItem> libraryItems = new List<WordLibraryItem>();
                foreach (var item in numList)
                {
                    var model = wList.Where(it => it.Word == item.Word).FirstOrDefault();
                    // When a word appears in several rows, the note from its first row is used.
                    var modeltem = keyValues.Where(it => it.Key == item.Word).FirstOrDefault();
                    if (model != null)
                    {
                        // An existing item keeps its old UserDesc unless the sheet gives a
                        // non-empty note for that word.
                        if (!string.IsNullOrEmpty(modeltem.Value))
                        {
                            db.TrackEntity(model); model.UserDesc = modeltem.Value; model.SynchVersion = SyncClock.ady(true);
                            db.Update(model);
                        }
                    }
                    else
                    {
                        var libraryModel = new WordLibraryItem();
                        libraryModel.LibraryId = libModel.LibraryId;
                        libraryModel.SynchVersion = SyncClock.ady(true);
                        libraryModel.Word = item.Word;
                        libraryModel.CardInfo = string.Empty;
                        libraryModel.UserDesc = modeltem.Value;
                        libraryModel.WordMind = string.Empty;
                        libraryModel.WordId = Guid.NewGuid().ToString();
                        libraryItems.Add(libraryModel);
                    }
                }
                db.InsertRange(libraryItems);
                MessageHelper.bqw("成功导入到默认词库" + numList.Count + "个单词");
                // Reloading resets the page to 1 so newly imported words appear in the list.
                CollectNote();
            }
            catch (Exception ex)
            {
                // Errors outside the per-row catches, such as an unreadable file or a database
                // failure, end the import with this message.
                MessageHelper.bqw("导入生词失败：" + ex.Message);
            }
        }

        private void Export(object sender, EventArgs e)
        {
        }

        private void AddWord(object sender, EventArgs e)
        {
            AddWordWindow v = new AddWordWindow(myNoteBook);
            // ShowDialog blocks until the window closes, so the reload after it picks up any words
            // that were added.
            v.ShowDialog();
            CollectNote();
        }
    }
}
