/*
 * A pager: previous and next buttons around the text "page / pages". DoBindPage takes the page
 * size and the item total, goes back to page 1 and only redraws; callers show page 1 themselves.
 * A click on previous or next moves one page and hands the new 1-based page number to the
 * callback given to SetPageCallBack. Callers use three naming schemes for the same two calls:
 * bua / SetPageChanged = SetPageCallBack, bty / Reset = DoBindPage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;

namespace Dashboard
{
	public class Pager : UserControl
	{
		private readonly Button previousButton = new Button
		{
			Content = "<",
			Padding = new Thickness(8.0, 0.0, 8.0, 0.0)
		};

		private readonly TextBlock pageText = new TextBlock
		{
			VerticalAlignment = VerticalAlignment.Center,
			Margin = new Thickness(8.0, 0.0, 8.0, 0.0)
		};

		private readonly Button nextButton = new Button
		{
			Content = ">",
			Padding = new Thickness(8.0, 0.0, 8.0, 0.0)
		};

		private CallBackInt pageCallBack;

		private int pageIndex = 1;

		private int pageCount = 1;

		public Pager()
		{
			StackPanel panel = new StackPanel
			{
				Orientation = Orientation.Horizontal,
				HorizontalAlignment = HorizontalAlignment.Center
			};
			panel.Children.Add(previousButton);
			panel.Children.Add(pageText);
			panel.Children.Add(nextButton);
			previousButton.Click += OnPreviousClick;
			nextButton.Click += OnNextClick;
			base.Content = panel;
			ShowPage();
		}

		public void SetPageCallBack(CallBackInt A_0)
		{
			pageCallBack = A_0;
		}

		/// <summary>
		/// 45 items at 20 a page make 3 pages; no items still show one (empty) page.
		/// </summary>
		public void DoBindPage(int pageSize, int total)
		{
			pageCount = Math.Max(1, (total + pageSize - 1) / pageSize);
			pageIndex = 1;
			ShowPage();
		}

		public void bua(CallBackInt A_0) { SetPageCallBack(A_0); }

		public void SetPageChanged(CallBackInt A_0) { SetPageCallBack(A_0); }

		public void bty(int A_0, int A_1) { DoBindPage(A_0, A_1); }

		public void Reset(int A_0, int A_1) { DoBindPage(A_0, A_1); }

		private void OnPreviousClick(object A_0, RoutedEventArgs A_1)
		{
			if (pageIndex > 1)
			{
				GoToPage(pageIndex - 1);
			}
		}

		private void OnNextClick(object A_0, RoutedEventArgs A_1)
		{
			if (pageIndex < pageCount)
			{
				GoToPage(pageIndex + 1);
			}
		}

		private void GoToPage(int A_0)
		{
			pageIndex = A_0;
			ShowPage();
			if (pageCallBack != null)
			{
				pageCallBack(A_0);
			}
		}

		private void ShowPage()
		{
			pageText.Text = pageIndex + " / " + pageCount;
			previousButton.IsEnabled = pageIndex > 1;
			nextButton.IsEnabled = pageIndex < pageCount;
		}
	}
}
