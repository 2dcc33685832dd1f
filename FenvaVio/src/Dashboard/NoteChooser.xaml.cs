/*
 * A modal picker that lists notes in a combo box and closes with true only once a note is chosen.
 * Loaded fills the list. Confirming with nothing selected shows a red message and keeps the dialog
 * open; otherwise the selected NoteInfo is stored for GetSelectedNote before DialogResult is set.
 * Both cancel paths close with false and leave the stored note unchanged.
 */
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug.Model;

namespace Dashboard
{
    /// <summary>
    /// NoteChooser.xaml 的交互逻辑
    /// </summary>
    public sealed partial class NoteChooser : BaseWindow
    {
        private NoteInfo noteInfo;
        public NoteChooser()
        {
            this.InitializeComponent();
        }

        public void SetSelectedNote(NoteInfo noteInfo)
        {
            this.noteInfo = noteInfo;
        }

        public NoteInfo GetSelectedNote()
        {
            return this.noteInfo;
        }

        private void OnCancelLabelMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = new bool?(false);;
        }

        private void OnConfirmClicked(object sender, EventArgs e)
        {
            // With no selection the dialog stays open, because only setting DialogResult closes
            // it.
            bool flag = this.noteList.SelectedItem == null;
            if (flag)
            {
                this.statusText.Text = Localizer.ut(-712849985);
                this.statusText.Foreground = Brushes.Red;
            }
            else
            {
                this.SetSelectedNote(this.noteList.SelectedItem as NoteInfo);
                this.DialogResult = new bool?(true);;
            }
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = new bool?(false);;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.noteList.DisplayMemberPath = Localizer.ut(-712820149);
            this.noteList.ItemsSource = AppHost.hhv().hie();
        }
    }
}
