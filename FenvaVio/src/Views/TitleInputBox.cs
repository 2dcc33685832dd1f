/*
 * The one-line input for a word or a note title in AddWordWindow and RichNoteEditorWindow. Callers
 * read and write it with GetText/SetText and give it the caret with Focus. It lives in the global
 * namespace because that xaml maps its prefix to clr-namespace:.
 */
using System.Windows.Controls;

public class TitleInputBox : TextBox
{
	public string GetText()
	{
		return base.Text;
	}

	public void SetText(string A_0)
	{
		base.Text = A_0;
	}
}
