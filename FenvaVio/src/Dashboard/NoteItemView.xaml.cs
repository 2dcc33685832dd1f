/*
 * Presents one notebook as a clickable card. ShowNote stores the notebook, shows its name and
 * picks the review icon from its IsReview flag. Left clicks and the two menu items are passed on
 * to handlers that callers attach through the Subscribe/Unsubscribe methods, so the events
 * themselves stay private. Mouse handlers are attached only once the control has loaded, and the
 * card dims while the pointer is over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dashboard
{
    /// <summary>
    /// NoteItemView.xaml 的交互逻辑
    /// </summary>
    public partial class NoteItemView : UserControl
    {
        /// <summary>
        /// Opaque caller data set by SetTag and returned by GetTag; the control itself never reads
        /// it.
        /// </summary>
        private object tag;

        public NoteItemView()
        {
            this.InitializeComponent();
        }
        #region 事件和属性
        /// <summary>
        /// Raised only for the left button. The sender passed on is the MouseDown sender, which is
        /// this control because the handler is attached to its own event.
        /// </summary>
        private event EventHandler ItemClick;
        public void SubscribeLeftClick(EventHandler value) { ItemClick += value; }
        public void UnsubscribeLeftClick(EventHandler value) { ItemClick -= value; }

        /// <summary>
        /// Both menu events are raised with this control as sender, so a handler can reach NoteBook
        /// or GetTag through it.
        /// </summary>
        private event EventHandler ItemMenuClick;
        public void SubscribeFirstMenuItem(EventHandler value) { ItemMenuClick += value; }
        public void UnsubscribeFirstMenuItem(EventHandler value) { ItemMenuClick -= value; }

        private event EventHandler ItemEditClick;
        public void SubscribeSecondMenuItem(EventHandler value) { ItemEditClick += value; }
        public void UnsubscribeSecondMenuItem(EventHandler value) { ItemEditClick -= value; }


        public FenvaVio.Plug.Model.Spirit4.MyNoteBook NoteBook { get; set; }
        public void SetTag(object value) { this.tag = value; }
        public object GetTag() { return this.tag; }
        #endregion

        #region 界面事件
        private void NoteGroupBlockN_Loaded(object sender, RoutedEventArgs e)
        {
            this.MouseDown -= NoteGroupBlockN_MouseDown;
            this.MouseEnter -= NoteGroupBlockN_MouseEnter;
            this.MouseLeave -= NoteGroupBlockN_MouseLeave;
            this.MouseDown += NoteGroupBlockN_MouseDown;
            this.MouseEnter += NoteGroupBlockN_MouseEnter;
            this.MouseLeave += NoteGroupBlockN_MouseLeave;
        }
        private void NoteGroupBlockN_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (ItemClick != null)
                {
                    ItemClick(sender, e);
                }

            }
        }
        public void SetTitle(string title)
        {
            this.TitleText.Text = title;
        }
        public void SetSubtitle(string desc)
        {
            this.SubtitleText.Text = desc;
        }
        public void SetAccentColor(string backColor)
        {
            this.HeaderBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(backColor));
            // The header gets the colour as given. The accent and footer share a lighter brush
            // made by replacing a leading #FF alpha with #88, so #FF3366CC becomes #883366CC. A
            // string without #FF, such as #3366CC, gives all three borders the same colour.
            SolidColorBrush right = new SolidColorBrush((Color)ColorConverter.ConvertFromString(backColor.Replace("#FF", "#88")));
            this.AccentBorder.Background = right;
            this.FooterBorder.Background = right;
        }

        private void NoteGroupBlockN_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Opacity = 1;
        }
        private void NoteGroupBlockN_MouseEnter(object sender, MouseEventArgs e)
        {
            // Dims the card to 70% while it is hovered; MouseLeave restores full opacity.
            this.Opacity = 0.7;
        }
        private void SecondMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (ItemEditClick != null)
            {
                ItemEditClick(this, e);
            }
        }
        private void FirstMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (ItemMenuClick != null)
            {
                ItemMenuClick(this, e);
            }
        }
        #region 设置数据
        public void ShowNote(FenvaVio.Plug.Model.Spirit4.MyNoteBook noteBook)
        {
            // NoteBook must be set before UpdateReviewIcon runs, because the icon is read from it;
            // noteBook must not be null.
            this.NoteBook = noteBook;

            this.TitleText.Text = noteBook.NoteName;
            UpdateReviewIcon();
        }
        #endregion
        private void ToggleBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        private void UpdateReviewIcon()
        {
            // IsReview must hold a value, because reading Value of an empty nullable throws. True
            // shows yet.png and false shows done.png.
            if (NoteBook.IsReview.Value)
            {
                this.ReviewIcon.Source = new BitmapImage(new Uri("/image/yet.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                this.ReviewIcon.Source = new BitmapImage(new Uri("/image/done.png", UriKind.RelativeOrAbsolute));
            }
        }
        #endregion

    }
}
