using System.Windows;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// The quick look-up box of the main window: Enter looks the typed word up in the word look-up window.
    /// </summary>
    public sealed partial class QueryWindow : BaseWindow
    {
        private WordLookupWindow lookupWindow = null;

        public QueryWindow()
        {
            InitializeComponent();
        }

        /// <summary>True only while the box can be seen: the start shows it with opacity 0.</summary>
        public bool IsShown()
        {
            return Visibility == Visibility.Visible && Opacity > 0;
        }

        /// <summary>Hides the box when shown; otherwise shows it in front with the text box focused.</summary>
        public void ToggleShow()
        {
            if (IsShown())
            {
                Visibility = Visibility.Hidden;
                return;
            }
            Opacity = 1.0;
            Visibility = Visibility.Visible;
            Activate();
            QueryTextBox.Focus();
            QueryTextBox.SelectAll();
        }

        /// <summary>Shows the box's word, trimmed, in the word look-up window; nothing when the box is blank.</summary>
        public void DoQuery()
        {
            string word = QueryTextBox.Text.Trim();
            if (word.Length == 0)
            {
                return;
            }
            if (lookupWindow == null)
            {
                lookupWindow = new WordLookupWindow();
                // A closed window can't be shown again: the next query makes a new one.
                lookupWindow.Closed += (sender, e) => lookupWindow = null;
            }
            lookupWindow.LoadWord(word);
            lookupWindow.Show();
            lookupWindow.Activate();
        }

        /// <summary>Closing only hides the box, which the main window keeps for its lifetime.</summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Visibility = Visibility.Hidden;
        }

        private void QueryTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                DoQuery();
            }
        }
    }
}
