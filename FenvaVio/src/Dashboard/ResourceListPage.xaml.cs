/*
 * Lists the user's resource libraries as ResourceItemView cards in ItemsPanel, filtered by the
 * TypeSelector segment and sorted by Sort. Item counts come from a grouped count over
 * MyResLibraryItem and are cached in _lbcount by ResId. On load the list is built before the cache
 * is filled, so those counts reach the cards through the callback that walks ItemsPanel. Later
 * LoadList calls copy counts straight from the cache. A left click opens a card's bag page, and a
 * library added through the editor reloads the unfiltered list.
 */
using Chloe;
using Ionic.Zip;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Dashboard
{
    /// <summary>
    /// ResourceListPage.xaml 的交互逻辑
    /// 已经添加的词典项目列表
    /// </summary>
    public sealed partial class ResourceListPage : PageBase
    {
        /// <summary>
        /// Maps ResId to item count. Load clears it first because Add throws on a key that is
        /// already present.
        /// </summary>
        Dictionary<string, int> _lbcount = new Dictionary<string, int>();
        public ResourceListPage()
        {
            InitializeComponent();

        }
        #region +++UI的动作+++
        private void IiutOwnDictionary2_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is built while the cache is still empty or stale; counts are applied
            // afterwards by the callback that walks the cards.
            LoadList(string.Empty);
            Load();
        }

        private void Load()
        {
            _lbcount.Clear();
            UiDispatcher.Async(this, Def_LoadFromServer1_success, Def_LoadFromServer1_fail);
        }
        void checkbook(MyResLibrary setting)
        {
            ApiClient.ze(this, "FilesDown", (object)new ResourceHolder<string>(setting.ResId), ReqStartDown, ReqDownFail);
        }
        /// <summary>The answer to checkbook's request (checkbook has no caller): nothing in the code shows what it starts.</summary>
        void ReqStartDown(Newtonsoft.Json.Linq.JObject reply)
        {
        }
        void ReqDownFail(string message)
        {
            MessageBoxHelper.ShowMessage(message);
        }
        private void gotoAddMySpirit(object sender, EventArgs e)
        {
            var dlg = new ResLibraryEditor();
            if (dlg.ShowDialog() == true)
            {
                // Reloads with no type filter even if a segment was selected, and only when the
                // editor returns true.
                LoadList(string.Empty);
            }
        }
        /// <summary>
        /// Only left clicks navigate. The ResId goes to MyBag.xaml as the name query value, and
        /// marking the event handled stops it from bubbling further.
        /// </summary>
        private void OpenBag(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var book = sender as ResourceItemView;
                Frame frame = AppHost.hhv().arv(@"frame21") as Frame;
                frame.Navigate(new Uri(@"/wsl/FenvaVio/Form/MySpirit/MyBag.xaml?name=" + book.Resource.ResId, UriKind.RelativeOrAbsolute));
                e.Handled = true;

            }
        }
        #endregion
        /// <summary>
        /// Segment "1" lists "collection", "2" lists "preciousCollection", "3" lists "wanted", and
        /// any other value lists every type.
        /// </summary>
        private void TypeSelector_SegmentClick(object o, string _ver)
        {
            if (_ver == @"3")
            {
                LoadList(@"wanted");
            }
            else if (_ver == @"2")
            {
                LoadList(@"preciousCollection");//珍藏
            }
            else if (_ver == @"1")
            {
                LoadList(@"collection");
            }
            else
            {
                LoadList(string.Empty);
            }
        }

        /// <summary>
        /// Each grouped row gives one ResId with its count: three items under "a" and one under "b"
        /// yield {"a": 3, "b": 1}, and GROUP BY keeps the keys unique for Add. Any exception is
        /// swallowed, leaving only the rows read so far in the cache.
        /// </summary>
        void Def_LoadFromServer1_success()
        {
            try
            {
                var conn = AppPaths.auc();
                var context = new DbSession(conn);
                string sql = $"select count(1) resCount,resId from MyResLibraryItem GROUP BY resId";
                using (IDataReader dr = context.Session.ExecuteReader(sql))
                {
                    while (dr.Read())
                    {
                        string resId = dr[@"resId"].ToString();
                        int resCount = int.Parse(dr[@"resCount"].ToString());
                        _lbcount.Add(resId, resCount);
                    }
                }
                context.Dispose();//使用完的上下文对象释放持有的资源
            }
            catch { }
        }

        /// <summary>
        /// Walks every card, copies the cached count into its Resource where an entry exists, and
        /// refreshes the count display on every card, including cards with no entry.
        /// </summary>
        void Def_LoadFromServer1_fail()
        {
            try
            {
                int index = 0;
                while (index < ItemsPanel.Children.Count)
                {
                    var book = (ItemsPanel.Children[index] as ResourceItemView);
                    if (_lbcount.ContainsKey(book.Resource.ResId))
                        book.Resource.ItemCount = _lbcount[book.Resource.ResId];
                    book.RefreshCount();
                    index++;
                }

            }
            catch { }

        }

        /// <summary>
        /// 加载列表
        /// </summary>
        private void LoadList(string type)
        {
            // An empty or null type skips the filter and lists all libraries.
            var context = AppHost.hhv().hio();
            ItemsPanel.Children.Clear();
            var q = context.Query<MyResLibrary>();
            if (!string.IsNullOrEmpty(type))
                q = q.Where(x => x.ItemType == type);
            #region ---查询当前资源---
            var li = q.OrderBy(x => x.Sort).ToList();
            PanelLoader.EnsureChildren<ResourceItemView>(this.ItemsPanel, li.Count, x => { x.MouseDown += OpenBag; x.Bind(li[ItemsPanel.Children.Count]); });
            #endregion
            // Binds card i to li[i] after copying the cached count, so this loop expects
            // ItemsPanel to hold at least li.Count cards at this point.
            for (int i = 0; i < li.Count; i++)
            {
                if (_lbcount.ContainsKey(li[i].ResId))
                    li[i].ItemCount = _lbcount[li[i].ResId];
                (ItemsPanel.Children[i] as ResourceItemView).Bind(li[i]);
            }
        }
    }
}
