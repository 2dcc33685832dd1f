/*
 * A dialog whose close handler ends it with a false result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
	public sealed partial class PromptDialog : DialogBase
	{
		public PromptDialog()
		{
			InitializeComponent();
		}

		private void OnCloseMouseUp(object sender, MouseButtonEventArgs e)
		{
			DialogResult = false;
		}
	}
}
