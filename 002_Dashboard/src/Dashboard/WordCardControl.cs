/*
 * Shows one saved word and its review count as a clickable card. ShowUserWord fills both texts and
 * keeps the word, and a mouse-up anywhere on the border sends that kept word to the lookup
 * window's search.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FenvaVio.Plug.Model.Spirit4;
using System.Diagnostics;

namespace Dashboard
{
	public sealed class WordCardControl : UserControl, System.Windows.Markup.IComponentConnector
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UserWord userWord;

		internal Border ItemBorder;

		internal TextBlock WordText;

		internal TextBlock ReviewCountText;

		private bool contentLoaded;

		public WordCardControl()
		{
			InitializeComponent();
		}

		public void SetUserWord(UserWord word)
		{
			userWord = word;
		}

		public UserWord GetUserWord()
		{
			return userWord;
		}

		public void ShowUserWord(UserWord word)
		{
			SetUserWord(word);
			WordText.Text = word.Word;
			ReviewCountText.Text = word.ReviewCount.ToString();
		}

		private void OnItemMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Uses the word stored by SetUserWord, so ShowUserWord or SetUserWord must have run
			// before the user clicks.
			AppHost.GetInstance().GetLookupWindow().Search(GetUserWord().Word);
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			bool loaded = contentLoaded;
			if (!loaded)
			{
				contentLoaded = true;
				Uri resourceLocator = new Uri(ResourceStrings.Get(-712817926), UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				ItemBorder = (Border)target;
				// MouseUp bubbles up from the inner texts, so a click anywhere on the border
				// reaches this handler.
				ItemBorder.MouseUp += new MouseButtonEventHandler(OnItemMouseUp);
				return;
			case 2:
				WordText = (TextBlock)target;
				return;
			case 3:
				ReviewCountText = (TextBlock)target;
				return;
			// Any id other than 1 to 3 marks the markup as loaded instead of wiring an element.
			default:
				contentLoaded = true;
				break;
			}
		}
	}
}
