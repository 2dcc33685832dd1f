/*
 * Makes a panel hold exactly count children of one control type, so that a list page can then
 * fill them by position: extra children are removed from the end; each missing one is made,
 * handed to init (where the page attaches its handlers, once per child) and added.
 */
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;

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
