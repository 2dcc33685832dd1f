/*
 * One row of the user's community messages: shows the message's content; a click hands the row
 * itself to the callback the page set, which reads the message back to open its post.
 */
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;

namespace Dashboard
{
    public sealed partial class MessageItem : UserControl
    {
        private MyMessageEntity message;

        private CallBackObject clicked;

        public MessageItem()
        {
            InitializeComponent();
        }

        public void Bind(MyMessageEntity entity)
        {
            message = entity;
            ContentText.Text = entity.Content;
        }

        public void SetClickCallback(CallBackObject callback)
        {
            clicked = callback;
        }

        public MyMessageEntity GetMessage()
        {
            return message;
        }

        private void Item_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (clicked != null)
            {
                clicked(this);
            }
        }
    }
}
