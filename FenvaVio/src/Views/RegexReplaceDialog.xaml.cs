/*
 * A dialog that pulls the first capture group out of each regex match in the source text. Text
 * passed to the constructor is copied into the source box when the window loads. Picking a preset
 * in the combo box puts that item's tooltip into the pattern box. Each extraction replaces the
 * source text with one group value per line and stores that as the result. Confirming closes with
 * DialogResult true only when the stored result is non-empty, and the caller reads it through
 * GetResult.
 */
using FenvaVio.Plug;
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Views
{
	public sealed partial class RegexReplaceDialog : BaseWindow
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string result;

		private string initialText = string.Empty;

		public RegexReplaceDialog()
		{
			InitializeComponent();
		}

		public RegexReplaceDialog(string text)
		{
			initialText = text;
			InitializeComponent();
		}

		public void SetResult(string value)
		{
			result = value;
		}

		public string GetResult()
		{
			return result;
		}

		private void Extract_Click(object obj, EventArgs e)
		{
			if (patternTextBox.Text.Trim() == string.Empty)
			{
				MessageHelper.bqw("请输入提取链接");
				return;
			}

			try
			{
				var regexs = TextChecker.aqx(patternTextBox.Text.Trim(), sourceTextBox.Text);
				var sb = new StringBuilder();
				foreach (Match item in regexs)
				{
					// Groups.Count includes group 0, so a count below two means the pattern has no
					// capture group. For example, "\d+" yields only group 0, and extraction stops
					// with the source box left unchanged.
					if (item.Groups.Count < 2)
					{
						MessageHelper.bqw("请正确的输入正则表达式");
						return;
					}

					sb.AppendLine(item.Groups[1].Value);
				}

				// Because the source box is overwritten, a second extraction runs on the previous
				// output rather than on the original text.
				sourceTextBox.Text = sb.ToString();
				SetResult(sourceTextBox.Text);
			}
			catch
			{
				// Reached for any exception thrown in the try block, such as a pattern that cannot
				// be parsed.
				MessageHelper.bqw("请输入正确的正则表达式");
			}
		}

		private void Window_Loaded(object obj, RoutedEventArgs e)
		{
			sourceTextBox.Text = initialText;
			// If the combo box has items, selecting index 0 raises SelectionChanged, which loads
			// the first preset pattern.
			presetComboBox.SelectedIndex = 0;
		}

		private void CancelLabel_MouseUp(object obj, MouseButtonEventArgs e)
		{
			DialogResult = false;
		}

		private void CancelButton_Click(object obj, EventArgs e)
		{
			DialogResult = false;
		}

		private void ConfirmButton_Click(object obj, EventArgs e)
		{
			if (string.IsNullOrEmpty(GetResult()))
			{
				MessageHelper.bqw("提取结果为空");
				return;
			}

			DialogResult = true;
		}

		private void PresetComboBox_SelectionChanged(object obj, SelectionChangedEventArgs e)
		{
			if (presetComboBox.SelectedItem == null)
			{
				return;
			}

			var comboBox = presetComboBox.SelectedItem as ComboBoxItem;
			patternTextBox.Text = comboBox.ToolTip.ToString();
		}
	}
}
