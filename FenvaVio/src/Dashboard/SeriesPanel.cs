/*
 * The audio album page's side list: groups of albums, each a heading over one row per album. A row
 * is a StackPanel whose Tag is its ListenSeries; a click on it goes to the album-selected handlers
 * with the row as sender, and its menu's one item goes to the menu handlers as (row, "删除").
 * The page calls ene() to clear the list, ene(group, albums) to add a group, and eng(...) to add
 * a handler of either kind.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;

namespace Dashboard
{
	public class SeriesPanel : UserControl
	{
		private readonly StackPanel groups = new StackPanel();

		private EventHandler selected;

		private OnButtonClick menuClick;

		public SeriesPanel()
		{
			base.Content = new ScrollViewer
			{
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				Content = groups
			};
		}

		public void ene()
		{
			groups.Children.Clear();
		}

		/// <summary>A category may hold null instead of an empty list: it then shows its heading only.</summary>
		public void ene(string group, List<ListenSeries> series)
		{
			groups.Children.Add(new TextBlock { Text = group, FontWeight = FontWeights.Bold, Margin = new Thickness(4.0, 8.0, 4.0, 2.0) });
			if (series == null)
			{
				return;
			}
			foreach (ListenSeries item in series)
			{
				StackPanel row = new StackPanel { Tag = item, Margin = new Thickness(12.0, 2.0, 4.0, 2.0) };
				row.Children.Add(new TextBlock { Text = item.seriesName });
				MenuItem delete = new MenuItem { Header = "删除" };
				delete.Click += (sender, e) => menuClick?.Invoke(row, "删除");
				row.ContextMenu = new ContextMenu();
				row.ContextMenu.Items.Add(delete);
				row.MouseLeftButtonUp += OnRowClick;
				groups.Children.Add(row);
			}
		}

		public void eng(EventHandler handler)
		{
			selected += handler;
		}

		public void eng(OnButtonClick handler)
		{
			menuClick += handler;
		}

		private void OnRowClick(object sender, MouseButtonEventArgs e)
		{
			selected?.Invoke(sender, EventArgs.Empty);
		}
	}
}
