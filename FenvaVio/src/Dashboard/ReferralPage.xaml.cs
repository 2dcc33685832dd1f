/*
 * Shows the current user's referral details and sends two kinds of server request from them. On
 * load the page fills the description, link and number from AppHost.hhv() state. It shows a saved
 * payment image if one is recorded, then asks the server for earnings, balance, account, payout
 * state and history. The reply sets the money field, which Apply_Clicked checks before it sends a
 * payout request. ApplyButton.Tag works as a busy marker shared by Apply_Clicked, OnInfoLoaded and
 * OnApplyResult, so a second payout request is blocked until a failed reply clears it. Choosing a
 * payment image copies it under a fresh Guid name and reports that name to the server.
 */
using ColorTools;
using Microsoft.Win32;
using FenvaVio.Plug;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenvaVio.Plug.Model;

namespace Dashboard
{
    public sealed partial class ReferralPage : PageBase
    {
        public ReferralPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Earnings from the last info reply. It stays 0 until OnInfoLoaded runs, so Apply_Clicked
        /// refuses a payout before the reply arrives, or when earnings are zero or negative.
        /// </summary>
        double money = 0;
        #region 事件

        #region Loaded
        /// <summary>
        /// These texts come from local state and need no request; LoadInfo runs last so its reply
        /// can fill the remaining fields.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs args)
        {
            this.DescriptText.Text = AppHost.hhv().hhy().mianWindow.recDescript;
            this.LinkText.Text = string.Format(Localizer.ut(-712806610), AppHost.hhv().hic().RecLink);
            this.NumberText.Text = string.Format(Localizer.ut(-712806587), AppHost.hhv().hic().RecNo);

            // The image is loaded only when a file name is stored; a null or empty name leaves
            // PayImage blank.
            bool hasPayImage = !string.IsNullOrEmpty(AppHost.hhv().hic().PayImageFile);
            if (hasPayImage)
            {
                ExternalLauncher.aim((DependencyObject)this, AppHost.hhv().hic().PayImageFile, this.PayImage);
            }
            LoadInfo();
        }
        #endregion

        #region PayImageLink_Clicked
        private void SelectPayImage(object sender, EventArgs args)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();

            dialog.Filter = Localizer.ut(-712806780);

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string directory = FileHelper.EnsureDirectory(Localizer.ut(-712775061)) + Localizer.ut(-712775994);
                // The folder and extension are fixed, so only the Guid varies; each pick makes a
                // new file, and earlier copies are left in place.
                string fileName = Guid.NewGuid().ToString() + Localizer.ut(-712771459);
                string filePath = directory + fileName;
                // File.Copy sits before the try block, so an exception from it is not caught here;
                // a failure in the display and upload steps is shown as a message.
                System.IO.File.Copy(dialog.FileName, filePath);
                try
                {
                    ExternalLauncher.LoadImage(filePath);

                    this.PayImage.Source = new BitmapImage(new Uri(filePath, UriKind.RelativeOrAbsolute));


                    // Only the bare file name is stored and sent, not the full path; Page_Loaded
                    // passes this stored name on when the page opens again.
                    AppHost.hhv().hic().PayImageFile = fileName;
                    UserImageRecord<string, string> record = new UserImageRecord<string, string>(AppHost.hhv().hid().userId, fileName);
                    // Both callbacks are created once through null-coalescing checks on static
                    // CallbackCache fields, so later uploads reuse the same delegate instances.
                    StartBackgroundJsonCall(Localizer.ut(-712806675), record,
                        CallbackCache.ImageUpdateCallback ?? (CallbackCache.ImageUpdateCallback = new CallBackJson(CallbackCache.Instance.fri)),
                        CallbackCache.InfoCallback ?? (CallbackCache.InfoCallback = new CallBackStr(CallbackCache.Instance.frj)));
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowMessage(ex.Message);
                }
            }
        }
        #endregion

        #region ApplyButton_Clicked
        private void Apply_Clicked(object sender, EventArgs args)
        {
            // A non-null Tag means a payout is pending or in flight. Apply_Clicked sets it before
            // sending, OnInfoLoaded sets it for a pending request, and only a failed OnApplyResult
            // clears it.
            if (this.ApplyButton.Tag != null)
            {
                return;
            }
            // Example: with no reply yet, or earnings of 0 in the reply, money is 0, so a message
            // is shown and nothing is sent.
            if (money <= 0)
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712806903));
                return;
            }
            this.ApplyButton.Text = Localizer.ut(-712806864);
            // Setting Tag to string.Empty before the request goes out marks the button busy, so a
            // double click sends only one request.
            this.ApplyButton.Tag = string.Empty;
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);
            StartBackgroundJsonCall(Localizer.ut(-712806875), payload, new CallBackJson(OnApplyResult),
                CallbackCache.ApplyCallback ?? (CallbackCache.ApplyCallback = new CallBackStr(CallbackCache.Instance.frk)));
        }
        #endregion

        #region LinkText_MouseUp
        private void CopyLink_MouseUp(object sender, MouseButtonEventArgs args)
        {
            // Copies the stored link rather than the formatted LinkText, then passes a localized
            // text to hii().
            Clipboard.SetText(AppHost.hhv().hic().RecLink);
            AppHost.hhv().hii().ShowToast(Localizer.ut(-712806833), null);
        }
        #endregion
        #endregion 事件

        #region LoadInfo

        private void LoadInfo()
        {

            // Old history rows are cleared first so repeated loads do not stack duplicates; the
            // list is refilled only when OnInfoLoaded runs.
            this.MessageList.Children.Clear();
            RequestPayload<string> payload = new RequestPayload<string>(AppHost.hhv().hid().userId);

            StartBackgroundJsonCall(Localizer.ut(-712806550), payload,
                new CallBackJson(OnInfoLoaded),
                CallbackCache.ImageCallback ?? (CallbackCache.ImageCallback = new CallBackStr(CallbackCache.Instance.fri)));
        }

        private void OnInfoLoaded(JObject result)
        {
            // double.Parse throws on a missing or non-numeric value, which stops the method before
            // any field below is set.
            money = double.Parse(result[Localizer.ut(-712806012)].ToString());
            this.EarningsText.Text = result[Localizer.ut(-712806012)].ToString();
            this.BalanceText.Text = result[Localizer.ut(-712805966)].ToString();
            this.AccountText.Text = result[Localizer.ut(-712805921)].ToString();
            this.NameText.Text = result[Localizer.ut(-712805941)].ToString();
            this.DateText.Text = result[Localizer.ut(-712805902)].ToString();
            this.TimeText.Text = result[Localizer.ut(-712806119)].ToString();

            List<FenvaVio.Plug.Model.RecUser.RecMessage> historyList = result[Localizer.ut(-712785992)].ToObject<List<FenvaVio.Plug.Model.RecUser.RecMessage>>();
            // A JSON null for the payout entry gives a null applyPayInfo, which skips the status
            // block entirely.
            FenvaVio.Plug.Model.RecUser.ApplyPayInfo applyPayInfo = result[Localizer.ut(-712806133)].ToObject<FenvaVio.Plug.Model.RecUser.ApplyPayInfo>();
            if (applyPayInfo != null)
            {
                this.StatusText.ClearValue(TextBlock.ForegroundProperty);
                // 已申请
                if (applyPayInfo.ApplyStatus == 0) {
                    // Status 0 is a pending request: the button gets the busy text and Tag so
                    // Apply_Clicked refuses another request, and StatusText shows the requested
                    // amount.
                    this.ApplyButton.Text = Localizer.ut(-712806864);
                    this.ApplyButton.Tag = string.Empty;
                    // 待审核状态
                    this.StatusText.Text = string.Format(Localizer.ut(-712806090), applyPayInfo.ApplyAmt);
                }
                else if(applyPayInfo.ApplyStatus == 1) {
                    // Status 1 shows the amount in a different text and leaves Tag untouched, so
                    // the button stays usable.
                    this.StatusText.Text = string.Format(Localizer.ut(-712806055), applyPayInfo.ApplyAmt);
                }
                else if (applyPayInfo.ApplyStatus == 2)
                {
                    // 驳回
                    this.StatusText.Foreground = Brushes.Red;
                    // Status 2 shows the server's remark in red (the next reply or payout resets it);
                    // any other status value leaves StatusText unchanged.
                    this.StatusText.Text = applyPayInfo.Remark;
                }
            }

            foreach (FenvaVio.Plug.Model.RecUser.RecMessage recMessage in historyList)
            {
                TextBlock showTextObj = new System.Windows.Controls.TextBlock();
                // CreateTime is read through .Value, so each history entry needs a time; both the
                // line format and the date format come from Localizer.
                showTextObj.Text = string.Format(Localizer.ut(-712806078), recMessage.CreateTime.Value.ToString(Localizer.ut(-712782428)), recMessage.Content);
                // 文字颜色
                showTextObj.Foreground = this.FindResource(Localizer.ut(-712806032)) as SolidColorBrush;
                this.MessageList.Children.Add(showTextObj);
            }

        }

        private void OnApplyResult(JObject result)
        {
            // On failure the server's message is shown, and the button text and Tag are reset so
            // the user can retry.
            bool success = bool.Parse(result[Localizer.ut(-712806041)].ToString());
            if (!success)
            {
                MessageBoxHelper.ShowMessage(result[Localizer.ut(-712806246)].ToString());
                this.ApplyButton.Text = Localizer.ut(-712806260);
                this.ApplyButton.Tag = null;


            }
            else {

                // On success the returned guid is appended to a fixed prefix to form a code URL,
                // which je.awl receives together with the account and the current money.
                string guid = result[Localizer.ut(-712806269)].ToString();
                string codeUrl = Localizer.ut(-712806217) + guid;

                PromptHelper.awl(
              Localizer.ut(-712806260)
              , string.Format(Localizer.ut(-712806157), AppHost.hhv().hid().account, money, codeUrl));
                MessageBoxHelper.ShowMessage(Localizer.ut(-712806400));
                // The page then shows a fixed earnings text and the pending status for the money
                // value without reloading; Tag stays set, so Apply_Clicked stays blocked.
                this.EarningsText.Text = Localizer.ut(-712782064);
                this.StatusText.ClearValue(TextBlock.ForegroundProperty);
                this.StatusText.Text = string.Format(Localizer.ut(-712806090), money);
            }

        }
        #endregion

        [Serializable]
        private sealed partial class CallbackCache
        {
            /// <summary>
            /// Delegate slots filled on first use and shared by every ReferralPage; the delegates
            /// point at the single Instance, not at a page.
            /// </summary>
            public static CallBackStr ImageCallback;
            public static CallBackJson ImageUpdateCallback;
            public static CallBackStr InfoCallback;
            public static CallBackStr ApplyCallback;
            public static readonly CallbackCache Instance = new CallbackCache();

            /// <summary>The reply to the payment image's name: the page reads nothing from it.</summary>
            public void fri(JObject reply) { }

            /// <summary>Failure callbacks of the info, image and payout requests: each shows the message.</summary>
            public void fri(string message) { MessageBoxHelper.ShowMessage(message); }

            public void frj(string message) { MessageBoxHelper.ShowMessage(message); }

            public void frk(string message) { MessageBoxHelper.ShowMessage(message); }
        }
    }
}
