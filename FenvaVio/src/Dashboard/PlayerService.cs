/*
 * The album player: a small window that shows the track playing and plays an album's tracks one
 * after another through its own SoundPlayer (NAudio). fuc() is the one instance; fuc(article,
 * list) plays article and, when it ends, the track after it in list; fuf() stops; fte is the track
 * playing, or null. Closing the window stops and hides it, so the one instance can be shown again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug.Model.Net;

namespace Dashboard
{
	public sealed class PlayerService : BaseWindow
	{
		private static PlayerService instance;

		private readonly SoundPlayer player = new SoundPlayer();

		private readonly TextBlock trackText = new TextBlock { Margin = new Thickness(12.0), TextWrapping = TextWrapping.Wrap };

		private List<ArticleInfo> tracks;

		public ArticleInfo fte;

		private PlayerService()
		{
			Width = 320.0;
			SizeToContent = SizeToContent.Height;
			Content = trackText;
		}

		public static PlayerService fuc()
		{
			if (instance == null)
			{
				instance = new PlayerService();
			}
			return instance;
		}

		public void fuc(ArticleInfo article, List<ArticleInfo> list)
		{
			fte = article;
			tracks = list;
			trackText.Text = article.ArticleName;
			player.Play(article.MediaFile, () => Dispatcher.Invoke(OnTrackEnded));
		}

		public void fuf()
		{
			fte = null;
			trackText.Text = string.Empty;
			player.Stop();
		}

		private void OnTrackEnded()
		{
			int next = tracks.IndexOf(fte) + 1;
			if (next < tracks.Count)
			{
				fuc(tracks[next], tracks);
			}
			else
			{
				fuf();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			fuf();
			Hide();
		}
	}
}
