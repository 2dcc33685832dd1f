/*
 * Shows a chat user's nickname next to an avatar. Bind stores the UserEntity, sets the nickname
 * text and passes an image address, together with the avatar border, to ImageLoader.ant.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class UserAvatarItem : UserControl
    {
        public UserAvatarItem()
        {
            InitializeComponent();
        }

        public void SetUser(FenvaVio.Plug.Model.Chat.UserEntity user)
        {
            this.user = user;
        }

        public FenvaVio.Plug.Model.Chat.UserEntity GetUser()
        {
            return this.user;
        }

        public void Bind(FenvaVio.Plug.Model.Chat.UserEntity user)
        {
            this.SetUser(user);
            this.NickNameText.Text = user.NickName;
            // The address joins the app setting value, a fixed string and the user's PicFile in
            // that order. A missing setting is null and concatenates as empty.
            string picUrl = ConfigurationManager.AppSettings[Localizer.ut(-712777698)] + Localizer.ut(-712787795) + user.PicFile;
            ImageLoader.ant(this, picUrl, this.AvatarBorder, Localizer.ut(-712787757));
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Chat.UserEntity user;
    }
}
