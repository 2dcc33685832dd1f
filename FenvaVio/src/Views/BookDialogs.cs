/*
 * The word book list's "add book" and "book history" dialogs. Their callers only open them and
 * reload the list afterwards; nothing in the program shows what they hold, so they are plain windows.
 */
namespace Views
{
	public sealed class AddBookDialog : Dashboard.BaseWindow
	{
	}

	public sealed class BookPickerDialog : Dashboard.BaseWindow
	{
	}
}
