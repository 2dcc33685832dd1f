/*
 * Shows the comments for one word and lets the user write and send a formatted comment.
 * LoadWordComments fills CommentList from the JSON reply and remembers the word id, and
 * OnSendClick reuses that id, so loading must come first. Sending hides the editor, switches off
 * the send button and hands ApiClient.ze two callbacks. OnCommentPosted puts the new comment at
 * the top and turns the button back on; OnPostFailed only turns the button back on and shows the
 * message. The bold, size and color buttons apply values to the RichTextBox selection, and
 * OnSelectionChanged keeps the bold and size toggles in step with the selected text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;
using Newtonsoft.Json.Linq;

namespace Dashboard
{
    /// <summary>
    /// 评论编辑器
    /// </summary>
    public partial class CommentPanel : UserControl
    {
        /// <summary>
        /// Word id from the last LoadWordComments call, sent with every new comment; it stays empty
        /// until that call has run.
        /// </summary>
        private string wordId = string.Empty;
        /// <summary>
        /// Marks the latest LoadWordComments request; replies from older requests are ignored.
        /// </summary>
        private object loadToken;
        public CommentPanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 面板是否可用
        /// </summary>
        public bool ScrollEnabled
        {
            set
            {
                // WPF passes IsEnabled down to children, so turning off the ScrollViewer also
                // turns off every comment view inside it.
                this.ContentScroller.IsEnabled = value;
            }
            get
            {
                bool t = this.ContentScroller.IsEnabled;
                return t;
            }
        }
        /// <summary>
        /// 界面被展开时加载评论信息
        /// </summary>
        /// <param name="infoId"></param>
        public void LoadWordComments(string infoId)
        {
            // Cleared before the request is made, so a reload never shows the previous word's
            // comments or adds duplicates.
            this.CommentList.Children.Clear();
            this.wordId = infoId;
            object token = new object();
            this.loadToken = token;
            WordPayload<string> data = new WordPayload<string>(wordId);
            // Only the JSON callback builds the list. The string callback is empty, so on failure
            // the list stays cleared and NoCommentsPanel keeps whatever visibility it had.
            ApiClient.ze(this, Localizer.ut(-712823831), data, (FenvaVio.Plug.CallBackJson)(json =>
            {
                if (token != this.loadToken)
                {
                    return;
                }
                // The reply holds the comments as an array under one property, turned into
                // DictComment objects in one step. Each comment gets its own view with a 10-pixel
                // top gap.
                var list = json[Localizer.ut(-712823941)].ToObject<List<FenvaVio.Plug.Model.Net.DictComment>>();
                foreach (var item in list)
                {
                    CommentItemView iii = new CommentItemView();
                    iii.Margin = new Thickness() { Top = 10 };
                    iii.ShowComment(item);
                    this.CommentList.Children.Add(iii);
                }
                // Checked after the loop, so a reply with zero comments shows NoCommentsPanel and
                // any comment hides it.
                if (this.CommentList.Children.Count == 0)
                {
                    this.NoCommentsPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    this.NoCommentsPanel.Visibility = Visibility.Collapsed;
                }
            }), (FenvaVio.Plug.CallBackStr)(bin =>
            {

            }));
        }

        private void OnSendClick(object sender, EventArgs e)
        {
            // The send button stays off until one of the two callbacks turns it back on.
            this.CommentLoader.SetEnabled(false);
            // The payload carries the word id, the current user's id, nick name and picture, and
            // the editor content as XAML text from ContentRenderer.SerializeRichText.
            CommentPayload<string, string, string, string, string> mi = new CommentPayload<string, string, string, string, string>(this.wordId, AppHost.hhv().hid().userId, AppHost.hhv().hid().nickName, AppHost.hhv().hid().userPic, ContentRenderer.SerializeRichText(this.ContentEditor));
            // The editor closes before any reply arrives. If the post fails it stays closed, but
            // its text is kept for the next time it opens.
            this.EditorGrid.Visibility = Visibility.Collapsed;
            this.EditorOverlay.Visibility = Visibility.Visible;
            this.NoCommentsPanel.Visibility = Visibility.Collapsed;
            ApiClient.ze(this, Localizer.ut(-712824055), mi,
                new FenvaVio.Plug.CallBackJson(this.OnCommentPosted),
                new FenvaVio.Plug.CallBackStr(this.OnPostFailed));
        }

        public bool ShouldRetry()
        {
            return false;
        }

        private void OnCommentPosted(JObject json)
        {
            // The whole reply is a single comment. It is inserted at index 0, so the newest
            // comment is on top without a reload.
            DictComment comment = json.ToObject<DictComment>();
            CommentItemView view = new CommentItemView();
            view.Margin = new Thickness() { Top = 10 };
            view.ShowComment(comment);
            this.CommentList.Children.Insert(0, view);
            // The editor is cleared only on this success path, so a failed post keeps what the
            // user wrote.
            this.ContentEditor.Document.Blocks.Clear();
            this.CommentLoader.SetEnabled(true);
            // The same 30 goes to UserScoreService.apx and is appended to the notice text, which
            // ends in "30"; change both together.
            UserScoreService.AddScore(AppHost.hhv().hio(), 30);
            AppHost.hhv().hii().ShowTip(Localizer.ut(-712778213) + 30.ToString());
        }

        private void OnPostFailed(string message)
        {
            // Only the send button is restored, and the failure message is shown as it came.
            this.CommentLoader.SetEnabled(true);
            AppHost.hhv().hii().ShowToast(message, (Brush)null);
        }

        private void OnPaste(object sender, ExecutedRoutedEventArgs e)
        {
            // Images are dropped: the clipboard is cleared and the command is marked handled, so
            // nothing is pasted.
            bool isimage = Clipboard.ContainsImage();
            if (isimage)
            {
                e.Handled = true;
                Clipboard.Clear();
            }
            else
            {
                // The clipboard is reloaded with its plain text only and then pasted, so
                // formatting from the source is stripped. This also replaces what the user had on
                // the clipboard.
                var txt = Clipboard.GetText();
                Clipboard.Clear();
                Clipboard.SetText(txt);
                this.ContentEditor.Paste();
                e.Handled = true;
            }

        }

        private void OnBoldClick(object sender, EventArgs e)
        {
            if (this.ContentEditor.Selection == null)
            {
                return;
            }
            // The toggle is flipped first, and its new state picks the weight. This relies on
            // OnSelectionChanged having set the highlight to match the selection.
            this.BoldToggle.IsHighlighted = !this.BoldToggle.IsHighlighted;
            if (this.BoldToggle.IsHighlighted)
            {
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            }
            else
            {
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.FontWeightProperty, FontWeights.Normal);
            }
        }

        private void OnLargeFontClick(object sender, EventArgs e)
        {
            if (this.ContentEditor.Selection == null)
            {
                return;
            }
            this.LargeFontToggle.IsHighlighted = !this.LargeFontToggle.IsHighlighted;
            if (this.LargeFontToggle.IsHighlighted)
            {
                // 20 is the large size and 14 the normal one. OnSelectionChanged treats any size
                // of 20 or more as large, so change these together.
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 20.0D);
            }
            else
            {
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, 14.0D);
            }
        }

        private void OnForegroundClick(object sender, EventArgs e)
        {
            if (this.ContentEditor.Selection == null)
            {
                return;
            }
            Window window = Window.GetWindow(this);
            // The picker is placed with its bottom-right corner at the button's top-left. For
            // example, window Left 100, button X 300 and picker Width 200 give a picker Left of
            // 200.
            var valueFont = this.ForegroundButton.TranslatePoint(new Point(), window);
            var picker = this.ContentEditor.Selection;
            SolidColorBrush color = null;
            try
            {
                // A selection with mixed colors returns DependencyProperty.UnsetValue, the cast
                // throws, and black is used instead.
                color = (SolidColorBrush)this.ContentEditor.Selection.GetPropertyValue(TextBlock.ForegroundProperty);
            }
            catch
            {
                color = Brushes.Black;
            }
            // A new brush is built from the color, applied to the selection and given to the
            // picker, so both start from the same unfrozen instance rather than a shared brush
            // such as Brushes.Black.
            SolidColorBrush cl = new SolidColorBrush(color.Color);
            this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, cl);
            var clp = new ColorPickerDialog(cl);
            clp.Left = window.Left + valueFont.X - clp.Width;
            clp.Top = window.Top + valueFont.Y - clp.Height;
            clp.WindowStartupLocation = WindowStartupLocation.Manual;
            clp.SetCallback(new FenvaVio.Plug.CallBackObject((s) =>
            {
                // Uses the selection at the moment a color is chosen, not when the picker opened,
                // so moving the caret in between recolors the new selection.
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, s as SolidColorBrush);
            }));
            clp.Show();
        }

        private void OnBackgroundClick(object sender, EventArgs e)
        {
            if (this.ContentEditor.Selection == null)
            {
                return;
            }
            Window window = Window.GetWindow(this);
            var valueFont = this.BackgroundButton.TranslatePoint(new Point(), window);
            var picker = this.ContentEditor.Selection;
            SolidColorBrush color = null;
            try
            {
                color = (SolidColorBrush)this.ContentEditor.Selection.GetPropertyValue(TextBlock.BackgroundProperty);
                // A selection with no background gives null here, and white is used. Mixed
                // backgrounds make the cast throw and also fall back to white.
                if (color == null)
                {
                    color = Brushes.White;
                }
            }
            catch
            {
                color = Brushes.White;
            }
            SolidColorBrush cl = new SolidColorBrush(color.Color);
            this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, cl);
            var clp = new ColorPickerDialog(cl);
            clp.Left = window.Left + valueFont.X - clp.Width;
            clp.Top = window.Top + valueFont.Y - clp.Height;
            clp.WindowStartupLocation = WindowStartupLocation.Manual;
            clp.SetCallback(new FenvaVio.Plug.CallBackObject((s) =>
            {
                // As with the foreground, the color goes to whatever is selected when it is
                // picked.
                this.ContentEditor.Selection.ApplyPropertyValue(TextBlock.BackgroundProperty, s as SolidColorBrush);
            }));
            clp.Show();
        }

        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mixed weights or sizes return DependencyProperty.UnsetValue, so the unboxing
                // throws and the empty catch leaves both toggles as they were.
                var fw = (FontWeight)this.ContentEditor.Selection.GetPropertyValue(TextBlock.FontWeightProperty);
                var fv = (double)this.ContentEditor.Selection.GetPropertyValue(TextBlock.FontSizeProperty);
                this.BoldToggle.IsHighlighted = fw == FontWeights.Bold;
                // Text at 20 points lights the size toggle; text at 14 points does not.
                this.LargeFontToggle.IsHighlighted = fv >= 20.0D;
            }
            catch
            {

            }
        }

        private void OnOpenEditorClick(object sender, EventArgs e)
        {
            // Shows the editor and hides both the empty-state panel and the open button. The
            // RichTextBox then gets focus so typing goes straight into it.
            this.NoCommentsPanel.Visibility = Visibility.Collapsed;
            this.EditorGrid.Visibility = Visibility.Visible;
            this.EditorOverlay.Visibility = Visibility.Collapsed;
            AppHost.hhv().hii().GetMenu().MarkFavorite();
            this.ContentEditor.Focus();
        }

        private void OnCloseEditorClick(object sender, MouseButtonEventArgs e)
        {
            // Only the visibility is swapped; the draft text stays in the editor.
            this.EditorGrid.Visibility = Visibility.Collapsed;
            this.EditorOverlay.Visibility = Visibility.Visible;
        }

        public BlurEffect GetBlurEffect()
        {
            // BackgroundBlur starts at radius 0 in the markup. A caller can raise it to blur the
            // comment area; the editor grid and the open button sit outside that grid and stay
            // sharp.
            BlurEffect t = this.BackgroundBlur;
            return t;
        }
    }
}
