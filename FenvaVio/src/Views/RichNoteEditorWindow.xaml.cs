/*
 * Rich-text editor dialog for a note diary entry. Toolbar labels toggle bold and a size-20 heading
 * on the selection, or open a colour picker for text or highlight colour. The toggle buttons
 * follow the selection as it moves, and paste is limited to plain text. UpdateDiary_Click
 * serializes the editor content with ContentRenderer and sends it, with the current user's id,
 * name and picture, to /UpdateNoteDiaryInfo. OnDiaryUpdated then empties the title and body.
 */
using FenvaVio.Plug;
using Newtonsoft.Json.Linq;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Views
{
    public sealed partial class RichNoteEditorWindow : DialogWindowBase
    {
        public RichNoteEditorWindow()
        {
            InitializeComponent();
        }

        

        private void LabelBold_MouseUp(object sender, EventArgs e)
        {
            if (Editor.Selection == null)
            {
                return;
            }

            // Flips BoldButton.Selected and branches on the new value: false becomes true and
            // applies Bold, and true becomes false and applies Normal.
            if( BoldButton.Selected = BoldButton.Selected ==false?true:false)
            {
                Editor.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            }
            else
            {
                Editor.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Normal);
            }
        }

        private void LabelHeadline_MouseUp(object sender, EventArgs e)
        {
            if (Editor.Selection == null)
            {
                return;
            }

            // Same flip as bold: selected means size 20, and unselected resets to 14.
            if (LargeTextButton.Selected = LargeTextButton.Selected == false ? true : false)
            {
                Editor.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 20.0);


            }
            else
            {
                Editor.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 14.0);
            }
        }

        private void LabelFont_MouseUp(object sender, EventArgs e)
        {
            if (Editor.Selection == null)
            {
                return;
            }
            Window win = Window.GetWindow(this);
            Point p = ForegroundButton.TranslatePoint(new Point(), win);
            var seleFont = Editor.Selection;
            SolidColorBrush old = null;
            try
            {
                // A selection with mixed colours makes GetPropertyValue return an unset value that
                // fails the cast, so black is used instead.
                old = (SolidColorBrush)Editor.Selection.GetPropertyValue(TextBlock.ForegroundProperty);
            }
            catch
            {
                old = Brushes.Black;
            }

            // A fresh brush copied from the current colour is applied to the selection and handed
            // to the picker. Whatever the picker later passes back is applied by
            // ApplyForegroundBrush.
            SolidColorBrush color = new SolidColorBrush(old.Color);
            Editor.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, color);
            ColorPickerDialog win2 = new ColorPickerDialog(color);

            // Puts the picker's bottom-right corner on the button's top-left. For example,
            // win.Left 100, p.X 300 and a width of 250 give Left 150.
            win2.Left = win.Left + p.X - win2.Width;
            win2.Top = win.Top + p.Y - win2.Height;
            win2.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            win2.SetCallback(new CallBackObject(ApplyForegroundBrush));
            win2.Show();
        }

        private void LabelFontBg_MouseUp(object sender, EventArgs e)
        {
            if (Editor.Selection == null)
            {
                return;
            }
            Window win = Window.GetWindow(this);
            var pos = BackgroundButton.TranslatePoint(new Point(), win);
            var seleFont = Editor.Selection;

            SolidColorBrush old = null;
            try
            {
                old = (SolidColorBrush)Editor.Selection.GetPropertyValue(TextBlock.BackgroundProperty);

                // No background and a failed cast both fall back to white.
                if (old == null)
                {
                    old = Brushes.White;
                }
            }
            catch
            {
                old = Brushes.White;
            }

            // Same pattern as the text colour: a copied brush goes on the selection, and the
            // picker's result comes back through ApplyBackgroundBrush.
            var color = new SolidColorBrush(old.Color);
            Editor.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, color);

            ColorPickerDialog win2 = new ColorPickerDialog(color);

            win2.Left = win.Left + pos.X - win2.Width;
            win2.Top = win.Top + pos.Y - win2.Height;
            win2.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            win2.SetCallback(new CallBackObject(ApplyBackgroundBrush));
            win2.Show();
        }

        private void Editor_SelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // A mixed selection returns an unset value, so the cast throws and both buttons
                // keep their previous state.
                FontWeight weight = (FontWeight)Editor.Selection.GetPropertyValue(TextBlock.FontWeightProperty);
                double size = (double)Editor.Selection.GetPropertyValue(TextBlock.FontSizeProperty);
                BoldButton.Selected = weight == FontWeights.Bold;
                LargeTextButton.Selected = size >= 20.0;
            }
            catch
            {
            }
        }

        private void Editor_PasteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Image pastes are swallowed and the clipboard is emptied. For text, the clipboard is
            // replaced by its plain text before pasting, so formatting from the source is dropped.
            if (Clipboard.ContainsImage())
            {
                e.Handled = true;
                Clipboard.Clear();
            }
            else
            {
                string text = Clipboard.GetText();
                Clipboard.Clear();
                Clipboard.SetText(text);
                Editor.Paste();
                e.Handled = true;
            }
        }

        private void ApplyBackgroundBrush(object brush)
        {
            // Applies to the selection current when the callback runs, which may differ from the
            // one the picker opened on.
            Editor.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, brush as SolidColorBrush);
        }

        private void ApplyForegroundBrush(object brush)
        {
            Editor.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, brush as SolidColorBrush);

        }

        private void UpdateDiary_Click(object sender, EventArgs e)
        {
            // NoteId is taken from the title input's text.
            var req = new { NoteId = TitleInput.GetText(), UserId = AppHost.GetInstance().GetCurrentUser().userId,
                UserName=AppHost.GetInstance().GetCurrentUser().nickName,UserHeadPic=AppHost.GetInstance().GetCurrentUser().userPic,
                MsgText = ContentRenderer.SerializeRichText(Editor) };
            ApiClient.ze(this, "/UpdateNoteDiaryInfo", req, this.OnDiaryUpdated, msg => Notifier.Show(msg));
        }
        private void OnDiaryUpdated(JObject win)
        {
            // Clears the title and every block of the document, leaving the window open for
            // another entry.
            TitleInput.SetText(string.Empty);
            Editor.Document.Blocks.Clear();
        }
    }
}
