/*
 * Shows one comment and lets the user like it once from this view. ShowComment stores the comment
 * and fills in the nickname, time, content, like count and avatar. A click on the like icon marks
 * the icon's Tag as "2" and posts the comment id with the current user's id and nickname to
 * "UserOpt/LikeComments". The two callbacks then either raise the stored count or show a toast.
 * ShowComment must run before any click, since the click handler and callbacks read the stored
 * comment.
 */
namespace Views {
    using System.Configuration;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Net;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// InterForPhensent_评论窗体
    /// </summary>
    public sealed partial class CommentItemView : UserControl
    {
        #region 字段
        /// <summary>
        /// Comment last passed to ShowComment or SetComment; the like callbacks increment its
        /// SupportNum in place.
        /// </summary>
        private DictComment curDictComment;
        #endregion
        #region Ui界面
        #region 构造函数
        /// <summary>
        /// InterForPhensent_评论窗体
        /// </summary>
        public CommentItemView()
        {
            InitializeComponent();
        }
        #endregion
        #region 属性
        /// <summary>
        /// 评论子内容属性
        /// </summary>
        public void SetComment(DictComment value)
        {
            curDictComment = value;
        }
        /// <summary>
        /// 评论子内容属性
        /// </summary>
        public DictComment GetComment()
        {
            return curDictComment;
        }
        #endregion

        #region 方法

        public void ShowComment(DictComment value)
        {
            SetComment(value);
            nickNameText.Text = value.NickName;
            // CreateTime must have a value; reading Value on an empty nullable throws before the
            // content is rendered.
            timeText.Text = ResultHasher.awf(value.CreateTime.Value);
            try
            {
                // If rendering throws, the raw content is added instead as one plain-text
                // paragraph.
                ContentRenderer.Render(contentBox, value.Content);
            }
            catch
            {
                Run run = new Run(value.Content);
                Paragraph paragraph = new Paragraph();
                paragraph.Inlines.Add(run);
                contentBox.Document.Blocks.Add(paragraph);
            }
            // The success callback reuses this format string, so the count looks the same after a
            // like.
            supportCountText.Text = string.Format(StringTable.ut(-712823924), value.SupportNum.Value);
            // The avatar URL joins a configuration value, a fixed separator and HeadPic as they
            // stand, with no escaping.
            string headPicUrl = ConfigurationManager.AppSettings[StringTable.ut(-712777698)] + StringTable.ut(-712787795) + value.HeadPic;
            AvatarLoader.ant(this, headPicUrl, avatarBorder, StringTable.ut(-712787757));
        }

        private void SupportIcon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Tag "2" means already liked here, so later clicks return without a request; Tag must
            // be non-null or ToString throws.
            if (supportShape.Tag.ToString() == "2")
            {
                return;
            }
            else
            {
                // Tag is set before the request, so clicks during the call send no duplicate, and
                // it is not reset when the call fails.
                supportShape.Tag = "2";
                var parameter = new Triple<string, string, string>(this.GetComment().CmtId, AppHost.hhv().hid().userId, AppHost.hhv().hid().nickName);
                // The first callback takes a JObject and raises the count; the second takes a
                // string and shows it as a toast.
                ApiClient.ze(this, "UserOpt/LikeComments", parameter, curDictComment_PropertyChange1, curDictComment_PropertyChange2);
            }
        }

        /// <summary>
        /// 点赞
        /// </summary>
        private void curDictComment_PropertyChange1(JObject jobj1)
        {
            // Adds one locally without reading the server count back, e.g. 5 becomes 6.
            GetComment().SupportNum += 1;
            supportCountText.Text = string.Format(StringTable.ut(-712823924), GetComment().SupportNum.Value);
            supportShape.Fill = System.Windows.Media.Brushes.BlueViolet;
        }

        private void curDictComment_PropertyChange2(string str)
        {
            // The icon is still painted as liked, and the message from the call is shown.
            supportShape.Fill = System.Windows.Media.Brushes.BlueViolet;
            AppHost.hhv().hii().ShowToast(str, null);
        }
        #endregion
        #endregion

    }
}
