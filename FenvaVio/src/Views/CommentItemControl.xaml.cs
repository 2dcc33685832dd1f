/*
 * One comment under a community subject: the writer's picture and name, the time, the text and
 * the attached picture, both from the server by file name.
 */
using FenvaVio.Plug.Model.Community;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;

namespace Views
{
    public sealed partial class CommentItemControl : UserControl
    {
        public CommentItemControl()
        {
            InitializeComponent();
        }

        public void ShowComment(CommentEntity comment)
        {
            AvatarLoader.ant(this, ConfigurationManager.AppSettings["LocalApiHost"] + "/Image/Show?FileName=" + comment.UserHeadPic, headPicBorder, StringTable.ut(-712787757));
            nickNameText.Text = comment.NickName;
            createTimeText.Text = ResultHasher.awf(comment.CreateTime.Value);
            contentText.Text = comment.Content;
            if (!string.IsNullOrEmpty(comment.ImageFile))
            {
                itemImage.Visibility = Visibility.Visible;
                ExternalLauncher.aim(this, comment.ImageFile, itemImage);
            }
        }
    }
}
