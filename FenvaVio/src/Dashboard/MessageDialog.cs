/*
 * Shows a message text inside a dialog window and closes that window when the close label is
 * clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dashboard
{
    /// <summary>
    /// 对话框
    /// </summary>
    public partial class MessageDialog : UserControl
    {
        public MessageDialog()
        {
            InitializeComponent();
        }

        public String Message
        {
            get
            {
                return String.Empty;
            }
            set
            {
                this.MessageText.Text = value;
            }
        } 

        private void OnCloseClick(object sender, MouseButtonEventArgs e)
        {
            Window window = Window.GetWindow(this);
            try
            {
                // Setting DialogResult throws when the window was opened with Show instead of
                // ShowDialog, and the catch then closes it directly.
                window.DialogResult = false;
            }
            catch
            {
                window.Close();
            }
        }
    }
}
