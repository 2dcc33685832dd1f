/*
 * Shows an article's name as a row with two buttons. Both buttons raise the same buttonClick
 * delegate, passing this control and a different string, so one handler can tell which was pressed
 * and call GetArticle to find the article. Handlers are added and removed through compare-and-swap
 * loops. The highlight has no field of its own and is read back from the title's brush.
 */
#pragma warning disable 1591
using System.Diagnostics;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;

namespace Dashboard
{
	public sealed partial class ArticleItemControl : UserControl
	{
		/// <summary>
		/// A multicast delegate; every handler added runs for both buttons.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private OnButtonClick buttonClick;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ArticleInfo article;

		public ArticleItemControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds the combined delegate from the value read and stores it only if the field still
		/// holds that value; otherwise it retries with the newer value, so concurrent adds are all
		/// kept.
		/// </summary>
		private void AddButtonClickHandler(OnButtonClick A_0)
		{
			OnButtonClick val = buttonClick;
			while (true)
			{
				OnButtonClick val2 = (OnButtonClick)System.Delegate.Combine(val, A_0);
				OnButtonClick val3 = Interlocked.CompareExchange<OnButtonClick>(ref buttonClick, val2, val);
				if (val3 != val)
				{
					val = val3;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Same retry loop; Delegate.Remove drops the last matching occurrence, and an unknown
		/// handler leaves the list as it was.
		/// </summary>
		private void RemoveButtonClickHandler(OnButtonClick A_0)
		{
			OnButtonClick val = buttonClick;
			while (true)
			{
				OnButtonClick val2 = (OnButtonClick)System.Delegate.Remove(val, A_0);
				OnButtonClick val3 = Interlocked.CompareExchange<OnButtonClick>(ref buttonClick, val2, val);
				if (val3 != val)
				{
					val = val3;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Stores the article without touching the title; ShowArticle does both.
		/// </summary>
		public void SetArticle(ArticleInfo A_0)
		{
			article = A_0;
		}

		public ArticleInfo GetArticle()
		{
			ArticleInfo result = article;
			return result;
		}

		public void AddButtonClick(OnButtonClick A_0)
		{
			AddButtonClickHandler(A_0);
		}

		public void RemoveButtonClick(OnButtonClick A_0)
		{
			RemoveButtonClickHandler(A_0);
		}

		public void SetHighlighted(bool A_0)
		{
			bool flag = A_0;
			if (flag)
			{
				titleBlock.Foreground = (FindResource(Localizer.ut(-712771009)) as SolidColorBrush);
			}
			else
			{
				titleBlock.Foreground = Brushes.Black;
			}
		}

		public bool IsHighlighted()
		{
			// True for any title brush other than the shared Brushes.Black instance, so a
			// separately created black brush would still read as highlighted.
			bool result = !(titleBlock.Foreground == Brushes.Black);
			return result;
		}

		public void ShowArticle(ArticleInfo A_0)
		{
			SetArticle(A_0);
			titleBlock.Text = A_0.ArticleName;
		}

		private void OnFirstButtonClick(object A_0, MouseButtonEventArgs A_1)
		{
			bool flag = buttonClick != null;
			if (flag)
			{
				// Passing this control lets the handler call GetArticle to find which row was
				// clicked.
				buttonClick(this, Localizer.ut(-712811134));
			}
		}

		private void OnSecondButtonClick(object A_0, MouseButtonEventArgs A_1)
		{
			bool flag = buttonClick != null;
			if (flag)
			{
				buttonClick(this, Localizer.ut(-712830888));
			}
		}
	}
}
