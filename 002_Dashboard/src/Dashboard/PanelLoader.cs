/*
 * Keeps a panel holding one control per item of the page being shown, so that the caller can fill
 * the children by position: extra children are removed from the end, missing ones are created,
 * handed to init once (to subscribe to their events) and added. Children already there are reused.
 */
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;

namespace Dashboard
{
	public static class PanelLoader
	{
		public static void EnsureChildren<T>(Panel panel, int count, CallBack<T> init) where T : UIElement, new()
		{
			while (panel.Children.Count > count)
			{
				panel.Children.RemoveAt(panel.Children.Count - 1);
			}
			while (panel.Children.Count < count)
			{
				T child = new T();
				init(child);
				panel.Children.Add(child);
			}
		}
	}
}
