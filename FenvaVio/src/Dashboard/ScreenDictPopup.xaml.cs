using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    /// <summary>
    /// The screen dictionary: the words read under the pointer, listed beside it; a click looks one up
    /// through the main window. It closes when it loses focus.
    /// </summary>
    public sealed partial class ScreenDictPopup : BaseWindow
    {
        public ScreenDictPopup()
        {
            InitializeComponent();
        }

        /// <summary>Lists words at (left, top) over owner; nothing when there are none.</summary>
        public static void Show(Window owner, List<string> words, int left, int top)
        {
            if (words.Count == 0)
            {
                return;
            }
            ScreenDictPopup popup = new ScreenDictPopup { Owner = owner, Left = left, Top = top };
            foreach (string word in words)
            {
                TextBlock item = new TextBlock { Text = word, Cursor = System.Windows.Input.Cursors.Hand };
                item.MouseUp += (sender, e) =>
                {
                    popup.Close();
                    AppHost.hhv().him().QueryWord(word);
                };
                popup.WordPanel.Children.Add(item);
            }
            popup.Show();
            popup.Activate();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(Close));
        }
    }
}
