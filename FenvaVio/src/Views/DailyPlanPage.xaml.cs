/*
 * Builds the home page. On load it makes one request and hides the notice banner when the reply is
 * not empty. It then lists the user's joined groups as a row of badges and sends the user id to
 * fetch a notice count. Selecting a badge highlights it, removes the earlier highlight and
 * replaces the content frame with a detail view for that group. The settings action opens an edit
 * dialog for the selected group and passes its result to that detail view. selectedBadge is the
 * shared state: it is reset on each group reload and set by the first badge added.
 */
namespace Views
{
    using Newtonsoft.Json.Linq;
    using FenvaVio.Plug.Model.Community;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    
    /// <summary>
    /// DailyPlanPage.xaml 的交互逻辑
    /// </summary>
    public sealed partial class HomePage : AppPageBase
    {
        /// <summary>
        /// Badge currently highlighted. It stays null when the user has joined no groups, and the
        /// settings action then returns early.
        /// </summary>
        private CountBadge selectedBadge = null;
        
        /// <summary>
        /// 构造器
        /// </summary>
        public HomePage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageLoaded(object sender, RoutedEventArgs e)
        {
            // Any result other than string.Empty, including null, hides the banner.
            var res = Request(StringTable.Get(-712786541));
            if (res != string.Empty)
            {
                noticeBanner.Visibility = Visibility.Collapsed;
            }

            // Groups are built first, so the first group's details are already in the content
            // frame before the notice-count request is made.
            LoadDataGroup();
            LoadData();
        }
        
        /// <summary>
        /// 加载信息
        /// </summary>
        private void LoadData()
        {
            // The payload carries only the user id. LoadDataCallback handles a reply and
            // LoadDataFailed handles a failure.
            var data = new RequestPayload<string>(AppHost.GetInstance().GetUserInfo().userId);
            Request(StringTable.Get(-712786554), data, LoadDataCallback, LoadDataFailed);
        }
        
        /// <summary>
        /// 加载分组
        /// </summary>
        private void LoadDataGroup()
        {
            // Clearing the panel and the selection together keeps a reload from leaving old badges
            // or a highlight on a badge that is no longer shown.
            groupPanel.Children.Clear();
            selectedBadge = null;
            var index = 0;
            CountBadge group;
            foreach (CommunityGroup item in AppHost.GetInstance().GetJoinedGroups())
            {
                group = new CountBadge();
                group.MouseUp += GroupMouseUp;
                // Corner style follows position: first 0, last 2, middle 1. Three groups get 0, 1,
                // 2 and two get 0, 2. A single group gets 0, because the first test wins.
                if (index == 0)
                {
                    group.CornerStyle = 0;
                }
                else if (index == AppHost.GetInstance().GetJoinedGroups().Count - 1)
                {
                    group.CornerStyle = 2;
                }
                else
                {
                    group.CornerStyle = 1;
                }
                group.Tag = item;
                group.SetLabelText(item.GroupName);
                groupPanel.Children.Add(group);
                if (selectedBadge == null)
                {
                    // The handler is called directly, with null event args, to select the first
                    // badge. Later badges skip this step because selectedBadge is already set.
                    GroupMouseUp(group, null);
                }
                index++;
            }
        }
        
        /// <summary>
        /// 选中分组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (selectedBadge != null)
            {
                selectedBadge.Highlighted = false;
            }
            selectedBadge = sender as CountBadge;
            selectedBadge.Highlighted = true;

            var groupInfo = selectedBadge.Tag as CommunityGroup;
            // A new detail view is built on every selection, even when the same badge is clicked
            // again.
            contentFrame.Content = new GroupDetailView(this, groupInfo.GroupId);

        }
        
        /// <summary>
        /// 更多分组设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupSettingsClick(object sender, EventArgs e)
        {
            var haveRight = true;
            if (selectedBadge == null)
            {
                return;
            }
            var groupInfo = selectedBadge.Tag as CommunityGroup;
            // Editing is refused, with a warning that names the group, when the group type equals
            // one table value and the user has no user type.
            if (groupInfo.GroupType == StringTable.Get(-712786527) && string.IsNullOrEmpty(AppHost.GetInstance().GetUserInfo().userType))
            {
                MessageHelper.Warning(string.Format(StringTable.Get(-712786480), groupInfo.GroupName));
                return;
            }
            var win = new GroupEditWindow(groupInfo);
            // ShowDialog returns a nullable bool, so only an accepted dialog adds its subject to
            // the detail view that is currently shown.
            if (win.ShowDialog() == haveRight)
            {
                var memeberFrame = contentFrame.Content as GroupDetailView;
                memeberFrame.AddSubject(win.GetSubject());
            }
        }
        
        /// <summary>
        /// 我的微课
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GreetingTextMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens a fixed course page address through OpenUrl.
            OpenUrl("http://www.course-portal.example/portal/Menu?type=Course");
        }
        
        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SettingsMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The window is modeless, so each click opens another one.
            SettingsWindow settings = new SettingsWindow();
            settings.Show();
        }
        
        private void LoadDataCallback(JObject data)
        {
            // ResultCode is read as the notice count. Only a positive count rewrites the greeting
            // and colors both the text and the indicator with the warning brush. A count of zero
            // or less leaves them unchanged.
            var result = int.Parse(data["ResultCode"].ToString());
            if (result > 0)
            {
                this.greetingText.Text = "当前您有" + result + "个通知";
                this.greetingText.Foreground = this.FindResource("AppBrushThemeColor_Warning") as SolidColorBrush;
                this.statusIndicator.Fill = this.FindResource("AppBrushThemeColor_Warning") as SolidColorBrush;
            } 
        }

        private void LoadDataFailed(string msg)
        {
            // The failure message is shown as a toast with no further handling.
            AppHost.GetInstance().GetNotifier().ShowToast(msg, null);
        }
    }
}
