/*
 * One note line of the roller window's bottom bar: l1lilliIililI is its text, ii1i1i1IIlll the
 * word whose note it is.
 */
using System.Windows.Controls;

public partial class TipItem : UserControl
{
	public TipItem()
	{
		InitializeComponent();
	}

	public string l1lilliIililI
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

	public string ii1i1i1IIlll
	{
		get;
		set;
	}
}
