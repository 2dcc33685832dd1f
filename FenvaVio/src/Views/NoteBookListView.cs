/*
 * Lists the current user's notebooks. Renovate runs on load and after the add dialog returns true.
 * It queries the MyNoteBook rows for the user's id and makes the panel hold enough NoteItemView
 * children. It then fills child i with notebook i and sets that child's subtitle to the count of
 * UserWord rows with the notebook's NoteId.
 */
namespace Views {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Linq;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Spirit4;

    /// <summary>
    /// InterForWord_生词本
    /// </summary>
    public sealed partial class NoteBookListView : AppPageBase
    {
        #region 初始化
        #region 构造函数
        public NoteBookListView()
        {
            InitializeComponent();
        }
        #endregion

        private void OnAddNoteBookClick(object sender, EventArgs e)
        {
            // ShowDialog returns bool?, and only true refreshes; false or null leaves the list as
            // it is.
            var diag_AddNoteBook = new NoteBookEditDialog().ShowDialog();

            if (diag_AddNoteBook == true)
            {
                Renovate();
            }
        }
        #endregion

        #region 业务逻辑
        #region 方法
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Renovate();
        }

        private void Renovate()
        {
            DbSession db = AppHost.hhv().hio();
            // The user id is passed as the @UserId parameter rather than joined into the SQL text.
            var noteBooks = db.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyNoteBook>("SELECT * FROM MyNoteBook WHERE UserId = @UserId", new Chloe.DbParam("@UserId", AppHost.hhv().hid().userId)).ToList();
            int loadedCount = 0;
            // The loop below reads NoteBookPanel.Children by position, so after this call there
            // must be at least noteBooks.Count NoteItemView children, in the same order.
            PanelLoader.EnsureChildren<NoteItemView>(NoteBookPanel, noteBooks.Count, delegate
            {
                loadedCount++;
            });
            // Index of the panel child that receives the current notebook.
            int num = 0;

            foreach (var item in noteBooks)
            {
                var _ = NoteBookPanel.Children[num] as NoteItemView;
                _.ShowNote(item);
                // Runs one count query for each notebook; e.g. a notebook holding 12 words gets
                // the subtitle "12".
                _.SetSubtitle(db.Query<FenvaVio.Plug.Model.Spirit4.UserWord>().Where(nb => nb.NoteId == item.NoteId).Count().ToString());
                num++;
            }
        }
        #endregion
        #endregion
    }
}
