/*
 * Lets the user pick one of the tiles in WordStack, each of which points ContentFrame at the page
 * named by its Key, and the first tile found is selected on load. The bottom button saves triggers
 * if a TriggerSettingsPage is shown, then posts a service request in the background. It turns
 * itself back on when either callback runs. _CurrentCheck is the one selected tile, shared by load
 * and click handling.
 */
using FenvaVio.Plug;
using System;
using System.Windows;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// WordListPage2.xaml 的交互逻辑
    /// </summary>
    public partial class WordListPage2 : PageBase
    {
        public WordListPage2()
        {
            InitializeComponent();
        }


        private void WordListPage2_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var item in WordStack.Children)
            {
                if (item is ToggleTile)
                {
                    ToggleTile button = item as ToggleTile;
                    // FindResource throws if the key is missing; the as cast gives null if the
                    // resource is not a Brush.
                    button.hoverBrush = this.FindResource(Localizer.ut(-712803064)) as Brush;
                    button.AddClick(new EventHandler(Tile_Selected));

                    // Only the first tile is auto-selected: Tile_Selected sets _CurrentCheck, so
                    // later tiles find it non-null.
                    if (_CurrentCheck == null)
                    {
                        Tile_Selected(button, null);
                    }
                }
            }
        }
        private ToggleTile _CurrentCheck = null;

        private void Tile_Selected(object sender, EventArgs e)
        {
            if (_CurrentCheck != null)
            {
                // The previous tile is cleared first, so only one tile ever shows as selected.
                _CurrentCheck.SetSelected(false);
            }

            _CurrentCheck = sender as ToggleTile;
            _CurrentCheck.SetSelected(true);
            // Key is read as a relative URI: a page shows in the frame, a window (the skin picker)
            // opens over the settings.
            object page = Application.LoadComponent(new Uri(_CurrentCheck.Key, UriKind.Relative));
            if (page is Window) (page as Window).ShowDialog(); else ContentFrame.Content = page;
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            // The button stays off until OnApplySucceeded or OnApplyFailed runs, so a second
            // request cannot start while one is in flight.
            SearchButton.IsEnabled = false;
            if (ContentFrame.Content is TriggerSettingsPage)
            {
                (ContentFrame.Content as TriggerSettingsPage).SaveTriggers();
            }
            // The payload pairs the token from hhv().hid() with the JSON text of hhv().hhx().
            RequestPayload<string, string> data = new RequestPayload<string, string>(
                AppHost.hhv().hid().token,
                Newtonsoft.Json.JsonConvert.SerializeObject(AppHost.hhv().hhx()));
            StartBackgroundJsonCall("Fx_ServiceApply", data, new CallBackJson(this.OnApplySucceeded), new CallBackStr(OnApplyFailed));
        }

        private void OnApplySucceeded(Newtonsoft.Json.Linq.JObject jsonObject)
        {
            SearchButton.IsEnabled = true;
            MessageBoxHelper.ShowMessage("\u6D88\u606F\u5DF2\u53D1\u9001\u5230\u97F3\u79D1\u8425\u4E1A\u7F51\u5E97\uFF01\u6211\u4EEC\u4F1A\u5C3D\u5FEB\u4E0E\u60A8\u8054\u7CFB!");
        }

        private void OnApplyFailed(string message)
        {
            SearchButton.IsEnabled = true;
            MessageBoxHelper.ShowMessage(message);
        }
    }
}
