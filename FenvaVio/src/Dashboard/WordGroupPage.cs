/*
 * Shows the words of one word group in a grid, as a detail view inside a search result page, with
 * back, export and review actions. Loading and Back both use groupItem and resultPage, so the page
 * relies on the two-argument constructor to set them.
 */
namespace Dashboard
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Baml2006;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Effects;
	using System.Windows.Media.Media3D;
	using System.Windows.Media.TextFormatting;
	using FenvaVio.Plug;
	using FenvaVio.Plug.Model.Spirit4;

	/// <summary>
	/// WordGroupPage
	/// </summary>
	public sealed partial class WordGroupPage : PageBase
	{

		private WordGroupItem groupItem = null;
		private SearchResultPage resultPage = null;

		public WordGroupPage()
		{
			InitializeComponent();
		}

		public WordGroupPage(WordGroupItem groupItem, SearchResultPage resultPage)
		{
			this.groupItem = groupItem;
			this.resultPage = resultPage;
			InitializeComponent();
		}

		private void OnBackClicked(object sender, EventArgs e)
		{
			// Back hands control to the owning result page, which hides this detail view.
			resultPage.HideDetail();
		}

		private void OnPageLoaded(object sender, RoutedEventArgs e)
		{
			// Descriptions are filled into the group's word list before that same list becomes the
			// grid's source, and this runs again on each load of the page.
			new UserWordService().FillEnglishLibDescriptions(groupItem.GetGroupEntity().ListWord);
			wordGrid.ItemsSource = groupItem.GetGroupEntity().ListWord;
		}

		private void OnExportClicked(object sender, EventArgs e)
		{
			CellReader.ExportGrid(wordGrid);
		}

		private void OnReviewClicked(object sender, EventArgs e)
		{
			// Show opens the review window without blocking, so this page stays usable while the
			// review runs over the same word list.
			ReviewWindow reviewWindow = new ReviewWindow(groupItem.GetGroupEntity().ListWord);
			reviewWindow.Show();
		}
	}
}
