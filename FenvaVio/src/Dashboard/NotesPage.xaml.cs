/*
 * Shows one vocabulary notebook and attaches dictionaries to notebooks. On load it reads the note
 * id from the navigation parameter and finds the matching NoteInfo. It then registers a page
 * callback with the pager and calls DictLoad. Scrolling to the bottom, or closing the edit dialog,
 * raises pageIndex or reloads through DictLoad. AddDictsToNote posts the dictionary ids with the
 * user id, passes them to NoteSyncService, and adds their count to the local note.
 */
namespace Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using FenvaVio.Plug.Model.Net;
    using FenvaVio.Plug.Model.Other;
    using FenvaVio.Plug.Model.Spirit4;

    /// <summary>
    /// NotesPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class NotesPage : PageBase
    {

        #region 构造

        public NotesPage()
        {
            InitializeComponent();
        }
        #endregion

        #region 变量
        /// <summary>
        /// Starts at 1 and only ever grows; each scroll to the bottom adds one before DictLoad
        /// runs.
        /// </summary>
        int pageIndex = 1;

        int pageSize = 20;

        string noteId = string.Empty;
        NoteInfo currentNote = null;
        readonly List<UserWord> noteWords = new List<UserWord>();
        readonly List<UserWord> checkedWords = new List<UserWord>();
        #endregion

        #region 事件

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            noteId = ReadNavigationParam(Localizer.ut(-712811679));
            WordSearch.PathText = Localizer.ut(-712804851);
            WordSearch.SegmentClick += OnSegmentClick;
            currentNote = AppHost.hhv().hie().Where(IsCurrentNote).FirstOrDefault();
            WordList.bua(OnPageSelected);
            DictLoad();
        }

        void OnPageSelected(int page)
        {
        }

        void OnSegmentClick(object sender, string code)
        {
        }

        void DictLoad()
        {
        }

        void OnWordEvent(object sender, EventParams args)
        {
        }

        void OnResultScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            //判断是否到底
            var flag = ResultScroller.ScrollableHeight > 0 && ResultScroller.VerticalOffset >= ResultScroller.ScrollableHeight;
            // Content that needs no scrolling (ScrollableHeight 0) is never at the bottom.
            if (flag)
            {
                pageIndex++;
                DictLoad();
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            GoBackIfPossible();
        }

        void AddDictsToNote(List<UserDict> list, string cName)
        {
            var userdict = list.Select(e => e.DictId).ToList();

            #region 调用方案

            // Joins ids with commas and no trailing separator, e.g. ids 3, 7, 9 give "3,7,9"; an
            // empty list gives an empty string.
            var sb = new StringBuilder();
            foreach (var item in list)
            {
                if (sb.Length > 0)
                    sb.Append(',');
                sb.Append(item.DictId);
            }

            var yuan = new
            {
                userid = AppHost.hhv().hid().userId,
                dictids = sb.ToString(),
                cName = cName
            };
            //添加辞典接口  加入辞典
            string url = Localizer.ut(-712804774);


            // Both callbacks are empty, so the sync and count update below do not depend on the
            // server's reply.
            StartBackgroundJsonCall(url, yuan, delegate { }, delegate { });

            #endregion

            new NoteSyncService().aas(userdict, cName);

            #region 更改本地数量
            // cName is matched against NoteId, so it acts as the note id here; if no note matches,
            // no count changes.
            var curshi = AppHost.hhv().hie().Where(n => n.NoteId == cName).FirstOrDefault();
            if (curshi != null)
            {
                // Adds one per list entry, e.g. DictNum 5 with 3 dictionaries becomes 8.
                curshi.DictNum += list.Count;
            }
            #endregion
        }
        void OnWordItem(WordListItem item)
        {
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            //加载list词典列表 为添加和删除词典做准备
            NoteEditDialog2 edit = new NoteEditDialog2(this.currentNote);
            // ShowDialog is modal, so DictLoad runs only after the dialog closes.
            edit.ShowDialog();
            DictLoad();
        }

        private void OnThirdButtonClick(object sender, EventArgs e)
        {
        }

        #endregion

        #region 其他

        /// <summary>
        /// Used by OnLoaded to pick the note whose NoteId equals the navigation parameter.
        /// </summary>
        bool IsCurrentNote(NoteInfo e)
        {
            return e.NoteId == this.noteId;
        }

        #endregion
    }
}
