/*
 * One row of the word book list: the book's name, its entry and learned counts, and two buttons
 * that hand (this row, "导出") or (this row, "删除") to the handlers given to dcz. dcy shows a
 * book, dcx gives it back.
 */
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;

namespace Views
{
	public class BookItemControl : UserControl
	{
		private readonly TextBlock nameText = new TextBlock { VerticalAlignment = VerticalAlignment.Center };

		private readonly TextBlock countText = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(12.0, 0.0, 12.0, 0.0) };

		private UserBook book;

		private OnButtonClick buttonClick;

		public BookItemControl()
		{
			StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0.0, 4.0, 0.0, 4.0) };
			row.Children.Add(nameText);
			row.Children.Add(countText);
			row.Children.Add(CommandButton("导出"));
			row.Children.Add(CommandButton("删除"));
			base.Content = row;
		}

		public void dcy(UserBook item)
		{
			book = item;
			nameText.Text = item.BookName;
			countText.Text = item.LearnNum + " / " + item.DictNum;
		}

		public UserBook dcx()
		{
			return book;
		}

		public void dcz(OnButtonClick handler)
		{
			buttonClick += handler;
		}

		private Button CommandButton(string command)
		{
			Button button = new Button { Content = command, Margin = new Thickness(4.0, 0.0, 0.0, 0.0), Padding = new Thickness(8.0, 0.0, 8.0, 0.0) };
			button.Click += (sender, e) => buttonClick?.Invoke(this, command);
			return button;
		}
	}
}
