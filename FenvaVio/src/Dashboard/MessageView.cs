/*
 * Chat message item. BindMessage stores the message, shows its content and loads its picture into
 * the border from the upload folder under the API address in the app settings. SetDescVisible
 * later shows or hides the stored message's description.
 */
namespace Dashboard
{
    public sealed partial class MessageView : System.Windows.Controls.UserControl, IMessageView, System.Windows.Markup.IComponentConnector
    {
        private FenvaVio.Plug.Model.Chat.MessageEntity message;

        public MessageView()
        {
            InitializeComponent();
        }

        public void SetMessage(FenvaVio.Plug.Model.Chat.MessageEntity messageEntity)
        {
            message = messageEntity;
        }

        public FenvaVio.Plug.Model.Chat.MessageEntity GetMessage()
        {
            return message;
        }

        public void BindMessage(FenvaVio.Plug.Model.Chat.MessageEntity messageEntity)
        {
            SetMessage(messageEntity);

            this.ContentBox.Text = messageEntity.Content;

            //读取图片
            string picFileUrl = System.Configuration.ConfigurationManager.AppSettings["API"] + "/upload/pic/MessagePic/" + messageEntity.PicFile;

            AvatarLoader.LoadBorderBackground(this, picFileUrl, this.PicBorder, "GifImage");
        }

        /// <summary>
        /// 是否显示描述
        /// </summary>
        /// <param name="isShowDesc"></param>
        public void SetDescVisible(bool isShowDesc)
        {
            if (isShowDesc)
            {
                // BindMessage or SetMessage must run first, since the description comes from the
                // stored message.
                this.DescBox.Text = GetMessage().Desc;
                this.DescBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.DescBox.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

    }
}
