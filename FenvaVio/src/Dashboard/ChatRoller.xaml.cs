/*
 * A chat message moving over the roller window (the window's chat bubble): fns(message) shows
 * the message's text. The window finds the leftmost one as the selected chat roller, whose
 * English side the add-to-note hotkey adds to the default note book, as a learn roller adds its word.
 */
using System.Linq;
using Dashboard;
using FenvaVio.Plug.Model.Chat;
using FenvaVio.Plug.Model.Spirit4;

public partial class ChatRoller : FloatWindowBase
{
	public ChatRoller()
	{
		InitializeComponent();
	}

	private MessageEntity message;

	public void fns(MessageEntity message)
	{
		this.message = message;
		MessageText.Text = message.Content;
	}

	public void AddToNote()
	{
		MyNoteBook noteBook = AppHost.GetInstance().GetNoteDb().Query<MyNoteBook>().Where(x => x.IsDefault == true).FirstOrDefault()
			?? AppHost.GetInstance().GetNoteDb().Query<MyNoteBook>().OrderBy(x => x.CreateTime).FirstOrDefault();
		if (noteBook != null)
		{
			new UserWordService().FindOrAddUserWord(AppHost.GetInstance().GetNoteDb(), message.GetEnglish(), noteBook.NoteId, new ReviewPlan());
			AppHost.GetInstance().hii().ShowToast(message.GetEnglish());
		}
	}
}
