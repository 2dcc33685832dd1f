/*
 * Shows the words of one notebook as a paged list, with a strip of colored tiles that filter the
 * words by review count and menus for adding, importing, exporting and deleting. On load, the
 * notebook row is looked up by the id the user types, its ReviewPlan JSON becomes the tiles, and
 * then all of its UserWord rows are loaded. UserWordList holds every loaded word and
 * UserWordListCopy holds the current filtered view. The pager calls flushTableRowData with a page
 * index, which slices the view and fills the item rows with library answers fetched by one
 * parameterized query. Row events and menu keys change the database, then reload the list or post
 * a sync payload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FenvaVio.Plug.Model.Spirit4;
using FenvaVio.Plug.Model.Res;
using Chloe;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json;

namespace Dashboard
{
    /// <summary>
    /// NotebookWordsPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class NotebookWordsPage : PageBase
    {
       
        public NotebookWordsPage()
        {
            InitializeComponent();
            // The order here must match the string keys tested in BtnAdd2Word, which picks the
            // action by comparing the chosen text.
            SearchBox.Options.AddRange(new[] { "批量添加", Localizer.GetString(-712811193), "导入表格", "单个添加" });
            // These three keys are compared in NoteBookMenu to choose clear, edit or delete.
            FilterBox.Options.AddRange(new[] { Localizer.GetString(-712811311), Localizer.GetString(-712811326), Localizer.GetString(-712811277) });
        }

        /// <summary>
        /// Set by flushTimeTableData and read by nearly every other method, so it must be loaded
        /// before anything else runs.
        /// </summary>
        MyNoteBook MyNoteBook = null;
        List<UserWord> UserWordList = new List<UserWord>();
        /// <summary>
        /// Either the same list object as UserWordList (unfiltered) or a new filtered list, and it
        /// is what the pager slices.
        /// </summary>
        List<UserWord> UserWordListCopy = new List<UserWord>();
        List<EnglishLib> EnglishLib = new List<EnglishLib>();
        int pageNum = 1;//当前页码
        int pageSize = 20;//每页显示的数
        /// <summary>
        /// The highlighted filter tile, or null when no filter is active.
        /// </summary>
        WordTile SelectedWord = null;
        void UserControl_AnyEventHandler(object sender, EventArgs e)
        {
            GoBack();
        }
        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The text entered here is used as the NoteId to look up.
            string word = this.getInputEx("请输入查询条件");
            // This must run before initDataWord1, because it assigns MyNoteBook, whose NoteId the
            // word query and the row fill both use.
            flushTimeTableData(word);
            // The pager callback is registered before initDataWord1 binds the page count, so later
            // page changes reach flushTableRowData.
            Pager.SetPageCallBack(new CallBackInt(flushTableRowData));
            initDataWord1();

        }

        /// <summary>
        /// 刷新时间表
        /// </summary>
        private void flushTimeTableData(string word)
        {
            TilePanel.Children.Clear();
            MyNoteBook = AppHost.Current().Db().Query<MyNoteBook>().Where(u => u.NoteId == word).FirstOrDefault();
            // Each deserialized ReviewTime entry becomes one tile, in list order, before the final
            // "全部" tile.
            var data = JsonConvert.DeserializeObject<List<ReviewTime>>(MyNoteBook.ReviewPlan);
            int r = 0, g = 101;

            foreach (var item in data)
            {
                WordTile button = new WordTile();
                button.SetText(TimeHelper.ady(item.Day, item.Hour, item.Minute));
                button.Margin = new Thickness(1, 0, 0, 0);
                // The tile color steps by 15 in red and green for each tile. For example, the
                // third tile gets (30, 131, 255). The byte cast keeps only the low 8 bits, so
                // green passes 255 at the twelfth tile (266 becomes 10).
                button.SetBackgroundBrush(new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, 255)));
                button.MouseUp += flushData;
                TilePanel.Children.Add(button);
                r += 15;
                g += 15;
            }
            WordTile buttonAll = new WordTile();
            buttonAll.SetText("全部");
            buttonAll.Margin = new Thickness(1, 0, 0, 0);
            buttonAll.SetBackgroundBrush(new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, 255)));
            buttonAll.MouseUp += flushData;
            TilePanel.Children.Add(buttonAll);
        }

        private void flushData(object sender, MouseButtonEventArgs e)
        {
            if (SelectedWord != null)
            {
                SelectedWord.SetHighlighted(false);
                // Clicking the active tile again clears the filter and shows the full list from
                // page 1.
                if (SelectedWord.Equals(sender))//如果当前选中的是 相同的按钮 则取消选中 并显示全部
                {
                    SelectedWord = null;
                    UserWordListCopy = UserWordList;
                    Pager.DoBindPage(pageSize, UserWordListCopy.Count);
                    flushTableRowData(1);
                    return;
                }
            }
            SelectedWord = sender as WordTile;
            SelectedWord.SetHighlighted(true);
            //获取 周几数据 并显示数据;
            int index = TilePanel.Children.IndexOf(SelectedWord) + 1;
            // "全部" is the last tile, so it is caught by its text before its position would be used
            // as a count.
            if (SelectedWord.GetText() == "全部")
            {
                UserWordListCopy = UserWordList;
            }
            else
            {
                UserWordListCopy = UserWordList.Where(u => u.ReviewCount == index).ToList();
            }
            // The pager is rebound to the new item count and the view returns to page 1, because
            // the old page may be past the end of the filtered list.
            Pager.DoBindPage(pageSize, UserWordListCopy.Count);
            flushTableRowData(1);
        }

        private void flushTableRowData(int pageIndex)
        {
            // For example, pageIndex 3 with pageSize 20 skips 40 words and takes up to 20. An
            // index past the end yields an empty list.
            List<UserWord> userWords = UserWordListCopy.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();//skip 是从指定开始算  take 去多少条数据 分页
            // ItemPanel is made to hold userWords.Count rows, and the callback subscribes
            // Row_AnyEventHandler on each row it is given.
            PanelLoader.EnsureChildren<WordListItem>(ItemPanel, userWords.Count, (row) =>
            {
                row.AnyEventHandler += Row_AnyEventHandler;
            });

            var db = AppHost.Current().Db();
            //获取要查询的关键词
            List<string> keys = userWords.Select(u => u.Word).ToList();
            // The page's words are passed to the repository together with the notebook id before
            // they are queried back below.
            new ResLibraryRepository().AddResLibraryItems(db, keys, MyNoteBook.NoteId, Localizer.GetString(-712816009));

            List<string> names = new List<string>();
            List<DbParam> parameters = new List<DbParam>();
            // One named parameter per word (@w0, @w1, ...) is built, so the SQL gets a
            // comma-separated placeholder list between the two localized text parts and never the
            // word text itself.
            for (int i = 0; i < keys.Count; i++)
            {
                names.Add("@w" + i);
                parameters.Add(new DbParam("@w" + i, keys[i]));
            }
            string sql = Localizer.GetString(-712811893) + string.Join(",", names) + Localizer.GetString(-712811967);
            List<MyResLibraryItem> myResLibraryItems = db.SqlQuery<MyResLibraryItem>(sql, parameters.ToArray()).ToList();

            for (int i = 0; i < userWords.Count; i++)
            {
                var item = (ItemPanel.Children[i]) as WordListItem;
                item.SetData(userWords[i]);
                // Rows are matched to library items by exact word text, and the first match wins.
                var first = myResLibraryItems.Where(u => u.ItemName == userWords[i].Word).FirstOrDefault();
                if (first != null)
                {
                    item.SetDataOther(first.Answer);
                }
                item.SetDataOther(first);
            }
        }

        /// <summary>
        /// e.Type selects the action and e.Str1 and e.Str2 carry the row's values. The default
        /// branch compares against a localized key.
        /// </summary>
        private void Row_AnyEventHandler(object sender, EventParams e)
        {
            switch (e.Type)
            {
                case "Del1":
                    AppHost.Current().GetSoundPlayer().Play(e.Str1, null);
                    break;
                case "Del2":
                    {
                        var b = MessageBoxHelper.Confirm("确定要删除" + e.Str1 + "吗");
                        if (!b) return;
                        // When no tile filter is active, UserWordListCopy is this same list
                        // object, so the removal shows in the view as well. A filtered copy keeps
                        // the word until it is rebuilt.
                        UserWordList.RemoveAll(x => x.Word == e.Str1);
                        //删除
                        AppHost.Current().Db().Delete<UserWord>(u => u.Word == e.Str1 && u.NoteId == MyNoteBook.NoteId);

                        ItemPanel.Children.Remove(sender as WordListItem);
                        // When the last visible row is removed, the page is rebuilt from pageNum,
                        // which stays at its initial 1 in this class.
                        if (ItemPanel.Children.Count <= 0)
                        {
                            flushTableRowData(pageNum);
                        }

                        // The delete is also posted to the server with e.Str2, and the response is
                        // ignored.
                        var payload = new RequestPayload2<string, string, string>(AppHost.Current().GetUser().userId, "userNotebook", e.Str2);
                        PostApi("/userResLibrary/add", payload, (json) => { }, null);
                    }
                    break;
                case "Edit1":
                    new WordInfoWindow((sender as WordListItem).GetEntity().Word).Show();
                    break;
                case "Edit2":
                    new WordEditDialog((sender as WordListItem).GetEntity().Word, MyNoteBook, null, null, null, null).ShowDialog();
                    break;
                case "Edit3":
                    {
                        //编辑该例文
                        var myResLibraryItem = (sender as WordListItem).GetResItem();
                        var db = AppHost.Current().Db();
                        // The entity is tracked before its properties change, so the Update that
                        // follows works from a tracked snapshot.
                        db.TrackEntity(myResLibraryItem);
                        myResLibraryItem.Answer = e.Str2;
                        myResLibraryItem.UserId = AppHost.Current().GetUser().userId;
                        // Each local edit is stamped with a new sync version before saving.
                        myResLibraryItem.SynchVersion = SyncClock.ady(true);
                        db.Update(myResLibraryItem);
                    }
                    break;
                case "Edit4":
                    //删除该例文
                    new UserWordService().RefreshReviewSchedule(AppHost.Current().Db(), (sender as WordListItem).GetEntity().UserWordId);
                    break;

                default:
                    if (e.Type == Localizer.GetString(-712811094))
                    {
                        AddToNoteBook(sender as WordListItem);
                    }
                    break;
            }

        }

        /// <summary>
        /// Sets the word's ReviewCount to 1, saves it with a new sync version, refreshes the row,
        /// and asks UserWordService for the next review plan starting from 0.
        /// </summary>
        private void AddToNoteBook(WordListItem row) // 添加到笔记本里面
        {
            if (!MessageBoxHelper.Confirm(Localizer.GetString(-712811250))) return;
            var db = AppHost.Current().Db();
            db.TrackEntity(row.GetEntity());
            row.GetEntity().ReviewCount = 1;

            row.GetEntity().SynchVersion = SyncClock.ady(true);
            db.Update(row.GetEntity());
            // The row is redrawn from the same updated entity so the new review count shows
            // without reloading the page.
            row.SetData(row.GetEntity());

            //添加例文
            new UserWordService().GetNextReviewPlan(db, row.GetEntity().UserWordId, 0);

            AppHost.Current().GetNotifier().ShowToast(row.GetEntity().Word + " 成功添加到笔记本 32", null);
        }

        /// <summary>
        /// Reloads every word of the notebook ordered by AddTime, clears any tile filter by sharing
        /// the full list as the view, and rebinds the pager to page 1. SelectedWord is left as it
        /// is.
        /// </summary>
        private void initDataWord1()
        {
            var db = AppHost.Current().Db();
            // The host refresh runs before the query below reads the notebook's words.
            AppHost.Current().Refresh();
            IQuery<UserWord> queryPre = db.Query<UserWord>().Where(u => u.NoteId == MyNoteBook.NoteId);
            UserWordList = queryPre.OrderBy(u => u.AddTime).ToList();
            UserWordListCopy = UserWordList;

            EnglishLib = new List<EnglishLib>();


            Pager.DoBindPage(pageSize, UserWordListCopy.Count);


            flushTableRowData(1);


        }

        void BtnAdd2Word(string key)
        {
            if (key == "批量添加")
            {
                // The list is reloaded only when a dialog returns true. The single-add branch
                // further down reloads no matter what.
                if (new WordEditDialog(string.Empty, MyNoteBook, null, null, null, null).ShowDialog() == true)
                {
                    initDataWord1();
                }
            }
            else if (key == Localizer.GetString(-712811193))
            {
                if (new ReviewPlanDialog(MyNoteBook).ShowDialog() == true)
                {
                    initDataWord1();
                }
            }
            else if (key == "导入表格")
            {
                MessageBoxHelper.Show1("App端不再支持导入xlsx，请使用网页版 99");
                ImportExcel();
            }
            else if (key == "单个添加")
            {
                new NoteBookEditDialog(MyNoteBook).ShowDialog();
                initDataWord1();
            }
        }

        /// <summary>
        /// Reads the first column of the first sheet of a chosen .xlsx file, inserts the words the
        /// notebook does not already have, reports how many were added, and reloads.
        /// </summary>
        void ImportExcel()
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = Localizer.GetString(-712814515);
            ofd.Title = Localizer.GetString(-712772889);
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            try
            {
                List<string> words = new List<string>();
                using (FileStream fs = System.IO.File.OpenRead(ofd.FileName))
                {
                    var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fs);
                    var sheet = workbook.GetSheetAt(0);
                    // Row 0 is skipped as a header. LastRowNum is the zero-based index of the last
                    // row, so a value of 10 reads rows 1 through 10.
                    for (int i = 1; i < sheet.LastRowNum + 1; i++)
                    {
                        try
                        {
                            var row = sheet.GetRow(i);
                            // A row that is missing, or whose first cell is empty or not text,
                            // throws here and is skipped by the empty catch, so one bad row does
                            // not stop the import.
                            words.Add(row.GetCell(0).StringCellValue);
                        }
                        catch
                        {
                        }
                    }
                }
                var db = AppHost.Current().Db();
                // Only the words returned as newly inserted are counted in the message.
                List<UserWord> added = new UserWordService().InsertMissingUserWords(db, words, MyNoteBook.NoteId);
                MessageBoxHelper.Show1(string.Format(Localizer.GetString(-712811342), added.Count));
                initDataWord1();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show1(Localizer.GetString(-712773045) + ex.Message);
            }
        }

        void BtnAddWord_Click(object sender, EventArgs e)
        {
            new NoteBookEditDialog(MyNoteBook).ShowDialog();
            initDataWord1();
        }

        /// <summary>
        /// Dispatches the FilterBox keys: clear all words and review plans, edit the notebook and
        /// redraw its tiles, or delete the notebook entirely. Each destructive branch asks for
        /// confirmation first and then posts a sync payload.
        /// </summary>
        void NoteBookMenu(string key)
        {
            var db = AppHost.Current().Db();
            if (key == Localizer.GetString(-712811311))
            {
                if (!MessageBoxHelper.Confirm(Localizer.GetString(-712811492))) return;
                // Words and their review plans are removed together, and the list is then
                // reloaded, which leaves it empty.
                db.Delete<UserWord>(u => u.NoteId == MyNoteBook.NoteId);
                db.Delete<ReviewPlan>(u => u.NoteId == MyNoteBook.NoteId);
                initDataWord1();
                var payload = new RequestPayload2<string, string, string>(AppHost.Current().GetUser().userId, Localizer.GetString(-712811515), MyNoteBook.NoteId);
                PostApi("/userResLibrary/add", payload, (json) => { }, null);
            }
            else if (key == Localizer.GetString(-712811326))
            {
                if (new NoteBookEditDialog(MyNoteBook).ShowDialog() == true)
                {
                    flushTimeTableData(MyNoteBook.NoteId);
                }
            }
            else if (key == Localizer.GetString(-712811277))
            {
                if (!MessageBoxHelper.Confirm(Localizer.GetString(-712811475))) return;
                // The in-memory MyNoteBook is still held after its row is deleted, which is why
                // its NoteId can still be sent in the payload below.
                db.Delete<MyNoteBook>(u => u.NoteId == MyNoteBook.NoteId);
                db.Delete<UserWord>(u => u.NoteId == MyNoteBook.NoteId);
                db.Delete<ReviewPlan>(u => u.NoteId == MyNoteBook.NoteId);
                GoBack();
                var payload = new RequestPayload2<string, string, string>(AppHost.Current().GetUser().userId, Localizer.GetString(-712815928), MyNoteBook.NoteId);
                PostApi("/userResLibrary/add", payload, (json) => { }, null);
            }
        }

        void Print_Click(object sender, EventArgs e)
        {
            //生成Excel 抄单词，默写
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // ".xlsx" is always appended to the chosen name, even if the user already typed it.
            FileStream fs = System.IO.File.Create(sfd.FileName + ".xlsx");
            var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = workbook.CreateSheet();

            int b = 0;
            // The export writes the full UserWordList, not the filtered view, with one word per
            // row in column 0 starting at row 0 and in AddTime order.
            foreach (UserWord item in UserWordList)
            {
                var row = sheet.CreateRow(b);
                row.CreateCell(0).SetCellValue(item.Word);
                b++;
            }
            workbook.Write(fs); //写入到excel
            workbook.Close();
            fs.Close();
            fs.Dispose();
            MessageBoxHelper.Show1("已保存到桌面");
        }

        void BtnReview_Click(object sender, EventArgs e)
        {
            var db = AppHost.Current().Db();
            IQuery<UserWord> query1 = db.Query<UserWord>();
            // Picks up to 50 words of this notebook that have a null AddTime and a ReviewCount of
            // 0, and opens them in a review window.
            List<UserWord> words = query1.Where(u => u.NoteId == MyNoteBook.NoteId && u.AddTime == null && u.ReviewCount == 0).Take(50).ToList();
            new ReviewWindow(words).Show();
        }

    }
}
