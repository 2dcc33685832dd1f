/*
 * Shows one saved word and its review count as a clickable card. ShowUserWord fills both texts and
 * keeps the word, and a mouse-up anywhere on the border sends that kept word to the main
 * window's look-up.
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
	public sealed partial class WordCardControl : UserControl
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UserWord userWord;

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
			// before the user clicks. The main window looks it up in its query window.
			AppHost.GetInstance().him().QueryWord(GetUserWord().Word);
		}
	}
}
