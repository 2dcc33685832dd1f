/*
 * Lists the word books that match a key read from the navigation parameters, in a read-only grid.
 * Removing a book first deletes it through BookStatistics, reloads the grid, and then sends a
 * background JSON request carrying the book id. queryKey is shared by OnLoaded and LoadBooks and
 * stays empty until OnLoaded has run.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;

namespace Dashboard
{
	public sealed partial class BookSearchPage : PageBase
	{
		[Serializable]
		private sealed partial class CallbackCache
		{
			/// <summary>
			/// Static and created on first use, so every removal on every instance of this page
			/// reuses one callback.
			/// </summary>
			public static CallBackStr cachedStrCallback;

			public static readonly CallbackCache Instance = new CallbackCache();

			/// <summary>A failed removal request: the server's message is shown.</summary>
			public void gdv(string message)
			{
				MessageBoxHelper.ShowMessage(message);
			}
		}

		private sealed partial class BookContext
		{
			/// <summary>
			/// Carries the selected book into the JSON callback, which is bound to this context
			/// object and not to the page.
			/// </summary>
			public UserBookDict Book;

			/// <summary>The server removed Book too; the page already removed it and reloaded.</summary>
			public void gdx(JObject reply)
			{
			}
		}

		private string queryKey = string.Empty;

		private List<UserBookDict> books = new List<UserBookDict>();

		public BookSearchPage()
		{
			InitializeComponent();
		}

		private void OnRemoveClick(object A_0, RoutedEventArgs A_1)
		{
			BookContext context = new BookContext();
			// With no selected row, only a message is shown and nothing is removed or sent.
			bool flag = resultGrid.SelectedItem == null;
			if (flag)
			{
				MessageBoxHelper.ShowMessage(Localizer.ut(-712802883));
			}
			else
			{
				context.Book = resultGrid.SelectedItem as UserBookDict;
				BookStatistics statistics = new BookStatistics();
				statistics.aew(new List<string> { context.Book.BookDictId });
				// The grid is reloaded before the request is sent, so the row disappears without
				// waiting for a reply.
				LoadBooks();
				BookDictKey<string> request = new BookDictKey<string>(context.Book.BookDictId);
				StartBackgroundJsonCall(Localizer.ut(-712802906), request, new CallBackJson(context.gdx), CallbackCache.cachedStrCallback ?? (CallbackCache.cachedStrCallback = new CallBackStr(CallbackCache.Instance.gdv)));
			}
		}

		private void OnBackClick(object A_0, EventArgs A_1)
		{
			GoBackIfPossible();
		}

		private void OnLoaded(object A_0, RoutedEventArgs A_1)
		{
			queryKey = ReadNavigationParam(Localizer.ut(-712797130));
			LoadBooks();
		}

		private void LoadBooks()
		{
			BookStatistics val = new BookStatistics();
			// Each call builds a new list and rebinds ItemsSource to it, with 10000 passed as the
			// second argument.
			books = val.aew(queryKey, 10000);
			resultGrid.ItemsSource = books;
		}

		private void OnSelectionChanged(object A_0, SelectionChangedEventArgs A_1)
		{
		}
	}
}
