/*
 * A format button of RichNoteEditorWindow (bold, headline, text colour, background colour). The
 * editor flips Selected on a click and sets it from the selection's format; a selected button is
 * drawn on the system highlight brush. It lives in the global namespace because that xaml maps its
 * prefix to clr-namespace:.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public class ToggleFormatButton : Label
{
	private bool selected;

	public ToggleFormatButton()
	{
		Selected = false;
	}

	public bool Selected
	{
		get { return selected; }
		set
		{
			selected = value;
			Background = value ? SystemColors.HighlightBrush : Brushes.Transparent;
		}
	}
}
