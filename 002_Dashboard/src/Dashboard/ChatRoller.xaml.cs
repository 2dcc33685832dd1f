/*
 * A chat message moving over the roller window (the window's chat bubble): fns(message) shows
 * the message's text. The window finds the leftmost one as the selected chat roller.
 */
using Dashboard;
using FenvaVio.Plug.Model.Chat;

public partial class ChatRoller : FloatWindowBase
{
	public ChatRoller()
	{
		InitializeComponent();
	}

	public void fns(MessageEntity message)
	{
		MessageText.Text = message.Content;
	}
}
