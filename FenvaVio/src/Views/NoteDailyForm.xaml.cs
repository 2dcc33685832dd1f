/*
 * A modal dialog for choosing words from the database. On load it fills a notebook list, oldest
 * first, and selects the first one, which fills the word grid. The grid is then rebuilt each time
 * the notebook, review-count or sort choice changes. Confirming hands back the checked words
 * through SelectedWords with a true DialogResult. Closing gives a false DialogResult and no words.
 */
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Views
{
    /// <summary>
    /// NoteDailyForm.xaml 的交互逻辑
    /// </summary>
    public partial class WordSelectionDialog : BaseWindow
    {
        /// <summary>
        /// Assigned in UserControl_Loaded and read by BuildData, so the word query depends on load
        /// having run first.
        /// </summary>
        private DbSession dd = null;
        /// <summary>
        /// The list bound to WordGrid. Each BuildData call replaces it, and confirming reads the
        /// Checked flags from it.
        /// </summary>
        List<UserWord> xx = new List<UserWord>();

        /// <summary>
        /// Stays null unless the dialog is confirmed with at least one checked word.
        /// </summary>
        public List<UserWord> SelectedWords = null;

        public WordSelectionDialog()
        {
            this.InitializeComponent();
        }

        private void Button_Click(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dd = AppHost.hhv().hio();

            NotebookCombo.ItemsSource = dd.Query<MyNoteBook>().OrderBy(c => c.CreateTime).ToList();
            // When the list has items, selecting index 0 raises NotebookCombo_SelectionChanged,
            // which runs BuildData for the oldest notebook.
            NotebookCombo.SelectedIndex = 0;
        }

        private void Button_Click_1(object sender, EventArgs e)
        {
            var aaaa = xx.Where(c => c.Checked == true).ToList();

            // With nothing checked, a message is shown and the dialog stays open, because
            // DialogResult is left unset.
            if (aaaa.Count == 0)
            {
                MessageHelper.bqw("至少选中一个单词");
                return;
            }

            SelectedWords = aaaa;
            this.DialogResult = true;
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = false;
        }

        private void NotebookCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BuildData();
        }

        private void BuildData()
        {
            var ret = dd.Query<UserWord>();

            if (NotebookCombo.SelectedItem != null)
            {
                var n = NotebookCombo.SelectedItem as MyNoteBook;

                ret = ret.Where(c => c.NoteId == n.NoteId);
            }

            // The selected index doubles as the count to match, so index 2 keeps only words
            // reviewed twice. Index 0 applies no filter.
            if (ReviewCountCombo.SelectedIndex > 0)
                ret = ret.Where(c => c.ReviewCount == (int?)this.ReviewCountCombo.SelectedIndex);

            if (SortCombo.SelectedIndex > 0)
            {
                // Index 0 is no sort, as in the review-count combo, so the cases count from index 1.
                switch (SortCombo.SelectedIndex - 1)
                {
                    // For example, SortCombo index 2 becomes case 1, which puts the newest AddTime
                    // first. Indices above 5 match no case and leave the order unsorted.
                    case 0:
                        ret = ret.OrderBy(c => c.AddTime);
                        break;
                    case 1:
                        ret = ret.OrderByDesc(c => c.AddTime);
                        break;
                    case 2:
                        ret = ret.OrderBy(c => c.ReviewCount);
                        break;
                    case 3:
                        ret = ret.OrderByDesc(c => c.ReviewCount);
                        break;
                    case 4:
                        ret = ret.OrderBy(c => c.Word);
                        break;
                }
            }

            // The query runs here. Any checks the user cleared are lost, because each rebuild
            // fetches fresh items.
            xx = ret.ToList();

            // Every word starts checked, so confirming without changes returns the whole filtered
            // list.
            foreach(var x in xx)
                x.Checked = true;

            WordGrid.ItemsSource = xx;
        }

        private void ReviewCountCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BuildData();
        }

        private void SortCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BuildData();
        }
    }
}
