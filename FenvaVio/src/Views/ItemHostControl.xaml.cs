/*
 * Shows a caption and an icon badge through its XAML text elements, and keeps a Header string that
 * only sits in a field and is never displayed by this code.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Views
{
	public sealed partial class ItemHostControl : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string header;

		public ItemHostControl()
		{
			InitializeComponent();
		}

		public string Caption
		{
			get
			{
				string text = captionText.Text;
				return text;
			}
			set
			{
				captionText.Text = value;
			}
		}

		public string IconText
		{
			get
			{
				// The getter does not read the badge back: it returns an empty string whatever
				// value was last set.
				return string.Empty;
			}
			set
			{
				iconBadge.Text = value;
			}
		}

		public string Header
		{
			get
			{
				return header;
			}
			set
			{
				header = value;
			}
		}
	}
}
