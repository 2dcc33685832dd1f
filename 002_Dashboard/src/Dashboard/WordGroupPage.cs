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
	public sealed class WordGroupPage : PageBase, IComponentConnector
	{

		internal ActionButton backButton;
		internal ActionButton exportButton;
		internal ActionButton reviewButton;
		internal DataGrid wordGrid;
		private bool contentLoaded;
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
			resultPage.HideDetail();
		}

		private void OnPageLoaded(object sender, RoutedEventArgs e)
		{
			new UserWordService().FillEnglishLibDescriptions(groupItem.GetGroupEntity().ListWord);
			wordGrid.ItemsSource = groupItem.GetGroupEntity().ListWord;
		}

		private void OnExportClicked(object sender, EventArgs e)
		{
			CellReader.ExportGrid(wordGrid);
		}

		private void OnReviewClicked(object sender, EventArgs e)
		{
			WordReviewWindow reviewWindow = new WordReviewWindow(groupItem.GetGroupEntity().ListWord);
			reviewWindow.Show();
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCodeAttribute()]
		public void InitializeComponent()
		{
			if (contentLoaded)
			{
				return;
			}
			contentLoaded = true;
			Uri resourceLocator = new Uri(ResourceStrings.Get(-712809739), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCodeAttribute()]
		internal Delegate CreateDelegate(Type delegateType, string handler)
		{
			Delegate created = Delegate.CreateDelegate(delegateType, this, handler);
			return created;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCodeAttribute()]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				backButton = (ActionButton)target;
				backButton.Clicked += OnBackClicked;
				break;
			case 2:
				exportButton = (ActionButton)target;
				exportButton.Clicked += OnExportClicked;
				break;
			case 3:
				reviewButton = (ActionButton)target;
				reviewButton.Clicked += OnReviewClicked;
				break;
			case 4:
				wordGrid = (DataGrid)target;
				break;
			default:
				contentLoaded = true;
				break;
			}
		}
	}
}
