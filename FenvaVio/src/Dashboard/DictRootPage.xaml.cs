/*
 * Lists the user's dictionaries a page at a time, with segment filters and a members-only switch.
 * OnLoaded reads all roots into option, registers ExecuteFilter as the Pager's page callback and
 * sizes the pager. FilterByType narrows searchOption and redraws page 1, and ExecuteFilter slices
 * one page from searchOption into ItemPanel. Changes to the switch or the show count are written
 * into the shared settings object, and SaveOption posts that whole object to the server.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug.Model.Local;
using System.Linq;
using Newtonsoft.Json;
using FenvaVio.Plug;

namespace Dashboard
{
    public sealed partial class DictRootPage : PageBase
    {

        /// <summary>
        /// option is the full list; searchOption is the filtered view that paging reads, and under
        /// the all filter it is the same list instance.
        /// </summary>
        List<FenvaVio.Plug.Model.Local.MdDictRoot> option = new List<FenvaVio.Plug.Model.Local.MdDictRoot>();
        List<FenvaVio.Plug.Model.Local.MdDictRoot> searchOption = new List<FenvaVio.Plug.Model.Local.MdDictRoot>();
        UserWordService reviewScheduler = new UserWordService();

        /// <summary>
        /// Used as the page size: page 3 shows items 20 to 29 of searchOption.
        /// </summary>
        int pageNumber = 10;
        public DictRootPage()
        {
            InitializeComponent();
        }

        private void OnOpenCheckBoxClick(object sender, RoutedEventArgs e)
        {
            // When a non-VIP ticks the box, it is reset at once, then the user is asked to confirm
            // and is shown the pay dialog. Declining either one leaves the box unticked and saves
            // nothing.
            if (OpenCheckBox.IsChecked.Value && !AppHost.hhv().hid().isVip)
            {
                OpenCheckBox.IsChecked = false;
                if (!MessageBoxHelper.ConfirmMessage("subscribe-one-dimension"))
                    return;
                VipPayDialog l = new VipPayDialog();
                if (l.ShowDialog() != true)
                    return;
            }
            AppHost.hhv().hhx().dictRootOption.isOpen = OpenCheckBox.IsChecked.Value;
            if (!OpenCheckBox.IsChecked.Value) AppHost.hhv().hii().ClearMessageRollers();
            SaveOption();
        }

        private void SaveOption()
        {
            // Sends the token and the whole settings object serialized as JSON; the reply goes to
            // ExecuteSave and failures go to ExecuteErrorCallBackStr.
            RequestPayload<string, string> kv = new RequestPayload<string, string>(AppHost.hhv().hid().token, Newtonsoft.Json.JsonConvert.SerializeObject(AppHost.hhv().hhx()));
            StartBackgroundJsonCall("sportsday/dictoptionsave", kv, new FenvaVio.Plug.CallBackJson(ExecuteSave), new FenvaVio.Plug.CallBackStr(ExecuteErrorCallBackStr));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            DictRootList.PathText = "词典列表";
            DictRootList.SegmentClick += new FenvaVio.Plug.OnButtonClick(FilterByType);
            RootLoader loader = new RootLoader();
            option = loader.wx();
            searchOption = option;
            Pager.bua(new FenvaVio.Plug.CallBackInt(ExecuteFilter));
            Pager.bty(pageNumber, searchOption.Count);
            OpenCheckBox.IsChecked = AppHost.hhv().hhx().dictRootOption.isOpen;
            PageSizeControl.Value = AppHost.hhv().hhx().dictRootOption.maxShowCount;

            // Runs after the stored value is shown, so a non-VIP always sees the box unticked even
            // if isOpen was saved as true.
            if (!AppHost.hhv().hid().isVip)
            {
                OpenCheckBox.IsChecked = false;
            }
        }

        private void FilterByType(object sender, string e)
        {
            // Each segment label maps to the full list or to OriginId 0, 1 or 4. An unknown label
            // keeps the current searchOption but still resets paging to page 1.
            if (e == "全部词库")
                searchOption = option;
            else if (e == "单词词库")
                searchOption = option.Where(o => o.OriginId == 0).ToList();
            else if (e == "文章词库")
                searchOption = option.Where(o => o.OriginId == 1).ToList();
            else if (e == "形近词词库")
                searchOption = option.Where(o => o.OriginId == 4).ToList();
            Pager.bty(pageNumber, searchOption.Count);
            ExecuteFilter(1);
        }

        private void ExecuteFilter(int pageIndex)
        {
            // pageIndex is 1-based: with 25 items, page 3 skips 20 and takes the last 5.
            var list = searchOption.Skip((pageIndex - 1) * pageNumber).Take(pageNumber).ToList();
            reviewScheduler.afn(list);
            PanelLoader.EnsureChildren<DictRootView>(ItemPanel, list.Count, new FenvaVio.Plug.CallBack<DictRootView>(AttachItem));
            // Relies on ItemPanel holding at least list.Count DictRootView children after
            // PanelLoader.EnsureChildren, which is given AttachItem as its callback.
            for (int i = 0; i < list.Count; i++)
            {
                DictRootView item = ItemPanel.Children[i] as DictRootView;
                item.ShowRoot(list[i]);
            }
        }

        private void ExecuteDel(object sender, string e)
        {
            DictRootView item = sender as DictRootView;
            ClickDispatcher.cjj(item.GetRoot());
        }

        private void OnMaxShowCountChanged(int count)
        {
            AppHost.hhv().hhx().dictRootOption.maxShowCount = count;
            SaveOption();
        }

        private void AttachItem(DictRootView item)
        {
            item.AddClickHandler(new FenvaVio.Plug.OnButtonClick(ExecuteDel));
        }

        private static void ExecuteSave(Newtonsoft.Json.Linq.JObject json)
        {
            // A code of 1 means the save succeeded; any other code shows the server's message in a
            // message box.
            FenvaVio.Plug.Model.VipUser result = json.ToObject<FenvaVio.Plug.Model.VipUser>();
            if (result.code == 1)
            {
                MessageBoxHelper.ShowMessage("更新用户信息成功!");
            }
            else
            {
                MessageBox.Show(result.message);
            }
        }

        private static void ExecuteErrorCallBackStr(string error)
        {
            MessageBox.Show(error);
        }
    }
}
