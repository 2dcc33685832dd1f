/*
 * Membership purchase dialog. On load it requests the plan list in the background, adds one
 * ProductItem per plan, shows a description held by the global controller, and reveals the
 * share-code panel when the main window allows sharing. Submitting a share code sends the user id
 * with the code. Success stores the returned token, reports the expiry date, refreshes the user
 * and closes with DialogResult true.
 */
using Chloe;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Windows;
using System.Windows.Input;

namespace Dashboard
{
    public sealed partial class VipPayDialog : BaseWindow
    {
        public VipPayDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            LoadProducts(); //加载产品信息
            DescriptionText.Text = AppHost.Instance().GlobalCtrl().payWindow.descript;
            //判断是否显示分享代码按钮
            if (AppHost.Instance().GlobalCtrl().mianWindow.isShowShare)
            {
                this.SharePanel.Visibility = Visibility.Visible;
            }
        }

        #region 方法

        /// <summary>
        /// 加载产品信息
        /// </summary>
        private void LoadProducts()
        {
            // The failure callback is created once and cached in a static field, so all dialog
            // instances share it; the success callback is new on each call.
            StartBackgroundJsonCall(ResourceStrings.Get(-712818912), new UserRequest(), new CallBackJson(OnProductsLoaded), Callbacks.LoadPayCallback ?? (Callbacks.LoadPayCallback = new CallBackStr(Callbacks.Instance.OnLoadFailed)));
        }

        private void OnProductsLoaded(JObject result)
        {
            // The plan list lies inside a field whose value is turned back into text and parsed as
            // an object before the array is read.
            JObject data = JObject.Parse(result[ResourceStrings.Get(-712818958)].ToString());
            JArray products = data[ResourceStrings.Get(-712818969)] as JArray;
            foreach (JToken product in products)
            {
                ProductItem productItem = new ProductItem();
                // A 5-pixel margin on each side keeps the plans apart in the horizontal panel.
                productItem.Margin = new Thickness(5, 0, 5, 0);
                productItem.Bind(product);
                ProductPanel.Children.Add(productItem);
            }
        }

        private void OnShareCodeSubmitted(JObject result)
        {
            AppHost.Instance().SetUserToken(result.ToObject<UserToken>());
            MessageBoxHelper.ShowMessage(ResourceStrings.Get(-712819179) + AppHost.Instance().LoginUser().vipExpireDate.ToString(ResourceStrings.Get(-712781425)));
            AppHost.Instance().him().RefreshUser();
            // Setting DialogResult works only when the window was opened with ShowDialog, and it
            // closes the window.
            DialogResult = true;
        }


        #endregion


        #region 事件
        private void Close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the close mark ends the dialog with false.
            DialogResult = false;
        }

        private void Window_Closing(object sender, System.EventArgs e)
        {
        }
        private void ShareCode_Submit(object sender, System.EventArgs e)
        {
            // A blank or whitespace-only code is rejected before any request is sent, and focus
            // returns to the box.
            if (InputBox.Text.Trim() == string.Empty)
            {
                MessageBoxHelper.ShowMessage("请输入分享代");
                InputBox.Focus();
                return;
            }
            // The request pairs the logged-in user's id with the trimmed code.
            Pair<string, string> shareCodeRequest = new Pair<string, string>(AppHost.Instance().LoginUser().userId, InputBox.Text.Trim());

            StartBackgroundJsonCall(ResourceStrings.Get(-712818833), shareCodeRequest, new CallBackJson(OnShareCodeSubmitted), Callbacks.SubmitCallback ?? (Callbacks.SubmitCallback = new CallBackStr(Callbacks.Instance.OnSubmitFailed)));
        }

        private void ShareLinkText_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string shareLink = AppHost.Instance().GlobalCtrl().mianWindow.shareLink;
            Uri shareUri;
            // Only an absolute http or https link is opened in the default browser. Anything else,
            // including an empty link, opens the share information window modally instead.
            if (!string.IsNullOrEmpty(shareLink)
                && Uri.TryCreate(shareLink, UriKind.Absolute, out shareUri)
                && (shareUri.Scheme == Uri.UriSchemeHttp || shareUri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(shareUri.AbsoluteUri);
            }
            else
            {
                ShareInfoWindow shareInfoWindow = new ShareInfoWindow();
                shareInfoWindow.ShowDialog();
            }
        }
        #endregion

        [Serializable]
        private sealed partial class Callbacks
        {
            /// <summary>
            /// Failure delegates, filled on first use by the calls above and shared by every
            /// dialog.
            /// </summary>
            public static CallBackStr LoadPayCallback;
            public static CallBackStr SubmitCallback;
            public static readonly Callbacks Instance = new Callbacks();

            /// <summary>Failure callbacks of the plan list and the share code: each shows the message.</summary>
            public void OnLoadFailed(string message) { MessageBoxHelper.ShowMessage(message); }

            public void OnSubmitFailed(string message) { MessageBoxHelper.ShowMessage(message); }
        }
    }
}
