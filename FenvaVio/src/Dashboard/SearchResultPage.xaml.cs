/*
 * On load, starts a background search for a fixed keyword and shows the loading indicator.
 * UiDispatcher.Async runs the SearchContext's duj (the grouping, with the keyword as the grouping
 * mode) in the background and duk (one WordGroupItem tile per group) on the UI thread. Clicking a
 * word group opens a detail page in DetailFrame over the results, and HideDetail collapses it again.
 */
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// SearchResultPage.xaml 的交互逻辑
    /// </summary>
    public partial class SearchResultPage : PageBase
    {
        public SearchResultPage()
        {
            InitializeComponent();
        }

        private WordGroupBuilder _builder = new WordGroupBuilder();

        private void LoadData(object sender, string search)
        {
            // The context carries the keyword, an empty list for results and this page, so the
            // callbacks can reach the page's controls.
            SearchContext _loadData = new SearchContext()
            {
                Keyword = search,
                Owner = this,
                Entries = new List<WordGroupEntity>()
            };
            // The indicator is shown before the background job starts.
            LoadingIndicator.Visibility = Visibility.Visible;
            UiDispatcher.Async(this, new CallBack(_loadData.duj), new CallBack(_loadData.duk));
        }
        private void WordGroup_Click(object sender, MouseButtonEventArgs e)
        {
            WordGroupItem pt = sender as WordGroupItem;
            // The detail page is given the clicked item and this page.
            DetailFrame.Content = new WordGroupPage(pt, this);
            DetailFrame.Visibility = Visibility.Visible;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Wired to the page's Loaded event, which WPF can raise again when the page is
            // reloaded; each time it starts a new search.
            LoadData(ResultList, Localizer.ut(-712809638));
        }

        public void HideDetail()
        {
            DetailFrame.Visibility = Visibility.Collapsed;
        }

        private sealed partial class SearchContext
        {
            public string Keyword;
            public List<WordGroupEntity> Entries;
            public SearchResultPage Owner;

            public void duj()
            {
                using (DbSession db = AppHost.GetInstance().GetUserDb())
                {
                    Entries.AddRange(Owner._builder.BuildWordGroups(db, (WordGroupMode)Enum.Parse(typeof(WordGroupMode), Keyword)));
                }
            }

            public void duk()
            {
                Owner.LoadingIndicator.Visibility = Visibility.Collapsed;
                Owner.TagPanel.Children.Clear();
                foreach (WordGroupEntity entity in Entries)
                {
                    WordGroupItem item = new WordGroupItem();
                    item.ShowWordGroup(entity);
                    item.MouseLeftButtonUp += Owner.WordGroup_Click;
                    Owner.TagPanel.Children.Add(item);
                }
            }
        }
    }
}
