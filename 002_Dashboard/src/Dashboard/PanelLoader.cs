/*
 * Makes a panel hold exactly a given number of children of one type, so that a page can then fill
 * them by position. Children past that number are removed from the end; each child added is first
 * handed to init, while its index is still the panel's child count.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public static class PanelLoader
    {
        public static void EnsureChildren<T>(Panel panel, int count, Action<T> init) where T : UIElement, new()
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
