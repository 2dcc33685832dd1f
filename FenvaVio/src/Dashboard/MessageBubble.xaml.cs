/*
 * Displays one chat message. Bind stores the MessageEntity, shows the sender's nickname and the
 * content, and passes an image address built from an app setting and the message's PicFile to
 * ImageLoader.ant along with the bubble border. The description box is filled only on demand by
 * SetDescriptionVisible.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class MessageBubble : UserControl, IMessageView
    {
        public MessageBubble()
        {
            InitializeComponent();
        }

        public void SetMessage(FenvaVio.Plug.Model.Chat.MessageEntity message)
        {
            this.message = message;
        }

        public FenvaVio.Plug.Model.Chat.MessageEntity GetMessage()
        {
            return this.message;
        }

        public void Bind(FenvaVio.Plug.Model.Chat.MessageEntity message)
        {
            this.SetMessage(message);
            this.SenderText.Text = message.FromNickName;
            this.ContentBox.Text = message.Content;
            string picUrl = ConfigurationManager.AppSettings[Localizer.ut(-712777698)] + Localizer.ut(-712787795) + message.PicFile;
            ImageLoader.ant(this, picUrl, this.BubbleBorder, Localizer.ut(-712787757));
        }

        /// <summary>
        /// Reads Desc from the stored message, so Bind or SetMessage must run first. Hiding
        /// collapses the box but leaves its previous text in place.
        /// </summary>
        public void SetDescriptionVisible(bool visible)
        {
            bool show = visible;
            if (show)
            {
                this.DescriptionBox.Text = this.GetMessage().Desc;
                this.DescriptionBox.Visibility = Visibility.Visible;
            }
            else
            {
                this.DescriptionBox.Visibility = Visibility.Collapsed;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Chat.MessageEntity message;
    }
}
