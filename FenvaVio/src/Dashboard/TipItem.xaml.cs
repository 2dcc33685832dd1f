/*
 * One note line of the roller window's bottom bar: Text is its text, Word the
 * word whose note it is.
 */
using System.Windows.Controls;

public partial class TipItem : UserControl
{
	public TipItem()
	{
		InitializeComponent();
	}

	public string Text
	{
		get
		{
			return TipText.Text;
		}
		set
		{
			TipText.Text = value;
		}
	}

	public string Word
	{
		get;
		set;
	}
}
